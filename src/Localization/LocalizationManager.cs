using System.Collections.Generic;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Texts by key, read once from Resources/Localization.txt: one "KEY=text" a line. A key with no
    /// text gives the key itself.
    /// </summary>
    public static class LocalizationManager
    {
        private static Dictionary<string, string> texts;

        public static string GetText(string key)
        {
            if (texts == null)
            {
                texts = new Dictionary<string, string>();
                foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                    }
                }
            }

            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
