/*
 * Holds one user's contact and profile fields and converts them to and from three forms: another
 * instance (copy constructor), a DataRow (SetData reads columns, SetDataRow writes them) and vCard
 * 2.1 text (ToVcard builds it, FromVcard parses it). Most string properties read null as an empty
 * string through GetStringValue. Assigning Picture rebuilds PictureInfo, which HasPicture
 * inspects. Assigning a different Noti raises PersonalNotiChanged, including when SetData runs.
 */
using System;
using System.Data;
using System.Text;

using Dorverix.CafeMessenger.Data.vCard;
using Dorverix.Data;
using Newtonsoft.Json;
using Dorverix.Text;


namespace Dorverix.CafeMessenger.Data.Info
{
	public class TinyUserInfo
	{
        /// <summary>
        /// Raised only from the Noti setter, and only when the stored value actually changes; the
        /// copy constructor writes _noti directly and never raises it.
        /// </summary>
        public event EventHandler PersonalNotiChanged;


		/// <summary>
		/// Getters go through GetStringValue, so a null that was stored reads back as an empty
		/// string; setters store null unchanged.
		/// </summary>
		public string ID { get { return GetStringValue(_id); } set { _id = value; } }
        public string SecondID { get { return GetStringValue(_secondId); } set { _secondId = value; } }
        /// <summary>
        /// Unlike the neighbouring string properties, RefID returns the raw field and can be null.
        /// </summary>
        public string RefID { get { return _refId; } set { _refId = value; } }
        public string Name { get { return GetStringValue(_name); } set { _name = value; } }
        public string Alias { get { return GetStringValue(_alias); } set { _alias = value; } }
        public GroupType GroupType { get { return _groupType; } set { _groupType = value; } }
		public int GroupId { get { return _groupId; } set { _groupId = value; } }
        public string GroupName { get { return GetStringValue(_groupName); } set { _groupName = value; } }
        public string CompanyName { get { return GetStringValue(_corpName); } set { _corpName = value; } }
		public string Department { get { return GetStringValue(_department); } set { _department = value; } }
        public string TeamName { get { return GetStringValue(_teamName); } set { _teamName = value; } }
		public string Position { get { return GetStringValue(_position); } set { _position = value; } }
		public string Business { get { return GetStringValue(_business); } set { _business = value; } }
        public string Telephone1 { get { return GetStringValue(_telNo1); } set { _telNo1 = value; } }
        public string Telephone2 { get { return GetStringValue(_telNo2); } set { _telNo2 = value; } }
        public string MobileNo { get { return GetStringValue(_mobileNo1); } set { _mobileNo1 = value; } }
        /// <summary>
        /// An unset value (DateTime.MinValue) reads as the current local time, so two reads of an
        /// unset value can differ.
        /// </summary>
        public DateTime SvrDateTime { get { if (_svrDateTime != DateTime.MinValue) return _svrDateTime; return DateTime.Now; } set { _svrDateTime = value; } }
        public string Email1 { get { return GetStringValue(_email1); } set { _email1 = value; } }
        public string Email2 { get { return GetStringValue(_email2); } set { _email2 = value; } }
        public string Fax1 { get { return GetStringValue(_fax1); } set { _fax1 = value; } }
        public string Picture
        {
            get { return GetStringValue(_picture); }
            // Every assignment, including null, replaces PictureInfo with a new UserPictureInfo
            // built from the raw value.
            set
            {
                _picture = value;
                PictureInfo = new UserPictureInfo(_picture);
            }
        }


        public UserPictureInfo PictureInfo { get; private set; }
        /// <summary>
        /// 큰 프로필 이미지가 있는지 확인
        /// </summary>
        public bool HasPicture
        {
            get
            {
                // True only when PictureInfo exists, has a non-empty FileName and a Size above
                // zero.
                if (PictureInfo != null && !string.IsNullOrEmpty(PictureInfo.FileName) && PictureInfo.Size > 0)
                    return true;
                else
                    return false;
            }
        }
        public string Memo { get { return GetStringValue(_memo); } set { _memo = value; } }

