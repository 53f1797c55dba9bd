using UnityEngine;

/// <summary>
/// Chase-mode projectile that is removed on any trigger contact.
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
			DestroyObject(gameObject);
		}
	}
}
