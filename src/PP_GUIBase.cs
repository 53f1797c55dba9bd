/*
 * Empty virtual GUI lifecycle hooks; HasBackground returns true by default.
 */
using UnityEngine;

public class PP_GUIBase
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
	}

	public virtual bool HasBackground()
	{
		return true;
	}
}
