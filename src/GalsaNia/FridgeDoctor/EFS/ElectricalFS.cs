/*
 * On its first enable, loads the localized "efs_entries" JSON list, clones the template row once
 * per entry under the template's parent and sets both titles from localized menu text. Clicking a
 * row shows that entry in the detail view and moves the screen view to screen 1. The isLoaded flag
 * stops later enables from adding duplicate rows.
 */
using GalsaNia.FridgeDoctor.MFS;
using LitJson;
using MaterialUI;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace GalsaNia.FridgeDoctor.EFS
{
    public class ElectricalFS : MonoBehaviour
    {
        [SerializeField] private ScreenView sv;
        [SerializeField] private GameObject entryTemplate;
        [SerializeField] private MFSViewEntry viewEntry;
        [SerializeField] private TextMeshProUGUI title1;
        [SerializeField] private TextMeshProUGUI title2;
        List<MFSEntry> entries = new List<MFSEntry>();

        private bool isLoaded;

        private void OnEnable()
        {
            if (!isLoaded)
            {
                var dataList = JsonHelper.LoadJson<List<MFSData>>("efs_entries");

                foreach (var d in dataList)
                {
                    var g = Instantiate(entryTemplate);

                    // Passing false keeps the template's local layout values rather than
                    // preserving world position.
                    g.transform.SetParent(entryTemplate.transform.parent, false);
                    g.GetComponent<MFSEntry>().SetValue(d, OnItemClicked);

                    g.SetActive(true);

                    title1.text = FDLocalization.Misc_Lang["menu"]["efs"].ToString();
                    title2.text = FDLocalization.Misc_Lang["menu"]["efs"].ToString();
                }

                isLoaded = true;
            }
        }

        /// <summary>
        /// Fills the detail view before the transition, so screen 1 already shows the chosen entry.
        /// </summary>
        private void OnItemClicked(MFSData _data)
        {
            viewEntry.UpdateView(_data);

            sv.Transition(1);
        }
    }
}
