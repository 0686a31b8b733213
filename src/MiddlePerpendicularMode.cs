/*
 * Draws a line as the perpendicular bisector of a selected section, or of the section between two
 * selected points. When a section is picked, Update finishes the mode on that click and registers
 * it with that one input only. Init fixes the row sizes that Draw relies on. Draw stores the
 * bisector's two defining points in row 2, which GetStandardPoints returns.
 */
using UnityEngine;

public class MiddlePerpendicularMode : DrawMode
{
	public MiddlePerpendicularMode() : base(new GetObjectType[] { 
        GetObjectType.point | GetObjectType.section, 
        GetObjectType.point}, 
        GetObjectType.line, 
        true, 
        false,
        true,
        false)
    {

    }

    public override void Update()
    {
        base.Update();
        // HasFlag holds only when types[0] has no bits outside section.
        if (GetObjectType.section.HasFlag(types[0]))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (gameObjects[0] != null)
                {
                    // Same one-input registration as MiddleMode: the arrays are cut to one slot
                    // for AddToUpdateScript, then grown back to two slots, the second null, before
                    // Finish.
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
        LobachevskiyFunctions.Line line;
        if (types[0] == GetObjectType.section)
        {
            LobachevskiyFunctions.Section section = new LobachevskiyFunctions.Section(parameters[0][0], parameters[0][1]);
            line = section.GetMiddlePerpendicular();
        }
        else
        {
            LobachevskiyFunctions.Section section = new LobachevskiyFunctions.Section(parameters[0][0], parameters[1][0]);
            line = section.GetMiddlePerpendicular();
        }
        DrawerLobachevskiy.DrawLine(line, lineRenderer);
        // line.a and line.b are kept in row 2 so the output line can be rebuilt from its standard
        // points.
        parameters[2][0] = line.a;
        parameters[2][1] = line.b;
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        // Row 0 holds two vectors (the section ends or a point), row 1 holds one vector (the
        // second point), and row 2 holds the two output points.
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[0], 2);
        System.Array.Resize(ref parameters[1], 1);
        System.Array.Resize(ref parameters[2], 2);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[2][0], parameters[2][1] };
    }
}
