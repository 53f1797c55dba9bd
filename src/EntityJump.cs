/*
 * Plays this object's jump clip when a collider enters its trigger and, if that collider has a
 * DinoRoreController, starts the dino's jump. With IsanimatedMove set, the controller's jump curve
 * runs from CurrTarget to nexTarget and this component then disables itself; otherwise the dino
 * jumps without the curve.
 */
using UnityEngine;

public class EntityJump : MonoBehaviour {

	public GameObject nexTarget,CurrTarget;

	public bool IsanimatedMove;
	public float Cpy,Cpz;
	public AnimationClip jumpAnim;

	// Use this for initialization
	void Start () 
	{
		// ClampForever holds the clip on its last frame after it ends.
		animation[jumpAnim.name].wrapMode = WrapMode.ClampForever;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	void OnTriggerEnter(Collider Entity)
	{
		animation.Play(jumpAnim.name);

		if(IsanimatedMove)
		{
			if(Entity.GetComponent<DinoRoreController>())
			{
				Entity.GetComponent<DinoRoreController>().ReleaseJump();
				Entity.GetComponent<DinoRoreController>().JumpCurve.st =CurrTarget.transform.position;
				Entity.GetComponent<DinoRoreController>().JumpCurve.en =nexTarget.transform.position;
				// The control point is CurrTarget raised by Cpy and moved along z by Cpz; at
				// (0,0,0) with Cpy 5 and Cpz 2 it is (0,5,2).
				Entity.GetComponent<DinoRoreController>().JumpCurve.ctrl=new Vector3(CurrTarget.transform.position.x,CurrTarget.transform.position.y+Cpy,CurrTarget.transform.position.z +Cpz); ;
				Entity.GetComponent<DinoRoreController>().IsanimatedMove = true;
				Entity.GetComponent<DinoRoreController>().ChangeState(DinoRoreController.DinoMoveState.JumpIn);
				enabled = false;

			}
		}
		else if(Entity.GetComponent<DinoRoreController>())
			{
			Entity.GetComponent<DinoRoreController>().IsanimatedMove = false;
			Entity.GetComponent<DinoRoreController>().ReleaseJump();
			Entity.GetComponent<DinoRoreController>().ChangeState(DinoRoreController.DinoMoveState.JumpIn);

			}
	}
}
