using UnityEngine;

/// <summary>
/// Chase-mode projectile that removes its own script on any trigger contact.
/// </summary>
public class NicoFruitScr_DC : FruitBase
{
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	public override void OnTriggerEnter(Collider col)
	{
		if(col != null)
		{
			Debug.Log(col.name);
			// This destroys only the script component, not the projectile object.
			DestroyObject(this);
		}
	}
}