		public object Tag { get { return _tag; } set { _tag = value; } }

		public int Seq { get { return _seq; } set { _seq = value; } }

        private string _id;
        private string _secondId;
        private string _refId;
        private string _name;
        private string _alias;
        private GroupType _groupType;
        private string _groupName;
        private string _corpName;
        private string _department;
        private string _teamName;
        private string _position;
        private string _business;
        private string _telNo1;
        private string _telNo2;
        private string _mobileNo1;
        private string _email1;
        private string _email2;
        private string _fax1;
        private DateTime _svrDateTime;
        private string _picture;
        private string _memo;
        private bool _hasLocalPicture;
        private bool _pictureChanged;
        private object _tag;
        private string _noti;

		/// <summary>
		/// -1 marks "not set"; SetDataRow relies on it to decide whether to write gID and seq.
		/// </summary>
		private int _groupId = -1;
        private int _seq = -1;

        public string Noti
        {
            get { return _noti ?? string.Empty; }
            set
            {
                // Compares the stored field, not the getter, so replacing null with an empty
                // string still raises the event even though Noti reads the same before and after.
                if (_noti != value)
                {
                    _noti = value;
                    if (PersonalNotiChanged != null)
                        PersonalNotiChanged(this, EventArgs.Empty);
                }
            }
        }

		public TinyUserInfo()
		{
		}

		/// <summary>
		/// String values are copied through the getters, so nulls become empty strings, except
		/// RefID. Tag, SvrDateTime and event subscribers are not copied. Picture is assigned
		/// through its property last, so the copy gets its own PictureInfo.
		/// </summary>
		public TinyUserInfo(TinyUserInfo info)
		{
			_id = info.ID;
            _secondId = info.SecondID;
            _refId = info.RefID;
            _name = info.Name;
            _alias = info.Alias;
            _groupType = info.GroupType;
            _groupId = info.GroupId;
            _groupName = info.GroupName;
            _corpName=info.CompanyName;
			_department=info.Department;
            _teamName = info.TeamName;
			_position=info.Position;
			_business=info.Business;
            _telNo1 = info.Telephone1;
            _telNo2 = info.Telephone2;
            _mobileNo1 = info.MobileNo;
            _email1=info.Email1;
            _email2=info.Email2;
            _fax1 = info.Fax1;
            _memo=info.Memo;
            _seq = info.Seq;
            _noti = info.Noti;
            Picture = info.Picture;
			
		}

        private bool GetHasLocalPicture()
        {
            if (_hasLocalPicture == true)
                return true;

            return false;
        }

        /// <summary>
        /// Null-to-empty normalisation shared by most getters.
        /// </summary>
        private string GetStringValue(string value)
        {
            if (value == null)
                return string.Empty;
            else
                return value;
        }

        /// <summary>
        /// Treats Picture as comma-separated text whose second token is a size. For example,
        /// "a.png,2048" gives 2048. Fewer than two tokens, or a second token that does not parse,
        /// gives 0 because the exception is swallowed.
        /// </summary>
        private long GetPictureSize()
        {
            string[] tokens = Picture.Split(',');
            if (tokens.Length < 2)
                return 0;

            long size = 0;
            try
            {
                size = long.Parse(tokens[1]);
            }
            catch
            {
            }

            return size;
        }


