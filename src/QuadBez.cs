/*
 * Quadratic Bezier curve from st to en, bent toward ctrl. Velocity gives its derivative, and
 * GizmoDraw draws the control lines, the curve and the tangent.
 */
using UnityEngine;
using System;

[Serializable]
public class QuadBez
{
    public Vector3 st;
    public Vector3 en;
    public Vector3 ctrl;

    public QuadBez(Vector3 st, Vector3 en, Vector3 ctrl)
    {
        this.st = st;
        this.en = en;
        this.ctrl = ctrl;
    }

    public Vector3 Interp(float t)
    {
        // t = 0 gives st, t = 1 gives en, and t = 0.5 gives 0.25 st + 0.5 ctrl + 0.25 en.
        float rt = 1.0f - t;
        return rt * rt * st + 2.0f * rt * t * ctrl + t * t * en;
    }

    public Vector3 Velocity(float t)
    {
        // Expanded form of 2(1-t)(ctrl-st) + 2t(en-ctrl).
        return (2.0f * st - 4.0f * ctrl + 2.0f * en) * t + 2.0f * ctrl - 2.0f * st;
    }

    public void GizmoDraw(float t)
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(st, ctrl);
        Gizmos.DrawLine(ctrl, en);
        Gizmos.color = Color.white;
        Vector3 prev = st;

        // Twenty straight segments approximate the curve; the blue line then shows the velocity at
        // t.
        for (int i = 1; i <= 20; i++)
        {
            float dt = i / 20.0f;
            Vector3 current = Interp(dt);
            Gizmos.DrawLine(current, prev);
            prev = current;
        }
        Gizmos.color = Color.blue;
        Vector3 cp = Interp(t);
        Gizmos.DrawLine(cp, cp + Velocity(t));
    }
}
