using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// A player's copy of a character's info. setAbility writes the shared baseDinoInfo; an accessory's
/// bonus goes to this copy only.
/// </summary>
public class PlayerDinoProfile : DinoInfo {
	public DinoInfo baseDinoInfo;
	public int AccesoryID;
	
	public PlayerDinoProfile() {
		
	}
	
	public PlayerDinoProfile(DinoInfo dInfo) : base(dInfo) {
		baseDinoInfo = dInfo;
	}
	
	private static Dictionary<string, int> at;
	private static Dictionary<string, int> au;
	
	/// <summary>
	/// Sets the star ratings outright; any ability type other than the three listed strings is
	/// ignored.
	/// </summary>
	public void setAbility(DinoAbility[] ability)
	{
		for(int i = 0; i < ability.Length; i++)
		{
			switch(ability[i].type)
			{
			case "1-Speed":
				
				baseDinoInfo.SpeedStars = ability[i].value;
				break;
			case "3-Agility":
				baseDinoInfo.agilityStars = ability[i].value;
				break;
			case "5-Acceleration":
				baseDinoInfo.AccelerationStars = ability[i].value;
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets this copy's rating to the base rating plus the bonus, so applying the same accessory
	/// twice does not stack it.
	/// </summary>
	public void setAccesory(DinoAbility ability)
	{
		switch(ability.type)
		{
		case "1-Speed":
			
			SpeedStars = baseDinoInfo.SpeedStars + ability.value;
			break;
		case "3-Agility":
			agilityStars = baseDinoInfo.agilityStars + ability.value;
			break;
		case "5-Acceleration":
			AccelerationStars = baseDinoInfo.AccelerationStars + ability.value;
			break;
		default:
			break;
		}
	}
	
    public override bool WriteToProfile(ref System.Text.StringBuilder sb)
	{
		base.WriteToProfile(ref sb);
		return true;
	}
	public override bool ReadFromProfile(ref string st)
	{
		base.ReadFromProfile(ref st);
		
		string[] sc = st.Split(new char[]{'#'});
		return true;		
	}	
}
