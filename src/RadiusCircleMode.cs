/*
 * Draws a circle from a center point and a radius number read from the x of the second input. Draw
 * stores the center and a second point straight above it in a third slot. These two points are
 * also the standard points of the figure.
 */
using System;
using TMPro;
using UnityEngine;
using EvklidFunctions;

public class RadiusCircleMode : DrawMode
{
    public RadiusCircleMode()
        : base(new GetObjectType[] { GetObjectType.point, GetObjectType.number },
           GetObjectType.circle, true, false, true, false)
    {
    }


    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        parameters[2][0] = parameters[0][0];
        // A negative radius is treated as positive.
        double r = Math.Abs(parameters[1][0].x);
        parameters[2][1] = parameters[0][0];
        // The y of the second point is center.y · e^r, computed as e^(r + ln y); for example, y =
        // 2 and r = 1 give about 5.44. An exponent beyond ±10 throws before anything is drawn.
        double c = r + Math.Log(parameters[0][0].y);
        if(Math.Abs(c) > 10)
        {
            throw new NotFiniteNumberException("Радиус слишком дофига");
        }
        parameters[2][1].y = Math.Pow(Math.E, c);
        DrawerLobachevskiy.DrawCircle(parameters[2][0], parameters[2][1], lineRenderer);
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[2], 2);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[2][0], parameters[2][1] };
    }
}
