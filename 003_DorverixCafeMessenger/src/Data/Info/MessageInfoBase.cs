/*
 * Abstract base for a messenger message: id, HTML body, class, receipt flag, date, name, and the
 * file and receiver collections. Data comes in through the constructors, through SetMessageInfo
 * from a MessageListData, or through the two DataRow helpers that derived classes call. It goes
 * out through ConvertDataRow. Reply and forward visibility come from static helpers, which can
 * also be used without an instance.
 */
using System;
using System.Data;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.Windows.Forms;
namespace Dorverix.CafeMessenger.Data.Info
{
    //온라인메신저 메시지
    public abstract class MessageInfoBase
    {
        #region Property

        private MessageType _msgType;
        private Int64 _msgId;
        private String _msg;
        private MessageClass _msgCls;
        private Boolean _receipt;
        private TinyFileInfoCollection _files;
        private TinyReceiverInfoCollection _receivers;
        private String _date;
        private String _name;
        private Boolean _replyAll;
        private Int32 _isFileExpired;

        public MessageType MessageType
        {
            get { return _msgType; }
            internal set { _msgType = value; }
        }
        public Int64 MessageID
        {
            get { return _msgId; }
            internal set { _msgId = value; }
        }
        public String Message
        {
            get { return _msg; }
            internal set { _msg = value; }
        }
        public String Subject
        {
            get
            {
                // Converts the HTML body to plain text on every read. Nothing is cached.
                String subject = EmoticonRichTextBox.ConvertHtmlToText(this.Message, true);
                return subject;
            }
        }
        public MessageClass MessageClass
        {
            get { return _msgCls; }
            internal set { _msgCls = value; }
        }
        public Boolean Receipt
        {
            get { return _receipt; }
            internal set { _receipt = value; }
        }

        /// <summary>
        /// 모든 파일
        /// </summary>
        public TinyFileInfoCollection Files
        {
            get { return _files; }
            protected set { _files = value; }
        }

        public TinyReceiverInfoCollection Receivers
        {
            get { return _receivers; }
            protected set { _receivers = value; }
        }

        public String Date
        {
            get { return _date; }
            internal set { _date = value; }
        }
        public String Name
        {
            get { return _name; }
            internal set { _name = value; }
        }

        public Int32 FileCount
        {
            get { return _files.Count; }
        }
        public Boolean ReplyVisible
        {
            // Visible only when the type is not Send and the class is Message.
            get { return GetReplayVisible(this); }
        }
        public Boolean ForwordVisible
        {
            get { return GetForwordVisible(_msgCls); }
        }

        public Object Tag { get; set; }

        public Boolean ReplyAll
        {
            get { return _replyAll; }
            set { _replyAll = value; }
        }

        public Int32 IsFileExpired
        {
            get { return _isFileExpired; }
            set { _isFileExpired = value; }
        }
        #endregion

        /// <summary>
        /// Gives id -1, class Message, no receipt and empty date and name. MessageType keeps its
        /// enum default.
        /// </summary>
        public MessageInfoBase() : this(-1, string.Empty, MessageClass.Message, false, string.Empty, string.Empty) { }

        public MessageInfoBase(Int64 msgId, String message, MessageClass msgCls, Boolean receipt, String date, String name)
        {
            this._msgId = msgId;
            this._msg = message;
            this._msgCls = msgCls;
            this._receipt = receipt;
            this._date = date;
            this._name = name;

            // The collections are created here, so the DataRow helpers and SetMessageInfo can add
            // to them.
            this._files = new TinyFileInfoCollection();
            this._receivers = new TinyReceiverInfoCollection();
        }

        public MessageInfoBase(DataRow row)
        {
        }

        public static Boolean GetReplayVisible(MessageInfoBase value)
        {
            // For example, a Send message gives false whatever its class.
            return GetReplayVisible(value.MessageType, value.MessageClass);
        }

        public static Boolean GetReplayVisible(MessageType msgType, MessageClass msgCls)
        {
            return (msgType != MessageType.Send) && (msgCls == MessageClass.Message);
        }

        public static Boolean GetForwordVisible(MessageClass msgCls)
        {
            // Every class except Receipt can be forwarded.
            return msgCls != MessageClass.Receipt;
        }

        /// <summary>
        /// Replaces Files with a fresh collection taken from the list data, and adds the receivers of
        /// its detail data (a detail reply's). Name is not touched.
        /// </summary>
        protected virtual void SetMessageInfo(MessageListData _msgData)
        {
            // MessageType and Name are not set from the list data.
            this.MessageID = _msgData.messageId;
            this.Message = _msgData.title;
            this.MessageClass = _msgData.messageClass;
            // Any nonzero value counts as a receipt; for example, 2 gives true.
            this.Receipt = (_msgData.isReceipt == 0 ? false : true);
            this.Date = _msgData.date;

            TinyFileInfoCollection files = new TinyFileInfoCollection();
            // _msgData.files must not be null, because it is enumerated without a check.
            foreach (MessageFile file in _msgData.files)
            {
                TinyFileInfo info = new TinyFileInfo();
                info.Name = file.name;
                info.Length = file.size;
                info.Status = file.sta;

                files.Add(info);
            }
            this.Files = files;
            // Receivers are appended to the existing collection rather than replacing it, so a
            // second call lists them twice.
            if (_msgData.detailData != null)
                foreach (ReceiverData receiver in _msgData.detailData.receivers)
                    this._receivers.Add(new TinyReceiverInfo(receiver.rcvID, receiver.rcvNM, receiver.rcvPoz, receiver.rcvGrp, receiver.isread, receiver.readTime));
        }

        public virtual void ConvertDataRow(DataRow row)
        {
            // Every named column must exist in the row's table. Files and Receivers are stored as
            // objects, together with two text columns built from the file collection. MessageType
            // and Name are not written.
            row["msgID"] = this.MessageID;
            row["msg"] = this.Message;
            row["msgCls"] = (Int32)this.MessageClass;
            row["receipt"] = this.Receipt;
            row["date"] = this.Date;
            row["files"] = this.Files;
            row["fileNM"] = this.Files.GetFileName();
            row["fileFNM"] = this.Files.GetAllFileName();
            row["receivers"] = this.Receivers;
        }

        protected void SetFilesFromDataRow(DataRow row, String column)
        {
            // A null cell leaves the files as they are. Otherwise the cell must hold a
            // TinyFileInfoCollection, whose items are appended to the current ones.
            if (row.IsNull(column)) return;

            TinyFileInfoCollection fileList = (TinyFileInfoCollection)row[column];
            foreach (TinyFileInfo info in fileList)
                this._files.Add(info);
        }

        protected void SetReceiversFromDataRow(DataRow row, String column)
        {
            // Same rules as for files: a null cell is skipped, and otherwise the
            // TinyReceiverInfoCollection items are appended.
            if (row.IsNull(column)) return;

            TinyReceiverInfoCollection receiverList = (TinyReceiverInfoCollection)row[column];
            foreach (TinyReceiverInfo info in receiverList)
                this._receivers.Add(info);
        }
    }
}
