/*
 * Base class for the per-type achievement trackers. Constructing one registers it in
 * AchievementManager.am.ATs at the index of its enum value. Subclasses override the empty virtual
 * hooks for race completion, profile text and progress sliders. Unless overridden, the profile
 * hooks return true and the getters return the stored name and description.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

public class AchievementTracker
{
    public ACHIEVEMENT_TYPES myType;
    protected string description = string.Empty;
    protected string name = string.Empty;

    public AchievementTracker(ACHIEVEMENT_TYPES typ)
    {
        myType = typ;
        // Pads the list with nulls up to the enum index, then stores this tracker there. For
        // example, value 3 with a Count of 1 adds three nulls and sets [3]. A second tracker of
        // the same type replaces the first.
        int num = (int)myType;
        while (AchievementManager.am.ATs.Count <= num)
        {
            AchievementManager.am.ATs.Add(null);
        }
        AchievementManager.am.ATs[num] = this;
        description = myType.ToString();
    }

    public virtual void ReadFromXML(ref XmlTextReader reader)
    {
        
    }

    public virtual void Reset()
    {
        
    }

    public virtual void Awake()
    {
        
    }

    public virtual void Start()
    {
        
    }

    public virtual void Update()
    {
        
    }

    public virtual void OnGUI()
    {
        
    }

    public virtual bool WriteProfile(ref StringBuilder sb)
    {
        return true;
    }

    public virtual bool ReadFromProfile(ref string st)
    {
        return true;
    }

    public virtual string GetDescription()
    {
        return description;
    }

    public virtual string GetName()
    {
        return name;
    }

    public virtual void OnRaceCompleted()
    {
        
    }

    public virtual void GetSliderValues(ref List<AchievementGUIStruct> achList)
    {
        
    }
}
