using System.Drawing;

namespace WelviVio.LIB
{
    /// <summary>
    /// 资源：图标（占位）
    /// </summary>
    public static class Resource
    {
        public static Icon WelviVioIcon
        {
            // Returns the system default application icon, not a file from ResLocation.
            get { return SystemIcons.Application; }
        }
    }
}
