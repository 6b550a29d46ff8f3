/*
 * Converts contact rows to and from a 92-column CSV whose quoted headers are the Korean Outlook
 * contact field names. The constructor builds the header line and a composite format string once,
 * both joined with the given separator; only fourteen of the 92 slots hold placeholders {0} to
 * {13}, and the rest stay empty. Write puts the header first, then one line per row of the
 * DataView, produced by ConvertContactDataRowToString, which escapes values through Quote. Read
 * goes the other way: CsvReader loads the file into a DataTable, only columns with a recognised
 * Korean or English name are kept, and each row becomes a UserInfo unless all of its mapped fields
 * are empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.IO;
using Dorverix.IO.Csv;
using Dorverix.Data;

namespace Dorverix.CafeMessenger.Data
{
	/// <summary>
	/// OutlookContactParser에 대한 요약 설명입니다.
	/// </summary>
	public class OutlookContactParser
	{
		/// <summary>
		/// Header line built in the constructor; Write emits it before any data row.
		/// </summary>
		string _headerString = null;
		/// <summary>
		/// Composite format with {0}..{13} placed at their Outlook column positions;
		/// ConvertContactDataRowToString must pass exactly fourteen arguments in that numeric
		/// order.
		/// </summary>
		string _formatString = null;
		string _separator = null;
		/// <summary>
		/// Index i here names the column that slot i of _arrColumn fills, so both arrays must keep
		/// 92 entries in step.
		/// </summary>
		string[] _columnHeader = new string[92];
		string[] _arrColumn = new string[92];

		/// <summary>
		/// The separator fixes both the header and the row layout for every later Write; Read does
		/// not use it, because CsvReader does its own splitting.
		/// </summary>
		public OutlookContactParser(string separator)
		{
			_separator = separator;

			_columnHeader[0] = "\"호칭(영문)\"";
			_columnHeader[1] = "\"이름\"";
			_columnHeader[2] = "\"중간 이름\"";
			_columnHeader[3] = "\"성\"";
			_columnHeader[4] = "\"호칭(한글)\"";
			_columnHeader[5] = "\"회사\"";
			_columnHeader[6] = "\"부서\"";
			_columnHeader[7] = "\"직함\"";
			_columnHeader[8] = "\"근무지 주소 번지\"";
			_columnHeader[9] = "\"근무지 번지 2\"";
			_columnHeader[10] = "\"근무지 번지 3\"";
			_columnHeader[11] = "\"근무지 구/군/시\"";
			_columnHeader[12] = "\"근무지 시/도\"";
			_columnHeader[13] = "\"근무지 우편 번호\"";
			_columnHeader[14] = "\"근무지 국가/지역\"";
			_columnHeader[15] = "\"집 번지\"";
			_columnHeader[16] = "\"집 번지 2\"";
			_columnHeader[17] = "\"집 번지 3\"";
			_columnHeader[18] = "\"집 주소 구/군/시\"";
			_columnHeader[19] = "\"집 주소 시/도\"";
			_columnHeader[20] = "\"집 주소 우편 번호\"";
			_columnHeader[21] = "\"집 주소 국가/지역\"";
			_columnHeader[22] = "\"기타 번지\"";
			_columnHeader[23] = "\"기타 번지 2\"";
			_columnHeader[24] = "\"기타 번지 3\"";
			_columnHeader[25] = "\"기타 구/군/시\"";
			_columnHeader[26] = "\"기타 시/도\"";
			_columnHeader[27] = "\"기타 우편 번호\"";
			_columnHeader[28] = "\"기타 국가/지역\"";
			_columnHeader[29] = "\"비서 전화 번호\"";
			_columnHeader[30] = "\"근무지 팩스\"";
			_columnHeader[31] = "\"근무처 전화\"";
			_columnHeader[32] = "\"근무처 전화 2\"";
			_columnHeader[33] = "\"다시 걸 전화\"";
			_columnHeader[34] = "\"카폰\"";
			_columnHeader[35] = "\"회사 대표 전화\"";
			_columnHeader[36] = "\"집 팩스\"";
			_columnHeader[37] = "\"집 전화 번호\"";
			_columnHeader[38] = "\"집 전화 2\"";
			_columnHeader[39] = "\"ISDN\"";
			_columnHeader[40] = "\"휴대폰\"";
			_columnHeader[41] = "\"기타 팩스\"";
			_columnHeader[42] = "\"기타 전화\"";
			_columnHeader[43] = "\"호출기\"";
			_columnHeader[44] = "\"기본 전화\"";
			_columnHeader[45] = "\"무선 전화\"";
			_columnHeader[46] = "\"TTY/TDD 전화\"";
			_columnHeader[47] = "\"텔렉스\"";
			_columnHeader[48] = "\"ID 번호\"";
			_columnHeader[49] = "\"거리\"";
			_columnHeader[50] = "\"결혼 기념일\"";
			_columnHeader[51] = "\"계정\"";
			_columnHeader[52] = "\"관리자 이름\"";
			_columnHeader[53] = "\"국가\"";
			_columnHeader[54] = "\"근무처 주소 사서함\"";
			_columnHeader[55] = "\"기타 주소 사서함\"";
			_columnHeader[56] = "\"디렉터리 서버\"";
			_columnHeader[57] = "\"머리글자\"";
			_columnHeader[58] = "\"메모\"";
			_columnHeader[59] = "\"배우자\"";
			_columnHeader[60] = "\"범주 항목\"";
			_columnHeader[61] = "\"비서 이름\"";
			_columnHeader[62] = "\"비용 정보\"";
			_columnHeader[63] = "\"사무실 위치\"";
			_columnHeader[64] = "\"사용자 1\"";
			_columnHeader[65] = "\"사용자 2\"";
			_columnHeader[66] = "\"사용자 3\"";
			_columnHeader[67] = "\"사용자 4\"";
			_columnHeader[68] = "\"생일\"";
			_columnHeader[69] = "\"성별\"";
			_columnHeader[70] = "\"숨김\"";
			_columnHeader[71] = "\"언어\"";
			_columnHeader[72] = "\"우선 순위\"";
			_columnHeader[73] = "\"우편물 종류\"";
			_columnHeader[74] = "\"웹 페이지\"";
			_columnHeader[75] = "\"인터넷 약속 있음/약속 없음\"";
			_columnHeader[76] = "\"자녀\"";
			_columnHeader[77] = "\"전자 메일 주소\"";
			_columnHeader[78] = "\"전자 메일 유형\"";
			_columnHeader[79] = "\"전자 메일 표시 이름\"";
			_columnHeader[80] = "\"전자 메일 2 주소\"";
			_columnHeader[81] = "\"전자 메일 2 유형\"";
			_columnHeader[82] = "\"전자 메일 2 표시 이름\"";
			_columnHeader[83] = "\"전자 메일 3 주소\"";
			_columnHeader[84] = "\"전자 메일 3 유형\"";
			_columnHeader[85] = "\"전자 메일 3 표시 이름\"";
			_columnHeader[86] = "\"주민 등록 번호\"";
			_columnHeader[87] = "\"중심어\"";
			_columnHeader[88] = "\"직업\"";
			_columnHeader[89] = "\"집 주소 사서함\"";
			_columnHeader[90] = "\"추천인\"";
			_columnHeader[91] = "\"취미\"";

			// With "," the header begins "\"호칭(영문)\",\"이름\",...", giving 92 fields and 91
			// separators.
			_headerString = String.Join(separator, _columnHeader);

			// An empty slot becomes an empty field, so with "," the row starts ",,," before the
			// quoted {0} value.
			_arrColumn[0] = "";
			_arrColumn[1] = "";
			_arrColumn[2] = "";
			// The full user name is written into the "성" column and "이름" stays empty; Read
			// rebuilds Name from that column.
			_arrColumn[3] = "\"{0}\"";
			_arrColumn[4] = "";
			_arrColumn[5] = "\"{1}\"";
			_arrColumn[6] = "\"{2}\"";
			_arrColumn[7] = "\"{3}\"";
			_arrColumn[8] = "";
			_arrColumn[9] = "";
			_arrColumn[10] = "";
			_arrColumn[11] = "";
			_arrColumn[12] = "";
			_arrColumn[13] = "";
			_arrColumn[14] = "";
			_arrColumn[15] = "";
			_arrColumn[16] = "";
			_arrColumn[17] = "";
			_arrColumn[18] = "";
			_arrColumn[19] = "";
			_arrColumn[20] = "";
			_arrColumn[21] = "";
			_arrColumn[22] = "";
			_arrColumn[23] = "";
			_arrColumn[24] = "";
			_arrColumn[25] = "";
			_arrColumn[26] = "";
			_arrColumn[27] = "";
			_arrColumn[28] = "";
			_arrColumn[29] = "";
			_arrColumn[30] = "";
			// Slots 31 and 32 are the two work phone columns; Read maps them back to Telephone1
			// and Telephone2.
			_arrColumn[31] = "\"{4}\"";
			_arrColumn[32] = "\"{5}\"";
			_arrColumn[33] = "";
			_arrColumn[34] = "";
			_arrColumn[35] = "";
			_arrColumn[36] = "";
			_arrColumn[37] = "";
			_arrColumn[38] = "";
			_arrColumn[39] = "";
			_arrColumn[40] = "\"{6}\"";
			_arrColumn[41] = "";
			_arrColumn[42] = "";
			_arrColumn[43] = "";
			_arrColumn[44] = "";
			_arrColumn[45] = "";
			_arrColumn[46] = "";
			_arrColumn[47] = "";
			_arrColumn[48] = "";
			_arrColumn[49] = "";
			_arrColumn[50] = "";
			_arrColumn[51] = "";
			_arrColumn[52] = "";
			_arrColumn[53] = "";
			_arrColumn[54] = "";
			_arrColumn[55] = "";
			_arrColumn[56] = "";
			_arrColumn[57] = "";
			_arrColumn[58] = "\"{7}\"";
			_arrColumn[59] = "";
			_arrColumn[60] = "";
			_arrColumn[61] = "";
			_arrColumn[62] = "";
			_arrColumn[63] = "";
			_arrColumn[64] = "";
			_arrColumn[65] = "";
			_arrColumn[66] = "";
			_arrColumn[67] = "";
			_arrColumn[68] = "";
			_arrColumn[69] = "";
			_arrColumn[70] = "";
			_arrColumn[71] = "";
			_arrColumn[72] = "";
			_arrColumn[73] = "";
			_arrColumn[74] = "";
			_arrColumn[75] = "";
			_arrColumn[76] = "";
			// Slots 77 to 82 hold address, type and display name for email 1, then the same three
			// for email 2.
			_arrColumn[77] = "\"{8}\"";
			_arrColumn[78] = "\"{9}\"";
			_arrColumn[79] = "\"{10}\"";
			_arrColumn[80] = "\"{11}\"";
			_arrColumn[81] = "\"{12}\"";
			_arrColumn[82] = "\"{13}\"";
			_arrColumn[83] = "";
			_arrColumn[84] = "";
			_arrColumn[85] = "";
			_arrColumn[86] = "";
			_arrColumn[87] = "";
			_arrColumn[88] = "";
			_arrColumn[89] = "";
			_arrColumn[90] = "";
			_arrColumn[91] = "";

			// Data values are inserted as arguments, so braces inside contact text are not read as
			// placeholders.
			_formatString = String.Join(separator, _arrColumn);
		}

		/// <summary>
		/// Replaces fileName with a header line plus one line per row in the order the view
		/// presents them, creating the parent directory if needed; StreamWriter uses
		/// Encoding.Default, so the bytes depend on the runtime's default encoding.
		/// </summary>
		public void Write(DataView view, string fileName)
		{
			System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
			if (fi.Exists)
			{
				fi.Delete();
			}
			// DirectoryName is the folder part of the full path; fi.Create below fails if that
			// folder does not exist.
			if (!Directory.Exists(fi.DirectoryName))
			{
				Directory.CreateDirectory(fi.DirectoryName);
			}

			FileStream fs = fi.Create();
			StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
			sw.WriteLine(_headerString);

			DataRow row;
			string userInfo;
			foreach(DataRowView rowView in view)
			{
				row = rowView.Row;
				userInfo = ConvertContactDataRowToString(row);
				sw.WriteLine(userInfo);
				// Flushing after every row pushes each finished line into the file before the next
				// row is converted.
				sw.Flush();
			}
			sw.Close();
			sw.Dispose();
		}

		/// <summary>
		/// Builds one CSV line for a contact row by reading short-named columns, normalising the
		/// phone numbers and filling _formatString.
		/// </summary>
		private string ConvertContactDataRowToString(DataRow row)
		{
			// The same phoneType variable is passed by ref to each phone conversion below.
			CoreUtils.PhoneType phoneType = CoreUtils.PhoneType.Etc;
			string userName = DataRowUtils.GetString(row, "uNM");
			string companyName = DataRowUtils.GetString(row, "cNM");
			string department = DataRowUtils.GetString(row, "dept");
			string poz = DataRowUtils.GetString(row, "poz");
			string tel1 = CoreUtils.ConvertPhoneNumber(DataRowUtils.GetString(row, "tel1"), MobileNumDisplayType.HyphenIn, ref phoneType);
			string tel2 = CoreUtils.ConvertPhoneNumber(DataRowUtils.GetString(row, "tel2"), MobileNumDisplayType.HyphenIn, ref phoneType);
			string mobile;
			UserType userType = UserTable.GetOriginUserType(row);
			// Mobile numbers of UcUser contacts use the one-argument ConvertPhoneNumber overload;
			// all other user types use the HyphenIn display type, like the work phones.
			if (userType == UserType.UcUser)
				mobile = CoreUtils.ConvertPhoneNumber(DataRowUtils.GetString(row, "mob1"));
			else
				mobile = CoreUtils.ConvertPhoneNumber(DataRowUtils.GetString(row, "mob1"), MobileNumDisplayType.HyphenIn, ref phoneType);
			string email1 = DataRowUtils.GetString(row, "eml1");
			string email2 = DataRowUtils.GetString(row, "eml2");
			string memo = DataRowUtils.GetString(row, "memo");

			// The type is "SMTP" only when an address exists, so an empty email leaves all three
			// of its columns empty.
			string userType1 = String.IsNullOrEmpty(email1) ? "" : "SMTP";
			string displayName = String.IsNullOrEmpty(email1) ? "" : String.Format("{0}{1} ({2})", userName, (poz.Length == 0) ? "" : " " + poz, email1);
			string userType2 = String.IsNullOrEmpty(email2) ? "" : "SMTP";
			string displayName2 = String.IsNullOrEmpty(email2) ? "" : String.Format("{0}{1} ({2})", userName, (poz.Length == 0) ? "" : " " + poz, email2);

			// Every value goes through Quote because each placeholder is already wrapped in double
			// quotes.
			return String.Format(_formatString, Quote(userName), Quote(companyName), Quote(department), Quote(poz),
				Quote(tel1), Quote(tel2), Quote(mobile), Quote(memo), Quote(email1), Quote(userType1), Quote(displayName), Quote(email2), Quote(userType2), Quote(displayName2));
		}

		/// <summary>
		/// Doubles inner double quotes so the value stays one field inside its surrounding quotes.
		/// </summary>
		private static string Quote(string value)
		{
			// A null value is returned as is, and String.Format writes it as an empty field; for
			// a"b the result is a""b.
			return (value == null) ? value : value.Replace("\"", "\"\"");
		}

		/// <summary>
		/// Returns one UserInfo per CSV row that has at least one mapped value; names are matched
		/// in Korean or English, and the switches compare them without surrounding quotes.
		/// </summary>
		public List<UserInfo> Read(string fileName)
		{
			CsvReader reader = new CsvReader(fileName);
			DataTable table = reader.ReadToEnd();

			List<UserInfo> arrUserInfo = new List<UserInfo>();

			// First pass: keep only recognised columns so that the per-row loop skips the rest of
			// the 92 columns.
			List<DataColumn> arrColumn = new List<DataColumn>();
			foreach (DataColumn column in table.Columns)
			{
				string columnName = column.ColumnName;
				switch (columnName)
				{
					case "이름":
					case "First Name":
					case "성":
					case "Last Name":

					case "회사":
					case "Company Name":
					case "Company":
					case "부서":
					case "Department":
					case "직함":
					case "Title":

					case "근무처 전화":
					case "Work Phone":
					case "Work Phone 1":
					case "근무처 전화 2":
					case "Work Phone2":
					case "Work Phone 2":
					case "휴대폰":
					case "Mobile Phone":

					case "메모":
					case "Notes":
					case "전자 메일 주소":
					case "Email Address 1":
					case "전자 메일 2 주소":
					case "Email Address 2":
						arrColumn.Add(column);
						break;
				}
			}
			foreach (DataRow row in table.Rows)
			{
				UserInfo userInfo = new UserInfo();
				foreach (DataColumn column in arrColumn)
				{
					// DBNull becomes an empty string; any other value is cast to string.
					string columnValue = (row.IsNull(column)) ? string.Empty : (string)row[column];
					string columnName = column.ColumnName;
					switch (columnName)
					{
						case "이름":
						case "First Name":
							userInfo.Name = columnValue;
							break;
						case "성":
						case "Last Name":
							// If a first name was already read, the last name is put in front with
							// no space: "Gildong" then "Hong" gives "HongGildong". Name is only
							// combined when the first-name column comes earlier; otherwise the
							// first name replaces the last name.
							userInfo.Name = string.IsNullOrEmpty(userInfo.Name) ? columnValue : columnValue + userInfo.Name;
							break;
						case "회사":
						case "Company":
						case "Company Name":
							userInfo.CompanyName = columnValue;
							break;
						case "부서":
						case "Department":
							userInfo.Department = columnValue;
							break;
						case "직함":
						case "Title":
							userInfo.Position = columnValue;
							break;
						case "근무처 전화":
						case "Work Phone":
						case "Work Phone 1":
							userInfo.Telephone1 = columnValue;
							break;
						case "근무처 전화 2":
						case "Work Phone2":
						case "Work Phone 2":
							userInfo.Telephone2 = columnValue;
							break;
						case "휴대폰":
						case "Mobile Phone":
							userInfo.MobileNo = columnValue;
							break;
						case "메모":
						case "Memo":
						case "Notes":
							userInfo.Memo = columnValue;
							break;
						case "전자 메일 주소":
						case "Email Address 1":
							string[] email = columnValue.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
							if (email.Length > 1)
								userInfo.Email1 = email[0];
							else
								userInfo.Email1 = columnValue;
							break;
						case "전자 메일 2 주소":
						case "Email Address 2":
							string[] email2 = columnValue.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
							if (email2.Length > 1)
								userInfo.Email2 = email2[0];
							else
								userInfo.Email2 = columnValue;
							break;
					}
				}
				// A row is kept if any one of the ten fields is non-empty, so blank lines in the
				// CSV add no contacts.
				if (!string.IsNullOrEmpty(userInfo.Name) || !string.IsNullOrEmpty(userInfo.CompanyName) || !string.IsNullOrEmpty(userInfo.Department)
					|| !string.IsNullOrEmpty(userInfo.Position) || !string.IsNullOrEmpty(userInfo.Telephone1) || !string.IsNullOrEmpty(userInfo.Telephone2)
					|| !string.IsNullOrEmpty(userInfo.MobileNo) || !string.IsNullOrEmpty(userInfo.Memo) || !string.IsNullOrEmpty(userInfo.Email1) || !string.IsNullOrEmpty(userInfo.Email2))
				{
					arrUserInfo.Add(userInfo);
				}
			}

			// The reader is closed only after every row has been read.
			reader.Close();
			return arrUserInfo;
		}

	}
}
