using System.Linq;
using System.Xml;

namespace WelviVio.LIB
{
    /// <summary>
    /// XML读取工具
    /// </summary>
    public static class XMLOperating
    {
        public static XmlDocument LoadXml(string path)
        {
            var document = new XmlDocument();
            // Throws when the file is missing or the XML is not well formed.
            document.Load(path);
            return document;
        }

        /// <summary>
        /// 取第一个名为 node 的节点下子节点 child 的文本，没有时返回空串
        /// </summary>
        public static string GetNodeText(XmlDocument document, string node, string child)
        {
            // Takes the first element with that tag anywhere in the document, and searches only
            // its direct child elements.
            var parent = document.GetElementsByTagName(node).OfType<XmlElement>().FirstOrDefault();
            return parent?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == child)?.InnerText ?? string.Empty;
        }
    }
}
