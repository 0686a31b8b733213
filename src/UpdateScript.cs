/*
 * Scene driver that owns the current toolbar mode, the toggle modes, the hidden-object list and a
 * list of per-frame items. Each frame the current mode updates, then every item runs Work and is
 * kept only if it returns true. Buttons call ChangeMode with a non-negative index for a mode or a
 * negative one for a toggle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpdateScript : MonoBehaviour
{
    [SerializeField]
    public GameObject[] hiddenObjects;
    private int num_buttons;
    [SerializeField]
    public List<Image> buttons;
    [SerializeField]
    public List<Sprite> but_sprite, but_sprite_act;
    private List<BaseNormalMode> but_modes;
    [SerializeField]
    public List<Image> parallel_buttons;
    [SerializeField]
    public List<Sprite> parallel_but_sprite, parallel_but_sprite_act;
    public List<BaseParallelMode> parallel_but_modes;

    public BaseNormalMode mode;
    private List<UpdateScriptSupport> items;

    private void Awake() {
        // The order of this list must match the buttons and sprite lists, because ChangeMode uses
        // one index for all of them.
        but_modes = new List<BaseNormalMode>()  { 
            new MoveMode(),                  new StandardPointMode(),            new DeleteMode(),                   new StandardSectionMode(),      new StandardRayMode(),
            new StandardLineMode(),          new StandardCircleMode(),           new CircleFrom3PointsMode(),        new MiddleMode(),               new StandardArcMode(),
            new PerpendicularMode(),         new MiddlePerpendicularMode(),      new IntersectMode(),                new LimitLinesMode(),           new LineSymmetryMode(), 
            new BisectorMode(),              new HideMode(),                     new SectionSizeMode(),              new AngleBetweenLinesMode(),    new AreaOfTriangleMode(), 
            new CreateNewTextMode(),         new UpdateTextMode(),               new PointFromAngleMode(),           new RadiusCircleMode() ,        new AttachPointMode()
        };
        parallel_but_modes = new List<BaseParallelMode>() { new ShowHiddenMode() };

        // Starts in its own MoveMode instance, not the one held in the list.
        mode = new MoveMode();
        items = new List<UpdateScriptSupport>();
        num_buttons = buttons.Count;
        // Any serialized hidden list is replaced by an empty one at startup.
        hiddenObjects = new GameObject[0];
    }

    private void Update()
    {
        mode.Update();
        List<UpdateScriptSupport> newItems = new List<UpdateScriptSupport>();
        foreach (UpdateScriptSupport item in items)
        {
            if (item.Work()) newItems.Add(item);
        }
        items = newItems;
    }

    public void ChangeMode(int ind_but)
    {
        if(ind_but < 0) {
            // Negative indices map to toggles: -1 is toggle 0 and -2 is toggle 1.
            ind_but = -ind_but - 1;
            if(parallel_but_modes[ind_but].ChangeActive()) {
                parallel_buttons[ind_but].sprite = parallel_but_sprite_act[ind_but];
            }
            else {
                parallel_buttons[ind_but].sprite = parallel_but_sprite[ind_but];
            }
            return;
        }
        // An index at or past the button count matches no button, so every sprite turns inactive
        // and the mode stays the same.
        for (int i = 0; i < num_buttons; i++)
        {
            if (i == ind_but)
            {
                buttons[i].sprite = but_sprite_act[i];
                // The old mode's Finish runs before the switch, so it can drop its selection or
                // close its panel.
                mode.Finish();
                mode = but_modes[i];
            }
            else buttons[i].sprite = but_sprite[i];
        }
        
    }

    public void Add(UpdateScriptSupport item)
    {
        items.Add(item);
    }
}
