/*
 * Keeps one drawn figure in step with the figures it is built from. The constructor copies the
 * source list and gives each source one parameter row, then runs init, a first Work and postInit
 * in that order. Each Work call checks that the sources still exist and pulls their standard
 * points into parameters. Only when those points changed, or the line is empty, does it call draw,
 * rebuild this figure's own standard points and refresh its colliders. On failure the standard
 * points become NaN and the figure is hidden.
 */
using System;
using UnityEngine;
using TMPro;

public class UpdateScriptSupport
{
    GameObject gameObject;
    LineRenderer lineRenderer;
    /// <summary>
    /// One row per source object, holding that source's standard points; a row is resized whenever
    /// the source's point count changes.
    /// </summary>
    Vector[][] parameters;
    DrawFuncDelegat draw;
    MeshCollider meshCollider;
    Mesh mesh;
    GetObjectType[] types;
    GameObject[] gameObjects;
    GetStandardPointsDelegat standardPointsGetter;
    Data data;
    /// <summary>
    /// Set by Check and read by SetUpParameters, so Check must run first.
    /// </summary>
    int n;
    object[] other;
    TextMeshPro textMeshPro;
    BoxCollider boxCollider;
    public UpdateScriptSupport(GameObject gameObject, DrawFuncDelegat draw, GetObjectType[] types, GetStandardPointsDelegat standardPointsGetter, GetObjectType name, GameObject[] gameObjects, InitFuncDelegat init, InitFuncDelegat postInit)
    {
        this.gameObject = gameObject;
        this.lineRenderer = gameObject.GetComponent<LineRenderer>();
        this.textMeshPro = gameObject.GetComponent<TextMeshPro>();
        boxCollider = gameObject.GetComponent<BoxCollider>();
        // The caller's arrays are copied rather than kept, so later changes to them do not reach
        // this figure.
        Array.Resize<GetObjectType>(ref this.types, types.Length);
        Array.Copy(types, this.types, types.Length);
        Array.Resize<GameObject>(ref this.gameObjects, gameObjects.Length);
        Array.Copy(gameObjects, this.gameObjects, gameObjects.Length);
        this.draw = draw;
        this.mesh = new Mesh();
        this.parameters = new Vector[this.gameObjects.Length][];
        for (int i = 0; i < this.parameters.Length; i++)
        {
            this.parameters[i] = new Vector[1];
        }
        this.meshCollider = gameObject.GetComponent<MeshCollider>();
        this.standardPointsGetter = standardPointsGetter;
        this.data = gameObject.GetComponent<Data>();
        this.data.type = name;
        this.other = new object[0];
        // init may replace parameters, other and gameObjects by reference before the first draw;
        // postInit sees the state after that draw.
        init(ref this.parameters, lineRenderer, this.textMeshPro, this.gameObject, this.types, ref this.other, ref this.gameObjects);
        Work();
        postInit(ref this.parameters, lineRenderer, this.textMeshPro, this.gameObject, this.types, ref this.other, ref this.gameObjects);
    }
    /// <summary> 
    /// true if everything is fine
    /// </summary>
    bool Check()
    {
        if (gameObject == null)
        {
            return false;
        }
        n = gameObjects.Length;
        for (int i = 0; i < n; i++)
        {
            if (gameObjects[i] == null)
            {
                // A deleted source also destroys this figure, and the false result stops any
                // drawing from missing inputs.
                GameObject.Destroy(gameObject);
                return false;
            }
        }
        return true;
    }
    private bool SetUpParameters()
    {
        Vector[][] newParameter = new Vector[parameters.Length][];
        for (int i = 0; i < parameters.Length; i++)
        {
            Array.Resize<Vector>(ref newParameter[i], parameters[i].Length);
            for (int j = 0; j < parameters[i].Length; j++)
            {
                newParameter[i][j] = parameters[i][j];
            }
        }
        // Only the first n rows come from sources; any further rows keep their stored values.
        for (int i = 0; i < n; i++)
        {
            Vector[] sPoints = gameObjects[i].GetComponent<Data>().standardPoints;
            Array.Resize<Vector>(ref newParameter[i], sPoints.Length);
            for (int j = 0; j < sPoints.Length; j++)
            {
                newParameter[i][j] = sPoints[j];
            }
        }
        // f stays true only when every source row matches in both length and values; for example,
        // a source going from 2 to 3 points sets it false.
        bool f = true;
        for (int i = 0; i < n; i++)
        {
            if (parameters[i].Length != newParameter[i].Length)
            {
                f = false;
            }
            if (!f)
            {
                break;
            }
            for (int j = 0; j < parameters[i].Length; j++)
            {
                if (parameters[i][j] != newParameter[i][j])
                {
                    f = false;
                    break;
                }
            }
        }
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < newParameter[i].Length; j++)
            {
                // This check runs before the commit below, so rejected points never overwrite the
                // stored parameters.
                if (!DrawerEvklid.IsNormal(newParameter[i][j], true))
                {
                    throw new NotFiniteNumberException(String.Format("newParameter[{0}][{1}]={2}", i, j, newParameter[i][j]));
                }
            }
        }
        // An empty line renderer forces a redraw even when the inputs are unchanged, which is how
        // a figure cleared by an earlier failure comes back.
        if (!f || (lineRenderer != null && lineRenderer.positionCount == 0))
        {
            for (int i = 0; i < n; i++)
            {
                Array.Resize<Vector>(ref this.parameters[i], newParameter[i].Length);
                for (int j = 0; j < this.parameters[i].Length; j++)
                {
                    this.parameters[i][j] = newParameter[i][j];
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// return true if no exceptions
    /// </summary>
    public bool Work()
    {
        // Returns false only when Check fails; after a caught exception the figure is hidden and
        // true is still returned.
        try
        {
            if (!Check())
            {
                UnityEngine.Object.Destroy(mesh);
                return false;
            }
            if (SetUpParameters())
            {
                draw(ref this.parameters, lineRenderer, textMeshPro, gameObject, types, ref other);
                // These points are assigned before they are validated; if one fails the check
                // below, the handler overwrites all of them with NaN.
                data.standardPoints = standardPointsGetter(ref parameters, types);
                if (lineRenderer != null)
                {
                    // The mesh is baked from the line so that the collider matches the drawn
                    // shape.
                    lineRenderer.BakeMesh(mesh, false);
                    meshCollider.sharedMesh = mesh;
                }
                if (textMeshPro != null)
                {
                    boxCollider.size = new Vector3(textMeshPro.preferredWidth, textMeshPro.preferredHeight, 0.2f);
                }
                foreach (Vector v in data.standardPoints)
                {
                    if (!DrawerEvklid.IsNormal(v, true))
                    {
                        throw new NotFiniteNumberException(String.Format("standartpoints is not normal {0}", v));
                    }
                }
            }
            return true;
        }
        catch (NotFiniteNumberException)
        {
            // Once every standard point is blanked, figures built on this one read NaN on their
            // next Work.
            for (int i = 0; i < data.standardPoints.Length; i++)
            {
                data.standardPoints[i] = new Vector(Double.NaN, Double.NaN);
            }
            if (lineRenderer != null)
            {
                lineRenderer.positionCount=0;
            }
            else
            {
                // A text figure has no line to clear, so it is moved to a local y of -100 instead.
                gameObject.transform.localPosition = new Vector3(0, -100, 0);
            }
            return true;
        }
        catch (Exception e)
        {
            // Any other exception is logged and then handled the same way.
            Debug.Log(e);
            for (int i = 0; i < data.standardPoints.Length; i++)
            {
                data.standardPoints[i] = new Vector(Double.NaN, Double.NaN);
            }
            if (lineRenderer != null)
            {
                lineRenderer.positionCount = 0;
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(0, -100, 0);
            }
            return true;
        }
    }
}
