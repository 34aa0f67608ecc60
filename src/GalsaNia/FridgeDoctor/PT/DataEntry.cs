/*
 * Shows one pressure-temperature chart row: SetValue activates the row, writes the four text
 * fields from PtData, and tints the kPa and PSIG fields with the record's GetColor result.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalsaNia.FridgeDoctor.PT
{
    public class DataEntry : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI _DF;
        [SerializeField] TextMeshProUGUI _DC;
        [SerializeField] TextMeshProUGUI _PSIG;
        [SerializeField] TextMeshProUGUI _KPA;

        public void SetValue(PtData data)
        {
            gameObject.SetActive(true);

            _DF.text = data.Degrees_Fahrenheit;
            _DC.text = data.Degrees_Celsius;
            _PSIG.text = data.PSIG;
            _KPA.text = data.kPa;

            var c = data.GetColor();
            _KPA.color = c;
            _PSIG.color = c;
        }
    }
}
