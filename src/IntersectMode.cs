/*
 * Places a point at an intersection of two selected curves, each a circle, arc, line, section or
 * ray, and adds a second dependent point for the other intersection. NewIntersect rebuilds both
 * shapes from their defining vectors and calls the matching Intersector overload. Draw takes the
 * first result and DrawOtherPoint the second, and each writes its result into parameters[2][0] and
 * moves its object there. Init gives the parameters three rows and registers the second point with
 * the update script, so both points are recomputed from the same inputs. A missing intersection
 * throws instead of leaving an old position in place.
 */
using System;
using UnityEngine;
using LobachevskiyFunctions;
using TMPro;

/// <summary>
/// Both inputs accept the same mask of five curve kinds, and the mode produces a point.
/// </summary>
public class IntersectMode : DrawMode
{
	public IntersectMode() : base(new GetObjectType[] { 
        GetObjectType.circle | GetObjectType.arc | GetObjectType.section | GetObjectType.line | GetObjectType.ray, 
        GetObjectType.circle | GetObjectType.arc | GetObjectType.section | GetObjectType.line | GetObjectType.ray }, 
        GetObjectType.point, 
        true,
        false,
        true,
        false)
    {
    }

    /// <summary>
    /// parameters[0] and parameters[1] describe the two curves; parameters[2][0] receives the
    /// output.
    /// </summary>
    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Vector[] intersect = NewIntersect(parameters, types);
        // An empty result is reported by throwing, so the caller gets a NotFiniteNumberException
        // and no position is written.
        if (intersect.Length == 0) throw new System.NotFiniteNumberException("no intersection");
        // Index 0 is the first point Intersector returns; index 1 is placed by DrawOtherPoint.
        parameters[2][0] = intersect[0];
        gameObject.transform.localPosition = intersect[0].ToVector3();
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        // Resize keeps rows 0 and 1 and adds a null row 2, which the next line turns into a
        // one-element array.
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[2], 1);
        // The second point is created at (0, -100, 0) with CanMove.not, so it cannot be dragged.
        // Its support object reuses this mode's types, GetStandardPoints and input gameObjects,
        // with DrawOtherPoint as its draw step and InitOtherPoint as its init step.
        UpdateScriptSupport support = new UpdateScriptSupport(pointGetter.Create(new Vector3(0, -100, 0), CanMove.not), DrawOtherPoint, types, GetStandardPoints, GetObjectType.point, gameObjects, InitOtherPoint, PostInit);
        // Adding the support to script lets the second point be recomputed with the main one.
        script.Add(support);
    }

    /// <summary>
    /// Gives the second point's parameters the same three-row shape that Init gives the main point,
    /// because DrawOtherPoint and GetStandardPoints both read parameters[2][0].
    /// </summary>
    void InitOtherPoint(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[2], 1);
    }

    /// <summary>
    /// Works like Draw but uses the second intersection.
    /// </summary>
    public void DrawOtherPoint(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Vector[] intersect = NewIntersect(parameters, types);
        // Fewer than two results throws here. When Intersector returns exactly one point, the main
        // point is still placed but this one is not.
        if (intersect.Length < 2) throw new System.NotFiniteNumberException("no intersection");
        parameters[2][0] = intersect[1];
        gameObject.transform.localPosition = intersect[1].ToVector3();
    }

    /// <summary>
    /// Shapes are built from parameters[0] for types[0] and from parameters[1] for types[1].
    /// Comparisons use ==, so each types entry must hold exactly one kind; a combined mask falls
    /// through to the exception. Argument order follows selection order: an arc then a line calls
    /// Intersect(arc, line), while a line then an arc calls Intersect(line, arc).
    /// </summary>
    private Vector[] NewIntersect(Vector[][] parameters, GetObjectType[] types)
    {
        // With a circle first, the second shape is matched against all five kinds.
        if (types[0] == GetObjectType.circle)
        {
            LobachevskiyFunctions.Circle circle = new LobachevskiyFunctions.Circle(parameters[0][0], parameters[0][1]);
            if (types[1] == GetObjectType.circle)
            {
                var circle2 = new LobachevskiyFunctions.Circle(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(circle, circle2);
            }
            if (types[1] == GetObjectType.arc)
            {
                // An arc needs three vectors, so parameters[1] must hold at least three entries
                // here.
                var arc = new LobachevskiyFunctions.Arc(parameters[1][0], parameters[1][1], parameters[1][2]);
                return Intersector.Intersect(circle, arc);
            }
            if (types[1] == GetObjectType.line)
            {
                var line = new LobachevskiyFunctions.Line(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(circle, line);
            }
            if (types[1] == GetObjectType.section)
            {
                var section = new LobachevskiyFunctions.Section(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(circle, section);
            }
            if (types[1] == GetObjectType.ray)
            {
                var ray = new LobachevskiyFunctions.Ray(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(circle, ray);
            }
        }
        // With an arc first, the arc is built from three vectors; the same five-way match on
        // types[1] follows.
        if (types[0] == GetObjectType.arc)
        {
            Arc arc = new Arc(parameters[0][0], parameters[0][1], parameters[0][2]);
            if (types[1] == GetObjectType.circle)
            {
                var circle2 = new LobachevskiyFunctions.Circle(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(arc, circle2);
            }
            if (types[1] == GetObjectType.arc)
            {
                var arc2 = new Arc(parameters[1][0], parameters[1][1], parameters[1][2]);
                return Intersector.Intersect(arc, arc2);
            }
            if (types[1] == GetObjectType.line)
            {
                var line = new LobachevskiyFunctions.Line(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(arc, line);
            }
            if (types[1] == GetObjectType.section)
            {
                var section = new LobachevskiyFunctions.Section(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(arc, section);
            }
            if (types[1] == GetObjectType.ray)
            {
                var ray = new LobachevskiyFunctions.Ray(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(arc, ray);
            }
        }
        // With a line first, the line is built from the first two vectors of parameters[0].
        if (types[0] == GetObjectType.line)
        {
            LobachevskiyFunctions.Line line = new LobachevskiyFunctions.Line(parameters[0][0], parameters[0][1]);
            if (types[1] == GetObjectType.circle)
            {
                var circle2 = new LobachevskiyFunctions.Circle(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(line, circle2);
            }
            if (types[1] == GetObjectType.arc)
            {
                var arc = new LobachevskiyFunctions.Arc(parameters[1][0], parameters[1][1], parameters[1][2]);
                return Intersector.Intersect(line, arc);
            }
            if (types[1] == GetObjectType.line)
            {
                var line2 = new LobachevskiyFunctions.Line(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(line, line2);
            }
            if (types[1] == GetObjectType.section)
            {
                var section = new LobachevskiyFunctions.Section(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(line, section);
            }
            if (types[1] == GetObjectType.ray)
            {
                var ray = new LobachevskiyFunctions.Ray(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(line, ray);
            }
        }
        // With a section first, the section is built from its two endpoints in parameters[0].
        if (types[0] == GetObjectType.section)
        {
            LobachevskiyFunctions.Section section = new LobachevskiyFunctions.Section(parameters[0][0], parameters[0][1]);
            if (types[1] == GetObjectType.circle)
            {
                var circle = new LobachevskiyFunctions.Circle(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(section, circle);
            }
            if (types[1] == GetObjectType.arc)
            {
                var arc = new LobachevskiyFunctions.Arc(parameters[1][0], parameters[1][1], parameters[1][2]);
                return Intersector.Intersect(section, arc);
            }
            if (types[1] == GetObjectType.line)
            {
                var line = new LobachevskiyFunctions.Line(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(section, line);
            }
            if (types[1] == GetObjectType.section)
            {
                var section2 = new LobachevskiyFunctions.Section(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(section, section2);
            }
            if (types[1] == GetObjectType.ray)
            {
                var ray = new LobachevskiyFunctions.Ray(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(section, ray);
            }
        }
        // With a ray first, the ray is built from the two vectors in parameters[0].
        if (types[0] == GetObjectType.ray)
        {
            LobachevskiyFunctions.Ray ray = new LobachevskiyFunctions.Ray(parameters[0][0], parameters[0][1]);
            if (types[1] == GetObjectType.circle)
            {
                var circle2 = new LobachevskiyFunctions.Circle(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(ray, circle2);
            }
            if (types[1] == GetObjectType.arc)
            {
                var arc = new LobachevskiyFunctions.Arc(parameters[1][0], parameters[1][1], parameters[1][2]);
                return Intersector.Intersect(ray, arc);
            }
            if (types[1] == GetObjectType.line)
            {
                var line = new LobachevskiyFunctions.Line(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(ray, line);
            }
            if (types[1] == GetObjectType.section)
            {
                var section = new LobachevskiyFunctions.Section(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(ray, section);
            }
            if (types[1] == GetObjectType.ray)
            {
                var ray2 = new LobachevskiyFunctions.Ray(parameters[1][0], parameters[1][1]);
                return Intersector.Intersect(ray, ray2);
            }
        }
        // Reached only when a type pair is not covered above; the message names both types and the
        // first two parameter rows.
        throw new System.ArgumentException($"В IntersectMode что-то не так: {types[0]}, {types[1]}\n{parameters[0]}\n{parameters[1]}");
    }

    /// <summary>
    /// The single standard point is the intersection stored by Draw or DrawOtherPoint.
    /// </summary>
    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[2][0]};
    }
}
