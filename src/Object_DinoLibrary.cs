/*
 * Loads per-dino movement stats from the "DinoDefault" XML text resource into a 15-slot DinoInfo
 * array indexed by DINOS value, and publishes the loaded library through the static dl. Initialize
 * calls ReadFromXML, which finds each GAME element and hands the same reader to ReadDinosFromXML;
 * that method reads the GAME's limits, then fills one slot per DINO element until the GAME end
 * tag, deriving stats and 1–5 star ratings. Other members overwrite stats, instantiate a slot's
 * prefab or list slots with prefabs.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class DinoInfo
{
	public GAME_MODE gameMode = GAME_MODE.DINO_FLIGHT;
	public DINOS dinoType = DINOS.PTERODACTYL;
	public GameObject prefab = null;
	public Texture2D imageUnlocked = null;
	public Texture2D imageLocked = null;
	public float speed = 40.0f;			// units per second
	public float acceleration = 2.0f;	// % of speed
	public float agility = 20.0f;		// degrees per second
	public float miss_jump_crouch = 0.0f;
	public int SpeedStars;
	public int AccelerationStars;
	public int agilityStars;
	public bool hasCharacter = true;
	public bool locked = true;
	public string name = "Empty name";
	
	public DinoInfo()
	{
		speed = 40.0f;
		acceleration = 2.0f;
		agility = 20.0f;
		
	}

	/// <summary>
	/// Copies field by field; prefab and imageUnlocked refer to the same objects as the source's,
	/// and imageLocked keeps its null default.
	/// </summary>
	public DinoInfo(DinoInfo dInfo)
	{
		gameMode = dInfo.gameMode;
		dinoType = dInfo.dinoType;
		prefab = dInfo.prefab;
		imageUnlocked = dInfo.imageUnlocked;
		speed = dInfo.speed;
		acceleration = dInfo.acceleration;
		agility = dInfo.agility;
		miss_jump_crouch = dInfo.miss_jump_crouch;
		hasCharacter = dInfo.hasCharacter;
		locked = dInfo.locked;
		name = dInfo.name;
		SpeedStars = dInfo.SpeedStars;
		AccelerationStars = dInfo.AccelerationStars;
		agilityStars = dInfo.agilityStars;
	}

	/// <summary>
	/// Appends seven '#'-terminated fields in the order ReadFromProfile expects: type as an int,
	/// the three stats, miss_jump_crouch, then the two flags as "True" or "False". Name, game mode
	/// and stars are not written, and floats use the current culture's format.
	/// </summary>
	public virtual bool WriteToProfile(ref StringBuilder sb)
	{
		sb.Append(((int) this.dinoType).ToString() + '#');
		sb.Append(this.speed.ToString() + '#');
		sb.Append(this.acceleration.ToString() + '#');
		sb.Append(this.agility.ToString() + '#');
		sb.Append(this.miss_jump_crouch.ToString() + '#');
		sb.Append(this.hasCharacter.ToString() + '#');
		sb.Append(this.locked.ToString() + '#');
		
		return true;
	}

	public virtual bool ReadFromProfile(ref string st)
	{
		// Because every written field ends with '#', a full string splits into eight parts with an
		// empty last one; the index checks let a shorter string set only its leading fields and
		// leave the rest unchanged.
		string[] strs = st.Split('#');
		if (strs.Length > 0) this.dinoType = (DINOS) Convert.ToInt32(strs[0]);
		if (strs.Length > 1) this.speed = (float) Convert.ToSingle(strs[1]);
		if (strs.Length > 2) this.acceleration = (float) Convert.ToSingle(strs[2]);
		if (strs.Length > 3) this.agility = (float) Convert.ToSingle(strs[3]);
		if (strs.Length > 4) this.miss_jump_crouch = (float) Convert.ToSingle(strs[4]);
		if (strs.Length > 5) this.hasCharacter = Convert.ToBoolean(strs[5]);
		if (strs.Length > 6) this.locked = Convert.ToBoolean(strs[6]);
		
		return true;
	}


}

/* There is one of this in the whole game, please DO NOT create any other object!!!  */
[Serializable]
public class DinoLibrary 
{
	public DinoInfo[]	dinoInfo;		// List of dino information (Speed, acceleration, etc)
	public bool isInitialized;
	
