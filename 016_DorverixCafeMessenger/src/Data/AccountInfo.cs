/*
 * Keeps a saved login ID and password in one encrypted JSON file under a chosen folder. Read loads
 * only the ID into LoginId. The Password property has no field of its own: each get decrypts the
 * file and each set rewrites it. Both write paths store the pair as loginID and loginPWD,
 * encrypted with a key from Localizer, and they log failures instead of throwing. LoginId must be
 * set before Password is assigned, because the setter saves whatever LoginId holds at that moment.
 */
using System;
using System.IO;

using static Dorverix.CafeMessenger.LogUtil;

using Dorverix.Net.Json;

using Dorverix.CafeMessenger.Security;


namespace Dorverix.CafeMessenger.Data
{
    class AccountInfo
    {

        internal string LoginId { get; set; }
        /// <summary>
        /// Not cached: every get decrypts and parses the file, and returns an empty string when the
        /// file is missing or cannot be parsed.
        /// </summary>
        internal string Password
        {
            get
            {
                return GetPassowrdFromFile();
            }
            set
            {
                SetPassowrdToFile(value);
            }
        }

        internal string Path { get; set; }
        /// <summary>
        /// Joins the folder and the localized file name with a backslash, so Path should not end
        /// with one.
        /// </summary>
        private string FullPath { get { return string.Format("{0}\\{1}", Path, _fileName);  } }

    
        private readonly string _fileName = string.Empty;

        public AccountInfo(string path)
        {
            Path = path;

            _fileName = Localizer.GetString(StringID.Fname_Account);
        }

        

        /// <summary>
        /// 지정한 경로에서 로그인 계정정보 읽어오기
        /// </summary>
        internal void Read()
        {
            // Cleared first, so a missing or unreadable file leaves LoginId empty rather than
            // holding an earlier value.
            LoginId = string.Empty;

            System.IO.FileInfo fi = new System.IO.FileInfo(FullPath);
			if (!fi.Exists)
            {
                return;
            }

            string json = FileCryptography.Decrypt(FullPath, Localizer.GetString(StringID.Key_Account));


            try
            {
					JsonTextParser parser = new JsonTextParser();
					JsonObject obj = parser.Parse(json);

					JsonObjectCollection col = (JsonObjectCollection)obj;
					// Only the ID is loaded here; loginPWD stays in the file for the Password
					// getter.
					LoginId = JsonUtil.GetStringValue(col["loginID"]);
            }

            catch (Exception ex)
            {

                 DLog.ERROR(string.Format("AccountInfo.Read Exception {0}", ex));
            }
        }
        /// <summary>
        /// 지정한 경로에 로그인 정보 전체 쓰기 (Json형식)
        /// </summary>
        internal void Write()
        {
					JsonObjectCollection col = new JsonObjectCollection();
					col.Add(new JsonStringValue("loginID", LoginId));
					// This goes through the getter and reads the password back from the file, so
					// Write stores the password already saved, not one held in memory.
					col.Add(new JsonStringValue("loginPWD", Password));

					string json = col.ToString();

					try
					{
              FileCryptography.Encrypt(FullPath, json, Localizer.GetString(StringID.Key_Account));
					}

					catch (Exception ex)
					{
						DLog.ERROR(string.Format("AccountInfo.Write Exception {0}", ex));
					}
        }
        internal void Write(string id, string password)
        {
            // LoginId is set first because the Password setter writes the file with the current
            // LoginId. Write then reads that pair back and saves it again.
            LoginId = id;
            Password = password;
            Write();
        }
        private string GetPassowrdFromFile()
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(FullPath);
            
            if (!fi.Exists)
            {
                return string.Empty;
            }

            string json = FileCryptography.Decrypt(FullPath, Localizer.GetString(StringID.Key_Account));
            
            string passwrod = string.Empty;

            try
            {
               
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse(json);

                JsonObjectCollection col = (JsonObjectCollection)obj;
                 passwrod = JsonUtil.GetStringValue(col["loginPWD"]);
            }

            catch (Exception ex)
            {

                 DLog.ERROR(string.Format("AccountInfo.ReadPassowrd Exception {0}", ex));
            }

            return passwrod;
        }
        private void SetPassowrdToFile(string value)
        {
            JsonObjectCollection col = new JsonObjectCollection();
            col.Add(new JsonStringValue("loginID", LoginId));
            col.Add(new JsonStringValue("loginPWD", value));
            // Saves the whole record, not just the password, so the file always holds both keys.
            string json = col.ToString();

            try
            {
                FileCryptography.Encrypt(FullPath, json, Localizer.GetString(StringID.Key_Account));
            }

            catch (Exception ex)
            {
                DLog.ERROR(string.Format("AccountInfo.Write Exception {0}", ex));
            }
        }
    }
}
