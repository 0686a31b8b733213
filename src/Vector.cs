/// <summary>
/// A serializable 2D vector of doubles with arithmetic, conversions to and from Unity's Vector3,
/// exact equality and lexicographic ordering. Mixed operators with Vector3 convert through the
/// Vector3 constructor, which drops z.
/// </summary>
[System.Serializable]
public struct Vector
{
    public double x, y;

    public Vector(float x, float y) : this((double)x, (double)y)
    {
        
    }

    public static Vector operator +(Vector a, UnityEngine.Vector3 b)
    {
        return a + new Vector(b);
    }

    public static Vector operator -(Vector a, UnityEngine.Vector3 b)
    {
        // -b negates the Vector3, and the Vector + Vector3 operator converts it, so only its x and
        // y count.
        return a + -b;
    }

    public static Vector operator -(UnityEngine.Vector3 a, Vector b)
    {
        return new Vector(a) - b;
    }

    public static Vector operator +(UnityEngine.Vector3 a, Vector b)
    {
        return b + a;
    }

    public Vector(UnityEngine.Vector3 a)
    {
        // z is discarded; x and y widen from float to double.
        this.x = a.x;
        this.y = a.y;
    }

    public Vector(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector operator +(Vector a, Vector other)
    {
        return new Vector(a.x + other.x, a.y + other.y);
    }

    public static Vector operator -(Vector a, Vector b)
    {
        return new Vector(a.x - b.x, a.y - b.y);
    }

    public static Vector operator *(Vector a, double x)
    {
        return new Vector(a.x * x, a.y * x);
    }

    public static Vector operator *(double x, Vector a)
    {
        return a * x;
    }

    public static Vector operator /(Vector a, double x)
    {
        // Division multiplies by 1 / x, so x = 0 gives infinite or NaN components rather than an
        // exception.
        return a * (1 / x);
    }

    public readonly UnityEngine.Vector3 ToVector3()
    {
        // Components are narrowed to float, and z is 0.
        return new UnityEngine.Vector3((float)x, (float)y);
    }

    public override readonly bool Equals(object other)
    {
        if (!(other is Vector vector)) return false;
        // Comparison is exact: 0.1 + 0.2 and 0.3 are unequal here.
        return x == vector.x && y == vector.y;
    }

    public override readonly int GetHashCode()
    {
        // Hashing the float form keeps equal vectors hashing equally; vectors that differ only
        // below float precision share a hash.
        return ToVector3().GetHashCode();
    }

    public static bool operator ==(Vector a, Vector b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(Vector a, Vector b)
    {
        return !(a == b);
    }

    public static bool operator <(Vector a, Vector b)
    {
        // Ordering is by x, then by y: (1, 5) < (2, 0) and (1, 0) < (1, 5).
        if (a.x != b.x) return a.x < b.x;
        return a.y < b.y;
    }

    public static bool operator >(Vector a, Vector b)
    {
        return b < a;
    }

    public static bool operator <=(Vector a, Vector b)
    {
        return a == b || a < b;
    }

    public static bool operator >=(Vector a, Vector b)
    {
        return b <= a;
    }

    public override readonly string ToString()
    {
        return $"{x:0.000000}, {y:0.000000}";
    }

    public double Size(bool doSqrt = false)
    {
        // Returns the squared length unless doSqrt is set: (3, 4) gives 25, or 5 with doSqrt.
        if (!doSqrt) return x * x + y * y;
        else return System.Math.Sqrt(x * x + y * y);
    }
}
