using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// A player's copy of a character's info. Ability changes are written to the shared baseDinoInfo,
/// not to this copy.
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
	/// Adds to the current ratings, so applying the same accessory twice stacks its bonus.
	/// </summary>
	public void setAccesory(DinoAbility ability)
	{
		switch(ability.type)
		{
		case "1-Speed":
			
			baseDinoInfo.SpeedStars += ability.value;
			break;
		case "3-Agility":
			baseDinoInfo.agilityStars += ability.value;
			break;
		case "5-Acceleration":
			baseDinoInfo.AccelerationStars += ability.value;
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
