/*
 * Keeps a list of DecoTreeInfo items, plus a title text and an HTML description, and loads or
 * saves them as an XML file. ReadXml scans the file for a deco-infos element and takes its text
 * attribute. ReadDecoTreeInfoXml then walks that element's children, adding each deco-info through
 * DecoTreeInfo.ReadXml and keeping the desc element as the description. WriteXml replaces the file
 * with root > deco-infos, holding the text attribute, a desc CDATA block and then each item as
 * written by DecoTreeInfo.WriteXml. Reading appends to the current list and does not clear it
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;


namespace Dorverix.CafeMessenger.Data
{
    public sealed class DecoTreeInfoCollection : CollectionBase
    {
        /// <summary>
        /// Reading uses this name to find the element to parse and as one of the names that stop
        /// the child loop. Writing uses it as the element name.
        /// </summary>
        private const string TAG_NAME = "deco-infos";

        public string Path {
            get;
            set;
        }
        public string FileName {
            get;
            set;
        }

        /// <summary>
        /// The two parts are joined with no separator, so Path must end with one. For example,
        /// "C:\deco\" and "a.xml" give "C:\deco\a.xml".
        /// </summary>
        public string FullName {
            get {
                return this.Path + this.FileName;
            }
        }

        public string Text {
            get;
            set;
        }

        /// <summary>
        /// HTML 형태로 설명을 가진다.
        /// </summary>
        public string DescriptionHtml {
            get;
            set;
        }

        #region CollectionBase
        public int Add(DecoTreeInfo value)
        {
            int re = this.List.Add(value);
            return re;
        }


        public void Remove(DecoTreeInfo value)
        {
            this.List.Remove(value);
        }

        public bool Containse(DecoTreeInfo value)
        {
            return this.List.Contains(value);
        }

        public int IndexOf(DecoTreeInfo value)
        {
            return this.List.IndexOf(value);
        }

        /// <summary>
        /// Scans the list in order and returns the first item whose ID matches, or null if none
        /// does. A later item with the same ID is never returned.
        /// </summary>
        public DecoTreeInfo Find(int id)
        {
            DecoTreeInfo re = null;
            foreach (DecoTreeInfo info in this.List) {
                if(info.ID == id) {
                    re = info;
                    break;
                }
            }
            return re;
        }
        #endregion

        #region Read XML

        public void ReadXml()
        {
            this.ReadXml(this.FullName);
        }

        /// <summary>
        /// If the file is missing, the method returns silently. If opening the file fails, the
        /// error is logged and the method returns. In both cases the collection stays as it was.
        /// </summary>
        public void ReadXml(string fileName)
        {
            if(!File.Exists(fileName)) {
                return;
            }
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);            
            FileStream stream = null;
            try {
                stream = fileInfo.OpenRead();
            } catch(Exception ee) {
                LogUtil.DLog.ERROR(string.Format("DecoTreeInfoCollection.ReadXml L1 / Exception: {0}", ee));
                return;
            }
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;
            
            using(XmlReader reader = XmlReader.Create(stream, settings)){
                reader.MoveToContent();
                while(reader.Read()) {
                    // Self-closing elements are skipped, so an empty deco-infos element sets no
                    // text and adds no items.
                    if(reader.NodeType != XmlNodeType.Element || reader.IsEmptyElement) {
                        continue;
                    }
                    switch(reader.Name) {
                    case DecoTreeInfoCollection.TAG_NAME:
                        {
                            this.Text = reader.GetAttribute("text");
                            this.ReadDecoTreeInfoXml(reader);
                        }
                        break;
                    }
                }
                try {
                    reader.Close();
                } catch(Exception ee) {
                    LogUtil.DLog.ERROR(string.Format("DecoTreeInfoCollection.ReadXml L2 Exception: {0}", ee));
                }
            }
            stream.Close();
            stream.Dispose();
        }


        private void ReadDecoTreeInfoXml(XmlReader reader)
        {
            // Steps past the deco-infos start tag onto its first child. The loop ends when the
            // current node is named deco-infos (its end tag), root or desc. It depends on the case
            // bodies to move the reader forward.
            reader.Read();
            do {
                switch(reader.Name) {
                case "deco-info":
                    {
                        DecoTreeInfo info = DecoTreeInfo.ReadXml(reader);
                        this.Add(info);
                    }
                    break;
                case "desc":
                    {
                        string rr = reader.ReadElementString();
                        // Removes the CDATA markers only when they appear as literal text. For
                        // example, "![CDATA[<b>x</b>]]" has 18 characters, and Substring(8, 8)
                        // leaves "<b>x</b>". A real CDATA section already comes back from
                        // ReadElementString without its markers.
                        bool dddd = (rr.Length > 8 && rr[0] == '!' && rr[1] == '[');
                        if(dddd) {
                            dddd = rr.Substring(0, 8).Equals("![CDATA[");
                            if(dddd) {
                                rr = rr.Substring(8, rr.Length - 10);
                            }
                        }
                        this.DescriptionHtml = rr;
                    }
                    break;
                }
            } while(reader.Name != DecoTreeInfoCollection.TAG_NAME && reader.Name != "root" && reader.Name != "desc");
        }
        #endregion
        #region Write XML
        public void WriteXml()
        {
            this.WriteXml(this.FullName);
        }
        /// <summary>
        /// Any existing file is deleted and a missing directory is created, so each save writes a
        /// fresh UTF-8 file indented with four spaces.
        /// </summary>
        public void WriteXml(string fileName)
        {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);
            if(fileInfo.Exists) {
                fileInfo.Delete();
            }
            if(!System.IO.Directory.Exists(fileInfo.DirectoryName)) {
                System.IO.Directory.CreateDirectory(fileInfo.DirectoryName);
            }

            FileStream stream = fileInfo.Create();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.IndentChars = "    ";
            settings.ConformanceLevel = ConformanceLevel.Auto;
            using(XmlWriter writer = XmlWriter.Create(stream, settings)) {

                writer.WriteStartElement("root");
                writer.WriteStartElement(DecoTreeInfoCollection.TAG_NAME);
                writer.WriteAttributeString("text", this.Text);

                writer.WriteStartElement("desc");
                // The description is written as CDATA, so its HTML markup is kept as text and not
                // parsed as XML.
                writer.WriteCData(this.DescriptionHtml);
                writer.WriteEndElement();
                // Flushing after each item pushes that item's output to the stream before the next
                // item is written.
                foreach(DecoTreeInfo info in this.List) {
                    DecoTreeInfo.WriteXml(writer, info);
                    writer.Flush();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                // The writer is closed inside the using block so that a close error is logged and
                // not thrown. The stream is closed only after the writer.
                try {
                    writer.Close();
                } catch(Exception ee) {
                    LogUtil.DLog.ERROR(string.Format("DecoTreeInfoCollection.WriteXml Exception: {0}", ee));
                }
            } 
            stream.Close();
            stream.Dispose();
            return;
        }       

        #endregion
    }
}
