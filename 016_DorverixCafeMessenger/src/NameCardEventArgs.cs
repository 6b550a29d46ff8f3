/*
 * Carries a finished name card from the form to its listeners and converts it into a short-message
 * payload. The send mode and message body are fixed at construction, while sender and recipient
 * details are set afterwards through properties.
 */
using System;
using JsonData = Dorverix.CafeMessenger.JsonSerializableData;
using MessengerData = Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger
{
    public class NameCardEventArgs : EventArgs
    {
        public string FromName
        {
            get;
            set;
        }

        public string FromNumber
        {
            get;
            set;
        }

        public string ToName
        {
            get;
            set;
        }

        public string ToNumber
        {
            get;
            set;
        }

        readonly bool _isSMS;
        public bool IsSMS
        {
            get { return _isSMS; }
        }

        readonly string _message;
        public string Message
        {
            get { return _message; }
        }

        public NameCardEventArgs(bool isSMS, string message)
        {
            this._isSMS = isSMS;
            this._message = message;
        }

        /// <summary>
        /// Builds a payload with one receiver taken from ToName and ToNumber. SMS sends the text
        /// unchanged. MMS wraps the message, which the form fills with the Base64 card image, in a
        /// literal CDATA marker string.
        /// </summary>
        public JsonData.ShortMessageData ToShortMessageData()
        {
            var data = new JsonData.ShortMessageData();
            data.fromNM = this.FromName;
            data.fromNo = this.FromNumber;

            if (this.IsSMS)
            {
                data.type = MessengerData.SmsSendType.SMS;
                data.msg = this.Message;
            }
            else
            {
                data.type = MessengerData.SmsSendType.MMS;
                data.msg = String.Format("<![CDATA[{0}]]>", this.Message);
            }

            data.to.Add(new JsonData.ShortMessageData.ReceiverData
            {
                nm = this.ToName,
                no = this.ToNumber
            });

            return data;
        }
    }    
}
