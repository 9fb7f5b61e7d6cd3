using System;

namespace WelviVio.LIB
{
    /// <summary>
    /// 调试信息输出
    /// </summary>
    public static class HYDebugView
    {
        public static void WriteDebugInfo(string message, string source)
        {
            // Goes to standard error, e.g. "[Init] done" for message "done" and source "Init".
            Console.Error.WriteLine("[" + source + "] " + message);
        }
    }
}
