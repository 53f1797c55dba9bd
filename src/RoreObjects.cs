using UnityEngine;

public class RoreObjects : MonoBehaviour {
	// Use this for initialization
	float m_startTimer;
	public bool m_InitateTimer;
	public GameObject RoarFX;
	GameObject temp;
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		// One-shot flag: spawns a single roar effect parented to this object, then clears itself.
		if(m_InitateTimer)
		{
			temp = Instantiate(RoarFX,gameObject.transform.position,transform.rotation) as GameObject;
			temp.transform.parent = transform;
			m_startTimer = Time.time;
			m_InitateTimer = false;
		}
	}
	void OnTriggerStay(Collider other)
	{
	}
}
