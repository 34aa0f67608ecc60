/*
 * Runs a three-level drill-down inside one screen view: a list of main items, then the sub items
 * of the chosen one, then an input page where values for a chosen sub item are entered and
 * converted. Each level rebuilds its rows by cloning a template into the template's own container,
 * destroying the previous clones first. The titles of the two list levels are kept so
 * BackToPreviousPage can restore them while stepping back through sub_sc screens 3 to 0, and it
 * leaves through sc screen 0 at the top. Convert depends on OnSubItemClicked having run, because
 * it reads currentItem and the input rows built there.
 */
using GalsaNia.FridgeDoctor;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GalsaNia.FridgeDoctor.UC
{
    public class UCMultipleInputConversion : MonoBehaviour
    {

        [SerializeField] GameObject subEntryTemplate;
        [SerializeField] GameObject subSubEntryTemplate;
        [SerializeField] MaterialUI.ScreenView sc;
        [SerializeField] MaterialUI.ScreenView sub_sc;

        [Header("Conversion Page")]
        [SerializeField] GameObject inputViewTemplate;
        [SerializeField] Button btnConvert;
        [SerializeField] Button btnInfo;
        [SerializeField] TextMeshProUGUI toTxt;
        [SerializeField] TextMeshProUGUI resultTxt;
        [SerializeField] TextMeshProUGUI title;

        List<GameObject> subItems = new List<GameObject>();
        List<GameObject> subSubItems = new List<GameObject>();
        /// <summary>
        /// Set by OnSubItemClicked. Convert reads its result unit and unit text from it.
        /// </summary>
        UCSubItem currentItem;
        List<GameObject> inputLst = new List<GameObject>();

        /// <summary>
        /// Saved when each list level is built, so stepping back can put the matching title back
        /// after the input page has replaced it.
        /// </summary>
        string mainTitle;
        string subTitle;
        /// <summary>
        /// When true, backing out of the input page (screen 2) skips the list levels and goes
        /// straight to sc screen 0, clearing the flag on the way.
        /// </summary>
        public bool DirectToStart { get; set; }

        public void ShowInfoButton(bool b)
        {
            // Toggles the button's parent, so anything else under that parent is shown or hidden
            // with it.
            btnInfo.transform.parent.gameObject.SetActive(b);
        }

        private void Start()
        {
            btnConvert.onClick.AddListener(() =>
            {
                Convert();
            });

            btnInfo.onClick.AddListener(() =>
            {
                sub_sc.Transition(3);
            });
        }

        public void BackToPreviousPage()
        {

            // Checked before the screen ladder so an input page that was opened directly does not
            // step back into list levels that were never filled.
            if (DirectToStart && sub_sc.currentScreen == 2)
            {
                DirectToStart = false;
                sc.Transition(0);
                return;
            }

            // Each back step moves down one sub_sc screen and restores the title saved for that
            // level. For example, from screen 2 the title becomes subTitle and screen 1 is shown.
            if (sub_sc.currentScreen == 3)
            {
                sub_sc.Transition(2);
            }
            else if (sub_sc.currentScreen == 2)
            {
                title.text = subTitle;
                sub_sc.Transition(1);
            }
            else if (sub_sc.currentScreen == 1)
            {
                title.text = mainTitle;
                sub_sc.Transition(0);
            }
            else if (sub_sc.currentScreen == 0)
            {
                sc.Transition(0);
            }
        }

        public void UpdateList(List<UCMainItem> items, string title_text)
        {
            mainTitle = title_text;
            title.text = title_text;
            // Old rows are destroyed before new ones are added, so repeated calls never stack rows
            // from earlier lists.
            if (subItems.Count > 0)
            {
                foreach (GameObject g in subItems)
                {
                    Destroy(g);
                }

                subItems.Clear();
            }

            foreach (UCMainItem item in items)
            {
                GameObject g = Instantiate(subEntryTemplate);
                // Passing false keeps the template's local layout, so the clone sits beside the
                // template in the same container.
                g.transform.SetParent(subEntryTemplate.transform.parent, false);

                g.GetComponent<UCSubEntry>().SetValue(item, OnItemClicked);
                g.SetActive(true);
                subItems.Add(g);
            }

            // Replacing the list always returns the view to the first level.
            sub_sc.Transition(0);
        }

        void OnItemClicked(UCMainItem _item)
        {
            if (subSubItems.Count > 0)
            {
                foreach (GameObject g in subSubItems)
                {
                    Destroy(g);
                }

                subSubItems.Clear();
            }

            // Fills the second level from the clicked item's own items, after clearing the rows
            // from any earlier click.
            foreach (var item in _item.items)
            {
                GameObject g = Instantiate(subSubEntryTemplate);
                g.transform.SetParent(subSubEntryTemplate.transform.parent, false);

                g.GetComponent<UCSubEntry>().SetValue(item, OnSubItemClicked);
                g.SetActive(true);
                subSubItems.Add(g);
            }

            subTitle = _item.text;
            title.text = _item.text;

            sub_sc.Transition(1);
        }

        /// <summary>
        /// Public because UnitConversion also calls it directly to open an input page without
        /// passing through the lists.
        /// </summary>
        public void OnSubItemClicked(UCSubItem _item)
        {

            if (inputLst.Count > 0)
            {
                foreach (GameObject g in inputLst)
                {
                    Destroy(g);
                }

                inputLst.Clear();
            }

            foreach (UCInput input in _item.inputs)
            {
                GameObject g = Instantiate(inputViewTemplate);
                g.transform.SetParent(inputViewTemplate.transform.parent, false);

                g.GetComponent<UCInputView>().SetValue(input);
                g.SetActive(true);
                inputLst.Add(g);
            }

            currentItem = _item;

            // Clears the previous result and unit so no stale answer shows for a newly chosen
            // item.
            resultTxt.text = string.Empty;
            toTxt.text = string.Empty;
            title.text = _item.text;
            sub_sc.Transition(2);
        }



        void Convert()
        {
            foreach (GameObject g in inputLst)
            {
                // If any input has no value, a popup is shown and the method returns before
                // anything is computed.
                if (!g.GetComponent<UCInputView>().HasValue)
                {
                    new MNPopup(FDLocalization.Misc_Lang["common"]["alert"].ToString(), FDLocalization.Misc_Lang["common"]["enter_val"].ToString())
                            .AddAction(FDLocalization.Misc_Lang["common"]["ok"].ToString(), () => { Debug.Log("OK action callback"); })
                            .AddDismissListener(() => { Debug.Log("dismiss listener"); })
                            .Show();
                    return;
                }

            }
            // Stays 0 when there are not 2, 3 or 4 inputs, and that 0 is still written to the
            // result text.
            float result = 0.0f;

            // Inputs are passed to Converter in the order their rows were created, which follows
            // currentItem.inputs.
            if (inputLst.Count == 2)
            {
                result = Converter.Convert(currentItem.result.unit, inputLst[0].GetComponent<UCInputView>(), inputLst[1].GetComponent<UCInputView>());
            }
            else if (inputLst.Count == 3)
            {
                result = Converter.Convert(currentItem.result.unit, inputLst[0].GetComponent<UCInputView>(), inputLst[1].GetComponent<UCInputView>(), inputLst[2].GetComponent<UCInputView>());
            }
            else if (inputLst.Count == 4)
            {
                result = Converter.Convert(currentItem.result.unit, inputLst[0].GetComponent<UCInputView>(), inputLst[1].GetComponent<UCInputView>(), inputLst[2].GetComponent<UCInputView>(), inputLst[3].GetComponent<UCInputView>());
            }
            
            // Uses the default float formatting, not the fixed four decimals used by the
            // single-input page.
            resultTxt.text = result.ToString();
            toTxt.text = currentItem.result.unit_text;
        }
    }
}
