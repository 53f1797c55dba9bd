/*
 * Keeps one shared manager over the trackers in ATs and passes each lifecycle call (Awake, Start,
 * Update, OnGUI, OnRaceCompleted, GetSliderValues) to every non-null tracker in list order. Saved
 * progress is loaded either from an XML stream, where each ACHIEVEMENT_TYPE element goes to the
 * tracker at that enum's index, or from the '&'-separated profile string that WriteProfile builds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Text;

public class AchievementManager {
	
	public static AchievementManager am;

	
	
	/// <summary>
	/// The profile state seen on the previous call, so a change is handled once rather than every
	/// frame.
	/// </summary>
	PlayerProfileState lastState;
	
	/// <summary>
	/// ReadFromXML looks entries up by position as (int)ACHIEVEMENT_TYPES, so an entry's index must
	/// equal its type's enum value; null entries are skipped by every loop.
	/// </summary>
	public List<AchievementTracker> ATs = new List<AchievementTracker>();
	
	
	AchievementManager()
	{
		
	}
	
	/// <summary>
	/// Runs once before the class is first used; am is assigned before any tracker constructor
	/// runs.
	/// </summary>
	static AchievementManager()
	{
		if(am==null)
			am = new AchievementManager();
		Achievement_CRYSTALS_PICKED_DC aCPDC = new Achievement_CRYSTALS_PICKED_DC();
		Achievement_CRYSTALS_PICKED_DF aCPDF = new Achievement_CRYSTALS_PICKED_DF();

Achievement_CRYSTALS_PICKED_DR aCPDR = new Achievement_CRYSTALS_PICKED_DR();
		
		Achievement_ALL_CRYSTALS_DC aACDC = new Achievement_ALL_CRYSTALS_DC();
		Achievement_ALL_CRYSTALS_DF aACDF = new Achievement_ALL_CRYSTALS_DF();
		Achievement_ALL_CRYSTALS_DR aACDR = new Achievement_ALL_CRYSTALS_DR();
		
		Achievement_ALL_OBSTACLES_DESTROYED	aAODest = new  Achievement_ALL_OBSTACLES_DESTROYED();		
		Achievement_AVOIDED_SNOWBALLS 		aAAS	= new Achievement_AVOIDED_SNOWBALLS();		
		Achievement_DINOS_DEFEATED			aADDef	= new Achievement_DINOS_DEFEATED();		
		Achievement_FINISHED_FIRST			aAFD	= new Achievement_FINISHED_FIRST();
		Achievement_FINISHED_FIRST_DF		aDDFD	= new Achievement_FINISHED_FIRST_DF();
		
		Achievement_USED_FRIEND_ASSISTANCE_DC 			auDFh	= new Achievement_USED_FRIEND_ASSISTANCE_DC();
		Achievement_USED_FRIEND_ASSISTANCE_DF 			auDFe	= new Achievement_USED_FRIEND_ASSISTANCE_DF();
		Achievement_BEAT_FRIEND						abf		= new Achievement_BEAT_FRIEND();
		Achievement_BEAT_OWN_RECORD_DC			abRDC	= new Achievement_BEAT_OWN_RECORD_DC();
		Achievement_BEAT_OWN_RECORD_DF			abRDF	= new Achievement_BEAT_OWN_RECORD_DF();
		Achievement_FIRST_IN_ROW_DC			aFInRDC	= new Achievement_FIRST_IN_ROW_DC();
		Achievement_FIRST_IN_ROW_DF			aFInRDF	= new Achievement_FIRST_IN_ROW_DF();
	}
	
	
	
	
	/// <summary>
	/// Reads nodes up to the closing ACHIEVEMENTS tag, and passes the same reader by ref so each
	/// tracker advances it through its own element.
	/// </summary>
	public void ReadFromXML(ref XmlTextReader reader)
	{
		bool exit = false;
		while(reader.Read())
		{
			switch(reader.NodeType)
			{
			case XmlNodeType.Element:
				if(reader.Name == "ACHIEVEMENT_TYPE")
				{
					if(reader.HasAttributes)
					{
						if(reader.MoveToNextAttribute())
						{
							ACHIEVEMENT_TYPES itemType = ACHIEVEMENT_TYPES.NONE;
							if(reader.Name == "NAME")
							{
								
								try
								{
									// An unknown NAME throws here; the message is logged and
									// itemType stays NONE, so only that element is skipped.
									itemType = (ACHIEVEMENT_TYPES)System.Enum.Parse(typeof(ACHIEVEMENT_TYPES),reader.Value);
								}
								catch(System.Exception e)
								{
									Debug.Log(e.Message);
								}
								if(itemType != ACHIEVEMENT_TYPES.NONE)
								{
									AchievementTracker at = ATs[(int)itemType];
									if(at != null)
										at.ReadFromXML(ref reader);
								}
							}
						}
						
					}
				}
				break;
			case XmlNodeType.EndElement:		
				if(reader.Name == "ACHIEVEMENTS")
				{
					exit = true;	
				}
				break;
			}
			// Stops at the closing tag so the nodes after it are left for the caller.
			if(exit)	break;
							
		}
		
		
	}
	
	
	
	public void Reset()
	{
		foreach(AchievementTracker at in ATs)
		{
			if(at != null)
				at.Reset();
		}	
	}
	
	
	public void Awake()
	{
		Reset();
		
		
		foreach(AchievementTracker at in ATs)
		{
			if(at != null)
				at.Awake();
		}		
	}
	
	public void Start()
	{
		foreach(AchievementTracker at in ATs)
		{
			if(at != null)
				at.Start();
		}
		
	}
	
	/// <summary>
	/// None of the branches acts, so the only effect is recording the new state in lastState.
	/// </summary>
	public void CheckStateChange()
	{
		if(lastState != PlayerProfile.profile.profileState)
		{
			lastState =PlayerProfile.profile.profileState;
			switch(PlayerProfile.profile.profileState)
			{
			case PlayerProfileState.GAME_LOADING:
				break;
			case PlayerProfileState.GAME_AFTER_LOADING:
				break;
			case PlayerProfileState.GAME_IN_PROGRESS:
				break;
			case PlayerProfileState.GAME_ENDED:
				break;
			case PlayerProfileState.GAME_OBJECTIVE_COMPLETED:
				break;				
			}
		}
	}
	
	
	
	public void OnUpdateState()
	{
		switch(PlayerProfile.profile.profileState)
		{
			case PlayerProfileState.GAME_LOADING:
				break;
			case PlayerProfileState.GAME_AFTER_LOADING:
				break;
			case PlayerProfileState.GAME_IN_PROGRESS:
				break;
			case PlayerProfileState.GAME_ENDED:
				break;
			case PlayerProfileState.GAME_OBJECTIVE_COMPLETED:
				break;				
		}		
	}
	
	public void Update()
	{
		CheckStateChange();
		OnUpdateState();
		foreach(AchievementTracker at in ATs)
		{
			if(at != null)
				at.Update();
		}		
	}
	
	public void OnGUI()
	{
		foreach(AchievementTracker at in ATs)
		{
			if(at != null)
				at.OnGUI();
		}		
	}
	
	/// <summary>
	/// Appends "type&amp;data&amp;" for each tracker, e.g. enum value 5 writing "3#" gives
	/// "5&amp;3#&amp;"; a tracker that writes nothing still leaves "5&amp;&amp;".
	/// </summary>
	public bool WriteProfile(ref StringBuilder sb)
	{
		foreach(AchievementTracker at in ATs)
		{
			if(at != null)
			{
				int x = (int)at.myType;
				sb.Append(x.ToString()+'&');
				at.WriteProfile(ref sb);
				sb.Append('&');
			}
		}		
		return true;
	}
	
	/// <summary>
	/// "5&amp;3#&amp;" splits into ["5","3#",""]: field 0 is parsed as the type, the matching
	/// tracker gets "3#" and j moves to 2, and the empty trailing field is then skipped. If no
	/// tracker matches, j is already past the type and the data field is skipped below.
	/// </summary>
	public bool ReadFromProfile(ref string st)
	{
		string[] strings = st.Split('&');
		int j = 0;
		
		while(j<strings.Length)
		{
			bool failed = false;
			if(strings[j].Length>0)
			{
				ACHIEVEMENT_TYPES type = (ACHIEVEMENT_TYPES)System.Convert.ToInt32(strings[j++]);
				foreach(AchievementTracker at in ATs)
				{
					if(at!=null)
					{
						if(at.myType == type)
						{
							at.ReadFromProfile(ref strings[j++]);
							failed = true;
							break;
						}
					}
				}
			}
			// failed is true only when a tracker consumed the data field, and j then already
			// points at the next type.
			if(!failed)
			j++;
		}
		
		return true;
	}
	
	public void OnRaceCompleted()
	{
		foreach(AchievementTracker at in ATs)
		{
			if(at != null)
				at.OnRaceCompleted();
		}		
	}
	
	public void GetSliderValues(ref List<AchievementGUIStruct> achList)
	{
		foreach(AchievementTracker at in ATs)
		{
			if(at != null)
				at.GetSliderValues(ref achList);
		}		
	}
}
