using System;

namespace WelviVio.LIB
{
    /// <summary>
    /// 调试信息输出(标准错误流)
    /// </summary>
    public static class HYDebugView
    {
        public static void WriteDebugInfo(string msg, string tag)
        {
            Console.Error.WriteLine("[" + tag + "] " + msg);
        }
    }
}
