/*
 * JSON-mapped entry with an id, a title and items that each carry an id, a type and one or several
 * texts.
 */
using System.Collections.Generic;

namespace GalsaNia.FridgeDoctor.MFS
{
    public class MFSData
    {
        public int id { get; set; }
        public string title { get; set; }

        public List<MFSItem> items;

        /// <summary>
        /// Returns the first item with a matching id, or null when items is null or nothing
        /// matches.
        /// </summary>
        public MFSItem GetItemById(int id)
        {
            if (items == null)
                return null;

            return items.Find(t => t.id == id);
        }
    }

    public class MFSItem
    {
        public int id { get; set; }
        public string type { get; set; }
        public string text { get; set; }
        public List<string> texts { get; set; }
    }
}
