/*
 * Reads and writes simple key/value settings, stored as child elements under a root, in XML files
 * in the product's user-data folder. Each write loads the whole file or starts a new document,
 * sets or adds nodes, then saves it all back, so keys it does not touch are kept.
 * WriteFormLocationSetting uses one fixed file with a child node for each form.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace WelviVio.Controls
{
    /// <summary>
    /// 当前用户的设置，保存在用户设置目录的 XML 文件中：
    /// 每个设置文件一个根节点，每项设置一个子节点；窗体大小保存在 UserDataTable.xml 中以窗体命名的节点下。
    /// </summary>
    public class XMLUserSetting
    {
        static string FilePath(string fileName)
        {
            // A name without an extension gets ".xml": "Table" becomes "Table.xml", while
            // "Form.xml" is kept as it is.
            return Path.Combine(WelviVio.LIB.Product.UserDataLocation, Path.HasExtension(fileName) ? fileName : fileName + ".xml");
        }

        static XmlDocument Load(string path, string rootName)
        {
            var document = new XmlDocument();
            if (File.Exists(path))
            {
                document.Load(path);
            }
            else
            {
                // The root name given here is used only when the file does not exist yet.
                document.AppendChild(document.CreateElement(rootName));
            }
            return document;
        }

        static void SetChild(XmlDocument document, XmlNode parent, string name, string value)
        {
            // The name is used as an XPath query, so a key must be a valid element name. An
            // existing node is reused, so repeated writes overwrite it instead of adding
            // duplicates.
            XmlNode node = parent.SelectSingleNode(name) ?? parent.AppendChild(document.CreateElement(name));
            // Null is stored as empty text, which ReadValue cannot tell apart from a missing key.
            node.InnerText = value ?? "";
        }

        public string ReadValue(string fileName, string key)
        {
            string path = FilePath(fileName);
            if (!File.Exists(path))
            {
                // A missing file, a missing node and a stored empty value all return "".
                return "";
            }
            XmlNode node = Load(path, "Setting").DocumentElement.SelectSingleNode(key);
            return node == null ? "" : node.InnerText;
        }

        public void WriteValue(string fileName, string key, string value)
        {
            WriteUserData(new Dictionary<string, string> { { key, value } }, fileName);
        }

        public void WriteUserData(Dictionary<string, string> values, string fileName)
        {
            string path = FilePath(fileName);
            XmlDocument document = Load(path, "Setting");
            foreach (var pair in values)
            {
                SetChild(document, document.DocumentElement, pair.Key, pair.Value);
            }
            document.Save(path);
        }

        /// <summary>
        /// 取字典中的值，没有或为空时返回默认值
        /// </summary>
        public string GetValueFromDic(string key, string defaultValue, Dictionary<string, string> values)
        {
            // Empty counts as absent: {"W": ""} with the default "300" returns "300", and a null
            // dictionary also returns the default.
            return values != null && values.TryGetValue(key, out string value) && !string.IsNullOrEmpty(value) ? value : defaultValue;
        }

        public void WriteFormLocationSetting(string nodeName, Dictionary<string, string> values)
        {
            string path = Path.Combine(WelviVio.LIB.Product.UserDataLocation, "UserDataTable.xml");
            XmlDocument document = Load(path, "UserDataTable");
            // Each form has one node under the root; an existing node is reused and only the given
            // entries change.
            XmlNode node = document.DocumentElement.SelectSingleNode(nodeName) ?? document.DocumentElement.AppendChild(document.CreateElement(nodeName));
            foreach (var pair in values)
            {
                SetChild(document, node, pair.Key, pair.Value);
            }
            document.Save(path);
        }
    }
}
