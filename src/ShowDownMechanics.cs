/*
 * A static click timer read by ParticleCollison. Each frame adds the frame time to m_StartTime, so
 * the interval it reports is the time since the last click or ResetTimer; for example, three
 * frames of 0.1 s give 0.3.
 */
using UnityEngine;

public class ShowDownMechanics : MonoBehaviour {

	static float m_PrevTime;
	static float m_TimeIntervalBetweenInput;
	static float m_StartTime = 0;

	float RoarStartTime = 0.0f;
	float RoarEndTime = 0.3f;

	void Start () {
		m_StartTime = 0;
		m_PrevTime = m_StartTime;
		RoarStartTime = 0.0f;
		RoarEndTime = 0.3f;
	}
	
	void Update () {


		if(Input.GetMouseButtonDown(0))
		{
			m_TimeIntervalBetweenInput = m_StartTime - m_PrevTime;
			m_StartTime = Time.time;
			m_PrevTime = m_StartTime;
		}

		m_StartTime += Time.deltaTime;
		m_TimeIntervalBetweenInput = m_StartTime - m_PrevTime;
	}

	public static float GetIntervalInputTime()
	{
		return m_TimeIntervalBetweenInput;
	}

	public static void ResetTimer()
	{
		m_StartTime = Time.time;
		m_PrevTime = Time.time;
	}
}
