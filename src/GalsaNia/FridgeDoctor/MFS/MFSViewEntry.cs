/*
 * Fills the MFS detail screen from one MFSData: it destroys the bullet rows from the previous
 * call, clones the bullet template once per text of item 1 beside the template, then sets the
 * title and the texts of items 0 and 2.
 */
using MaterialUI;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace GalsaNia.FridgeDoctor.MFS
{
    public class MFSViewEntry : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI title;
        [SerializeField] private TextMeshProUGUI entry_id0;
        [SerializeField] private TextMeshProUGUI entry_id2;

        private List<GameObject> bulletEntries = new List<GameObject>();

        [SerializeField] private GameObject bulletEntriesTemplate;

        public void UpdateView(MFSData data)
        {
            // Clones are tracked in bulletEntries so the next UpdateView can remove them; without
            // this pass, rows from earlier records would pile up under the new ones.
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
                instance.GetComponent<MFSBulletEntry>().SetValue(item);
                instance.SetActive(true);
                bulletEntries.Add(instance);
            }

            title.text = data.title;
            entry_id0.text = data.GetItemById(0).text;
            entry_id2.text = data.GetItemById(2).text;
        }

    }
}
