/*
 * Shows a list of one-value conversions and a page that converts a single typed number. UpdateList
 * fills the list rows. A row click stores the item, clears the fields and moves sv to screen 1,
 * and the convert button parses the input and writes the result. isConversionPageVisible and
 * lastTitle let OnBackCallback either return to the list with its title or leave to main_sv screen
 * 0.
 */
using GalsaNia.FridgeDoctor;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GalsaNia.FridgeDoctor.UC
{
    public class UCSingleInputConversion : MonoBehaviour
    {
        [SerializeField] GameObject subEntryTemplate;
        [Header("Conversion Page")]
        [SerializeField] MaterialUI.ScreenView main_sv;
        [SerializeField] MaterialUI.ScreenView sv;
        [SerializeField] TMP_InputField input;
        [SerializeField] Button btnConvert;
        [SerializeField] TextMeshProUGUI title;
        [SerializeField] TextMeshProUGUI result;
        [SerializeField] TextMeshProUGUI from_text;
        [SerializeField] TextMeshProUGUI to_text;

        [Header("Conversion List")]
        List<GameObject> subItems = new List<GameObject>();
        UCItem currentItem;

        /// <summary>
        /// Set when a row opens the conversion page and cleared when back returns to the list. It
        /// decides which of the two back actions runs.
        /// </summary>
        bool isConversionPageVisible;
        string lastTitle;

        public void OnBackCallback()
        {
            if (isConversionPageVisible)
            {
                sv.Transition(0);
                title.text = lastTitle;
                isConversionPageVisible = false;
            }
            else
            {
                main_sv.Transition(0);
            }
        }

        private void Start()
        {
            input.onValueChanged.AddListener((string s) =>
            {
                // Emptying the field clears only the target unit label. The last result text
                // stays.
                if (s.Length == 0)
                {
                    
                    to_text.text = string.Empty;
                }
            });

            btnConvert.onClick.AddListener(() =>
            {
                OnConvertInput();
            });
        }

        public void SetSingleListner(TMP_InputField singleText)
        {
        }

        public void UpdateList(List<UCItem> items,string titletext)
        {
            lastTitle = titletext;
            title.text = titletext;

            // Earlier rows are destroyed first, so each call shows only the given items.
            if (subItems.Count > 0)
            {
                foreach (GameObject g in subItems)
                {
                    Destroy(g);
                }

                subItems.Clear();
            }
            
            foreach(UCItem item in items)
            {
                GameObject g = Instantiate(subEntryTemplate);
                g.transform.SetParent(subEntryTemplate.transform.parent, false);

                g.GetComponent<UCSubEntry>().SetValue(item, OnItemClicked);
                g.SetActive(true);
                subItems.Add(g);
            }
        }

        void OnItemClicked(UCItem _item)
        {
            currentItem = _item;
            Debug.Log("from: " + currentItem.from + " to: " + currentItem.to);
            from_text.text = _item.from_text;
            title.text = _item.text;
            
            to_text.text = string.Empty;
            result.text = string.Empty;
            // The input is reset so a value typed for the previous item is not converted with the
            // new one.
            input.text = string.Empty;
            isConversionPageVisible = true;
            sv.Transition(1);
        }

        public void OnConvertInput()
        {
            // Empty text, or text that is not a number, is stopped here with an alert.
            float value;
            // float.TryParse without a culture argument uses the current culture, so whether a
            // string such as "2.5" parses can depend on the device's decimal separator.
            if (!float.TryParse(input.text, out value))
            {
                new MNPopup(FDLocalization.Misc_Lang["common"]["alert"].ToString(),FDLocalization.Misc_Lang["common"]["enter_val"].ToString())
                        .AddAction(FDLocalization.Misc_Lang["common"]["ok"].ToString(), () => { Debug.Log("OK action callback"); })
                        .AddDismissListener(() => { Debug.Log("dismiss listener"); })
                        .Show();
                return;
            }

            // The parse check runs before this null check, so a bad value raises the popup even
            // when no item has been chosen.
            if (currentItem == null)
                return;

            // The format always gives four decimals. For example, 1.5 shows as "1.5000" and
            // 12.34567 rounds to "12.3457".
            result.text = Converter.Convert(currentItem.from, currentItem.to, value).ToString("0.0000");
            to_text.text = currentItem.to_text;
        }
    }
}
