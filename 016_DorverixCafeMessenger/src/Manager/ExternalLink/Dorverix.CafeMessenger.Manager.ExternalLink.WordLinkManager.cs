/*
 * Keeps a word-to-link lookup table filled from JSON. WordLinksLoad expects an object whose
 * "wordLinks" array holds entries with "word" and "link" keys, and it copies each entry into the
 * table through the indexer. Loading does not clear the table, so entries from earlier loads or
 * direct assignments remain.
 */
using System;
using System.Collections.Generic;

using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Manager.ExternalLink
{
    class WordLinkManager
    {
        private Dictionary<string, string> _wordLnks = new Dictionary<string, string>();

        public bool IsLoaded
        {
            // This becomes true once any word is stored, including through the indexer setter.
            get { return _wordLnks.Count > 0; }
        }

        public string this[string word]
        {
            get
            {
                // An unknown word gives an empty string instead of throwing.
                if (_wordLnks.ContainsKey(word))
                    return _wordLnks[word];
                return string.Empty;
            }
            set
            {
                // The setter adds a new word or replaces the link of an existing one.
                if (_wordLnks.ContainsKey(word))
                    _wordLnks[word] = value;
                else
                    _wordLnks.Add(word, value);
            }
        }

        public void WordLinksLoad(object wordData)
        {
            if (wordData == null)
                return;

            if (wordData is JsonObjectCollection)
                this.InternalLoad(((JsonObjectCollection)wordData)["wordLinks"] as JsonArrayCollection);
            else
                LogUtil.DLog.ERROR("[ExternalLinkManager.ExternalLinksLoad] Data Parse Fail!!! Type:{0} Data:{1}", wordData == null ? "null" : wordData.GetType().ToString(), wordData);
        }

        private void InternalLoad(JsonArrayCollection wordLinkJson)
        {
            if (wordLinkJson == null)
                return;

            string word = string.Empty;
            string link = string.Empty;
            // Each array element is cast to JsonObjectCollection as the loop visits it.
            foreach (JsonObjectCollection j in wordLinkJson)
            {
                word = JsonUtil.GetStringValue(j["word"]);
                link = JsonUtil.GetStringValue(j["link"]);
                // If a word appears more than once, the last link for it overwrites the earlier
                // ones.
                this[word] = link;
            }
        }
    }
}
