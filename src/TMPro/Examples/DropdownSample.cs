/*
 * On a button click, writes both dropdowns' selected indices into a label, or an error message if
 * no selection is made.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TMPro.Examples
{
    public class DropdownSample : MonoBehaviour
    {

        [SerializeField] TextMeshProUGUI text = null;
        [SerializeField] TMP_Dropdown dropdownWithoutPlaceholder = null;
        [SerializeField] TMP_Dropdown dropdownWithPlaceholder = null;
        public void OnButtonClick()
        {
            // Only the placeholder dropdown's value is tested.
            if (dropdownWithPlaceholder.value > -1)
                text.text = "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value;
            else
                text.text = "Error: Please make a selection";
        }
    }
}
