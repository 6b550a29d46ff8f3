using System;
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.Data.Info
{
    /// <summary>
    /// The words the site forbids in messages (userConfig "bannedWordList").
    /// </summary>
    public class BannedWordCollection : List<string>
    {
        /// <summary>
        /// The banned words that occur in the text, ignoring case, each once.
        /// </summary>
        public string[] FindBannedWord(string text)
        {
            List<string> found = new List<string>();
            if (string.IsNullOrEmpty(text))
                return found.ToArray();

            foreach (string word in this)
            {
                if (!string.IsNullOrEmpty(word) && text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0 && !found.Contains(word))
                    found.Add(word);
            }
            return found.ToArray();
        }
    }
}