        /// <summary>
        /// Leaves the object unchanged when DataRowUtils reports the row as inactive. Noti is
        /// assigned through its property, so loading a row with a different value raises
        /// PersonalNotiChanged.
        /// </summary>
        public virtual void SetData(DataRow row)
        {
            if (DataRowUtils.DataRowIsActive(row) == false)
                return;

            ID = DataRowUtils.GetString(row, "uID");
            SecondID = DataRowUtils.GetString(row, "scdUID");
            RefID = DataRowUtils.GetString(row, "ruID");
			Name = DataRowUtils.GetString(row, "uNM");
			Alias = DataRowUtils.GetString(row, "aliasNM");
			// gID is read with -1 as the fallback, matching the "not set" default of _groupId.
			GroupId = DataRowUtils.GetInt32(row, "gID", -1);
			GroupName = DataRowUtils.GetString(row, "gNM");
			CompanyName = DataRowUtils.GetString(row, "cNM");
			Department = DataRowUtils.GetString(row, "dept");
            TeamName = DataRowUtils.GetString(row, "teamNM");
			Position = DataRowUtils.GetString(row, "poz");
			Business = DataRowUtils.GetString(row, "biz");
			Telephone1 = DataRowUtils.GetString(row, "tel1");
            Telephone2 = DataRowUtils.GetString(row, "tel2");
            MobileNo = DataRowUtils.GetString(row, "mob1");
            Email1 = DataRowUtils.GetString(row, "eml1");
            Email2 = DataRowUtils.GetString(row, "eml2");
            Fax1 = DataRowUtils.GetString(row, "fax1");
			Picture = DataRowUtils.GetString(row, "pic");
            Memo = DataRowUtils.GetString(row, "memo");
            Seq = DataRowUtils.GetInt32(row, "seq");
            Noti = DataRowUtils.GetString(row, "noti");
		}

		public virtual DataRow ToNewDataRow(DataTable table)
		{
            // Virtual so that subclasses can write their own columns; the base implementation
            // delegates to the static helper.
            DataRow ret = ToNewDataRow(table, this);
		    return ret;
		}

		protected static DataRow ToNewDataRow(DataTable table, TinyUserInfo info)
		{
            // NewRow gives a row with the table's schema, but the row is not added to the table;
            // the caller must do that.
            DataRow ret = table.NewRow();
            SetDataRow(ret, info);
			return ret;
		}

		/// <summary>
		/// The row must already contain every named column. GroupType, Tag and SvrDateTime are not
		/// written.
		/// </summary>
		protected static void SetDataRow(DataRow row, TinyUserInfo info)
		{
			row["uID"] = info.ID;
            row["scdUID"] = info.SecondID;
            row["ruID"] = info.RefID;
            row["uNM"] = info.Name;
            row["aliasNM"] = info.Alias;
            row["gNM"] = info.GroupName;
            row["cNM"] = info.CompanyName;
            row["dept"] = info.Department;
            row["teamNM"] = info.TeamName;
            row["poz"] = info.Position;
            row["biz"] = info.Business;
            row["tel1"] = info.Telephone1;
            row["tel2"] = info.Telephone2;
            row["mob1"] = info.MobileNo;
            row["eml1"] = info.Email1;
            row["eml2"] = info.Email2;
            row["fax1"] = info.Fax1;
            row["pic"] = info.Picture;
            row["memo"] = info.Memo;
            row["noti"] = info.Noti;

            // gID is written when the row has no value yet, or when GroupId is positive. A new row
            // gets -1. A row already holding 5 keeps 5 if GroupId is -1 or 0.
            if (row["gID"] == DBNull.Value || info.GroupId > 0)
                row["gID"] = info.GroupId;
            // A Seq of -1 leaves whatever seq the row already had.
            if (info.Seq >= 0)
                row["seq"] = info.Seq;
		}

		public override string ToString()
		{
			// Placeholder {7} (SecondID) sits second in the text although it is the last argument.
			const string format = "[id:{0}, scdId:{7} name:{1}, group:{2}({3}), tel:{4}, refID:{5}, seq:{6}]";
			return string.Format(format, ID, Name, GroupId, GroupName, Telephone1, RefID, Seq, SecondID);
		}

