/*
 * Serves as the root of the unit conversion screen. On its first enable it loads the entries from
 * the "uc_entries" JSON, creates a row for each entry and fills the localized disclaimer and title
 * texts. A row click sends entries with children to the multiple-input view on sv screen 2, and
 * all other entries to the single-input view on sv screen 1.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace GalsaNia.FridgeDoctor.UC
{
    public class UnitConversion : MonoBehaviour
    {
        [SerializeField] MaterialUI.ScreenView sv;
        [SerializeField] GameObject entryTemplate;

        [SerializeField] UCSingleInputConversion ucSingleInput;
        [SerializeField] UCMultipleInputConversion ucMultipleInput;

        [SerializeField] TextMeshProUGUI disclaimer;
        [SerializeField] TextMeshProUGUI disclaimer_2;
        [SerializeField] TextMeshProUGUI title;

        /// <summary>
        /// Guards the one-time load, so disabling and enabling the object again does not add a
        /// second set of rows.
        /// </summary>
        bool isLoaded;

        private void OnEnable()
        {
            if (!isLoaded)
            {
                List<UCData> ucDatalist = JsonHelper.LoadJson<List<UCData>>("uc_entries", true);
                foreach (UCData data in ucDatalist)
                {

                    Debug.Log(data.id);

                    GameObject g = Instantiate(entryTemplate);
                    g.transform.SetParent(entryTemplate.transform.parent, false);

                    g.GetComponent<UCEntry>().SetValue(data, OnItemClicked);
                    g.SetActive(true);
                }

                disclaimer.text = FDLocalization.Misc_Lang["uc_disclaimer"].ToString();
                disclaimer_2.text = FDLocalization.Misc_Lang["uc_disclaimer"].ToString();
                title.text = FDLocalization.Misc_Lang["menu"]["uc"].ToString();
                isLoaded = true;
            }
        }

        void OnItemClicked(UCData _data)
        {
            if (_data.hasChildren)
            {
                // The info button's visibility is set for every entry with children, before either
                // branch runs.
                ucMultipleInput.ShowInfoButton(_data.info_icon);
                if (_data.open_conversion)
                {

                    // Opening straight into conversion only happens with exactly one child holding
                    // exactly one item. With two children, for example, nothing is shown and the
                    // screen does not change.
                    if (_data.children.Count == 1 && _data.children[0].items.Count == 1)
                    {
                        sv.Transition(2);
                        UCSubItem item = _data.children[0].items[0];
                        // Set before the page opens, so backing out returns to the start instead
                        // of to lists that were never built.
                        ucMultipleInput.DirectToStart = true;
                        ucMultipleInput.OnSubItemClicked(item);
                    }

                }
                else
                {
                    // Cleared so that back walks up through the list levels built by UpdateList.
                    ucMultipleInput.DirectToStart = false;
                    ucMultipleInput.UpdateList(_data.children, _data.text);
                    sv.Transition(2);
                }

            }
            else
            {

                ucSingleInput.UpdateList(_data.items, _data.text);
                sv.Transition(1);
            }
        }
    }
}
