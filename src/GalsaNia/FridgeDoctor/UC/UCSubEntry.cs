/*
 * Serves as one list row for any of the three item kinds. Each SetValue overload stores its item,
 * shows the item's text and wires the Button on the row's first child to pass that item back to
 * the given callback.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

namespace GalsaNia.FridgeDoctor.UC
{
    public class UCSubEntry : MonoBehaviour
    {

        UCItem myItem;
        public UCMainItem subItem;
        UCSubItem mySubSubItem;

        [SerializeField] TextMeshProUGUI myText;

        public void SetValue(UCItem _mItem, UnityAction<UCItem> onClick)
        {
            myItem = _mItem;

            myText.text = myItem.text;

            // The first child must carry a Button. AddListener adds to any listeners already
            // present, so the owning lists clone a fresh row for every item instead of reusing
            // one.
            transform.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=> 
            { 
                onClick.Invoke(myItem);
            });
        }
        public void SetValue(UCMainItem _mSubItem, UnityAction<UCMainItem> onClick)
        {
            subItem = _mSubItem;
            myText.text = subItem.text;

            transform.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => 
            {
                onClick.Invoke(subItem);
            });
        }

        public void SetValue(UCSubItem _mSubItem, UnityAction<UCSubItem> onClick)
        {
            mySubSubItem = _mSubItem;
            myText.text = mySubSubItem.text;
            transform.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => 
            {
                onClick.Invoke(mySubSubItem);
            });

        }
    }
}
