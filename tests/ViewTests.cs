/*
 * Checks hiding with modes 16 and -1, points attached to curves with mode 24, camera panning and
 * zooming by keys, and the dropdown sample. Attached points are dragged past the ends of their
 * curves and their curve is then moved, to show that they clamp and follow. The camera tests read
 * the main camera and the two base lines straight from the scene after key commands with repeat
 * counts.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// Menu 16, -1 and 24, the camera and the dropdown sample; A = (30,10), B = (40,10), C = (35,20).
public class ViewTests : SceneTest
{
    /// <summary>
    /// Works like OnCircle, but for a single position, so that a point can be checked against the
    /// curve it is attached to.
    /// </summary>
    private static void OnRim(Vector p, double cx, double cy, double r, double eps = 0.01)
    {
        Near(r, Math.Sqrt((p.x - cx) * (p.x - cx) + (p.y - cy) * (p.y - cy)), eps);
    }

    [Fact]
    public void HideAndShowHidden()
    {
        Build(1, 30, 10, 40, 10);
        Build(3, 30, 10, 40, 10);
        var section = Live("LineRenderer").Single();
        // Mode 16 hides the clicked section: it stays under its container but inactive, and it is
        // listed in the updater's hidden objects.
        Build(16, 32, 10.770);
        Assert.False(section.activeSelf);
        Assert.Contains(section, Host.updater.hiddenObjects);
        // A hidden figure is not picked.
        Build(2, 32, 10.770);
        Assert.True(section != null);

        // Mode -1 toggles the showing of hidden figures, which come back active and in the
        // selected colour.
        Mode(-1);
        Assert.True(section.activeSelf);
        // Shown selected.
        Near(76 / 255.0, section.GetComponent<LineRenderer>().colorGradient.colorKeys[0].color.r);
        Mode(-1);
        Assert.False(section.activeSelf);

        Mode(-1);
        // With the hidden figures shown, clicking the section in mode 16 again unhides it, so it
        // stays shown after the toggle.
        Build(16, 32, 10.770);
        Assert.DoesNotContain(section, Host.updater.hiddenObjects);
        Mode(-1);
        Assert.True(section.activeSelf);
    }

    [Fact]
    public void AttachedPointStaysOnItsCurveAndStopsAtItsEnds()
    {
        Build(1, 30, 10, 40, 10, 35, 20);
        Build(3, 30, 10, 40, 10);
        Build(4, 30, 10, 35, 20);
        Build(5, 40, 10, 35, 20);
        Build(6, 30, 10, 40, 10);
        // Mode 24 attaches one point each to the section, ray, line and circle; (41.180,15) lies
        // on the circle about (30,15), since 11.180² + 0² = 125.
        Build(24, 32, 10.770, 40, 25.495, 30, 25.495, 41.180, 15);

        var attached = Points().Skip(3).ToArray();
        Assert.Equal(4, attached.Length);
        Assert.All(attached, p => Assert.Equal(CanMove.yes, DataOf(p).canMove));
        Near(32, 10.770, Position(attached[0]));
        Near(40, 25.495, Position(attached[1]));
        Near(30, 25.495, Position(attached[2]));
        Near(41.180, 15, Position(attached[3]));

        Mode(0);
        Drag(32, 10.770, 20, 5);
        Drag(40, 25.495, 20, 5);
        Drag(30, 25.495, 60, 30);
        Drag(41.180, 15, 60, 20);
        // The section stops at A, the ray at its start A; the line and the circle keep it on them.
        Near(30, 10, Position(attached[0]));
        Near(30, 10, Position(attached[1]));
        OnRim(Position(attached[2]), 7.5, 0, 34.004);
        // On the line the point stays on the branch to the right of C.
        Assert.True(Position(attached[2]).x > 35);
        OnRim(Position(attached[3]), 30, 15, 11.180);
        // The circle point takes the direction of the drag target (60,20) from (30,15): the sine
        // is 5/√925, since 30² + 5² = 925.
        Near(5 / Math.Sqrt(925), Math.Sin(Math.Atan2(Position(attached[3]).y - 15, Position(attached[3]).x - 30)));

        // When its curve moves, it follows.
        Drag(40, 10, 45, 10);
        // With B at (45,10) the line B–C is redrawn centred at 25 (20² + 10² = 500 = 22.361²) and
        // the circle about A at (30,21.25) with radius 18.75, and both points are still on them.
        OnRim(Position(attached[2]), 25, 0, 22.361);
        OnRim(Position(attached[3]), 30, 21.25, 18.75);
    }

    [Fact]
    public void AttachedPointStopsAtTheArcsEndOnTheCircle()
    {
        Build(1, 30, 10, 40, 10, 35, 20);
        Build(9, 30, 10, 40, 10, 35, 20);
        // (41.180,15) lies on the arc's circle, so the new point is attached to the arc.
        Build(24, 41.180, 15);
        var attached = Points()[3];

        Mode(0);
        Drag(41.180, 15, 25, 30);
        // Dragged past the arc, the point stops at the arc's end (37.906,22.906).
        Near(37.906, 22.906, Position(attached));
        Drag(30, 10, 30, 12);
        // Moving A moves the arc, and the point stays at the arc's new end.
        Near(40.751, 23.221, Position(attached));
    }

    [Fact]
    public void CameraPansAndTheBaseLinesFollow()
    {
        var camera = Camera.main.transform;
        // Each press of D pans right by 1.05 from the start x of 37.333, and A pans back.
        Run("key D 2");
        Near(37.333 + 2.1, camera.position.x);
        Run("key A 1", "key W 3");
        Near(37.333 + 1.05, camera.position.x);
        Near(21 + 3.15, camera.position.y);
        Run("key S 10");
        // Panning down stops where the bottom of the view reaches y = 0, with the camera at y =
        // 21, half the view height of 42.
        Near(21, camera.position.y);

        var down = GameObject.Find("BaseLineDownPointsSetter").GetComponent<LineRenderer>();
        var up = GameObject.Find("BaseLineUpPointsSetter").GetComponent<LineRenderer>();
        // The base lines sit just above y = 0 and span the view width of 74.667 from its left edge
        // at 1.05.
        Near(0.001, down.GetPosition(0).y, 0.0001);
        Near(20000.001, up.GetPosition(1).y);
        Near(1.05, down.GetPosition(0).x);
        Near(1.05 + 74.667, up.GetPosition(1).x);
    }

    [Fact]
    public void CameraZoomsAndTheSizesFollow()
    {
        Build(1, 30, 10, 40, 10);
        Build(3, 30, 10, 40, 10);
        Build(20, 50, 30);
        var camera = Camera.main;
        // Zooming out is capped at 21 while the camera is low.
        Run("key Up 5");
        // The view would go below y = 0.
        Near(21, camera.orthographicSize);

        Run("key Down 10");
        float size = camera.orthographicSize;
        // Each press of Down scales the size by 0.99.
        Near(21 * Math.Pow(0.99, 10), size, 0.001);
        // Point and number scales, line widths and the camera's collider all follow the size, as
        // size/21, size/25 and 510·2·size/1080.
        Near(size / 21, Points()[0].transform.localScale.x, 0.001);
        Near(size / 21, Numbers()[0].transform.localScale.x, 0.001);
        Near(size / 25, Lines()[0].GetComponent<LineRenderer>().widthMultiplier, 0.001);
        Near(510 * size * 2 / 1080, camera.GetComponent<BoxCollider>().size.x, 0.001);
        Near(size / 25, GameObject.Find("BaseLineDownPointsSetter").GetComponent<LineRenderer>().widthMultiplier, 0.001);

        // Once the camera has moved up, Up is no longer blocked and scales the size by 1.01 per
        // press.
        Run("key W 10", "key Up 5");
        Near(size * Math.Pow(1.01, 5), camera.orthographicSize, 0.01);
        // Zooming in stops at a size of about 1.
        Run("key Down 400");
        Assert.InRange(camera.orthographicSize, 1, 1.0102);
    }

    [Fact]
    public void DropdownSampleWritesTheChoiceOrAnError()
    {
        var label = GameObject.Find("DropdownSample/Label").GetComponent<TextMeshProUGUI>();
        Run("dropdowns 2 3");
        Assert.Equal("Selected values:\n2 - 3", label.text);
        // A second value of -1 counts as no selection and makes the label show the error text.
        Run("dropdowns 2 -1");
        Assert.Equal("Error: Please make a selection", label.text);
    }
}
