/*
 * Loads localized text from XML into the shared static dictionary str, keyed by the AppStrings
 * enum. Each APP_STRING element gives its key in a NAME attribute and its text in an attribute
 * named by the current language value. The language must therefore be set before loading, and
 * changing it later does not reload anything. The parameterless Initialize reads the AppString
 * resource only once, while Initialize(string) parses whatever text it is given. Both add only
 * keys that are not yet present, so the first source loaded wins, and GetString then reads the
 * entries back.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

//This class contains a Dictionary of Strings for the entire application!
//-Easy to extend and customizable to support multiple languages
//
public class TextList  
{
    //This accesses the dictionary
    public static Dictionary<AppStrings, string> str = new Dictionary<AppStrings, string>();

    //language
    public static string language = "ENGLISH";

    /// <summary>
    /// Both loaders set this flag, so calling Initialize(string) first makes a later Initialize()
    /// return at once.
    /// </summary>
    static bool isInitialized = false;

    //Initialization method
    public static void Initialize() 
    {
        if (isInitialized)
            return;

        // A missing resource gives null. Parsing is then skipped, but the flag below is still set,
        // so there is no retry.
        TextAsset tAsset = (TextAsset)Resources.Load("AppString", typeof(TextAsset));
        if (tAsset != null)
        {
            StringReader stringReader = new StringReader(tAsset.ToString());
           
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            // With no resolver, any external DTDs or entities that the text refers to are not
            // fetched.
            xmlReader.XmlResolver = null;
            while (xmlReader.Read())
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element: // The node is an element.
                        // Only attributes are read, and any child elements or text inside
                        // APP_STRING are ignored.
                        if (xmlReader.Name == "APP_STRING" && xmlReader.HasAttributes)
                        {
                            AppStrings appStringType = AppStrings.NONE;
                            string strString = string.Empty;

                            // Attributes may come in any order. For example, an element whose NAME
                            // is X and whose ENGLISH attribute is Hi stores Hi under X when
                            // language is ENGLISH, and it skips attributes for other languages.
                            while (xmlReader.MoveToNextAttribute())
                            {
                                if (xmlReader.Name == "NAME")
                                {
                                    try
                                    {
                                        // Enum.Parse is case-sensitive here and throws when the
                                        // name is not an AppStrings member.
                                        appStringType = (AppStrings)Enum.Parse(typeof(AppStrings), xmlReader.Value);
                                    }
                                    catch (Exception ex) 
                                    {
                                        Debug.Log(ex.Message);
                                        // Leaves the attribute loop with the key still NONE, so
                                        // the whole element is dropped.
                                        break;
                                    }
                                }
                                else if (xmlReader.Name == language)
                                {
                                    //found language specific string
                                    strString = xmlReader.Value;
                                }
                            }
                            // An element without an attribute for the current language is still
                            // stored, with empty text. A key seen before keeps its first text, and
                            // later duplicates are skipped instead of making Add throw.
                            if (appStringType != AppStrings.NONE && !str.ContainsKey(appStringType))
                            {
                                str.Add(appStringType, strString);   
                            }                           
                        }
                        break;
                    default:
                        break;
                }
            }            
        }

        isInitialized = true;
    }
    /// <summary>
    /// Parses XML given as text, with the same rules as Initialize(). It ignores isInitialized, so
    /// it can be called again to merge in more strings.
    /// </summary>
    public static void Initialize(string data)
    {
        // An empty string skips parsing but still sets the flag. A null passes this test, and
        // StringReader then throws ArgumentNullException.
        if (data != string.Empty)
        {
            StringReader stringReader = new StringReader(data);
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            xmlReader.XmlResolver = null;
            while (xmlReader.Read())
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element: // The node is an element.
                        if (xmlReader.Name == "APP_STRING" && xmlReader.HasAttributes)
                        {
                            AppStrings appStringType = AppStrings.NONE;
                            string strString = string.Empty;

                            while (xmlReader.MoveToNextAttribute())
                            {
                                if (xmlReader.Name == "NAME")
                                {
                                    try
                                    {
                                        appStringType = (AppStrings)Enum.Parse(typeof(AppStrings), xmlReader.Value);
                                    }
                                    catch (Exception ex)
                                    {
                                        Debug.Log(ex.Message);
                                        break;
                                    }
                                }
                                else if (xmlReader.Name == language)
                                {
                                    //found language specific string
                                    strString = xmlReader.Value;
                                }
                            }
                            if (appStringType != AppStrings.NONE && !str.ContainsKey(appStringType))
                            {
                                str.Add(appStringType, strString);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        isInitialized = true;
    }
    //Get the String
    public static bool GetString(AppStrings key, ref string curStr)
    {
        // When the key is missing, returns false and leaves curStr unchanged, so the caller's own
        // default stays in place.
        if (str.ContainsKey(key))
        {
            curStr = str[key];
            return true;
        }
        return false;
    }
}
