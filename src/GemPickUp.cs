/*
 * Collects a gem when the player controller touches it. After an object named "Twitch" touches it,
 * the gem is pulled toward the player and collected within 0.2 units. A particle hit makes it drop
 * straight down until the ground is 2 units or less below. Collecting plays a sound, spawns Fx,
 * destroys the gem and raises the shared PickCount and GemsCollected.
 */
using UnityEngine;

public class GemPickUp : PickUps {

    public Transform Fx;
    public AudioClip Sound;
    public bool CaputredInRore,CapturedByTwitch;
    public GameObject TargetObejct;
    RaycastHit hit ;
    public float GemDistance;
    float fallSpeed = 20;
    public static int GemsCollected = 0;
	// Use this for initialization
	void Start () 
	{
        base.Start();
        // Starts again only with the shared count, which every gem taken also adds to.
        if (PickCount == 0)
            GemsCollected = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (gameObject && CaputredInRore)
        {
            Physics.Raycast(transform.position, -Vector3.up, out hit);



            // A carnotaurus below does not stop the fall, so the gem keeps dropping onto it.
            if (hit.distance > 2 || (hit.collider != null && hit.collider.gameObject.name.Contains("carnotaurus")))
            {
                // The Translate direction is straight down in world space, independent of the
                // gem's rotation.
                transform.Translate(-Vector3.up * fallSpeed * Time.deltaTime, Space.World);

            }
            else
            {
                CaputredInRore = false;
            }
        }
		if (gameObject && CapturedByTwitch && TargetObejct)
		{
            // Moves the gem toward the player at 220 units per second.
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, DinoRoreController.PlayerTransform.position, 220.0f * Time.deltaTime);

		
        
		}
		
		if(gameObject && CapturedByTwitch)
		{
			CheckDistance();
			if(GemDistance <0.2f)
			{
				GemPickedup();
			}
		}
	}

    void OnTriggerEnter(Collider other)
    {
        // The name check stops a "Twitch" controller from collecting the gem directly; it starts
        // the pull instead.
        if (other.gameObject.GetComponent<DinoRoreController>()&& !other.gameObject.name.Contains("Twitch"))
        {
			GemPickedup();
		} 
		else if (other.gameObject.name.Contains("Twitch"))
		{
			TargetObejct = other.collider.gameObject;
			CapturedByTwitch = true;
		}
    }

    void OnParticleCollision(GameObject other)
    {


        CaputredInRore = true;
    }
	
	void GemPickedup()
	{
		AudioSource.PlayClipAtPoint(Sound, transform.position);
        Instantiate(Fx, gameObject.transform.position, Quaternion.identity);
        // Destroy takes effect after the current frame, so the count updates below still run.
        Destroy(gameObject);
        PlayerHUD_DR.ComputeRoarPercentage(5);
        PickCount++;
        GemsCollected++;
	}
	
	void CheckDistance()
	{
		
        GemDistance = Vector3.Distance(gameObject.transform.position, DinoRoreController.PlayerTransform.position);
		
	
	}




}