	/// <summary>
	/// Ceilings for base values and derived stats; ReadDinosFromXML changes them only when a GAME
	/// carries MAX_* attributes, so a later GAME without them keeps the earlier GAME's limits.
	/// </summary>
	public float maxSpeed = 40.0f;
	public float maxAcceleration = 10.0f;
	public float maxAgility = 80.0f;
	public float baseSpeed = 40.0f;
	public float baseAcceleration = 10.0f;
	public float baseAgility = 80.0f;

	public DinoLibrary()
	{
		//
		// Add default dino info in case it wasn't already set up
		//
		this.dinoInfo = new DinoInfo[15];
		// Each slot gets a default DinoInfo whose dinoType equals its index, which lets every
		// other method find a dino at dinoInfo[(int)type]; a DINOS value of 15 or more has no
		// slot.
		for (int i = 0; i < 15; i++)
		{
			if (dinoInfo[i] == null)
			{
				dinoInfo[i] = new DinoInfo();
			}
			
			dinoInfo[i].dinoType = (DINOS) i;
		}
	}
	//instance
	public static DinoLibrary dl=null;
	/// <summary>
	/// False until Initialize has finished and stored the instance in dl.
	/// </summary>
	public static bool IsInitialized() { if(dl!=null) return dl.isInitialized; else return false; } //for use by ApplicationManager only
	
