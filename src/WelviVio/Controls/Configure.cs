namespace WelviVio.Controls
{
    /// <summary>
    /// 用户设置文件的约定
    /// </summary>
    public static class Configure
    {
        /// <summary>
        /// 设置文件扩展名
        /// </summary>
        public static string TempFileExtension = ".xml";
    }
}
