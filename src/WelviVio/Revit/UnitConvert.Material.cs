using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 单位换算
    /// </summary>
    public static partial class UnitConvert
    {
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
