// Stand-in for TextMesh Pro (TMPro): a text label and an input field, held as plain strings.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class TMP_InputField : MonoBehaviour
    {
        [SerializeField] string m_Text = string.Empty;

        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();

        /// <summary>
        /// Setting the text raises onValueChanged with the new text.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
