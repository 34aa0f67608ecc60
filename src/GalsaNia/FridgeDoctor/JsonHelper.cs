using LitJson;
using UnityEngine;

namespace GalsaNia.FridgeDoctor
{
    public class JsonHelper
    {
        public static T LoadJson<T>(string file, bool detectLanguage = true)
        {
            string lang = string.Empty;

            if (detectLanguage)
            {
                lang = "-" + FDLocalization.lang;
            }

            string p = string.Format("json{0}/{1}", lang, file);

            Debug.Log(p);

            // Resources.Load returns null for a missing asset, so js.text then throws.
            TextAsset js = Resources.Load<TextAsset>(p);

            return JsonMapper.ToObject<T>(js.text);
        }
    }
}
