using HYElectricCalculation.SectionalAreaCalculation;

using System;
using System.Collections.Generic;
using System.Linq;

namespace RMEOutput.ElectricAutoSystemDiagram
{
    /// <summary>
    /// Every list is captured once, when this type is first used. Edits made later through
    /// Using.List, Polar.List or InstallationType.List do not reach these
    /// fields. If the wire type lookup throws, the whole type fails with
    /// TypeInitializationException. The fields are readonly but the arrays are not, so any caller
    /// can overwrite an entry for everyone.
    /// </summary>
    public class AutoSystemComboxDataSource
    {
        /// <summary>
        /// 专业图类型
        /// </summary>
        public static readonly string[] DiagramStyleList = XmlDataHelper.GetFamilyLstLstSetInfo("SysDiagramSwitchBoxConfig").Keys.ToArray();

        /// <summary>
        /// 相数(单相、三相)
        /// </summary>
        public static readonly string[] PolarList = Polar.Array;

        /// <summary>
        /// 整定电流
        /// </summary>
        public static readonly string[] SettingCurrentList = new string[]
        {
            "6",
            "10",
            "16",
            "20",
            "25",
            "32",
            "40",
            "50",
            "63",
            "80",
            "100",
            "125",
            "160",
            "200",
            "250"
        };

        /// <summary>
        /// 导线类型
        /// </summary>
        public static readonly string[] WireTypeList = CrossSectionServices.GetDistinctWireTypeLst().ToArray();

        /// <summary>
        /// 导线根数
        /// </summary>
        public static readonly string[] WireNumList = new string[]
        {
            "1",
            "2",
            "3",
            "4",
            "5",
        };

        /// <summary>
        /// 截面积
        /// </summary>
        public static readonly string[] CrossSectionList = new string[]
        {
            "1", 
            "1.5", 
            "2.5", 
            "4", 
            "6", 
            "10",
            "16", 
            "25", 
            "35", 
            "50", 
            "70", 
            "95", 
            "120", 
            "150", 
            "185", 
            "240",
        };

        /// <summary>
        /// 穿管类型
        /// </summary>
        public static readonly string[] ConduitTypeList = new string[]
        {
            "SC", 
            "G", 
            "RC", 
            "K", 
            "P", 
            "FPC"
        };

        /// <summary>
        /// 管径
        /// </summary>
        public static readonly string[] DiameterList = new string[]
        {
            "15", 
            "20", 
            "25", 
            "32", 
            "40", 
            "50", 
            "65", 
            "80", 
            "100"
        };

        /// <summary>
        /// 敷设方式
        /// </summary>
        public static readonly string[] LayModeList = new string[]
        {
            "CC",
            "CT",
            "JDG",
            "KBG",
            "PC",
            "None"
        };

        /// <summary>
        /// 安装类型
        /// </summary>
        public static readonly string[] InstallType = InstallationType.Array;

        /// <summary>
        /// 安装高度
        /// </summary>
        public static readonly string[] InstallHeight = new string[]
        {
            "0.3m",
            "2.1m",
            "2.3m"
        };

        /// <summary>
        /// 三相相序
        /// </summary>
        public static readonly string[] PhaseSequence1 = new string[]
        {
             "L1",
             "L2",
             "L3"
        };

        /// <summary>
        /// 单相相序
        /// </summary>
        public static readonly string[] PhaseSequence3 = new string[]
        {
             "L"
        };

        /// <summary>
        /// 开关类型1
        /// </summary>
        public static readonly string[] BreakerType1 = new string[]
        {
            "None",
            "MCB",
            "MCCB",
            "ELCB",
        };

        /// <summary>
        /// 开关类型2
        /// </summary>
        public static readonly string[] BreakerType2 = new string[]
        {
            "None",
            "RCD",
            "RCBO",
            "ELB",
            "RCBO Switch",
            "Switch",
            "Switch Disconnector"
        };

        /// <summary>
        /// 用途
        /// </summary>
        public static readonly string[] Usings = Using.Array;

        /// <summary>
        /// 导线类型
        /// </summary>
        public static readonly string[] WireTypes = new string[]
        {
          "WDZ-BYJ"
        };

        /// <summary>
        /// 保护器
        /// </summary>
        public static readonly string[] Protectors = new string[]
        {
            "MCB",
            "MCCB-230",
            "MCCB-400"
        };

