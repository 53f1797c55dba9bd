/*
 * Spawns and reuses particle effects. Start creates reusable instances from the assigned prefabs,
 * and startHurtParticle reattaches one of them to a target and replays it. StartSequence plays an
 * array of prefabs one after another, handing each new copy to the PlayerHUD; Update advances to
 * the next once the previous prefab's start lifetime has passed.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
    
   

    //All Dino Particles
    public GameObject[] dinoHitParticle;
    
  

    //All Common particles
   
    public GameObject[] countDown ;
    public GameObject DinoRun;
    public GameObject DinoBoost;
    public GameObject DinoRunWater;
    public GameObject SpikeParticle;
    public GameObject NicoTrail;
    public GameObject TwitchTrail;
    public GameObject[] RaceWon;
    public GameObject[] Lap2;
    public GameObject[] LastLap;
    public GameObject[] RaceCompleted;
    public GameObject FireWorks;
    public GameObject Race_End_Smoke;
    public GameObject Race_End_Explosion;
    public GameObject BoostParticle;
    public GameObject SparkParticle;
    public GameObject[] GameOver;

    //particles instances
    public ParticleInstance[] hurtParticles;
    public ParticleInstance fruitParticle;
    public ParticleInstance sparkParticle;

    public ParticleInstance _nicoTrail;
    public ParticleInstance _twitchTrail;
    

    int seqCounter = 0;

    GameObject currentParticle;

    ParticleSystem currParticleSys;

    PlayerHUD t_hud;
    float pTime = 0;
    GameObject[] currSeq;
    /// <summary>
    /// Needs a PlayerHUD in the scene for sequences and at least one entry in dinoHitParticle; all
    /// four hurt instances are copies of dinoHitParticle[0].
    /// </summary>
    void Start ()
    {
        t_hud = (PlayerHUD)GameObject.FindObjectOfType(typeof(PlayerHUD));
        if (t_hud == null)
            Debug.LogError("Hud cannot be found @ParticleManager");
        hurtParticles = new ParticleInstance[4];
        for (int i = 0; i < 4; i++)
        {
            hurtParticles[i] = new ParticleInstance();
            hurtParticles[i].gObject = (GameObject)Instantiate(dinoHitParticle[0], new Vector3(0, 0, 0), Quaternion.identity);
            hurtParticles[i].init();
        }
        fruitParticle = new ParticleInstance();
        fruitParticle.gObject = (GameObject)Instantiate(SpikeParticle, new Vector3(0, 0, 0), Quaternion.identity);
        fruitParticle.init();

        sparkParticle  = new ParticleInstance();
        sparkParticle.gObject = (GameObject)Instantiate(FireWorks, new Vector3(0, 0, 0), Quaternion.identity);
        sparkParticle.init();
            _nicoTrail = new ParticleInstance();
            _nicoTrail.gObject = (GameObject)Instantiate(NicoTrail, new Vector3(0, 0, 0), Quaternion.identity);
            _nicoTrail.init();
            _twitchTrail = new ParticleInstance();
            _twitchTrail.gObject = (GameObject)Instantiate(TwitchTrail, new Vector3(0, 0, 0), Quaternion.identity);
            _twitchTrail.init();
    }

    /// <summary>
    /// startIndex must be below seq.Length, and the first particle spawns immediately. For a
    /// three-entry array started at 0, seq[0] spawns now and seq[1] and seq[2] follow, each after
    /// the prior prefab's lifetime.
    /// </summary>
    public void StartSequence(GameObject[] seq,int startIndex)
    {
        currSeq = seq;
        seqCounter = startIndex;
        NextParticle();
    }

    void NextParticle()
    {
       // The lifetime used for timing comes from the prefab's ParticleSystem, not from the spawned
       // copy.
       currParticleSys = currSeq[seqCounter].GetComponent<ParticleSystem>();
       
        currentParticle = (GameObject)Instantiate(currSeq[seqCounter]);
        t_hud.DisplayEffect(currentParticle);
        
     

        // After the last element, seqCounter equals currSeq.Length, which stops Update from
        // spawning more.
        if (seqCounter < currSeq.Length) { seqCounter++; }

        pTime = 0;

    }

    // Update is called once per frame
    void Update ()
    {
        if (currSeq != null)
        {
            if (seqCounter < currSeq.Length && currParticleSys!=null)
            {
                
                pTime += Time.deltaTime;
                // Compares seconds elapsed since the last spawn with the prefab's startLifetime.
                if (pTime > currParticleSys.startLifetime)
                {
                    NextParticle();
                }
            }
        }
        	
	}

    public void startHurtParticle(Transform t, bool isPlayer)
   { 
        // The integer Random.Range excludes its upper bound, so slot 0, 1 or 2 is picked.
        int ranN = Random.Range(0, 3);
        if (hurtParticles [ranN] == null)
            Debug.LogError("Instance not created");

        // Stopping first makes an effect that is already playing restart from the beginning at the
        // new target.
        if (hurtParticles [ranN].particle.isPlaying)
            hurtParticles[ranN].particle.Stop ( true);

        hurtParticles [ranN].gObject.transform.parent = t;
        // Places the effect at local (0, 2, -2): two units behind and two above the target's
        // origin.
        hurtParticles [ranN].gObject.transform.localPosition = -Vector3.forward * 2;
        hurtParticles [ranN].gObject.transform.localPosition += Vector3.up * 2;
        hurtParticles [ranN].particle.Play ( true);
    }
}
