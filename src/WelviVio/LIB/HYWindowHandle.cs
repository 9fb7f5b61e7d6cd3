using System;
using System.Windows.Forms;

namespace WelviVio.LIB
{
    /// <summary>
    /// 用句柄包装的父窗口
    /// </summary>
    public class HYWindowHandle : IWin32Window
    {
        /// <summary>
        /// Lets a native window handle own WinForms dialogs, and the handle is not validated.
        /// </summary>
        public HYWindowHandle(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
