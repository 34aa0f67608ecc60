/*
 * JSON-mapped record pairing an integer id with display text.
 */
namespace GalsaNia.FridgeDoctor.RFFC
{
    public class RFFCItem
    {
        public int id { get; set; }
        public string text { get; set; }
    }
}
