/*
 * Runs the tug-of-war between the player's and the AI's roar particle streams once the player
 * clicks past the start prompt. Each click raises the player stream's z velocity by 0.8, lowers
 * the AI's by 0.8 and shifts the effect 0.78 in x. Every 0.3 s without a click undoes one such
 * step, timed by ShowDownMechanics. Particles from the two streams that meet cancel out when their
 * energy is set to zero.
 */
using UnityEngine;

public class ParticleCollison : MonoBehaviour {

	public static Transform PlayerParticle = null;
	public static Transform AiParticle = null;

	public GameObject Fx;

	Vector3 PlayerFinalPOsParticle;
	Vector3 AiFinalPOsitionParticle;

	static Vector3 m_PlayerParticleVelocity;
	static Vector3 m_AiParticleVelocity;

	float xOffset;
	public float zValue = -9.89f;

	bool done;

	string SHWDOWN;

	public static bool finger = false ; 
	void Start () {

		done = false;
		zValue = -9.89f;
		xOffset = 10;
		TextList.GetString(AppStrings.SHWDOWN_CNTL, ref SHWDOWN);
	}
	float m_intervalTime;
	void Update()
	{
		Input.ResetInputAxes();

		if(PlayerParticle != null && AiParticle != null && done)
		{
			
			// Copies of the particle arrays; energy changes below are written back after the loop.
			Particle[] PlayerpartileArr =  PlayerParticle.particleEmitter.particles;
			Particle[] Aipartilearr =  AiParticle.particleEmitter.particles;
			
			if(Input.GetMouseButtonDown(0))
			{
				m_intervalTime = ShowDownMechanics.GetIntervalInputTime();

				m_PlayerParticleVelocity.z += 0.8f;
				m_AiParticleVelocity.z -= 0.8f;
				xOffset += 0.78f;
			}

			// ShowDownMechanics' interval grows by frame time since the last click or reset, so
			// the player must click at least every 0.3 s to hold ground; ResetTimer starts the
			// next 0.3 s window.
			if(ShowDownMechanics.GetIntervalInputTime() > 0.3f)
			{
				m_PlayerParticleVelocity.z -= 0.8f;
				m_AiParticleVelocity.z += 0.8f;
				ShowDownMechanics.ResetTimer();
				xOffset -= 0.78f;
			}
			// Example: the player's z starts at 1.0, two clicks give 2.6, then one idle window
			// brings it to 1.8; the 0.01 floor keeps either stream from stopping or reversing.
			m_PlayerParticleVelocity.z = Mathf.Clamp(m_PlayerParticleVelocity.z, 0.01f, 100);
			m_AiParticleVelocity.z = Mathf.Clamp(m_AiParticleVelocity.z, 0.01f,100);

			PlayerParticle.particleEmitter.localVelocity = m_PlayerParticleVelocity;
			m_PlayerParticleVelocity = PlayerParticle.particleEmitter.localVelocity;

			AiParticle.particleEmitter.localVelocity = m_AiParticleVelocity;
			m_AiParticleVelocity = AiParticle.particleEmitter.localVelocity;
			
			for(int i = 0 ; i < PlayerpartileArr.Length; i++)
			{
				for(int j = 0; j < Aipartilearr.Length; j++)
				{
					if(PlayerpartileArr[i].energy != 0.0f && Aipartilearr[j].energy != 0.0f)
					{
						PlayerFinalPOsParticle = PlayerpartileArr[i].position;
						AiFinalPOsitionParticle = Aipartilearr[j].position;
						
						// Each player particle takes the AI particle's y and z, and both move by
						// their size along their emitter's forward x, so only the x gap decides a
						// hit; a squared gap under 0.1 (about 0.32 units) zeroes both energies.
						PlayerFinalPOsParticle.z = AiFinalPOsitionParticle.z;
						PlayerFinalPOsParticle.y = AiFinalPOsitionParticle.y;
						PlayerFinalPOsParticle.x += (PlayerpartileArr[i].size * PlayerParticle.transform.forward.x);
						AiFinalPOsitionParticle.x += (Aipartilearr[j].size * AiParticle.transform.forward.x);
						
						Fx.transform.position = new Vector3(PlayerParticle.position.x+xOffset, PlayerParticle.position.y,zValue);
						
						if((PlayerFinalPOsParticle - AiFinalPOsitionParticle).sqrMagnitude < 0.1f)
						{
							Fx.transform.rotation =	Quaternion.identity;
							PlayerpartileArr[i].energy = 0.0f;
							Aipartilearr[j].energy = 0.0f;
						}
					}
				}
			}
			PlayerParticle.particleEmitter.particles = PlayerpartileArr;
			AiParticle.particleEmitter.particles = Aipartilearr;
		}
	}
	
	void OnGUI()
	{
		if(!done)
		{
			GUI.Button(new Rect(Screen.width/2f - 250f,Screen.height/2f,500,100),SHWDOWN);			
		}
		if(Input.GetMouseButtonDown(0))
		{
			// The first click anywhere hides the prompt and starts the Update logic; nothing shown
			// here sets done back to false.
			done = true;
		}
	}
	
	public static void SetPlayerParticle(Transform eParticle)
	{
		PlayerParticle = eParticle;
		m_PlayerParticleVelocity = PlayerParticle.particleEmitter.localVelocity;
	}

	public static void SetAiParticle(Transform eParticle)
	{
		AiParticle = eParticle;
		m_AiParticleVelocity = AiParticle.particleEmitter.localVelocity;
	}
}
