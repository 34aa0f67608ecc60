/*
 * JSON-mapped entry holding an id, a title and a list of items, each with an id, a type and single
 * or multiple texts.
 */
using System.Collections.Generic;

namespace GalsaNia.FridgeDoctor.RFE
{
    public class RFEData
    {
        public int id { get; set; }
        public string title { get; set; }

        public List<RFEItem> items;

        /// <summary>
        /// Finds the first item with the given id; gives null if items is null or no id matches.
        /// </summary>
        public RFEItem GetItemById(int id)
        {
            if (items == null)
                return null;

            return items.Find(t => t.id == id);
        }
    }

    public class RFEItem
    {
        public int id { get; set; }
        public string type { get; set; }
        public string text { get; set; }
        public List<string> texts { get; set; }
    }
}
