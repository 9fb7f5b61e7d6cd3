using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using KGh1BaPHExljaKZDpNQ;
using WelviVio.Revit;

namespace RMEOutput.MaterialTable
{
    internal partial class MaterialTableManager
    {
        #region 创建材料统计
        /// <summary>
        /// Yields exactly one row per element, with Instance set to the element as a
        /// FamilyInstance, or null when it is not one.
        /// </summary>
        public IEnumerable<MaterialInfo> SizedInstanceStats(Element element, MaterialInfo stat)
        {
            stat = ApplySystemType(element, stat);
            stat.Instance = element as FamilyInstance;

            // The Size override applies only to this one kind of row; any other row keeps the size
            // set by ApplySystemType.
            if (stat.FamilyName == Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(13940))
            {
                Parameter Diameter = RevitElementExtension.GetParameter(element, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(13950));
                Parameter Flow = RevitElementExtension.GetParameter(element, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4444));
                Parameter velocity = RevitElementExtension.GetParameter(element, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(13958));

                stat.Size = string.Format(Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(13966), GetDisplayValue(Diameter), GetDisplayValue(Flow), GetDisplayValue(velocity));
            }

            yield return stat;
        }

        public IEnumerable<MaterialInfo> InstanceStats(Element element, MaterialInfo stat)
        {
            stat = ApplySystemType(element, stat);
            stat.Instance = element as FamilyInstance;
            yield return stat;
        }

        public IEnumerable<MaterialInfo> CurveStats(Element element, MaterialInfo stat)
        {
            stat = ApplySystemType(element, stat);
            // Rows flagged by IsInvalid yield nothing, so that element adds no length to the
            // totals.
            if (stat.IsInvalid()) yield break;
            double len = RevitElementExtension.GetCurveLength(element, BuiltInParameter.CURVE_ELEM_LENGTH); //管长

            stat.Quantity = len;
            stat.Unit = Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(13812);

            yield return stat;
        }

        public IEnumerable<MaterialInfo> PipeStats(Element element, MaterialInfo stat)
        {
            // Elements whose id is listed in _llzIds are skipped entirely, with no pipe row and
            // no insulation row.
            if (_llzIds.Any(i => i == element.Id.IntegerValue))
                yield break;
            stat = SetPipeSystemInfo(element, stat);
            if (stat.IsInvalid())
                yield break;
            Parameter thicknessParameter = RevitElementExtension.GetParameter(element, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(7734));
            double value = RevitElementExtension.GetCurveLength(element, BuiltInParameter.CURVE_ELEM_LENGTH); //管长

            Parameter areaParameter = RevitElementExtension.GetParameter(element, (BuiltInParameter)(-1114120));
            double area = GetDisplayValue(areaParameter);
            // An insulation row is yielded first, built separately from stat, and its quantity is
            // the surface area read above.
            if (_materialSetting.SelectCategory.Contains(BuiltInCategory.OST_PipeInsulations))
            {
                MaterialInfo stat_add = CreateStatisticsItem(element);
                stat_add = PipeInsulationMaterial(element, stat_add);
                stat_add.Quantity = area;
                yield return stat_add;
            }
            // With pipe insulation selected but pipes not selected, only the insulation row comes
            // out.
            if (!_materialSetting.SelectCategory.Contains(BuiltInCategory.OST_PipeCurves))
                yield break;
            stat.Thickness = GetDisplayValue(thicknessParameter);
            stat.Quantity = value;
            stat.Unit = Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(13812);

            // The pipe row receives the same area value as the insulation row, so both rows rest on
            // one reading.
            stat.Length = area;
            yield return stat;
        }

        public IEnumerable<MaterialInfo> PipeFittingStats(Element element, MaterialInfo stat)
        {
            // Fittings yield nothing unless the pipe-fitting category is selected.
            if (!_materialSetting.SelectCategory.Contains(BuiltInCategory.OST_PipeFitting))
                yield break;

            yield return SetPipeSystemInfo(element, stat);
        }

        public IEnumerable<MaterialInfo> PipeInstanceStats(Element element, MaterialInfo stat)
        {
            stat = SetPipeSystemInfo(element, stat);
            stat.Instance = element as FamilyInstance;
            yield return stat;
        }
        #endregion
    }
}
