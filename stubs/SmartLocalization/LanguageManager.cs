// Stand-in for the SmartLocalization package: LanguageManager reads "key=value" lines from the TextAsset Resources/Localization/<code>.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.ChangeLanguage("en");
                }
                return instance;
            }
        }

        public void ChangeLanguage(string languageCode)
        {
            TextAsset asset = Resources.Load<TextAsset>("Localization/" + languageCode);
            if (asset == null)
            {
                Debug.LogError("LanguageManager: no language file for " + languageCode);
                return;
            }
            texts.Clear();
            foreach (string line in asset.text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0) texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
        }

        public string GetTextValue(string key)
        {
            if (texts.TryGetValue(key, out string value)) return value;
            Debug.LogError("LanguageManager: no text for key " + key);
            return null;
        }
    }
}