        /// <summary>
        /// Protected rather than private, so the class cannot be created from outside yet can still
        /// be derived from.
        /// </summary>
        protected AutoSystemComboxDataSource()
        {
        }
    }

    /// <summary>
    /// 用途
    /// </summary>
    public static class Using
    {
        /// <summary>
        /// The order here is the display order of the usage choices. Each entry must match one of
        /// the constants below character for character, so that comparing a selected item against a
        /// constant works.
        /// </summary>
        private static List<string> m_UsingsList = new List<string>
        {
            "照明",
            "插座",
            "配电箱",
            "备用"
        };
        /// <summary>
        /// Hands out the shared list itself, not a copy. Adding or removing items changes what
        /// later Array calls return, for every caller.
        /// </summary>
        public static List<string> List => m_UsingsList;
        /// <summary>
        /// Builds a new array on each call, so changing the result never affects the list. Callers
        /// that read it often pay for a fresh copy each time.
        /// </summary>
        public static string[] Array => m_UsingsList.ToArray();
        /// <summary>
        /// A const is copied into the code that uses it when that code is compiled. Changing the
        /// list text without this constant, or the other way round, leaves selections unmatched.
        /// </summary>
        public const string Lighting = "照明";
        public const string Socket = "插座";
        public const string SwitchBox = "配电箱";
        public const string Backup = "备用";
    }

    /// <summary>
    /// 相数
    /// </summary>
    public static class Polar
    {
        /// <summary>
        /// Single phase comes first and three phase second, and the constants below must keep these
        /// exact strings.
        /// </summary>
        private static List<string> m_PolarList = new List<string>
        {
            "1P",
            "3P"
        };

        /// <summary>
        /// Shared and mutable, like Using.List.
        /// </summary>
        public static List<string> List => m_PolarList;
        /// <summary>
        /// Returns a new copy on each call. AutoSystemComboxDataSource.PolarList holds the copy
        /// taken when that type was initialized.
        /// </summary>
        public static string[] Array => m_PolarList.ToArray();
        public const string Single = "1P";
        public const string Three = "3P";
    }

    /// <summary>
    /// 专业图类型
    /// </summary>
    public static class DiagramStyle
    {
        /// <summary>
        /// 专业图类型列表
        /// </summary>
        private static List<string> m_DiagramStyleList = new List<string>
        {
            "照明配电系统图",
            "住宅配电系统图",
            "电表箱",
            "二级配电箱系统图",
            "应急照明配电箱系统图",
        };
        /// <summary>
        /// Shared and mutable. The diagram kind list and the constants below must stay identical in
        /// spelling.
        /// </summary>
        public static List<string> List => m_DiagramStyleList;
        /// <summary>
        /// Returns a new copy on each call.
        /// </summary>
        public static string[] Array => m_DiagramStyleList.ToArray();

        /// <summary>
        /// 照明配电
        /// </summary>
        public const string Lighting = "照明配电系统图";

        /// <summary>
        /// 住宅配电
        /// </summary>
        public const string House = "住宅配电系统图";

        /// <summary>
        /// 电表箱
        /// </summary>
        public const string MeterBox = "电表箱";

        /// <summary>
        /// 二级配电箱系统图
        /// </summary>
        public const string SecondarySwitchBox = "二级配电箱系统图";

        /// <summary>
        /// 应急照明配电箱系统图
        /// </summary>
        public const string EmergencyLighting = "应急照明配电箱系统图";
    }

    /// <summary>
    /// 安装类型
    /// </summary>
    public static class InstallationType
    {
        /// <summary>
        /// The order here is the display order of the installation choices. Each entry must equal
        /// the matching Wall, Concealed or Floor constant.
        /// </summary>
        private static List<string> m_InstallationTypeList = new List<string>
        {
            "壁装",
            "暗装",
            "落地安装",
        };
        /// <summary>
        /// Shared and mutable. Changes made through it are not seen by
        /// AutoSystemComboxDataSource.InstallType once that field is initialized.
        /// </summary>
        public static List<string> List => m_InstallationTypeList;
        /// <summary>
        /// Returns a new copy on each call.
        /// </summary>
        public static string[] Array => m_InstallationTypeList.ToArray();
        /// <summary>
        /// 壁装
        /// </summary>
        public const string Wall = "壁装";

        /// <summary>
        /// 暗装
        /// </summary>
        public const string Concealed = "暗装";

        /// <summary>
        /// 落地安装
        /// </summary>
        public const string Floor = "落地安装";
    }
}
