/*
 * Places a point either at the middle of two selected points or from a single circle, arc or
 * section. For a single shape, Update finishes the mode on the click that picks it. Draw writes
 * the result into the extra row that Init appends and moves the object there.
 */
using UnityEngine;

public class MiddleMode : DrawMode
{

	public MiddleMode() : base(new GetObjectType[] { 
        GetObjectType.point | GetObjectType.circle | GetObjectType.arc | GetObjectType.section, 
        GetObjectType.point }, 
        GetObjectType.point, 
        true,
        false,
        true,
        false)
    {
    }

    public override void Update()
    {
        base.Update();
        // HasFlag is true when every bit of types[0] lies in the mask, so a single circle, arc or
        // section qualifies and a point does not.
        if ((GetObjectType.circle | GetObjectType.arc | GetObjectType.section).HasFlag(types[0]))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (gameObjects[0] != null)
                {
                    // Shrinking to one slot makes AddToUpdateScript record only the first input.
                    // Growing back to two leaves gameObjects[1] null and types[1] at its default
                    // value before Finish.
                    System.Array.Resize(ref gameObjects, 1);
                    System.Array.Resize(ref types, 1);
                    AddToUpdateScript();
                    System.Array.Resize(ref gameObjects, 2);
                    System.Array.Resize(ref types, 2);
                    Finish();
                }
            }
        }
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Vector p;
        if (types[0] == GetObjectType.point)
        {
            // With two points, the result is the midpoint of the section between parameters[0][0]
            // and parameters[1][0].
            LobachevskiyFunctions.Section section = new LobachevskiyFunctions.Section(parameters[0][0], parameters[1][0]);
            p = section.GetMiddle();
        }
        else if (GetObjectType.circlelike.HasFlag(types[0]))
        {
            // For kinds covered by circlelike, the object's first stored vector is taken as the
            // result.
            p = parameters[0][0];
        }
        else
        {
            // Otherwise the result is the midpoint of the section through the object's first two
            // vectors.
            LobachevskiyFunctions.Section section = new LobachevskiyFunctions.Section(parameters[0][0], parameters[0][1]);
            p = section.GetMiddle();
        }
        parameters[parameters.Length - 1][0] = p;
        gameObject.transform.localPosition = p.ToVector3();
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        System.Array.Resize(ref parameters, parameters.Length + 1);
        System.Array.Resize(ref parameters[parameters.Length - 1], 1);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[parameters.Length - 1][0] };
    }
}
