/*
 * Builds the MFS list once and routes taps to the detail screen. On the first enable it loads the
 * mfs_entries JSON, clones the entry template once per record with OnItemClicked as its callback,
 * and sets both titles from localized text. A click fills the shared MFSViewEntry and then
 * transitions the ScreenView to screen 1.
 */
using GalsaNia.FridgeDoctor.Managers;
using MaterialUI;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalsaNia.FridgeDoctor.MFS
{
    public class MechanicalFS : MonoBehaviour {

        [SerializeField] private ScreenView sv;
        [SerializeField] private GameObject entryTemplate;
        [SerializeField] private MFSViewEntry viewEntry;

        [SerializeField] private TextMeshProUGUI title1;
        [SerializeField] private TextMeshProUGUI title2;

        private bool isLoaded = false;
        private List<MFSEntry> entries = new List<MFSEntry>();

        private void OnEnable()
        {
            // isLoaded stops the list from being cloned again each time this object is re-enabled.
            if (!isLoaded)
            {

                List<MFSData> dataList = JsonHelper.LoadJson<List<MFSData>>("mfs_entries", true);

                foreach (var item in dataList)
                {
                    var instance = Instantiate(entryTemplate);
                    instance.transform.SetParent(entryTemplate.transform.parent, worldPositionStays: false);
                    instance.GetComponent<MFSEntry>().SetValue(item, OnItemClicked);
                    instance.SetActive(true);

                    // Set inside the loop, so with an empty list both titles keep their previous
                    // text.
                    title1.text = FDLocalization.Misc_Lang["menu"]["mfs"].ToString();
                    title2.text = FDLocalization.Misc_Lang["menu"]["mfs"].ToString();
                }

                isLoaded = true;
            }
        }

        private void OnItemClicked(MFSData _data)
        {
            viewEntry.UpdateView(_data);

            sv.Transition(1);
        }

    }

}
