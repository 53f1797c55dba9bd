/*
 * Builds one track's settings and its races from a TRACK element of an XmlTextReader. Initialize
 * reads attributes for identity, lock state and reference values. It then handles RACE, DINOS and
 * OBJECTIVE children, creating a RaceProgress for each RACE, until the closing TRACK tag.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[Serializable]
public class TrackProfile
{
    public TRACK track;
    
    public string levelName = string.Empty;
    public string displayName = string.Empty;
    public List<RACE_OBJECTIVES> objectives = new List<RACE_OBJECTIVES>();
    public List<DINOS> dinos = new List<DINOS>();
    /// <summary>
    /// Defaults kept when the TRACK element lacks RACE_DURATION, TOTAL_GEMS or MAX_OBSTACLES.
    /// </summary>
    public float ref_RaceDuration = 180.0f;
    public int ref_totalGems = 50000;
    public int ref_maxObstacles = 20;
    public bool isLocked = true;

    /// <summary>
    /// Set by ReadObjective to the first objective in the list; stays FINISH_1ST if no objective is
    /// read.
    /// </summary>
    public RACE_OBJECTIVES currObjective=RACE_OBJECTIVES.FINISH_1ST;
    public List<RaceProgress> races = new List<RaceProgress>();

   

    /// <summary>
    /// Works like the race version but also sets currObjective. Because the list keeps earlier
    /// entries, the first objective ever added stays current.
    /// </summary>
    public void ReadObjective(ref XmlTextReader reader)
    {
        if (reader.Read() && reader.NodeType == XmlNodeType.Text)
        {
            // populate objectives 
            string[] sTokens = reader.Value.Split(new char[] { ',' });
            for (int i = 0; i < sTokens.Length; ++ i)
            {
                try
                {
                    RACE_OBJECTIVES newobjective = (RACE_OBJECTIVES)Enum.Parse(typeof(RACE_OBJECTIVES), sTokens[i]);
                    if (!objectives.Contains(newobjective))
                    {
                        objectives.Add(newobjective);
                    }
                }
                catch (Exception e)
                {                    
                    Debug.Log(e.Message);
                    if(!objectives.Contains(RACE_OBJECTIVES.FINISH_1ST))
                    {
                        objectives.Add(RACE_OBJECTIVES.FINISH_1ST);
                    }
                }
            }
            if(objectives.Count > 0)
            {
                currObjective = objectives[0];
            }
        }
    }

    public void Initialize(ref XmlTextReader reader)
    {
         
        if (reader.HasAttributes)
        {
            while (reader.MoveToNextAttribute())
            {
                // Only a TITLE containing TRACK_ is parsed; a name outside the TRACK enum is
                // logged and leaves track at its previous value.
                if (reader.Name == "TITLE"
                    && reader.Value.Contains("TRACK_"))
                {
                    try
                    {
                        track = (TRACK)Enum.Parse(typeof(TRACK), reader.Value);                        
                    }
                    catch (Exception e)
					{
                        Debug.Log(e.Message);
                       
                    }


                }
                else if (reader.Name == "LEVEL_NAME")
                {
                    levelName = reader.Value;                   
                }
                else if (reader.Name == "DISPLAY_NAME")
                {
                    displayName = reader.Value;
                }
                else if (reader.Name == "LOCKED_DEFAULT")
                {
                    // Exactly "Y" locks the track; any other value, including "y", unlocks it.
                    isLocked = reader.Value.CompareTo("Y") == 0;
                }
                else if(reader.Name == "RACE_DURATION")
                {
                    // These conversions are not inside a try, so a non-numeric value throws out of
                    // Initialize.
                    ref_RaceDuration = Convert.ToSingle(reader.Value);
                }   
                else if (reader.Name == "TOTAL_GEMS")
                {
                    ref_totalGems = Convert.ToInt32(reader.Value);
                }
                else if (reader.Name == "MAX_OBSTACLES")
                {
                    ref_maxObstacles = Convert.ToInt32(reader.Value);
                }
            }
        }
          RaceProgress newRace = null;
        bool endReading = false;
        while (reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    {
                        if (reader.Name == "RACE")
                        {
                            // RaceProgress.Initialize consumes the RACE element up to its end tag,
                            // so this loop resumes after it.
                            newRace = new RaceProgress();
                            newRace.Initialize(ref reader);
                            races.Add(newRace);
                        }
                        if (reader.Name == "DINOS")
                        {
                            // Dino names come from the NAMES attribute; unknown names are logged
                            // and skipped, and repeats are kept.
                            while (reader.MoveToNextAttribute())
                            {
                                if (reader.Name == "NAMES")
                                {
                                    string[] sTokens = reader.Value.Split(new char[] { ',' });
                                    for (int i = 0; i < sTokens.Length; ++i)
                                    {
                                        try
                                        {
                                            DINOS dino = (DINOS)Enum.Parse(typeof(DINOS), sTokens[i]);
                                            dinos.Add(dino);
                                        }
                                        catch (Exception e)
                                        {
                                            Debug.Log(e.Message);
                                        }
                                    }
                                }
                            }
                        }
                        if (reader.Name == "OBJECTIVE")
                        {
                            ReadObjective(ref reader);
                        }
                    }
                    break;
                case XmlNodeType.EndElement:
                    // Stops at the closing TRACK tag; nested RACE end tags are consumed inside
                    // RaceProgress.Initialize.
                    if (reader.Name == "TRACK")
                    {
                        endReading = true;
                    }
                    break;
            }
            if (endReading) { break; }
        }
     }

}
