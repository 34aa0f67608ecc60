using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace GalsaNia.FridgeDoctor.UC
{
    /// <summary>
    /// A row of the unit conversion menu; reports its data back when its button is clicked.
    /// </summary>
    public class UCEntry : MonoBehaviour
    {
        UCData myData;

        [SerializeField] TextMeshProUGUI myText;

        public void SetValue(UCData _mData, UnityAction<UCData> onClick)
        {
            myData = _mData;
            myText.text = myData.text;

            // The button must be the first child of the row.
            transform.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                onClick.Invoke(myData);
            });
        }
    }
}
