#pragma warning disable 1591
using System;
using System.Runtime.InteropServices;

namespace Ixmebex.UIControls
{
    public partial class Graph
    {
        /// <summary>
        /// Win32 declarations for two jobs: sending a synthetic Alt+Print Screen with SendInput,
        /// and joining the clipboard viewer chain so the control is told when the clipboard
        /// changes.
        /// </summary>
        public class NativePrintSupport
        {
            [DllImport("user32.dll")]
            public static extern uint SendInput(uint nInputs, ref INPUT pInputs, int cbSize);
            public const ushort KEYEVENTF_KEYUP = 0x0002;

            public enum VK : ushort
            {
                MENU = 0x12,
                SNAPSHOT = 0x2C,
            }

            /// <summary>
            /// Marshal.SizeOf of this struct is what CaptureAndSave passes to SendInput as cbSize.
            /// Windows aligns the input union after type to a pointer and sizes it by its largest
            /// member, MOUSEINPUT, which is 8 bytes longer than KEYBDINPUT: the two padding fields
            /// make that 28 bytes in a 32-bit process and 40 in a 64-bit one.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct INPUT
            {
                public uint type;
                public KEYBDINPUT ki;
                private uint padding1;
                private uint padding2;
            }

            public struct KEYBDINPUT
            {
                public ushort wVk;
                public ushort wScan;
                public uint dwFlags;
                public uint time;
                public IntPtr dwExtraInfo;
            }

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern int SendMessage([In] IntPtr hwnd, [In] int wMsg, [In] IntPtr wParam, [In] IntPtr lParam);

            /// <summary>
            /// The returned handle is the next viewer in the chain. It must receive forwarded
            /// clipboard messages and be handed back to ChangeClipboardChain on dispose.
            /// </summary>
            [DllImport("User32.dll")]
            public static extern int SetClipboardViewer(int hWndNewViewer);

            [DllImport("User32.dll", CharSet = CharSet.Auto)]
            public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);
        }
    }
}
#pragma warning restore 1591
