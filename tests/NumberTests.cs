/*
 * Checks the modes that make numbers from figures, make and edit plain numbers, and build figures
 * from a number. Number makes a number at (50,30), and Edit then picks that same number in mode 21
 * and types and applies a value through the text changer. Later modes pick the number by clicking
 * (50,30). Value reads a number back both ways, as shown text and as the x of its first standard
 * point.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// Menu 17, 18, 19, 20, 21, 22, 23 with A = (30,10), B = (40,10), C = (35,20); numbers are made at (50,30).
public class NumberTests : SceneTest
{
    private static void Number(string value)
    {
        // A new number starts with the value 1, so Edit is needed to set it.
        Build(20, 50, 30);
        Edit(value);
    }

    private static void Edit(string value)
    {
        Build(21, 50, 30);
        Run("type " + value, "apply");
    }

    // A number shows its value with three decimals and keeps it as the x of its standard point.
    private static void Value(double value, GameObject number)
    {
        // The invariant culture keeps the decimal separator a dot whatever the machine's locale.
        Assert.Equal(value.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), Text(number));
        Near(value, DataOf(number).standardPoints[0].x, 0.001);
    }

    [Fact]
    public void LengthOfTwoPointsAndOfASection()
    {
        Build(1, 30, 10, 40, 10, 35, 5, 35, 20);
        // Mode 17 on two pairs gives the lengths A–B and D–C, where D is (35,5); the lone click at
        // (32,10.770) lies on the section A–B, since 3² + 10.770² ≈ 125 = 11.180², and gives that
        // length again.
        Build(17, 30, 10, 40, 10, 35, 5, 35, 20);
        Build(3, 30, 10, 40, 10);
        Build(17, 32, 10.770);

        var numbers = Numbers();
        Value(0.962, numbers[0]);
        // The first number is placed at (35,11.180), the top of the semicircle through A and B.
        Near(35, 11.180, Position(numbers[0]));
        Value(1.386, numbers[1]);
        Value(0.962, numbers[2]);
    }

    [Fact]
    public void AngleByThreePointsAndByTwoLines()
    {
        Build(1, 30, 10, 40, 10, 35, 20);
        Build(18, 30, 10, 40, 10, 35, 20);
        Build(5, 30, 10, 40, 10, 40, 10, 35, 20);
        // (32,10.770) lies on the line A–B and (37.5,16.010) on the line B–C, since 30² + 16.010²
        // ≈ 34.004²; the angle between the two lines comes out negative.
        Build(18, 32, 10.770, 37.5, 16.010);

        var numbers = Numbers();
        Value(0.809, numbers[0]);
        Value(-2.333, numbers[1]);
    }

    [Fact]
    public void TriangleArea()
    {
        Build(1, 30, 10, 40, 10, 35, 20);
        Build(19, 30, 10, 40, 10, 35, 20);

        Value(0.267, Assert.Single(Numbers()));
    }

    [Fact]
    public void NewNumberAndACopyOfOne()
    {
        Number("0.5");
        // Mode 20 on an existing number and then on an empty place copies that number there.
        Build(20, 50, 30, 60, 35);

        var numbers = Numbers();
        Assert.Equal(2, numbers.Count);
        Near(60, 35, Position(numbers[1]));
        Assert.Equal(CanMove.yes, DataOf(numbers[1]).canMove);
        // The copy keeps the value, not only the text.
        Value(0.5, numbers[1]);

        Build(20, 70, 30);
        Value(1, Numbers()[2]);
    }

    [Fact]
    public void EditingANumber()
    {
        Number("0.5");
        var number = Assert.Single(Numbers());
        Value(0.5, number);

        Build(21, 50, 30);
        // Opening the editor fills its input field with the current value in the same
        // three-decimal form.
        var input = GameObject.Find("Canvas/TextChangers/InputField").GetComponent<TMP_InputField>();
        Assert.Equal("0.500", input.text);
        // Applying empty text leaves the value at 0.5.
        Run("type", "apply");
        Value(0.5, number);
        // A non-number applied changes nothing, and the program goes on.
        Run("type abc", "apply");
        Value(0.5, number);
        // 20000 is not taken: the input is cleared and the value stays.
        Run("type 20000", "apply");
        Assert.Equal("", input.text);
        Value(0.5, number);
        // Cancel closes the whole text changer panel.
        Run("cancel");
        Assert.Null(GameObject.Find("Canvas/TextChangers"));
    }

    [Fact]
    public void PointAtAnAngle()
    {
        Build(1, 35, 20, 35, 10);
        Number("1");
        // Mode 22 picks the points (35,20) and (35,10) and then the number 1, and places a new
        // third point.
        Build(22, 35, 20, 35, 10, 50, 30);

        Near(42.47, 11.84, Position(Points()[2]));
    }

    [Fact]
    public void CircleByRadius()
    {
        Build(1, 35, 20);
        Number("0.5");
        Build(23, 35, 20, 50, 30);

        // The drawn circle matches 20·cosh 0.5 ≈ 22.553 for its centre height and 20·sinh 0.5 ≈
        // 10.422 for its radius.
        OnCircle(Assert.Single(Lines()), 35, 22.553, 10.422);

        Edit("1");
        // After the edit the same circle is redrawn with 20·cosh 1 ≈ 30.862 and 20·sinh 1 ≈
        // 23.504.
        OnCircle(Assert.Single(Lines()), 35, 30.862, 23.504);
    }
}
