using UnityEngine;

public class DrawPoints : MonoBehaviour {
	private Transform[] transformer;
	// Use this for initialization
	void Start () {
	}
	
	void OnDrawGizmos()
	{
	    // The result includes this object's own transform, so a sphere is drawn at the root as
	    // well.
	    transformer = gameObject.GetComponentsInChildren<Transform>();
	    foreach (var transform in transformer)
	    {
	       Gizmos.DrawSphere(transform.position,1);
	    }

	}
	
	// Update is called once per frame
	void Update () {

	}
}
