namespace WelviVio.LIB
{
    /// <summary>
    /// 命令使用统计（替身）：不发送任何数据。
    /// </summary>
    public static class BuryingPointOperator
    {
        /// <summary>
        /// The body is empty, so calling it has no effect and never throws.
        /// </summary>
        public static void RecordCommandBuryingPoint()
        {
        }
    }
}
