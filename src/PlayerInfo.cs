/*
 * Stores the chosen character and dino, with a static field for a shared instance.
 */
using UnityEngine;

public class PlayerInfo 
{
	public  static PlayerInfo m_PlayerInfo;
	CHARACTERS selectedCharacter;
	DINOS SelectedDino;
	
	public void SetCHaracter(CHARACTERS evalue)
	{
		selectedCharacter = evalue;
	}
	public void SetDino(DINOS evalue)
	{
		SelectedDino = evalue;
	}
}
