/*
 * Builds a game mode's track list from XML: the current element's TITLE attribute sets gMode, then
 * each TRACK child element is handed to a new TrackProgress that reads from the same reader, until
 * the closing GAME element is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public class GameProfile
{
	public	GAME_MODE	gMode = GAME_MODE.DINO_FLIGHT;
	public List<TrackProgress> tracks = new List<TrackProgress>();
	public GameProfile() {
	}
	
	
	public void Initialize(ref XmlTextReader reader) {
		
		// Read attributes
		if(reader.HasAttributes)
		{
			while(reader.MoveToNextAttribute())
			{
				if(reader.Name == "TITLE")
				{
					try
					{
						// Enum.Parse throws on a name that is not a GAME_MODE member, and the
						// catch then falls back to DINO_FLIGHT.
						gMode = (GAME_MODE)System.Enum.Parse(typeof(GAME_MODE), reader.Value);	
					}
					catch(Exception e)
					{
						Debug.Log(e.Message);
						gMode = GAME_MODE.DINO_FLIGHT;
					}
				}					
			}
		}
		
		TrackProgress track = null;
		bool bDone = false;
		while(reader.Read())
		{
			switch(reader.NodeType)
			{
			case XmlNodeType.Element:
				if(reader.Name == "TRACK")
				{
					track = new TrackProgress();
					track.Initialize(ref reader);					
					tracks.Add(track);
				}
				break;
			case XmlNodeType.EndElement:
				if(reader.Name == "GAME")
				{
					bDone = true;
				}
				break;
			}
			if(bDone)
				break;
		}
	}
}
