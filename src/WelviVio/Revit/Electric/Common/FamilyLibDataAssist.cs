using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using WelviVio.LIB;

namespace WelviVio.Revit.Electric.Common
{
    /// <summary>
    /// 族库中的一项:名称、族名、二维预览图片路径
    /// </summary>
    public class DbFamilyObject
    {
        public string Name { get; set; }
        public string Family { get; set; }
        public string Image2D { get; set; }
    }

    /// <summary>
    /// 读取族库(Data/FamilyLib.xml)中一个分类的族
    /// </summary>
    public class FamilyLibDataAssist
    {
        private readonly string _category;

        public FamilyLibDataAssist(Document doc, string category)
        {
            _category = category;
        }

        /// <summary>
        /// 分类中的族(按库中顺序)
        /// </summary>
        public List<DbFamilyObject> LoadFamilyDatas(object filter)
        {
            // The file is read on every call and category names must match exactly. An unknown
            // category gives an empty list, and an Item without Image2D makes Path.Combine throw.
            return XDocument.Load(Path.Combine(Product.DataLocation, "FamilyLib.xml")).Root.Elements("Category")
                .Where(i => (string)i.Attribute("Name") == _category).Elements("Item")
                .Select(i => new DbFamilyObject { Name = (string)i.Attribute("Name"), Family = (string)i.Attribute("Family"), Image2D = Path.Combine(Product.ResLocation, (string)i.Attribute("Image2D")) }).ToList();
        }
    }
}