	// Note that these max accel, speed should get populated BEFORE anything else.
	private void ReadDinosFromXML(GAME_MODE gameMode, XmlTextReader reader)
	{
			// Base values reset to 4, 1 and 8 for every GAME, so a GAME without BASE_* attributes
			// does not inherit another GAME's bases.
			baseSpeed = 4.0f;
		    baseAcceleration = 1.0f;
		    baseAgility = 8.0f;
		
		
		// The reader arrives on the GAME's NAME attribute, so this loop sees only attributes after
		// NAME, and a MAX_* value clamps a BASE_* value only if it comes earlier in the element.
		while (reader.MoveToNextAttribute())
		{
			if (reader.Name == "MAX_SPEED")
			{
				this.maxSpeed = Convert.ToSingle(reader.Value);
			}
			else if (reader.Name == "MAX_ACCELERATION")
			{
				this.maxAcceleration = Convert.ToSingle(reader.Value);
			}
			else if (reader.Name == "MAX_AGILITY")
			{
				this.maxAgility = Convert.ToSingle(reader.Value);
			}
			else if (reader.Name == "BASE_SPEED")
			{
                baseSpeed = Convert.ToSingle(reader.Value);

                if (baseSpeed > maxSpeed) {
                    baseSpeed = maxSpeed;
                }
			}
			else if (reader.Name == "BASE_ACCELERATION")
			{
                baseAcceleration = Convert.ToSingle(reader.Value);

                if (baseAcceleration > maxAcceleration)
                {
                    baseAcceleration = maxAcceleration;
                }
			}
			else if (reader.Name == "BASE_AGILITY")
			{
                baseAgility = Convert.ToSingle(reader.Value);

                if (baseAgility > maxAgility)
                {
                    baseAgility = maxAgility;
                }
			}
		}
		
		bool gameParsed = false;
		
		// Reads the DINO children node by node and stops right after the GAME end tag, leaving the
		// reader there for ReadFromXML.
		while (reader.Read()) 
		{
			switch (reader.NodeType) 
			{
				case XmlNodeType.Element:
	
				if (reader.Name == "DINO")
				{
					// A DINO without attributes is skipped; one without NAME fills the PTERODACTYL
					// slot because of the default below.
					if (reader.HasAttributes) 
					{
						bool parsedSuccessfully = true;
						DINOS dinoType = DINOS.PTERODACTYL;
						float speed = 0.0f;
						float speedmod = 0.0f; 
						float accel = 0.0f;
						float accelmod = 0.0f;
						float agility = 0.0f;
						float agilitymod = 0.0f;
						float miss_jump_crouch = 0.0f;
						bool hasCharacter = true;
						bool locked = true;
						string displayName = "Empty display name";
						
						while (reader.MoveToNextAttribute())
						{
							try
							{
								if (reader.Name == "NAME")
								{
									dinoType = (DINOS) System.Enum.Parse(typeof(DINOS), reader.Value);
								}
								else if (reader.Name == "SPEED")
								{
									speedmod = Convert.ToSingle(reader.Value);
									// Percent modifier on the base, clamped to the max: base 4
									// with SPEED 50 gives 4 + 0.5 * 4 = 6.
									speed = baseSpeed + ((speedmod * 0.01f) * baseSpeed);
                                   
									if (speed > maxSpeed) {
										speed = maxSpeed;
									}
								}
								else if (reader.Name == "ACCELERATION")
								{
									accelmod = Convert.ToSingle(reader.Value);
									accel = baseAcceleration + ((baseAcceleration * accelmod) * 0.01f);
                                   
									if(accel > maxAcceleration) {
										accel = maxAcceleration;
									}
								}
								else if (reader.Name == "AGILITY")
								{
									agilitymod = Convert.ToSingle(reader.Value);
									// With base 8 and AGILITY 50 this gives 8 + (8 * 50) * 0.01 =
									// 12.
									agility = baseAgility + ((baseAgility * agilitymod) * 0.01f);
                                   
									if(agility > maxAgility) {
										agility = maxAgility;
									}
								}
								else if (reader.Name == "MISS_JUMP_CROUCH")
								{
									miss_jump_crouch = Convert.ToSingle(reader.Value);
                                   
								}
								else if (reader.Name == "CHARACTER")
								{
									hasCharacter = (0 == reader.Value.CompareTo("Y"));
								}
								else if (reader.Name == "LOCKED_DEFAULT")
								{
									locked = (0 == reader.Value.CompareTo("Y"));
								}
								else if (reader.Name == "DISPLAY_NAME")
								{
									displayName = reader.Value;
								}
							} catch (Exception e) {
								// A failed conversion, including Enum.Parse on a name not in
								// DINOS, abandons the remaining attributes and leaves this slot
								// untouched; parsing goes on with the next node.
								parsedSuccessfully = false;
								Debug.Log( e.Message );
								break;
							}
						}
						
						if (parsedSuccessfully == true && dinoInfo[((int) dinoType)] != null )
						{
							dinoInfo[((int) dinoType)].gameMode = gameMode;
							// The already scaled speed is applied to the base a second time as a
							// percent: speed 6 from above stores 4 + 4 * 0.06 = 4.24. Acceleration
							// and agility follow the same pattern.
							dinoInfo[((int) dinoType)].speed = baseSpeed + (baseSpeed * (speed * 0.01f));
							dinoInfo[((int) dinoType)].acceleration = baseAcceleration + (baseAcceleration * (accel * 0.01f));
							// For agility 12 this gives 8 + 8 * 0.12, about 8.96.
							dinoInfo[((int) dinoType)].agility = baseAgility + (baseAgility * (agility * 0.01f));
							dinoInfo[((int) dinoType)].miss_jump_crouch = miss_jump_crouch;
							dinoInfo[((int) dinoType)].hasCharacter = hasCharacter;
							dinoInfo[((int) dinoType)].locked = locked;
							dinoInfo[((int) dinoType)].name = displayName;
							
							// Stars come from the raw modifier, one per 20 points, truncated and
							// clamped to 1..5: SPEED 50 gives 2, 10 gives 0 raised to 1, 130 gives
							// 6 capped at 5; a missing attribute gives one star.
							int starNo = (int) (speedmod / 20.0f);	// speed stars
	                        starNo = Mathf.Clamp(starNo, 1, 5);
							dinoInfo[((int) dinoType)].SpeedStars = starNo;
							
							starNo = (int) (accelmod / 20.0f);		// acceleration stars
	                        starNo = Mathf.Clamp(starNo, 1, 5);
							dinoInfo[((int) dinoType)].AccelerationStars = starNo;
							
							starNo = (int) (agilitymod / 20.0f);	// agility stars
	                        starNo = Mathf.Clamp(starNo, 1, 5);
							dinoInfo[((int) dinoType)].agilityStars = starNo;
						}
					}
				}
				
				break;
	
				case XmlNodeType.EndElement:
				{
					gameParsed = (reader.Name == "GAME");
					break;
				}
			}
			
			if (gameParsed == true)
			{
				break;
			}
		}
	}
		
