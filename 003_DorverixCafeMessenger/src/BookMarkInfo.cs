using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// One entry of the bookmark tree: a group (with its children in List) or a page. A page can
    /// fetch the icon of its site in the background; FavIconChanged tells when it has arrived.
    /// </summary>
    public class BookMarkInfo
    {
        private string _url;
        private readonly bool _loadFavIcon;

        public event EventHandler FavIconChanged;

        public BookMarkType Type { get; set; }

        public string ID { get; set; }

        public string Name { get; set; }

        public int Index { get; set; }

        public List<BookMarkInfo> List { get; private set; }

        public Image FavIcon { get; private set; }

        /// <summary>
        /// Setting another address of a page fetches that site's icon again.
        /// </summary>
        public string URL
        {
            get { return _url; }
            set
            {
                bool changed = _url != value;
                _url = value;
                if (changed && _loadFavIcon && Type != BookMarkType.Group)
                    ThreadPool.QueueUserWorkItem(LoadFavIcon, value);
            }
        }

        public BookMarkInfo(BookMarkType type, string id, string name, string url, bool loadFavIcon, int index)
        {
            Type = type;
            ID = id;
            Name = name;
            Index = index;
            List = new List<BookMarkInfo>();
            _loadFavIcon = loadFavIcon;
            URL = url;
        }

        private void LoadFavIcon(object state)
        {
            Uri uri;
            if (!Uri.TryCreate(state as string, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return;

            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] data = client.DownloadData(new Uri(uri, "/favicon.ico"));
                    using (MemoryStream stream = new MemoryStream(data))
                    {
                        FavIcon = new Bitmap(Image.FromStream(stream), 16, 16);
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.DLog.DEBUG("[BookMarkInfo.LoadFavIcon] {0}: {1}", uri, ex.Message);
                return;
            }

            if (_url == (string)state && FavIconChanged != null)
                FavIconChanged(this, EventArgs.Empty);
        }
    }
}
