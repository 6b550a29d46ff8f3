/*
 * Converts a main page's settings to and from JSON text with short keys, using the
 * Dorverix.Net.Json parser and value types. Read parses the text into a root object collection and
 * copies each keyed value into a new MainPageInfo. It builds a nested TreePageInfo or ListPageInfo
 * only when the page type names it. Write emits the same keys and appends the nested object under
 * the same condition. Each nested class reads and writes its own sub-object, and the sub-object's
 * name ("tree" or "list") is both the key MainPageInfo.Read looks up and the name
 * TreePageInfo.Read checks.
 */
using System;
using System.Collections.Generic;
using Dorverix.Net.Json;
using System.Drawing;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// Holds one main page's display and behaviour settings, with static Read and Write for its
    /// JSON form.
    /// </summary>
    internal class MainPageInfo    
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Hint { get; set; }
        public string Icon { get; set; }
        public string IconSilver { get; set; }
        public string IconPath { get; set; }   // file path of icon
        public string BackgroundImage { get; set; } // background resource image
        public ContentAlignment BackgroundImageAlign { get; set; }
        public string BackgroundImagePath { get; set; } // file path of background
        /// <summary>
        /// True whenever BackgroundImagePath holds any non-empty text; null and empty both count as
        /// not local.
        /// </summary>
        public bool IsBackgroundImageLocal => !string.IsNullOrEmpty(BackgroundImagePath);
        public bool IsConnectToDataManager { get; set; }
        public string PageType { get; set; }
        public bool ShowToolTip { get; set; }
        public bool ShowCaption { get; set; }
        /// <summary>
        /// Set by Read only when PageType is "tree" in any letter case and the JSON has a tree
        /// object; otherwise it stays null.
        /// </summary>
        public TreePageInfo Tree { get; set; }
        /// <summary>
        /// Set by Read only when PageType is "list" in any letter case and the JSON has a list
        /// object; otherwise it stays null.
        /// </summary>
        public ListPageInfo List { get; set; }

        public static MainPageInfo Read(string value)
        {
            var parser = new JsonTextParser();
            var node = parser.Parse(value);
            // The cast throws InvalidCastException if the parsed root is not an object collection,
            // such as a bare array or value.
            var nodeCollection = (JsonObjectCollection)node;
            MainPageInfo page = new MainPageInfo();

            page.Name = JsonUtil.GetStringValue(nodeCollection["n"]);
            page.Caption = JsonUtil.GetStringValue(nodeCollection["c"]);
            page.Hint = JsonUtil.GetStringValue(nodeCollection["h"]);
            page.Icon = JsonUtil.GetStringValue(nodeCollection["i"]);
            page.IconSilver = JsonUtil.GetStringValue(nodeCollection["ic"]);
            page.IconPath = JsonUtil.GetStringValue(nodeCollection["ip"]);
            page.BackgroundImage = JsonUtil.GetStringValue(nodeCollection["b"]);
            page.BackgroundImagePath = JsonUtil.GetStringValue(nodeCollection["bp"]);
            // BottomRight is passed as the second argument. The alignment is parsed only when the
            // result is non-empty; otherwise BackgroundImageAlign keeps its default.
            string imageAlign = JsonUtil.GetStringValue(nodeCollection["ba"], "BottomRight");
            if (!string.IsNullOrEmpty(imageAlign))
            {
                // Enum.Parse is case-sensitive here and throws ArgumentException for a name that
                // is not a ContentAlignment member; a stored "MiddleCenter" yields
                // ContentAlignment.MiddleCenter.
                ContentAlignment align = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), imageAlign);
                page.BackgroundImageAlign = align;
            }
            page.IsConnectToDataManager = JsonUtil.GetBooleanValue(nodeCollection["cd"]);
            page.PageType = JsonUtil.GetStringValue(nodeCollection["t"]);
            page.ShowToolTip = JsonUtil.GetBooleanValue(nodeCollection["st"]);
            page.ShowCaption = JsonUtil.GetBooleanValue(nodeCollection["sc"]);

            // The page type is matched case-insensitively, so "Tree" and "TREE" both select this
            // branch. Because of the else-if, at most one of Tree and List is filled, and a page
            // of any other type gets neither.
            if (string.Compare(page.PageType, "tree", true) == 0 && nodeCollection["tree"] != null)
            {
                TreePageInfo tree = new TreePageInfo();
                tree.Read(nodeCollection["tree"]);
                page.Tree = tree;
            }
            else if (string.Compare(page.PageType, "list", true) == 0 && nodeCollection["list"] != null)
            {
                ListPageInfo list = new ListPageInfo();
                list.Read(nodeCollection["list"]);
                page.List = list;
            }

            return page;
        }

        public static string Write(MainPageInfo page)
        {
            JsonObjectCollection nodeCollection = new JsonObjectCollection();
            // Most string fields are coalesced, so a null property is written as an empty string
            // rather than passed as null.
            nodeCollection.Add(new JsonStringValue("n", page.Name ?? string.Empty));
            nodeCollection.Add(new JsonStringValue("c", page.Caption ?? string.Empty));
            nodeCollection.Add(new JsonStringValue("h", page.Hint ?? string.Empty));
            nodeCollection.Add(new JsonStringValue("i", page.Icon ?? string.Empty));
            nodeCollection.Add(new JsonStringValue("ic", page.IconSilver ?? string.Empty));
            nodeCollection.Add(new JsonStringValue("ip", page.IconPath ?? string.Empty));
            nodeCollection.Add(new JsonStringValue("b", page.BackgroundImage));
            nodeCollection.Add(new JsonStringValue("bp", page.BackgroundImagePath ?? string.Empty));
            // Written as the enum name through ToString, for example "BottomRight", which is the
            // form Enum.Parse in Read accepts.
            nodeCollection.Add(new JsonStringValue("ba", page.BackgroundImageAlign.ToString()));
            nodeCollection.Add(new JsonBooleanValue("cd", page.IsConnectToDataManager));
            nodeCollection.Add(new JsonStringValue("t", page.PageType ?? string.Empty));
            nodeCollection.Add(new JsonBooleanValue("st", page.ShowToolTip));
            nodeCollection.Add(new JsonBooleanValue("sc", page.ShowCaption));

            // The nested object is written only when PageType matches and the child exists, so a
            // Tree set on a page whose type is "list" is left out of the output.
            if (string.Compare(page.PageType, "tree", true) == 0 && page.Tree != null)
            {
                nodeCollection.Add(page.Tree.Write());
            }
            if (string.Compare(page.PageType, "list", true) == 0 && page.List != null)
            {
                nodeCollection.Add(page.List.Write());
            }

            // Returns the serialized text of the whole collection, including any nested tree or
            // list object added above.
            return nodeCollection.ToString();
        }

        /// <summary>
        /// Options for a tree-type page, read from and written to a sub-object named "tree".
        /// </summary>
        internal class TreePageInfo
        {
            public bool IsOrgGroupEventHandle { get; set; }
            public bool IsOrgUserEventHandle { get; set; }
            public bool IsOrgNotiEventHandle { get; set; }
            public string GroupRootValue { get; set; }
            public string GroupTopValue { get; set; }
            public bool HasRootGroup { get; set; }
            public bool UseMyGroupId { get; set; }
            public bool AllowNodeMove { get; set; }
            public bool AllowNodeSortMove { get; set; }
            public bool MultiSelect { get; set; }
            /// <summary>
            /// Filled only by Read from the comma-separated ContextEvent. Write never serializes
            /// it, and it stays null when ContextEvent is empty.
            /// </summary>
            public List<string> ContextEventList { get; private set; }
            public string ContextEvent { get; set; }
            public bool GroupEditable { get; set; }
            public bool UserEditable { get; set; }

            /// <summary>
            /// Does nothing unless the object is non-null and named "tree" in any letter case; in
            /// that case every property keeps its current value.
            /// </summary>
            public void Read(JsonObject jsonObj)
            {
                if (jsonObj != null && string.Compare(jsonObj.Name, "tree", true) == 0)
                {
                    var node = (JsonObjectCollection)jsonObj;
                   
                    // The three event-handle flags and HasRootGroup pass true as the second
                    // argument, UseMyGroupId and AllowNodeSortMove pass false, and the other flags
                    // pass none.
                    IsOrgGroupEventHandle = JsonUtil.GetBooleanValue(node["ige"], true);
                    IsOrgUserEventHandle = JsonUtil.GetBooleanValue(node["iue"], true);
                    IsOrgNotiEventHandle = JsonUtil.GetBooleanValue(node["ine"], true);
                    GroupRootValue = JsonUtil.GetStringValue(node["grv"]);
                    GroupTopValue = JsonUtil.GetStringValue(node["gtv"]);
                    HasRootGroup = JsonUtil.GetBooleanValue(node["hrg"], true);
                    UseMyGroupId = JsonUtil.GetBooleanValue(node["umg"], false);
                    AllowNodeMove = JsonUtil.GetBooleanValue(node["anm"]);
                    AllowNodeSortMove = JsonUtil.GetBooleanValue(node["asm"], false);
                    MultiSelect = JsonUtil.GetBooleanValue(node["ms"]);
                    ContextEvent = JsonUtil.GetStringValue(node["ce"]);
                    GroupEditable = JsonUtil.GetBooleanValue(node["ge"]);
                    UserEditable = JsonUtil.GetBooleanValue(node["ue"]);
                    if (!string.IsNullOrEmpty(ContextEvent))
                    {
                        // Empty pieces are dropped, so "open,,close," becomes ["open","close"].
                        // Pieces are not trimmed, so "a, b" keeps the leading space in " b".
                        var ss = ContextEvent.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        ContextEventList = new List<string>(ss);
                    }
                }
            }

            public JsonObject Write()
            {
                JsonObjectCollection nodeCollection = new JsonObjectCollection();
                // The name must be "tree" so that MainPageInfo.Read finds the object by key and
                // TreePageInfo.Read accepts it.
                nodeCollection.Name = "tree";
                nodeCollection.Add(new JsonBooleanValue("ige", IsOrgGroupEventHandle));
                nodeCollection.Add(new JsonBooleanValue("iue", IsOrgUserEventHandle));
                nodeCollection.Add(new JsonBooleanValue("ine", IsOrgNotiEventHandle));
                nodeCollection.Add(new JsonStringValue("grv", GroupRootValue));
                nodeCollection.Add(new JsonStringValue("gtv", GroupTopValue));
                nodeCollection.Add(new JsonBooleanValue("hrg", HasRootGroup));
                nodeCollection.Add(new JsonBooleanValue("umg", UseMyGroupId));
                nodeCollection.Add(new JsonBooleanValue("anm", AllowNodeMove));
                nodeCollection.Add(new JsonBooleanValue("asm", AllowNodeSortMove));
                nodeCollection.Add(new JsonBooleanValue("ms", MultiSelect));
                nodeCollection.Add(new JsonStringValue("ce", ContextEvent));
                nodeCollection.Add(new JsonBooleanValue("ge", GroupEditable));
                nodeCollection.Add(new JsonBooleanValue("ue", UserEditable));

                return nodeCollection;
            }
        }

        /// <summary>
        /// Sub-object for a list-type page; it carries no properties.
        /// </summary>
        internal class ListPageInfo
        {
            /// <summary>
            /// Ignores its argument and changes nothing.
            /// </summary>
            public void Read(JsonObject jsonObj)
            {

            }

            public JsonObject Write()
            {
                JsonObjectCollection nodeCollection = new JsonObjectCollection();
                // Named "list" so MainPageInfo.Read finds it under that key; the object has no
                // members.
                nodeCollection.Name = "list";


                return nodeCollection;
            }
        }
    }
}
