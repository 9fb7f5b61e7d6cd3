/*
 * Builds a material statistics table through a guide dialog that is shown repeatedly and whose
 * DialogResult acts as a command code. Cancel quits, Retry picks levels, Abort draws a zone,
 * Ignore picks fire areas, and OK builds and shows the table and then quits. Every choice writes
 * into the same MaterialTableSetting held by the form, so selections from earlier rounds are still
 * there when OK is chosen. Any exception in the loop is shown in a message box and ends it; the
 * form is then disposed and SynchronizeWithCentralRelinquish runs before Succeeded is returned.
 * GetRoomOutBoundary turns an area into curves of its first boundary loop for the fire-area step.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using WelviVio.Controls;

using Element = Autodesk.Revit.DB.Element;
using WelviVio.Revit;
using HyCommonTableTool;
using System.Windows.Forms;
using RMEOutput.MaterialTable;
using WelviVio.Revit;
#endregion


using System.Linq;
using Autodesk.Revit.DB;
using WelviVio;
using WelviVio.LIB;

using System.Collections.Generic;

namespace RMEOutput
{
    /// <summary>
    /// 材料表
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.NoCommandData)]
    public class MaterialTableCmd : HYNoTranExternalCommand
    {
        /// <summary>
        /// Cached owner handle over the host main window, passed both to MaterialTableSetting and
        /// to the zone-drawing manager.
        /// </summary>
        WelviVio.LIB.HYWindowHandle win = null;
        public override Result HYExecute()
        {
            WelviVio.LIB.BuryingPointOperator.RecordCommandBuryingPoint();
            // Returns Cancelled before the form exists, so the central-model sync at the end does
            // not run on this path.
            if (!WelviVio.LIB.FamilyVersionCheck.BeNewestFamily(commandData.Application.ActiveUIDocument.Document))
            {
                WelviVio.Controls.HYMessageBox.Show(@"族存在版本问题，请参考左上角《族版本检查工具》说明完成修复工作");
                return Result.Cancelled;
            }
            if (win == null)
            {
                var process = Process.GetCurrentProcess();
                IntPtr handle = process.MainWindowHandle;

                win = new HYWindowHandle(handle);
            }
         
            MaterialTableGuideForm tableForm = new MaterialTableGuideForm();
            tableForm.MaterialTableSetting = new MaterialTableSetting(commandData, win);
            // Set once before the first ShowDialog and never reset in this method.
            tableForm.IsFirstLoad = true;
            try
            {
                while (true)
                {
                  
                    DialogResult tableResult = tableForm.ShowDialog();
                    // Runs after every close, including Cancel, before the result is examined.
                    tableForm.ExpandAllTreeView();
                    #region 取消
                    if (tableResult == DialogResult.Cancel)
                    {
                        break;
                    }
                    #endregion
                    #region 层
                    else if (tableResult == DialogResult.Retry)
                    {
                        // Levels are cleared at each Retry, so closing the floor form without OK
                        // leaves no levels selected rather than the previous choice. AllLevels is
                        // reloaded over the full double range and given to SelectFloorForm.
                        tableForm.MaterialTableSetting.SelectLevels = new List<Level>();
                        tableForm.MaterialTableSetting.AllLevels = MaterialTableGuideForm.GetSortLevels(tableForm.MaterialTableSetting.doc, double.MinValue, double.MaxValue);
                        SelectFloorForm floorSelectForm = new SelectFloorForm(tableForm.MaterialTableSetting.AllLevels);
                        floorSelectForm.strFormCaption = "";
                        if (floorSelectForm.ShowDialog() == DialogResult.OK)
                        {

                            foreach (var index in floorSelectForm.SelectedViewIndexs())
                            {
                                // SelectedViewIndexs index into the same AllLevels list the floor
                                // form was built from; index 2, for example, adds the third sorted
                                // level.
                                tableForm.MaterialTableSetting.SelectLevels.Add(tableForm.MaterialTableSetting.AllLevels[index]);
                            }
                        }
                        floorSelectForm.Dispose();
                    }
                    #endregion
                    #region 选取区域
                    else if (tableResult == DialogResult.Abort)
                    {
                        TempPublic.DrawSelectZone.GetSelectZoneManager drawSelectZone = new TempPublic.DrawSelectZone.GetSelectZoneManager(
                            tableForm.MaterialTableSetting.uiDoc, win);
                        drawSelectZone.SelectZoneFormText = "绘制需统计的区域";
                        drawSelectZone.GetSelectZone();
                        var pt = drawSelectZone.ZoneVertexPtList;
                        var curves = drawSelectZone.ZoneFrameCurveList;
                        // Each zone drawing replaces the previous points and curves instead of
                        // adding to them.
                        tableForm.MaterialTableSetting.SelectAreaPoints = pt;
                        tableForm.MaterialTableSetting.SelectAreaCurves = curves;

                    }
                    #endregion
                    #region 选择防火分区
                    else if (tableResult == DialogResult.Ignore)
                    {
                        SelectFireAreaForm SelectForm = new SelectFireAreaForm(Doc);

                        // These lists are stored only when the fire-area form returns OK;
                        // otherwise the earlier fire-area selection in the settings stays as it
                        // was.
                        List<List<XYZ>> listAllPoints = new List<List<XYZ>>();
                        List<List<Curve>> listAllCurves = new List<List<Curve>>();
                        if (SelectForm.ShowDialog() == DialogResult.OK)
                        {
                            List<Element> selectElems = new List<Element>();
                            List<ViewPlan> selectViewPlans = new List<ViewPlan>();
                            selectElems = SelectForm.GetSelectFireArea();

                            for (int i = 0; i < selectElems.Count; i++)
                            {
                                // Finds the view plan whose node collection holds this area. With
                                // no match, the default pair has a null Key and no plan is added,
                                // so selectViewPlans can be shorter than the point and curve
                                // lists.
                                var dic = SelectForm.dicAllNodes.FirstOrDefault(a => a.Value.Contains(selectElems[i]));
                                if (dic.Key != null)
                                {
                                    selectViewPlans.Add(dic.Key);
                                }
                                #region 获取边界线
                                var area = selectElems[i] as Area;
                                var roomBoundaryLines = GetRoomOutBoundary(area);
                                listAllCurves.Add(roomBoundaryLines);
                                var tempPoints = new List<XYZ>();
                                foreach (var line in roomBoundaryLines)
                                {
                                    // Endpoints closer than 1 mm to a kept point are dropped, so
                                    // shared corners appear once: a closed four-segment rectangle
                                    // gives 8 endpoints but 4 points, in the order first met.
                                    if (!tempPoints.Any(p => p.DistanceTo(line.GetEndPoint(0)) < UnitConvert.MmToFeet(1)))
                                        tempPoints.Add(line.GetEndPoint(0));
                                    if (!tempPoints.Any(p => p.DistanceTo(line.GetEndPoint(1)) < UnitConvert.MmToFeet(1)))
                                        tempPoints.Add(line.GetEndPoint(1));
                                }
                                listAllPoints.Add(tempPoints);
                                #endregion
                            }
                            tableForm.MaterialTableSetting.SelectFireAreaPoints = listAllPoints;
                            tableForm.MaterialTableSetting.SelectFireAreaCurves = listAllCurves;
                            tableForm.MaterialTableSetting.SelectFireAreaViewPlans = selectViewPlans;
                            // Transforms come straight from the form's listSelectTransforms, not
                            // from the loop above.
                            tableForm.MaterialTableSetting.SelectFireAreaTransforms = SelectForm.listSelectTransforms;
                        }
                        SelectForm.Dispose();
                    }
                    #endregion
                    #region 生成材料表
                    else if (tableResult == DialogResult.OK)
                    {
                        // Only this branch builds output: rows are made from SelectElements using
                        // both setting objects, turned into statistics table data and shown, and
                        // then the loop ends.
                        MaterialTableManager manager = new MaterialTableManager(commandData, tableForm.MaterialTableSetting, tableForm.TableSetting);
                        List<ExportRowData> listAllData = manager.GetExportRows(tableForm.MaterialTableSetting.SelectElements);
                        HyCommonTableTool.MateStatisticsTableData model = manager.GetStatisticsTableData<ExportRowData>(listAllData);
                        HyCommonTableTool.MateStatisticOutPutTools.ShowStatisticsTableIntoFormUI(commandData, model);
                        break;
                    }
                    #endregion

                }

            }
            catch (Exception ex) { WelviVio.Controls.HYMessageBox.Show(ex.ToString()); }
            // Reached after Cancel, OK or a caught exception; after an exception its full text has
            // been shown and the command still returns Succeeded.
            tableForm.Dispose();

            // Runs on every path past the family check, Cancel included.
            WelviVio.Revit.CenterDocTools.SynchronizeWithCentralRelinquish(commandData.Application.ActiveUIDocument.Document);
            return Result.Succeeded;

        }





        /// <summary>
        /// Adds 3D views to FilterViewType before the base FilterProcess runs.
        /// </summary>
        public override void FilterProcess()
        {
            base.FilterViewType.Add(ViewType.ThreeD);//过滤掉三维视图
            base.FilterProcess();
        }


        /// <summary>
        /// 获取面积的边界
        /// </summary>
        /// <param name="area"></param>
        /// <param name="lcType"></param>
        /// <returns></returns>
        public static List<Curve> GetRoomOutBoundary(Autodesk.Revit.DB.Area area, SpatialElementBoundaryLocation lcType = SpatialElementBoundaryLocation.Finish)
        {

            List<Curve> resultCurves = new List<Curve>();

            SpatialElementBoundaryOptions boundaryOptions = new SpatialElementBoundaryOptions();
            // Boundary location defaults to Finish, and the call in HYExecute uses that default.
            boundaryOptions.SpatialElementBoundaryLocation = lcType;
            IList<IList<BoundarySegment>> boundaries = area.GetBoundarySegments(boundaryOptions);
            List<BoundarySegment> boundaryList = null;
            if (boundaries.Count > 0)
            {
                // Only the first boundary loop is used and any further loops are ignored; an area
                // with no loops gives an empty list.
                boundaryList = boundaries.First().ToList();
            }

            if (boundaryList != null && boundaryList.Count > 0)
            {
                foreach (BoundarySegment item in boundaryList)
                {
                    // Null segments are skipped, so the result can hold fewer curves than the loop
                    // has segments.
                    if (item != null)
                    {
                        //当前边界线Curve(没有高度)
                        Curve segmentCurve = WelviVio.Revit.UnifiedModified.GetBoundarySegmentCurve(item);
                        resultCurves.Add(segmentCurve);
                    }
                }
            }
            return resultCurves;
        }
    }
}
