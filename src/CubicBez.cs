using UnityEngine;
[System.Serializable]
public class CubicBez
{
    //Inputs	
    public Vector3 st;
    public Vector3 en;
    public Vector3 ctrl1;
    public Vector3 ctrl2;
    //Constructor
    public CubicBez(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2)
    {
        this.st = st; this.en = en; this.ctrl1 = ctrl1;
        this.ctrl2 = ctrl2;
    }
    /// <summary>
    /// Bernstein form of the cubic: t=0 gives st, t=1 gives en, and the two control points pull the
    /// curve without lying on it. t is expected in [0,1].
    /// </summary>
    public Vector3 Interp(float t){   
        float t2 = (1-t);
        return t2*t2*t2*st + 3*t2*t2*t*ctrl1 + 3*t2*t*t*ctrl2 + t*t*t*en;  
    }

    /// <summary>
    /// Derivative of Interp. At t=0 it reduces to 3*(ctrl1-st), so the curve leaves st heading
    /// toward ctrl1.
    /// </summary>
    public  Vector3 Velocity(float t){
    //first derivative of position
    return (-3*st+ 9*ctrl1 - 9*ctrl2 + 3*en)*t*t + (6*st - 12*ctrl1 + 6*ctrl2)*t +
    -3*st + 3*ctrl1;
}
    ////Some functions to help visualize the spline
    public  void GizmoDraw(float t){
    Gizmos.color = Color.red;
    Gizmos.DrawLine(st,ctrl1);
    Gizmos.DrawLine(ctrl2,en);
    Gizmos.color = Color.white;
    Vector3 prev = st;
    // Starts at st and steps t by 0.05, so twenty lines join st to en.
    for(int i = 1; i <= 20; i++){
    //Draw the spline with 20 segments
    float pm = (float)i/20f;
    Vector3 curr = Interp(pm);
    Gizmos.DrawLine(curr,prev);
    prev = curr;
    }
    Gizmos.color = Color.blue;
    Vector3 pos = Interp(t);
    // Blue line shows the tangent at t, drawn at full derivative length rather than normalized.
    Gizmos.DrawLine(pos,pos+Velocity(t));
    }
}
[System.Serializable]
//Catmull-Rom spline made of segments passing through the control points
public class CRSpline
{
    //The points required for the path
    public Vector3[] pts;
    //Initialize path with control points
    public CRSpline(params Vector3[] pts)
    {
        //copy control points so they can't be modified elsewhere externally
        this.pts = new Vector3[pts.Length];
        System.Array.Copy(pts,this.pts,pts.Length);
    }

    /// <summary>
    /// Needs at least 4 points: the first and last only shape the ends and are never passed
    /// through. With 6 points there are 3 sections, and t=0.5 maps to section 1 with u=0.5.
    /// </summary>
    public Vector3 Interp(float t){
    //move point to appropriate segment, by multiplying by the number of segments
    //and using the whole number as an index into the control points
    int numSections = pts.Length - 3;
    // The Min keeps t=1 on the last section with u=1 instead of indexing past the array.
    int currPt = Mathf.Min(Mathf.FloorToInt(t*numSections),numSections-1);
    //Set t to the remainder - this is the parameter we'll use to interpolate within a path segment
    float u = t*numSections - currPt; 
    //control points for the current segment
    Vector3 a = pts[currPt];
    Vector3 b = pts[currPt+1];
    Vector3 c = pts[currPt+2];
    Vector3 d = pts[currPt+3];
    return .5f*(
    (-a + 3f*b - 3f*c + d)*(u*u*u)
    +(2f*a - 5f*b + 4f*c - d)*(u*u) 
    +(-a + c)*u 
    +2f*b); 
}
/// <summary>
/// Derivative of Interp with respect to u within one section, not scaled by numSections, so it is
/// not the rate per unit t.
/// </summary>
public Vector3 Velocity(float t){
    int numSections = pts.Length - 3;
    int currPt = Mathf.Min(Mathf.FloorToInt(t*numSections),numSections-1);
    //Set t to the remainder - this is the parameter we'll use to interpolate within a path segment
    float u = t*numSections - currPt; 
    //control points for the current segment
    Vector3 a = pts[currPt];
    Vector3 b = pts[currPt+1];
    Vector3 c = pts[currPt+2];
    Vector3 d = pts[currPt+3];
    return 1.5f*(-a + 3f*b - 3f*c + d)*(u*u)
    +(2f*a - 5f*b + 4f*c - d)*u
    +.5f*c - .5f*a;
}
//Some functions to help visualize the spline
public void GizmoDraw(float t) {
Gizmos.color = Color.white;
// Starts at Interp(0), which is pts[1], because a Catmull-Rom curve does not pass through pts[0].
Vector3 prev = Interp(0);
for(int i = 1; i <= 20; i++){ //Draw the spline with 20 segments
float pm = (float)i/20f;
Vector3 curr = Interp(pm);
Gizmos.DrawLine(curr,prev);
prev = curr;
}
Gizmos.color = Color.blue;
Vector3 pos = Interp(t);
Gizmos.DrawLine(pos,pos+Velocity(t));
}
}
