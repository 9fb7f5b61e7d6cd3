/*
 * Turns one Revit element and a prefilled MaterialInfo into statistic rows for the material table,
 * each method yielding at most one record. The methods are iterators, so they change the record,
 * and for fittings the shared _llzIds list, only when the caller enumerates the result. Pipes are
 * measured by curve length and every other kind counts as 1. A fitting whose name contains the
 * marker text may be renamed after tracing its connected pipe chain to a matching sprinkler. The
 * ids of that chain are then stored in _llzIds so that later fittings already in the chain yield
 * nothing.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using WelviVio;
using WelviVio.LIB;
using WelviVio.Revit;
using KGh1BaPHExljaKZDpNQ;
using System;
using System.Collections.Generic;
using System.Linq;
using Line = Autodesk.Revit.DB.Line;

namespace RMEOutput.MaterialTable
{
    //统计处理器
    internal partial class MaterialTableManager
    {
        public IEnumerable<MaterialInfo> GetPipeStats(Element element, MaterialInfo stat)
        {
            // Fills in system details first, so the quantity and unit set below are written on top
            // of them.
            stat = this.SetPipeSystemInfo(element, stat);

            //获取长度
            var length = element.GetCurveLength(BuiltInParameter.CURVE_ELEM_LENGTH);

            stat.Quantity = length;
            stat.Unit = Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(13812);
            yield return stat;
        }

        public IEnumerable<MaterialInfo> GetPipeFittingStats(Element element, MaterialInfo stat)
        {
            stat = this.SetPipeSystemInfo(element, stat);

            if (stat.Name.Contains(Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14010)))
            {
                // A fitting reached by an earlier successful trace produces no row, so each traced
                // chain is counted once.
                if (this._llzIds.Any(i => i == element.Id.IntegerValue))
                {
                    yield break;
                }
                else
                {
                    var lists = new List<int>();
                    // The ids found go into a fresh list and are copied into _llzIds only when the
                    // trace succeeds, so a failed trace leaves no ids behind.
                    if (GetConnectFanPipe(ref lists))
                    {
                        stat.Name = stat.Name.Replace(Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14010), Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14018));
                        this._llzIds.AddRange(lists);
                    }
                }
            }

            yield return stat;

            // Walks outward from the fitting's first connector, one element at a time, and returns
            // true only on reaching a sprinkler that meets the checks below.
            bool GetConnectFanPipe(ref List<int> ids)
            {
                try
                {
                    // If the fitting has no connectors, First throws, and the catch below turns
                    // that into false.
                    var connector = element.GetConnectors().First().GetConnectedConnector();
                    while (connector != null)
                    {
                        var owner = connector.Owner;
                        if (owner == null)
                        {
                            break;
                        }

                        if (owner.IsPipe())
                        {
                            if (ids.Contains(owner.Id.IntegerValue))
                            {
                                break;
                            }

                            ids.Add(owner.Id.IntegerValue);
                            // Moves on through the end of the pipe farthest from the connection
                            // point just entered, then to whatever is attached there.
                            connector = owner.GetFarestConnector(connector.Origin)?.GetConnectedConnector();
                        }
                        else if (owner.IsPipeFitting())
                        {
                            var fitting = owner.GetMEPModel() as MechanicalFitting;
                            // Only tee, elbow and transition fittings keep the walk going; any
                            // other part type, or a revisit, ends it.
                            if (fitting == null
                                || fitting.PartType != PartType.Tee && fitting.PartType != PartType.Elbow && fitting.PartType != PartType.Transition
                                || ids.Contains(owner.Id.IntegerValue))
                            {
                                break;
                            }

                            ids.Add(owner.Id.IntegerValue);
                            connector = owner.GetFarestConnector(connector.Origin)?.GetConnectedConnector();
                        }
                        else if (owner.IsCategory(BuiltInCategory.OST_Sprinklers))
                        {
                            var point = (element.Location as LocationPoint).Point;
                            if (!owner.GetFamilyName().Contains(Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14010)))
                            {
                                break;
                            }

                            var ownerPoint = (owner.Location as LocationPoint).Point;
                            // Only X and Y are compared, so a sprinkler directly above or below
                            // still matches. For example, fitting (10, 5, 3) and sprinkler (10, 5,
                            // 0) match, while a sprinkler at X 10.001 does not.
                            if (!this.IsEqual(point.X, ownerPoint.X, 1e-05)
                                || !this.IsEqual(point.Y, ownerPoint.Y, 1e-05)
                                || ids.Contains(owner.Id.IntegerValue))
                            {
                                break;
                            }

                            ids.Add(owner.Id.IntegerValue);
                            return true;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, such as a location that is not a LocationPoint, is logged and
                    // the trace counts as failed.
                    HYDebugView.WriteDebugInfo(ex.Message, Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(788));
                }

                return false;
            }
        }

        public IEnumerable<MaterialInfo> GetStats(Element element, MaterialInfo stat)
        {
            if (element == null)
            {
                yield break;
            }

            var parameter = element.GetParameter(Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6502));
            // Falls back to the built-in sill height when the named parameter is absent.
            var valueParameter = element.GetParameter(Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6514))
                                 ?? element.GetParameter(BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM);
            // Rounded to one decimal, so 1234.56 becomes 1234.6.
            var value = Math.Round(this.GetDisplayValue(valueParameter), 1);
            // A missing text parameter leaves only the fixed prefix.
            var parameterText = string.Concat(Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6526), parameter?.AsString() ?? string.Empty);
            var valueText = string.Format(Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6540), value);

            stat.SystemType = string.Empty;
            stat.Size = string.Concat(element.GetFamilyName(), Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6672), element.Name);
            stat.Quantity = 1;
            stat.Unit = Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6396);
            stat.Installation = this.JoinLines(new string[] { parameterText, valueText });
            yield return stat;
        }

        public IEnumerable<MaterialInfo> GetOtherStats(Element element, MaterialInfo stat)
        {
            stat.SystemType = string.Empty;
            // Replaces the incoming name with the family name and clears the system type.
            stat.Name = element.GetFamilyName();
            stat.Quantity = 1;
            stat.Unit = Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6396);
            yield return stat;
        }

        public IEnumerable<MaterialInfo> GetCountStats(Element element, MaterialInfo stat)
        {
            if (element == null)
            {
                yield break;
            }

            // Keeps every incoming field and only sets a count of 1 with the fixed unit.
            stat.Quantity = 1;
            stat.Unit = Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6396);
            yield return stat;
        }

        public IEnumerable<MaterialInfo> GetInstanceStats(Element element, MaterialInfo stat)
        {
            if (element == null)
            {
                yield break;
            }

            // Holds null when the element is not a FamilyInstance.
            stat.Instance = element as FamilyInstance;
            stat.Quantity = 1;
            stat.Unit = Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6396);
            yield return stat;
        }
    }
}
