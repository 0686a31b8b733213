/*
 * Measurement modes turn picked geometry into a numeric label: an angle, a triangle's area, a
 * segment length, or a free or copied number. Each subclass tells DrawMode's constructor which
 * object types to pick. Some modes reshape the pick arrays in Update when the first pick decides
 * how many picks remain. For the measuring modes, Init appends one parameter row with a single
 * slot. Draw then writes the value into that row as (value, 1), shows it in the label and moves
 * the label. GetStandardPoints returns that row.
 */
using System;
using TMPro;
using UnityEngine;

public class AngleBetweenLinesMode : DrawMode {
    public AngleBetweenLinesMode()
        : base(new GetObjectType[] { GetObjectType.point | GetObjectType.linelike, GetObjectType.point | GetObjectType.linelike, GetObjectType.point }, GetObjectType.number, inOrder: true,
              canTwice: false, createPhantom: true, movable: false) { }

    public override void Update() {
        base.Update();
        // After the first pick, a line-like object needs only one more line-like object, so the
        // arrays shrink to two slots. A point keeps three slots, and the next pick must be a
        // point, which becomes the vertex.
        if (now == 1 && Input.GetMouseButtonDown(0) && gameObjects[0] != null) {
            if (GetObjectType.linelike.HasFlag(types[0])) {
                Array.Resize(ref gameObjects, 2);
                Array.Resize(ref types, 2);
                getObjectTypes[now] = GetObjectType.linelike;
                n = 2;
            }
            else getObjectTypes[now] = GetObjectType.point;
        }
    }
    public override void Finish() {
        // Restores the three-slot shape and the mixed second slot, so the next measurement can
        // start with a point or a line even after a two-line one shrank the arrays.
        base.Finish();
        Array.Resize(ref gameObjects, 3);
        Array.Resize(ref types, 3);
        n = 3;
        getObjectTypes[1] = GetObjectType.point | GetObjectType.section | GetObjectType.line | GetObjectType.ray;
    }
    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other) {
        LobachevskiyFunctions.Line line1, line2;
        // Two line-like objects give their own two defining points; otherwise both lines start at
        // the vertex parameters[1][0] and pass through the other two points.
        if (GetObjectType.linelike.HasFlag(types[0])) {
            line1 = new LobachevskiyFunctions.Line(parameters[0][0], parameters[0][1]);
            line2 = new LobachevskiyFunctions.Line(parameters[1][0], parameters[1][1]);
        }
        else {
            line1 = new LobachevskiyFunctions.Line(parameters[1][0], parameters[0][0]);
            line2 = new LobachevskiyFunctions.Line(parameters[1][0], parameters[2][0]);
        }
        Vector[] intersect = LobachevskiyFunctions.Intersector.Intersect(line1, line2);
        // Lines that do not meet have no angle, so drawing stops with an exception before the
        // label is placed.
        if (intersect.Length == 0) throw new NotFiniteNumberException("прямые не пересекаются");

        double angle = line1.GetAngleFromLine(line2);
        LobachevskiyFunctions.Line bisec = line1.GetBisectors(line2)[0];
        // The bisector's direction follows the sign of the angle, which decides where on it the
        // label lands below.
        if (angle < 0) bisec = -bisec;

        // The label is put on a circle of radius 5 * z around the vertex: orthographicSize 21
        // gives z = 1 and radius 5, while size 7 gives z = 3 and radius 15.
        double z = 21d / Camera.main.orthographicSize;
        Vector m = LobachevskiyFunctions.Intersector.Intersect(bisec, new LobachevskiyFunctions.Circle(intersect[0], 5 * z))[0];

        textMeshPro.text = String.Format("{0:0.000}", angle);
        parameters[parameters.Length - 1][0] = new Vector(angle, 1);
        gameObject.transform.localPosition = m.ToVector3();
    }
    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject,
        GetObjectType[] types, ref System.Object[] other, ref GameObject[] gameObjects) {
        // One extra row with one slot goes after the picked objects' rows; Draw and
        // GetStandardPoints depend on it being last.
        Array.Resize(ref parameters, parameters.Length + 1);
        Array.Resize(ref parameters[parameters.Length - 1], 1);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types) {
        return new Vector[] { parameters[parameters.Length - 1][0] };
    }
}
/// <summary>
/// Takes three points and shows π minus the sum of the triangle's angles as the area.
/// </summary>
public class AreaOfTriangleMode : DrawMode {
    public AreaOfTriangleMode()
        : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point, GetObjectType.point }, GetObjectType.number, inOrder: true,
              canTwice: false, createPhantom: true, movable: false) { }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other) {
        Vector a = parameters[0][0], b = parameters[1][0], c = parameters[2][0];
        LobachevskiyFunctions.Section AB = new LobachevskiyFunctions.Section(a, b);
        LobachevskiyFunctions.Section BC = new LobachevskiyFunctions.Section(b, c);
        LobachevskiyFunctions.Section CA = new LobachevskiyFunctions.Section(c, a);
        // Each side is paired with the line to the third vertex, giving the angles at a, b and c.
        // For example, angles 0.5, 0.6 and 0.7 give π − 1.8 ≈ 1.342, which is then wrapped into 0
        // to 2π.
        double result = Math.PI - AB.GetAbsAngleFromLine(new LobachevskiyFunctions.Line(a, c)) - BC.GetAbsAngleFromLine(new LobachevskiyFunctions.Line(b, a)) - 
            CA.GetAbsAngleFromLine(new LobachevskiyFunctions.Line(c, b));
        while (result > 2 * Math.PI) result -= 2 * Math.PI;
        while (result < 0) result += 2 * Math.PI;
        // The label goes where the medians from a and from b cross.
        Vector[] m = LobachevskiyFunctions.Intersector.Intersect(new LobachevskiyFunctions.Line(a, BC.GetMiddle()), new LobachevskiyFunctions.Line(b, CA.GetMiddle()));
        textMeshPro.text = String.Format("{0:0.000}", result);
        parameters[parameters.Length - 1][0] = new Vector(result, 1);
        // The text and stored value are written before this check, so a failed intersection keeps
        // the area but leaves the label where it was.
        if (m.Length == 0) throw new NotFiniteNumberException("медианы не пересеклись");
        gameObject.transform.localPosition = m[0].ToVector3();
    }
    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject,
        GetObjectType[] types, ref System.Object[] other, ref GameObject[] gameObjects) {
        Array.Resize(ref parameters, parameters.Length + 1);
        Array.Resize(ref parameters[parameters.Length - 1], 1);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types) {
        return new Vector[] { parameters[parameters.Length - 1][0] };
    }
}
/// <summary>
/// A click on empty space makes a new number with value 1. Picking an existing number and then a
/// place copies that number there.
/// </summary>
public class CreateNewTextMode : DrawMode {
    public CreateNewTextMode()
        : base(new GetObjectType[] { GetObjectType.number | GetObjectType.newPoint, GetObjectType.newPoint },
                GetObjectType.number, inOrder: true, canTwice: false, createPhantom: true, movable: false) { }

