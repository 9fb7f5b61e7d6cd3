/*
 * Turns duct elements into material table rows. GetStatistics walks the elements, builds a base
 * row for each and passes it to the extractor registered under that row's category, such as
 * DuctStats or DuctFittingStats. Duct handling can emit insulation and lining rows as well as the
 * duct's own row, each gated by the categories chosen in _materialSetting. Fittings become either
 * a single row or, when merging is on, one row per connector, sized from that connector's profile.
 * Every method here is an iterator, so no work happens until the result is enumerated.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using WelviVio.Revit;
using StatisticsHandler = System.Func<Autodesk.Revit.DB.Element, RMEOutput.MaterialTable.MaterialTableManager.MaterialInfo, System.Collections.Generic.IEnumerable<RMEOutput.MaterialTable.MaterialTableManager.MaterialInfo>>;

namespace RMEOutput.MaterialTable
{
    internal partial class MaterialTableManager
    {
        /// <summary>
        /// Yields rows for every element whose row key has a registered, non-null extractor;
        /// elements with no extractor produce nothing, and rows for which IsInvalid is true are
        /// dropped.
        /// </summary>
        public IEnumerable<MaterialInfo> GetStatistics(IEnumerable<Element> elements)
        {
            foreach (var element in elements)
            {
                // A fresh base row is built for each element, and its Category picks the
                // extractor. The extractor may reassign that row or yield several rows from it.
                var material = this.CreateStatisticsItem(element);
                StatisticsHandler extractor;
                if (this._statisticsHandlers.TryGetValue(material.Category, out extractor) && extractor != null)
                {
                    foreach (var e in extractor(element, material))
                    {
                        if (!e.IsInvalid())
                        {
                            yield return e;
                        }
                    }
                }
            }
        }

        public IEnumerable<MaterialInfo> DuctStats(Element element, MaterialInfo stat)
        {
            // Returns nothing when ApplySystemType marks the row through IsInvalid.
            stat = this.ApplySystemType(element, stat);
            if (stat.IsInvalid())
            {
                yield break;
            }

            // Thickness comes from the same parameter as a pipe row's; the quantity is the surface
            // area in m², like the fitting rows merged into duct rows, and the extra value is the
            // length in metres.
            var thicknessParameter = element.GetParameter(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(7734));
            var areaParameter = element.GetParameter(BuiltInParameter.RBS_CURVE_SURFACE_AREA);
            var length = element.GetCurveLength(BuiltInParameter.CURVE_ELEM_LENGTH);
            stat.Thickness = this.GetDisplayValue(thicknessParameter);
            stat.Quantity = this.GetDisplayValue(areaParameter);
            stat.Unit = "m²";
            stat.Length = length;
            // Insulation and lining rows take their quantity from the duct row's Length, so
            // stat must be filled above before these rows are built.
            if (this._materialSetting.SelectCategory.Contains(BuiltInCategory.OST_DuctInsulations))
            {
                // Each extra row starts from its own base row rather than from stat. It is not
                // checked for IsInvalid here, so an invalid one is only dropped when the caller
                // filters, as GetStatistics does.
                var insulation = this.CreateStatisticsItem(element);
                insulation = this.DuctInsulationMaterial(element, insulation);
                insulation.Quantity = stat.Length;
                yield return insulation;
            }

            if (this._materialSetting.SelectCategory.Contains(BuiltInCategory.OST_DuctLinings))
            {
                var lining = this.CreateStatisticsItem(element);
                lining = this.DuctLiningMaterial(element, lining);
                lining.Quantity = stat.Length;
                yield return lining;
            }

            // The duct row is yielded last, after any insulation and lining rows, so consumers see
            // them in that order.
            if (this._materialSetting.SelectCategory.Contains(BuiltInCategory.OST_DuctCurves))
            {
                yield return stat;
            }
        }

        public IEnumerable<MaterialInfo> DuctFittingStats(Element element, MaterialInfo stat)
        {
            // Nothing is yielded unless fittings are among the selected categories, whether or not
            // merging is on.
            if (!this._materialSetting.SelectCategory.Contains(BuiltInCategory.OST_DuctFitting))
            {
                yield break;
            }

            if (element == null)
            {
                yield break;
            }

            // Without merging, the fitting becomes one row via ApplySystemType with no per-connector
            // split.
            if (!this._materialSetting.IsMergeFitting)
            {
                stat = this.ApplySystemType(element, stat);
                yield return stat;
                yield break;
            }

            // The merged path needs a MechanicalFitting because its PartType is read below. Other
            // elements give no rows.
            var model = element.GetMEPModel();
            var fitting = model as MechanicalFitting;
            if (fitting == null)
            {
                yield break;
            }

            var sys = element.GetParameter(BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM);
            var systemMate = sys?.AsValueString() ?? string.Empty;
            // A system value equal to this literal counts as no system. An empty SelectDuctSystem
            // accepts every system. A non-empty one accepts such fittings only if it contains the
            // empty string.
            if (systemMate == "无")
            {
                systemMate = string.Empty;
            }

            if (this._materialSetting.SelectDuctSystem.Count != 0 && !this._materialSetting.SelectDuctSystem.Contains(systemMate))
            {
                yield break;
            }

            var connectors = element.GetConnectors().ToList();
            // For fittings that are not elbows, every connector is measured against the element's
            // location point.
            var locationPoint = (element.Location as LocationPoint).Point;
            var familyAndType = element.GetParameter(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM);
            var familyNames = familyAndType?.AsValueString() ?? string.Empty;
            for (var index = 0; index < connectors.Count; index++)
            {
                var connector = connectors[index];
                if (fitting.PartType == PartType.Elbow)
                {
                    // For elbows, the reference point becomes the midpoint of the first and last
                    // connector origins; for example, origins (0,0,0) and (2,2,0) give (1,1,0). It
                    // is recomputed on each pass but gives the same value every time.
                    locationPoint = (connectors.First().Origin + connectors.Last().Origin) / 2.0;
                }

                // Length and area are measured from one connector to the reference point, so each
                // connector's row carries values for that connector alone.
                var length = this.GetLength(connector, locationPoint);
                var area = this.GetSurfaceArea(connector, locationPoint);
                var material = this.CreateStatisticsItem(element);
                switch (connector.Shape)
                {
                    case ConnectorProfileType.Round:
                        // Revit lengths are in feet, so Radius × 2 × 304.8 is the diameter in
                        // millimetres. A radius of 0.5 ft gives 304.8, which {0:0} prints as 305.
                        var radius = connector.Radius * 2.0 * 304.8;
                        material.Name = "圆形风管生产费用:" + familyNames;
                        material.Size = string.Format("直径={0:0}", radius);
                        break;
                    case ConnectorProfileType.Rectangular:
                        // Width and height convert the same way, so 1 ft by 0.5 ft prints as
                        // 305,152.
                        var width = connector.Width * 304.8;
                        var height = connector.Height * 304.8;
                        material.Name = "矩形风管生产费用:" + familyNames;
                        material.Size = string.Format("宽×高={0:0},{1:0}", width, height);
                        break;
                    case ConnectorProfileType.Oval:
                        var firstDiameter = connector.Width * 304.8;
                        var secondDiameter = connector.Height * 304.8;
                        material.Name = "椭圆风管生产费用:" + familyNames;
                        material.Size = string.Format("第一条直径={0:0},第二条直径={1:0}", firstDiameter, secondDiameter);
                        break;
                    default:
                        // Unknown profiles yield an extra row from Invalid and then fall
                        // through, so the same row object is still filled and yielded below.
                        yield return material.Invalid();
                        break;
                }

                // The system type is copied straight from the fitting's parameter instead of going
                // through ApplySystemType. The unit matches the duct rows' m².
                material.SystemType = systemMate;
                material.Unit = "m²";
                material.Quantity = area;
                material.Length = length;
                yield return material;
            }
        }
    }
}
