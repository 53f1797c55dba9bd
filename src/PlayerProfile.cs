/*
 * Keeps one player's saved progress and lifetime statistics for three game modes, and turns each
 * finished run into points, medals and counters. Initialize picks the PlayerPrefs key from the
 * current game mode, builds the dinos list from DinoLibrary and the games list from an XML flow
 * resource, then ReadProfile overlays the stored values onto those lists by position, so the lists
 * must exist before reading. When a run ends, OnGameCompleted tests the track objective, scores it
 * with the mode's ComputePoints method, folds the run into the totals and saves through
 * WriteProfile. State is shared through the static profile instance, the per-run playerStatus and
 * the currGame, currTrack and currRace pointers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Groups background audio clips; Serializable lets Unity serialize and show these fields when a
/// Unity object holds a GameBG field.
/// </summary>
[System.Serializable]
public class GameBG {
	public UnityEngine.AudioClip[] Clips;

	public UnityEngine.AudioClip mainMenu;
}

public class PlayerProfile {
	/// <summary>
	/// Written as the first field of every saved string; ReadProfile copies the stored number into
	/// profileInfoVersion without comparing it with this constant.
	/// </summary>
	public const int currProfileVersion = 1;
	public const int dinoUnlockPoints = 5000;
	public const int OCEAN_LEVEL = 0, PIRATE_COVE_LEVEL = 1, OOBLECK_OUT_LEVEL = 2;
	public int playerLevel = OCEAN_LEVEL;
	public int profileInfoVersion = currProfileVersion;
	/// <summary>
	/// Also the PlayerPrefs key under which the whole profile string is stored, so changing it
	/// changes which save is read and written; Initialize replaces it with a per-mode key when an
	/// ApplicationManager exists.
	/// </summary>
	public string  playerName = "PLAYER ONE";
	public string  uniqueID = "teststring";
	public string  mailID = "player@mail.example";
	public bool      isRegistered = false;
	public DINOS   playerDino = DINOS.RHAMPHORYNCHUS;
	public CHARACTERS playerAvatar = CHARACTERS.AVATAR_1;
	
	/// <summary>
	/// Defaults such as these are what a new player starts with, because Initialize writes the
	/// in-memory values out when no saved string exists.
	/// </summary>
	public int	 tokens = 3;
	public int	 stars = 2;
	
	public int   totalGamePointsEarned = 0;
	public int totalGameCrystals_DC = 0;
	public int totalGameCrystals_DF = 0;
	public int totalGameCrystals_DR = 0;
	public int finishedFirstCount_DC = 0;
	public int finishedFirstCount_DF = 0;
	public int beatOwnRecordCount = 0;
	public int pickedUpAllGemsCount = 0;
	public int finishedFirstInRowCount_DC = 0;
	public int finishedFirstInRowCount_DF = 0;
	public int finishedFirstInRowMaxCount_DC = 0;
	public int finishedFirstInRowMaxCount_DF = 0;
	public int nicoUsed = 0;
	public int twichUsed = 0;
	public int spikeUsed = 0;
	public int friendAssistanceUsedCount = 0;
	
	/// <summary>
	/// These five totals are summed from each run's playerStatus in updatePlayerProfileInfo and
	/// saved right after the friend-assistance count.
	/// </summary>
	public int TotalSnowBallsAvoided = 0;
	public int TotalWaveAttackAvoided= 0;
	public int TotalDinoSnowBallHits= 0;
	public int TotalDinosKilled= 0;
	public int TotalOrbsAvoided= 0;
	/// <summary>
	/// GemsCollected and RoarGemsCollected keep the highest single-run pick count, not a sum, and
	/// are not part of the string WriteProfile builds.
	/// </summary>
	public int GemsCollected = 0;
	public int RoarGemsCollected = 0;
	
	/// <summary>
	/// Set once UpdateFromServer gets true back from dinoPenInterface; after that UpdateFromServer
	/// makes no further calls.
	/// </summary>
	public bool serverDataUpdated = false;
	public bool isConnectedToInternet = false;
	public bool tutorialCompleted = false;
	
	public float	gameRatting = 0.0f;
	public int      totalRaceCount = 0;
	/// <summary>
	/// One entry per DinoLibrary record, in library order; ReadProfile applies saved dino records
	/// to these entries by position.
	/// </summary>
	public List<PlayerDinoProfile> dinos = new List<PlayerDinoProfile>();
	/// <summary>
	/// Filled from the mode's XML flow resource; saved game records are matched to these entries by
	/// game mode.
	/// </summary>
	public List<GameProgress> games = new List<GameProgress>();
	
	/// <summary>
	/// Set together by EvaluateCurrentRace and GetNextLevel, and only when a game, track and race
	/// are all found; prevTrack receives the currTrack they replace.
	/// </summary>
	public GameProgress currGame = null;
	public TrackProgress currTrack = null;
	public RaceProgress  currRace = null;
	public TrackProgress prevTrack = null;
	
	
	/// <summary>
	/// OnGameCompleted does its work only while this is GAME_IN_PROGRESS and then sets it to
	/// GAME_ENDED, so one run is scored once.
	/// </summary>
	public PlayerProfileState profileState  = PlayerProfileState.GAME_BEFORE_LOADING;
	/// <summary>
	/// Per-run results filled during play; the ComputePoints methods write points and medals back
	/// into it and updatePlayerProfileInfo adds it to the totals.
	/// </summary>
	public PlayerStatus					playerStatus;
	public PlayerStatus					lastPlayerStatus;
	public bool							justLaunched = true;	
	//Misc
	public bool showControlsHelp = true;
	
	/// <summary>
	/// UpdateToServer clears this when it asks dinoPenInterface to push progress for a registered
	/// player and sets it for an unregistered one.
	/// </summary>
	public bool dataUpdatedToServer = true;
	
	/// <summary>
	/// Holds the last raw string ReadProfile fetched, including the NotFound placeholder.
	/// </summary>
	public string tmpString = string.Empty;
	
	/// <summary>
	/// Both status objects are created here so scoring code can write into playerStatus without
	/// null checks.
	/// </summary>
	public PlayerProfile()
	{
		playerStatus  = new PlayerStatus();
		lastPlayerStatus = new PlayerStatus();
	}
	
	/// <summary>
	/// Shared instance; Initialize's crystal check and its SyncPlayerProfile call use this instance
	/// even when Initialize runs on another one.
	/// </summary>
	public static PlayerProfile profile = new PlayerProfile();
	
	
	/// <summary>
	/// Zeroes the race and use counters in memory only; nothing is stored until the next
	/// WriteProfile. Name, tokens, stars, tutorialCompleted, gameRatting, pickedUpAllGemsCount,
	/// GemsCollected and RoarGemsCollected keep their values.
	/// </summary>
	public void ForceReset()
	{

		totalGamePointsEarned = 0;
		totalGameCrystals_DC = 0;
		totalGameCrystals_DF = 0;
		totalGameCrystals_DR = 0;
		finishedFirstCount_DC  = 0;
		finishedFirstCount_DF  = 0;
		beatOwnRecordCount  = 0;
		finishedFirstInRowCount_DC  = 0;
		finishedFirstInRowCount_DF  = 0;
		nicoUsed = 0;
		twichUsed  = 0;
		spikeUsed  = 0;
		totalRaceCount = 0;
		friendAssistanceUsedCount = 0;
		beatOwnRecordCount = 0;
		
		finishedFirstInRowMaxCount_DC = 0;
		finishedFirstInRowMaxCount_DF = 0;
		
		TotalSnowBallsAvoided = 0;
		TotalWaveAttackAvoided= 0;
		TotalDinoSnowBallHits= 0;
		TotalDinosKilled= 0;
		TotalOrbsAvoided= 0;
	}
	
	/// <summary>
	/// Builds one semicolon-separated string and stores it under playerName. ReadProfile parses it
	/// by position, so any field added, removed or moved here must change there at the same place,
	/// and no text field or nested record may contain a semicolon. A new profile begins like
	/// 1;PLAYER_ONE_DC;teststring; followed by the mail text, tokens, stars and the counters.
	/// Always returns true.
	/// </summary>
	public bool WriteProfile()
	{
		System.Text.StringBuilder origSB = new System.Text.StringBuilder();
		
		origSB.Append(profileInfoVersion.ToString() + ';');		
		origSB.Append(playerName + ';');
		origSB.Append(uniqueID + ';');
		origSB.Append(mailID + ';');
		origSB.Append(tokens.ToString() + ';');
		origSB.Append(stars.ToString() + ';');
		origSB.Append(totalGamePointsEarned.ToString() + ';');
		origSB.Append(totalGameCrystals_DC.ToString() + ';');
		origSB.Append(totalGameCrystals_DF.ToString() + ';');
		origSB.Append(totalGameCrystals_DR.ToString() + ';');
		origSB.Append(finishedFirstCount_DC.ToString() + ';');
		origSB.Append(finishedFirstCount_DF.ToString() + ';');
		origSB.Append(beatOwnRecordCount.ToString() + ';');
		origSB.Append(pickedUpAllGemsCount.ToString() + ';');
		origSB.Append(finishedFirstInRowCount_DC.ToString() + ';');
		origSB.Append(finishedFirstInRowCount_DF.ToString() + ';');
		origSB.Append(finishedFirstInRowMaxCount_DC.ToString() + ';');
		origSB.Append(finishedFirstInRowMaxCount_DF.ToString() + ';');
		origSB.Append(nicoUsed.ToString() + ';');
		origSB.Append(twichUsed.ToString() + ';');
		origSB.Append(spikeUsed.ToString() + ';');
		origSB.Append(friendAssistanceUsedCount.ToString() + ';');
		
		
		origSB.Append(TotalSnowBallsAvoided.ToString()+';');
		
		origSB.Append(TotalWaveAttackAvoided.ToString()+';');
		
		origSB.Append(TotalDinoSnowBallHits.ToString()+';');
		
		origSB.Append(TotalDinosKilled.ToString()+';');
		
		origSB.Append(TotalOrbsAvoided.ToString()+';');
		
		origSB.Append(tutorialCompleted.ToString() + ';');
		origSB.Append(gameRatting.ToString() + ';');
		origSB.Append(totalRaceCount.ToString()+';');
		// The dino count comes first and each dino then appends one record plus a separator;
		// ReadProfile reads each record as a single token.
		origSB.Append(dinos.Count.ToString()+';');
		
		for(int i=0;i<dinos.Count;i++)
		{
			dinos[i].WriteToProfile(ref origSB);
			
			origSB.Append(';');
		}
		
		
		// Each game adds two tokens, its GAME_MODE as an integer and then its record, which is why
		// ReadProfile requires two tokens per game. The achievement record follows as the last
		// field.
		origSB.Append(games.Count.ToString()+';');
		for(int i=0; i<games.Count; i++)
		{
			origSB.Append(((int)(games[i].gMode)).ToString()+';');
			games[i].WriteToProfile(ref origSB);
			origSB.Append(';');
		}
		
		//Achievement Manager Save Stuff !!!
		AchievementManager.am.WriteProfile(ref origSB);		
		origSB.Append(';');
		
		PlayerPrefs.SetString(playerName, origSB.ToString());
				
		return true;
	}
	
	/// <summary>
	/// Overlays saved values onto the current fields and lists; it returns false only when the key
	/// is missing or holds the NotFound text. Each field is read only while tokens remain, so a
	/// shorter stored string leaves later fields at their current values, while a token that does
	/// not parse as the expected type makes Convert throw a FormatException.
	/// </summary>
	public bool ReadProfile()
	{
		if(PlayerPrefs.HasKey(playerName))
		{
			string origSB =  PlayerPrefs.GetString(playerName, "NotFound");
			Debug.Log(origSB);
			tmpString = origSB;
			if(origSB == "NotFound")
			{
				Debug.Log("Profile Info for player "+playerName + " Not found...");
				return false;
			}
			
			// The trailing separator WriteProfile adds yields one empty final element; for example
			// 1;A; splits into 1, A and an empty string.
			string[] srcStrings = origSB.Split(new char[]{';'});
			int index = 0;
			
			if(srcStrings.Length > index) profileInfoVersion=Convert.ToInt32(srcStrings[index++]);			
			
			if(srcStrings.Length > index) playerName = srcStrings[index++];
			
			if(srcStrings.Length > index) uniqueID 	= srcStrings[index++];
			
			if(srcStrings.Length > index) mailID 	= srcStrings[index++];
			
			if(srcStrings.Length > index) tokens 	= Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) stars		= Convert.ToInt32(srcStrings[index++]);
			
			if(srcStrings.Length > index) totalGamePointsEarned = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) totalGameCrystals_DC = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) totalGameCrystals_DF = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) totalGameCrystals_DR = Convert.ToInt32(srcStrings[index++]);
			
			if(srcStrings.Length > index) finishedFirstCount_DC = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) finishedFirstCount_DF = Convert.ToInt32(srcStrings[index++]);
			
			if(srcStrings.Length > index) beatOwnRecordCount = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) pickedUpAllGemsCount = Convert.ToInt32(srcStrings[index++]);
			
			if(srcStrings.Length > index) finishedFirstInRowCount_DC = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) finishedFirstInRowCount_DF = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) finishedFirstInRowMaxCount_DC = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) finishedFirstInRowMaxCount_DF = Convert.ToInt32(srcStrings[index++]);
			
			if(srcStrings.Length > index) nicoUsed = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) twichUsed = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) spikeUsed = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) friendAssistanceUsedCount = Convert.ToInt32(srcStrings[index++]);
			
			if(srcStrings.Length > index) TotalSnowBallsAvoided = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) TotalWaveAttackAvoided = Convert.ToInt32(srcStrings[index++]);
			
			if(srcStrings.Length > index) TotalDinoSnowBallHits = Convert.ToInt32(srcStrings[index++]);
			if(srcStrings.Length > index) TotalDinosKilled = Convert.ToInt32(srcStrings[index++]);
			
			if(srcStrings.Length > index) TotalOrbsAvoided = Convert.ToInt32(srcStrings[index++]);
			
			if(srcStrings.Length > index) tutorialCompleted = Convert.ToBoolean(srcStrings[index++]);
			if(srcStrings.Length > index) gameRatting = Convert.ToSingle(srcStrings[index++]);
			if(srcStrings.Length > index) totalRaceCount = Convert.ToInt32(srcStrings[index++]);
			
			
			// Dino records are applied only when more than dinosCount tokens remain after the
			// count; each record goes to the dino at the same position, and positions past the end
			// of the dinos list are not read.
			if(srcStrings.Length > index) 
			{
				int dinosCount=Convert.ToInt32(srcStrings[index++]);
				if(srcStrings.Length > index+ dinosCount)
				{					
					for(int i=0;i<dinosCount;i++)
					{						
						if(i<dinos.Count){
						dinos[i].ReadFromProfile(ref srcStrings[index++]);
						}
					}
				}
			}
			
			// Needs two times gameCount tokens after the count. Each saved mode number selects the
			// first loaded game with that gMode, and that game parses the next token.
			if(srcStrings.Length > index) 
			{
				int gameCount=Convert.ToInt32(srcStrings[index++]);
				if(srcStrings.Length > index+gameCount+gameCount) 
				{
					
					for(int i=0; i<gameCount; i++)
					{						
						GAME_MODE gMode=(GAME_MODE)Convert.ToInt32(srcStrings[index++]);
						
						for(int j=0; j<games.Count; j++)
						{
							if(games[j].gMode == gMode)
							{
								games[j].ReadFromProfile(ref srcStrings[index++]);
								break;
							}
						}
						
					}
				}
			}
			
			//Achievement Manager Read Stuff !!!
			if(srcStrings.Length > index) AchievementManager.am.ReadFromProfile(ref srcStrings[index++]);		
			
			// Reaching here counts as success even when fields were missing from the string.
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Sets the key and ID before reading; a stored uniqueID field then replaces the passed one.
	/// </summary>
	public bool ReadProfile(string player_Name, string unique_ID)
	{
		playerName = player_Name;
		uniqueID = unique_ID;
		return ReadProfile();
	}

	/// <summary>
	/// Returns true unconditionally, as does CheckIfServerIsLatest below, so Initialize takes the
	/// UpdateFromServer and WriteProfile branch on every start.
	/// </summary>
	public bool CheckInternetConnection(){
		return true;
	}
	
	public bool CheckIfServerIsLatest(){
		return true;
	}
	
	/// <summary>
	/// Acts only when DinopenInterfacer.IsIntegrated; it returns true whatever happens.
	/// </summary>
	public bool UpdateToServer(){
		if(DinopenInterfacer.IsIntegrated){
			if(isRegistered){
				dataUpdatedToServer = false;
				ApplicationManager.appMng.dinoPenInterface.SetWorldProgress();
			}			
			else{
				dataUpdatedToServer = true;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Guarded against a missing ApplicationManager or interface; while serverDataUpdated stays
	/// false each call tries the pull again.
	/// </summary>
	public bool UpdateFromServer(){
		if(!serverDataUpdated){
			if(ApplicationManager.appMng != null && ApplicationManager.appMng.dinoPenInterface != null){
				serverDataUpdated = ApplicationManager.appMng.dinoPenInterface.updateDataToGame();
			}	
		}

		return true;
	}
	
	/// <summary>
	/// Rebuilds games from the XML flow resource of the current mode. With no ApplicationManager,
	/// or a mode other than the three handled, no resource is loaded and games stays empty.
	/// </summary>
	public void ReadApplicationProfile()
	{
		
		games.Clear();
		TextAsset textAsset=null;
		if(ApplicationManager.appMng!=null && ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_FLIGHT)
		{			
		    textAsset = (TextAsset)Resources.Load("flow_df", typeof(TextAsset));
		}
		else if(ApplicationManager.appMng!=null && ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_CHASE)
		{			
		    textAsset = (TextAsset)Resources.Load("flow_dc", typeof(TextAsset));
		}
		else if(ApplicationManager.appMng!=null && ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_ROAR)
		{			
		    textAsset = (TextAsset)Resources.Load("flow_dr", typeof(TextAsset));
		}
		
		if(textAsset!=null)
		{
			StringReader textReader = new StringReader(textAsset.ToString());
		    XmlTextReader reader = new XmlTextReader(textReader);
			// With no resolver, references to external entities or DTDs are not fetched.
			reader.XmlResolver = null;
			
			GameProgress newGameProf=null;
			while(reader.Read()) 
			{
				XmlNodeType nType = reader.NodeType;
				if(nType != XmlNodeType.Element)
					continue;
				// GAME and ACHIEVEMENTS elements pass the shared reader to their parser, so
				// whatever that parser consumes is not seen again by this loop; every other
				// element is ignored.
				if(reader.Name == "GAME")
				{
					newGameProf = new GameProgress();
					newGameProf.Initialize(ref reader);
					games.Add(newGameProf);
				}
				else if( reader.Name == "ACHIEVEMENTS" )
				{			
					AchievementManager.am.ReadFromXML(ref reader);
				}
					
			}
		}
	}	
	
	/// <summary>
	/// Returns false only for a null argument and changes nothing.
	/// </summary>
	public bool SyncPlayerProfile(ref PlayerProfile pf)
	{
		if(pf==null)return false;
		
		return true;
	}	
	
	/// <summary>
	/// Clears dinos first, so with an uninitialized DinoLibrary it returns false with an empty
	/// list, and ReadProfile then skips every saved dino record.
	/// </summary>
	public bool InitializePlayerProfileDinos()
	{
		dinos.Clear();
		if(!DinoLibrary.IsInitialized())
			return false;
		
		foreach(DinoInfo dInfo in DinoLibrary.dl.dinoInfo)
		{
			dinos.Add(new PlayerDinoProfile(dInfo));
		}
		return true;
	}	
	
	public void InitializeTrackUIDisplay()
	{
		for(int i=0; i<games.Count; i++)
		{
			games[i].InitializeUIDisplay();
		}
	}
	
	/// <summary>
	/// Order matters: playerName must be set before ReadProfile because it is the key, and dinos
	/// and games must be built before it because saved records only update existing entries. If no
	/// ApplicationManager exists, the current playerName is kept. Returns false only when writing a
	/// default profile fails.
	/// </summary>
	public bool Initialize(){
		
		if(ApplicationManager.appMng!=null && ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_CHASE)
		{			
		    playerName="PLAYER_ONE_DC";
		}
		else if(ApplicationManager.appMng!=null && ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_FLIGHT)
		{			
		    playerName="PLAYER_ONE_DF";
		}		
		else if(ApplicationManager.appMng!=null && ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_ROAR)
		{			
		    playerName="PLAYER_ONE_DR";
		}		
		
		InitializePlayerProfileDinos();
		ReadApplicationProfile();
		InitializeTrackUIDisplay();
				
		if(!DinopenInterfacer.IsIntegrated){
		}
		
		bool hasLocalProfile = ReadProfile();
		SyncPlayerProfile(ref profile);
		
		
		// Without DinopenInterfacer integration, every track of the static profile's first game
		// whose best run collected ref_totalGems crystals adds one to allCrystalsPickedCount on
		// each all-crystals achievement of all three modes; two such tracks add 2. This runs on
		// every Initialize call.
		if(!DinopenInterfacer.IsIntegrated){
			
			for(int t=0; profile.games.Count>0 && t<profile.games[0].tracks.Count; t++)
			{
				
				 if(profile.games[0].tracks[t].bestRaceCrystals==profile.games[0].tracks[t].ref_totalGems)
				 {
					// The scan starts at index 1, so ATs[0] is not examined.
					for(int i=1;i<AchievementManager.am.ATs.Count;i++)
					{
						if(AchievementManager.am.ATs[i].myType==ACHIEVEMENT_TYPES.PICKED_ALL_CRYSTALS_DC){
							Achievement_ALL_CRYSTALS_DC temAT=(Achievement_ALL_CRYSTALS_DC)AchievementManager.am.ATs[i];
							if(temAT!=null){							
								temAT.allCrystalsPickedCount++;							
							}
						}			
						
						if(AchievementManager.am.ATs[i].myType==ACHIEVEMENT_TYPES.PICKED_ALL_CRYSTALS_DF){
							Achievement_ALL_CRYSTALS_DF temAT=(Achievement_ALL_CRYSTALS_DF)AchievementManager.am.ATs[i];
							if(temAT!=null){							
								temAT.allCrystalsPickedCount++;							
							}
						}	
						
						
						if(AchievementManager.am.ATs[i].myType==ACHIEVEMENT_TYPES.PICKED_ALL_CRYSTALS_DR){
							Achievement_ALL_CRYSTALS_DR temAT=(Achievement_ALL_CRYSTALS_DR)AchievementManager.am.ATs[i];
							if(temAT!=null){							
								temAT.allCrystalsPickedCount++;							
							}
						}	
					}
				}
			}
		}
		
		
		// A missing save is replaced at once with the current defaults and loaded lists, so the
		// next launch finds the key.
		if(!hasLocalProfile)
		{
			Debug.Log("Could not file local profile, so creating default........");
			if(!WriteProfile())
			{
				Debug.Log("Failed to create a local profile............");
				return false;
			}
		}
		
		// The profile is written after the server pull so pulled data reach PlayerPrefs.
		if(CheckInternetConnection())
		{
			
			if(CheckIfServerIsLatest())
			{
				UpdateFromServer();
				WriteProfile();
			}
			else
			{
				UpdateToServer();
			}
		}
		EvaluateCurrentRace();
		return true;
	}
	
	/// <summary>
	/// Asks each game in order for its current track and race and takes the first that reports one.
	/// If none does, temGame ends as the last game, and the pointers change only when both ref
	/// outputs came back non-null.
	/// </summary>
	public void EvaluateCurrentRace(){
		GameProgress temGame  = null;
		TrackProgress temTrack = null;
		RaceProgress  temRace = null;
		
		
		for(int i=0; i<games.Count; i++)
		{
			if(games[i].GetCurrentRace(ref temTrack, ref temRace)){
				temGame = games[i];
				break;
			}
			temGame = games[i];
		}		
		
		if(temGame!=null && temTrack!=null && temRace!=null)
		{
			prevTrack = currTrack;
			currGame  = temGame;
			currTrack = temTrack;
			currRace  = temRace;
		}
	}
	
	/// <summary>
	/// Starts from the current game, or the first when none is set, and lets it move from currTrack
	/// and currRace to the next pair. The pointers are committed only when a track and race come
	/// back; if the game leaves them unchanged and non-null, the same pair is committed and
	/// prevTrack becomes currTrack.
	/// </summary>
	public void GetNextLevel()
	{
		GameProgress temGame  = currGame;
		TrackProgress temTrack = currTrack;
		RaceProgress  temRace = currRace;
		
		if(games.Count==0) return ;
		
		if(temGame==null) temGame=games[0];
		
		temGame.GetNextTrack(ref temTrack, ref temRace);
		
		if(temGame!=null && temTrack!=null && temRace!=null)
		{
			prevTrack = currTrack;
			currGame  = temGame;
			currTrack = temTrack;
			currRace  = temRace;
		}
	}
	
	
	/// <summary>
	/// Scores a DINO_CHASE run out of 2000: position gives 300, 200 or 100 for first to third and 0
	/// otherwise, each crystal gives 10, and finishing within ref_RaceDuration gives the full 700
	/// time bonus. Example: first place, 40 crystals and an in-time finish total 300 + 400 + 700 =
	/// 1400, which is 70 percent, so 3 medals.
	/// </summary>
	public void DC_ComputePoints()
	{		
		
		switch(playerStatus.finishedAt)
		{
		case 1:
			playerStatus.race_Pos_points = 300;
		break;			
		case 2:
			playerStatus.race_Pos_points = 200;
		break;			
		case 3:
			playerStatus.race_Pos_points = 100;
		break;	
		default:
			playerStatus.race_Pos_points = 0;
			break;
		}
		
		// 50 times 14 is 700, the largest time bonus, matching the 700 used for the medal scale
		// below.
		int time_bonus_nthSec = 700 / 14;
		if(currTrack!=null)
		{
			playerStatus.time_bonus_secs = 0;
			// Overtime shrinks the bonus linearly: with ref_RaceDuration 100 and gameDuration 125,
			// delta is 25, weight 0.75 and the bonus 525, with time_bonus_secs 25. Twice the
			// reference time or more gives 0, and a zero reference makes the ratio infinite, which
			// clamps to 0.
			if(playerStatus.gameDuration > currTrack.ref_RaceDuration)
			{
				float deltaTime = playerStatus.gameDuration - currTrack.ref_RaceDuration;
				float bonusWeight = 1 - (deltaTime/currTrack.ref_RaceDuration);
				bonusWeight = Mathf.Clamp(bonusWeight, 0, 1);
				
				playerStatus.time_bonus_secs = (int)deltaTime;
				playerStatus.time_bonus_points = (int)(time_bonus_nthSec*14*bonusWeight);
				
							
			}
			else
			{
				playerStatus.time_bonus_points = (int)(time_bonus_nthSec*14);
			}
						
			// Crystals are capped at the track total before the all-gems flag and the 10-point
			// rate are applied; without a current track the cap and time bonus are skipped and the
			// time bonus keeps its earlier value.
			playerStatus.crystalPicked = Mathf.Clamp(playerStatus.crystalPicked, 0, currTrack.ref_totalGems);
			
			if(playerStatus.crystalPicked == currTrack.ref_totalGems)
			{
				playerStatus.pickedAllGems = true;
			}
		}
		
		playerStatus.gem_collected_points = playerStatus.crystalPicked * 10;
		
		playerStatus.total_points = playerStatus.race_Pos_points + playerStatus.gem_collected_points + playerStatus.time_bonus_points;
		
		
		
		int maxRacePos_Points = 300;
		int maxCrystal_Points = 1000;		
		int time_bonus_points = 700;
		
		float normalFactor = maxRacePos_Points + maxCrystal_Points + time_bonus_points;
		
		float percRange = (float)playerStatus.total_points/normalFactor * 100.0f;
		
        // Thresholds are 1400, 1000 and 600 points out of 2000 for 3, 2 and 1 medals.
        if(percRange >=70) {playerStatus.medals = 3;}
		else if(percRange >=50) playerStatus.medals = 2;
		else if(percRange >=30) playerStatus.medals = 1;
		else playerStatus.medals = 0;
	}

	/// <summary>
	/// Scores a DINO_FLIGHT run: completion means reaching the last point or killing the sky hunter
	/// and gives 300 points plus the same time bonus as chase mode; crystals give 5 each, and
	/// avoided snowballs, snowball hits, avoided wave attacks and dinos killed add further points.
	/// The scale is 4000, or 2000 on TRACK_1.
	/// </summary>
	public void DF_ComputePoints()
	{		
		// Completion points and the time bonus are written only for a completed run; otherwise
		// both keep whatever values playerStatus already held.
		if(playerStatus.isLastPointReached || playerStatus.isSkyHunterKilled)
		{
			playerStatus.df_race_Complete_points = 300;
		}
		
		int time_bonus_nthSec = 700 / 14;
		if(currTrack!=null)
		{
			playerStatus.time_bonus_secs = 0;
			if(playerStatus.isLastPointReached || playerStatus.isSkyHunterKilled)
			{
				if(playerStatus.gameDuration > currTrack.ref_RaceDuration)
				{
					float deltaTime = playerStatus.gameDuration - currTrack.ref_RaceDuration;
					float bonusWeight = 1 - (deltaTime/currTrack.ref_RaceDuration);
					bonusWeight = Mathf.Clamp(bonusWeight, 0, 1);
				
					playerStatus.time_bonus_secs = (int)deltaTime;
					playerStatus.time_bonus_points = (int)(time_bonus_nthSec*14*bonusWeight);							
				}
				else
				{
					playerStatus.time_bonus_points = (int)(time_bonus_nthSec*14);
				}
			}
						
			playerStatus.time_bonus_secs = (int)playerStatus.gameDuration; //<-TIME BONUS HAS GONE, BUT TO STILL SEE BONUS FOR FIRST 200 SECONDS, I TOOK THIS DECISION.
			if(playerStatus.time_bonus_secs>200)playerStatus.time_bonus_secs=200;
			
			playerStatus.crystalPicked = Mathf.Clamp(playerStatus.crystalPicked, 0, currTrack.ref_totalGems);
			
			if(playerStatus.crystalPicked == currTrack.ref_totalGems)
			{
				playerStatus.pickedAllGems = true;
			}
		}
		
		playerStatus.gem_collected_points = playerStatus.crystalPicked * 5; //<- CRYSTAL POINTS HAVE DROPPED...
		
		playerStatus.total_points = playerStatus.df_race_Complete_points + playerStatus.gem_collected_points + playerStatus.time_bonus_points;
		
		
		playerStatus.df_snowBallsAvoided_points = playerStatus.SnowBallsAvoided * 10; //EACH POINT IS 10PTS.
		playerStatus.df_snowBallsHit_points = playerStatus.DinoSnowBallHits * 10; //EACH POINT IS 10PTS.
		playerStatus.df_snowBallsWaveAvoided_points = playerStatus.WaveAttackAvoided * 100; //EACH IS 100PTS.
		playerStatus.df_aiDinosKilled_points = playerStatus.DinosKilled * 100; //EACH IS 100PTS.
		
		playerStatus.total_points+=playerStatus.df_snowBallsAvoided_points;
		playerStatus.total_points+=playerStatus.df_snowBallsWaveAvoided_points;
		playerStatus.total_points+=playerStatus.df_snowBallsHit_points;
		playerStatus.total_points+=playerStatus.df_aiDinosKilled_points;
		
		// Example on a track other than TRACK_1: completion 300, time bonus 700, 50 crystals 250,
		// 20 avoided snowballs 200 and 3 kills 300 give 1750 of 4000, 43.75 percent, so 1 medal;
		// the same points on TRACK_1 are 87.5 percent and 3 medals.
		int maxRacePos_Points = 300;
		int maxCrystal_Points = 1000;
		int min_max_Avoided_Points = 2000;		
		int time_bonus_points = 700;
		
        float normalFactor = maxRacePos_Points + maxCrystal_Points + time_bonus_points +min_max_Avoided_Points;
		
		// Unlike the block above, this reads currTrack without a null check, so a current track is
		// required.
		if(currTrack.track==TRACK.TRACK_1) normalFactor=maxRacePos_Points+maxCrystal_Points+time_bonus_points;
		
		float percRange = (float)playerStatus.total_points/normalFactor * 100.0f;
		
        if(percRange >=70) {playerStatus.medals = 3;}
		else if(percRange >=50) playerStatus.medals = 2;
		else if(percRange >=30) playerStatus.medals = 1;
		else playerStatus.medals = 0;
	}
	
	/// <summary>
	/// Scores a DINO_ROAR run from pickups alone: 8 per crystal and 5 per roar gem, capped at 2000
	/// and rated on the same 70, 50 and 30 percent bands. Example: 100 crystals and 150 roar gems
	/// give 800 + 750 = 1550, 77.5 percent, so 3 medals.
	/// </summary>
	public void DR_ComputePoints()
	{		
		playerStatus.total_points=0;		
        
		playerStatus.total_points = playerStatus.crystalPicked * 8;
        playerStatus.total_points += playerStatus.RoarGemsPicked * 5;
		
		playerStatus.total_points = Mathf.Clamp(playerStatus.total_points, 0, 2000);
		
		
		float percRange = (float)playerStatus.total_points/2000*100.0f;
		
        if(percRange >=70) {playerStatus.medals = 3;}
		else if(percRange >=50) playerStatus.medals = 2;
		else if(percRange >=30) playerStatus.medals = 1;
		else playerStatus.medals = 0;
	}
	
	/// <summary>
	/// Folds the finished run in playerStatus into the lifetime totals. Crystal totals and streaks
	/// follow ApplicationManager's current mode while the flight finish rule follows currGame, so
	/// both must be set.
	/// </summary>
	public void updatePlayerProfileInfo()
	{
		totalGamePointsEarned+=playerStatus.total_points;
		if(ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_CHASE){
			totalGameCrystals_DC+=playerStatus.crystalPicked;
		}
		if(ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_FLIGHT){
			totalGameCrystals_DF+=playerStatus.crystalPicked;
		}
		if(ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_ROAR){
			totalGameCrystals_DR+=playerStatus.crystalPicked;
		}
		
		nicoUsed+=playerStatus.nicoUsed;
		spikeUsed+=playerStatus.spikeUsed;
		twichUsed+=playerStatus.twichUsed;
		friendAssistanceUsedCount+=playerStatus.nicoUsed+playerStatus.spikeUsed+playerStatus.twichUsed;
		
		
		
		// These keep the best single run rather than a running sum.
		if(RoarGemsCollected<playerStatus.RoarGemsPicked)
			RoarGemsCollected=playerStatus.RoarGemsPicked;
		
		if(GemsCollected<playerStatus.GemsPicked)
			GemsCollected=playerStatus.GemsPicked;
		
		
		// For flight runs finishedAt is overwritten with 1 on completion and 0 otherwise; this
		// must run before the streak update below, which reads it.
		if(currGame.gMode==GAME_MODE.DINO_FLIGHT)
		{
            if(playerStatus.isLastPointReached  || playerStatus.isSkyHunterKilled ){
				playerStatus.finishedAt = 1;
			}else{
				playerStatus.finishedAt = 0;
			}
			
		}
		
		
		TotalSnowBallsAvoided+=playerStatus.SnowBallsAvoided;
	    TotalWaveAttackAvoided+=playerStatus.WaveAttackAvoided;
	
		TotalDinoSnowBallHits+=playerStatus.DinoSnowBallHits;

		TotalDinosKilled+=playerStatus.DinosKilled;

		TotalOrbsAvoided+=playerStatus.OrbsAvoided;
		// The streak counts consecutive first places and the max keeps the longest: finishes 1, 1,
		// 2 move the streak to 1, 2, 0 and leave the max at 2.
		if(ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_CHASE){
			if(playerStatus.finishedAt == 1){
				finishedFirstCount_DC++;
				finishedFirstInRowCount_DC++;
				
				if(finishedFirstInRowCount_DC > finishedFirstInRowMaxCount_DC){
					finishedFirstInRowMaxCount_DC = finishedFirstInRowCount_DC; 
				}
			}else{
				if(finishedFirstInRowCount_DC > finishedFirstInRowMaxCount_DC){
					finishedFirstInRowMaxCount_DC = finishedFirstInRowCount_DC;
				}
				
				finishedFirstInRowCount_DC = 0;
			}
		}
		
		if(ApplicationManager.appMng.currGameMode==GAME_MODE.DINO_FLIGHT){
			if(playerStatus.finishedAt == 1){
				finishedFirstCount_DF++;
				finishedFirstInRowCount_DF++;
				
				if(finishedFirstInRowCount_DF > finishedFirstInRowMaxCount_DF){
					finishedFirstInRowMaxCount_DF = finishedFirstInRowCount_DF; 
				}
			}else{
				if(finishedFirstInRowCount_DF > finishedFirstInRowMaxCount_DF){
					finishedFirstInRowMaxCount_DF = finishedFirstInRowCount_DF;
				}
				
				finishedFirstInRowCount_DF = 0;
			}
		}
		
		if(playerStatus.beatenOwnRecord){
			beatOwnRecordCount++;
		}
		
		if(playerStatus.pickedAllGems){
			pickedUpAllGemsCount++;
		}
		totalRaceCount++;
		
		
	}
	
	
	/// <summary>
	/// Saves completed objectives: OnGameCompleted only sets objectiveCompleted and skips its own
	/// save in that case, so the WriteProfile here is what stores that run. Each mode has its own
	/// track handler for the current objective.
	/// </summary>
	public void UpdateObjective()
	{
		
		if(playerStatus.objectiveCompleted && currTrack!=null)
		{
			if(currGame!=null)
			{
				if(currGame.gMode==GAME_MODE.DINO_CHASE){
					currTrack.OnObjectiveComplete(currTrack.currObjective);
				}
				if(currGame.gMode==GAME_MODE.DINO_FLIGHT){					
					currTrack.DF_OnObjectiveComplete(currTrack.currObjective);	
				}
				if(currGame.gMode==GAME_MODE.DINO_ROAR){					
					currTrack.DR_OnObjectiveComplete(currTrack.currObjective);	
				}
				
			}
			WriteProfile();
			
		}
    }
	
	/// <summary>
	/// Acts once per run while the state is GAME_IN_PROGRESS and a track is set. An exited race
	/// skips scoring, totals and saving but still moves the state to GAME_ENDED.
	/// </summary>
	public void OnGameCompleted()
	{
		if(profileState==PlayerProfileState.GAME_IN_PROGRESS && currTrack!=null)
		{
			if(!playerStatus.exitRace)
			{
				bool objCompleted=false;
				
				// Objective tests use the raw values from the run, before ComputePoints clamps
				// crystalPicked, and BEAT_OWN_RECORD reads bestRaceTime before
				// currTrack.OnGameComplete receives this run. Objectives not listed, and
				// own-record in DINO_ROAR, stay unmet.
				switch(currTrack.currObjective)
				{
				case RACE_OBJECTIVES.ATLEAST_3RD:
					objCompleted = playerStatus.finishedAt <= 3; 
					break;
				case RACE_OBJECTIVES.ATLEAST_2ND:
					objCompleted = playerStatus.finishedAt <= 2; 
					break;
				case RACE_OBJECTIVES.FINISH_1ST:
					objCompleted = playerStatus.finishedAt == 1; 
					break;
				// Fixed thresholds of 30 and 40 crystals, independent of the track's
				// ref_totalGems.
				case RACE_OBJECTIVES.PICKUP_CRYSTALS_1:
					objCompleted = playerStatus.crystalPicked >= 30; 
					break;
				case RACE_OBJECTIVES.PICKUP_CRYSTALS_2:
					objCompleted = playerStatus.crystalPicked >= 40; 
					break;
				case RACE_OBJECTIVES.BEAT_OWN_RECORD:
					//Check if finished time is less than previous times..
					if(currGame!=null){
						if(currGame.gMode==GAME_MODE.DINO_CHASE){
							objCompleted = playerStatus.gameDuration < currTrack.bestRaceTime;						}
						else if(currGame.gMode==GAME_MODE.DINO_FLIGHT){
	                        if(playerStatus.isLastPointReached){							
							    objCompleted = playerStatus.gameDuration < currTrack.bestRaceTime;
							}
						}
					}
					
					break;
				case RACE_OBJECTIVES.BEAT_GARDIAN_DINO:
					objCompleted = playerStatus.finishedAt == 1; 
					playerStatus.beatenGardianDino = objCompleted;
					break;
				case RACE_OBJECTIVES.REACH_LAST_NODE:
					objCompleted = 	playerStatus.isLastPointReached;
					break;
				case RACE_OBJECTIVES.BEAT_SKYHUNTER:
					objCompleted = 	playerStatus.isSkyHunterKilled;
					break;	
				default:
					break;
				}
				
				// Points are computed first; updatePlayerProfileInfo below adds total_points and
				// reads pickedAllGems, both set by these methods.
				if(currGame!=null){
					if(currGame.gMode==GAME_MODE.DINO_CHASE){
						DC_ComputePoints();
					}else if(currGame.gMode==GAME_MODE.DINO_FLIGHT){
						DF_ComputePoints();
					}else if(currGame.gMode==GAME_MODE.DINO_ROAR){
						DR_ComputePoints();
					}
				}
				
				currTrack.OnGameComplete(playerStatus);
				
				updatePlayerProfileInfo();
				AchievementManager.am.OnRaceCompleted();
				
				UpdateToServer();
				// A met objective is only flagged here and saved later by UpdateObjective;
				// otherwise the profile is saved now.
				if(objCompleted)
				{
					playerStatus.objectiveCompleted = true;
				}
				else
				{
					WriteProfile();
					}
				
			}
			
			profileState = PlayerProfileState.GAME_ENDED;
		}
        
	}
	
	/// <summary>
	/// Moves currDinoProfile forward to the next dino of gMode that hasCharacter, wrapping from the
	/// end to the start; with a null current, the first such dino is chosen. Returns true only when
	/// it changed currDinoProfile, and once the scan passes the current one a second time it stops
	/// with false. Example: A and C in gMode with characters, B in another mode; from A it picks C,
	/// from C it wraps to A.
	/// </summary>
	public bool GetNextDinoProfile(GAME_MODE gMode, ref PlayerDinoProfile currDinoProfile)
	{
		if(dinos.Count==0)
			return false;
			

		bool foundIt=false, firstTime=false, justTime=false;

		
		for(int i=0;i<dinos.Count;i++)
		{
			// Skipped dinos still trigger the wrap at the last index until the current one has
			// been seen again.
			if(dinos[i].gameMode!=gMode){ if(i==dinos.Count-1 && !firstTime) i=-1; continue; }
			if(currDinoProfile==null)
			{
				if(dinos[i].hasCharacter)
				{
					currDinoProfile=dinos[i];
					justTime=true;
					break;
				}
			}
			if(foundIt)
			{
				if(dinos[i]==currDinoProfile) 
				{ 
					firstTime=true;
				}
				else if(dinos[i].hasCharacter)
				{	

					currDinoProfile=dinos[i];
					justTime=true;
					break;
				}
			}
			else
			{
				if(dinos[i]==currDinoProfile) 
				{ 
					foundIt=true;
				}
			}
			// Setting i to -1 lets the loop increment restart at index 0.
			if(i==dinos.Count-1){
				if(firstTime)
				{
					break;
				}
				else
				{
					i=-1;
				}
			}
		}
			
		return justTime;
		
	}
	
	/// <summary>
	/// Mirror of GetNextDinoProfile that walks backward and wraps from the first entry to the last;
	/// with the example there, from C it picks A, and from A it wraps to C.
	/// </summary>
	public bool GetPreviousDinoProfile(GAME_MODE gMode, ref PlayerDinoProfile currDinoProfile)
	{
		if(dinos.Count==0)
			return false;

		bool foundIt=false, firstTime=false, justTime=false;

		
		for(int i=dinos.Count-1;i>=0;i--)
		{
			if(dinos[i].gameMode!=gMode){ if(i==0 && !firstTime) i=dinos.Count; continue; }
			if(currDinoProfile==null)
			{
				if(dinos[i].hasCharacter)
				{
					currDinoProfile=dinos[i];
					justTime=true;
					break;
				}
			}
			if(foundIt)
			{
				if(dinos[i]==currDinoProfile) 
				{ 
					firstTime=true;
				}
				else if(dinos[i].hasCharacter)
				{	

					currDinoProfile=dinos[i];
					justTime=true;
					break;
				}
			}
			else
			{
				if(dinos[i]==currDinoProfile) 
				{ 
					foundIt=true;
				}
			}
			if(i==0){
				if(firstTime)
				{
					break;
				}
				else
				{
					// Set to Count so that the loop decrement restarts the scan at the last entry.
					i=dinos.Count;
				}
			}
		}
			
		return justTime;
		
	}
	
	/// <summary>
	/// Scans every dino, so with duplicate types the last match wins; dinoProfile is left unchanged
	/// when none matches, and the result is true either way.
	/// </summary>
	public bool GetDinoProfile(DINOS dino_Typ, ref PlayerDinoProfile dinoProfile)
	{
		for(int i=0; i<dinos.Count;i++)
		{
			if(dinos[i].dinoType==dino_Typ)
			{
				dinoProfile = dinos[i];
			}
		}
		return true;
	}
}
