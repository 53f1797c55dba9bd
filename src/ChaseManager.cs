using UnityEngine;

public class ChaseManager : MonoBehaviour {

	public static Transform Player;
	public static Transform Ai;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {


        // The chase is lost once the AI is more than 90 units ahead on z. Both statics must be
        // assigned before this runs.
        if ((Ai.position.z - Player.position.z ) > 90.0F)
		{
            Application.LoadLevel(3);
			
		}
	}
}
