/*
 * Turns a header payload into a list of DisplayInfo records by cutting the byte array into
 * consecutive entries, after the base class has read the response fields.
 */
using CafeRemote.Core.Data;
using CafeRemote.Core.Net.Protocols;
using System.Collections.Generic;

namespace CafeRemote.Core.Commanders.Events
{
    public class DisplayDataEventArgs : CommandEventArgs
    {

        public List<DisplayInfo> DisplayInfoList { get; private set; }

        public DisplayDataEventArgs(Header header)            
            : base(header)
        {
            DisplayInfoList = new List<DisplayInfo>();

            if (header.HasData)
            {
                int p = 0;
                DisplayInfo disp = null;
                // The loop treats each SetData return value as the number of bytes consumed; if
                // every call consumes 20 bytes, a 60-byte payload yields three entries.
                while (header.Data.Length > p)
                {
                    disp = new DisplayInfo();
                    p += disp.SetData(header.Data, p);

                    DisplayInfoList.Add(disp);
                }                
            }            
        }
    }
}
