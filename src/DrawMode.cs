/*
 * Collects the objects a drawing tool needs, one click per slot, and hands the filled slots to the
 * update script as a new figure. Slot i accepts the flags in getObjectTypes[i]. A click picks an
 * existing object, creates a new point or takes a point under the cursor, then stores the object,
 * its type and its standard points in the parallel gameObjects, types and parameters arrays. When
 * all slots are filled, AddToUpdateScript registers a figure built from the subclass's Draw, Init,
 * PostInit and GetStandardPoints, and Finish clears the slots. While one slot is still empty, a
 * hidden phantom point follows the mouse and is registered once as a preview input.
 */
using UnityEngine;
using TMPro;
using System;


public class DrawMode : BaseNormalMode
{
    protected int n;
    /// <summary>
    /// When false, a click is rejected if its standard points match an earlier slot of compatible
    /// type.
    /// </summary>
    private readonly bool canTwice;
    private readonly GetObjectType name;
    private readonly Transform lineRendererContainerTransform;
    private readonly Transform textContainerTransform;
    protected UpdateScript script;
    public override void Update()
    {
        // In ordered mode only the current slot's flags are accepted. Otherwise the flags of all
        // empty slots are OR-ed together, so one click may fill any of them.
        GetObjectType type = GetObjectType.none;
        if (inOrder)
        {
            type = getObjectTypes[now];
        }
        else
        {
            for (int i = 0; i < n; i++)
            {
                if (types[i] == GetObjectType.none)
                {
                    type = getObjectTypes[i] | type;
                }
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            GameObject gameObject = ObjectsGetter.GetOne(Input.mousePosition, type, out bool success);
            if (!success)
            {
                return;
            }
            // newPoint is tried before point, so a slot that accepts both gets a fresh point at
            // the click instead of a looked-up one.
            if (gameObject == null && type.HasFlag(GetObjectType.newPoint))
            {
                gameObject = pointGetter.Create(CoordsTransformator.Transform(Input.mousePosition));
                gameObject.GetComponent<Data>().type=GetObjectType.newPoint;
            }
            if(gameObject==null && type.HasFlag(GetObjectType.point))
            {
                gameObject = pointGetter.Get(Input.mousePosition);
            }
            if (gameObject == null)
            {
                return;
            }
            Data data = gameObject.GetComponent<Data>();
            if (!inOrder)
            {
                // Picks the lowest-index empty slot whose flags contain the object's type. The
                // object may fit no remaining slot, for example a line when only a point slot is
                // left.
                now = -1;
                for (int i = 0; i < n; i++)
                {
                    if (types[i]==GetObjectType.none && getObjectTypes[i].HasFlag(data.type))
                    {
                        now = i;
                        break;
                    }
                }
                if (now == -1)
                {
                    Debug.Log("Не найден обьект в DrawMode.Update при inOrder=false");
                    return;
                }
            }
            gameObjects[now] = gameObject;
            Vector[] pointsData = data.standardPoints;
            types[now] = data.type;
            SelectScript selectScript = gameObject.GetComponent<SelectScript>();
            if (selectScript != null)
            {
                selectScript.Select();
            }
            // Only earlier slots are compared. A match needs types[i] to be a subset of the new
            // type and every stored point to be within IsSmall of the new one; the slot is then
            // emptied and the click ignored.
            if (!canTwice)
            {
                for (int i = 0; i < now; i++)
                {
                    if ((types[now] & types[i]) == types[i])
                    {
                        bool flag = true;
                        if (parameters[i] != null && parameters[i].Length == pointsData.Length)
                        {
                            for (int j = 0; j < pointsData.Length; j++)
                            {
                                if (!DrawerEvklid.IsSmall(parameters[i][j] - pointsData[j]))
                                {
                                    flag = false;
                                    break;
                                }
                            }
                            if (flag)
                            {
                                types[now] = GetObjectType.none;
                                gameObjects[now] = null;
                                return;
                            }
                        }
                    }
                }
            }
            // In ordered mode now advances to the next slot. Otherwise total counts filled slots,
            // because there now only names the slot just filled.
            parameters[now] = pointsData;
            if (inOrder)
            {
                now++;
                if (now == n)
                {
                    AddToUpdateScript();
                    Finish();
                }
            }
            else
            {
                total++;
                if (total == n)
                {
                    AddToUpdateScript();
                    Finish();
                }
            }
        }
        else if (total == n - 1 || (inOrder && now == n - 1))
        {
            if (createPhantom)
            {
                // No phantom is made when the last slot expects only a new point.
                if (getObjectTypes[getObjectTypes.Length - 1] != GetObjectType.newPoint)
                {
                    if (phantomPoint == null)
                    {
                        // Created far below the view and inactive. The field flag marks that it
                        // has not yet been registered.
                        phantomPoint = pointGetter.Create(new Vector3(0, -100, 0), CanMove.yes);
                        phantomPoint.SetActive(false);
                        flag = true;
                    }
                    Vector newPoint = new Vector(CoordsTransformator.Transform(Input.mousePosition));
                    if (!inOrder)
                    {
                        now = -1;
                        for (int i = 0; i < n; i++)
                        {
                            if (types[i] == GetObjectType.none && getObjectTypes[i].HasFlag(GetObjectType.point))
                            {
                                now = i;
                                break;
                            }
                        }
                        if (now == -1)
                        {
                            Debug.Log("Не найден phantomPoint в DrawMode.Update при inOrder=false");
                            return;
                        }
                    }
                    // Same duplicate test as for clicks, applied to earlier single-point slots. On
                    // a match the phantom stays where it was for this frame.
                    if (!canTwice)
                    {
                        for (int i = 0; i < now; i++)
                        {
                            if ((GetObjectType.point & types[i]) == types[i])
                            {
                                // This local flag shadows the field; the test after the loops
                                // reads the field again.
                                bool flag = true;
                                if (parameters[i] != null && parameters[i].Length == 1)
                                {
                                    for (int j = 0; j < 1; j++)
                                    {
                                        if (!DrawerEvklid.IsSmall(parameters[i][j] - newPoint))
                                        {
                                            flag = false;
                                            break;
                                        }
                                    }
                                    if (flag)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    // Position and standard point are rewritten every frame, so the phantom's Data
                    // always holds the cursor position.
                    phantomPoint.transform.localPosition = newPoint.ToVector3();
                    phantomPoint.GetComponent<Data>().standardPoints[0] = newPoint;
                    // Runs once per phantom. The slot holds the phantom only for the
                    // AddToUpdateScript call and is emptied right after, so a real click can still
                    // fill it.
                    if (flag)
                    {
                        parameters[now] = new Vector[] { newPoint };
                        types[now] = GetObjectType.point;
                        gameObjects[now] = phantomPoint;
                        AddToUpdateScript();
                        flag = false;
                        parameters[now] = null;
                        gameObjects[now] = null;
                        types[now] = GetObjectType.none;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Chooses what the figure draws into from name: a text copy for numbers, a point for points
    /// (movable if the constructor asked), and a line renderer copy otherwise. All branches pass
    /// the same callbacks and the current types and gameObjects arrays.
    /// </summary>
    protected void AddToUpdateScript()
    {
        UpdateScriptSupport updateScriptSupport;
        if (name == GetObjectType.number)
        {
            updateScriptSupport = new UpdateScriptSupport(
                GetNewText(),
                Draw,
                types,
                GetStandardPoints,
                name,
                gameObjects, Init, PostInit);
        }
        else if (name == GetObjectType.point)
        {
            if (!movable)
            {
                updateScriptSupport = new UpdateScriptSupport(
                pointGetter.Create(new Vector3(0, -100, 0), CanMove.not),
                Draw,
                types,
                GetStandardPoints,
                name,
                gameObjects, Init, PostInit);
            }
            else
            {
                updateScriptSupport = new UpdateScriptSupport(
                pointGetter.Create(new Vector3(0, -100, 0), CanMove.yes),
                Draw,
                types,
                GetStandardPoints,
                name,
                gameObjects, Init, PostInit);
            }
        }
        else
        {
            updateScriptSupport = new UpdateScriptSupport(
                GetNewLineRenderer(),
                Draw,
                types,
                GetStandardPoints,
                name,
                gameObjects, Init, PostInit);
        }
        script.Add(updateScriptSupport);
    }
    private readonly GameObject lineRendererOriginal;

    private readonly GameObject textOriginal;
    protected GameObject GetNewText()
    {
        return UnityEngine.Object.Instantiate(textOriginal, new Vector3(0, 0, 0), new Quaternion().normalized, textContainerTransform);
    }
    /// <summary>
    /// Deselects only objects in filled slots, then empties every slot and resets both counters.
    /// The phantom is destroyed, so the next preview creates a fresh one.
    /// </summary>
    public override void Finish()
    {
        for (int i = 0; i < n; i++)
        {
            if (parameters[i] != null)
            {
                gameObjects[i].gameObject.GetComponent<SelectScript>()?.Deselect();
            }
            parameters[i] = null;
            gameObjects[i] = null;
            types[i]=GetObjectType.none;
        }
        now = 0;
        total = 0;
        if (phantomPoint != null)
        {
            UnityEngine.Object.Destroy(phantomPoint);
            phantomPoint = null;
        }
        flag = false;
    }
    protected GameObject GetNewLineRenderer()
    {
        return UnityEngine.Object.Instantiate(lineRendererOriginal, new Vector3(0, 0, 0), new Quaternion().normalized, lineRendererContainerTransform);
    }

    protected int now;
    /// <summary>
    /// Standard points of the object chosen for each slot; null marks an empty slot.
    /// </summary>
    protected Vector[][] parameters;
    protected GameObject[] gameObjects;
    /// <summary>
    /// Actual type of each slot's object, GetObjectType.none while empty; compared with
    /// getObjectTypes to find free slots.
    /// </summary>
    protected GetObjectType[] types;
    protected GetObjectType[] getObjectTypes;
    private readonly bool inOrder;
    /// <summary>
    /// Count of filled slots, used only when inOrder is false.
    /// </summary>
    private int total;
    private GameObject phantomPoint;
    /// <summary>
    /// True between creating the phantom point and registering its preview figure.
    /// </summary>
    private bool flag;
    private readonly bool createPhantom;
    /// <summary>
    /// The base versions only log an error, so subclasses must override Draw and GetStandardPoints.
    /// Init and PostInit are empty optional hooks.
    /// </summary>
    public virtual void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Debug.LogError("Draw method must be overrided!");
    }
    public virtual void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects) { }

    public virtual void PostInit(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects) { }

    protected virtual Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        Debug.LogError("GetStandardPoints method must be overrided!");
        return null;
    }
    private readonly bool movable;

    /// <summary>
    /// getObjectTypes sets the slot count and their order. inOrder false lets clicks fill slots in
    /// any order, and movable only matters when name is point. GameObject.Find returns null for a
    /// missing path, so GetComponent on that result throws.
    /// </summary>
    public DrawMode(GetObjectType[] getObjectTypes, GetObjectType name, bool inOrder = true, bool canTwice = false, bool createPhantom = true,bool movable=false)
    {
        n = getObjectTypes.Length;
        this.name = name;
        this.canTwice = canTwice;
        this.getObjectTypes = getObjectTypes;

        now = 0;
        parameters = new Vector[n][];
        for (int i = 0; i < n; i++)
        {
            parameters[i] = null;
        }
        this.createPhantom = createPhantom;
        this.inOrder = inOrder;
        this.movable = movable;

        lineRendererContainerTransform = GameObject.Find("Containers/LineRenderer").GetComponent<Transform>();
        lineRendererOriginal = GameObject.Find("Objects/LineRenderer");

        textContainerTransform = GameObject.Find("Containers/Text").GetComponent<Transform>();
        textOriginal = GameObject.Find("Objects/Text");
        script = GameObject.Find("MyUpdater").GetComponent<UpdateScript>();
        types = new GetObjectType[n];
        gameObjects = new GameObject[n];
        total = 0;
    }
}
