/*
 * GetSpawnPoint and GetAiRespwanPint return their spawn transforms and raise a static flag that
 * Update clears after about half a second, so other code can ask through the static queries
 * whether a player or AI respawn just happened.
 */
using UnityEngine;

public class ReSpawn : MonoBehaviour {
	public Transform SpawnPoint;
    public Transform AiSpawnPoint;

	private float timer;
    private float aiTimer;

	private static bool InReSpawnState;
    private static bool AiInRespawnState;

	public Transform GetSpawnPoint ()
	{
		InReSpawnState = true;
		return SpawnPoint;
	}

    public Transform GetAiRespwanPint()
    {
        AiInRespawnState = true;
        return AiSpawnPoint;
    }

	void Update ()
	{
		// The timer resets whenever the flag is down, so each new request gets a full 0.5 s
		// window; repeat calls while the flag is up do not extend it.
		if(InReSpawnState){
			timer += Time.deltaTime;
			if(timer > 0.5f){
				InReSpawnState = false;
			}
		}else{
			timer = 0f;
		}

        if (AiInRespawnState)
        {
            aiTimer += Time.deltaTime;
            if (aiTimer > 0.5f)
            {
                AiInRespawnState = false;
            }
        }
        else
        {
            aiTimer = 0f;
        }
	}

	public static bool IsInRespaawnState ()
	{
		return InReSpawnState;
	}


    public static bool IsAiInRespaawnState()
    {
        return AiInRespawnState;
    }
}
