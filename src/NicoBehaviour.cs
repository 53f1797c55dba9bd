/*
 * Runs the Nico companion spawned by NicoFriendAssit. It stays at a fixed offset from the player,
 * throws objects at the AI dinosaur while it is more than 20 units away, and removes itself when
 * its timers run out. A lifetime timer starts in Start, and the first throw also starts an attack
 * timer and an interval timer that allows another throw after three seconds. Kill ends the Nico
 * power-up on the static NicoFriendAssit instance before destroying the object.
 */
using UnityEngine;

public class NicoBehaviour : MonoBehaviour 
{
	public enum STATE_NICO
	{
		NONE,
		ATTACkING_OPPONENT,
		COUNT_MAX
	};
	
	private STATE_NICO currState;
	public GameObject ThrowObject;
	
	float animationDuration = 1f;
	Vector3 posOffset = new Vector3(0,5,10);
	
	private Vector3 finalPos = new Vector3(0,0,0);
	private Vector3 ThrowObjectSpwanPOs = new Vector3(0,0,0);
	
	private CountDownTimer m_Timer = null;
	private float NicoDuration = 10f;
	private float Gap;
	
	private CountDownTimer m_AttackTimer = null;
	private CountDownTimer m_AttackIntervalTimer = null;
	
	// Use this for initialization
	void Start () 
	{
		Gap = 0;
		currState = STATE_NICO.NONE;
		animation["young_nico_01"].wrapMode = WrapMode.Once;
		animationDuration = animation["young_nico_01"].length;
		animation.Play("young_nico_01");
		
		ThrowObjectSpwanPOs = gameObject.transform.Find("rock_geo").position;
		
		// Overrides the field default, so the lifetime timer runs for five seconds.
		NicoDuration = 5f;
		if(m_Timer == null)
		{
			m_Timer = new CountDownTimer(NicoDuration);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Once the lifetime timer is no longer active, Kill runs.
		if(m_Timer != null && m_Timer.GetTimerState == CountDownTimer.TIMER_STATE.TIMER_ACTIVE)
		{
			m_Timer.Update();
		}
		else
		{
			Kill();
		}

		// Attack and interval timers tick together; when the attack timer is no longer active,
		// Kill runs as well.
		if(m_AttackTimer != null)
		{
			if(m_AttackTimer.GetTimerState == CountDownTimer.TIMER_STATE.TIMER_ACTIVE)
			{
				m_AttackTimer.Update();
				m_AttackIntervalTimer.Update();
			}
			else
			{
				Kill();
			}
		}
		
		if(m_AttackIntervalTimer != null)
		{
			// More than three seconds since the last reset allows the next throw.
			if(m_AttackIntervalTimer.GetElapsedTime > 3f)
			{
				currState = STATE_NICO.NONE;
				m_AttackIntervalTimer.Reset();
			}
		}
		
		if(currState == STATE_NICO.NONE)
		{
			// Throws only while the AI is more than 20 units away; at 25 units a rock is spawned
			// at rock_geo and aimed at the AI.
			Gap = Vector3.Distance(gameObject.transform.position, DinoRoreAiController.AiTransform.position);
			if(Gap > 20f)
			{
				currState = STATE_NICO.ATTACkING_OPPONENT;
				
				ThrowObjectSpwanPOs = gameObject.transform.Find("rock_geo").position;
				
			    GameObject instantiatedObj = (GameObject) Object.Instantiate(ThrowObject, ThrowObjectSpwanPOs, Quaternion.identity);
				instantiatedObj.GetComponent<HitTarget>().SetTarget(DinoRoreAiController.AiTransform);
				animation.Play("young_nico_01");
			}
		}
		
		// The attack timers are created once, on the first throw.
		if(currState == STATE_NICO.ATTACkING_OPPONENT && m_AttackTimer == null)
		{
			m_AttackTimer = new CountDownTimer(5f);
			m_AttackIntervalTimer = new CountDownTimer(5f);
		}
		
		// Follows the player each frame at (0, 5, 10) in world axes and copies its rotation.
		finalPos = DinoRoreController.PlayerTransform.position + posOffset;
		transform.position  = finalPos;
		transform.rotation = DinoRoreController.PlayerTransform.rotation;
		
	}
	
	public void StopAnim()
	{
			
	}
	
	public void Kill()
	{
		m_Timer =null;
		m_AttackTimer = null;
		m_AttackIntervalTimer = null;
		
		NicoFriendAssit.m_NicoFriendAssistInstance.EndPowerUp();
		Destroy(this.gameObject);
		
	}
}
