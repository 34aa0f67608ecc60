/*
 * Text row for the RFE detail view: SetValue appends text and, only when autoSize is set, sets the
 * label's minimum height from the total length; Clear empties the label so a reused row starts
 * fresh.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalsaNia.FridgeDoctor.RFE
{
    public class RFEBulletEntry : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI myText;

        public void SetValue(string text, bool autoSize = false)
        {
            myText.text += text;
            var txt = myText.text;

            if (autoSize)
            {
                // 600 or more characters gives 450, 400 to 599 gives 300, and anything shorter
                // gives 220.
                if (txt.Length >= 600)
                {
                    myText.GetComponent<LayoutElement>().minHeight= 450;
                }
                else if (txt.Length >= 400)
                {
                    myText.GetComponent<LayoutElement>().minHeight = 300;
                } 
                else
                {
                    myText.GetComponent<LayoutElement>().minHeight = 220;
                }
            }
        }

        public void Clear()
        {
            myText.text = string.Empty;
        }
    }
}
