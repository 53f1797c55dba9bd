using UnityEngine;

/// <summary>
/// Holds the animation curves that ControlBase's translate and scale animations read.
/// </summary>
public class CurvesManagerScr : MonoBehaviour
{
	public CurveInfo transX = new CurveInfo();
	public CurveInfo transY = new CurveInfo();
	public CurveInfo scaleX = new CurveInfo();

	void Start()
	{
		transX.RetrieveCurveInfo();
		transY.RetrieveCurveInfo();
		scaleX.RetrieveCurveInfo();
	}
}
