/*
 * Describes where a transferred file belongs, and the endpoint a transfer is announced on.
 * FileDestInfo keeps a destination type fixed at construction, which only subclasses can change,
 * plus a message id, user id and group fields. It emits only the fields that type needs, either as
 * a named JSON collection or as an anonymous object. FileNotifyInfo pairs an IP endpoint with a
 * unique id and a notify code; SetIPEndPoint must be called before IPAddress, Port or ToJson,
 * because those read the endpoint directly.
 */
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;

using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Data.FileInfo
{
    public class FileDestInfo
    {
        FileDestType _destType;

        long _msgId;
        
        string _userId;
        
        SharedGroupType _groupType;
        string _groupId;

        public FileDestType DestType
        {
            get { return this._destType; }
            protected set { this._destType = value; }
        }

        public long MessageID
        {
            get { return this._msgId; }
            set { this._msgId = value; }
        }

        public string UserId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }

        public SharedGroupType GroupType
        {
            get { return this._groupType; }
            set { this._groupType = value; }
        }

        public string GroupID
        {
            get { return this._groupId; }
            set { this._groupId = value; }
        }

        public FileDestInfo(FileDestType destType)
        {
            this._destType = destType;
        }

        /// <summary>
        /// Each type gets only its own keys. MessageFile gets msgID; ChatFile, Meeting_Record and
        /// MeetingAppendix get uID; Document gets gTY as an int plus gID. Any other type, Message
        /// included, yields a collection that is named but empty. The method is virtual so
        /// subclasses can add fields.
        /// </summary>
        public virtual JsonObjectCollection ToJson(string jsonName)
        {
            JsonObjectCollection collection = new JsonObjectCollection();
            
            collection.Name = jsonName;
            
            if (this.DestType == FileDestType.MessageFile)
                collection.Add(new JsonNumericValue("msgID", this.MessageID));
            if (this.DestType == FileDestType.ChatFile ||
                this.DestType == FileDestType.Meeting_Record ||
                this.DestType == FileDestType.MeetingAppendix)
                collection.Add(new JsonStringValue("uID", this.UserId));
            if (this.DestType == FileDestType.Document)
            {
                collection.Add(new JsonNumericValue("gTY", (int) this._groupType));
                collection.Add(new JsonStringValue("gID", this.GroupID));
            }

            return collection;
        }

        /// <summary>
        /// Mirrors ToJson with two differences: Message also carries msgID here, and gTY is cast to
        /// byte rather than int. Unlisted types give an empty anonymous object.
        /// </summary>
        public object ToSerializalbeObject()
        {
            switch (this.DestType)
            {
                case FileDestType.Message:
                case FileDestType.MessageFile:
                    return new { msgID = this.MessageID };
                case FileDestType.ChatFile:
                case FileDestType.Meeting_Record:
                case FileDestType.MeetingAppendix:
                    return new { uID = this.UserId };
                case FileDestType.Document:
                    return new { gTY = (byte)this._groupType, gID = this.GroupID };
                default:
                    return new { };
            }
        }
    }

    public class FileNotifyInfo
    {
        System.Net.IPEndPoint m_ipEndPoint;

        public string IPAddress
        {
            get { return m_ipEndPoint.Address.ToString(); }
        }

        public int Port
        {
            get { return m_ipEndPoint.Port; }
        }

        long m_uniqueId;

        public long UniqueID
        {
            get { return m_uniqueId; }
            set { m_uniqueId = value; }
        }

        FileNotifyCode m_code;

        public FileNotifyCode Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public void SetIPEndPoint(System.Net.IPEndPoint endPoint)
        {
            m_ipEndPoint = endPoint;
        }

        public FileNotifyInfo()
        {
        }
        /// <summary>
        /// Writes the endpoint address as text under ip, and port, id and code as numbers, all
        /// under the given name; the code is written as its int value.
        /// </summary>
        public JsonObjectCollection ToJson(string jsonName)
        {
            JsonObjectCollection jsonObjColl = new JsonObjectCollection();

            jsonObjColl.Name = jsonName;
            jsonObjColl.Add(new JsonStringValue("ip", this.IPAddress));
            jsonObjColl.Add(new JsonNumericValue("port", this.Port));
            jsonObjColl.Add(new JsonNumericValue("id", this.UniqueID));
            jsonObjColl.Add(new JsonNumericValue("code", (int)this.Code));

            return jsonObjColl;
        }
    }
}
