/*
 * Creates and finds point objects. Create clones the point template in the scene under the points
 * container and fills in its Data. Get reuses a point under the cursor whose movability matches,
 * and creates one at the cursor when none does. Both scene objects are looked up once, in the
 * constructor.
 */
using UnityEngine;
using EvklidFunctions;

public class PointGetter
{
    private readonly GameObject PointOriginal;
    private readonly Transform ContainerTransform;

    public PointGetter()
    {
        PointOriginal = GameObject.Find("Objects/Point");
        ContainerTransform = GameObject.Find("Containers/Point").transform;
    }

    public GameObject Create(Vector3 Coords, CanMove canMove = CanMove.yes)
    {
        GameObject g = GameObject.Instantiate(PointOriginal, ContainerTransform);

        var rend = g.GetComponent<SpriteRenderer>();

        g.transform.localPosition = Coords;

        var data = g.GetComponent<Data>();
        data.type = GetObjectType.point;
        data.standardPoints = new Vector[] { new Vector(g.transform.localPosition) };

        if(canMove == CanMove.not)
        {
            // Immovable points are tinted grey (100, 100, 100).
            rend.color = new Color(100.0f / 255, 100.0f / 255, 100.0f / 255);
        }

        data.canMove = canMove;
        
        return g;
    }

    public GameObject Get(Vector3 MouseCoords, bool addIfNotExist = true, CanMove canMove = CanMove.any)
    {
        var pointsGameObjects = ObjectsGetter.GetAll(MouseCoords, GetObjectType.point, out bool res);
        GameObject suitable = null;
        // When a hit lacks Data, Get returns null and creates no point, even if addIfNotExist is
        // true.
        if (!res)
        {
            return null;
        }
        foreach(var pointobj in pointsGameObjects)
        {
            CanMove curPointCanMove = pointobj.GetComponent<Data>().canMove;
            // Takes the first point whose canMove is among the requested flags.
            if (canMove.HasFlag(curPointCanMove))
            {
                suitable = pointobj;
                break; 
            }
        }
        if (suitable != null || !addIfNotExist)
        {
            return suitable;
        }

        // A new point needs a concrete movability, so the any filter becomes yes.
        if(canMove == CanMove.any)
        {
            canMove = CanMove.yes;
        }

        return Create(CoordsTransformator.Transform(MouseCoords), canMove);
    }

}
