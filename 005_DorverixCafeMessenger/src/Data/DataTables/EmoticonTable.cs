/*
 * Holds emoticon entries as DataTable rows keyed by their ID text, filled from an XML file by
 * ReadEmoticon. Alongside the rows, it keeps one dictionary from numeric ID and one from name.
 * ReadEmoticon rebuilds both and the Find methods consult them, so lookups return null until a
 * file has been read. The parameterless constructor is the only one that creates the columns and
 * the dictionaries, so the Find methods depend on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;

namespace Dorverix.CafeMessenger.Data.DataTables
{
    [ToolboxItem(false)]
    public class EmoticonTable : DataTable
    {
        public const string ColID = "ID";
        public const string ColTab = "Tab";
        public const string ColName = "Name";
        public const string ColUrl = "Url";
        public const string ColIdx = "Idx";
        public const string ColImage = "Image";

        /// <summary>
        /// These are filled only by ReadEmoticon; rows added to the table any other way are not
        /// indexed.
        /// </summary>
        private Dictionary<uint, DataRow> _dicId;
        private Dictionary<string, DataRow> _dicName;

        public EmoticonTable()
            : base()
        {
            _dicId = new Dictionary<uint, DataRow>();
            _dicName = new Dictionary<string, DataRow>();

            Columns.Add(ColID, typeof(string));
            Columns.Add(ColTab, typeof(string));
            Columns.Add(ColName, typeof(string));
            Columns.Add(ColUrl, typeof(string));
            Columns.Add(ColIdx, typeof(string));
            Columns.Add(ColImage, typeof(Object));
            // The ID column is the primary key, so a file that repeats an ID text fails to load
            // with a constraint error.
            PrimaryKey = new DataColumn[] { Columns[ColID] };
        }

        [Obsolete]
        public EmoticonTable(string tableName)
            : base(tableName)
        { }

        [Obsolete]
        public EmoticonTable(string tableName, string tableNamespace)
            : base(tableName, tableNamespace)
        { }

        [Obsolete]
        protected EmoticonTable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public DataRow FindFromId(uint id)
        {
            // Returns null rather than throwing when no row has the key.
            if (_dicId.ContainsKey(id))
            {
                return _dicId[id];
            }
            else
            {
                return null;
            }
        }

        public DataRow FindFromId(string id)
        {
            uint key;
            // Text that is not a valid unsigned number parses to 0, so "abc" finds whatever row
            // holds key 0, if one exists.
            uint.TryParse(id, out key);

            return FindFromId(key);
        }

        public DataRow FindFromName(string name)
        {
            if (_dicName.ContainsKey(name))
            {
                return _dicName[name];
            }
            else
            {
                return null;
            }
        }

        public void ReadEmoticon(string fileName)
        {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);
            // A missing file leaves the table and the lookups as they are.
            if (!fileInfo.Exists)
                return;

            _dicId.Clear();
            _dicName.Clear();

            // Pre-adding the element names lets the reader hand back the same string instances for
            // them.
            NameTable nametable = new NameTable();
            nametable.Add("images");
            nametable.Add("tab");
            nametable.Add("item");

            XmlReaderSettings settings = new XmlReaderSettings()
            {
                IgnoreComments = true,
                IgnoreWhitespace = true,
                IgnoreProcessingInstructions = true,
                NameTable = nametable,
                CloseInput = true
            };

            // These values carry over between items: an item without attributes reuses the
            // previous item's name or url.
            string currTab = string.Empty;
            string currName = string.Empty;
            string currUrl = string.Empty;
            string currData = string.Empty;

            // BeginLoadData suspends notifications, index upkeep and constraint checks while rows
            // are added. EndLoadData below restores them.
            BeginLoadData();
            using (XmlReader reader = XmlReader.Create(fileInfo.OpenRead(), settings))
            {
                // MoveToContent places the reader on the root element, so the first Read in the
                // loop moves to its first child.
                reader.MoveToContent();

                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;

                    if (reader.Name == "tab")
                    {
                        // A tab's name applies to every following item until the next tab element.
                        // GetAttribute returns null when the attribute is absent.
                        if (reader.HasAttributes)
                        {
                            currTab = reader.GetAttribute("name");
                        }
                    }
                    else if (reader.Name == "item")
                    {
                        if (reader.HasAttributes)
                        {
                            // A missing attribute comes back as null, which is why the name is
                            // checked before it is used as a dictionary key.
                            currName = reader.GetAttribute("name");
                            currUrl = reader.GetAttribute("url");
                        }

                        // Steps into the element to pick up its text, which becomes the ID; an
                        // empty item is skipped.
                        currData = string.Empty;
                        if (!reader.IsEmptyElement && reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                if (reader.HasValue)
                                {
                                    currData = reader.Value;
                                }
                            }
                        }

                        if (currData.Length == 0)
                            continue;

                        DataRow item = NewRow();
                        // Columns are set by position, in the order ID, Tab, Name and Url. Idx and
                        // Image are left empty. An item holding the text 12 gets ID "12" and
                        // lookup key 12.
                        item[0] = currData;
                        item[1] = currTab;
                        item[2] = currName;
                        item[3] = currUrl;
                        Rows.Add(item);

                        uint key;
                        // A non-numeric ID maps to key 0. A repeated numeric key or name keeps the
                        // first row found for it in the lookups.
                        uint.TryParse(currData, out key);
                        if (!_dicId.ContainsKey(key))
                            _dicId.Add(key, item);
                        if (currName != null && !_dicName.ContainsKey(currName))
                            _dicName.Add(currName, item);
                    }
                }
            }
            EndLoadData();
        }
    }
}
