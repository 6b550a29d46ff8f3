/*
 * Holds client-side data helpers: sort descriptors for list columns, parsing of startup arguments
 * into auto-login options, per-status flags, and the template that builds the connection summary
 * text shown above the friend list. StartupAction turns the command line into a key/value table
 * once, in its constructor, and ApplyStartupAction then picks a login option from the T key.
 * ViewTypeInfo keeps an ordered list of Element parts. It round-trips through a JSON object whose
 * f field carries those parts as an XML fragment, and GetValue joins the text of each part for a
 * given data row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Cafe.Lib.Logger;

using Gallatia.Windows.Forms;

using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Tools;

namespace Dorverix.CafeMessenger.Data
{
    using Net = Dorverix.Net;
    #region << SortInfo >>

    /// <summary>
    ///     list 항목을 정렬하기 위한 class
    /// </summary>
    internal sealed class SortInfo : ICloneable
    {
        public SmartColumnHeader SortColumHeader { get; set; }
        public SortOrder SortOrder { get; set; }

        /// <summary>
        /// Builds an ORDER BY style fragment such as "Name DESC" from the column name.
        /// SortOrder.None is written as ASC, so a column with no order sorts ascending. A missing
        /// header or column name yields an empty string.
        /// </summary>
        public override string ToString()
        {
            var result = string.Empty;

            if (SortColumHeader == null || SortColumHeader.ColumnName == null) return result;

            result = SortColumHeader.ColumnName;

            switch (SortOrder)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    result += " ASC";
                    break;

                case SortOrder.Descending:
                    result += " DESC";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Shallow copy: the clone shares the same SmartColumnHeader object, so a change made to
        /// the header through one copy is seen by the other.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    #endregion << SortInfo >>

    #region << RunOptionBase - AutoLoginOption - StartupAction >>

    /// <summary>
    /// Result of reading the startup arguments. RunType says which login path was chosen, Exception
    /// carries a failure, and RunType None means no automatic action.
    /// </summary>
    internal class RunOptionBase
    {
        private readonly RunOptionType _runType;
        private bool _hasError;
        private Exception _exception;

        internal bool HasError
        {
            get { return _hasError; }
        }

        internal RunOptionType RunType
        {
            get { return _runType; }
        }

        /// <summary>
        /// Returns a new RunType None instance on every read, so callers can set Exception or Tag
        /// on it without affecting other results.
        /// </summary>
        internal static RunOptionBase Empty
        {
            get
            {
                var option = new RunOptionBase(RunOptionType.None);
                return option;
            }
        }

        internal Exception Exception
        {
            get { return _exception; }
            // Null is ignored. Once a non-null exception is stored, HasError stays true and cannot
            // be cleared.
            set
            {
                if (value == null) return;
                _hasError = true;
                _exception = value;
            }
        }

        internal object Tag { get; set; }

        internal RunOptionBase(RunOptionType runType)
        {
            _runType = runType;
        }
    }

    internal class AutoLoginOption : RunOptionBase
    {
        private readonly string _id;
        private readonly string _pwd;
        private readonly LoginType _loginType;

        public string Id
        {
            get { return _id; }
        }

        public string Password
        {
            get { return _pwd; }
        }

        internal LoginType Type
        {
            get { return _loginType; }
        }

        public AutoLoginOption(string id, string pwd)
            : this(RunOptionType.Auto, id, pwd)
        {
        }

        /// <summary>
        /// Leaves Type at its default LoginType value; only the overload that takes a LoginType
        /// sets it.
        /// </summary>
        public AutoLoginOption(RunOptionType runType, string id, string pwd)
            : base(runType)
        {
            _id = id;
            _pwd = pwd;
        }

        /// <summary>
        /// Always records RunOptionType.Auto, so these constructors cannot combine another run type
        /// with a LoginType.
        /// </summary>
        public AutoLoginOption(string id, string pwd, LoginType loginType)
            : this(RunOptionType.Auto, id, pwd)
        {
            _loginType = loginType;
        }
    }

    /// <summary>
    /// Parses the startup arguments as comma-separated KEY=value pairs and turns them into a
    /// RunOptionBase that describes an automatic login.
    /// </summary>
    internal class StartupAction
    {
        /// <summary>
        /// Keys are stored upper-cased and values are stored as given. ArgumentParse fills the
        /// table during construction.
        /// </summary>
        private readonly Dictionary<string, string> _argDict = new Dictionary<string, string>();

        /// <summary>
        /// Parameter keys must stay upper-case, because ArgumentParse upper-cases every key before
        /// storing it.
        /// </summary>
        private const string ParamType = "T";
        private const string ParamUserId = "I";
        private const string ParamUserPwd = "P";
        private const string ParamMode = "M";
        private const string ParamUpdatePatch = "UPDAPPUP";

        /// <summary>
        /// Values of the T parameter. They are compared with the upper-cased argument value, so
        /// they must be upper-case as well.
        /// </summary>
        private const string TypeSSO = "SSO";
        private const string TypeShortcut = "SC";
        private const string TypeDorrodorSSO = "IBKSSO";
        private const string FastLogin = "FASTLOGIN";

        /// <summary>
        /// Null or empty input leaves the table empty. With allowSpace the arguments are joined
        /// with spaces, otherwise they are concatenated. For example {"T=SC,I=kim", ",P=1"} becomes
        /// "T=SC,I=kim,P=1" without spaces but "T=SC,I=kim ,P=1" with them. Nothing is trimmed
        /// later, so an inserted space becomes part of the neighbouring key or value.
        /// </summary>
        public StartupAction(string[] startupArgs, bool allowSpace)
        {
            if (startupArgs == null || startupArgs.Length <= 0) return;

            var startupStr = string.Empty;
            if (allowSpace)
            {
                startupStr = string.Join(" ", startupArgs);
            }
            else
            {
                startupStr = string.Concat(startupArgs);
            }
            ArgumentParse(startupStr);
        }

        /// <summary>
        /// SSO 로그인 관련한 동작을 수행한다.
        /// </summary>
        /// <returns></returns>
        public RunOptionBase ApplyStartupAction()
        {
            if (_argDict == null) return null;

            var value = string.Empty;
            // No T parameter means no automatic action, and a RunType None result is returned.
            if (!TryGetValue(ParamType, out value)) return RunOptionBase.Empty;

            var option = RunOptionBase.Empty;
            // An unrecognised T value matches no case and returns the None result created above.
            switch (value.ToUpper())
            {
                case TypeSSO:
                    var userId = string.Empty;
                    var userPwd = string.Empty;
                    var updAppUpd = string.Empty;
                    if (TryGetValue(ParamUpdatePatch, out updAppUpd)) UpdateAppPatch(updAppUpd);

                    // Both the user id and the password are required; if either is missing the
                    // result is RunType None with no error.
                    if (!TryGetValue(ParamUserId, out userId) || !TryGetValue(ParamUserPwd, out userPwd))
                        return RunOptionBase.Empty;

                    option = new AutoLoginOption(userId, userPwd, LoginType.SSO);
                    break;

                case TypeDorrodorSSO:
                    var uid = string.Empty;
                    var upw = string.Empty;
                    var ubpw = string.Empty;
                    var updAppId = string.Empty;
                    if (TryGetValue(ParamUpdatePatch, out updAppId)) UpdateAppPatch(updAppId);

                    if (!TryGetValue(ParamUserId, out uid) || !TryGetValue(ParamUserPwd, out upw))
                        return RunOptionBase.Empty;

                    var dorrodorOption = string.Empty;
                    TryGetValue(ParamMode, out dorrodorOption);

                    // Unless M equals originalPwd after trimming (a case-sensitive match), the P
                    // value must equal IdKeyGen.EnCode of the user id. On a mismatch the None
                    // result is returned with Exception set, so HasError is true.
                    if (string.IsNullOrEmpty(dorrodorOption) || !string.Equals(dorrodorOption.Trim(), "originalPwd"))
                    {
                        var dorrodorId = IdKeyGen.EnCode(uid);
                        if (!string.Equals(upw, dorrodorId))
                        {
                            option.Exception = new Exception("비정상적인 계정으로 시도된 로그인입니다.");
                            return option;
                        }
                    }

                    // This path records RunType DorrodorSso and leaves LoginType at its default.
                    option = new AutoLoginOption(RunOptionType.DorrodorSso, uid, upw);
                    break;

                case TypeShortcut:
                    var Id = string.Empty;
                    var Pwd = string.Empty;
                    if (!TryGetValue(ParamUserId, out Id)) return RunOptionBase.Empty;

                    if (!TryGetValue(ParamUserPwd, out Pwd)) return RunOptionBase.Empty;

                    option = new AutoLoginOption(RunOptionType.Shortcut, Id, Pwd);
                    break;

                case FastLogin:
                    var userid = string.Empty;
                    var passwd = string.Empty;
                    if (!TryGetValue(ParamUserId, out userid)) return RunOptionBase.Empty;

                    if (!TryGetValue(ParamUserPwd, out passwd)) return RunOptionBase.Empty;

                    option = new AutoLoginOption(RunOptionType.FastLogin, userid, passwd);
                    break;
            }

            return option;
        }

        private bool TryGetValue(string name, out string value)
        {
            return _argDict.TryGetValue(name, out value);
        }

        /// <summary>
        /// Splits on commas, then splits each piece at its first '=' only, so a value may itself
        /// contain '='. A piece without '=' gets an empty value. Dictionary.Add throws on a
        /// repeated key: in "I=a,i=b" both keys become I, so duplicate keys make the StartupAction
        /// constructor throw.
        /// </summary>
        private void ArgumentParse(string startupStr)
        {
            var splitValues = startupStr.Split(new[] { ',' });
            if (splitValues == null || splitValues.Length == 0) return;
            foreach (var startupParam in splitValues)
            {
                var splitKey = startupParam.Split(new[] { '=' }, 2);
                if (splitKey == null || splitKey.Length <= 0) continue;
                var splitValue = splitKey.Length == 2 ? splitKey[1] : "";
                _argDict.Add(splitKey[0].ToUpper(), splitValue);
            }
        }

        /// <summary>
        /// Acts only when the UPDAPPUP value is TRUE in any letter case and CafeUpdater.exe exists
        /// in the startup folder. It then replaces AutoUpdate\CafeUpdater.exe with that file after
        /// a half-second pause.
        /// </summary>
        private void UpdateAppPatch(string updAppUpd)
        {
            if (string.IsNullOrEmpty(updAppUpd)) return;

            if (!string.Equals(updAppUpd.ToUpper(), "TRUE")) return;

            var filePath = Application.StartupPath + "\\CafeUpdater.exe";
            if (System.IO.File.Exists(filePath))
                try
                {
                    var updPath = Application.StartupPath + "\\AutoUpdate\\CafeUpdater.exe";
                    System.Threading.Thread.Sleep(500);
                    // The old copy is deleted first because File.Move fails when the destination
                    // exists. Any IO error in these steps is swallowed, and the files stay as they
                    // were at the point of failure.
                    System.IO.File.Delete(updPath);
                    System.IO.File.Move(filePath, updPath);
                }
                catch (Exception)
                {
                }
        }
    }

    #endregion << RunOptionBase - AutoLoginOption - StartupAction >>

    #region << class StatusType >>

    #region << Status Information >>

    /// <summary>
    /// Fixed description of one StatusType: display text from Localizer plus three flags used by
    /// status checks.
    /// </summary>
    internal class StatusInfo
    {
        public StatusType Code { get; private set; }
        public string CodeName { get; private set; }
        public bool Useable { get; private set; }
        public bool IsOnline { get; private set; }
        public bool Visible { get; private set; }
        public string Text { get; private set; }

        internal StatusInfo(StatusType status)
        {
            Code = status;
            CodeName = Enum.GetName(typeof(StatusType), status);
            Text = Localizer.GetStatusTypeText(status);

            switch (status)
            {
                // The statuses of the messenger server (003 StatusType) a user picks while logged in.
                case StatusType.OnLine:
                case StatusType.Leave:
                case StatusType.Eat:
                case StatusType.Busy:
                case StatusType.Trip:
                case StatusType.Meeting:
                case StatusType.Vacation:
                case StatusType.DND:
                case StatusType.Dispatch:
                case StatusType.RESERVE:
                case StatusType.FREE:
                case StatusType.CHART_IN:
                    Useable = true;
                    IsOnline = true;
                    Visible = true;
                    break;

                // These statuses can be chosen and are shown, but they do not count as online.
                case StatusType.SLEEP:
                case StatusType.OTHER_WORK:
                case StatusType.OTHER_MEETING:
                    Useable = true;
                    IsOnline = false;
                    Visible = true;
                    break;

                // Not selectable, not online and hidden. Any StatusType not listed in this switch
                // also keeps all three flags false.
                case StatusType.NONE:
                case StatusType.OFFLINE:
                case StatusType.NOSAPCHAT:
                case StatusType.REST:
                case StatusType.WORK:
                case StatusType.MEETING:
                case StatusType.WHEREAVER:
                    Useable = false;
                    IsOnline = false;
                    Visible = false;
                    break;
            }
        }
    }

    /// <summary>
    /// Pairs a user's messenger status with the phone status.
    /// </summary>
    internal class StatusValue
    {
        public PhoneStatusType PhoneStatus { get; internal set; }
        public StatusType Status { get; internal set; }

        /// <summary>
        /// The online state comes from the StatusInfo that ClientUtils.GetStatusInfo looks up. If
        /// no info is found, the user counts as offline.
        /// </summary>
        public bool IsOnLine
        {
            get
            {
                var info = ClientUtils.GetStatusInfo(Status);
                if (info != null)
                {
                    return info.IsOnline;
                }
                return false;
            }
        }

        public StatusValue()
        {
        }

        /// <summary>
        /// Copy constructor; val must not be null.
        /// </summary>
        public StatusValue(StatusValue val)
        {
            Status = val.Status;
            PhoneStatus = val.PhoneStatus;
        }
    }

    #endregion << Status Information >>

    #endregion << class StatusType >>

    #region << ViewTypeInfo >>

    /// <summary>
    /// 친구리스트의 상단에 보여지는 접속현황 정보에 대한 Class
    /// </summary>

    internal sealed class ViewTypeInfo
    {
        #region << Field >>

        /// <summary>
        /// Ordered parts of the summary text; GetValue and serialization both keep this order.
        /// </summary>
        private readonly List<Element> _items;

        #endregion << Field >>

        public string Name { get; set; }
        public string Caption{ get; set; }
        public bool IsMaskedFalg { get; set; } 
        public List<Element> Items
        {
            get { return _items; }
        }

        #region << Constructor >>

        public ViewTypeInfo()
        {
            _items = new List<Element>();
        }

        #endregion << Constructor >>

        #region << Method >>

        /// <summary>
        /// 정보를 조합하여 문자열을 만듭니다.
        /// </summary>
        public string GetValue(DataRow row)
        {
            if (_items == null)
                return string.Empty;

            // Each element decides on its own whether to use the row or its static text. The
            // output is the elements' texts joined in order with no separator.
            var builder = new StringBuilder();
            foreach (var t in _items)
            {
                builder.Append(t.GetValue(row));
            }

            return builder.ToString();
        }

        #endregion << Method >>

        #region << ViewTypeInfo : Seriallize/Deserialize >>

        /// <summary>
        /// Object를 문자열로 변경합니다.
        /// </summary>
        internal string ToJsonString()
        {
            // The short keys n, m, c and f are the ones FromString reads back; f holds the element
            // list as an XML string.
            var result = new Net.Json.JsonObjectCollection();
            result.Add(new Net.Json.JsonStringValue("n", Name));
            result.Add(new Net.Json.JsonBooleanValue("m", IsMaskedFalg));
            result.Add(new Net.Json.JsonStringValue("c", Caption));
            result.Add(new Net.Json.JsonStringValue("f", FormatWriteXml()));

            return result.ToString();
        }

        /// <summary>
        /// Writes an &lt;is&gt; element with one &lt;i&gt; per item. XmlWriter escapes double
        /// quotes inside attribute values as &amp;quot;, so the Replace afterwards only turns
        /// attribute delimiters (and any XML declaration's delimiters) into single quotes. XML
        /// readers accept single quotes, so FromString can parse the result.
        /// </summary>
        internal string FormatWriteXml()
        {
            var result = new StringBuilder();
            using (var writer = System.Xml.XmlWriter.Create(result))
            {
                writer.WriteStartElement("is");
                if (_items != null)
                {
                    foreach (var item in _items)
                    {
                        item.WriteXml(writer);
                    }
                }
                writer.WriteEndElement();
                writer.Flush();
            }
            result.Replace("\"", "'");
            return result.ToString();
        }

        #endregion << ViewTypeInfo : Seriallize/Deserialize >>

        #region << Deserialize : From Xml >>

        /// <summary>
        /// XmlString을 객체로 Deserialize합니다.
        /// </summary>
        internal static ViewTypeInfo FromString(string value)
        {
            // Stays null when parsing fails before the XML is read. If an exception occurs after
            // that point, the partly filled object is still returned.
            ViewTypeInfo result = null;

            try
            {
                var reader = new Net.Json.JsonTextParser();

                var jsonObj = reader.Parse(value);
                // naming 규칙이 어려워서 한 글자로 재정의했습니다.
                var jsonData = (Net.Json.JsonObjectCollection) jsonObj;
                var viewFormatXmlString = Net.Json.JsonUtil.GetStringValue(jsonData["f"], string.Empty);

                using (var sr = new System.IO.StringReader(viewFormatXmlString))
                {
                    // Comments, whitespace and processing instructions are skipped, so
                    // FormatFromXml sees only elements.
                    var settings = new System.Xml.XmlReaderSettings()
                                       {
                                           IgnoreComments = true,
                                           IgnoreWhitespace = true,
                                           IgnoreProcessingInstructions = true
                                       };
                    using (var xmlReader = System.Xml.XmlReader.Create(sr, settings))
                    {
                        result = FormatFromXml(xmlReader);
                    }
                }

                // Name, mask flag and caption are applied only after the element list is built,
                // because FormatFromXml creates the object.
                if (result != null)
                {
                    result.Name = Net.Json.JsonUtil.GetStringValue(jsonData["n"]);
                    result.IsMaskedFalg = Net.Json.JsonUtil.GetBooleanValue(jsonData["m"]);
                    result.Caption = Net.Json.JsonUtil.GetStringValue(jsonData["c"]);
                }
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR(string.Format("ViewTypeInfo.FromString: Exception {0}", ex));
            }

            return result;
        }

        /// <summary>
        /// Xml file 형식으로부터 format을 만듭니다.
        /// </summary>
        internal static ViewTypeInfo FormatFromXml(System.Xml.XmlReader reader)
        {
            var result = new ViewTypeInfo();

            // Moves to the root <is> element, then walks the nodes. Each <i> element becomes an
            // Element built from its attributes alone, and reading stops at </is> or at the end of
            // input. For example, '<is><i no='1'/></is>' reads <is>, steps onto <i/>, adds one
            // Element, reads once more onto </is> and stops. An empty '<is />' is never an end
            // element, so the loop runs to EOF and returns an empty list.
            reader.MoveToContent();

            do
            {
                if (string.Equals(reader.Name, "i") && reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    var ele = Element.FromXml(reader);
                    result._items.Add(ele);
                    // Element.FromXml only reads attributes and does not advance the reader, so
                    // this extra Read moves past the <i> node.
                    if (string.Equals(reader.Name, "i"))
                        // 하위 element가 없을 경우 <i /> 형식으로 변경되었음.
                        // 해상 내용을 읽을 경우 한라인 읽도록 조치
                        reader.Read();
                }
                else
                {
                    reader.Read();
                }
            }
            while (!reader.EOF && (!string.Equals(reader.Name, "is") || reader.NodeType != System.Xml.XmlNodeType.EndElement));
        
            return result;
        }

        #endregion << Deserialize : From Xml >>

        #region << ViewTypeInfo : Element >>

        /// <summary>
        /// One part of the summary text: either fixed text (Value) or a column of the row. The text
        /// is wrapped in Prefix and Postfix and may be passed through FormatProc.
        /// </summary>
        internal class Element
        {
            private const string Attr_No = "no";
            private const string Attr_Name = "n";
            private const string Attr_Type = "t";
            private const string Attr_Static = "s";
            private const string Attr_Empty = "e";
            private const string Attr_Prefix = "ol";
            private const string Attr_Postfix = "or";
            private const string Attr_Format = "f";
            private const string Attr_Value = "v";

            #region << Delegate

            internal delegate string CustomFormatProc(string value);

            #endregion

            #region << Properties >>

            /// <summary>
            /// Invoked dynamically with one string, and its result is cast to string. The delegate
            /// must therefore take a single string and return a string, as CustomFormatProc does.
            /// </summary>
            public Delegate FormatProc { get; set; }
            public int No { get; set; }
            public string Name { get; set; }
            public string Type { get; set; }
            public bool IsStatic { get; set; }
            public string EmptyValue { get; set; }
            public string Prefix { get; set; }
            public string Postfix { get; set; }
            public string Format { get; set; }
            public string Value { get; set; }

            #endregion << Properties >>

            #region << Field >>

            /// <summary>
            /// Attribute names in the order FromXml reads them; the static constructor fills the
            /// list once.
            /// </summary>
            private static readonly List<string> attrList;

            #endregion << Field >>

            #region << Constructor >>

            static Element()
            {
                attrList = new List<string>();
                attrList.Add(Attr_No);
                attrList.Add(Attr_Name);
                attrList.Add(Attr_Type);
                attrList.Add(Attr_Static);
                attrList.Add(Attr_Empty);
                attrList.Add(Attr_Prefix);
                attrList.Add(Attr_Postfix);
                attrList.Add(Attr_Format);
                attrList.Add(Attr_Value);
            }

            #endregion << Constructor >>

            #region << Method >>

            /// <summary>
            /// Falls back to the static Value when the element is marked static, the row is not
            /// active, or the row's table has no column named Name. Each fallback still applies
            /// EmptyValue, FormatProc and the prefix and postfix.
            /// </summary>
            public string GetValue(DataRow row)
            {
                if (IsStatic)
                {
                    return GetStaticValue();
                }

                if (!Dorverix.Data.DataRowUtils.DataRowIsActive(row))
                {
                    return GetStaticValue();
                }

                if (!row.Table.Columns.Contains(Name))
                {
                    return GetStaticValue();
                }

                // 전체 목록의 경우 OriginUserType이 1 (BOT, 개인통합, 시스템) 일 경우 origin 값을 읽도록 한다.
                if (string.Compare(Name, "uID") == 0)
                {
                    // For the uID column only Bot rows produce text, which is taken from the
                    // origin user id. Every other user type gives an empty string with no prefix
                    // or postfix.
                    var originUserType = UserTable.GetOriginUserType(row);
                    if (originUserType == UserType.Bot)
                    {
                        return GetValue(UserTable.GetOriginUserId(row));
                    }

                    return string.Empty;
                }

                // The column value is turned into text with ToString, so a DBNull becomes an empty
                // string and then falls back to EmptyValue.
                return GetValue(row[this.Name].ToString());
            }

            /// <summary>
            /// Uses the value or, when it is null or empty, EmptyValue; if both are empty the
            /// result is an empty string with no prefix or postfix. Example: with Prefix '(',
            /// Postfix ')', an empty value and EmptyValue '0', the result is '(0)'. A null prefix
            /// or postfix is formatted as nothing.
            /// </summary>
            private string GetValue(string value)
            {
                var emptyVal = string.IsNullOrEmpty(value) ? EmptyValue : value;

                if (string.IsNullOrEmpty(emptyVal))
                {
                    return string.Empty;
                }

                if (FormatProc != null)
                {
                    emptyVal = (string) FormatProc.DynamicInvoke(emptyVal);
                }

                return string.Format("{0}{1}{2}", Prefix, emptyVal, Postfix);
            }
                                            
            private string GetStaticValue()
            {
                return GetValue(Value);
            }

            #endregion << Method >>

            #region << Deserialize : From Xml >>

            /// <summary>
            /// Xml file 형식으로부터 Element를 만듭니다.
            /// </summary>
            public static Element FromXml(System.Xml.XmlReader reader)
            {
                // Missing attributes come back as null. No and IsStatic keep 0 and false when
                // their text does not parse, while the string properties take the raw attribute
                // text.
                var result = new Element();

                foreach (var attr in attrList)
                {
                    int no;
                    bool isStatic;

                    var attrStr = reader.GetAttribute(attr);
                    switch (attr)
                    {
                        case Attr_No:
                            if (!int.TryParse(attrStr, out no)) break;
                            result.No = no;
                            break;

                        case Attr_Name:
                            result.Name = attrStr;
                            break;

                        case Attr_Type:
                            result.Type = attrStr;
                            break;
                        
                        case Attr_Static:
                            // bool.TryParse ignores case, so the 'True' or 'False' that WriteXml
                            // writes parses back.
                            if (!bool.TryParse(attrStr, out isStatic)) break;
                            result.IsStatic = isStatic;
                            break;
                        
                        case Attr_Empty:
                            result.EmptyValue = attrStr;
                            break;
                        
                        case Attr_Prefix:
                            result.Prefix = attrStr;
                            break;
                        
                        case Attr_Postfix:
                            result.Postfix = attrStr;
                            break;
                        
                        case Attr_Format:
                            result.Format = attrStr;
                            break;
                        
                        case Attr_Value:
                            result.Value = attrStr;
                            break;
                    }
                }

                return result;
            }

            /// <summary>
            /// Writes every property except FormatProc as an attribute of &lt;i&gt;, using the same
            /// names that FromXml reads.
            /// </summary>
            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("i");
                writer.WriteAttributeString(Attr_No, No.ToString());
                writer.WriteAttributeString(Attr_Name, Name);
                writer.WriteAttributeString(Attr_Type, Type);
                writer.WriteAttributeString(Attr_Static, IsStatic.ToString());
                writer.WriteAttributeString(Attr_Empty, EmptyValue);
                writer.WriteAttributeString(Attr_Prefix, Prefix);
                writer.WriteAttributeString(Attr_Postfix, Postfix);
                writer.WriteAttributeString(Attr_Format, Format);
                writer.WriteAttributeString(Attr_Value, Value);
                writer.WriteEndElement();
            }

            #endregion << Deserialize : From Xml >>
        }

        #endregion << ViewTypeInfo : Element >>
    }

    #endregion << ViewTypeInfo >>
}
