using UnityEngine;

public class crystalPickUp : PickUps {
    public Transform Fx;
    public AudioClip Sound;
    public bool CaputredInRore;

    RaycastHit hit;
    float fallSpeed = 20;
    public static int RoarGemsCollected = 0;
    // Use this for initialization
    void Start()
    {
        base.Start();
        // Starts again only with the shared count, which every roar crystal taken also adds to.
        if (PickCount == 0)
            RoarGemsCollected = 0;
    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<DinoRoreController>())
        {


            AudioSource.PlayClipAtPoint(Sound, transform.position);
            Instantiate(Fx, gameObject.transform.position, Quaternion.identity);
            Destroy(gameObject);
            // A roar crystal fills the whole roar bar at once.
            PlayerHUD_DR.ComputeRoarPercentage(100);
            PickCount++;
            RoarGemsCollected++;

        }
    }

    void OnParticleCollision(GameObject other)
    {
    }

    
}
