/*
 * Turns a mouse control packet into a control action, a sequence number and a Windows Forms mouse
 * event. The event's button, position and wheel delta come from the JSON fields btn, x, y and
 * delta.
 */
using CafeRemote.Core;
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Net.Protocols;
using System.Windows.Forms;
using Dorverix.Net.Json;

namespace CafeRemote.Client.Commanders.Events
{
    internal class MouseControlEventArgs : DeviceControlEventArgs
    {
        public ControlActions ControlAction { get; private set; }
        public MouseEventArgs MouseEvent { get; private set; }

        public MouseControlEventArgs(Header header)
            : base(header)
        {
            // Success is not checked. Without data, or on a null parse result, ControlAction and
            // ControlSequence are 0 and MouseEvent is null.
            if (header.HasData)
            {
                JsonObjectCollection jsonObjs = DataUtils.JsonParser(header.DataToString(), "MouseControlEventArgs");
                if (jsonObjs != null)
                {
                    ControlAction = (ControlActions)(jsonObjs["act"].GetInt16Value());
                    ControlSequence = jsonObjs["seq"].GetInt64Value();

                    // The click count is fixed at 1. The button value is cast straight to
                    // MouseButtons, so the sender must send the enum's own flag value, such as
                    // 1048576 for Left.
                    MouseEvent = new MouseEventArgs((MouseButtons)(jsonObjs["btn"].GetInt32Value()),
                                    1,
                                    jsonObjs["x"].GetInt32Value(),
                                    jsonObjs["y"].GetInt32Value(),
                                    jsonObjs["delta"].GetInt32Value());
                }
            }
        }
    }
}