        public virtual string ToVcard()
        {
            // The charset parameter only labels the text; turning the returned string into bytes
            // in that encoding is left to the caller.
            const string KOREAN_CODE_PAGE = "ks_c_5601-1987";

            StringBuilder sb = new StringBuilder();

            // BEGIN:VCARD
            sb.AppendLine("BEGIN:VCARD");
            sb.AppendLine("VERSION:2.1");

            // N:LastName;FirstName;MiddleName;NamePrefix;NameSuffix
            sb.AppendFormat("N;LANGUAGE=ko;CHARSET={0}:;{1}\r\n", KOREAN_CODE_PAGE, Name);

            // FN;CHARSET=charset:FullName
            sb.AppendFormat("FN;CHARSET={0}:{1}\r\n", KOREAN_CODE_PAGE, Name);

            // ORG:CompanyName;Department
            sb.AppendFormat("ORG;CHARSET={0}:{1};{2}\r\n", KOREAN_CODE_PAGE, CompanyName, Department);

            // TITLE:Position
            sb.AppendFormat("TITLE;CHARSET={0}:{1}\r\n", KOREAN_CODE_PAGE, Position);

            if (string.IsNullOrEmpty(Telephone1) == false)
            {
                sb.AppendFormat("TEL;WORK;VOICE:{0}\r\n", Telephone1);
            }
            if (string.IsNullOrEmpty(Telephone2) == false)
            {
                // Both numbers are tagged WORK; on parsing, FromVcard assigns the first WORK
                // number to Telephone1 and the second to Telephone2, which keeps their order.
                sb.AppendFormat("TEL;WORK;VOICE:{0}\r\n", Telephone2);
            }
            if (string.IsNullOrEmpty(MobileNo) == false)
            {
                sb.AppendFormat("TEL;CELL;VOICE:{0}\r\n", MobileNo);
            }

            // EMAIL;PREF;INTERNET:address
            if (string.IsNullOrEmpty(Email1) == false)
            {
                sb.AppendFormat("EMAIL;PREF;INTERNET:{0}\r\n", Email1);
            }
            if (string.IsNullOrEmpty(Email2) == false)
            {
                sb.AppendFormat("EMAIL;INTERNET:{0}\r\n", Email2);
            }

            // NOTE:본문
            if (string.IsNullOrEmpty(Memo) == false || string.IsNullOrEmpty(Business) == false)
            {
                // Business and Memo share one NOTE line, each labelled. Line breaks inside them
                // are replaced with spaces so the property stays on a single line. FromVcard puts
                // the whole NOTE, labels included, into Memo, so Business does not come back
                // separately.
                sb.AppendFormat("NOTE;CHARSET={0}: ", KOREAN_CODE_PAGE);

                // 업무 메모 병합
                if (string.IsNullOrEmpty(Business) == false)
                {
                    string note = Business.Replace("\r\n", " ");
                    sb.Append("[업무] " + note + " ");
                }
                if (string.IsNullOrEmpty(Memo) == false)
                {
                    string note = Memo.Replace("\r\n", " ");
                    sb.Append("[메모] " + note);
                }

                sb.AppendLine();
            }

            // REV:2011202T161236Z
            sb.AppendFormat("REV:{0}T{1}Z\r\n", DateTime.UtcNow.ToString("yyyyMMdd"), DateTime.UtcNow.ToString("HHmmss"));

            // END:VCARD
            sb.AppendLine("END:VCARD");

            return sb.ToString();
        }

