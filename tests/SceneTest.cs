// Drives the real scripts through the example's scene and commands, in world coordinates at the start view.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    // At the start view one world unit is 1080 / 42 pixels.
    protected const double Pixels = 1080.0 / 42;

    protected SceneTest()
    {
        Host.Build();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Execute(command, TextWriter.Null);
    }

    protected static string Px(double x, double y) => string.Format(CultureInfo.InvariantCulture, "{0} {1}", x * Pixels, y * Pixels);

    protected static void Mode(int n) => Run("mode " + n);

    protected static void Click(double x, double y) => Run("click " + Px(x, y));

    // Presses menu button N, then clicks the world points x1, y1, x2, y2, ...
    protected static void Build(int mode, params double[] xy)
    {
        Mode(mode);
        for (int i = 0; i < xy.Length; i += 2) Click(xy[i], xy[i + 1]);
    }

    protected static void Drag(double x1, double y1, double x2, double y2) => Run("drag " + Px(x1, y1) + " " + Px(x2, y2));

    // The live figures under Containers/<container>, in the order they were made.
    protected static List<GameObject> Live(string container)
    {
        var parent = GameObject.Find("Containers/" + container).transform;
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).ToList();
    }

    // The shown ones: a mode's phantom point, which follows the mouse, is never shown.
    protected static List<GameObject> Lines() => Live("LineRenderer").Where(g => g.activeSelf).ToList();

    protected static List<GameObject> Points() => Live("Point").Where(g => g.activeSelf).ToList();

    protected static List<GameObject> Numbers() => Live("Text").Where(g => g.activeSelf).ToList();

    protected static Data DataOf(GameObject g) => g.GetComponent<Data>();

    protected static Vector Position(GameObject g) => new Vector(g.transform.localPosition);

    protected static string Text(GameObject g) => g.GetComponent<TMPro.TextMeshPro>().text;

    protected static void Near(double expected, double actual, double eps = 0.01)
    {
        Assert.True(Math.Abs(expected - actual) < eps, $"expected {expected}, got {actual}");
    }

    protected static void Near(double x, double y, Vector actual, double eps = 0.01)
    {
        Assert.True(Math.Abs(x - actual.x) < eps && Math.Abs(y - actual.y) < eps, $"expected ({x}, {y}), got {actual}");
    }

    protected static Vector3[] LinePoints(GameObject g)
    {
        var line = g.GetComponent<LineRenderer>();
        return Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray();
    }

    // Every point of the drawn line lies on the Euclidean circle.
    protected static void OnCircle(GameObject g, double cx, double cy, double r, double eps = 0.01)
    {
        var points = LinePoints(g);
        Assert.NotEmpty(points);
        foreach (var p in points) Near(r, Math.Sqrt((p.x - cx) * (p.x - cx) + (p.y - cy) * (p.y - cy)), eps);
    }
}
