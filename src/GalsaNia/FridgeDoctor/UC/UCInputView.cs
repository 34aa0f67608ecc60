using TMPro;
using UnityEngine;

namespace GalsaNia.FridgeDoctor.UC
{
    /// <summary>
    /// One input row of a formula: the value field and the unit it is typed in.
    /// </summary>
    public class UCInputView : MonoBehaviour
    {
        [SerializeField] private TMP_InputField input;
        [SerializeField] private TextMeshProUGUI unit;

        public bool HasValue { get { float value; return float.TryParse(input.text, out value); } }

        /// <summary>
        /// Read with the current culture's format, as the single-input page reads its value.
        /// </summary>
        public float Value { get { return float.Parse(input.text); } }

        public void SetValue(UCInput _input)
        {
            unit.text = _input.unit_text;
            input.text = string.Empty;
        }
    }
}