    public override void Update() {
        base.Update();
        // A new point as the first pick needs no second pick. The arrays are cut to that one
        // object for the commit, then widened back to two before Finish.
        if (types[0] == GetObjectType.newPoint) {
            Array.Resize(ref gameObjects, 1);
            Array.Resize(ref types, 1);
            AddToUpdateScript();
            Array.Resize(ref gameObjects, 2);
            Array.Resize(ref types, 2);
            Finish();
        }
    }
    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other) { }
    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject,
        GetObjectType[] types, ref System.Object[] other, ref GameObject[] gameObjects) {
        // The label takes the position of the last picked new point, which is then destroyed and
        // dropped, so only the label remains.
        gameObject.transform.localPosition = gameObjects[gameObjects.Length - 1].transform.localPosition;
        UnityEngine.Object.Destroy(gameObjects[gameObjects.Length - 1]);
        Array.Resize(ref gameObjects, gameObjects.Length - 1);
        // Parameters are fixed at two rows, and the last one starts at (1, 1). The label is made
        // movable so MoveMode and UpdateTextMode can pick it.
        Array.Resize(ref parameters, 2);
        Array.Resize(ref parameters[parameters.Length - 1], 1);

        gameObject.GetComponent<Data>().standardPoints = new Vector[] { new Vector(1, 1) };
        parameters[parameters.Length - 1][0] = new Vector(1, 1);
        gameObject.GetComponent<Data>().canMove = CanMove.yes;
    }
    public override void PostInit(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other, ref GameObject[] gameObjects) {
        // A copy takes the source number's stored (value, 1) pair; a fresh label keeps 1.
        if (types[0] == GetObjectType.newPoint) parameters[parameters.Length - 1][0] = new Vector(1, 1);
        else parameters[parameters.Length - 1][0] = parameters[0][0];
        gameObject.GetComponent<Data>().standardPoints = GetStandardPoints(ref parameters, types);
        textMeshPro.text = String.Format("{0:0.000}", parameters[parameters.Length - 1][0].x);
        // The collider is sized to the rendered text, so a click anywhere on the number hits it.
        gameObject.GetComponent<BoxCollider>().size = new Vector3(textMeshPro.preferredWidth, textMeshPro.preferredHeight, 0.2f);
        Array.Resize(ref gameObjects, 0);
    }
    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types) {
        return new Vector[] { parameters[parameters.Length - 1][0] };
    }
}
/// <summary>
/// Shows the length of a section, or of the segment between two points, at its midpoint.
/// </summary>
public class SectionSizeMode : DrawMode {
    public SectionSizeMode()
        : base(new GetObjectType[] { GetObjectType.section | GetObjectType.point, GetObjectType.point }, GetObjectType.number, inOrder: true,
              canTwice: false, createPhantom: true, movable: false) { }

    public override void Update() {
        base.Update();
        // Picking a section ends the picks at once, using the same shrink, commit and restore
        // steps as CreateNewTextMode.
        if ((types[0].HasFlag(GetObjectType.section)) && Input.GetMouseButtonDown(0) && gameObjects[0] != null) {
            Array.Resize(ref gameObjects, 1);
            Array.Resize(ref types, 1);
            AddToUpdateScript();
            Array.Resize(ref gameObjects, 2);
            Array.Resize(ref types, 2);
            Finish();
        }
    }
    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other) {
        LobachevskiyFunctions.Section section;
        if (types[0].HasFlag(GetObjectType.section))
            section = new LobachevskiyFunctions.Section(parameters[0][0], parameters[0][1]);
        else section = new LobachevskiyFunctions.Section(parameters[0][0], parameters[1][0]);
        double size = section.Size();
        textMeshPro.text = String.Format("{0:0.000}", size);
        parameters[parameters.Length - 1][0] = new Vector(size, 1);
        gameObject.transform.localPosition = section.GetMiddle().ToVector3();
    }
    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject,
        GetObjectType[] types, ref System.Object[] other, ref GameObject[] gameObjects) {
        Array.Resize(ref parameters, parameters.Length + 1);
        Array.Resize(ref parameters[parameters.Length - 1], 1);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types) {
        return new Vector[] { parameters[parameters.Length - 1][0] };
    }
}
