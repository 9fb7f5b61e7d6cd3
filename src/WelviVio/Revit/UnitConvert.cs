using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 长度单位
    /// </summary>
    public static class LengthUnit
    {
        public static class ForgeUnit
        {
            public const string MM = "mm";
        }
    }

    /// <summary>
    /// 单位换算:按单位名把长度换成宿主内部单位(英尺);不认识的单位按内部单位处理
    /// </summary>
    public static class UnitConvert
    {
        /// <summary>
        /// Maps a unit name to its factor into feet. One foot is 304.8 mm, so "mm" maps to 1/304.8.
        /// </summary>
        private static readonly Dictionary<string, double> Feet = new Dictionary<string, double>
        {
            { LengthUnit.ForgeUnit.MM, 1 / 304.8 }
        };

        public static double CovertToAPI(double value, string unit)
        {
            // A null or unlisted unit name returns the value unchanged; 3048 with "mm" gives 10.
            return Feet.TryGetValue(unit ?? "", out double factor) ? value * factor : value;
        }

        public static double MmToFeet(double mm)
        {
            return mm / 304.8;
        }

        /// <summary>
        /// 参数的显示单位
        /// </summary>
        public static DisplayUnitType GetHYDisplayUnit(Parameter parameter)
        {
            return parameter.DisplayUnitType;
        }

        /// <summary>
        /// 内部单位的值换成显示单位
        /// </summary>
        public static double CovertFromAPI(DisplayUnitType unit, double value)
        {
            return UnitUtils.ConvertFromInternalUnits(value, unit);
        }
    }
}
