namespace v7yKV2PUL4eNll4Pv5g
{
    /// <summary>
    /// 混淆器的启动调用（替身）：什么也不做。
    /// </summary>
    public static class FM8O6pPngsegG0eSkvQ
    {
        /// <summary>
        /// The body is empty, so calling this changes nothing.
        /// </summary>
        public static void wPr0OXyzkRDsR()
        {
        }
    }
}
