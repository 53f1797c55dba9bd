/*
 * Builds one race's settings from a RACE element of an XmlTextReader. Its number and level come
 * from attributes, then objectives and per-state help screen lists from child elements. Initialize
 * reads the attributes and passes OBJECTIVE and HELP children to ReadObjective and
 * ReadHelpScreens, which advance the same reader. Reading stops at the closing RACE tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

[Serializable]
public class RaceProfile
{
    public int raceNumber;
    /// <summary>
    /// Kept free of duplicates by ReadObjective.
    /// </summary>
    public List<RACE_OBJECTIVES> objectives = new List<RACE_OBJECTIVES>();
    public string levelName = string.Empty;



    /// <summary>
    /// Help screen types to show for each profile state; the first list read for a state is kept.
    /// </summary>
    public Dictionary<PlayerProfileState, INFO_SCREEN_TYPES[]> infoScreens = new Dictionary<PlayerProfileState, INFO_SCREEN_TYPES[]>();

    /// <summary>
    /// Reads the text inside OBJECTIVE as a comma list of RACE_OBJECTIVES names and adds each new
    /// one once. A name that fails to parse adds FINISH_1ST instead, also only once; for example,
    /// "FINISH_1ST,X" yields just FINISH_1ST. If the next node is not text, nothing is added.
    /// </summary>
    public void ReadObjective(ref XmlTextReader reader)
    {
        if (reader.Read() && reader.NodeType == XmlNodeType.Text)
        {
            // populate objectives 
            string[] sTokens = reader.Value.Split(new char[] { ',' });
            for (int i = 0; i < sTokens.Length; ++i )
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
                    if (!objectives.Contains(RACE_OBJECTIVES.FINISH_1ST))
                    {
                        objectives.Add(RACE_OBJECTIVES.FINISH_1ST);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Reads child elements until the closing HELP tag. A child whose name does not parse as a
    /// PlayerProfileState is skipped. The text of each valid child is a comma list of
    /// INFO_SCREEN_TYPES, and unparseable entries become NONE so the positions of the others are
    /// kept.
    /// </summary>
    public void ReadHelpScreens(ref XmlTextReader reader)
    {
        bool endReading = false;

        while (!endReading && reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    {
                       
                       PlayerProfileState profileState = PlayerProfileState.NONE;
                        try
                        {
                            profileState = (PlayerProfileState)Enum.Parse(typeof(PlayerProfileState), reader.Name);
                        }
                        catch (Exception e)
                        {
                            Debug.Log(e.Message);
                            continue;
                        }
                        if (reader.Read() && reader.NodeType == XmlNodeType.Text)
                        {
                            string[] sTokens = reader.Value.Split(new char[] { ',' });
                            if (sTokens.Length > 0)
                            {
                                INFO_SCREEN_TYPES[] screenTypes =  new INFO_SCREEN_TYPES[sTokens.Length];
                                for (int i = 0; i < sTokens.Length; ++i)
                                {
                                    try
                                    {
                                        screenTypes[i] = (INFO_SCREEN_TYPES)Enum.Parse(typeof(INFO_SCREEN_TYPES), sTokens[i]);
                                        
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.Log(e.Message);
                                        screenTypes[i] = INFO_SCREEN_TYPES.NONE;
                                    }
                                }
                                // Later lists for an already stored state are ignored.
                                if (!infoScreens.ContainsKey(profileState))
                                {
                                    infoScreens.Add(profileState, screenTypes);
                                }
                            }
                        }
                    }
                    break;
                case XmlNodeType.EndElement:
                    endReading = (reader.Name == "HELP");
                    break;
            }
        }
    }

    /// <summary>
    /// Expects the reader on a RACE start tag. TITLE "RACE_DEFAULT" gives 0 and "RACE_3" gives 3; a
    /// non-numeric suffix logs and gives 0, and "RACE_" alone leaves raceNumber unchanged.
    /// </summary>
    public void Initialize(ref XmlTextReader reader)
    {
        if (reader.HasAttributes)
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.Name == "TITLE")
                {
                    if (reader.Value.Contains("RACE_DEFAULT"))
                    {
                        raceNumber = 0;
                    }
                    else if (reader.Value.Contains("RACE_"))
                    {
                        string sValue = reader.Value.Replace("RACE_", string.Empty);
                        if (sValue.Length > 0)
                        {
                            try
                            {
                                raceNumber = Convert.ToInt32(sValue);
                            }
                            catch (Exception )
                            {
                                Debug.Log("Wrong Track name In flow.xml");
                                raceNumber = 0;
                            }
                        }
                    }

                }
                else if (reader.Name == "LEVEL_NAME")
                {
                    levelName = reader.Value;                    
                }                
            }
        }
        // After the attributes, nodes are read until an end tag named RACE; children other than
        // OBJECTIVE and HELP are passed over.
        bool endReading = false;
        while (!endReading && reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    {
                        if (reader.Name == "OBJECTIVE")
                        {
                            ReadObjective(ref reader);
                        }                       
                        else if (reader.Name == "HELP")
                        {
                            ReadHelpScreens(ref reader);
                        }
                    }
                    break;
                case XmlNodeType.EndElement:
                    endReading = (reader.Name == "RACE");                        
                    break;
            }
        }
    }

}
