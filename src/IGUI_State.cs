/*
 * Defines the hooks a GUI state implements: Start, Update, OnGUI and Exit, plus isWorkDone and
 * SetActive.
 */
using UnityEngine;

public interface IGUI_State 
{
    bool isWorkDone();
		
    void Start();
	
    void Update();

    void OnGUI();

    void Exit();
    
    void SetActive(bool active);
}
