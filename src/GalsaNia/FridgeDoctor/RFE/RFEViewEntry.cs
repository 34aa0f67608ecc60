/*
 * Fills the RFE detail screen from one RFEData. It destroys the rows made by the previous call,
 * rebuilds bullet rows for item 1, and sets the title and items 0 and 2. Item 3 is shown either as
 * cloned bullet rows or as one reused, auto-sized text block, depending on its type. Items 4 and 5
 * are shown only for the record with id 12 when it has an item 4, and are hidden otherwise.
 */
using MaterialUI;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace GalsaNia.FridgeDoctor.RFE
{
    public class RFEViewEntry : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI title;
        [SerializeField] private TextMeshProUGUI entry_id0;
        [SerializeField] private TextMeshProUGUI entry_id2;
        [SerializeField] private TextMeshProUGUI entry_id4;
        private List<GameObject> bulletEntries = new List<GameObject>();

        [SerializeField] private GameObject bulletEntriesTemplate;

        [SerializeField] private GameObject entry_id3_bullet;
        [SerializeField] private GameObject entry_id3_text;

        [SerializeField] private GameObject entry_id5_text;

        public void UpdateView(RFEData data)
        {
            // bulletEntries holds clones from both item 1 and item 3, so this pass removes both
            // kinds before rebuilding.
            if (bulletEntries.Count > 0)
            {
                foreach (var item in bulletEntries)
                {
                    Destroy(item);
                }

                bulletEntries.Clear();
            }

            var bullets = data.GetItemById(1);
            foreach (var item in bullets.texts)
            {
                var instance = Instantiate(bulletEntriesTemplate);
                instance.transform.SetParent(bulletEntriesTemplate.transform.parent, worldPositionStays: false);
                instance.GetComponent<RFEBulletEntry>().SetValue(item);
                instance.SetActive(true);
                bulletEntries.Add(instance);
            }

            title.text = data.title;
            entry_id0.text = data.GetItemById(0).text;
            entry_id2.text = data.GetItemById(2).text;

            var item3 = data.GetItemById(3);

            // A type of "bullet" clones one row per text beside the entry_id3_bullet template and
            // hides the single text block; any other type shows that block instead.
            if (item3.type.Equals("bullet"))
            {
                entry_id3_text.SetActive(false);
                foreach (var item in item3.texts)
                {
                    var instance = Instantiate(entry_id3_bullet);
                    instance.transform.SetParent(entry_id3_bullet.transform.parent, worldPositionStays: false);
                    instance.GetComponent<RFEBulletEntry>().SetValue(item);
                    instance.SetActive(true);
                    bulletEntries.Add(instance);
                }
            }
            else
            {
                entry_id3_text.SetActive(true);
                // Clear must come first because SetValue appends; without it, the previous
                // record's text would remain and inflate the length used for auto-sizing.
                entry_id3_text.GetComponent<RFEBulletEntry>().Clear();
                entry_id3_text.GetComponent<RFEBulletEntry>().SetValue(item3.text, true);
            }



            // Both checks must pass to show the extra section; the parent of entry_id5_text is
            // toggled with it, so the whole section disappears for other records.
            if (data.id == 12 && data.GetItemById(4) != null)
            {
                entry_id4.text = data.GetItemById(4).text;

                var item5 = data.GetItemById(5);

                entry_id5_text.SetActive(true);
                entry_id5_text.GetComponent<RFEBulletEntry>().Clear();
                entry_id5_text.GetComponent<RFEBulletEntry>().SetValue(item5.text);

                entry_id5_text.transform.parent.gameObject.SetActive(true);
                entry_id4.gameObject.SetActive(true);
            }
            else
            {
                entry_id4.gameObject.SetActive(false);
                entry_id5_text.SetActive(false);
                entry_id5_text.transform.parent.gameObject.SetActive(false);
            }
        }

    }


}
