/*
 * Toggle modes run beside the current toolbar mode. ChangeActive flips active and returns the new
 * state, which picks the button sprite.
 */
using UnityEngine;

public class BaseParallelMode {
    public bool active;
    public BaseParallelMode() {
        active = false;
    }
    virtual public bool ChangeActive() {
        active = !active;
        return active;
    }
}
public class ShowHiddenMode : BaseParallelMode {
    private UpdateScript script;
    public ShowHiddenMode() : base() {
        script = GameObject.Find("MyUpdater").GetComponent<UpdateScript>();
    }
    override public bool ChangeActive() {
        active = !active;
        // Turning on shows every hidden object and turning off hides them again, skipping slots
        // that HideMode has emptied.
        if (active) {
            foreach(GameObject obj in script.hiddenObjects) {
                if(obj != null) obj.SetActive(true);
            }
        }
        else {
            foreach (GameObject obj in script.hiddenObjects) {
                if (obj != null) obj.SetActive(false);
            }
        }
        return active;
    } 
}
