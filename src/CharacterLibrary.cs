/*
 * Keeps one settings entry per character, indexed by its CHARACTERS value, and fills category and
 * race flags from an XML text resource. The constructor creates eight entries whose charType
 * equals their index. Initialize then reads the XML, marks the library ready and publishes it
 * through the static cl, so IsInitialized reports false until that call. Lookups and spawning
 * index the array directly by enum value, and the race queries filter entries by category and
 * canRace.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CharacterInfo
{
	public CHARACTERS charType;
	public CHARACTER_CATEGORY category;
	public GameObject prefab;
	public Texture2D displayImageUI;
	public bool canRace = true;
}

[System.Serializable]
public class CharacterLibrary
{
	public CharacterInfo[] charInfo;
	static public CharacterLibrary cl = null;
	public bool isInitialized;
	
	public CharacterLibrary()
	{
		// Index equals the CHARACTERS value, which every lookup below relies on.
		charInfo = new CharacterInfo[8];
		for (int i = 0; i < 8; ++i)
		{
			if (charInfo[i] == null)
				charInfo[i] = new CharacterInfo();
			charInfo[i].charType = (CHARACTERS) i;	
		}
	}
	
	public static bool IsInitialized()
	{
		if(cl != null)
		{
			return cl.isInitialized;	
		}
		
		return false;	
	}
	
	void ReadFromXML()
	{
		TextAsset asset = (TextAsset) Resources.Load("CharacterDefault", typeof(TextAsset));
		if(asset != null)
		{
			System.IO.StringReader stringReader = new System.IO.StringReader (asset.ToString());
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stringReader);
			// With no resolver the reader does not fetch external DTDs or entities referenced by
			// the XML.
			reader.XmlResolver = null;
			
			while(reader.Read())
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					if (reader.Name == "CHARACTER" && reader.HasAttributes)
					{
						bool failed = false;
						// These defaults apply when an attribute is missing, so an element without
						// CAN_RACE sets that character's canRace to false.
						CHARACTERS charType = CHARACTERS.MAX;
						CHARACTER_CATEGORY category = CHARACTER_CATEGORY.AVATAR;
						bool canRace = false;
						while(reader.MoveToNextAttribute())
						{
							try
							{
								if (reader.Name == "NAME")
								{
									charType = (CHARACTERS) System.Enum.Parse(typeof(CHARACTERS), reader.Value);
									
								}
								else if(reader.Name == "CATEGORY")
								{
									category = (CHARACTER_CATEGORY) System.Enum.Parse(typeof(CHARACTER_CATEGORY), reader.Value);
								}
								else if(reader.Name == "CAN_RACE")
								{
									// Only the exact text "TRUE" enables racing, so "true" or "1"
									// give false.
									canRace = (reader.Value == "TRUE") ? true : false;
								}
							}
							catch(System.Exception ex)
							{
								// One bad attribute discards the whole element and leaves that
								// entry's current values unchanged.
								failed = true;
								Debug.Log(ex.Message);
								break;	
							}
						}
						
						if(failed == false && this.charInfo[(int)charType] != null)
						{
							charInfo[(int)charType].category = category;
							charInfo[(int)charType].canRace = canRace;
						}
					}
				}
			}		
		}		
	}
	
	public CharacterLibrary Initialize()
	{
		//load file from resource
		this.ReadFromXML();
		
		// The flag and the static reference are set only after the XML read, so IsInitialized
		// stays false until loading has run.
		isInitialized = true;
		
		cl = this;
		
		return this;
	}
	
	/// <summary>
	/// If the entry is null, cInfo keeps whatever the caller passed in.
	/// </summary>
	public void GetCharacterInfoObject(CHARACTERS typ, ref CharacterInfo cInfo)
	{
		if(charInfo[(int)typ] != null)
		{
			cInfo = charInfo[(int)typ];
		}
	}
	
	public bool CreateCharacter(CHARACTERS typ, ref GameObject go, Vector3 pos, Quaternion rot)
	{
		bool created = false;
		
		CharacterInfo info = charInfo[(int)typ];
		
		if(info!= null &&  info.prefab!= null)
		{
			// go is assigned only when a prefab exists, so on a false return it keeps the caller's
			// value.
			go = GameObject.Instantiate(info.prefab, pos, rot) as GameObject;
			created = go != null;
		}
		
		return created;
	}
	
	public List<CHARACTERS> GetFriendsWhoCanRace()
	{
		List<CHARACTERS> listOfFriends = new List<CHARACTERS>();
		for(int i=0; i<charInfo.Length; i++)
		{
			if(charInfo[i].category == CHARACTER_CATEGORY.AVATAR ||
				charInfo[i].category == CHARACTER_CATEGORY.FRIEND)
			{
				// Leaves out the character chosen as the player's avatar, so this needs
				// PlayerProfile.profile to be set.
				if(charInfo[i].canRace == true && 
					charInfo[i].charType != PlayerProfile.profile.playerAvatar)
				{
					listOfFriends.Add(charInfo[i].charType);	
				}
			}
		}
		
		return listOfFriends;
	}
	
	public List<CHARACTERS> GetEnemiesWhoCanRace()
	{
		//return enemies who canRace == true
		List<CHARACTERS> listOfEnemies = new List<CHARACTERS>();
		for(int i=0; i<charInfo.Length; i++)
		{
			if(charInfo[i].category == CHARACTER_CATEGORY.ENEMY)
			{
				if(charInfo[i].canRace == true)
				{
					listOfEnemies.Add(charInfo[i].charType);	
				}
			}
		}
		return listOfEnemies;
	}
	
	public List<CHARACTERS> GetEnemieSBossWhoCanRace()
	{
		//return enemies who canRace == true
		List<CHARACTERS> listOfEnemies = new List<CHARACTERS>();
		for(int i=0; i<charInfo.Length; i++)
		{
			if(charInfo[i].category == CHARACTER_CATEGORY.ENEMY_BOSS)
			{
				if(charInfo[i].canRace == true)
				{
					listOfEnemies.Add(charInfo[i].charType);	
				}
			}
		}
		return listOfEnemies;
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
