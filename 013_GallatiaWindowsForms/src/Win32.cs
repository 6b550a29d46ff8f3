/*
 * Holds Windows message codes for key-down, key-up, left-button-down and set-focus, and
 * virtual-key codes for the paging, home, end and arrow keys. It also imports HideCaret from
 * user32, which hides the caret of a given window handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// Some necessary native APIs definition.
    /// </summary>
    class Win32
    {
        public const int WM_KEYDOWN = 0x100;
        public const int WM_KEYUP = 0x101;
        public const int WM_LBUTTONDOWN = 0x201;
        public const int WM_SETFOCUS = 0x7;


        public const int VK_PRIOR = 0x21;
        public const int VK_NEXT = 0x22;
        public const int VK_END = 0x23;
        public const int VK_HOME = 0x24;
        public const int VK_LEFT = 0x25;
        public const int VK_UP = 0x26;
        public const int VK_RIGHT = 0x27;
        public const int VK_DOWN = 0x28;


        [DllImport("user32.dll")]
        public static extern bool HideCaret(IntPtr hWnd);
    }
}
