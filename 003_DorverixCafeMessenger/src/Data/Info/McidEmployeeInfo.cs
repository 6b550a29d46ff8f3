/*
 * Details of an employee, mostly set inside this assembly. SetData fills the seven text fields
 * together. Tel2, PhoneStatus and Status have public setters, and SetData leaves them alone, so
 * they must be assigned separately.
 */
using System;

namespace Dorverix.CafeMessenger.Data.Info
{
    public class McidEmployeeInfo
    {
        private String _name;
        private String _position;
        private String _department;
        private String _no;
        private String _extension;
        private String _tel2;
        private String _mobile;
        private String _picture;
        private Byte _phoneStatus = 0;
        private Byte _status = 0;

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
        public String No
        {
            get { return _no; }
            internal set { _no = value; }
        }
        public String Extension
        {
            get { return _extension; }
            internal set { _extension = value; }
        }

        /// <summary>
        /// This setter is public, unlike most of the others.
        /// </summary>
        public String Tel2
        {
            get { return _tel2; }
            set { _tel2 = value; }
        }
        public String Mobile
        {
            get { return _mobile; }
            internal set { _mobile = value; }
        }

        public String Picture
        {
            get { return _picture; }
            internal set { _picture = value; }
        }

        public Byte PhoneStatus { get; set; }

        public Int16 Status { get; set; }

        /// <summary>
        /// Leaves Tel2, PhoneStatus and Status untouched. Calling it again keeps their earlier
        /// values.
        /// </summary>
        internal void SetData(String name, String position, String department, String no, String extension,
            String mobile, String picture)
        {
            _name = name;
            _position = position;
            _department = department;
            _no = no;
            _extension = extension;
            _mobile = mobile;
            _picture = picture;
        }
    }
}
