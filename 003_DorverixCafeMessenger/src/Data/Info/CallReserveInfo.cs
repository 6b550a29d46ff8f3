/*
 * A call reservation record, built empty or from a DataRow, with an optional linked user whose
 * fields are filled only when the row has a uId.
 */
using System;
using System.Data;

namespace Dorverix.CafeMessenger.Data.Info
{
    public class CallReserveInfo
    {
        /// <summary>
        /// ReserveTime is kept as text, and this class never parses it.
        /// </summary>
        public const String ReserveTimeFormat = "yyyy-MM-dd HH:mm";

        #region Property
        public Int64 SNO { get; set; }
        public String ReserveTime { get; set; }
        public String TelNumber { get; set; }
        public String UserDispInfo
        {
            get
            {
                String rt = String.Empty;
                // For UserName "A", UserPosition "B" and UserId "c", this gives "A B[c]". Without
                // a UserId it gives an empty string.
                if (IsUser)
                    rt = String.Format("{0} {1}[{2}]", UserName, UserPosition, UserId);

                return rt;
            }
        }
        public String UserId { get; set; }
        public String UserName { get; set; }
        public String UserPosition { get; set; }
        public UserType UserType { get; set; }
        public String UserGroup { get; set; }
        public String Memo { get; set; }
        public DateTime InsertTime { get; set; }

        public Boolean IsUser
        {
            get { return !String.IsNullOrEmpty(UserId); }
        }
        #endregion

        #region Method
        public CallReserveInfo() { }

        public CallReserveInfo(DataRow row)
        {
            // These direct casts need sno as Int64, time and tel as String, and insDT as DateTime.
            // A DBNull in any of them fails the cast.
            this.SNO = (Int64)row["sno"];
            this.ReserveTime = (String)row["time"];
            this.TelNumber = (String)row["tel"];
            this.Memo = row["memo"] == DBNull.Value || row["memo"] == null ? string.Empty : (String)row["memo"];
            this.InsertTime = (DateTime)row["insDT"];
            // Without a uId, UserId stays null, so IsUser is false. UserType is never read from
            // the row.
            if (row["uId"] != DBNull.Value)
            {
                this.UserId = (String)row["uId"];
                this.UserName = row["uNm"] == DBNull.Value ? string.Empty : (String)row["uNm"];
                this.UserPosition = row["uPos"] == DBNull.Value ? string.Empty : (String)row["uPos"];
                this.UserGroup = row["uGrp"] == DBNull.Value ? string.Empty : (String)row["uGrp"];
            }
        }
        #endregion
    }
}
