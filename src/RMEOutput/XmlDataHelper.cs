/*
 * Reads and writes the program's XML configuration files. LoadXmldoc loads either a given file or
 * the default working copy myXmlFile.xml, restoring that copy from the application's ReferenceFile
 * folder when it is missing or its root Version attribute differs, and keeps the loaded document
 * and path in static fields. The reader methods call it and then walk the root's children by
 * element name to build dictionaries or lists. WriteXml saves breaker match cases either into a
 * fresh document or into the reloaded default one, UpdateUserData edits limit attributes in the
 * working copy, and GetFormSizeSetting reads window sizes from a separate UserDataTable.xml.
 */
using Assist;
using WelviVio.LIB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace RMEOutput
{
    /// <summary>
    /// 对XML的读取、写入、修改等操作
    /// </summary>
    public class XmlDataHelper
    {
        /// <summary>
        /// 存储数据的XmlDocument
        /// </summary>
        static XmlDocument myXmlDocument = null;


        /// <summary>
        /// 最近加载的xml文件路径
        /// </summary>
        static string MyXMLFileLoc = "";


        /// <summary>
        /// 加载xml文件
        /// 请注意，返回的XmlNode需要转换
        /// eg:XmlElement xmlElem = (XmlElement)node;
        /// </summary>
        /// <param name="path">文件路径（xml）</param>
        /// <returns></returns>
        static XmlNode LoadXmldoc(string path = null)
        {
            // A null path selects the default working file and turns on the copy-if-missing and
            // version checks; any other path is loaded as given with neither check.
            string xmlPath = "";
            if (path == null)
            {
                // path为空的时候，启用default
                xmlPath = System.IO.Path.Combine(Product.WorkingLocation , "myXmlFile.xml");
                if (!(File.Exists(xmlPath)))
                {
                    string simpleName = @"myXmlFile.xml";
                    // The reference copy shipped with the application is the source for both the
                    // first-time copy and the version refresh below.
                    string from = AssistFunc.GetAppRootPath() + @"\ReferenceFile\" + simpleName;
                    string to = Product.WorkingLocation + simpleName;
                    File.Copy(from, to);
                }
            }
            else
                xmlPath = path;

            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);
            // 进行文件版本判断：和发布文件不同，是旧版本。只更新默认的工作文件，并重新读取
            if (path == null && (doc.FirstChild.NextSibling as XmlElement).GetAttribute("Version") != "20191010")
            {
                string simpleName = @"myXmlFile.xml";
                string from = AssistFunc.GetAppRootPath() + @"\ReferenceFile\" + simpleName;
                string to = Product.WorkingLocation + simpleName;
                File.Delete(to);
                File.Copy(from, to);
                doc.Load(xmlPath);
            }
            XmlNode node1 = doc.DocumentElement;
            // Both static fields are set only after a successful load, so a failed Load leaves the
            // previous document cached.
            myXmlDocument = doc;
            MyXMLFileLoc = xmlPath;
            return node1;
        }


        #region FormLocation
        /// <summary>
        /// 获得字典 k-v pair，形式：namenode-txt
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetFormSizeSetting(string nodeName)
        {
            // If the user copy of UserDataTable.xml is missing it is first copied from the data
            // location, so later reads and writes have a file to use.
            string path = System.IO.Path.Combine(Product.UserDataLocation,  "UserDataTable.xml");
            if (!(File.Exists(path)))
            {
                File.Copy(System.IO.Path.Combine(Product.DataLocation, "UserDataTable.xml"), path);
            }

            XmlDocument document = WelviVio.LIB.XMLOperating.LoadXml(path);
            // Only the width and Height values under the given node are returned; FormLoaded
            // supplies fallbacks for any that are missing.
            return new Dictionary<string, string>()
            { {"width" , WelviVio.LIB.XMLOperating.GetNodeText(document, nodeName, "width")},
                {"Height", WelviVio.LIB.XMLOperating.GetNodeText(document, nodeName, "Height")}};
        }

        #endregion

        #region TwoCabinetType
        /// <summary>
        /// 两柜set的配置
        /// </summary>
        /// <param name="type">契合运行逻辑的名称character</param>
        /// <returns></returns>
        public static Dictionary<string, List<string>> GetFamilyLstLstSetInfo(string type)
        {
            // Walks Root > TwoCabinetType > the element named by type > each set, mapping the
            // set's NameCN to the Name attributes of its children in document order. For example,
            // a set with NameCN 进线柜 and three children gives one key holding three names.
            Dictionary<string, List<string>> lstLstStrc = new Dictionary<string, List<string>>();

            XmlNode rootNode = LoadXmldoc(null);
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                XmlNode node = rootNode.ChildNodes[i];

                if (node.Name == "TwoCabinetType")
                {
                    for (int j = 0; j < node.ChildNodes.Count; j++)
                    {
                        XmlNode node1 = node.ChildNodes[j];
                        if (node1.Name == type)
                        {
                            for (int m = 0; m < node1.ChildNodes.Count; m++)
                            {
                                //两柜的set名称，比如“进线柜”
                                XmlNode xn = node1.ChildNodes[m];

                                //内部的集合
                                List<string> lstStr = new List<string>(); //每个List都是new，每次都是申请新的内存地址
                                foreach (XmlNode node3 in xn.ChildNodes)
                                {
                                    // A child without a Name attribute makes Value throw
                                    // NullReferenceException.
                                    lstStr.Add(node3.Attributes["Name"].Value);
                                }
                                // Two sets with the same NameCN make Dictionary.Add throw
                                // ArgumentException.
                                lstLstStrc.Add(xn.Attributes["NameCN"].Value, lstStr);
                            }
                        }
                    }
                }
            }
            return lstLstStrc;
        }
        #endregion

        #region NamSet
        /// <summary>
        /// 得到name配置信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetNamSet()
        {
            // Maps each Name under Root > Config > NameSet to its NameCN text.
            Dictionary<string, string> dicRlt = new Dictionary<string, string>();
            XmlNode rootNode = LoadXmldoc(null);
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                XmlNode node = rootNode.ChildNodes[i];

                if (node.Name == "Config")
                {
                    for (int j = 0; j < node.ChildNodes.Count; j++)
                    {
                        XmlNode node1 = node.ChildNodes[j];
                        if (node1.Name == "NameSet")
                        {
                            foreach (XmlNode node3 in node1.ChildNodes)
                            {
                                string nameStr = node3.Attributes["NameCN"].Value;
                                string typeStr = node3.Attributes["Name"].Value;

                                // On duplicate Name values the first entry wins and later ones are
                                // skipped, so no exception is thrown.
                                if (!(dicRlt.Keys.Contains(typeStr)))
                                {
                                    dicRlt.Add(typeStr, nameStr);
                                }
                            }
                        }
                    }
                }
            }
            return dicRlt;
        }
        #endregion

        #region BreakerZip
        /// <summary>
        /// 读取断路器匹配情况（文本表）,获得匹配信息，以便Dict
        /// </summary>
        /// <param name="dir"></param>
        /// <returns>breaker's INFO</returns>
        public static List<List<BreakerTypeSet>> GetBreakerTypeSetInfo(string dir = null)
        {
            // Returns one inner list per case under Root > Config > BreakerZip, in document order;
            // dir loads another file, while null uses the default working copy.
            List<List<BreakerTypeSet>> lstBreakerCases = new List<List<BreakerTypeSet>>();

            XmlNode rootNode = LoadXmldoc(dir);
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                XmlNode node = rootNode.ChildNodes[i];

                if (node.Name == "Config")
                {
                    for (int j = 0; j < node.ChildNodes.Count; j++)
                    {
                        XmlNode node1 = node.ChildNodes[j];
                        if (node1.Name == "BreakerZip")
                        {
                            foreach (XmlNode node2 in node1.ChildNodes)
                            {
                                List<BreakerTypeSet> lstLst = new List<BreakerTypeSet>();
                                // Every row gets its case's Name as CaseStr; files written by
                                // WriteXml name the cases Case1, Case2 and so on.
                                string nameStr = node2.Attributes["Name"].Value;
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    BreakerTypeSet breakerCase = new BreakerTypeSet();
                                    breakerCase.CaseStr = nameStr;
                                    breakerCase.strCurrent = node3.Attributes["Current"].Value;
                                    breakerCase.str1P = node3.Attributes["P1"].Value;
                                    breakerCase.str2PLeak = node3.Attributes["P2Leak"].Value;
                                    breakerCase.str2P = node3.Attributes["P2"].Value;
                                    breakerCase.str4P = node3.Attributes["P4"].Value;
                                    breakerCase.strTutamen = node3.Attributes["Tutamen"].Value;
                                    lstLst.Add(breakerCase);
                                }
                                // Cases with no rows are left out, so the outer list's indexes can
                                // differ from the case numbers in the file.
                                if (lstLst.Count > 0)
                                {
                                    lstBreakerCases.Add(lstLst);
                                }
                            }
                        }
                    }
                }
            }
            return lstBreakerCases;
        }


        /// <summary>
        /// 刷新断路器匹配信息（单项新增）
        /// </summary>
        /// <param name="dir"></param>
        public static void WriteXml(string dir, List<List<BreakerTypeSet>> lstBreakerCases, bool bl = false)
        {
            // With bl false a new document is built with a declaration, Root and Config; with bl
            // true the default working file is reloaded through LoadXmldoc and its Config element
            // is reused, so the rest of that file is kept when saving.
            XmlDocument doc = new XmlDocument();
            XmlElement root1 = null;
            if (bl == false)
            {
                XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(xmldecl);

                XmlElement root = doc.CreateElement("Root");
                doc.AppendChild(root);
                root1 = doc.CreateElement("Config");
                root.AppendChild(root1);
            }
            if (bl == true)
            {
                LoadXmldoc(null);
                doc = myXmlDocument;
                string xpath = "/Root/Config";
                root1 = (XmlElement)doc.SelectSingleNode(xpath);
            }
            int caseNumber = 1;
            // An empty list adds no BreakerZip: with bl false only the empty skeleton is saved,
            // and with bl true the loaded document is saved to dir unchanged.
            if (lstBreakerCases.Count > 0)
            {
                XmlElement root2 = doc.CreateElement("BreakerZip");
                root2.SetAttribute("Name", "BreakerMatch");
                if (bl == true)
                {
                    string xpath = "/Root/Config/BreakerZip";
                    XmlNode xmNd = doc.SelectSingleNode(xpath);
                    // With bl true an existing BreakerZip under Config is expected; it is removed
                    // before the new one is added so only one remains.
                    root1.RemoveChild(xmNd);
                }
                root1.AppendChild(root2);
                foreach (var caseList in lstBreakerCases)
                {
                    XmlElement element = doc.CreateElement("Item");
                    // Case numbers and names start at 1 and count every case written, including
                    // empty ones, which add an Item with no rows.
                    element.SetAttribute("Index", caseNumber.ToString());
                    element.SetAttribute("Name", "Case" + caseNumber.ToString());
                    root2.AppendChild(element);
                    for (int i = 0; i < caseList.Count; i++)
                    {
                        XmlElement elementChild = doc.CreateElement("Item");
                        // Row numbers restart at 1 in each case; two cases of three and two rows
                        // give Case1 with No 1 to 3 and Case2 with No 1 and 2.
                        elementChild.SetAttribute("No", (i + 1).ToString());
                        elementChild.SetAttribute("Current", caseList[i].strCurrent);
                        elementChild.SetAttribute("P1", caseList[i].str1P);
                        elementChild.SetAttribute("P2Leak", caseList[i].str2PLeak);
                        elementChild.SetAttribute("P2", caseList[i].str2P);
                        elementChild.SetAttribute("P4", caseList[i].str4P);
                        elementChild.SetAttribute("Tutamen", caseList[i].strTutamen);
                        element.AppendChild(elementChild);
                    }
                    caseNumber++;
                }
            }
            // dir can differ from the file that was loaded, so with bl true the default file
            // itself changes only when dir is that file.
            doc.Save(dir);
        }


        /// <summary>
        /// 用户与断路器匹配情况(单项更改)
        /// </summary>
        /// <param name="inValue">进线柜小值</param>
        /// <param name="outValue">出线柜小值</param>
        /// <param name="bl">
        /// true:进线柜
        /// false:出线柜
        /// </param>
        /// <param name="type">契合运行逻辑的名称</param>
        public static void UpdateUserData(int inValue, int outValue, bool bl, string type)
        {
            // Loads the working file directly, skipping LoadXmldoc's copy and version checks and
            // leaving the cached document untouched.
            XmlDocument doc = new XmlDocument();
            string xmlPath = System.IO.Path.Combine(Product.WorkingLocation, "myXmlFile.xml");
            doc.Load(xmlPath);

            // All four elements must exist under TwoCabinetType, or the SetAttribute calls below
            // throw NullReferenceException.
            XmlElement Inlimit = (XmlElement)doc.SelectSingleNode("/Root/TwoCabinetType/InLimit");
            XmlElement OutLimit = (XmlElement)doc.SelectSingleNode("/Root/TwoCabinetType/OutLimit");
            XmlElement broker = (XmlElement)doc.SelectSingleNode("/Root/TwoCabinetType/Breaker");
            XmlElement broker2 = (XmlElement)doc.SelectSingleNode("/Root/TwoCabinetType/Breaker2");
            // bl true writes only InValue and bl false only OutValue, on all four elements; the
            // other value argument is ignored.
            if (bl == true)
            {
                Inlimit.SetAttribute("InValue", inValue.ToString());
                OutLimit.SetAttribute("InValue", inValue.ToString());
                broker.SetAttribute("InValue", inValue.ToString());
                broker2.SetAttribute("InValue", inValue.ToString());
            }
            else
            {
                Inlimit.SetAttribute("OutValue", outValue.ToString());
                OutLimit.SetAttribute("OutValue", outValue.ToString());
                broker.SetAttribute("OutValue", outValue.ToString());
                broker2.SetAttribute("OutValue", outValue.ToString());
            }
            doc.Save(xmlPath);
        }
        #endregion
    }
}
