/*
 * When two particle positions are closer than 0.1 units, sets maxEnergy to zero on both objects'
 * ParticleEmitter components.
 */
using UnityEngine;

public class RoarParticleManager
{
	static float tolerance= 0.1f;
	
	public static void checkCollision(Vector3 PlayerParticle,Vector3 EnemyParticle,ref GameObject player,ref GameObject Enemy)
	{
		if(Vector3.Distance(PlayerParticle,EnemyParticle)< tolerance)
		{
			player.GetComponent<ParticleEmitter>().maxEnergy = 0.0F;
			Enemy.GetComponent<ParticleEmitter>().maxEnergy = 0.0F;
			
		}
	}
}
