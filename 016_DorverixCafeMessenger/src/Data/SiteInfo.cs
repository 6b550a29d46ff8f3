/*
 * Loads and saves the site settings as one encrypted JSON file at Path plus FileName, with the
 * settings split into named sections derived from SubInfoBase. Read first turns a non-empty
 * plain-text copy into the encrypted file. It then decrypts and parses the file into a
 * JsonObjectCollection and hands each top-level section to that section's own Read, looked up
 * under its Name. Write works the other way: each section builds a collection named after itself,
 * SiteInfo gathers them, serializes the result and encrypts it to the same path. BasicInfo,
 * MenuInfo and CoreInfo repeat the pattern one level down. Sections fall back to SetDefault when
 * given null, and all but BasicInfo and CoreInfo also do so when the collection carries another
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Security;
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Data
{
	/// <summary>
	/// 사이트정보 파일을 관리할 클래스이다.
	/// </summary>
	internal sealed class SiteInfo
	{
		/// <summary>
		/// Looked up through Localizer on every access. Read passes it to Encoding.GetEncoding to
		/// decode the plain-text settings file, so it must name an encoding the platform knows.
		/// </summary>
		private static string CodePage
		{
			get
			{
				return Localizer.GetString(StringID.DefaultEncodingCodePage);
			}
		}

		private string _path = null;
		/// <summary>
		/// Folder that holds the settings file. An unset or empty value reads back as the empty
		/// string, and FullPath then begins with a backslash.
		/// </summary>
		public string Path
		{
			get
			{
				if(!string.IsNullOrEmpty(_path))
				{
					return _path;
				}

				return string.Empty;
			}
			set
			{
				_path = value;
			}
		}
		private string _fileName = null;
		/// <summary>
		/// Falls back to DefaultFileName whenever no non-empty name was set, so assigning null or
		/// the empty string restores the default.
		/// </summary>
		public string FileName
		{
			get
			{
				if(!string.IsNullOrEmpty(_fileName))
				{
					return _fileName;
				}

				return DefaultFileName;
			}
			set
			{
				_fileName = value;
			}
		}
		/// <summary>
		/// Joins Path and FileName with one backslash and no normalization. A Path that already
		/// ends in a backslash gives two in a row.
		/// </summary>
		private string FullPath
		{
			get
			{
				return string.Format(@"{0}\{1}", Path, FileName);
			}
		}

		/// <summary>
		/// Both strings are fetched once per instance at construction. SecurityKey is handed to
		/// FileCryptography for every encrypt and decrypt here, so Read and Write always work with
		/// the same key.
		/// </summary>
		private readonly string DefaultFileName = Localizer.GetString(StringID.Fname_SiteInfo);
		private readonly string SecurityKey = Localizer.GetString(StringID.Key_SiteInfo);

		/// <summary>
		/// Holds the last parsed or written top-level collection. The constructor starts it empty,
		/// so a Read that finds no file looks every section up in an empty collection.
		/// </summary>
		private JsonObjectCollection _json;
		private ProgramInfo _program;
		private ServerInfo _server;
		private BasicInfo _basic;
		private CoreInfo _core;
		private AttachmentInfo _attachment; 

		public ProgramInfo Program
		{
			get
			{
				return _program;
			}
		}

		public ServerInfo Server
		{
			get
			{
				return _server;
			}
		}

		public BasicInfo Basic
		{
			get
			{
				return _basic;
			}
		}

		public CoreInfo Core
		{
			get
			{
				return _core;
			}
		}

		/// <summary>
		/// Creates every section object up front, and these fields are never reassigned, so the
		/// section properties are never null. What each section holds before Read depends on
		/// whether its constructor calls SetDefault.
		/// </summary>
		public SiteInfo()
		{
			_json = new JsonObjectCollection();
			_program = new ProgramInfo();
			_server = new ServerInfo();
			_basic = new BasicInfo();
			_core = new CoreInfo();
			_attachment = new AttachmentInfo();	
		}

		/// <summary>
		/// The order matters: the plain-text conversion must finish before the encrypted file is
		/// checked. The section reads at the end run even after a caught decryption or parse
		/// failure, so the sections are still filled from whatever collection _json holds.
		/// </summary>
		public void Read()
		{
			System.IO.FileInfo fi = new System.IO.FileInfo(FullPath);
			// The plain-text path is FullPath with trailing 'x' characters removed, e.g. "a.cfgx"
			// maps to "a.cfg". If FileName does not end in 'x', both FileInfo objects refer to the
			// same file.
			System.IO.FileInfo txtFi = new System.IO.FileInfo(FullPath.TrimEnd('x'));
			// Only a non-empty plain file triggers any work. That is why it is emptied below: the
			// next Read sees length zero and skips the conversion.
			if(txtFi.Exists && txtFi.Length > 0)
			{
				// An existing encrypted file takes priority. The plain text is only encrypted into
				// FullPath when no encrypted file exists yet, but the plain file is emptied in
				// either case.
				if(!fi.Exists)
				{
					// The whole plain file is decoded with the CodePage encoding and its text is
					// encrypted as-is, without checking that it parses as JSON.
					StreamReader rdr = new StreamReader(txtFi.FullName, Encoding.GetEncoding(CodePage));
					FileCryptography.Encrypt(FullPath, rdr.ReadToEnd(), SecurityKey);
					rdr.Dispose();
					// FileInfo caches its state from when it was created. Without Refresh,
					// fi.Exists would still report false and the newly written file would be
					// skipped below.
					fi.Refresh(); // 파일 다시 확인
				}

				// FileMode.Truncate opens the file and cuts it to zero bytes, and SetLength(0)
				// repeats that. The plain copy therefore remains on disk as an empty file.
				FileStream fs = txtFi.Open(FileMode.Truncate);
				fs.SetLength(0);//Truncate
				fs.Close();
			}
			if(fi.Exists)
			{
				try
				{
					// Decryption, parsing and the cast all sit inside the try. A wrong key, a
					// damaged file or a top-level value that is not a collection each end in the
					// catch.
					string decryptData = FileCryptography.Decrypt(FullPath, SecurityKey);
					var parser = new JsonTextParser();
					var obj = parser.Parse(decryptData);
					// _json is replaced only on full success. After a failure, the sections below
					// read from the collection left by the constructor, a prior Read or a prior
					// Write.
					_json = (JsonObjectCollection)obj;
				}
				catch(Exception ex)
				{
					// The failure is shown to the user as the full exception text and Read carries
					// on, so callers get no exception for it.
					MessageBox.Show(ex.ToString());
				}
			}

			// Each top-level section is looked up by its own Name ("prog", "svr", "basic", "core")
			// and parses itself. Whatever the indexer yields for a missing section is handled
			// inside that section's Read.
			_program.Read(_json[_program.Name]);
			_server.Read(_json[_server.Name]);
			_basic.Read(_json[_basic.Name]);
			_core.Read(_json[_core.Name]);
		}

		public void Write()
		{
			// Rebuilds the top-level collection from scratch in the fixed order prog, svr, basic,
			// core. Any section in the old file that is not produced here is dropped.
			_json = new JsonObjectCollection();
			_json.Add(_program.Write());
			_json.Add(_server.Write());
			_json.Add(_basic.Write());
			_json.Add(_core.Write());

			// The serialized text goes to FileCryptography.Encrypt for FullPath with the same key
			// Read uses. The plain-text counterpart is not touched.
			string jsonString = _json.ToString();
			FileCryptography.Encrypt(FullPath, jsonString, SecurityKey);
		}

		/// <summary>
		/// Common contract for every settings section. Name is both the key the parent looks the
		/// section up under and the name of the collection it writes. SetDefault restores built-in
		/// values, Read fills the section from a collection, and Write builds a new collection.
		/// </summary>
		internal abstract class SubInfoBase
		{
			private string _name;
			/// <summary>
			/// Empty or unset reads as the empty string. Every subclass constructor sets it, and
			/// the Read methods compare it with string.Equals, so the case must match exactly.
			/// </summary>
			public string Name
			{
				get
				{
					if(!string.IsNullOrEmpty(_name))
					{
						return _name;
					}

					return string.Empty;
				}
				protected set
				{
					_name = value;
				}
			}

			/// <summary>
			/// Constructors differ on whether they call SetDefault. Some sections therefore hold
			/// language defaults (false, zero, null) instead of their Default constants until Read
			/// or SetDefault runs.
			/// </summary>
			protected internal abstract void SetDefault();
			protected internal abstract void Read(JsonObject jsonObj);
			protected internal abstract JsonObject Write();
		}

		/// <summary>
		/// Program identity fields under key "prog". The constructor does not call SetDefault, so
		/// the string properties stay null until Read runs.
		/// </summary>
		internal sealed class ProgramInfo : SubInfoBase
		{
			public string SiteCode { get; set; }
			public string Caption { get; set; }
			/// <summary>
			/// Fetched from SystemLoader on each access; it is neither read from nor written to the
			/// file.
			/// </summary>
			public Version Version
			{
				get
				{
					return SystemLoader.Version;
				}
			}
			/// <summary>
			/// Neither Read, Write nor SetDefault touches this value, so it only lives in memory.
			/// </summary>
			public string UpdateTime { get; set; }
			public string ManagerEmail { get; set; }
			public string ManagerId { get; set; }

			internal ProgramInfo()
			{
				Name = "prog";
			}

			/// <summary>
			/// Caption defaults to the WinForms product name rather than to the empty string.
			/// </summary>
			protected internal override void SetDefault()
			{
				SiteCode = string.Empty;
				Caption = System.Windows.Forms.Application.ProductName;
				ManagerEmail = string.Empty;
				ManagerId = string.Empty;
			}

			protected internal override void Read(JsonObject jsonObj)
			{
				if(jsonObj != null &&
					string.Equals(jsonObj.Name, Name))
				{
					JsonObjectCollection col = jsonObj as JsonObjectCollection;
					SiteCode = JsonUtil.GetStringValue(col["code"]);
					// Only Caption gets an explicit fallback. The other three keys take whatever
					// JsonUtil.GetStringValue returns by itself for a missing key.
					Caption = JsonUtil.GetStringValue(col["cap"], Application.ProductName);
					ManagerEmail = JsonUtil.GetStringValue(col["manEm"]);
					ManagerId = JsonUtil.GetStringValue(col["manId"]);
				}
				else
				{
					SetDefault();
				}
			}

			/// <summary>
			/// Writes the same four keys that Read parses; Version and UpdateTime are not stored.
			/// </summary>
			protected internal override JsonObject Write()
			{
				JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
				{
					col.Add(new JsonStringValue("code", SiteCode));
					col.Add(new JsonStringValue("cap", Caption));
					col.Add(new JsonStringValue("manEm", ManagerEmail));
					col.Add(new JsonStringValue("manId", ManagerId));
				}
				return col;
			}
		}

		/// <summary>
		/// Server addresses under key "svr": the active address, an optional list of standby
		/// addresses, two IpInfo endpoints for the cafe and cafe-web ports, and SSL flags.
		/// _subServerIdx records which standby address the endpoints currently use, with -1 meaning
		/// the active address.
		/// </summary>
		internal sealed class ServerInfo :
			SubInfoBase, IServerInfo
		{
			/// <summary>
			/// int.Parse runs whenever a ServerInfo is built. A non-numeric Localizer string here
			/// therefore makes the SiteInfo constructor throw FormatException.
			/// </summary>
			private readonly int DefaultCafePort = int.Parse(Localizer.GetString(StringID.SInfo_DefPortCafe));
			private readonly int DefaultCafeWebPort = int.Parse(Localizer.GetString(StringID.SInfo_DefPortCafeWeb));
			/// <summary>
			/// DefaultUseUcaSSL has no initializer, so it is false; DefaultUseFileSSL is true.
			/// </summary>
			private readonly bool DefaultUseUcaSSL;
			private readonly bool DefaultUseFileSSL = true;

			private IpInfo _cafe;
			private IpInfo _cafeWeb;

			public string ActiveIp { get; set; }
			/// <summary>
			/// Null until Read accepts a "svr" section. From then on Read always assigns an array,
			/// which may be empty.
			/// </summary>
			public string[] StandByIPList { get; set; }
			/// <summary>
			/// True only for a non-null, non-empty standby list. It gates both failover methods and
			/// the ServerName wording.
			/// </summary>
			public bool HasCafeSubInfo
			{
			    get
			    {
			        return StandByIPList != null && StandByIPList.Length > 0;
			    }
			}
			/// <summary>
			/// Example: with standby list [A, B] and _subServerIdx at 1 after two SetNextSubServer
			/// calls, CafeIP is B, which differs from ActiveIp, so the name is "보조서버2". The
			/// comparison uses CafeIP, which returns the endpoint's DnsAddress when that is set.
			/// </summary>
			public string ServerName
			{
			    get
			    {
			        if (HasCafeSubInfo == false)
			            return "서버";
			        else
			            return ActiveIp == CafeIP ? "주서버" : "보조서버" + (_subServerIdx + 1);
			    }
			}
			/// <summary>
			/// Returns the cafe endpoint's DnsAddress if it has one, otherwise its Address, and the
			/// empty string before any cafe endpoint exists.
			/// </summary>
			public string CafeIP
			{
				get
				{
					if(_cafe != null)
					{
						if(!string.IsNullOrEmpty(_cafe.DnsAddress))
						{
							return _cafe.DnsAddress;
						}
						return _cafe.Address;
					}

					return string.Empty;
				}
			}
			/// <summary>
			/// Returns -1 while no cafe endpoint exists. InitSubServer and SetNextSubServer pass
			/// this value back as text to SetCafe.
			/// </summary>
			public int CafePort
			{
				get
				{
					if(_cafe == null)
						return -1;

					return _cafe.Port;
				}
			}
			/// <summary>
			/// Delegates straight to the cafe endpoint, so it needs Read or SetCafe to have created
			/// one first; otherwise it throws NullReferenceException.
			/// </summary>
			public System.Net.IPEndPoint CafeIPEndPoint
			{
				get
				{
					return _cafe.GetIPEndPoint();
				}
			}
			public string CafeWebIP
			{
				get
				{
					if(_cafeWeb != null)
					{
						if(!string.IsNullOrEmpty(_cafeWeb.DnsAddress))
						{
							return _cafeWeb.DnsAddress;
						}
						return _cafeWeb.Address;
					}

					return string.Empty;
				}
			}
			public int CafeWebPort
			{
				get
				{
					if(_cafeWeb == null)
						return -1;

					return _cafeWeb.Port;
				}
			}
			public System.Net.IPEndPoint CafeWebIPEndPoint
			{
				get
				{
					return _cafeWeb.GetIPEndPoint();
				}
			}
			public bool UseFileSSL { get; set; }
			public bool UseUcaSSL { get; set; }
			/// <summary>
			/// Returns the endpoint object itself. SetCafe later updates that same object in place,
			/// while Read replaces it with a new one.
			/// </summary>
			public IpInfo CafeServer
			{
				get { return _cafe; }
			}

			/// <summary>
			/// -1 means the active address is in use, 0 to StandByIPList.Length - 1 points at the
			/// standby address in use, and Length means the list is used up.
			/// </summary>
			private int _subServerIdx = -1;
			/// <summary>
			/// Returns both endpoints to the active address, keeps their current ports and restarts
			/// the standby cycle. Without a standby list it does nothing, and the index stays as it
			/// was.
			/// </summary>
			public void InitSubServer()
			{
				if(HasCafeSubInfo == false)
					return;

				_subServerIdx = -1;
				SetCafe(ActiveIp, CafePort.ToString());
				SetCafeWeb(ActiveIp, CafeWebPort.ToString());
			}
			/// <summary>
			/// Moves both endpoints to the next standby address, keeping the current ports. Example
			/// with two standby addresses after InitSubServer: the first call uses index 0 and
			/// returns true, the second uses index 1 and returns true, and the third raises the
			/// index to 2, equal to the length, and returns false without moving the endpoints.
			/// </summary>
			public bool SetNextSubServer()
			{
				if(HasCafeSubInfo == false)
					return false;

				_subServerIdx++;
				if(_subServerIdx == StandByIPList.Length)
					return false;

				SetCafe(StandByIPList[_subServerIdx], CafePort.ToString());
				SetCafeWeb(StandByIPList[_subServerIdx], CafeWebPort.ToString());
				return true;
			}

			/// <summary>
			/// Sets only the name and the SSL flags. The endpoints, ActiveIp and StandByIPList stay
			/// null until Read or the setters fill them.
			/// </summary>
			internal ServerInfo()
			{
				Name = "svr";

				UseUcaSSL = DefaultUseUcaSSL;
				UseFileSSL = DefaultUseFileSSL;
			}

			internal void SetCafe(string address, string port)
			{
				SetIpInfo(ref _cafe, address, port);
			}

			internal void SetCafeWeb(string address, string port)
			{
				SetIpInfo(ref _cafeWeb, address, port);
			}

			/// <summary>
			/// The field is taken by ref so the first call can create the IpInfo and store it in
			/// _cafe or _cafeWeb. Later calls change the existing object in place, which any holder
			/// of CafeServer also sees.
			/// </summary>
			private void SetIpInfo(ref IpInfo info, string address, string port)
			{
				if(info == null)
				{
					info = new IpInfo(address, port);
				}
				else
				{
					info.SetIPAddress(address);
					info.SetPort(port);
				}
			}

			/// <summary>
			/// Resets only the SSL flags. Addresses, the standby list and the endpoints keep their
			/// values, so a ServerInfo that never saw a "svr" section still has null endpoints.
			/// </summary>
			protected internal override void SetDefault()
			{
				UseUcaSSL = DefaultUseUcaSSL;
				UseFileSSL = DefaultUseFileSSL;
			}

			protected internal override void Read(JsonObject jsonObj)
			{
				if(jsonObj != null &&
					string.Equals(jsonObj.Name, Name))
				{
					JsonObjectCollection col = jsonObj as JsonObjectCollection;
					ActiveIp = JsonUtil.GetStringValue(col["activeIp"]);
					// The standby list is a collection whose member keys are ignored. Each
					// member's value is taken as text in file order, and a missing "subIp" gives
					// an empty array rather than null.
					var cafeIPListJsonArray = col["subIp"] as JsonObjectCollection;
					List<string> ipList = new List<string>();
					if(cafeIPListJsonArray != null)
					{
						foreach(var i in cafeIPListJsonArray)
						{
							ipList.Add(i.GetValue().ToString());
						}
					}
					StandByIPList = ipList.ToArray();

					// Both endpoints are created anew on ActiveIp, replacing any earlier objects.
					// The ports come from cafePort and cafeWebPort with no explicit fallback, and
					// _subServerIdx is left as it was.
					_cafe = new IpInfo(ActiveIp, JsonUtil.GetInt32Value(col["cafePort"]));
					_cafeWeb = new IpInfo(ActiveIp, JsonUtil.GetInt32Value(col["cafeWebPort"]));
					// The SSL flags have no explicit fallback either, so a missing key yields
					// whatever JsonUtil.GetBooleanValue returns by itself rather than the Default
					// fields.
					UseUcaSSL = JsonUtil.GetBooleanValue(col["useUcaSSL"]);
					UseFileSSL = JsonUtil.GetBooleanValue(col["useFileSSL"]);
				}
				else
				{
					SetDefault();
				}
			}

			/// <summary>
			/// Reads StandByIPList.Length and both endpoints' ports, so Read with a "svr" section,
			/// or the setters, must have filled them first.
			/// </summary>
			protected internal override JsonObject Write()
			{
				JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
				{
					col.Add(new JsonStringValue("activeIp", ActiveIp));
					// The "subIp" collection is written only for a non-empty list, and every
					// member uses the same key "ip". Read ignores the keys and keeps the order.
					if(StandByIPList.Length > 0)
					{
						JsonObjectCollection ipArray = new JsonObjectCollection() { Name = "subIp" };
						foreach(var ip in this.StandByIPList)
						{
							ipArray.Add(new JsonStringValue("ip", ip));
						}
						col.Add(ipArray);
					}
					col.Add(new JsonNumericValue("cafePort", _cafe.Port));
					col.Add(new JsonNumericValue("cafeWebPort", _cafeWeb.Port));
					col.Add(new JsonBooleanValue("useUcaSSL", UseUcaSSL));
					col.Add(new JsonBooleanValue("useFileSSL", UseFileSSL));
				}

				return col;
			}

			/// <summary>
			/// Returns null for a missing endpoint or one without HasIPEndPoint. Otherwise it
			/// returns a collection named name that holds "ip" (the DNS name if set, else the
			/// address) and "pt".
			/// </summary>
			private JsonObjectCollection GetIpInfoToJson(IpInfo inf, string name)
			{
				if(inf == null || (inf != null && !inf.HasIPEndPoint))
					return null;

				JsonObjectCollection col = new JsonObjectCollection() { Name = name };
				if(string.IsNullOrEmpty(inf.DnsAddress))
				{
					col.Add(new JsonStringValue("ip", inf.Address));
				}
				else
				{
					col.Add(new JsonStringValue("ip", inf.DnsAddress));
				}
				{
					col.Add(new JsonNumericValue("pt", inf.Port));
				}
				return col;
			}

			private void SetIpInfoFromJson(ref IpInfo inf, JsonObjectCollection json, int defaultPort)
			{
				if(json != null)
				{
					inf = new IpInfo(
						JsonUtil.GetStringValue(json["ip"], "0.0.0.0"),
						JsonUtil.GetInt32Value(json["pt"], defaultPort));
				}
				else
				{
					inf = new IpInfo("0.0.0.0", defaultPort);
				}
			}
		}

		/// <summary>
		/// Client feature settings under key "basic", split into eight child sections. Each child
		/// is created in the constructor and looked up by its own Name inside this collection.
		/// </summary>
		internal sealed class BasicInfo : SubInfoBase
		{
			public BasicInfo()
			{
				Name = "basic";

				_menu = new MenuInfo();
				_general = new GeneralInfo();
				_login = new LoginInfo();
				_attach = new AttachmentInfo();
				_etc = new EtcInfo();
				_sms = new SmsInfo();
				_fax = new FaxInfo();
                _view = new ViewInfo();
			}

			private MenuInfo _menu;
			private GeneralInfo _general;
			private LoginInfo _login;
			private AttachmentInfo _attach;
			private EtcInfo _etc;
			private SmsInfo _sms;
			private FaxInfo _fax;
            private ViewInfo _view;

			internal MenuInfo Menu
			{
				get
				{
					return _menu;
				}
			}

			internal GeneralInfo General
			{
				get
				{
					return _general;
				}
			}

			internal LoginInfo Login
			{
				get
				{
					return _login;
				}
			}

			internal AttachmentInfo Attach
			{
				get
				{
					return _attach;
				}
			}

			internal EtcInfo Etc
			{
				get
				{
					return _etc;
				}
			}

			internal SmsInfo Sms
			{
				get
				{
					return _sms;
				}
			}

			internal FaxInfo Fax
			{
				get
				{
					return _fax;
				}
			}

            internal ViewInfo View
            {
                get
                {
                    return _view;
                }
            }

			/// <summary>
			/// Delegates to every child, so a missing "basic" section resets all eight children
			/// together.
			/// </summary>
			protected internal override void SetDefault()
			{
				_menu.SetDefault();
				_general.SetDefault();
				_login.SetDefault();
				_attach.SetDefault();
				_etc.SetDefault();
				_sms.SetDefault();
				_fax.SetDefault();
                _view.SetDefault();
			}

			/// <summary>
			/// Only null input falls back to SetDefault here. Unlike the leaf sections, this
			/// collection's own name is not compared, and each child decides for itself whether its
			/// entry is usable.
			/// </summary>
			protected internal override void Read(JsonObject jsonObj)
			{
				if(jsonObj != null)
				{
					JsonObjectCollection col = jsonObj as JsonObjectCollection;
					_menu.Read(col[_menu.Name]);
					_general.Read(col[_general.Name]);
					_login.Read(col[_login.Name]);
					_attach.Read(col[_attach.Name]);
					_etc.Read(col[_etc.Name]);
					_sms.Read(col[_sms.Name]);
					_fax.Read(col[_fax.Name]);
                    _view.Read(col[_view.Name]);
				}
				else
				{
					SetDefault();
				}
			}

			/// <summary>
			/// Children are written in the same order they are read. JsonAdd drops any child whose
			/// Write returns null, which is how FaxInfo is left out.
			/// </summary>
			protected internal override JsonObject Write()
			{
				JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
				{
					JsonAdd(col, _menu);
					JsonAdd(col, _general);
					JsonAdd(col, _login);
					JsonAdd(col, _attach);
					JsonAdd(col, _etc);
					JsonAdd(col, _sms);
					JsonAdd(col, _fax);
					JsonAdd(col, _view);
				}
				return col;
			}

			/// <summary>
			/// Adds a child's collection only when its Write produced one. MenuInfo and CoreInfo
			/// carry identical copies of this helper.
			/// </summary>
			private void JsonAdd(JsonObjectCollection src, SubInfoBase obj)
			{
				JsonObject jsonObj = obj.Write();
				if(jsonObj != null)
				{
					src.Add(jsonObj);
				}
			}

			/// <summary>
			/// Menu visibility flags under key "mnu", split into five menu groups. Unlike
			/// BasicInfo, it also checks the collection name before reading its children.
			/// </summary>
			internal sealed class MenuInfo : SubInfoBase
			{
				public MenuInfo()
				{
					Name = "mnu";

					_top = new TopMenu();
					_side = new SideMenu();
					_bottom = new BottomMenu();
					_environment = new EnvironmentMenu();
					_unified = new UnifiedMenu();
				}

				private TopMenu _top;
				private SideMenu _side;
				private BottomMenu _bottom;
				private EnvironmentMenu _environment;
				private UnifiedMenu _unified;

				public TopMenu Top
				{
					get
					{
						return _top;
					}
				}

				public SideMenu Side
				{
					get
					{
						return _side;
					}
				}

				public BottomMenu Bottom
				{
					get
					{
						return _bottom;
					}
				}

				public EnvironmentMenu Environment
				{
					get
					{
						return _environment;
					}
				}

				public UnifiedMenu Unified
				{
					get
					{
						return _unified;
					}
				}

				protected internal override void SetDefault()
				{
					_top.SetDefault();
					_side.SetDefault();
					_bottom.SetDefault();
					_environment.SetDefault();
					_unified.SetDefault();
				}

				protected internal override void Read(JsonObject jsonObj)
				{
					if(jsonObj != null &&
						string.Equals(jsonObj.Name, Name))
					{
						JsonObjectCollection col = jsonObj as JsonObjectCollection;
						_top.Read(col[_top.Name]);
						_side.Read(col[_side.Name]);
						_bottom.Read(col[_bottom.Name]);
						_environment.Read(col[_environment.Name]);
						_unified.Read(col[_unified.Name]);
					}
					else
					{
						SetDefault();
					}
				}

				protected internal override JsonObject Write()
				{
					JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
					{
						JsonAdd(col, _top);
						JsonAdd(col, _side);
						JsonAdd(col, _bottom);
						JsonAdd(col, _environment);
						JsonAdd(col, _unified);
					}
					return col;
				}

				private void JsonAdd(JsonObjectCollection src, SubInfoBase obj)
				{
					JsonObject jsonObj = obj.Write();
					if(jsonObj != null)
					{
						src.Add(jsonObj);
					}
				}

				/// <summary>
				/// Two flags, both off by default. Like every menu group, its constructor calls
				/// SetDefault, so the flags hold their defaults even before any Read.
				/// </summary>
				internal class TopMenu :
					SubInfoBase
				{
					private const bool DefaultViewMissedVms = false;
					private const bool DefaultViewEFax = false;

					public bool ViewMissedVMS { get; set; }
					public bool ViewEFax { get; set; }

					public TopMenu()
					{
						Name = "tmn";

						SetDefault();
					}

					protected internal override void SetDefault()
					{
						ViewMissedVMS = DefaultViewMissedVms;
						ViewEFax = DefaultViewEFax;
					}

					protected internal override void Read(JsonObject jsonObj)
					{
						if(jsonObj != null &&
							string.Equals(jsonObj.Name, Name))
						{
							JsonObjectCollection col = jsonObj as JsonObjectCollection;
							ViewMissedVMS = JsonUtil.GetBooleanValue(col["vwMV"], DefaultViewMissedVms);
							ViewEFax = JsonUtil.GetBooleanValue(col["vwEF"], DefaultViewEFax);
						}
						else
						{
							SetDefault();
						}
					}

					protected internal override JsonObject Write()
					{
						JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
						{
							col.Add(new JsonBooleanValue("vwMV", ViewMissedVMS));
							col.Add(new JsonBooleanValue("vwEF", ViewEFax));
						}

						return col;
					}
				}

				/// <summary>
				/// Seven flags, all on by default except ViewOpenUC. Every key falls back to its
				/// own Default constant, so a file missing one key changes only that flag.
				/// </summary>
				internal class SideMenu :
					SubInfoBase
				{
					private const bool DefaultViewSideMenu = true;
					private const bool DefaultViewMyGroup = true;
					private const bool DefaultViewCompany = true;
					private const bool DefaultViewPersonal = true;
					private const bool DefaultViewFavority = true;
					private const bool DefaultViewSearch = true;
					private const bool DefaultOpenUC = false;

					public bool ViewSideMenu { get; set; }
					public bool ViewMyGroup { get; set; }
					public bool ViewCompany { get; set; }
					public bool ViewPersonal { get; set; }
					public bool ViewFavority { get; set; }
					public bool ViewSearch { get; set; }
					public bool ViewOpenUC { get; set; }

					public SideMenu()
					{
						Name = "smn";

						SetDefault();
					}

					protected internal override void SetDefault()
					{
						ViewSideMenu = DefaultViewSideMenu;
						ViewMyGroup = DefaultViewMyGroup;
						ViewCompany = DefaultViewCompany;
						ViewPersonal = DefaultViewPersonal;
						ViewFavority = DefaultViewFavority;
						ViewSearch = DefaultViewSearch;
						ViewOpenUC = DefaultOpenUC;
					}

					protected internal override void Read(JsonObject jsonObj)
					{
						if(jsonObj != null &&
							string.Equals(jsonObj.Name, Name))
						{
							JsonObjectCollection col = jsonObj as JsonObjectCollection;
							ViewSideMenu = JsonUtil.GetBooleanValue(col["vwSM"], DefaultViewSideMenu);
							ViewMyGroup = JsonUtil.GetBooleanValue(col["vwMG"], DefaultViewMyGroup);
							ViewCompany = JsonUtil.GetBooleanValue(col["vwCM"], DefaultViewCompany);
							ViewPersonal = JsonUtil.GetBooleanValue(col["vwPS"], DefaultViewPersonal);
							ViewFavority = JsonUtil.GetBooleanValue(col["vwFA"], DefaultViewFavority);
							ViewSearch = JsonUtil.GetBooleanValue(col["vwSH"], DefaultViewSearch);
							ViewOpenUC = JsonUtil.GetBooleanValue(col["vwAO"], DefaultOpenUC);
						}
						else
						{
							SetDefault();
						}
					}

					protected internal override JsonObject Write()
					{
						JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
						{
							col.Add(new JsonBooleanValue("vwSM", ViewSideMenu));
							col.Add(new JsonBooleanValue("vwMG", ViewMyGroup));
							col.Add(new JsonBooleanValue("vwCM", ViewCompany));
							col.Add(new JsonBooleanValue("vwPS", ViewPersonal));
							col.Add(new JsonBooleanValue("vwFA", ViewFavority));
							col.Add(new JsonBooleanValue("vwSH", ViewSearch));
							col.Add(new JsonBooleanValue("vwAO", ViewOpenUC));
						}

						return col;
					}
				}

				/// <summary>
				/// Ten flags: the bottom menu itself and the next five items default to on, the
				/// last four to off. Keys repeat across groups ("vwBC" and "vwSC" also appear in
				/// EnvironmentMenu; "vwMG" and "vwCH" appear in SideMenu, EnvironmentMenu and
				/// UnifiedMenu), which works because each group reads only its own nested
				/// collection.
				/// </summary>
				internal class BottomMenu :
					SubInfoBase
				{
					private const bool DefaultViewBottomMenu = true;
					private const bool DefaultViewPickup = true;
					private const bool DefaultViewCallTransfer = true;
					private const bool DefaultViewSchedule = true;
					private const bool DefaultViewMessageBroadcast = true;
					private const bool DefaultViewSoundBroadcast = true;
					private const bool DefaultViewAudit = false;
					private const bool DefaultViewDialing = false;
					private const bool DefaultViewNightDuty = false;
					private const bool DefaultViewSMSSend = false;

					public bool ViewBottomMenu { get; set; }
					public bool ViewPickup { get; set; }
					public bool ViewCallTransfer { get; set; }
					public bool ViewSchedule { get; set; }
					public bool ViewMessageBroadcast { get; set; }
					public bool ViewSoundBroadcast { get; set; }
					public bool ViewAudit { get; set; }
					public bool ViewDialing { get; set; }
					public bool ViewNightDuty { get; set; }
					public bool ViewSMSSend { get; set; }

					public BottomMenu()
					{
						Name = "bmnu";

						SetDefault();
					}

					protected internal override void SetDefault()
					{
						ViewBottomMenu = DefaultViewBottomMenu;
						ViewPickup = DefaultViewPickup;
						ViewCallTransfer = DefaultViewCallTransfer;
						ViewSchedule = DefaultViewSchedule;
						ViewMessageBroadcast = DefaultViewMessageBroadcast;
						ViewSoundBroadcast = DefaultViewSoundBroadcast;
						ViewAudit = DefaultViewAudit;
						ViewDialing = DefaultViewDialing;
						ViewNightDuty = DefaultViewNightDuty;
						ViewSMSSend = DefaultViewSMSSend;
					}

					protected internal override void Read(JsonObject jsonObj)
					{
						if(jsonObj != null &&
							string.Equals(jsonObj.Name, Name))
						{
							JsonObjectCollection col = jsonObj as JsonObjectCollection;
							ViewBottomMenu = JsonUtil.GetBooleanValue(col["vwBM"], DefaultViewBottomMenu);
							ViewPickup = JsonUtil.GetBooleanValue(col["vwPK"], DefaultViewPickup);
							ViewCallTransfer = JsonUtil.GetBooleanValue(col["vwTF"], DefaultViewCallTransfer);
							ViewSchedule = JsonUtil.GetBooleanValue(col["vwSC"], DefaultViewSchedule);
							ViewMessageBroadcast = JsonUtil.GetBooleanValue(col["vwMC"], DefaultViewMessageBroadcast);
							ViewSoundBroadcast = JsonUtil.GetBooleanValue(col["vwBC"], DefaultViewSoundBroadcast);
							ViewAudit = JsonUtil.GetBooleanValue(col["vwAD"], DefaultViewAudit);
							ViewDialing = JsonUtil.GetBooleanValue(col["vwDL"], DefaultViewDialing);
							ViewNightDuty = JsonUtil.GetBooleanValue(col["vwND"], DefaultViewNightDuty);
							ViewSMSSend = JsonUtil.GetBooleanValue(col["vwSS"], DefaultViewSMSSend);
						}
						else
						{
							SetDefault();
						}
					}

					protected internal override JsonObject Write()
					{
						JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
						{
							col.Add(new JsonBooleanValue("vwBM", ViewBottomMenu));
							col.Add(new JsonBooleanValue("vwPK", ViewPickup));
							col.Add(new JsonBooleanValue("vwTF", ViewCallTransfer));
							col.Add(new JsonBooleanValue("vwSC", ViewSchedule));
							col.Add(new JsonBooleanValue("vwMC", ViewMessageBroadcast));
							col.Add(new JsonBooleanValue("vwBC", ViewSoundBroadcast));
							col.Add(new JsonBooleanValue("vwAD", ViewAudit));
							col.Add(new JsonBooleanValue("vwDL", ViewDialing));
							col.Add(new JsonBooleanValue("vwND", ViewNightDuty));
							col.Add(new JsonBooleanValue("vwSS", ViewSMSSend));
						}

						return col;
					}
				}

				/// <summary>
				/// Five flags, all on by default, each read with its own per-key fallback like the
				/// other menu groups.
				/// </summary>
				internal class EnvironmentMenu :
					SubInfoBase
				{
					private const bool DefaultViewBasic = true;
					private const bool DefaultViewNotify = true;
					private const bool DefaultViewChat = true;
					private const bool DefaultViewSecretary = true;
					private const bool DefaultViewPersonal = true;

					public bool ViewBasic { get; set; }
					public bool ViewNotify { get; set; }
					public bool ViewChat { get; set; }
					public bool ViewSecretary { get; set; }
					public bool ViewPersonal { get; set; }

					public EnvironmentMenu()
					{
						Name = "emnu";

						SetDefault();
					}

					protected internal override void SetDefault()
					{
						ViewBasic = DefaultViewBasic;
						ViewNotify = DefaultViewNotify;
						ViewChat = DefaultViewChat;
						ViewSecretary = DefaultViewSecretary;
						ViewPersonal = DefaultViewPersonal;
					}

					protected internal override void Read(JsonObject jsonObj)
					{
						if(jsonObj != null &&
							string.Equals(jsonObj.Name, Name))
						{
							JsonObjectCollection col = jsonObj as JsonObjectCollection;
							ViewBasic = JsonUtil.GetBooleanValue(col["vwBC"], DefaultViewBasic);
							ViewNotify = JsonUtil.GetBooleanValue(col["vwNT"], DefaultViewNotify);
							ViewChat = JsonUtil.GetBooleanValue(col["vwCH"], DefaultViewChat);
							ViewSecretary = JsonUtil.GetBooleanValue(col["vwSC"], DefaultViewSecretary);
							ViewPersonal = JsonUtil.GetBooleanValue(col["vwPN"], DefaultViewPersonal);
						}
						else
						{
							SetDefault();
						}
					}

					protected internal override JsonObject Write()
					{
						JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
						{
							col.Add(new JsonBooleanValue("vwBC", ViewBasic));
							col.Add(new JsonBooleanValue("vwNT", ViewNotify));
							col.Add(new JsonBooleanValue("vwCH", ViewChat));
							col.Add(new JsonBooleanValue("vwSC", ViewSecretary));
							col.Add(new JsonBooleanValue("vwPN", ViewPersonal));
						}

						return col;
					}
				}

				/// <summary>
				/// Eight flags. The first five default to on, while ViewVoiceMail, ViewVMS and
				/// ViewARS default to off. "vwVM" and "vwVMS" are separate keys because keys match
				/// exactly.
				/// </summary>
				internal class UnifiedMenu :
					SubInfoBase
				{
					private const bool DefaultViewMessage = true;
					private const bool DefaultViewChat = true;
					private const bool DefaultViewCall = true;
					private const bool DefaultViewMessageBroadcast = true;
					private const bool DefaultViewSoundBroadcast = true;
					private const bool DefaultViewVoiceMail = false;
					private const bool DefaultViewVMS = false;
					private const bool DefaultViewARS = false;

					public bool ViewMessage { get; set; }
					public bool ViewChat { get; set; }
					public bool ViewCall { get; set; }
					public bool ViewMessageBroadcast { get; set; }
					public bool ViewSoundBroadcast { get; set; }
					public bool ViewVoiceMail { get; set; }
					public bool ViewVMS { get; set; }
					public bool ViewARS { get; set; }

					public UnifiedMenu()
					{
						Name = "umnu";

						SetDefault();
					}

					protected internal override void SetDefault()
					{
						ViewMessage = DefaultViewMessage;
						ViewChat = DefaultViewChat;
						ViewCall = DefaultViewCall;
						ViewMessageBroadcast = DefaultViewMessageBroadcast;
						ViewSoundBroadcast = DefaultViewSoundBroadcast;
						ViewVoiceMail = DefaultViewVoiceMail;
						ViewVMS = DefaultViewVMS;
						ViewARS = DefaultViewARS;
					}

					protected internal override void Read(JsonObject jsonObj)
					{
						if(jsonObj != null &&
							string.Equals(jsonObj.Name, Name))
						{
							JsonObjectCollection col = jsonObj as JsonObjectCollection;
							ViewMessage = JsonUtil.GetBooleanValue(col["vwMG"], DefaultViewMessage);
							ViewChat = JsonUtil.GetBooleanValue(col["vwCH"], DefaultViewChat);
							ViewCall = JsonUtil.GetBooleanValue(col["vwCA"], DefaultViewCall);
							ViewMessageBroadcast = JsonUtil.GetBooleanValue(col["vwMB"], DefaultViewMessageBroadcast);
							ViewSoundBroadcast = JsonUtil.GetBooleanValue(col["vwSB"], DefaultViewSoundBroadcast);
							ViewVoiceMail = JsonUtil.GetBooleanValue(col["vwVM"], DefaultViewVoiceMail);
							ViewVMS = JsonUtil.GetBooleanValue(col["vwVMS"], DefaultViewVMS);
							ViewARS = JsonUtil.GetBooleanValue(col["vwARS"], DefaultViewARS);
						}
						else
						{
							SetDefault();
						}
					}

					protected internal override JsonObject Write()
					{
						JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
						{
							col.Add(new JsonBooleanValue("vwMG", ViewMessage));
							col.Add(new JsonBooleanValue("vwCH", ViewChat));
							col.Add(new JsonBooleanValue("vwCA", ViewCall));
							col.Add(new JsonBooleanValue("vwMB", ViewMessageBroadcast));
							col.Add(new JsonBooleanValue("vwSB", ViewSoundBroadcast));
							col.Add(new JsonBooleanValue("vwVM", ViewVoiceMail));
							col.Add(new JsonBooleanValue("vwVMS", ViewVMS));
							col.Add(new JsonBooleanValue("vwARS", ViewARS));
						}

						return col;
					}
				}
			}

			/// <summary>
			/// General feature switches under key "gen". The constructor does not call SetDefault,
			/// so every flag is false until Read runs, including UseOffLine, UseCustomView,
			/// UseMyInfoEdit and UsePasswordEdit, whose defaults are true.
			/// </summary>
			internal sealed class GeneralInfo : SubInfoBase
			{
				private const bool DefaultUseOffLine = true;
				private const bool DefaultUseOffLineChat = false;
				private const bool DefaultUseOffLineMessage = false;
				private const bool DefaultUseCustomView = true;
				private const bool DefaultUseMyInfoEdit = true;
				private const bool DefaultUsePasswordEdit = true;
				private const bool DefaultUseSetMyPictrue = false;

				public bool UseOffLine { get; set; }
				public bool UseOffLineChat { get; set; }
				public bool UseOffLineMessage { get; set; }
				public bool UseCustomView { get; set; }
				public bool UseMyInfoEdit { get; set; }
				public bool UsePasswordEdit { get; set; }
				public bool UseSetMyPicture { get; set; }

				public GeneralInfo()
				{
					Name = "gen";
				}

				protected internal override void SetDefault()
				{
					UseOffLine = DefaultUseOffLine;
					UseOffLineChat = DefaultUseOffLineChat;
					UseOffLineMessage = DefaultUseOffLineMessage;
					UseCustomView = DefaultUseCustomView;
					UseMyInfoEdit = DefaultUseMyInfoEdit;
					UsePasswordEdit = DefaultUsePasswordEdit;
					UseSetMyPicture = DefaultUseSetMyPictrue;
				}

				protected internal override void Read(JsonObject jsonObj)
				{
					if(jsonObj != null &&
						string.Equals(jsonObj.Name, Name))
					{
						JsonObjectCollection col = jsonObj as JsonObjectCollection;
						UseOffLine = JsonUtil.GetBooleanValue(col["useOL"], DefaultUseOffLine);
						UseOffLineChat = JsonUtil.GetBooleanValue(col["useOLC"], DefaultUseOffLineChat);
						UseOffLineMessage = JsonUtil.GetBooleanValue(col["useOLM"], DefaultUseOffLineMessage);
						UseCustomView = JsonUtil.GetBooleanValue(col["useCVW"], DefaultUseCustomView);
						UseMyInfoEdit = JsonUtil.GetBooleanValue(col["useMIE"], DefaultUseMyInfoEdit);
						UsePasswordEdit = JsonUtil.GetBooleanValue(col["usePE"], DefaultUsePasswordEdit);
						UseSetMyPicture = JsonUtil.GetBooleanValue(col["useMP"], DefaultUseSetMyPictrue);
					}
					else
					{
						SetDefault();
					}
				}

				protected internal override JsonObject Write()
				{
					JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
					{
						col.Add(new JsonBooleanValue("useOL", UseOffLine));
						col.Add(new JsonBooleanValue("useOLC", UseOffLineChat));
						col.Add(new JsonBooleanValue("useOLM", UseOffLineMessage));
						col.Add(new JsonBooleanValue("useCVW", UseCustomView));
						col.Add(new JsonBooleanValue("useMIE", UseMyInfoEdit));
						col.Add(new JsonBooleanValue("usePE", UsePasswordEdit));
						col.Add(new JsonBooleanValue("useMP", UseSetMyPicture));
					}

					return col;
				}
			}

			/// <summary>
			/// Holds one LoginIdViewType under key "vwTY". It is written as its byte value and read
			/// back through GetByteValue with Full as the fallback. The field initializer also
			/// starts it at Full.
			/// </summary>
			internal sealed class LoginInfo : SubInfoBase
			{
				private const LoginIdViewType DefaultViewType = LoginIdViewType.Full;

				public LoginIdViewType ViewType
				{
					get
					{
						return _viewType;
					}
					set
					{
						_viewType = value;
					}
				}
				private LoginIdViewType _viewType = LoginIdViewType.Full;

				internal LoginInfo()
				{
					Name = "login";
				}

				protected internal override void SetDefault()
				{
					_viewType = DefaultViewType;
				}

				protected internal override void Read(JsonObject jsonObj)
				{
					if(jsonObj != null &&
						string.Equals(jsonObj.Name, Name))
					{
						JsonObjectCollection col = jsonObj as JsonObjectCollection;
						_viewType = (LoginIdViewType)JsonUtil.GetByteValue(col["vwTY"], (byte)DefaultViewType);
					}
					else
					{
						SetDefault();
					}
				}

				protected internal override JsonObject Write()
				{
					JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
					{
						// The cast through byte mirrors Read, which parses this key with
						// GetByteValue.
						col.Add(new JsonNumericValue("vwTY", (int)(byte)ViewType));
					}
					return col;
				}
			}
			
			/// <summary>
			/// Attachment limits under key "att": a message size and file count, a chat size (each
			/// size stored as a number plus a FileSizeUnit) and a base download path. The defaults
			/// are 20 MB and 5 files for messages and 2 GB for chat.
			/// </summary>
			internal sealed class AttachmentInfo : SubInfoBase
			{
				private const int DefaultMessageMaxSize = 20;
				private const FileSizeUnit DefaultMessageSizeUnit = FileSizeUnit.MB;
				private const int DefaultMessageMaxCount = 5;
				private const int DefaultChatMaxSize = 2;
				private const FileSizeUnit DefaultChatSizeUnit = FileSizeUnit.GB;
				private readonly string DefaultBaseDownPath = Localizer.GetString(StringID.SInfo_DefDownPath);

				private int _msgMaxSize = DefaultMessageMaxSize;
				/// <summary>
				/// The byte limit is the stored number times Info.AttachmentInfo.Power for the
				/// stored unit, so the defaults give 20 times Power(MB). Changing either
				/// MessageMaxSizeWithOutUnit or MessageSizeUnit changes it.
				/// </summary>
				public long MessageMaxSize
				{
					get
					{
						return _msgMaxSize * Info.AttachmentInfo.Power(_msgMaxUnit);
					}
				}
				public int MessageMaxSizeWithOutUnit
				{
					get
					{
						return _msgMaxSize;
					}
					set
					{
						_msgMaxSize = value;
					}
				}
				private FileSizeUnit _msgMaxUnit = DefaultMessageSizeUnit;
				public FileSizeUnit MessageSizeUnit
				{
					get
					{
						return _msgMaxUnit;
					}
					set
					{
						_msgMaxUnit = value;
					}
				}
				private int _msgMaxCnt = DefaultMessageMaxCount;
				public int MessageMaxCount
				{
					get
					{
						return _msgMaxCnt;
					}
					set
					{
						_msgMaxCnt = value;
					}
				}
				/// <summary>
				/// Built from the stored number and unit rather than from MessageMaxSize: with the
				/// defaults it is "20 " followed by GetFileSizeString(MB).
				/// </summary>
				public string MessageSizeString
				{
					get
					{
						string s = MessageMaxSizeWithOutUnit.ToString();
						s += (" " + Info.AttachmentInfo.GetFileSizeString(MessageSizeUnit));
						return s;
					}
				}

				private int _chatMaxSize = DefaultChatMaxSize;
				/// <summary>
				/// Derived the same way as MessageMaxSize; with the defaults it is 2 times
				/// Power(GB).
				/// </summary>
				public long ChatMaxSize
				{
					get
					{
						return _chatMaxSize * Info.AttachmentInfo.Power(_chatMaxUnit);
					}
				}
				public int ChatMaxSizeWithOutUnit
				{
					get
					{
						return _chatMaxSize;
					}
					set
					{
						_chatMaxSize = value;
					}
				}
				private FileSizeUnit _chatMaxUnit = DefaultChatSizeUnit;
				public FileSizeUnit ChatSizeUnit
				{
					get
					{
						return _chatMaxUnit;
					}
					set
					{
						_chatMaxUnit = value;
					}
				}
				public string ChatSizeString
				{
					get
					{
						string s = ChatMaxSizeWithOutUnit.ToString();
						s += (" " + Info.AttachmentInfo.GetFileSizeString(ChatSizeUnit));
						return s;
					}
				}
				/// <summary>
				/// Set from Localizer in the constructor, so it is not null in practice unless a
				/// caller or the file assigns null.
				/// </summary>
				private string _baseDownPath = null;
				public string BaseDownPath
				{
					get
					{
						return _baseDownPath;
					}
					set
					{
						_baseDownPath = value;
					}
				}

				/// <summary>
				/// Sets the download path from Localizer. The other fields keep their initializers,
				/// which equal the Default constants.
				/// </summary>
				internal AttachmentInfo()
				{
					Name = "att";
					_baseDownPath = DefaultBaseDownPath;
				}

				protected internal override void SetDefault()
				{
					_msgMaxSize = DefaultMessageMaxSize;
					_msgMaxUnit = DefaultMessageSizeUnit;
					_msgMaxCnt = DefaultMessageMaxCount;
					_chatMaxSize = DefaultChatMaxSize;
					_chatMaxUnit = DefaultChatSizeUnit;
					_baseDownPath = DefaultBaseDownPath;
				}

				protected internal override void Read(JsonObject jsonObj)
				{
					if(jsonObj != null &&
						string.Equals(jsonObj.Name, Name))
					{
						JsonObjectCollection col = jsonObj as JsonObjectCollection;
                        // The unit fields fall back to their defaults, but msgSize, msgCnt and
                        // chatSize have no explicit fallback. A missing key therefore gives
                        // whatever JsonUtil.GetInt32Value returns by itself, not 20, 5 or 2.
                        _msgMaxSize = JsonUtil.GetInt32Value(col["msgSize"]);
                        _msgMaxUnit = (FileSizeUnit)JsonUtil.GetByteValue(col["msgUnit"], (byte)DefaultMessageSizeUnit);
						_msgMaxCnt = JsonUtil.GetInt32Value(col["msgCnt"]);
                        _chatMaxSize = JsonUtil.GetInt32Value(col["chatSize"]);
                        _chatMaxUnit = (FileSizeUnit)JsonUtil.GetByteValue(col["chatUnit"], (byte)DefaultChatSizeUnit);
						_baseDownPath = JsonUtil.GetStringValue(col["path"], DefaultBaseDownPath);
					}
					else
					{
						SetDefault();
					}
				}

				protected internal override JsonObject Write()
				{
					JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
					{
                        col.Add(new JsonNumericValue("msgSize", MessageMaxSizeWithOutUnit));
                        // Units are written as int while Read parses them as byte, so the
                        // FileSizeUnit values have to fit in a byte to round-trip.
                        col.Add(new JsonNumericValue("msgUnit", (int)MessageSizeUnit));
                        col.Add(new JsonNumericValue("msgCnt", MessageMaxCount));
						col.Add(new JsonNumericValue("chatSize", ChatMaxSizeWithOutUnit));
						col.Add(new JsonNumericValue("chatUnit", (int)ChatSizeUnit));
						col.Add(new JsonStringValue("path", BaseDownPath));
					}

					return col;
				}
			}

			/// <summary>
			/// Four settings under key "etc": three switches and the path of a tray softphone
			/// program.
			/// </summary>
			internal sealed class EtcInfo : SubInfoBase
			{
				private const bool DefaultUseOrganizeLeftMouse = false;
				private const PictureDownType DefaultPictureDownType = PictureDownType.FileStream;
				private const bool DefaultUsePictureMaxBase = true;
				private const bool DefaultUseViewTypeOfTeamName = false;
                /// <summary>
                /// Begins with a backslash so that SetDefault can append it directly to a
                /// directory.
                /// </summary>
                private const string DefaultUncnTraySoftphoneName = @"\SoftPhone.Tray\SoftPhone.Tray.exe";

				private bool _useOrganizeLeftMouse = DefaultUseOrganizeLeftMouse;
				public bool UseOrganizeLeftMouse
				{
					get
					{
						return _useOrganizeLeftMouse;
					}
					set
					{
						_useOrganizeLeftMouse = value;
					}
				}
				private PictureDownType _picDownType = DefaultPictureDownType;
				public PictureDownType PictureDownType
				{
					get
					{
						return _picDownType;
					}
					set
					{
						_picDownType = value;
					}
				}
				private bool _usePictureMaxBase = DefaultUsePictureMaxBase;
				public bool UsePictureMaxBase
				{
					get
					{
						return _usePictureMaxBase;
					}
					set
					{
						_usePictureMaxBase = value;
					}
				}
                private string _daldeliaTraySoftphoneName = DefaultUncnTraySoftphoneName;
                public string DaldeliaTraySoftphoneName
                {
                    get
                    {
                        return _daldeliaTraySoftphoneName;
                    }
                    set
                    {
                        _daldeliaTraySoftphoneName = value;
                    }
                }

				public EtcInfo()
				{
					Name = "etc";
				}

				protected internal override void SetDefault()
				{
					_useOrganizeLeftMouse = DefaultUseOrganizeLeftMouse;
					_picDownType =DefaultPictureDownType;
					_usePictureMaxBase = DefaultUsePictureMaxBase;
                    // SetDefault makes the path absolute by prefixing the current directory at the
                    // moment it runs, e.g. C:\App gives C:\App\SoftPhone.Tray\SoftPhone.Tray.exe.
                    // The field initializer and Read's missing-key fallback keep the bare relative
                    // form.
                    _daldeliaTraySoftphoneName = System.Environment.CurrentDirectory + DefaultUncnTraySoftphoneName;
				}

				protected internal override void Read(JsonObject jsonObj)
				{
					if(jsonObj != null &&
						string.Equals(jsonObj.Name, Name))
					{
						JsonObjectCollection col = jsonObj as JsonObjectCollection; 
						_useOrganizeLeftMouse = JsonUtil.GetBooleanValue(col["useOrgLeftM"], DefaultUseOrganizeLeftMouse);
                        _picDownType = (PictureDownType)JsonUtil.GetByteValue(col["picDnTY"], (byte)DefaultPictureDownType);
                        _usePictureMaxBase = JsonUtil.GetBooleanValue(col["usePMaxB"], DefaultUsePictureMaxBase);
                        _daldeliaTraySoftphoneName = JsonUtil.GetStringValue(col["daldeliaTphone"], DefaultUncnTraySoftphoneName);
					}
					else
					{
						SetDefault();
					}
				}

				protected internal override JsonObject Write()
				{
					JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
					{
						col.Add(new JsonBooleanValue("useOrgLeftM", UseOrganizeLeftMouse));
						col.Add(new JsonNumericValue("picDnTY", (int)(byte)PictureDownType));
						col.Add(new JsonBooleanValue("usePMaxB", UsePictureMaxBase));
                        col.Add(new JsonStringValue("daldeliaTphone", DaldeliaTraySoftphoneName));
					}

					return col;
				}
			}

			/// <summary>
			/// SMS settings under key "sms", all off or empty by default: whether SMS is used and
			/// shown, and whether a web SMS address with a parameter string is used.
			/// </summary>
			internal sealed class SmsInfo : SubInfoBase
			{
				private const bool DefaultUseSms = false;
				private const bool DefaultViewSms = false;
				private const bool DefaultUseWebSms = false;
				private const string DefaultWebSmsURL = "";
                private const string DefaultWebSmsParam = "";

				private bool _useSms = DefaultUseSms;
				public bool UseSMS
				{
					get
					{
						return _useSms;
					}
					set
					{
						_useSms = value;
					}
				}
				private bool _viewSms = DefaultViewSms;
				/// <summary>
				/// Reads false whenever UseSMS is off, whatever _viewSms holds; the setter still
				/// stores the value given.
				/// </summary>
				public bool ViewSMS
				{
					get
					{
						if (!_useSms)
						{
							return false;
						}
						return _viewSms;
					}
					set
					{
						_viewSms = value;
					}
				}
				private bool _useWebSms = DefaultUseWebSms;
				public bool UseWebSMS
				{
					get
					{
						return _useWebSms;
					}
					set
					{
						_useWebSms = value;
					}
				}
                private string _webSmsURL = DefaultWebSmsURL;
                public string WebSmsURL
                {
                    get
                    {
                        return _webSmsURL;
                    }
                    set
                    {
                        _webSmsURL = value;
                    }
                }
                private string _webSmsParam = DefaultWebSmsParam;
                public string WebSmsParam
                {
                    get
                    {
                        return _webSmsParam;
                    }
                    set
                    {
                        _webSmsParam = value;
                    }
                }

				public SmsInfo()
				{
					Name = "sms";
				}

				protected internal override void SetDefault()
				{
					_useSms = DefaultUseSms;
					_viewSms = DefaultViewSms;
					_useWebSms = DefaultUseWebSms;
					_webSmsURL = DefaultWebSmsURL;
                    _webSmsParam = DefaultWebSmsParam;
				}

				protected internal override void Read(JsonObject jsonObj)
				{
					if(jsonObj != null &&
						string.Equals(jsonObj.Name, Name))
					{
						JsonObjectCollection col = jsonObj as JsonObjectCollection;
						_useSms = JsonUtil.GetBooleanValue(col["useSms"], DefaultUseSms);
						_viewSms = JsonUtil.GetBooleanValue(col["vwSms"], DefaultViewSms);
						_useWebSms = JsonUtil.GetBooleanValue(col["useWebSms"], DefaultUseWebSms);
						_webSmsURL = JsonUtil.GetStringValue(col["webSmsUrl"], DefaultWebSmsURL);
                        _webSmsParam = JsonUtil.GetStringValue(col["webSmsParam"], DefaultWebSmsParam);
					}
					else
					{
						SetDefault();
					}
				}

				protected internal override JsonObject Write()
				{
					JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
					{
						col.Add(new JsonBooleanValue("useSms", UseSMS));
						// Stores the ViewSMS getter, not _viewSms, so with UseSMS off the file
						// gets false. For example, set ViewSMS true and UseSMS false, then Write
						// and Read: ViewSMS stays false even after UseSMS is switched back on.
						col.Add(new JsonBooleanValue("vwSms", ViewSMS));
						col.Add(new JsonBooleanValue("useWebSms", UseWebSMS));
						col.Add(new JsonStringValue("webSmsUrl", WebSmsURL));
                        col.Add(new JsonStringValue("webSmsParam", WebSmsParam));
					}

					return col;
				}
			}

			/// <summary>
			/// Carries no settings: Read only checks the name, and SetDefault does nothing.
			/// </summary>
			internal sealed class FaxInfo : SubInfoBase
			{
				public FaxInfo()
				{
					Name = "fax";
				}

				protected internal override void SetDefault()
				{
				}

				protected internal override void Read(JsonObject jsonObj)
				{
					if(jsonObj != null &&
						string.Equals(jsonObj.Name, Name))
					{
						JsonObjectCollection col = jsonObj as JsonObjectCollection; 
					}
					else
					{
						SetDefault();
					}
				}

				/// <summary>
				/// The new collection is always empty, so this returns null and the parent's
				/// JsonAdd writes no "fax" section.
				/// </summary>
				protected internal override JsonObject Write()
				{
					JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
					if(col.Count > 0)
					{
						return col;
					}
					return null;
				}
			}

            /// <summary>
            /// Display options under key "view": a team-name view, a company-name view and an
            /// extension tooltip whose items are saved as a comma-separated string of
            /// ExtensionToolTipItem names. The constructor does not call SetDefault, so the item
            /// list stays empty until Read or SetDefault fills it.
            /// </summary>
            internal sealed class ViewInfo : SubInfoBase
            {
                private const bool DefaultUseViewTypeOfTeamName = false;
                private const bool DefaultUseExtensionUserToolTip = false;
                private const bool DefaultUseViewCompanyName = false;
                /// <summary>
                /// Built from the enum members' own names when the object is created, so it always
                /// parses back through Enum.Parse. Renaming those members changes the stored text.
                /// </summary>
                private readonly string DefaultExtensionUserToolTipItems =
                    $"{ExtensionToolTipItem.Tt_GroupName},{ExtensionToolTipItem.Tt_TeamName},{ExtensionToolTipItem.Tt_Business},{ExtensionToolTipItem.Tt_Tel}";

                public ViewInfo()
                {
                    Name = "view";
                }

                private bool _useViewTypeOfTeamName = false;
                public bool UseViewTypeOfTeamName
                {
                    get
                    {
                        return _useViewTypeOfTeamName;
                    }
                    set
                    {
                        _useViewTypeOfTeamName = value;
                    }
                }

                private bool _useExtensionUserToolTip = false;
                public bool UseExtensionUserToolTip
                {
                    get
                    {
                        return _useExtensionUserToolTip;
                    }
                    set
                    {
                        _useExtensionUserToolTip = value;
                    }
                }

                /// <summary>
                /// The setter replaces the list object; SetStrToExtensionToolTipItemList clears and
                /// refills whichever list is current at the time.
                /// </summary>
                private List<ExtensionToolTipItem> _extensionUserToolTipItems = new List<ExtensionToolTipItem>();
                public List<ExtensionToolTipItem> ExtensionUserToolTipItems
                {
                    get { return _extensionUserToolTipItems; }
                    set { _extensionUserToolTipItems = value; }
                }

                /// <summary>
                /// Parses a comma-separated list of ExtensionToolTipItem names and replaces the list with them;
                /// null or empty text clears the list. Enum.Parse here is case-sensitive and throws
                /// ArgumentException on an unknown name. It also throws on an entry of only spaces,
                /// which RemoveEmptyEntries does not drop. When called from Read, that exception
                /// leaves SiteInfo.Read outside its try block.
                /// </summary>
                private void SetStrToExtensionToolTipItemList(string itemStr)
                {
                    if (string.IsNullOrEmpty(itemStr) || itemStr.Trim().Length < 0)
                    {
                        ExtensionUserToolTipItems.Clear();
                        return;
                    }

                    ExtensionUserToolTipItems.Clear();
                    string[] strArray = itemStr.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var str in strArray)
                    {
                        ExtensionUserToolTipItems.Add((ExtensionToolTipItem) Enum.Parse(typeof(ExtensionToolTipItem), str.Trim()));
                    }
                }

                /// <summary>
                /// Joins the items with commas and no spaces, using each value's enum name, so the
                /// text parses back through SetStrToExtensionToolTipItemList. Example:
                /// [Tt_GroupName, Tt_Tel] becomes "Tt_GroupName,Tt_Tel", and an empty list gives
                /// the empty string.
                /// </summary>
                private string GetExtensionToolTipItemArrayToStr()
                {
                    string str = string.Empty;
                    foreach (var item in ExtensionUserToolTipItems)
                    {
                        str += str.Length > 0 ? "," : "";
                        str += item;
                    }

                    return str;
                }

                private bool _useViewCompanyName = DefaultUseViewCompanyName;

                public bool UseViewCompanyName
                {
                    get { return _useViewCompanyName; }
                    set { _useViewCompanyName = value; }
                }

                /// <summary>
                /// Refills the current list in place with the four default items instead of
                /// creating a new list, so anyone holding ExtensionUserToolTipItems sees the
                /// change.
                /// </summary>
                protected internal override void SetDefault()
                {
                    _useViewTypeOfTeamName = DefaultUseViewTypeOfTeamName;
                    _useExtensionUserToolTip = DefaultUseExtensionUserToolTip;
                    SetStrToExtensionToolTipItemList(DefaultExtensionUserToolTipItems);
                    _useViewCompanyName = DefaultUseViewCompanyName;
                }

                protected internal override void Read(JsonObject jsonObj)
                {
                    if (jsonObj != null &&
                        string.Equals(jsonObj.Name, Name))
                    {
                        JsonObjectCollection col = jsonObj as JsonObjectCollection;
                        _useViewTypeOfTeamName = JsonUtil.GetBooleanValue(col["useVwTyTM"], DefaultUseViewTypeOfTeamName);
                        _useExtensionUserToolTip = JsonUtil.GetBooleanValue(col["useExtUTT"], DefaultUseExtensionUserToolTip);
                        // A missing "extUTTFmt" key falls back to the four default items.
                        string extUTTFmtStr = JsonUtil.GetStringValue(col["extUTTFmt"], DefaultExtensionUserToolTipItems);
                        SetStrToExtensionToolTipItemList(extUTTFmtStr);
                        _useViewCompanyName = JsonUtil.GetBooleanValue(col["useVwTyCN"], DefaultUseViewCompanyName);
                    }
                    else
                    {
                        SetDefault();
                    }
                }

                protected internal override JsonObject Write()
                {
                    JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
                    {
                        col.Add(new JsonBooleanValue("useVwTyTM", UseViewTypeOfTeamName));
                        col.Add(new JsonBooleanValue("useExtUTT", UseExtensionUserToolTip));
                        col.Add(new JsonStringValue("extUTTFmt", GetExtensionToolTipItemArrayToStr()));
                        col.Add(new JsonBooleanValue("useVwTyCN", UseViewCompanyName));
                    }

                    return col;
                }
            }
		}

		/// <summary>
		/// Connection settings under key "core", holding one child, ConnRetryInfo. Like BasicInfo,
		/// it checks only for null, not the collection name.
		/// </summary>
		internal sealed class CoreInfo : SubInfoBase
		{
			public CoreInfo()
			{
				Name = "core";

				_connRetry = new ConnRetryInfo();
			}

			private ConnRetryInfo _connRetry;

			public ConnRetryInfo ConnRetry
			{
				get
				{
					return _connRetry;
				}
			}

			protected internal override void SetDefault()
			{
				_connRetry.SetDefault();
			}

			protected internal override void Read(JsonObject jsonObj)
			{
				if(jsonObj != null)
				{
					JsonObjectCollection col = jsonObj as JsonObjectCollection;
					_connRetry.Read(col[_connRetry.Name]);
				}
				else
				{
					SetDefault();
				}
			}

			protected internal override JsonObject Write()
			{
				JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
				{
					JsonAdd(col, _connRetry);
				}
				return col;
			}

			private void JsonAdd(JsonObjectCollection src, SubInfoBase obj)
			{
				JsonObject jsonObj = obj.Write();
				if(jsonObj != null)
				{
					src.Add(jsonObj);
				}
			}

			internal sealed class ConnRetryInfo :
				SubInfoBase
			{
				/// <summary>
				/// Parsed from Localizer strings whenever the object is built, so non-numeric text
				/// throws FormatException while SiteInfo is being constructed. These public fields
				/// also serve as the per-key fallbacks in Read.
				/// </summary>
				public readonly int DefaultRetryMaxCnt = int.Parse(Localizer.GetString(StringID.SInfo_DefRetryMaxCount));
				public readonly int DefaultRetryInterval = int.Parse(Localizer.GetString(StringID.SInfo_DefRetryInterval));
				public int RetryMaxCnt { get; set; }
				public int RetryInterval { get; set; }

				/// <summary>
				/// Does not call SetDefault, so RetryMaxCnt and RetryInterval are 0 until Read or
				/// SetDefault runs.
				/// </summary>
				public ConnRetryInfo()
				{
					Name = "reConn";
				}

				protected internal override void SetDefault()
				{
					RetryMaxCnt = DefaultRetryMaxCnt;
					RetryInterval = DefaultRetryInterval;
				}

				protected internal override void Read(JsonObject jsonObj)
				{
					if(jsonObj != null &&
						string.Equals(jsonObj.Name, Name))
					{
						JsonObjectCollection col = jsonObj as JsonObjectCollection;
						// Each value is given its Localizer default as the fallback for a missing
						// key, unlike the port and size readers above.
						RetryMaxCnt = JsonUtil.GetInt32Value(col["cnnRtMxCnt"], DefaultRetryMaxCnt);
						RetryInterval = JsonUtil.GetInt32Value(col["cnnRtIntrvl"], DefaultRetryInterval);
					}
					else
					{
						SetDefault();
					}
				}

				protected internal override JsonObject Write()
				{
					JsonObjectCollection col = new JsonObjectCollection() { Name = this.Name };
					{
						col.Add(new JsonNumericValue("cnnRtMxCnt", RetryMaxCnt));
						col.Add(new JsonNumericValue("cnnRtIntrvl", RetryInterval));
					}

					return col;
				}
			}
		}
	}
}
