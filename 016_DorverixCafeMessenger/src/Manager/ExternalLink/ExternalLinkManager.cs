using System;
using System.Collections.Generic;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Manager.ExternalLink
{
    /// <summary>
    /// 외부 링크 관리자
    /// </summary>
    internal class ExternalLinkManager
    {
        /// <summary>
        /// True once ExternalLinksLoad has run with non-null data, even if no links were parsed,
        /// because the fixed "groupware" entry is always added.
        /// </summary>
        public bool IsLoaded
        {
            get { return _extLinks.Count > 0; }
        }

        public LinkInfo this[string key]
        {
            get
            {
                // An unknown name returns null rather than throwing.
                return _extLinks.ContainsKey(key) ? _extLinks[key] : null;
            }
            // Adds or replaces, so among entries with the same Name the last one loaded wins.
            private set
            {
                if (_extLinks.ContainsKey(key))
                {
                    _extLinks[key] = value;
                }
                else
                {
                    _extLinks.Add(key, value);
                }
            }
        }

        public void ExternalLinksLoad(object extLinkData)
        {
            if (extLinkData == null)
            {
                // Null data leaves the table untouched, without even the fixed entry.
                return;
            }

            if (extLinkData is JsonObjectCollection)
            {
                // A missing "links" key passes null on, which InternalLoad ignores.
                InternalLoad((extLinkData as JsonObjectCollection)["links"] as JsonArrayCollection);
            }
            else
            {
                LogUtil.DLog.ERROR("[ExternalLinkManager.ExternalLinksLoad] Data Parse Fail!!! Type:{0} Data:{1}",
                    extLinkData == null ? "null" : extLinkData.GetType().ToString(), extLinkData);
            }

            // This entry is added after the loaded links, so it replaces any "groupware" entry
            // that came from the data.
            LinkInfo linkInfo = new LinkInfo("groupware", "http://groupware.example/names.nsf", "Login&username=:lID:&password=:orgpwd:", HttpRequestMethodType.POST);
            this[linkInfo.Name] = linkInfo;
        }

        private void InternalLoad(JsonArrayCollection extLinkJson)
        {
            if (extLinkJson == null)
            {
                return;
            }

            LinkInfo linkInfo = null;
            // Every element must be a JsonObjectCollection. Any other element type throws
            // InvalidCastException from the foreach cast.
            foreach (JsonObjectCollection parameter in extLinkJson)
            {
                linkInfo = new LinkInfo(parameter);
                this[linkInfo.Name] = linkInfo;
            }
        }

        public bool Contains(String linkName)
        {
            return _extLinks.ContainsKey(linkName);
        }

        private Dictionary<string, LinkInfo> _extLinks = new Dictionary<string, LinkInfo>();
    }
}
