/*
 * Base class for child GUI screens, holding a callback that reports a GUI_RESULT.
 */
using UnityEngine;

[ExecuteInEditMode]
public class childGUIBase : MonoBehaviour {
	
	public delegate void OnJobDoneDelegate( MonoBehaviour obj, GUI_RESULT result );

	public OnJobDoneDelegate jobDoneDel;
	
}
