using System;
using System.Drawing;
using System.IO;
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// The user's skin colour, kept as JSON ({"skinColor": ARGB}) in the settings folder. A missing
    /// or unreadable file leaves the default colour.
    /// </summary>
    internal sealed class ThemeInfo
    {
        private const string FileName = "Theme.json";
        private static readonly Color DefaultSkinColor = Color.FromArgb(61, 161, 230);

        public ThemeInfo(string path)
        {
            Path = path;
            SkinColor = DefaultSkinColor;
        }

        public string Path { get; set; }

        public Color SkinColor { get; set; }

        private string FullPath { get { return string.Format("{0}\\{1}", Path, FileName); } }

        internal void Read()
        {
            SkinColor = DefaultSkinColor;
            if (!File.Exists(FullPath))
            {
                return;
            }

            try
            {
                JsonObjectCollection col = JsonUtil.JsonParser(File.ReadAllText(FullPath), "ThemeInfo.Read");
                if (col != null && col["skinColor"] != null)
                {
                    SkinColor = Color.FromArgb(JsonUtil.GetInt32Value(col["skinColor"], DefaultSkinColor.ToArgb()));
                }
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[ThemeInfo.Read] Ex:{0}", ex);
            }
        }
    }
}
