/*
 * Routes developer log-viewer calls to one shared frmLogViewer and does nothing while
 * Program.USE_DEVTOOL is off. LogConsoleInit must run before Show or the client handler methods,
 * because those call straight into the viewer it creates.
 */
using Dorverix.CafeMessenger.Core.Net;

namespace Dorverix.CafeMessenger
{
    internal class CommandLogUtil6
    {
        /// <summary>
        /// Created only by LogConsoleInit, so it stays null while the dev tool flag is off.
        /// </summary>
        private static frmLogViewer LogViewer;

        public static void LogConsoleInit()
        {
            if (!Program.USE_DEVTOOL)
            {
                return;
            }
            LogViewer = new frmLogViewer();
        }

        public static void Show()
        {
            if (!Program.USE_DEVTOOL)
            {
                return;
            }
            LogViewer.Show();
        }


        public static void NetworkClientEventHandlerAdd(ICommandClient client)
        {
            if (!Program.USE_DEVTOOL)
            {
                return;
            }
            LogViewer.NetworkClientEventHandlerAdd(client);
        }

        public static void NetworkClientEventHandlerRemove(ICommandClient client)
        {
            if (!Program.USE_DEVTOOL)
            {
                return;
            }
            LogViewer.NetworkClientEventHandlerRemove(client);
        }

    }
}