        public static TinyUserInfo FromVcard(string value)
        {
            TinyUserInfo info = new TinyUserInfo();

            // Splitting on CR and LF as separate characters with RemoveEmptyEntries drops blank
            // lines, so each entry is one non-empty physical line.
            string[] lines = value.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string name = string.Empty, data = string.Empty, prop = string.Empty;
            string[] numtype;
            PropertyParameter propParam;

            for (int idx = 0; idx < lines.Length; idx++)
            {
                prop = lines[idx];
                // Splits at the first colon only, so colons in the value survive. A line with no
                // colon, or with nothing after it (e.g. "TITLE:"), yields fewer than two tokens
                // and is skipped.
                string[] tokens = prop.Split(new char[] { ':' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length != 2)
                    continue;

                string[] props = tokens[0].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                // The property name is the part before the first ';'; the remaining parts are
                // parameters such as the type, encoding or charset.
                name = props.Length == 0 ? tokens[0] : props[0];
                data = tokens[1];

                propParam = new PropertyParameter();

                // Parameters begin at index 1 because index 0 is the property name.
                propParam.SetParameter(props, 1, props.Length - 1);

                // Quoted-printable values may continue over following lines, each ending in '=' as
                // a soft break. Example: "NOTE;ENCODING=QUOTED-PRINTABLE:ab=", "cd=", "ef" gives
                // data "ab=", line break, "cd=", line break, "ef", and idx moves to the "ef" line
                // so the outer loop does not parse it again.
                if (propParam.Encoding == PropertyEncodings.QuotedPrintable)
                {
                    var memo = new StringBuilder();
                    for (int i = idx + 1; i < lines.Length; i++)
                    {
                        var len = lines[i].Length;
                        if (lines[i][len - 1] != '=')
                        {
                            // When the property line itself has no trailing '=', the value is a
                            // single line and nothing is appended.
                            if (i == idx + 1 && !prop.EndsWith("=")) break;

                            memo.Append(lines[i]);
                            // Consumed lines are blanked; if the loop runs out without a final
                            // line, the outer loop later meets these empty strings and skips them
                            // as having no colon.
                            lines[i] = string.Empty;

                            data += "\r\n" + memo.ToString();
                            idx = i;
                            break;
                        }
                        else
                        {
                            memo.AppendLine(lines[i]);
                            lines[i] = string.Empty;
                        }
                    }
                }

                // decode quoted-printable value
                if (propParam.Encoding == PropertyEncodings.QuotedPrintable)
                {
                    // Decoding uses the charset named in the parameters, after continuation lines
                    // have been joined so soft breaks can be removed.
                    data = QuotedPrintableEncoding.Decode(data, propParam.CharSet);
                }

                // Matching is case-sensitive; properties not listed, such as FN, VERSION or REV,
                // fall to default and are ignored.
                switch (name)
                {
                    case "N":
                        numtype = data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        // Parts are joined with no separator: "Doe;Jane" becomes "DoeJane".
                        info.Name = string.Concat(numtype);
                        break;

                    case "ORG":
                        numtype = data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        // Empty parts are removed before indexing, so ";Sales" puts "Sales" into
                        // CompanyName, not Department.
                        info.CompanyName = numtype.Length == 0 ? "" : numtype[0];
                        info.Department = numtype.Length > 1 ? numtype[1] : "";
                        break;

                    case "TITLE":
                        info.Position = data;
                        break;

                    case "ROLE":
                        info.Business = data;
                        break;

                    case "TEL":
                        propParam.SetTelephoneType(props, 1, props.Length - 1);
                        // A number flagged WORK fills Telephone1 first and Telephone2 after that,
                        // overwriting any earlier Telephone2. CELL is checked only when WORK is
                        // absent, and numbers with other types are dropped.
                        if ((propParam.TelephoneType & TelephoneType.WORK) == TelephoneType.WORK)
                        {
                            if (string.IsNullOrEmpty(info.Telephone1))
                                info.Telephone1 = data;
                            else
                                info.Telephone2 = data;
                        }
                        else if ((propParam.TelephoneType & TelephoneType.CELL) == TelephoneType.CELL)
                            info.MobileNo = data;

                        break;

                    case "EMAIL":
                        propParam.SetEmailType(props, 1, props.Length - 1);

                        // Equality, not a flag test: only an EmailType of exactly INTERNET is
                        // kept. The first such address goes to Email1 and any later one overwrites
                        // Email2.
                        if (propParam.EmailType == EmailType.INTERNET)
                            if (string.IsNullOrEmpty(info.Email1))
                                info.Email1 = data;
                            else
                                info.Email2 = data;

                        break;

                    case "NOTE":
                        info.Memo = data;
                        break;
                    default:
                        // Inside the for loop this continue just moves to the next line, the same
                        // effect as break here.
                        continue;
                }
            }

            // Fields with no matching property keep their defaults, so string fields stay null
            // internally and read as empty.
            return info;
        }
	}
}
