using LitJson;

namespace GalsaNia.FridgeDoctor
{
    /// <summary>
    /// The app's language and its misc texts, read once from json-{lang}/misc_lang.
    /// </summary>
    public class FDLocalization
    {
        public static string lang = "en";

        private static JsonData misc_Lang;

        public static JsonData Misc_Lang
        {
            get
            {
                if (misc_Lang == null)
                    misc_Lang = JsonHelper.LoadJson<JsonData>("misc_lang");

                return misc_Lang;
            }
        }
    }
}
