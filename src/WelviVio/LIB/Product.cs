using System;
using System.IO;

namespace WelviVio.LIB
{
    /// <summary>
    /// 插件的数据目录：安装目录下的族库、数据、资源，和当前用户的工作目录。
    /// </summary>
    public static class Product
    {
        /// <summary>族库目录</summary>
        public static string FamilyLocation => Path.Combine(Assist.AssistFunc.GetAppRootPath(), "Family");

        /// <summary>随插件发布的数据文件目录</summary>
        public static string DataLocation => Path.Combine(Assist.AssistFunc.GetAppRootPath(), "Data");

        /// <summary>资源（图片）目录</summary>
        public static string ResLocation => Path.Combine(Assist.AssistFunc.GetAppRootPath(), "Res");

        /// <summary>当前用户的设置目录</summary>
        public static string UserDataLocation => UserFolder("UserData");

        /// <summary>当前用户的工作目录，末尾带分隔符</summary>
        public static string WorkingLocation => UserFolder("Working") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Runs on every property access, and CreateDirectory does nothing when the folder already
        /// exists. All paths are recomputed each time.
        /// </summary>
        static string UserFolder(string name)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RMEOutput", name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
