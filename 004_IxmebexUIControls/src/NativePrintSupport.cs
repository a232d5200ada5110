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
            /// Marshal.SizeOf of this struct is what CaptureAndSave passes to SendInput as cbSize,
            /// so the fixed Size of 28 is the size Windows sees.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 28)]
            public struct INPUT
            {
                [FieldOffset(0)]
                public uint type;
                [FieldOffset(4)]
                public KEYBDINPUT ki;
            }

            public struct KEYBDINPUT
            {
                public ushort wVk;
                public ushort wScan;
                public uint dwFlags;
                public long time;
                public uint dwExtraInfo;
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
