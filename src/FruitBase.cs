using UnityEngine;

/// <summary>
/// Base of the fruit the Nico helper throws: it homes on its target and, within hitDistance,
/// hits it (the racer's HitByStone) and is gone; without a target it flies straight on.
/// </summary>
public class FruitBase : MonoBehaviour {
	public float movingSpeed = 60.0f;
	public float hitDistance = 5.0f;
	public float lifeTime = 3.0f;
	protected Transform target;
	protected bool startMoving = false;

	public virtual void Start() {
	}

	public virtual void Update() {
		if(!startMoving)
			return;
		if(target == null) {
			transform.position += transform.forward * movingSpeed * Time.deltaTime;
			return;
		}
		Vector3 toTarget = target.position - transform.position;
		if(toTarget.magnitude < hitDistance) {
			Controller racer = target.GetComponent<Controller>();
			if(racer != null) {
				racer.HitByStone(transform);
			} else {
				AIFlyingDinoController flyer = target.GetComponent<AIFlyingDinoController>();
				if(flyer != null)
					flyer.HitByStone(transform);
			}
			Destroy(gameObject);
			startMoving = false;
			return;
		}
		transform.position += toTarget.normalized * movingSpeed * Time.deltaTime;
	}

	public virtual void OnTriggerEnter(Collider col) {
	}

	/// <summary>Starts the throw 3 units above the thrower.</summary>
	public virtual void HitTarget(Transform thrower, Transform trans) {
		target = trans;
		transform.position = thrower.position + Vector3.up * 3.0f;
		transform.rotation = thrower.rotation;
		startMoving = true;
		Destroy(gameObject, lifeTime);
	}
}
