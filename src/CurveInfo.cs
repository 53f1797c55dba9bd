/*
 * Scans an AnimationCurve's keys for their value range and final key time; call RetrieveCurveInfo
 * again after editing the curve.
 */
using UnityEngine;

[System.Serializable]
public class CurveInfo
{	
	public float max = 0;
	public float min = 0;
	public float diff = 0;
	public float duration = 0;
	public AnimationCurve curve = new AnimationCurve();
	
	public float curveSpeed = 60.0f;
	public float speed = 10.0f;
	
	public void  RetrieveCurveInfo()
	{
		// Sentinels; with no keys min stays above max and all three reset to zero. Keys valued 2
		// and -3 give diff 5.
		min = 1000;
		max = -1000;
		diff = 0;
		
		for (int i = 0; i < curve.length; i++)
		{
	      if (curve[i].value > max) 
			{
				max = curve[i].value;
			}
	      if (curve[i].value < min) 
			{
				min = curve[i].value;
			}
		}
		
		if (min > max)// curve doesn't exits
		{
			min = 0;
			max = 0;
			diff = 0;
		}
		else{
			diff = Mathf.Abs(max - min);
		}
		
		if (curve.length > 0)
		{
			// With no keys duration keeps its previous value.
			duration = curve[curve.length - 1].time;
		}
	}
}
