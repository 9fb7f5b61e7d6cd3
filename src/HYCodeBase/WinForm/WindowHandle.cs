/*
 * Passes a native window handle unchanged to the base class constructor.
 */
using System;

namespace HYCodeBase.WinForm
{
    /// <summary>
    /// 用句柄包装的父窗口
    /// </summary>
    public class WindowHandle : WelviVio.LIB.HYWindowHandle
    {
        public WindowHandle(IntPtr handle) : base(handle)
        {
        }
    }
}
