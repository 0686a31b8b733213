/*
 * Builds a point that is bound to a chosen circle, arc, line, section or ray and moves only along
 * it. Init stores a pair of standard points on the object's Data component, the second taken from
 * the mouse position. Draw picks an attach function for the selected shape's type, stores it as
 * Data.moveFunc, and places the point where that function sends the saved raw position. The last
 * parameter row holds the attached position at index 0 and the raw position at index 1, and
 * GetStandardPoints returns them in that order.
 */
using TMPro;
using UnityEngine;

public class AttachPointMode : DrawMode
{
	public AttachPointMode() : base(new GetObjectType[] { GetObjectType.circle | GetObjectType.arc | GetObjectType.section | GetObjectType.line | GetObjectType.ray }, 
        GetObjectType.point, 
        true,
        false,
        false,
        true)
    {
    }

    /// <summary>
    /// Only types[0] and parameters[0] describe the host shape; an arc is built from three defining
    /// vectors, every other kind from two. If types[0] matches none of the five kinds, moveFunc
    /// keeps whatever value Data already had.
    /// </summary>
    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Data data = gameObject.GetComponent<Data>();
        if (types[0] == GetObjectType.circle)
        {
            LobachevskiyFunctions.Circle circle = new LobachevskiyFunctions.Circle(parameters[0][0], parameters[0][1]);
            data.moveFunc = MoveFuncGetter.Attach(circle.circle);
        }
        if (types[0] == GetObjectType.arc)
        {
            LobachevskiyFunctions.Arc arc = new LobachevskiyFunctions.Arc(parameters[0][0], parameters[0][1], parameters[0][2]);
            data.moveFunc = MoveFuncGetter.Attach(arc.arc);
        }
        if (types[0] == GetObjectType.line)
        {
            LobachevskiyFunctions.Line line = new LobachevskiyFunctions.Line(parameters[0][0], parameters[0][1]);
            // A vertical line is attached through its straight form, line; any other line through
            // its arc form. Sections and rays below follow the same split.
            if (line.IsVertical())
            {
                data.moveFunc = MoveFuncGetter.Attach(line.line);
            }
            else
            {
                data.moveFunc = MoveFuncGetter.Attach(line.arc);
            }
        }
        if (types[0] == GetObjectType.section)
        {
            LobachevskiyFunctions.Section section = new LobachevskiyFunctions.Section(parameters[0][0], parameters[0][1]);
            if (section.IsVertical())
            {
                data.moveFunc = MoveFuncGetter.Attach(section.section);
            }
            else
            {
                data.moveFunc = MoveFuncGetter.Attach(section.sectionArc);
            }
        }
        if (types[0] == GetObjectType.ray)
        {
            LobachevskiyFunctions.Ray ray = new LobachevskiyFunctions.Ray(parameters[0][0], parameters[0][1]);
            if (ray.IsVertical())
            {
                data.moveFunc = MoveFuncGetter.Attach(ray.ray);
            }
            else
            {
                data.moveFunc = MoveFuncGetter.Attach(ray.rayArc);
            }
        }
        // The raw position comes from Data.standardPoints[1], so Init must have run before this
        // line.
        parameters[parameters.Length - 1][1] = data.standardPoints[1];

        parameters[parameters.Length - 1][0] = data.moveFunc.Invoke(parameters[parameters.Length - 1][1]);
        gameObject.transform.localPosition = parameters[parameters.Length - 1][0].ToVector3();
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        // Index 0 holds the attached position and index 1 the raw one.
        System.Array.Resize(ref parameters[parameters.Length - 1], 2);
        // Index 0 is a placeholder at (0, -100); index 1 is the mouse position passed through
        // CoordsTransformator.
        gameObject.GetComponent<Data>().standardPoints = new Vector[] { new Vector(0, -100), new Vector(CoordsTransformator.Transform(Input.mousePosition)) };
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[parameters.Length - 1][0], parameters[parameters.Length - 1][1] };
    }
}
