/*
 * Details of the user a call is forwarded to. The text fields are set inside this assembly, either
 * one by one or all at once through SetData. Tel2 is public to set and is not part of SetData.
 */
using System;

namespace Dorverix.CafeMessenger.Data.Info
{
    public class McidForwardingUser
    {
        private String _name;
        private String _position;
        private String _department;
        private String _extension;
        private String _tel2;
        private String _picture;
        private String _memo;

        public String Name
        {
            get { return _name; }
            internal set { _name = value; }
        }
        public String Position
        {
            get { return _position; }
            internal set { _position = value; }
        }
        public String Department
        {
            get { return _department; }
            internal set { _department = value; }
        }
        public String Extension
        {
            get { return _extension; }
            internal set { _extension = value; }
        }

        public String Tel2
        {
            get { return _tel2; }
            set { _tel2 = value; }
        }

        public String Picture
        {
            get { return _picture; }
            internal set { _picture = value; }
        }

        public String Memo
        {
            get { return _memo; }
            internal set { _memo = value; }
        }

        /// <summary>
        /// Overwrites six fields at once. Tel2 keeps whatever was assigned before.
        /// </summary>
        internal void SetData(String name, String position, String department, String extension,
            String picture, String memo)
        {
            _name = name;
            _position = position;
            _department = department;
            _extension = extension;
            _picture = picture;
            _memo = memo;
        }
    }
}
