/*
 * One clickable title row of the MFS list: SetValue keeps the record, shows its title, and makes
 * the first child's Button hand that record to the given callback.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GalsaNia.FridgeDoctor.MFS
{
    public class MFSEntry : MonoBehaviour
    {
        private MFSData myData;
        [SerializeField] private TextMeshProUGUI title;

        public void SetValue(MFSData _mData, UnityAction<MFSData> onClick)
        {
            myData = _mData;

            title.text = myData.title;

            transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {   onClick(myData); });
        }
    }
}