	private void ReadFromXML()
	{
		GAME_MODE groupGameMode = GAME_MODE.DINO_ROAR;
		if(ApplicationManager.appMng!=null) groupGameMode = ApplicationManager.appMng.currGameMode;
		
        // Without the DinoDefault resource nothing is read and every slot keeps its constructor
        // defaults.
        TextAsset textAsset = (TextAsset) Resources.Load("DinoDefault", typeof(TextAsset));
		if (textAsset != null)
		{
			StringReader textReader = new StringReader( textAsset.ToString() );
			XmlTextReader reader = new XmlTextReader( textReader );
			reader.XmlResolver = null;

			while (reader.Read())
			{
				XmlNodeType nType = reader.NodeType;
	            if (nType == XmlNodeType.Element)
	            {
					if (reader.Name == "GAME")
					{
						while (reader.MoveToNextAttribute())
						{
							try
							{
								if (reader.Name == "NAME")
								{
									GAME_MODE gameMode = (GAME_MODE) System.Enum.Parse(typeof(GAME_MODE), reader.Value);
									// ReadDinosFromXML consumes the reader up to this GAME's end
									// tag; back here MoveToNextAttribute finds no attributes on
									// the end tag, so the loop ends and the outer Read moves past
									// the GAME.
									ReadDinosFromXML(gameMode, reader);
								}
							} catch (Exception e) {
								// An unknown GAME NAME skips that GAME's dinos, because the outer
								// loop then reads its DINO children but acts only on GAME
								// elements.
								Debug.Log( e.Message );
								break;
							}
						}
					}
				}
			}
		}
	}	
	

	private void WriteToXML()
	{
		string path = ".\\Assets\\Resources\\UIData.xml";
		
		if (System.IO.File.Exists(path) == true)
		{
			XmlTextWriter textWritter = new XmlTextWriter(path, null);
			
			textWritter.Formatting = Formatting.Indented;
			textWritter.WriteStartDocument();
			textWritter.WriteStartElement("users");
			
			/* inside users node */
			textWritter.WriteStartElement("profile");
			
			textWritter.WriteAttributeString("id", "10");

			textWritter.WriteElementString("name", "John Doe");
			textWritter.WriteElementString("gender", "male");
			textWritter.WriteElementString("age", "99");
			
			textWritter.WriteEndElement();
			/* ends users node */
			
			textWritter.WriteEndElement();
			textWritter.WriteEndDocument();
			textWritter.Close();
		}
	}
	
	public DinoLibrary Initialize()
	{
		ReadFromXML();

		// Flag and instance are set only after parsing, so IsInitialized reports false during
		// loading; returning this lets construction and initialization be chained.
		isInitialized = true;
		dl=this;
		return this;
	}

	/// <summary>
	/// Overwrites only the three movement stats; stars, flags and name keep their loaded values.
	/// </summary>
	public void SetDinoInfo(DINOS typ, float speed, float accel, float agility)
	{
		if (dinoInfo[((int) typ)] != null)
		{
			dinoInfo[((int) typ)].speed = speed;
			dinoInfo[((int) typ)].acceleration = accel;
			dinoInfo[((int) typ)].agility = agility;
		}
	}
	
	/// <summary>
	/// go is assigned only when the slot has a prefab; otherwise the caller's reference is left as
	/// passed and false is returned.
	/// </summary>
	public bool CreateDino(DINOS typ, ref GameObject go, Vector3 pos, Quaternion rot)
	{
		bool success = false;
		
		DinoInfo dinfo = dinoInfo[((int) typ)];
		
		if (dinfo != null)
		{
			if (dinfo.prefab != null)
			{
				go = (GameObject) GameObject.Instantiate(dinfo.prefab, pos, rot);
				success = (go != null);
			}
		}
		
		return success;
	}
	
	/// <summary>
	/// Lists types in slot order, leaving out slots without a prefab, so the result may be empty.
	/// </summary>
	public List<DINOS> GetDinoList()
	{
		List<DINOS> dinoTypes = new List<DINOS>();
		
		for(int i=0; i<dinoInfo.Length; i++)
		{
			if( dinoInfo[i].prefab != null ) {
				dinoTypes.Add( dinoInfo[i].dinoType );
			}
		}
		
		return dinoTypes;
	}
	
	void Start() {
		
	}
	
	void Update() {
		
	}
}
