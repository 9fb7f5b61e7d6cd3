/*
 * Finds the folder that holds the assembly containing this class by taking the directory part of
 * that assembly's file location.
 */
using System.IO;

namespace Assist
{
    public static class AssistFunc
    {
        /// <summary>
        /// 插件安装目录（RMEOutput.dll 所在目录，末尾不带分隔符）
        /// </summary>
        public static string GetAppRootPath()
        {
            return Path.GetDirectoryName(typeof(AssistFunc).Assembly.Location);
        }
    }
}
