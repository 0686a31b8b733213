/*
 * Base for non-drawing modes: it owns a PointGetter and gives empty Update and Finish hooks.
 */
using UnityEngine;

public class BaseNormalMode
{
    protected PointGetter pointGetter;

    public BaseNormalMode()
    {
        pointGetter = new PointGetter();
    }

    public virtual void Finish()
    {

    }

    public virtual void Update()
    {

    }
}
