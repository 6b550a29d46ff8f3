/*
 * Holds two small data carriers whose properties are set only in their constructors: event
 * arguments that pair a group kind with its id, and a phone status record. Built from a
 * PhoneStatusType value, the record keeps the value together with its enum member name and its
 * localized display text.
 */
using System;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// TalkView（TalkListに表示される物）でやり取りされるイベントに渡される情報
    /// </summary>
    internal class OrganizationEventArgs : EventArgs
    {
        /// <summary>
        /// 引数で渡されるグループ情報の種類
        /// </summary>
        public GroupType GroupType { get; private set; }
        /// <summary>
        /// 引数で渡されるグループ情報に紐づくID
        /// </summary>
        public Int32 GroupId { get; private set; }

        public OrganizationEventArgs(GroupType groupType, Int32 groupId)
        {
            this.GroupType = groupType;
            this.GroupId = groupId;
        }
    }

    #region ---- phone status ----

    sealed class PhoneStatusInfo
    {
        /// <summary>列挙子名</summary>
        public String CodeName { get; private set; }
        /// <summary>Dorverix.CafeMessenger.Data.PhoneStatusType</summary>
        public PhoneStatusType Code { get; private set; }
        /// <summary>
        /// PhoneStatusType列挙子の文字列表現
        /// </summary>
        public String Text { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PhoneStatusInfo(PhoneStatusType phoneType)
        {
            this.Code = phoneType;
            // Enum.GetName returns null for a value that matches no named member, so CodeName can
            // be null while Code still holds the raw value.
            this.CodeName = Enum.GetName(typeof(PhoneStatusType), phoneType);
            this.Text = Dorverix.CafeMessenger.Localizer.GetPhoneStatusTypeText(phoneType);
        }
    }
    #endregion ---- ----
}
