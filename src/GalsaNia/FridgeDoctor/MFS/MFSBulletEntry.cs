/*
 * Grows one bullet row of the MFS detail view to fit its text: SetValue appends the text to the
 * label, then sets this object's preferred height and its first child's minimum height from the
 * label's total length.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalsaNia.FridgeDoctor.MFS
{
    public class MFSBulletEntry : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI myText;

        public void SetValue(string text)
        {
            myText.text += text;
            var txt = myText.text;

            Debug.Log(txt);
            Debug.Log(txt.Length);

            // Bands by total length: 160 or more gives 130/120, 120 to 159 gives 90/80, 40 to 119
            // gives 60/50, and under 40 gives 50/40; for example, 130 characters gives 90/80.
            if (txt.Length >= 160)
            {
                GetComponent<LayoutElement>().preferredHeight = 130;
                transform.GetChild(0).GetComponent<LayoutElement>().minHeight = 120;
            }
            else if (txt.Length >= 120)
            {
                GetComponent<LayoutElement>().preferredHeight = 90;
                transform.GetChild(0).GetComponent<LayoutElement>().minHeight = 80;
            }
            else if (txt.Length >= 40)
            {
                GetComponent<LayoutElement>().preferredHeight = 60;
                transform.GetChild(0).GetComponent<LayoutElement>().minHeight = 50;
            }
            else
            {
                GetComponent<LayoutElement>().preferredHeight = 50;
                transform.GetChild(0).GetComponent<LayoutElement>().minHeight = 40;
            }
        }
        
}
}
