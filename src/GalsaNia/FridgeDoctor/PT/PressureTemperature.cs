/*
 * Shows the pressure-temperature chart for one named dataset. LoadAndShow loads the JSON by name
 * and hides every pooled row. It then sets the title and column headers and refills DataEntry rows
 * under the scroll content from a pool that only grows. Finally it resets scrolling and
 * transitions to screen 1. Rows beyond the new data count stay hidden.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalsaNia.FridgeDoctor.PT
{
    public class PressureTemperature : MonoBehaviour
    {
        [SerializeField] ScrollRect sr;
        [SerializeField] GameObject dataTemplate;
        [SerializeField] MaterialUI.ScreenView sv;
        [SerializeField] TextMeshProUGUI title;

        [SerializeField] TextMeshProUGUI header_psig;
        [SerializeField] TextMeshProUGUI header_kpa;
        [SerializeField] TextMeshProUGUI header_title;

        List<GameObject> pooledObjects = new List<GameObject>();

        private void OnEnable()
        {
            header_title.text = FDLocalization.Misc_Lang["menu"]["ptc"].ToString();
        }

        public void LoadAndShow(string _name)
        {
            List<PtData> data = JsonHelper.LoadJson<List<PtData>>(_name, false);

            ClearEntries();

            title.text = string.Format("Chart {0}", _name);

            // For R407C the two pressure columns show vapour and liquid PSIG; every other chart
            // labels them PSIG and kPa.
            if (_name.Equals("R407C"))
            {
                header_psig.text = "PSIG Vapour";
                header_kpa.text = "PSIG Liquid";
            }
            else
            {
                header_psig.text = "PSIG";
                header_kpa.text = "KPA";
            }


            // The first load creates one row per record. Later loads reuse rows by index and
            // create only the shortfall. For example, with a pool of 40, 55 records reuse 40 rows
            // and add 15, while 30 records leave rows 30 to 39 hidden.
            if (pooledObjects.Count == 0)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    pooledObjects.Add(AddEntry(data[i]));
                }
            }
            else
            {
                for (int i = 0; i < data.Count; i++)
                {
                    if (i < pooledObjects.Count)
                    {
                        // SetValue reactivates the row that ClearEntries hid, and
                        // SetSiblingIndex(i) keeps the on-screen order matching the data order.
                        pooledObjects[i].GetComponent<DataEntry>().SetValue(data[i]);
                        pooledObjects[i].transform.SetSiblingIndex(i);
                    }
                    else
                    {
                        pooledObjects.Add(AddEntry(data[i]));
                        pooledObjects[i].transform.SetSiblingIndex(i);
                    }
                }

            }

            sr.content.anchoredPosition3D = new Vector3(0, -1);
            sr.velocity = new Vector2(0, 1);

            sv.Transition(1);
        }

        public void ClearEntries()
        {
            if (pooledObjects.Count == 0)
                return;

            for (int i = 0; i < pooledObjects.Count; i++)
            {
                pooledObjects[i].SetActive(false);
            }
        }

        GameObject AddEntry(PtData data)
        {
            var instance = Instantiate(dataTemplate);
            instance.transform.SetParent(sr.content.transform, worldPositionStays: false);
            instance.GetComponent<DataEntry>().SetValue(data);

            return instance;
        }
    }
}
