/*
 * Keeps a screen rectangle for each user, keyed by user id and user type, and saves these
 * rectangles to an XML settings file and loads them back. FloatingInfo turns one record into a
 * floatingInfo element and back, using a fixed attribute list that is built once in its static
 * constructor. FloatingInfoCollection owns the list of records. On write it produces root, then
 * any subclass output, then a floatings element that holds one child per record. On read it finds
 * each non-empty floatings element and hands each floatingInfo child to FloatingInfo.ReadXml,
 * appending the results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Data
{
    internal class FloatingInfo : TinyFloatingInfo
    {
        public const string TAG_NAME = "floatingInfo";

        public const string ATTR_USER_ID  = "uID";
        public const string ATTR_USER_TY  = "uTY";
        public const string ATTR_LOCATION = "location";
        public const string ATTR_SIZE     = "size";

        /// <summary>
        /// Holds the attribute names in a fixed order, filled once by the static constructor, so
        /// ReadXml and WriteXml walk the same four names in the same order.
        /// </summary>
        static List<string> attributeList;

        /// <summary>
        /// 左上の座標
        /// </summary>
        public Point Location { get; set; }
        /// <summary>
        /// 大きさ
        /// </summary>
        public Size Size { get; set; }

        /// <summary>
        /// 左端
        /// </summary>
        public int Left
        {
            get { return Location.X; }
        }

        /// <summary>
        /// 上端
        /// </summary>
        public int Top
        {
            get { return Location.Y; }
        }

        /// <summary>
        /// 右端
        /// </summary>
        public int Right
        {
            // Right and Bottom are the far edges, location plus size: Location (10,20) with Size
            // (100,50) gives Right 110 and Bottom 70.
            get { return Location.X + Size.Width; }
        }

        /// <summary>
        /// 下端
        /// </summary>
        public int Bottom
        {
            get { return Location.Y + Size.Height; }
        }

        /// <summary>
        /// 幅
        /// </summary>
        public int Width
        {
            get { return Size.Width; }
        }

        /// <summary>
        /// 高さ
        /// </summary>
        public int Height
        {
            get { return Size.Height; }
        }

        static FloatingInfo()
        {
            XmlAttributeInit();
        }

        private static void XmlAttributeInit()
        {
            attributeList = new List<string>();

            attributeList.Add(ATTR_USER_ID);
            attributeList.Add(ATTR_USER_TY);
            attributeList.Add(ATTR_LOCATION);
            attributeList.Add(ATTR_SIZE);
        }

        /// <summary>
        /// Used by ReadXml, so any attribute that is absent from the element leaves Location and
        /// Size at their default of (0,0).
        /// </summary>
        public FloatingInfo() : base() { }

        public FloatingInfo(
            string id,
            UserType type,
            int    x,
            int    y,
            int    width,
            int    height
            ) : base(id, type)
        {
            this.Location = new Point(x, y);
            this.Size     = new Size(width, height);
        }

        /// <summary>
        /// The reader must be positioned on a floatingInfo element. Attributes that are missing or
        /// empty are skipped, and the record is built from whatever remains. The method ends by
        /// advancing the reader one node, so the caller's loop continues past this element.
        /// </summary>
        public static FloatingInfo ReadXml( System.Xml.XmlReader reader )
        {
            FloatingInfo floating = new FloatingInfo();

            string value;

            int width = 0;
            int height = 0;
            int left = 0;
            int top = 0;
            string[] dest;
            int parseInt;

            foreach (var attr in attributeList)
            {
                value = reader.GetAttribute(attr);
                if (string.IsNullOrEmpty(value)) { continue; }

                switch (attr)
                {
                    case ATTR_USER_ID:
                        floating.uID = value;
                        break;

                    case ATTR_USER_TY:
                        // Set before parsing, so a value that is not an integer leaves uTY as
                        // (UserType)255 rather than the default.
                        floating.uTY = (UserType)byte.MaxValue;
                        if (!int.TryParse(value, out parseInt))
                        {
                            break;
                        }
                        try
                        {
                            // The cast to byte keeps only the low 8 bits unless the build checks
                            // for overflow (300 would become 44). If an exception is thrown, it is
                            // logged and uTY stays 255.
                            floating.uTY = (UserType)(byte)parseInt;
                        }
                        catch (Exception e)
                        {
                            Dorverix.CafeMessenger.LogUtil.DLog.ERROR(string.Format("{0} Exception: {1}",
                                                                    "FloatingInfo.ReadXml",
                                                                    e));
                        }

                        break;

                    case ATTR_LOCATION:
                        // Expects "x,y". RemoveEmptyEntries makes "10,,20" split into two parts.
                        // Any other count leaves Point.Empty, and a part that fails int.TryParse
                        // becomes 0, so "abc,5" gives (0,5).
                        dest = value.Split(
                            new String[] { "," },
                            StringSplitOptions.RemoveEmptyEntries);
                        floating.Location = Point.Empty;

                        if (dest.Length != 2)
                        {
                            break;
                        }

                        int.TryParse(dest[0], out left);
                        int.TryParse(dest[1], out top);

                        floating.Location = new Point(left, top);
                        break;

                    case ATTR_SIZE:
                        dest = value.Split(
                            new String[] { "," },
                            StringSplitOptions.RemoveEmptyEntries);
                        // Parsed the same way as location: exactly two comma-separated parts,
                        // otherwise Size.Empty, and a part that fails to parse becomes 0.
                        floating.Size = Size.Empty;

                        if (dest.Length != 2)
                        {
                            break;
                        }

                        int.TryParse(dest[0], out width);
                        int.TryParse(dest[1], out height);

                        floating.Size = new Size(width, height);
                        break;
                }
            }
            reader.Read();

            return floating;
        }

        /// <summary>
        /// Writes all four attributes for every item, the user type as its integer value, and
        /// location and size as "x,y" text that ReadXml splits back apart.
        /// </summary>
        public static void WriteXml( System.Xml.XmlWriter writer, FloatingInfo item )
        {
            writer.WriteStartElement(FloatingInfo.TAG_NAME);

            string value;
            foreach (var attr in attributeList)
            {
                switch (attr)
                {
                    case ATTR_USER_ID:
                        writer.WriteAttributeString(attr, item.uID);
                        break;

                    case ATTR_USER_TY:
                        writer.WriteAttributeString(attr, ((int)item.uTY).ToString());
                        break;

                    case ATTR_LOCATION:
                        value = string.Format("{0},{1}", item.Left, item.Top);
                        writer.WriteAttributeString(attr, value);
                        break;

                    case ATTR_SIZE:
                        value = string.Format("{0},{1}", item.Width, item.Height);
                        writer.WriteAttributeString(attr, value);
                        break;
                }
            }
            writer.WriteEndElement();
        }

    }


    /// <summary>
    /// Path is joined to the file name by plain concatenation, so it needs a trailing separator:
    /// "settings/" gives "settings/floating.xml", while "settings" gives "settingsfloating.xml".
    /// </summary>
    internal class FloatingInfoCollection : CollectionBase
    {
        const string FILE_NAME = "floating.xml";
        const string TAG_NAME = "floatings";

        public string Path { get; set; }

        public string DefaultFileName
        {
            get { return Path + FILE_NAME; }
        }

        public int Add(FloatingInfo value)
        {
            // Returns the index at which the item was inserted.
            int ret = List.Add(value);
            return ret;
        }

        public void Remove(FloatingInfo value)
        {
            List.Remove(value);
        }

        public bool Containse(FloatingInfo value)
        {
            return List.Contains(value);
        }

        public int IndexOf(FloatingInfo value)
        {
            return List.IndexOf(value);
        }

        #region read

        public void ReadXml()
        {
            ReadXml(DefaultFileName);
        }

        /// <summary>
        /// A missing file returns quietly, leaving the list unchanged. Loaded items are appended
        /// without clearing the list first, so reading twice duplicates entries. A failure to open
        /// or parse the file is logged, not thrown, and items read before a parse failure stay in
        /// the list.
        /// </summary>
        public void ReadXml( string fileName )
        {
            if (!System.IO.File.Exists(fileName)) { return; }

            var fileInfo = new System.IO.FileInfo(fileName);
            System.IO.FileStream fileStream = null;

            try
            {
                fileStream = fileInfo.OpenRead();
            }
            catch (Exception e)
            {
                Dorverix.CafeMessenger.LogUtil.DLog.ERROR(string.Format("{0} Exception #1: {1}",
                                                        "FloatingInfoCollection.ReadXml",
                                                        e));
                return;
            }

            var settings = new System.Xml.XmlReaderSettings {
                IgnoreComments = true,
                IgnoreWhitespace = true
            };

            try
            {
                using (var reader = System.Xml.XmlReader.Create(fileStream, settings))
                {
                    reader.MoveToContent();

                    // Every node is visited, but only a floatings element with children triggers
                    // ReadFloatingXml. An empty floatings element has nothing to read.
                    while (reader.Read())
                    {
                        if (reader.NodeType == System.Xml.XmlNodeType.Element
                            && !reader.IsEmptyElement
                            && reader.Name == TAG_NAME)
                        {
                            ReadFloatingXml(reader);
                        }
                    }

                    try
                    {
                        reader.Close();
                        fileStream.Close();
                        fileStream.Dispose();
                    }
                    catch (Exception e)
                    {
                        Dorverix.CafeMessenger.LogUtil.DLog.ERROR(string.Format("{0} Exception #2: {1}",
                                                                "FloatingInfoCollection.ReadXml",
                                                                e));
                    }
                }
            }
            catch (Exception e)
            {
                Dorverix.CafeMessenger.LogUtil.DLog.ERROR(string.Format("{0} Exception #3: {1}",
                                                        "FloatingInfoCollection.ReadXml",
                                                        e));
            }
        }

        /// <summary>
        /// Steps inside floatings, then loads each floatingInfo child and skips any other node. The
        /// loop stops when the reader reaches a node named floatings, which is normally the end
        /// tag, or one named root.
        /// </summary>
        void ReadFloatingXml(System.Xml.XmlReader reader)
        {
            reader.Read();

            do
            {
                if (string.Equals(reader.Name, FloatingInfo.TAG_NAME))
                {
                    var info = FloatingInfo.ReadXml(reader);
                    Add(info);
                }
                else
                {
                    // Skip moves past the whole current node, including its children, so an
                    // unknown element cannot be mistaken for a record.
                    reader.Skip();
                }
            }
            while (reader.Name != TAG_NAME && reader.Name != "root");
        }

        #endregion read ----


        #region write

        /// <summary>
        /// Does nothing when Core.CoreUtils.SettingPath is empty. The target file itself, however,
        /// is built from this collection's Path.
        /// </summary>
        public void WriteXml()
        {
            if (string.IsNullOrEmpty(Core.CoreUtils.SettingPath))
            {
                return;
            }

            WriteXml(DefaultFileName);
        }

        public void WriteXml(
            string fileName
            )
        {
            // Any existing file is deleted and then created again, and a missing directory is
            // created first, so each save replaces the whole file.
            var fileInfo = new System.IO.FileInfo(fileName);
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }

            if (!System.IO.Directory.Exists(fileInfo.DirectoryName))
            {
                System.IO.Directory.CreateDirectory(fileInfo.DirectoryName);
            }

            var fileStream = fileInfo.Create();
            var settings = new System.Xml.XmlWriterSettings
            {
                Encoding = System.Text.Encoding.UTF8,
                Indent = true,
                IndentChars = "    ",
                ConformanceLevel = System.Xml.ConformanceLevel.Auto
            };

            // The resulting layout is root, then the output of WriteXmlValue, then floatings with
            // one floatingInfo per record, which matches what ReadXml scans for.
            using (var writer = System.Xml.XmlWriter.Create(fileStream, settings))
            {
                writer.WriteStartElement("root");

                WriteXmlValue(writer);

                writer.WriteStartElement(TAG_NAME);

                foreach (FloatingInfo info in List)
                {
                    FloatingInfo.WriteXml(writer, info);
                    // Flushing after each item pushes that record's output to the stream before
                    // the next one is written.
                    writer.Flush();
                }

                writer.WriteEndElement();
                writer.WriteEndElement();

                try
                {
                    writer.Close();
                    fileStream.Close();
                    fileStream.Dispose();
                }
                catch (Exception e)
                {
                    Dorverix.CafeMessenger.LogUtil.DLog.ERROR(string.Format("{0} Exception #1: {1}",
                                                            "FloatingInfoCollection.WriteXml",
                                                            e));
                }
            }
        }

        /// <summary>
        /// Empty hook that subclasses can override to write extra elements inside root before
        /// floatings. ReadXml passes over such elements, because it acts only on floatings.
        /// </summary>
        protected virtual void WriteXmlValue(System.Xml.XmlWriter writer)
        {
        }
        #endregion write ----

    }
}
