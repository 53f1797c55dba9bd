/*
 * Base for the help and notice states: it holds a focus cursor that Tab, Right arrow and Left
 * arrow move within 0..maxIndex-1, forwards per-frame updates to the controls in contList, and
 * loads or saves control layouts as XML. ReadFromXML is the only place contList is set, so a
 * subclass that never calls it, or has no matching asset, gets only cursor handling from Update.
 * CheckXMLUpdate writes the current layout back under Assets/Resources when updateXML is set, and
 * clears the flag either way.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

/// <summary>
/// base class for all HelpScreens
/// </summary>
[System.Serializable]
public class HelpScreenBase
{
	//has all controls in the screen to be handled
    protected ControlBase[] contList = null;
	// wait until false before exiting this state
    public bool isActive = false;
    /// <summary>
    /// Filled in with the runtime type name on the first Update if left empty.
    /// </summary>
    public string className = string.Empty;

	//helpers for controls
    protected int currIndex = -1;
    /// <summary>
    /// Number of focusable controls. Example with 2: Right from 1 wraps to 0, and Left from 0 goes
    /// to 1.
    /// </summary>
    protected int maxIndex = 0;

    protected bool m_intTimer = false;
    protected float m_starttime = 0;

    public bool updateFromXML = false;
    /// <summary>
    /// When set, the next Update writes every control in contList to the class's XML file and then
    /// clears the flag.
    /// </summary>
    public bool updateXML = false;
    public virtual void Update()
    {
        if (className.Length == 0)
        {
            className = this.GetType().ToString();
        }
		//update helpscreen based on controls's states

        ControlBase.UpdateSelectedControl();
        CheckXMLUpdate();

 	   if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            currIndex++;
           if (currIndex >= maxIndex)
            {
                currIndex = 0;
            }
           
        }
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			currIndex--;
			if (currIndex < 0)
			{
				currIndex = maxIndex - 1;
			}
			
		}
        // Null until ReadFromXML finds an asset, in which case no control is updated here.
        if (contList != null)
        {
            for (int i = 0; i < contList.Length; i++)
            {
                // Controls with a focusIndex of 0 or more take part in focus and get the current
                // cursor; those at -1 get a plain update.
                if (contList[i].focusIndex > -1)
                {
                    contList[i].Update(currIndex, true);
                }
                else
                {
                    contList[i].Update();
                }
            }
        }
    }

    /// <summary>
    /// return all the controllist in this state
    /// </summary>
    public virtual void GetControlList(ref System.Collections.Generic.List<ControlBase> list) { }
    public void ReadFromXML(ref ControlBase[] conts)
    {
        string className = this.GetType().ToString();

        // The asset is looked up by bare class name, e.g. "GAME_OBJECTIVE_2" for that state.
        TextAsset XMLasset = (TextAsset)Resources.Load(className, typeof(TextAsset));

        if (XMLasset != null)
        {
            contList = conts;
            Debug.Log(" reading " + className);

            StringReader wordWriter = new StringReader(XMLasset.ToString());

            XmlTextReader wordReader = new XmlTextReader(wordWriter);
            // With no resolver, external entities and DTDs referenced by the XML are not fetched.
            wordReader.XmlResolver = null;

            int i = 0;
            try
            {
                while (wordReader.Read())
                {
                    switch (wordReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            Debug.Log(wordReader.Name + "  " + wordReader.Value);
                            // Only elements with attributes consume a control slot, in document
                            // order, so the attribute-less root "Control" element written by
                            // CheckXMLUpdate is skipped; attributed elements beyond conts.Length
                            // are counted but ignored.
                            if (wordReader.HasAttributes)
                            {
                                if (i < conts.Length)
                                {
                                    conts[i].ReadFromXML(ref wordReader);
                                }
                                i++;
                            }
                            break;
                    }
                }
                Debug.Log(" finished reading " + className);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
        updateFromXML = false;
    }
    public void CheckXMLUpdate()
    {
        if (updateXML && contList != null)
        {
            // Relative Windows-style path resolved from the process working directory.
            string basepath = ".\\Assets\\Resources\\";
            string file = this.GetType().ToString() + ".xml";
            // Only an existing file is rewritten; a missing one is reported and nothing is
            // created.
            if (System.IO.File.Exists(basepath + file))
            {
                XmlTextWriter wWriter = new XmlTextWriter(basepath + file, null);

                wWriter.Formatting = Formatting.Indented;
                wWriter.WriteStartDocument();
                wWriter.WriteStartElement("Control");
                
                for (int i = 0; i < contList.Length; i++)
                {
                    // Each control becomes a child element named by its controlName, wrapping
                    // whatever WriteToXML emits.
                    wWriter.WriteStartElement(contList[i].controlName);
                    contList[i].WriteToXML(ref wWriter);
                    wWriter.WriteEndElement();
                }
                wWriter.WriteEndElement();
                wWriter.WriteEndDocument();
                wWriter.Close();
                Debug.Log(file + " updated");
            }
            else
            {
                Debug.Log(file + " notFound");
            }
            updateXML = false;
        }
    }

    public virtual void SetActive(bool active)
    {
        isActive = active;
    }
}
