using UnityEngine;

public class test : MonoBehaviour {
	
	// Use this for initialization
	private int i;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void OnGUI(){
		// Button 0 is the left mouse button; this is true only for its release event.
		if(Event.current.type == EventType.MouseUp && Event.current.button == 0){
			
			i++;
		}
		
		Debug.Log (i);
	
	}
}
