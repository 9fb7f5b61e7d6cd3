using System.Drawing;
using System.IO;
using WelviVio.LIB;

namespace WelviVio.Electric
{
    /// <summary>
    /// 按文件名读取资源目录中的图片
    /// </summary>
    public static class Resources
    {
        public static Image GetImage(string name)
        {
            // Throws if the file is missing, and the file stays locked until the image is
            // disposed.
            return Image.FromFile(Path.Combine(Product.ResLocation, name));
        }
    }
}
