/*
 * Copies the inspector-set player and AI transforms into static fields, so they can be read
 * without a reference.
 */
using UnityEngine;

public class ShowdownInit : MonoBehaviour {

	public Transform PlayerPos;
	public Transform AiPos;
	public static Transform M_playerpos;
	public static Transform m_AiPos;

	void Start () {
	
		M_playerpos = PlayerPos;		
		m_AiPos = AiPos;
	}
	
	void Update () {
	
	}
}
