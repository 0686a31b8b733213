/*
 * Toolbar modes act on existing objects under the cursor: hiding, dragging and editing numbers.
 * UpdateScript calls Update once per frame while a mode is current, and calls Finish when another
 * mode is chosen, so each mode drops its own selection there. HideMode shares the hiddenObjects
 * array with UpdateScript and ShowHiddenMode.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HideMode : BaseNormalMode {
    private UpdateScript script;
    public HideMode() : base() {
        script = GameObject.Find("MyUpdater").GetComponent<UpdateScript>();
    }
    public override void Update() {
        if (!Input.GetMouseButtonDown(0)) return;
        bool check;
        GameObject obj = ObjectsGetter.GetOne(Input.mousePosition, GetObjectType.any, out check);
        if (!check || obj == null) return;
        // Clicking an object that is already listed removes its highlight and frees its slot.
        for (int i = 0; i < script.hiddenObjects.Length; i++) {
            if (script.hiddenObjects[i] == obj) {
                obj.GetComponent<SelectScript>().Deselect();
                script.hiddenObjects[i] = null;
                return;
            }
        }
        obj.GetComponent<SelectScript>().Select();
        // A hidden object stays highlighted. It is deactivated at once unless ShowHiddenMode,
        // parallel mode 0, is on.
        if(!script.parallel_but_modes[0].active) obj.SetActive(false);
        // The first slot freed by an earlier unhide is reused; the array grows by one only when
        // there is none.
        for (int i = 0; i < script.hiddenObjects.Length; i++) {
            if (script.hiddenObjects[i] == null) { 
                script.hiddenObjects[i] = obj;
                return;
            }
        }
        Array.Resize(ref script.hiddenObjects, script.hiddenObjects.Length + 1);
        script.hiddenObjects[script.hiddenObjects.Length - 1] = obj;
    }
    public override void Finish() { }
}
public class MoveMode : BaseNormalMode {
    private GameObject SelectedObj;
    private Data SelectedObjData;
    public MoveMode() {}
    public override void Update() {
        Vector3 pos = Input.mousePosition;
        Vector vector = new Vector(CoordsTransformator.Transform(pos));
        // Releasing the button drops the dragged object using the same position step as a drag
        // frame, then clears the grab.
        if (Input.GetMouseButton(0) == false) {
            if (SelectedObj == null) return;
            // A move function first gets the raw cursor in standardPoints[1] and then returns the
            // constrained position, so such objects need at least two standard points.
            if(SelectedObjData.moveFunc != null) {
                SelectedObjData.standardPoints[1] = vector;
                vector = SelectedObjData.moveFunc(vector); 
            }
            SelectedObj.transform.localPosition = vector.ToVector3();
            if (SelectedObjData.type == GetObjectType.point) SelectedObjData.standardPoints[0] = vector; 
            SelectedObj.GetComponent<SelectScript>().Deselect();
            SelectedObj = null;
            SelectedObjData = null;
            return;
        }
        if (SelectedObj == null) {
            bool check;
            // The first point or number under the cursor whose canMove is yes is grabbed.
            List<GameObject> objs = ObjectsGetter.GetAll(pos, (GetObjectType.point | GetObjectType.number), out check);
            foreach (GameObject obj in objs) {
                SelectedObjData = obj.GetComponent<Data>();
                if (SelectedObjData.canMove == CanMove.yes) {
                    SelectedObj = obj;
                    break;
                }
            }
            if (SelectedObj == null) return;
            SelectedObj.GetComponent<SelectScript>().Select();
        }
        if (SelectedObjData.moveFunc != null) {
            SelectedObjData.standardPoints[1] = vector;
            vector = SelectedObjData.moveFunc(vector);
        }
        SelectedObj.transform.localPosition = vector.ToVector3();
        // Only points record their position in standardPoints[0]; numbers just move the label.
        if (SelectedObjData.type == GetObjectType.point) SelectedObjData.standardPoints[0] = vector;
    }
    public override void Finish() {
        SelectedObj?.GetComponent<SelectScript>().Deselect();
        SelectedObj = null;
        SelectedObjData = null;
    }
}
public class UpdateTextMode : BaseNormalMode {
    private GameObject SelectedText = null;
    private readonly GameObject parentObj, field;
    private readonly TMP_InputField inputField;
    /// <summary>
    /// The edit panel is found once, hidden, and its Apply and Cancel buttons are wired to Apply
    /// and Finish.
    /// </summary>
    public UpdateTextMode() : base() {
        parentObj = GameObject.Find("Canvas/TextChangers");
        parentObj.transform.localPosition = new Vector3(0, 0, 0);
        field = parentObj.transform.Find("InputField").gameObject;
        Button app = parentObj.transform.Find("Apply").GetComponent<Button>();
        Button can = parentObj.transform.Find("Cancel").GetComponent<Button>();
        inputField = field.GetComponent<TMP_InputField>();

        parentObj.SetActive(false);
        SelectedText = null;
        app.onClick.AddListener(() => Apply());
        can.onClick.AddListener(() => Finish());
    }
    public override void Update() {
        Vector3 pos = Input.mousePosition;
        // A label can be chosen only while none is being edited. The panel opens with that label's
        // current text.
        if (SelectedText == null && Input.GetMouseButtonDown(0)) {
            bool check;
            List<GameObject> objs = ObjectsGetter.GetAll(pos, GetObjectType.number, out check);
            if(!check) return;
            foreach(GameObject obj in objs) {
                if (obj.GetComponent<Data>().canMove == CanMove.yes) {
                    SelectedText = obj;
                    break;
                }
            }
            if (SelectedText == null) return;

            parentObj.SetActive(true);
            inputField.text = SelectedText.GetComponent<TextMeshPro>().text;
        }
    }
    void Apply() {
        // Empty input is ignored and the panel stays open. Text that is not a number, or whose
        // magnitude is over 10000, is cleared for another try.
        if (inputField.text.Length == 0) return;
        if (SelectedText != null) {
            double x;

            if (!double.TryParse(inputField.text, out x) || Math.Abs(x) > 10000) {
                inputField.text = "";
                return;
            }

            TextMeshPro textMeshPro = SelectedText.GetComponent<TextMeshPro>();
            // A valid 2.5 is shown as 2.500 and stored as (2.5, 1), and the collider is refit to
            // the new text.
            textMeshPro.text = String.Format("{0:0.000}", x);
            SelectedText.GetComponent<Data>().standardPoints[0] = new Vector(x, 1);
            SelectedText.GetComponent<BoxCollider>().size = new Vector3(textMeshPro.preferredWidth, textMeshPro.preferredHeight, 0.2f);
        }
        Finish();
    }
    public override void Finish() {
        SelectedText = null;
        parentObj.SetActive(false);
    }
}
