/*
 * Turns a keyboard control packet into a control action, a Windows Forms key event and a sequence
 * number, read from the JSON fields act, key and seq.
 */
using CafeRemote.Core;
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Net.Protocols;
using System.Windows.Forms;
using Dorverix.Net.Json;

namespace CafeRemote.Client.Commanders.Events
{
    internal class KeyboardControlEventArgs : DeviceControlEventArgs
    {
        public ControlActions ControlAction { get; private set; }
        public KeyEventArgs KeyEvent { get; private set; }

        public KeyboardControlEventArgs(Header header) : base(header)
        {
            // Success is not checked here, so any header with data is parsed. Without data, or on
            // a null parse result, ControlAction is 0, KeyEvent is null and ControlSequence is 0.
            if (header.HasData)
            {
                JsonObjectCollection jsonObjs = DataUtils.JsonParser(header.DataToString(), "KeyboardControlEventArgs");
                if (jsonObjs != null)
                {
                    ControlAction = (ControlActions)(jsonObjs["act"].GetInt16Value());
                    // The integer is cast straight to Keys, so modifier flags travel in the same
                    // value. For example, Keys.A combined with Keys.Control yields a KeyEventArgs
                    // whose Control property is true.
                    KeyEvent = new KeyEventArgs((Keys)(jsonObjs["key"].GetInt32Value()));
                    ControlSequence = jsonObjs["seq"].GetInt64Value();
                }
            }
        }
    }
}
