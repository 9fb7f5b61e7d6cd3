/*
 * Answers wire-sizing questions from one XML table that is loaded once. It gives the option lists
 * for a wire type, the smallest cross-section whose current capacity covers a setting current, and
 * the conduit diameter for a wire, section and conduit type. Each Wire element holds
 * comma-separated lists in attributes that are matched by position. Its Conduit children hold
 * diameter lists that run parallel to its Section list. The diameter lookup goes through a flat
 * table built once from those pairs, while the other lookups read the XML directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WelviVio.LIB;

namespace HYElectricCalculation.SectionalAreaCalculation
{
    /// <summary>
    /// 线缆配管记录
    /// </summary>
    public class WireConduitData
    {
        public string WireType { get; set; }
        public string CrossSection { get; set; }
        public string ConduitType { get; set; }
        public string ConduitDiameter { get; set; }
    }

    /// <summary>
    /// 导线截面积与配管管径选择，数据来自插件数据目录的 CrossSectionData.xml
    /// </summary>
    public static class CrossSectionServices
    {
        /// <summary>
        /// Loaded by the static initializer, so a missing or malformed file makes the first use of
        /// any member of this class fail with a type-initialization error.
        /// </summary>
        private static readonly XElement m_data = XElement.Load(Path.Combine(Product.DataLocation, "CrossSectionData.xml"));

        /// <summary>
        /// 所有线缆的配管管径表
        /// </summary>
        public static List<WireConduitData> wireConduitDataList = (from wire in m_data.Elements("Wire")
                                                                   let sections = Split(wire, "Section")
                                                                   from conduit in wire.Elements("Conduit")
                                                                   from i in Enumerable.Range(0, sections.Count)
                                                                   select new WireConduitData
                                                                   {
                                                                       // Builds one row per wire, conduit and section
                                                                       // index, and must come after m_data because static
                                                                       // fields initialize in textual order. Diameters are
                                                                       // taken at the same index as sections: Section
                                                                       // "1.5,2.5" with Diameter "15,20" gives the rows
                                                                       // 1.5→15 and 2.5→20. A Diameter list shorter than
                                                                       // its Section list throws while this table is built.
                                                                       WireType = (string)wire.Attribute("Type"),
                                                                       CrossSection = sections[i],
                                                                       ConduitType = (string)conduit.Attribute("Type"),
                                                                       ConduitDiameter = Split(conduit, "Diameter")[i]
                                                                   }).ToList();

        public static List<string> GetDistinctWireTypeLst()
        {
            return m_data.Elements("Wire").Select(w => (string)w.Attribute("Type")).Distinct().ToList();
        }

        /// <summary>
        /// 取线缆的可选值：根数、截面积或配管类型
        /// </summary>
        public static List<string> GetTargetLst(string target, string wireType, string condition)
        {
            var wire = GetWire(wireType);
            // An unknown wire type gives an empty list rather than an error.
            if (wire == null)
            {
                return new List<string>();
            }
            switch (target)
            {
                case "根数":
                    return Split(wire, "Num");
                case "截面积":
                    return Split(wire, "Section");
                case "配管类型":
                    return wire.Elements("Conduit").Select(c => (string)c.Attribute("Type")).ToList();
            }
            // Any target other than the three listed also gives an empty list.
            return new List<string>();
        }

        /// <summary>
        /// 按整定电流选最小截面积：载流量不小于整定电流；桥架(CT)敷设用桥架载流量，其余按穿管；
        /// 表中载流量为3根导体，根数不大于2时载流量乘1.15。找不到时返回空串
        /// </summary>
        public static string GetCrossSectionValue(double settingCurrent, string wireType, string layMode, string wireNum)
        {
            var wire = GetWire(wireType);
            if (wire == null)
            {
                return string.Empty;
            }
            var sections = Split(wire, "Section");
            // Sections and currents are paired by index. "CT" selects the CurrentCT list. The loop
            // returns the first section that fits, so it is the smallest only when the XML lists
            // sections in ascending order.
            var currents = Split(wire, layMode == "CT" ? "CurrentCT" : "Current");
            // A wire count that is not a number parses as 0, and like any count above 2 it leaves
            // the factor at 1.0.
            double.TryParse(wireNum, out double count);
            double factor = count > 0 && count <= 2 ? 1.15 : 1.0;
            for (int i = 0; i < sections.Count; i++)
            {
                // Example: currents 18,24,32 with two conductors become 20.7, 27.6 and 36.8. A
                // setting current of 25 A skips the first and returns the second section. A
                // current entry that is not a number throws here.
                if (double.Parse(currents[i]) * factor >= settingCurrent)
                {
                    return sections[i];
                }
            }
            // Also reached when the wire has no sections.
            return string.Empty;
        }

        /// <summary>
        /// 按线缆、截面积和配管类型取管径，找不到时返回空串
        /// </summary>
        public static string GetDiameterValue(string wireType, string crossSection, string conduitType)
        {
            // Matching is exact string equality, so "2.5" does not match "2.50". The first
            // matching row wins.
            return wireConduitDataList.FirstOrDefault(d => d.WireType == wireType && d.CrossSection == crossSection && d.ConduitType == conduitType)?.ConduitDiameter ?? string.Empty;
        }

        private static XElement GetWire(string wireType)
        {
            return m_data.Elements("Wire").FirstOrDefault(w => (string)w.Attribute("Type") == wireType);
        }

        private static List<string> Split(XElement element, string name)
        {
            // A missing attribute gives an empty list. Entries are trimmed and blanks dropped, so
            // "1.5, 2.5,," becomes 1.5 and 2.5. A blank in the middle shifts every later position,
            // and that matters because the lists are paired by index.
            return ((string)element.Attribute(name) ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
        }
    }
}
