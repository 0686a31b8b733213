/*
 * On a left click, destroys the first hit object with Data, one per click; nothing is destroyed if
 * any hit lacks Data.
 */
using UnityEngine;

public class DeleteMode : BaseNormalMode
{
    public DeleteMode()
    {

    }

    public override void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            bool res;
            foreach (var obj in ObjectsGetter.GetAll(Input.mousePosition, GetObjectType.any, out res))
            {
                Object.Destroy(obj);
                return;
            }
        }
    }
}
