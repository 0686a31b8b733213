/*
 * Finds the scene objects under the mouse by casting a ray from the main camera through the
 * cursor. The hits are filtered by the figure type stored in the Data component of each object.
 * GetOne narrows the result to a single object and prefers points.
 */
using System.Collections.Generic;
using UnityEngine;
using EvklidFunctions;

public static class ObjectsGetter
{
    public static List<GameObject> GetAll(Vector3 MouseCoords, GetObjectType type, out bool res)
    {
        UnityEngine.Ray ray = Camera.main.ScreenPointToRay(MouseCoords);
        var d = Physics.RaycastAll(ray);
        List<GameObject> result = new List<GameObject>();
        res = true;
        foreach (var hit in d)
        {
            GameObject g = hit.collider.gameObject;
            Data data = g.GetComponent<Data>();
            // A hit without Data stops the whole query: res becomes false and an empty list is
            // returned, even if matches were already found.
            if(data == null)
            {
                res = false;
                return new List<GameObject>();
            }
            if (type.HasFlag(data.type))
            {
                result.Add(g);
            }
        }
        return result;
    }

    public static GameObject GetOne(Vector3 MouseCoords, GetObjectType type, out bool res)
    {
        GameObject res2 = null;
        foreach (var o in GetAll(MouseCoords, type, out res))
        {
            if (res2 == null) 
            {
                res2 = o;
            }
            // A point is returned at once; otherwise the first match in RaycastAll order is
            // returned, or null when nothing matched.
            if (o.GetComponent<Data>().type == GetObjectType.point)
            {
                return o;
            }
        }
        return res2;
    }
}
