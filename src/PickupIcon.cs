using UnityEngine;

/// <summary>
/// Base of the pickup icons on the track. Touched by an enabled racer, it hands its pickup to the
/// racer's OnPickUpTouched; once taken it applies its PICKUP_BEHAVIOUR: gone for good, or hidden
/// until the pickup manager brings it back (after respawnInterval or at a new lap).
/// </summary>
public class PickupIcon : MonoBehaviour {
	public PICKUPS pickupType = PICKUPS.CRYSTAL;
	public PICKUP_BEHAVIOUR behaviour = PICKUP_BEHAVIOUR.SPAWN_ONCE;
	public float respawnInterval = 10.0f;
	public bool used = false;
	public float usedTime = 0.0f;
	public bool disableDestroy = false;
	public AudioClip sound;
	public float soundVolume = 1.0f;
	public float amount = 20.0f;
	public Transform[] spawnPoint = new Transform[0];
	public float spawnPointYOffSet = 0.0f;
	public float MoveSpeed = 10.0f;
	public bool ShortCut_ToLeft = true;
	public bool usePointList = false;
	public Vector3[] pointList = new Vector3[0];
	private bool shownByPath = true;
	private int spawnLap = 1;

	public virtual void Start() {
		if(SetupGame.setupGame != null)
			spawnLap = SetupGame.setupGame.LAP_NUMBER;
	}

	/// <summary>An icon that lives for one lap goes when the next lap starts.</summary>
	public virtual void Update() {
		if(behaviour == PICKUP_BEHAVIOUR.SPAWN_FOR_ONE_LAP && SetupGame.setupGame != null && SetupGame.setupGame.LAP_NUMBER != spawnLap)
			Destroy(gameObject);
	}

	/// <summary>Makes a taken icon available again, shown if its part of the path is shown.</summary>
	public virtual void Reset() {
		used = false;
		gameObject.SetActive(shownByPath);
	}

	/// <summary>Shows or hides the icon as the path shows its nodes; a taken icon stays hidden.</summary>
	public virtual bool MakeEnable(bool isEnable, Transform mainTarget) {
		shownByPath = isEnable;
		gameObject.SetActive(isEnable && !used);
		return true;
	}

	public virtual void OnTriggerEnter(Collider col) {
		if(used)
			return;
		DinoController dino = col.GetComponent<DinoController>();
		if(dino == null || !dino.enabled)
			return;
		if(!dino.OnPickUpTouched(pickupType, this))
			return;
		if(sound)
			AudioSource.PlayClipAtPoint(sound, transform.position, soundVolume);
		CheckDestroy();
	}

	/// <summary>Marks the icon taken (once), then applies its behaviour: destroyed if spawned once, else hidden.</summary>
	public void CheckDestroy() {
		if(!used) {
			used = true;
			usedTime = Time.time;
			if(SetupGame.setupGame != null)
				SetupGame.setupGame.pickUpMng.JustPickedUp(this);
		}
		if(disableDestroy)
			return;
		if(behaviour == PICKUP_BEHAVIOUR.SPAWN_ONCE)
			Destroy(gameObject);
		else
			gameObject.SetActive(false);
	}
}
