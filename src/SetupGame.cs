/*
 * Builds the race scene for one of three modes: speed race, flight or roar. Start copies settings
 * from ApplicationManager and PlayerProfile and prepares either the flight path or the race
 * tracks. InitializePlayerAndDinos then clears earlier spawns, gathers the spawn points for the
 * current mode and instantiates rider and dino pairs into playerAndDino, grouped by spawn
 * category. In speed race it also hands the dinos to player or AI controllers. After spawning, the
 * pickup manager starts, RaceManager is told RACE_SETUP is complete (in Start and again on the
 * first Update), and speed race scatters crystals along the main path over three laps. The static
 * setupGame gives other code access to the instance that ran Start last.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Guarantees a RaceManager on the same object, so the GetComponent call in Awake has something to
/// find.
/// </summary>
[RequireComponent(typeof (RaceManager))]
public class SetupGame : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, after the previous spawns are destroyed, so the last SetupGame to run
    /// Start replaces any earlier one.
    /// </summary>
    public static SetupGame setupGame;
    /// <summary>
    /// In speed race every entry has ReadPoints called, and the first entry flagged isMainPath
    /// supplies both the spawn facing direction and the path for crystals. GetPath and SetupTracks
    /// index it without a null check.
    /// </summary>
    public trackPath[] tracks;
    /// <summary>
    /// Set by whichever spawn-point gatherer runs for the mode; InitializePlayerAndDinos creates
    /// characters only when it is true.
    /// </summary>
    private bool spawPointfound = false;
    public bool useNavMesh;
    /// <summary>
    /// The first pair in playerAndDino[0]. LinkPlayersAndDinos compares each pair to it by
    /// reference to decide between player and AI control, so it must be set before linking.
    /// </summary>
    public Player_Dino avatarAndDino;
    /// <summary>
    /// Stays false until the first Update, which sets it true on every frame.
    /// </summary>
    public bool checkWrongDirection = false;
    private trackPath mainPath;
    /// <summary>
    /// Created in Start for speed race only and passed by ref into the crystal pattern and path
    /// calls.
    /// </summary>
    private CrystalManager cryMng;
    public RaceManager rm;
    public ParticleManager particleMgr;
    public Transform[] dinoList;
    public Transform dinoEnemy;
    public int selectedDinoIndex;
    /// <summary>
    /// MAX acts as the starting value; Start and the create methods overwrite it from the profile
    /// when one exists.
    /// </summary>
    public CHARACTERS playerAvatar = CHARACTERS.MAX;
    public GameObject playerAvatarGO;
    public GameObject playerDinoGO;
    private GameObject enemyGO;
    private GameObject enemyDinoGO;
    public GameObject landEffect;

    // Dino Roar
    public GameObject dr_Main_PARASAUROLOPHUS;
    public GameObject dr_Main_MEGARAPTOR;
    public GameObject dr_Main_CERATOSAURUSI;
    public GameObject dr_Main_BACKTHORN;
    public GameObject dr_Ai_PTERANODON;

    // Dino Flight
    public GameObject df_Charecter_ShadowMaster;
    
	/// <summary>
	/// Flight game type shown in the inspector; Start does not change it.
	/// </summary>
	public DF_GAME_TYPE dfGameType = DF_GAME_TYPE.SPEED_RACE;
	/// <summary>
	/// Start overwrites this and MouseAim from ApplicationManager when that manager exists.
	/// </summary>
	public bool AutoAim = false;
    public bool MouseAim = false;

    private const string RaceEndNodeName = "RaceEndTrigger";
    public float defalutShineness;
    
    /// <summary>
    /// Created inline and driven from this component: Start, Update and OnDisable are forwarded to
    /// it, and the LAP_NUMBER setter notifies it of each new lap.
    /// </summary>
    public PickupManager pickUpMng = new PickupManager();
    /// <summary>
    /// Speed race spawn points, ordered by idNumber with the gaps removed, as GetInitialSpawnPoints
    /// builds them.
    /// </summary>
    private List<SpawnPointScript> spwPnts = new List<SpawnPointScript>();
    /// <summary>
    /// When true, the friend, enemy and boss cursors wrap to zero, so characters repeat once a
    /// category has more spawn points than candidates.
    /// </summary>
    public bool canDuplicate = true;
    public pathFixed df_Path;
    /// <summary>
    /// Four lists indexed by (int) of the spawn point's category; a pair whose category value is 4
    /// or more is not stored. List 0 is treated as the avatar's list throughout.
    /// </summary>
    public List<Player_Dino>[] playerAndDino = new List<Player_Dino>[4] { new List<Player_Dino>(), new List<Player_Dino>(), new List<Player_Dino>(), new List<Player_Dino>() };
    /// <summary>
    /// Laps count from 1; changing it through LAP_NUMBER also informs the pickup manager.
    /// </summary>
    private int currLapNumber = 1;
    /// <summary>
    /// Centre of the spawn points' bounding box; zero means it has not been computed. It is copied
    /// into each AI dino.
    /// </summary>
    private Vector3 spwPntsMid = new Vector3();
    /// <summary>
    /// Unit vector from the spawn centre toward the first point of the main path.
    /// </summary>
    private Vector3 spwPntDirection = new Vector3();
    /// <summary>
    /// Perpendicular to spwPntDirection on the horizontal plane; its sign splits spawn points into
    /// left and right.
    /// </summary>
    private Vector3 rightVec = new Vector3();

    /// <summary>
    /// Read from the profile's current track in Start before spawning, so the guardian-dino rules
    /// in the spawn methods see the right value.
    /// </summary>
    private RACE_OBJECTIVES currRaceObjective = RACE_OBJECTIVES.FINISH_1ST;
    private static float totalRaceDist = -1f;

    /// <summary>
    /// Pairs a rider with its mount. Either reference can be null, for example when no prefab
    /// matched the requested type.
    /// </summary>
    public class Player_Dino {
        public GameObject player;
        public GameObject dino;
    }

    /// <summary>
    /// The setter stores the value and forwards it to pickUpMng.OnNewLapStarted; the getter has no
    /// side effect.
    /// </summary>
    public int LAP_NUMBER {
        get { return currLapNumber; }
        set {
            currLapNumber = value;
            pickUpMng.OnNewLapStarted(currLapNumber);
        }
    }
    
    /// <summary>
    /// Computes the bounding-box centre of spwPnts and aims it at the main path start. Each spawn
    /// point then gets a side and a lateral lane offset. Left points take offsets 2-4=-2, then -6,
    /// then -10; the fourth would be -14, which is below -10, so it resets to 2. Right points take
    /// 2, 6, 10, then wrap to -2. The values cycle through lanes in spwPnts order.
    /// </summary>
    private void UpdateSpawnPointAttributes() {
        // Starting extremes of ±10000; spawn coordinates are expected to lie inside this range.
        Vector3 minPos = new Vector3(10000, 10000, 10000);
        Vector3 maxPos = new Vector3(-10000, -10000, -10000);
        foreach(SpawnPointScript spTemp in spwPnts) {
            if(spTemp.transform.position.x < minPos.x)
                minPos.x = spTemp.transform.position.x;
            if(spTemp.transform.position.x > maxPos.x)
                maxPos.x = spTemp.transform.position.x;

            if(spTemp.transform.position.y < minPos.y)
                minPos.y = spTemp.transform.position.y;
            if(spTemp.transform.position.y > maxPos.y)
                maxPos.y = spTemp.transform.position.y;

            if(spTemp.transform.position.z < minPos.z)
                minPos.z = spTemp.transform.position.z;
            if(spTemp.transform.position.z > maxPos.z)
                maxPos.z = spTemp.transform.position.z;
        }
        // This holds whenever at least one spawn point was scanned. With an empty list min stays
        // above max, and spwPntsMid keeps its earlier value (zero after GetInitialSpawnPoints
        // resets it).
        if(   (minPos.x <= maxPos.x)
           && (minPos.y <= maxPos.y)
           && (minPos.z <= maxPos.z)) {            
            Vector3 spwMid = new Vector3(minPos.x + (maxPos.x - minPos.x) * .5f,
                                         minPos.y + (maxPos.y - minPos.y) * .5f,
                                         minPos.z + (maxPos.z - minPos.z) * .5f);
            spwPntsMid.Set(spwMid.x,spwMid.y,spwMid.z);
        }
        // A zero centre is taken to mean no spawn points, so a real centre at the exact origin
        // also skips the side assignment.
        if (spwPntsMid != Vector3.zero) {
            bool found = false;
            if (tracks != null && tracks.Length > 0) {
                foreach (trackPath tr in tracks) {
                    if (tr.isMainPath && tr.points.Count > 0) {
                        // Sets the centre's height to 2 units above the main path's first point
                        // before the facing direction toward that point is measured.
                        spwPntsMid.y = tr.points[0].y + 2;
                        spwPntDirection = (tr.points[0] - spwPntsMid).normalized;
                        found = true;
                        break;
                    }
                }
            }
            if (found) {
                // In Unity, Cross(up, forward) gives right; for example, forward (0,0,1) yields
                // (1,0,0). A negative dot product with this vector therefore puts a point on the
                // left of the path direction.
                rightVec = Vector3.Cross(Vector3.up, spwPntDirection);
                float leftOffsetMin = 2;
                float rightOffsetMax = -2;
                float offsetVal = 4;
                foreach (SpawnPointScript sp in spwPnts) {
                    float ang = Vector3.Dot(rightVec, sp.transform.position - spwPntsMid);
                    if (ang < 0) {
                        sp.isLeftSideToPath = true;
                        leftOffsetMin -= offsetVal;
                        if (leftOffsetMin < -10)
                            leftOffsetMin = 2;
                        sp.distanceFromPath = leftOffsetMin;
                    } else {
                        sp.isLeftSideToPath = false;
                        rightOffsetMax += offsetVal;
                        if (rightOffsetMax > 10)
                            rightOffsetMax = -2;
                        sp.distanceFromPath = rightOffsetMax;
                    }
                     
                }
            }
        }
        
    }

    void OnGUI() {
    }

    /// <summary>
    /// Collects every SpawnPointScript in the scene into spwPnts at the index given by its
    /// idNumber, padding with nulls as needed. For a duplicate id, the first one found is kept and
    /// the others are logged. Every marker found is deactivated. The nulls are then removed, so ids
    /// 2 and 0 give [sp0, null, sp2] and then [sp0, sp2].
    /// </summary>
    private void GetInitialSpawnPoints() {
        spwPnts.Clear();
        // Reset so a centre from an earlier setup is not reused by the zero check in
        // UpdateSpawnPointAttributes.
        spwPntsMid = new Vector3();
        SpawnPointScript[] temp = (SpawnPointScript[])GameObject.FindObjectsOfType(typeof(SpawnPointScript));
        if (temp != null) {            
            for (int i = 0; i < temp.Length; i++) {
                int idNum = temp[i].idNumber;
                while (idNum >= spwPnts.Count) {
                    spwPnts.Add(null);
                }
                if (spwPnts[idNum] == null) {
                    spwPnts[idNum] = temp[i];
                } else {
                    Debug.Log("two spawn points have the same id :: " + temp[i].idNumber.ToString());
                }
                // Each marker is hidden after it is read, including the duplicates that were
                // rejected.
                temp[i].gameObject.active = false;
            }

            int k = 0;
            while (k < spwPnts.Count) {
                if (spwPnts[k] == null) {
                    spwPnts.RemoveAt(k);
                    continue;
                }
                ++k;
            }
            
            // Sides and offsets are computed over the full compacted list, before the
            // guardian-mode filter removes entries.
            UpdateSpawnPointAttributes ();

            // Guardian mode keeps only the first avatar and the first enemy in id order and
            // removes every other spawn point, whatever its category.
            if (currRaceObjective == RACE_OBJECTIVES.BEAT_GARDIAN_DINO) {
                k = 0;
                bool avatarFound = false;
                bool enemyFound = false;
                while (k < spwPnts.Count) {
                    if (spwPnts[k] != null) {
                        if (!avatarFound && spwPnts[k].category == CHARACTER_CATEGORY.AVATAR) {
                            avatarFound = true;
                        } else if (!enemyFound && spwPnts[k].category == CHARACTER_CATEGORY.ENEMY) {
                            enemyFound = true;
                        } else {
                            spwPnts.RemoveAt(k);
                            continue;
                        }
                    }
                    ++k;
                }
            }
        }
        spawPointfound = spwPnts.Count > 0;
    }

    /// <summary>
    /// Empties the static AI and controller registries and the speed race spawn list. It then
    /// destroys every stored player and dino and clears all four category lists. DestroyImmediate
    /// removes the objects at once rather than at the end of the frame, so a respawn in the same
    /// frame does not overlap the old objects. Start, InitializePlayerAndDinos and OnDisable all
    /// call it.
    /// </summary>
    private void DestroyExistingPlayersAndDinos() {
        AIFlyingDinoController.allAIDinos.Clear();
        Controller.allControllers.Clear();
        spwPnts.Clear ();
        for (int i = 0; i < playerAndDino.Length; ++i) {
            for (int j = 0; j < playerAndDino[i].Count; ++j) {
                if (playerAndDino[i][j].player != null) {
                    DestroyImmediate(playerAndDino[i][j].player);
                }
                if (playerAndDino[i][j].dino != null) {
                    DestroyImmediate(playerAndDino[i][j].dino);
                }
            }
            playerAndDino[i].Clear();
        }
    }

    // input : Spawn points  /////  output : Dinos
    private void CreatePlayersAndDinos() {
        // Candidate characters for each category, plus the dino pool. The pool is drawn from
        // without replacement and refilled from the library once it empties.
        List<CHARACTERS> friendList = CharacterLibrary.cl.GetFriendsWhoCanRace();
        List<CHARACTERS> enemyList = CharacterLibrary.cl.GetEnemiesWhoCanRace();
        List<CHARACTERS> bossList = CharacterLibrary.cl.GetEnemieSBossWhoCanRace();
        List<DINOS> defaultList = DinoLibrary.dl.GetDinoList();

        int friendIndex = 0;
        int enemyIndex = 0;
        int bossIndex = 0;
        for(int i = 0; i < spwPnts.Count; ++i) { // Pts this loop is just a safe guard, players and dino should equal spwpnts count
            SpawnPointScript sp = spwPnts[i];
            // Only the avatar branch sets setAvatarDino, so only the avatar gets a character
            // instance at the CreateCharacter call; the other categories get a dino only.
            CHARACTERS playerTyp = CHARACTERS.MAX;
            DINOS dinoTyp = DINOS.STEGOSAURUS;
            bool isDinoDefault = false;
            bool setAvatarDino = false;
            switch(sp.category) {
                case CHARACTER_CATEGORY.AVATAR:
                // A second avatar spawn point is skipped entirely, leaving list 0 with one pair.
                if (playerAndDino [0].Count > 0) {
                    Debug.Log ("Multipe avatar spawn points");
                    continue;
                }
                playerTyp = PlayerProfile.profile.playerAvatar;
                dinoTyp = PlayerProfile.profile.playerDino;
                isDinoDefault = true;
                setAvatarDino = true;
                break;
                case CHARACTER_CATEGORY.FRIEND:
                if(friendList.Count > friendIndex) {
                    playerTyp = friendList[friendIndex];
                    friendIndex++;
                    // With two friends and three friend spawn points the cursor gives 0, 1, then
                    // wraps to 0. Without canDuplicate the cursor stops at 2 and the third spawn
                    // point keeps playerTyp MAX.
                    if(canDuplicate && friendIndex >= friendList.Count)
                        friendIndex = 0;
                }
                break;
                case CHARACTER_CATEGORY.ENEMY:
                if(enemyList.Count > enemyIndex) {
                    playerTyp = enemyList[enemyIndex];
                    enemyIndex++;
                    if(canDuplicate && enemyIndex >= enemyList.Count)
                        enemyIndex = 0;
                }
                break;
                case CHARACTER_CATEGORY.ENEMY_BOSS:
                if(bossList.Count > bossIndex) {
                    playerTyp = bossList[bossIndex];
                    bossIndex++;
                    if(canDuplicate && bossIndex >= bossList.Count)
                        bossIndex = 0;
                }
                break;
            }
            // Non-avatar dinos are picked at random from the pool and removed, so a type repeats
            // only after the pool has been refilled.
            if(!isDinoDefault) {
                if(defaultList.Count == 0) {
                    defaultList = DinoLibrary.dl.GetDinoList();
                }
                if(defaultList.Count > 0) {
                    int num = Random.Range(0, defaultList.Count - 1);
                    dinoTyp = defaultList[num];
                    // Outside guardian mode TRICERATOPS is swapped for BABY_TREX, so it appears
                    // only as the guardian enemy forced below.
                    if (currRaceObjective != RACE_OBJECTIVES.BEAT_GARDIAN_DINO && dinoTyp == DINOS.TRICERATOPS)
                        dinoTyp = DINOS.BABY_TREX;
                    defaultList.RemoveAt(num);

               }
            }
            Player_Dino pda = new Player_Dino();
            Vector3 pos = new Vector3(sp.transform.position.x, sp.transform.position.y, sp.transform.position.z);
            // The dino is placed 3 units below the spawn marker.
            pos.y -= 3;

            // In guardian mode the enemy's dino is always TRICERATOPS, replacing the random pick.
            if(currRaceObjective == RACE_OBJECTIVES.BEAT_GARDIAN_DINO && sp.category == CHARACTER_CATEGORY.ENEMY) {
                setAvatarDino = false;
                dinoTyp = DINOS.TRICERATOPS;
            }
            if(setAvatarDino) {
                CharacterLibrary.cl.CreateCharacter(playerTyp, ref pda.player, pos, sp.transform.rotation);
            }
            // A dino is requested for every spawn point, but the pair is stored only if one was
            // created.
            DinoLibrary.dl.CreateDino(dinoTyp, ref pda.dino, pos, sp.transform.rotation);
            if(pda.dino != null) {
                DinoAIController dinoAIC = pda.dino.GetComponent<DinoAIController> ();
                if(dinoAIC != null) {
                    // AI dinos take their lane offset from UpdateSpawnPointAttributes and a copy
                    // of the spawn centre.
                    dinoAIC.offSetFromPath = sp.distanceFromPath;
                    dinoAIC.spwPntsMid.Set(spwPntsMid.x,spwPntsMid.y,spwPntsMid.z);

                }
                // Lists are keyed by the numeric category; values of 4 or more are not stored.
                int key = (int)sp.category;
                if(key < playerAndDino.Length)
                    playerAndDino[key].Add(pda);
            }
        }
    }

    /// <summary>
    /// Fallback used when the character or dino library is not initialized. It instantiates the
    /// defaultDino and defaultPlayer prefabs set on each spawn point, at the marker's exact
    /// position with no 3-unit drop. Spawn points missing either prefab produce nothing.
    /// </summary>
    private void CreateDefaultPlayersAndDinos() {
        for(int i = 0; i < spwPnts.Count; ++i) {
            SpawnPointScript sp = spwPnts[i];
            if(sp.defaultDino != null && sp.defaultPlayer != null) {
                Player_Dino pda = new Player_Dino();
                pda.dino = (GameObject)Object.Instantiate(sp.defaultDino,sp.transform.position, sp.transform.rotation);
                pda.player = (GameObject)Object.Instantiate(sp.defaultPlayer,sp.transform.position, sp.transform.rotation);
                if(pda.player != null && pda.dino != null) {
                    DinoAIController dinoAIC = pda.dino.GetComponent<DinoAIController> ();
                    if(dinoAIC != null) {
                        dinoAIC.offSetFromPath = sp.distanceFromPath;
                        dinoAIC.spwPntsMid.Set(spwPntsMid.x,spwPntsMid.y,spwPntsMid.z);
                    }
                    int key = (int)sp.category;
                    if(key < playerAndDino.Length)
                        playerAndDino[key].Add(pda);
                }
            }
        }
    }

    /// <summary>
    /// For every stored dino, the avatar's dino gets its DinoController enabled and its
    /// DinoAIController disabled, and every other dino gets the reverse. The NavMeshAgent is
    /// enabled and the Rigidbody made kinematic only for non-avatar dinos when useNavMesh is set.
    /// Enabled controllers are registered once in Controller.allControllers, and each rider is
    /// added to whichever controller components the dino has, enabled or not.
    /// </summary>
    private void LinkPlayersAndDinos() {
        // Clear list of all controllers
        Controller.Clear ();
        for (int a = 0; a < playerAndDino.Length; ++a) {
            List<Player_Dino> plrAndDino = playerAndDino[a];
            for (int i = 0; i < plrAndDino.Count; ++i) {
                Player_Dino pd = plrAndDino [i];
                if (pd.dino != null) {
                    NavMeshAgent nm = pd.dino.GetComponent<NavMeshAgent>();
                    if(nm != null) {
                        // Non-avatar dinos are steered by the agent only when useNavMesh is set;
                        // the avatar's agent is always disabled.
                        nm.enabled = useNavMesh && pd != avatarAndDino;
                    }

                    Controller ai = pd.dino.GetComponent<DinoAIController>();
                    if(ai != null) {
                        ai.enabled = pd != avatarAndDino;

                        if(ai.enabled && !Controller.allControllers.Contains (ai))
                            Controller.allControllers.Add (ai);
                    }

                    Rigidbody rb = pd.dino.GetComponent<Rigidbody>();
                    if(rb != null) {
                        // Follows the same rule as the agent: only agent-driven AI dinos have
                        // kinematic bodies.
                        rb.isKinematic = useNavMesh && pd != avatarAndDino;
                    }

                    Controller av = pd.dino.GetComponent<DinoController>();
                    if(av != null) {
                        av.enabled = pd == avatarAndDino;
                        if(av.enabled && !Controller.allControllers.Contains (av))
                            Controller.allControllers.Add (av);
                    }
                    if (pd.player != null) {
                        // The rider is attached to both controllers when both exist, including the
                        // disabled one.
                        if(ai != null)
                            ai.AddPlayer (pd.player);
                        if(av != null)
                            av.AddPlayer (pd.player);
                    }

                    
                }
            }
        }
    }
     

    /// <summary>
    /// Runs a fixed order: destroy the old pairs, gather the spawn points for gameMode, create the
    /// pairs if any points were found, pick the avatar pair, then link controllers in speed race.
    /// The speed race path creates from the libraries when both are initialized and from the
    /// spawn-point prefabs otherwise.
    /// </summary>
    private void InitializePlayerAndDinos() {
        DestroyExistingPlayersAndDinos();

        if (gameMode == GAME_MODE.DINO_SPEED_RACE)
            GetInitialSpawnPoints();
        else if (gameMode == GAME_MODE.DINO_FLIGHT)
            DF_GetInitialSpawnPoints();
        else if (gameMode == GAME_MODE.DINO_ROAR)
            DR_GetInitialSpawnPoints();

        if (spawPointfound) {
            if (gameMode == GAME_MODE.DINO_SPEED_RACE) {
                if (CharacterLibrary.IsInitialized() && DinoLibrary.IsInitialized()) {
                    CreatePlayersAndDinos();
                } else {
                    CreateDefaultPlayersAndDinos();
                }
            } else if (gameMode == GAME_MODE.DINO_FLIGHT) {
                DF_CreatePlayersAndDinos();
            } else if (gameMode == GAME_MODE.DINO_ROAR) {
                DR_CreatePlayersAndDinos();
            }

            // Must run before LinkPlayersAndDinos, which compares each pair to avatarAndDino by
            // reference.
            if (playerAndDino[0].Count > 0)
                avatarAndDino = playerAndDino[0][0];

			if (gameMode == GAME_MODE.DINO_SPEED_RACE) {
				LinkPlayersAndDinos ();
			}
		}
	}
    /// <summary>
    /// Linear search that returns the first track with a matching uniqueID, or null when none
    /// matches.
    /// </summary>
    public trackPath GetPath(int uniqueID) {
        for(int i = 0; i < tracks.Length; ++i) {
            if(tracks[i].uniqueID == uniqueID) {
                return tracks[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Every track reads its points before any main path calculates its distances.
    /// </summary>
    public void SetupTracks() {
        for(int i = 0; i < tracks.Length; ++i) {
            tracks[i].ReadPoints();
        }
        for(int i = 0; i < tracks.Length; ++i) {
            if(tracks[i].isMainPath) {
                tracks[i].CalculateDistances();                
            }
        }
    }

    /// <summary>
    /// Pool of pattern instances sampled at random for each lap in InitializeCrystals.
    /// </summary>
    private List<CrystalPattern> allCrystalPatterns = new List<CrystalPattern> ();

    /// <summary>
    /// Appends five straight patterns built with the arguments -6, 0, 6, 4 and -4. Each call adds
    /// five more, so the pool grows with every call.
    /// </summary>
    public void InitializeCrystalPatterns() {
        allCrystalPatterns.Add (new CrystalPattern_Straight (-6f));
        allCrystalPatterns.Add (new CrystalPattern_Straight (0f));
        allCrystalPatterns.Add (new CrystalPattern_Straight (6f));
        allCrystalPatterns.Add (new CrystalPattern_Straight (4));
        allCrystalPatterns.Add (new CrystalPattern_Straight (-4));
    }

    /// <summary>
    /// Pairs an obstacle with path lookup fields; this component sets only obstacle and leaves the
    /// others at their defaults.
    /// </summary>
    public class ObstacleAndPathPoints {
        public GameObject obstacle = null;
        public float lastDist = 100000;
        public int pathIndex = -1;
        public int nodeIndex = -1;
    }
    private List<ObstacleAndPathPoints> obstAndPoint = new List<ObstacleAndPathPoints>();
    /// <summary>
    /// Takes the crystal prefab from the last pickupsInfo entry of type PIECE_PART_ORB and returns
    /// if none exists. It places a jump pattern at the position and forward direction of every
    /// object tagged obstacle_jump, then a crouch pattern at every object tagged obstacle_crouch.
    /// Both passes use cryMng, which Start creates only in speed race.
    /// </summary>
    public void GetObstaclesNearestPathPoint() {
        GameObject crystalGO = null;
        for (int i = 0; i < pickUpMng.pickupsInfo.Length; ++i) {
            if (pickUpMng.pickupsInfo [i].pickupTyp == PICKUP_TYPE.PIECE_PART_ORB) {
                crystalGO = pickUpMng.pickupsInfo [i].pickupPrefab;
            }
        }
        if (crystalGO == null)
            return;

        GameObject[] obst = GameObject.FindGameObjectsWithTag ("obstacle_jump");

        for (int i = 0; i < obst.Length; ++i) {
            ObstacleAndPathPoints pair = new ObstacleAndPathPoints ();
            pair.obstacle = obst [i];
            obstAndPoint.Add (pair);
        }
        CrystalPattern_Jump jump = new CrystalPattern_Jump ();
        for (int i = 0; i < obstAndPoint.Count; ++i) {
            ObstacleAndPathPoints pair = obstAndPoint [i];

            jump.CreatePattern (pair.obstacle.transform.position, pair.obstacle.transform.forward, crystalGO, ref cryMng, 1);
        }


        obst = GameObject.FindGameObjectsWithTag ("obstacle_crouch");
        // Clearing here keeps the crouch pass from placing patterns at the jump obstacles again.
        obstAndPoint.Clear ();
        for (int i = 0; i < obst.Length; ++i) {
            ObstacleAndPathPoints pair = new ObstacleAndPathPoints ();
            pair.obstacle = obst [i];
            obstAndPoint.Add (pair);
        }
        CrystalPattern_Crouch cro = new CrystalPattern_Crouch ();
        for (int i = 0; i < obstAndPoint.Count; ++i) {
            ObstacleAndPathPoints pair = obstAndPoint [i];

            cro.CreatePattern (pair.obstacle.transform.position, pair.obstacle.transform.forward, crystalGO, ref cryMng, 1);
        }
    }
    /// <summary>
    /// The crystal budget is split across three laps in InitializeCrystals, with crystalsPerlap on
    /// laps 3 and 2 and the remainder on lap 1.
    /// </summary>
    public int crystalsPerGame = 100;
    public int crystalsPerlap = 33;
    /// <summary>
    /// Pattern sampling for a lap continues until the chosen patterns hold at least this many
    /// crystals.
    /// </summary>
    public int crystalsPerlapForGap = 50;

    public int totalNoOfCrystals = 100;
    public float crystalGenStartDist = 100;
    private List<CrystalPattern> lapCrystalPatterns = new List<CrystalPattern>();
    public bool crystalsUseOnlyMainPath = true;

    /// <summary>
    /// Picks the main path, then handles laps 3 down to 1. For each lap it samples random patterns
    /// until their crystal count reaches crystalsPerlapForGap, and splits the usable lap length
    /// evenly among them. For example, a path of 1100 with crystalGenStartDist 100 gives 1000;
    /// eight chosen patterns then get segments of 125. Nothing is generated when there is no main
    /// path.
    /// </summary>
    public void InitializeCrystals() {
        InitializeCrystalPatterns ();

        if (tracks != null) {
            for (int i = 0; i < tracks.Length; ++i) {
                if (tracks [i].isMainPath) {
                    mainPath = tracks [i];
                    break;
                }
            }
        }
        // Crystal IDs restart at 1 on each setup.
        CrystalPattern.crystalID = 1;
        // With the defaults, 33 + 100 - 33*3 = 34 crystals for the last lap, so 33 + 33 + 34 = 100
        // crystals in total.
        int lastLpNumCrystals = crystalsPerlap + crystalsPerGame - crystalsPerlap * 3;
        for (int lp = 3; lp > 0; --lp) {
            if (mainPath != null) {
                float lapLength = mainPath.GetPathDistances (crystalsUseOnlyMainPath) - crystalGenStartDist;
                lapCrystalPatterns.Clear ();
                int totCry = 0;
                if (allCrystalPatterns.Count > 0) {
                    while (totCry < crystalsPerlapForGap) {
                        // The int overload of Random.Range excludes its maximum, so i is always a
                        // valid index.
                        int i = Random.Range (0, allCrystalPatterns.Count);
                        if (i < allCrystalPatterns.Count) {
                            totCry += allCrystalPatterns [i].GetNoOfCrystals ();
                            lapCrystalPatterns.Add (allCrystalPatterns [i]);
                        }
                    }
                } else {
                    Debug.Log (" Crystal patterns not found, crystals could not be generated");
                }
                if (lapCrystalPatterns.Count > 0) {
                    // Usable lap length is divided evenly among the chosen patterns.
                    float lapSegmentLength = lapLength / lapCrystalPatterns.Count;
                    GameObject crystalGO = null;
                    for (int i = 0; i < pickUpMng.pickupsInfo.Length; ++i) {
                        if (pickUpMng.pickupsInfo [i].pickupTyp == PICKUP_TYPE.PIECE_PART_ORB) {
                            crystalGO = pickUpMng.pickupsInfo [i].pickupPrefab;
                        }
                    }
                    int crystalCount = crystalsPerlap;
                    // Lap 1 is processed last and takes the remainder count.
                    if (lp == 1) {
                        crystalCount = lastLpNumCrystals;
                    }
                    if (crystalGO != null) {
                        mainPath.GenerateCrystals (ref lapCrystalPatterns, lp, lapSegmentLength, crystalGenStartDist, crystalGO, ref cryMng, crystalCount);
                    } else {
                        Debug.Log (" Crystal prefab is empty, crystals could not be generated");
                    }
                }
                lapCrystalPatterns.Clear ();
            }
        }
    }

    /// <summary>
    /// Caches the RaceManager that RequireComponent guarantees, for Start, Update and PauseOnStart.
    /// </summary>
    private void Awake() {
        rm = GetComponent<RaceManager>();
    }
    public int SpawnCountTwitch = -1;
    public int SpawnCountNikko = -1;
    public int SpawnCountSpike = -1;

    public GameObject df_Pickup_Diamond;
    public GameObject df_Pickup_Orb;

    public GameObject df_Icon_Spike;
    public GameObject df_Icon_Nico;
    public GameObject df_Icon_Twich;
    
    public GameObject df_Prefab_Nico;
    public GameObject df_Prefab_Spike;
    public GameObject df_Prefab_Twich;

    public GameObject df_Throw_NicoRock;
    public GameObject df_Throw_SpikeFruit;
    public GameObject df_Throw_snowBall;
    public GameObject df_Throw_AISnowBall;
    public GameObject df_Throw_AIFireBall;

    public GameObject df_Charecter_Max;
    public GameObject df_Charecter_Leena;
    public GameObject df_Charecter_Felena;

    public GameObject df_Ai_ORNITHOCHEIRUS;
    public GameObject df_Ai_PTERODACTYL;
    public GameObject df_Ai_QUETZALCOATLUS;
    public GameObject df_Ai_RHAMPHORYNCHUS;
    public GameObject df_Ai_PTERANODON;
    public GameObject df_Main_ORNITHOCHEIRUS;
    public GameObject df_Main_PTERODACTYL;
    public GameObject df_Main_QUETZALCOATLUS;
    public GameObject df_Main_RHAMPHORYNCHUS;
    public GameObject df_Main_PTERANODON;
    /// <summary>
    /// Lets Update report RACE_SETUP once on the first frame, in addition to the report made at the
    /// end of setup in Start.
    /// </summary>
    private bool firstTick = true;

    public GUISkin df_mainSkin;
    public Vector3 dinoEnemyPos = Vector3.zero;

    public DINOS playerDino = DINOS.RHAMPHORYNCHUS;
    public CHARACTERS enemyAvatar = CHARACTERS.SHADOW_MASTER;
    /// <summary>
    /// Runs the whole scene setup once. ApplicationManager values override the inspector settings.
    /// The flight path or tracks are prepared before spawning, because the speed race spawn
    /// direction reads the main path points. The objective and profile choices are read before
    /// InitializePlayerAndDinos. After spawning, pickups start and RaceManager is notified, then
    /// mode-specific crystals, camera and HUD setup follow.
    /// </summary>
    private void Start() {
        
        // Inspector values stay in effect when no ApplicationManager exists, for example when the
        // scene is started directly.
        if (ApplicationManager.appMng != null) {
            gameMode = ApplicationManager.appMng.currGameMode;
			AutoAim = ApplicationManager.appMng.AutoAim;
            MouseAim = ApplicationManager.appMng.MouseAim;
            combatInFirstPerson = ApplicationManager.appMng.combatInFirstPerson;
            InvertUpDownControl = ApplicationManager.appMng.InvertUpDownControl;
		}
		

        // Clears the shared registries and any pairs left over before this instance becomes
        // setupGame.
        DestroyExistingPlayersAndDinos();
        setupGame = this;

        if (gameMode == GAME_MODE.DINO_FLIGHT && df_Path != null) {
            df_Path.UpdateProperties(this);
        } else if (gameMode == GAME_MODE.DINO_SPEED_RACE)
            SetupTracks();

        // Profile values are read only when an ApplicationManager exists, as in the create
        // methods.
        if (ApplicationManager.appMng != null) {
            if (PlayerProfile.profile != null && PlayerProfile.profile.currTrack != null)
                currRaceObjective = PlayerProfile.profile.currTrack.currObjective;

            if (PlayerProfile.profile != null) {
                playerDino = PlayerProfile.profile.playerDino;
                playerAvatar = PlayerProfile.profile.playerAvatar;
            }
        }
        InitializePlayerAndDinos();

        pickUpMng.Start();
		if (rm != null) {
			rm.StateCompleted (RACE_STATES.RACE_SETUP);

		}

        // The crystal manager is created before InitializeCrystals, which passes it on by ref. The
        // particle manager is found by the object name ParticleManager. The camera and HUD receive
        // this instance after spawning, so they can see the spawned pairs.
        if (gameMode == GAME_MODE.DINO_SPEED_RACE) {
            cryMng = new CrystalManager();
            InitializeCrystals();
            GameObject particleMgrGO = GameObject.Find("ParticleManager");
            particleMgr = particleMgrGO.GetComponent<ParticleManager>();
            OrbitCamera orbit = GetComponent<OrbitCamera>();
            orbit.UpdateProperties(this);
            PlayerHUD hud = GetComponent<PlayerHUD>();
            hud.UpdateProperties(this);
            if (particleMgr == null) {
                Debug.LogError("Particle manager is NULL");
            }
        } else if (gameMode == GAME_MODE.DINO_FLIGHT) {
            FlyingDinoCamera orbit = GetComponent<FlyingDinoCamera>();
            orbit.UpdateProperties(this);
            
            OrbitCamera orbit1 = GetComponent<OrbitCamera>();
            orbit1.UpdateProperties(this);

            PlayerHUD hud = GetComponent<PlayerHUD>();
            hud.UpdateProperties(this);
        }

        // Mirrors the chosen dino as its enum value.
        selectedDinoIndex = (int)playerDino;

        // Hides this object's own mesh, if it has one, during play.
        MeshRenderer mr = GetComponent<MeshRenderer>();
        if (mr) {
            mr.enabled = false;
        }

    }


    /// <summary>
    /// Finishes the one-time setup notification on the first frame and keeps the pickup manager
    /// ticking on every frame.
    /// </summary>
    private void Update() {
        if (firstTick) {
            firstTick = false;
            if (rm != null) {
                rm.StateCompleted(RACE_STATES.RACE_SETUP);
            }
        }
        checkWrongDirection = true;
        pickUpMng.Update();
    }
    
    /// <summary>
    /// Destroys the spawned pairs and shuts down pickups when the component is disabled, so the
    /// static registries do not keep stale entries.
    /// </summary>
    private void OnDisable() {
        // Execute when closing game
        DestroyExistingPlayersAndDinos();
        pickUpMng.OnDisable();
        Controller.Clear(); // Clear list of all controllers
    }

    /// <summary>
    /// Forwards to RaceManager and returns false when there is none.
    /// </summary>
    public bool PauseOnStart(bool pause) {
        if (rm != null) {
            return rm.PauseRaceStart(pause);
        }
        return false;
    }

    /// <summary>
    /// The inspector default is flight; Start replaces it with ApplicationManager.currGameMode when
    /// that manager exists.
    /// </summary>
    public GAME_MODE gameMode = GAME_MODE.DINO_FLIGHT;
    public bool combatInFirstPerson = true;
    public bool InvertUpDownControl = true;

    // ***************  DINO ROAR
    private void DR_CreatePlayersAndDinos ()
    {
        // Load current player and Avatar ///////
        if (ApplicationManager.appMng != null && PlayerProfile.profile != null) {
            // Refreshes the chosen dino and avatar from the profile before the spawn points are
            // processed.
            playerDino = PlayerProfile.profile.playerDino;
            playerAvatar = PlayerProfile.profile.playerAvatar;
        }
        // Spawn
        for (int i = 0; i < dr_spwPnts.Count; ++i) {
            // Handles each roar spawn point in order, with the avatar's point at index 0. The
            // point's default types apply unless it is the avatar and a profile exists. The rider
            // is created unless its type is NONE, and the dino is created as AI for every category
            // except the avatar.
            DR_SpawnPoint sp = dr_spwPnts [i];
            Player_Dino pda = new Player_Dino ();
            CHARACTERS playerTyp = sp.defaultPlayerType;
            DINOS dinoType = sp.defaultDinoType;
            bool isAI = true;
            if (sp.category == CHARACTER_CATEGORY.AVATAR) {
                // Spawn The Player
                if (ApplicationManager.appMng != null && PlayerProfile.profile != null) {
                    playerTyp = playerAvatar;
                    dinoType = playerDino;
                }
                isAI = false;
            }
            // NONE means a riderless dino.
            if (playerTyp != CHARACTERS.NONE) {
                DR_CreateCharacter (playerTyp, ref pda.player, sp.transform.position, sp.transform.rotation);
            }

            // For most roar types DR_CreateDino has no AI prefab, so AI pairs can end up without a
            // dino and are then not stored.
            DR_CreateDino (dinoType, ref pda.dino, sp.transform.position, sp.transform.rotation, isAI);
            
            // Add player ontop of dino
            DriverController driver = null;
            if (pda.player != null) {
                driver = pda.player.GetComponent<DriverController> ();
            }

            // The player controller is preferred and the AI controller is the fallback. A rider is
            // attached only if it has a DriverController, and UpdateProperties receives the spawn
            // point by ref either way.
            if (pda.dino != null) {
                DinoRoreController controller = pda.dino.GetComponent<DinoRoreController>();
                if (controller != null) {
                    if (driver != null)
                        controller.AddPlayer (pda.player);

                    // Update driver properties
                    controller.UpdateProperties (this, ref sp);
                }else {
                    DinoRoreAiController aiController = pda.dino.GetComponent<DinoRoreAiController>();
                    if(aiController != null) {
                        if(driver != null)
                            aiController.AddPlayer(pda.player);
                        
                        // Update driver properties
                        aiController.UpdateProperties(this, ref sp);
                    }
                }
            }



            if (pda.dino != null) {
                int key = (int)sp.category;
                if (key < playerAndDino.Length)
                    playerAndDino [key].Add (pda);
            }
            // Recomputed on every pass, so after the loop it holds the first avatar pair.
            if (playerAndDino [0].Count > 0)
                avatarAndDino = playerAndDino [0] [0];
        }
    }
    /// <summary>
    /// Maps four characters to their prefabs. go is written only when a prefab matched, so the
    /// result also reports true if go was already non-null on entry.
    /// </summary>
    public bool DR_CreateCharacter(CHARACTERS typ, ref GameObject go, Vector3 pos, Quaternion rot) {
        GameObject pr = null;
        switch (typ) {
            case CHARACTERS.MAX:
                pr = df_Charecter_Max;
                break;
            case CHARACTERS.LEENA:
                pr = df_Charecter_Leena;
                break;
            case CHARACTERS.QUEEN_FELINA:
                pr = df_Charecter_Felena;
                break;
            case CHARACTERS.SHADOW_MASTER:
                pr = df_Charecter_ShadowMaster;
                break;
            default:

                break;
        }
        
        // Spawn The Character ;------
        if( pr != null )
          go = (GameObject)Instantiate (pr, pos, rot);
        
        return go != null;
    }
    /// <summary>
    /// The four roar dinos have prefabs only for the player; their AI case gives null. TREX maps to
    /// pteranodon prefabs: dr_Ai_PTERANODON for AI and df_Main_PTERANODON for the player. go is
    /// assigned only when a prefab exists.
    /// </summary>
    public bool DR_CreateDino(DINOS typ, ref GameObject go, Vector3 pos, Quaternion rot, bool isAI) {
        GameObject pr = null;
        switch (typ) {
            case DINOS.PARASAUROLOPHUS:
                if (isAI)
                    pr = null;
                else
                    pr = dr_Main_PARASAUROLOPHUS;
                break;
            case DINOS.MEGARAPTOR:
                if (isAI)
                    pr = null;
                else
                    pr = dr_Main_MEGARAPTOR;
                break;
            case DINOS.CERATOSAURUSI:
                if (isAI)
                    pr = null;
                else
                    pr = dr_Main_CERATOSAURUSI;
                break;
            case DINOS.BACKTHORN:
                if (isAI)
                    pr = null;
                else
                    pr = dr_Main_BACKTHORN;
                break;
            case DINOS.TREX:
                if (isAI)
                    pr = dr_Ai_PTERANODON;
                else
                    pr = df_Main_PTERANODON;
                break;
            default:
                break;
        }

        // Spawn The dino ;------
        if( pr != null )
            go = (GameObject)Instantiate (pr, pos, rot);
        
        return go != null;
    }
    private List<DR_SpawnPoint> dr_spwPnts = new List<DR_SpawnPoint>();
    /// <summary>
    /// Builds dr_spwPnts with slot 0 reserved for the avatar; if several avatar points exist, the
    /// last one found fills it. All other points are appended in the order found, and every marker
    /// is deactivated. When no avatar point exists it logs an error and returns without touching
    /// spawPointfound. Otherwise the reserved slot makes the count at least 1, so spawPointfound
    /// becomes true.
    /// </summary>
    private void DR_GetInitialSpawnPoints() {
        dr_spwPnts.Clear();
        dr_spwPnts.Add(null);
        DR_SpawnPoint[] temp = (DR_SpawnPoint[])GameObject.FindObjectsOfType(typeof(DR_SpawnPoint));
        if (temp != null) {            
            for (int i = 0; i < temp.Length; i++) {
                if (temp[i].category == CHARACTER_CATEGORY.AVATAR) {
                    dr_spwPnts[0] = temp[i];
                } else {
                    dr_spwPnts.Add(temp[i]);
                }
                temp[i].gameObject.SetActive(false);
            }
            if (dr_spwPnts[0] == null) {
                Debug.LogError("Main Dino spawnpoint was not found");
                return;
            }
        }
        spawPointfound = dr_spwPnts.Count > 0;
    }
    private List<SpawnPointScript_DF> df_spwPnts = new List<SpawnPointScript_DF>();
    /// <summary>
    /// Same layout as the roar gatherer: the avatar goes in slot 0 with the last one found winning,
    /// the others are appended, every marker is deactivated, and the function returns early with an
    /// error when there is no avatar.
    /// </summary>
    private void DF_GetInitialSpawnPoints() {
        df_spwPnts.Clear();
        df_spwPnts.Add(null);
        SpawnPointScript_DF[] temp = (SpawnPointScript_DF[])GameObject.FindObjectsOfType(typeof(SpawnPointScript_DF));
        if (temp != null) {            
            for (int i = 0; i < temp.Length; i++) {
                if (temp[i].category == CHARACTER_CATEGORY.AVATAR) {
                    df_spwPnts[0] = temp[i];
                } else {
                    df_spwPnts.Add(temp[i]);
                }
                temp[i].gameObject.active = false;
            }
            if (df_spwPnts[0] == null) {
                Debug.LogError("Main Dino spawnpoint was not found");
                return;
            }
        }
        spawPointfound = df_spwPnts.Count > 0;
    }

    /// <summary>
    /// Maps three characters to prefabs; any other type leaves go as it was.
    /// </summary>
    public bool DF_CreateCharacter(CHARACTERS typ, ref GameObject go, Vector3 pos, Quaternion rot) {
        GameObject pr = null;
        switch (typ) {
            case CHARACTERS.MAX:
                pr = df_Charecter_Max;
                break;
            case CHARACTERS.LEENA:
                pr = df_Charecter_Leena;
                break;
            
            case CHARACTERS.QUEEN_FELINA:
                pr = df_Charecter_Felena;
                break;
            default:
                break;
        }
        
        // Spawn The Character ;------
        if( pr != null )
            go = (GameObject)Instantiate (pr, pos, rot);
        
        return go != null;
    }

    /// <summary>
    /// Chooses the AI or player prefab for each of the five flying types; any other type creates
    /// nothing.
    /// </summary>
    public bool DF_CreateDino(DINOS typ, ref GameObject go, Vector3 pos, Quaternion rot, bool isAI) {
        GameObject pr = null;
        switch (typ) {
            case DINOS.ORNITHOCHEIRUS:
                if (isAI)
                    pr = df_Ai_ORNITHOCHEIRUS;
                else
                    pr = df_Main_ORNITHOCHEIRUS;
                break;
            case DINOS.PTERANODON:
                if (isAI)
                    pr = df_Ai_PTERANODON;
                else
                    pr = df_Main_PTERANODON;
                break;
            case DINOS.PTERODACTYL:
                if (isAI)
                    pr = df_Ai_PTERODACTYL;
                else
                    pr = df_Main_PTERODACTYL;
                break;
            case DINOS.QUETZALCOATLUS:
                if (isAI)
                    pr = df_Ai_QUETZALCOATLUS;
                else
                    pr = df_Main_QUETZALCOATLUS;
                break;
            case DINOS.RHAMPHORYNCHUS:
                if (isAI)
                    pr = df_Ai_RHAMPHORYNCHUS;
                else
                    pr = df_Main_RHAMPHORYNCHUS;
                break;
            default:

                break;
        }
        
        // Spawn The dino ;------
        if( pr != null )
            go = (GameObject)Instantiate (pr, pos, rot);
        
        return go != null;
    }

	/// <summary>
	/// Flight counterpart of the roar spawner. It uses the profile choice for the avatar and the
	/// spawn point defaults otherwise. It creates the rider unless the type is NONE and the flyer
	/// with the AI flag for non-avatars. The rider is attached through DFMainController, or through
	/// AIFlyingDinoController as the fallback, and each pair with a dino is stored under its
	/// category.
	/// </summary>
	private void DF_CreatePlayersAndDinos() {
		// Load current player and Avatar ///////
		if (ApplicationManager.appMng != null && PlayerProfile.profile != null) {
			playerDino = PlayerProfile.profile.playerDino;
			playerAvatar = PlayerProfile.profile.playerAvatar;
		}
		// Spawn
		for (int i = 0; i < df_spwPnts.Count; ++i) {
			SpawnPointScript_DF sp = df_spwPnts [i];
			Player_Dino pda = new Player_Dino ();
			CHARACTERS playerTyp = sp.defaultPlayerType;
			DINOS dinoType = sp.defaultDinoType;
            bool isAI = true;
			if (sp.category == CHARACTER_CATEGORY.AVATAR) {
				// Spawn The Player
				if (ApplicationManager.appMng != null && PlayerProfile.profile != null) {
					playerTyp = playerAvatar;
					dinoType = playerDino;
				}
                isAI = false;
			}
			if (playerTyp != CHARACTERS.NONE) {
				DF_CreateCharacter (playerTyp, ref pda.player, sp.transform.position, sp.transform.rotation);
			}

            // isAI picks the AI or player prefab for the same dino type.
            DF_CreateDino (dinoType, ref pda.dino, sp.transform.position, sp.transform.rotation, isAI);
            
            // Add player ontop of dino
            DriverController driver = null;
            if (pda.player != null) {
                driver = pda.player.GetComponent<DriverController> ();
            }

            if (pda.dino != null) {
                DFMainController controller = pda.dino.GetComponent<DFMainController>();
                if (controller != null) {
                    if (driver != null)
                        controller.AddPlayer (pda.player);

                    // Update driver properties
                    controller.UpdateProperties (this, ref sp);
                }else {
                    // AI flyers get the rider and spawn point properties through their own
                    // controller when the player controller is absent.
                    AIFlyingDinoController aiController = pda.dino.GetComponent<AIFlyingDinoController>();
                    if(aiController != null) {
                        if(driver != null)
                            aiController.AddPlayer(pda.player);
                        
                        // Update driver properties
                        aiController.UpdateProperties(this, ref sp);
                    }
                }
            }



            if (pda.dino != null) {
                int key = (int)sp.category;
                if (key < playerAndDino.Length)
                    playerAndDino [key].Add (pda);
            }
            // Recomputed on every pass; after the loop it holds the first avatar pair.
            if (playerAndDino [0].Count > 0)
                avatarAndDino = playerAndDino [0] [0];
        }
    }
}
