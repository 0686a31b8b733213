// Stand-in for the Unity engine (not the engine): renderers keep what they are given; nothing is drawn.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        internal float width;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = new Color(1, 1, 1);
    }

    public class LineRenderer : Component
    {
        private Vector3[] positions = new Vector3[0];
        public float widthMultiplier = 1;
        public Gradient colorGradient = new Gradient();

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];

        // The mesh keeps the line's points and width, which is what picking needs of it.
        public void BakeMesh(Mesh mesh, bool useTransform)
        {
            mesh.vertices = (Vector3[])positions.Clone();
            mesh.width = widthMultiplier;
        }
    }
}
