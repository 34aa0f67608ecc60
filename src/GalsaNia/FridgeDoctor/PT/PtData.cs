/*
 * One table row of Fahrenheit, Celsius, PSIG and kPa values read from JSON, all kept as strings.
 */
using UnityEngine;

namespace GalsaNia.FridgeDoctor.PT
{
    public class PtData
    {
        public string id { get; set; }
        public string Degrees_Fahrenheit { get; set; }
        public string Degrees_Celsius { get; set; }
        public string PSIG { get; set; }
        public string color { get; set; }
        public string kPa { get; set; }

        /// <summary>
        /// Parses color as an HTML color string such as "#FF0000"; unparsable or null input yields
        /// white.
        /// </summary>
        public Color GetColor()
        {
            Color c = Color.white;

            if (ColorUtility.TryParseHtmlString(color, out c))
                return c;

            return Color.white;
        }
    }
}
