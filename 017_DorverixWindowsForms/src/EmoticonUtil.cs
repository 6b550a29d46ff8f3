using System;
using System.Data;
using System.IO;
using System.Xml;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// The emoticon catalogue shared by the emoticon controls: the images in FullPath and the table
    /// of them read by Load.
    /// </summary>
    /// <remarks>
    /// The catalogue file is <c>&lt;images&gt;&lt;tab name="…"&gt;&lt;item name="…"
    /// url="…"&gt;ID&lt;/item&gt;…&lt;/tab&gt;&lt;/images&gt;</c>; an item's image is FullPath followed
    /// by its url.
    /// </remarks>
    public static class EmoticonUtil
    {
        /// <summary>
        /// Folder of the emoticon files, ending with a separator.
        /// </summary>
        public static string FullPath { get; set; } = string.Empty;

        /// <summary>
        /// File name, in FullPath, of the list of emoticon tabs.
        /// </summary>
        public static string TabFileName { get; set; }

        /// <summary>
        /// The emoticons (columns ID, Tab, Name, Url, Idx and Image, keyed by ID); null until Load
        /// finds its file.
        /// </summary>
        public static DataTable Emoticons { get; private set; }

        /// <summary>
        /// Reads the catalogue file of that name in FullPath. A missing file leaves the table as it
        /// was; an item whose ID is already listed is skipped.
        /// </summary>
        public static void Load(string fileName)
        {
            string path = (FullPath ?? string.Empty) + fileName;
            if (!File.Exists(path)) return;

            DataTable table = new DataTable("Emoticons");
            foreach (string column in new[] { "ID", "Tab", "Name", "Url", "Idx" }) table.Columns.Add(column, typeof(string));
            table.Columns.Add("Image", typeof(object));
            table.PrimaryKey = new[] { table.Columns["ID"] };

            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement tab in doc.GetElementsByTagName("tab"))
            {
                foreach (XmlElement item in tab.GetElementsByTagName("item"))
                {
                    string id = item.InnerText.Trim();
                    if (table.Rows.Find(id) != null) continue;
                    table.Rows.Add(id, tab.GetAttribute("name"), item.GetAttribute("name"), item.GetAttribute("url"));
                }
            }
            Emoticons = table;
        }

        /// <summary>
        /// Fills in the emoticon named by e.Name, written with or without its tags.
        /// </summary>
        public static void FromName(object sender, EmoticonEventArgs e)
        {
            string name = e.Name ?? string.Empty;
            EmoticonData tags = ControlPaint.Emoticon;
            if (name.Length > tags.startTag.Length + tags.endTag.Length && name.StartsWith(tags.startTag) && name.EndsWith(tags.endTag))
                name = name.Substring(tags.startTag.Length, name.Length - tags.startTag.Length - tags.endTag.Length);
            Fill(e, Find("Name", name));
        }

        /// <summary>
        /// Fills in the emoticon of id e.Id, with its name.
        /// </summary>
        public static void FromId(object sender, EmoticonEventArgs e)
        {
            DataRow row = Emoticons == null ? null : Emoticons.Rows.Find(e.Id.ToString());
            if (row != null) e.Name = (string)row["Name"];
            Fill(e, row);
        }

        private static DataRow Find(string column, string value)
        {
            if (Emoticons == null) return null;
            foreach (DataRow row in Emoticons.Rows)
            {
                if (string.Equals(row[column] as string, value)) return row;
            }
            return null;
        }

        /// <summary>
        /// Sets the id and, when the image file exists, the image path.
        /// </summary>
        private static void Fill(EmoticonEventArgs e, DataRow row)
        {
            if (row == null) return;
            uint id;
            if (uint.TryParse((string)row["ID"], out id)) e.Id = id;
            string image = (FullPath ?? string.Empty) + row["Url"];
            if (File.Exists(image)) e.ImageName = image;
        }
    }
}
