/*
 * Shows the end-of-race effect. Start caches the ParticleManager in a static field so that the
 * static ShowParticleFx, called from DinoRoreController.OnGameOver, can reach it; this component
 * must have started before that call.
 */
using UnityEngine;

public class GameEnd : MonoBehaviour {

	public GameObject m_particleManager;
	public static ParticleManager m_scrPartilceManager;
	
	// Use this for initialization
	void Start () 
	{
		m_scrPartilceManager = m_particleManager.GetComponent<ParticleManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void ShowParticleFx(PlayerRaceStatus estate)
    {
        // The first prefab of the loss or win list is spawned 12 units in front of the main camera
        // and parented to it so it moves with the view; any other status spawns nothing.
        switch (estate)
        {
            case PlayerRaceStatus.PLAYER_LOSE:
				GameObject instantiatedObj1 = (GameObject) Instantiate(m_scrPartilceManager.GameOver[0],Camera.main.transform.position + Camera.main.transform.forward * 12, Quaternion.identity);
            	instantiatedObj1.transform.parent = Camera.main.transform;
                break;
            case PlayerRaceStatus.PLAYER_WON:
				GameObject instantiatedObj2 =  (GameObject)Instantiate(m_scrPartilceManager.RaceWon[0],Camera.main.transform.position + Camera.main.transform.forward * 12, Quaternion.identity);
            	instantiatedObj2.transform.parent = Camera.main.transform;
                break;
        }
    }
}
