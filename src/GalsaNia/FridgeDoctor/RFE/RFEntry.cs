/*
 * One clickable title row of the RFE list: SetValue keeps the record, shows its title, and wires
 * the first child's Button to hand that record to the supplied callback.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GalsaNia.FridgeDoctor.RFE
{

    public class RFEntry : MonoBehaviour
    {
        private RFEData myData;
        [SerializeField] private TextMeshProUGUI title;
        private RFEViewEntry viewEntry;

        public void SetValue(RFEData _mData, UnityAction<RFEData> onClick)
        {
            myData = _mData;
            title.text = myData.title;

            transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
                onClick(myData);
            });
        }
    }
}
