/*
 * JSON-mapped models for a menu of conversions: each UCData node holds text and display flags,
 * plus either child groups (UCMainItem, then UCSubItem with its inputs and one result) or a flat
 * list of from/to unit items.
 */
using System.Collections.Generic;

namespace GalsaNia.FridgeDoctor.UC
{
    public class UCData
    {
        public int id { get; set; }
        public string text { get; set; }
        public bool hasChildren { get; set; }
        public List<UCMainItem> children { get; set; }
        public bool info_icon { get; set; }
        public bool open_conversion { get; set; }

        public List<UCItem> items;

        /// <summary>
        /// Returns the earliest item whose id matches, so duplicate ids resolve to the first one;
        /// null when items is null or no id matches.
        /// </summary>
        public UCItem GetItemById(int id)
        {
            if (items == null)
                return null;

            return items.Find(t => t.id == id);
        }
    }

    /// <summary>
    /// One input or result slot, naming its unit and the label text shown beside it.
    /// </summary>
    public class UCInput
    {
        public int id { get; set; }
        public UCUnit unit { get; set; }
        public string unit_text { get; set; }
    }

    /// <summary>
    /// A single from/to pairing of units with the label text for each side.
    /// </summary>
    public class UCItem
    {
        public int id { get; set; }
        public string text { get; set; }
        public string from_text { get; set; }
        public string to_text { get; set; }
        public UCUnit from { get; set; }
        public UCUnit to { get; set; }
    }

    public class UCMainItem
    {
        public int id { get; set; }
        public string text { get; set; }
        public List<UCSubItem> items { get; set; }
    }

    public class UCSubItem
    {
        public int id { get; set; }
        public string text { get; set; }
        public List<UCInput> inputs { get; set; }
        public UCInput result { get; set; }
    }
}
