using System;
using System.Text;
using System.IO;
using Dorverix.Net.Json;
using CafeRemote.Core.Commands;


namespace CafeRemote.Core.Net.Protocols
{
    /// <summary>
    /// Communication message Insert Classes Need to Derived.
    /// </summary>
    public abstract class Header
    {
        /// <summary>
        /// Byte widths of the header fields, summing to 26 bytes: 8+1+1+1+4+2+1+8.
        /// </summary>
        public const int WIDTH_DATA_LENGTH = 8;
        public const int WIDTH_HEADER_LENGTH = 1;
        public const int WIDTH_PROTOCOL_VERSION = 1;
        public const int WIDTH_TELEGRAM_TYPE = 1;
        public const int WIDTH_COMMAND_CODE = 4;
        public const int WIDTH_RESPONSE_CODE = 2;
        public const int WIDTH_DATA_TYPE = 1;
        public const int WIDTH_TRANS_TIME = 8;

        /// <summary>
        /// Read nececessary Data
        /// </summary>
        /// <param name="reader"></param>
        public abstract void ReadData(System.IO.BinaryReader reader, int databufferSize);
        
        /// <summary>
        /// this object convert to Bytes[]
        /// </summary>
        /// <returns></returns>
        public abstract byte[] ToBytes();
        
        public ProtocolVersions ProtocolVersion { get; set; }

        public TelegramTypes TelegrameType { get; set; }

        /// <summary>
        /// The high nibble of the telegram type, e.g. 0x21 gives 0x20.
        /// </summary>
        public TelegramTypes TransSystem { get { return (TelegramTypes)((byte)TelegrameType & 0xf0); } }

        /// <summary>
        /// The low nibble of the telegram type, e.g. 0x21 gives 0x01.
        /// </summary>
        public TelegramTypes TelegMode { get { return (TelegramTypes)((byte)TelegrameType & 0x0f); } }

        public CommandCodes CommandCode { get; set; }

        public short ResponseCode { get; set; }

        public DataTypes DataType { get; set; }

        /// <summary>
        /// Unique Code
        /// </summary>
        public ulong UniqueCode { get; set; }


        /// <summary>
        /// Communication Data
        /// </summary>
        public byte[] Data { get; set; }
        
        public object Owner { get; set; }
        
        /// <summary>
        /// This message has Data
        /// </summary>
        public bool HasData { get { return (this.Data != null && this.Data.Length > 0); } }

        /// <summary>
        /// Default Data's Text encoding
        /// </summary>
        protected Encoding DefaultDataEncoding = Encoding.UTF8;
        
        /// <summary>
        /// Additional Tag
        /// </summary>
        public object Tag { get; set; }

        
        /// <summary>
        /// Set Data
        /// </summary>
        /// <param name="strData"></param>
        /// <param name="dataType"></param>
        public virtual void SetData(string strData, Encoding enc, DataTypes dataType)
        {
            // Null or empty text clears the data and sets DataType to None, ignoring the type
            // passed in, so HasData is false afterwards.
            if (string.IsNullOrEmpty(strData))
            {
                this.DataType = DataTypes.None;
                this.Data = null;
                return;
            }
            // Throws NullReferenceException when enc is null and the text is not empty.
            this.SetData(enc.GetBytes(strData), dataType);
        }
        
        /// <summary>
        /// Set Data
        /// </summary>
        /// <param name="strData"></param>
        /// <param name="dataType"></param>
        public virtual void SetData(string strData, DataTypes dataType)
        {
            this.SetData(strData, DefaultDataEncoding, dataType);
        }


        public virtual void SetData(JsonObjectCollection obj, DataTypes dataType)
        {
            // Throws on a null obj; an empty JSON text still clears the data as above.
            this.SetData(obj.ToString(), DefaultDataEncoding, dataType);
        }


        /// <summary>
        /// Set Data
        /// </summary>
        /// <param name="binaryData"></param>
        /// <param name="dataType"></param>
        public virtual void SetData(byte[] binaryData, DataTypes dataType)
        {
            // No check is made here: a null or empty array is stored with the given type, yet
            // HasData reports false.
            this.DataType = dataType;
            this.Data = binaryData;
        }


        /// <summary>
        /// Convert Bytes Data to String
        /// </summary>
        /// <param name="enc"></param>
        /// <returns></returns>
        public virtual string DataToString(Encoding enc)
        {
            if (!HasData)
            {
                return string.Empty;
            }

            // Decoding with a different encoding from the one used in SetData yields altered text.
            return enc.GetString(this.Data);
        }

        /// <summary>
        /// Convert Bytes Data to String
        /// </summary>
        /// <returns></returns>
        public virtual string DataToString()
        {
            return this.DataToString(this.DefaultDataEncoding);
        }
        
        /// <summary>
        /// Convert to int type number
        /// </summary>
        /// <returns></returns>
        public virtual int DataToInt32()
        {
            // Missing data and unparsable text throw different exception types, so callers can
            // tell them apart.
            if (!this.HasData)
            {
                throw new Exception("[Header.DatToInt32] Data is Empty!");
            }
            int result = 0;
            // Parses the data as decimal text in the default encoding, e.g. bytes of "42" give 42;
            // a raw 4-byte binary integer is not read.
            if (int.TryParse(this.DataToString(), out result))
            {
                return result;
            }
            else
            {
                throw new System.InvalidCastException();
            }
        }

    }//class
}
