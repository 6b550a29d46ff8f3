/*
 * Customer data in two levels. McidTinyCustomerInfo holds the id, name, gender and
 * PersonalSocialNo. McidCustomerInfo adds grade, company, business number, office, charge and
 * picture. The derived SetData fills the base part through the base four-argument SetData, which
 * it calls with an empty id.
 */
using System;
using Dorverix.CafeMessenger.Data.DataTables;

namespace Dorverix.CafeMessenger.Data.Info
{
    public class McidTinyCustomerInfo
    {///< 고객 기본 정보를 담습니다.
        #region Property
        public String ID
        {
            get;
            internal set;
        }
        public String Name
        {
            get;
            internal set;
        }
        public Gender Gender
        {
            get;
            internal set;
        }
        public String PersonalSocialNo
        {
            get;
            internal set;
        }
        #endregion

        /// <summary>
        /// protected internal lets both derived classes and this assembly call it.
        /// </summary>
        protected internal void SetData(String id, String name, Gender gender, String psn)
        {
            this.ID = id;
            this.Name = name;
            this.Gender = gender;
            this.PersonalSocialNo = psn;
        }
    }

    public class McidCustomerInfo : McidTinyCustomerInfo
    {
        #region Property
        public String Grade
        {
            get;
            internal set;
        }
        public String CorpName
        {
            get;
            internal set;
        }
        public String BusinessNo
        {
            get;
            internal set;
        }
        public String Office
        {
            get;
            internal set;
        }
        public String Charge
        {
            get;
            internal set;
        }
        public String Picture
        {
            get;
            internal set;
        }
        #endregion

        internal void SetData(String name, String grade, Gender gender, String psn, String corpName, String bizNo,
            String office, String charge, String picture)
        {
            // With four arguments this resolves to the base SetData, so ID is always overwritten
            // with an empty string, even if it was set before.
            this.SetData(string.Empty, name, gender, psn);
            this.Grade = grade;
            this.CorpName = corpName;
            this.BusinessNo = bizNo;
            this.Office = office;
            this.Charge = charge;
            this.Picture = picture;
        }
    }
}
