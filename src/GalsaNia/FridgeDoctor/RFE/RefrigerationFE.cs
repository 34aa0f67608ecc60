/*
 * Builds the RFE list and routes taps to the detail screen. LoadEntries runs on every enable but
 * does its work only once. It loads the rfe_entries JSON, keeps the records for lookup, and clones
 * one RFEntry row per record with OnItemClicked as its callback. It also fills the disclaimer and
 * both titles from localized text. A click fills the shared RFEViewEntry and then transitions the
 * ScreenView to screen 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;
using TMPro;

namespace GalsaNia.FridgeDoctor.RFE
{
    public class RefrigerationFE : MonoBehaviour
    {
        [SerializeField] private ScreenView sv;
        [SerializeField] private GameObject entryTemplate;
        [SerializeField] private RFEViewEntry viewEntry;

        [SerializeField] private TextMeshProUGUI disclaimer;
        [SerializeField] private TextMeshProUGUI title1;
        [SerializeField] private TextMeshProUGUI title2;

        private bool isLoaded = false;
        private List<RFEData> data;
        private List<RFEntry> entries = new List<RFEntry>();

        /// <summary>
        /// True once LoadEntries has run; GetDataById depends on this, since data stays null until
        /// then.
        /// </summary>
        public bool IsLoaded { get { return isLoaded; } }

        private void OnEnable()
        {
            LoadEntries();
        }

        /// <summary>
        /// Load json data to build entries
        /// </summary>
        public void LoadEntries()
        {
            if (!isLoaded)
            {
                data = JsonHelper.LoadJson<List<RFEData>>("rfe_entries", true);

                foreach (var item in data)
                {
                    var instance = Instantiate(entryTemplate);
                    instance.transform.SetParent(entryTemplate.transform.parent, worldPositionStays: false);
                    instance.GetComponent<RFEntry>().SetValue(item, OnItemClicked);

                    instance.SetActive(true);
                }

                disclaimer.text = FDLocalization.Misc_Lang["uc_disclaimer"].ToString();
                title1.text = FDLocalization.Misc_Lang["menu"]["rfe"].ToString();
                title2.text = FDLocalization.Misc_Lang["menu"]["rfe"].ToString();

                isLoaded = true;
            }
        }

        public RFEData GetDataById(int id)
        {
            // Returns the first record whose id matches, or null when none does.
            return data.Find(t => t.id == id);
        }

        private void OnItemClicked(RFEData _data)
        {
            viewEntry.UpdateView(_data);

            sv.Transition(1);
        }

    }

}
