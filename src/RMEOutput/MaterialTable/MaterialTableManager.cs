/*
 * Turns Revit elements into material-table data. The constructor maps each built-in category to a
 * per-category statistics function and records each category's position. GetExportRows runs
 * elements through GetStatistics, and BuildExportRows then optionally folds non-duct-curve items
 * into the duct-curve set and groups everything by a row key into ExportRowData.
 * CreateStatisticsItem builds the starting MaterialInfo for an element, and ApplySystemType fills
 * in system type, quantity and unit or marks the item invalid. GetStatisticsTableData separately
 * maps any list of row objects onto the configured table columns by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.Revit;
using HyCommonTableTool;

namespace RMEOutput.MaterialTable
{
    /// <summary>
    /// 获取材料统计表数据类
    /// 负责从Revit模型中收集、处理和统计各种构件的材料数据
    /// </summary>
    partial class MaterialTableManager
    {
        /// <summary>
        /// 材料处理函数字典，键为构件类别，值为对应的处理函数
        /// </summary>
        private readonly Dictionary<BuiltInCategory, Func<Element, MaterialInfo, IEnumerable<MaterialInfo>>> _statisticsHandlers;
        
        /// <summary>
        /// 构件类别索引字典，值为类别在处理函数字典中的序号
        /// </summary>
        private readonly Dictionary<BuiltInCategory, int> _categoryIndexes;
        
        /// <summary>
        /// Ids of the pipes and fittings already counted with a fitting chain that ends at a sprinkler
        /// </summary>
        private readonly List<int> _llzIds;
        
        /// <summary>
        /// 材料表设置对象，包含导出设置等配置信息
        /// </summary>
        private readonly MaterialTableSetting _materialSetting;
        
        /// <summary>
        /// 表格设置对象，包含表格布局和样式配置
        /// </summary>
        private readonly TableSetting _tableSetting;

        /// <summary>
        /// 构造函数
        /// 初始化材料表数据获取器，建立构件类别与处理函数的映射关系
        /// </summary>
        /// <param name="commandData">外部命令数据，包含Revit应用程序信息</param>
        /// <param name="materialSetting">材料表设置，包含导出配置</param>
        /// <param name="tableSetting">表格设置，包含表格样式配置</param>
        public MaterialTableManager(ExternalCommandData commandData, MaterialTableSetting materialSetting, TableSetting tableSetting)
        {
            _materialSetting = materialSetting;
            _tableSetting = tableSetting;
            _llzIds = new List<int>();
            // Every category listed gets an entry even where its value is null, as for the
            // insulation and lining categories, so those categories still take part in the index
            // built below.
            _statisticsHandlers = new Dictionary<BuiltInCategory, Func<Element, MaterialInfo, IEnumerable<MaterialInfo>>>
            {
                { BuiltInCategory.OST_DuctCurves, DuctStats },
                { BuiltInCategory.OST_DuctFitting, DuctFittingStats },
                { BuiltInCategory.OST_DuctAccessory, InstanceStats },
                { BuiltInCategory.OST_DuctTerminal, SizedInstanceStats },
                { BuiltInCategory.OST_FlexDuctCurves, CurveStats },
                { BuiltInCategory.OST_DuctInsulations, null },
                { BuiltInCategory.OST_DuctLinings, null },
                { BuiltInCategory.OST_PipeCurves, PipeStats },
                { BuiltInCategory.OST_PipeFitting, SelectPipeFittingStats },
                { BuiltInCategory.OST_PipeAccessory, PipeInstanceStats },
                { BuiltInCategory.OST_FlexPipeCurves, GetPipeStats },
                { BuiltInCategory.OST_PipeInsulations, null },
                { BuiltInCategory.OST_MechanicalEquipment, GetInstanceStats },
                { BuiltInCategory.OST_PlumbingFixtures, PipeInstanceStats },
                { BuiltInCategory.OST_Sprinklers, PipeInstanceStats },
                { BuiltInCategory.OST_ElectricalEquipment, ElectricalEquipmentStats },
                { BuiltInCategory.OST_LightingFixtures, LightingFixtureStats },
                { BuiltInCategory.OST_LightingDevices, GetStats },
                { BuiltInCategory.OST_ElectricalFixtures, ElectricalFixtureStats },
                { BuiltInCategory.OST_FireAlarmDevices, FireAlarmDeviceStats },
                { BuiltInCategory.OST_DataDevices, DataDeviceStats },
                { BuiltInCategory.OST_CommunicationDevices, CommunicationDeviceStats },
                { BuiltInCategory.OST_TelephoneDevices, TelephoneDeviceStats },
                { BuiltInCategory.OST_SecurityDevices, SecurityDeviceStats },
                { BuiltInCategory.OST_NurseCallDevices, NurseCallDeviceStats },
                { BuiltInCategory.OST_GenericModel, GenericModelStats },
                { BuiltInCategory.OST_CableTray, CableTrayStats },
                { BuiltInCategory.OST_CableTrayFitting, CableTrayFittingStats },
                { BuiltInCategory.OST_Wire, WireStats },
                { BuiltInCategory.OST_Conduit, ConduitStats },
                { BuiltInCategory.OST_ConduitFitting, ConduitFittingStats }
            };
            // Each category's index is its position as the handler dictionary enumerates. For
            // example, the first entry enumerated, OST_DuctCurves, would get 0 and OST_DuctFitting
            // 1, so adding, removing or reordering entries above shifts every later index.
            _categoryIndexes = _statisticsHandlers.Select((pair, index) => new { Key = pair.Key, Value = index }).ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        /// <summary>
        /// 获取统计表格数据
        /// 将收集到的材料数据转换为统计表格式
        /// </summary>
        /// <typeparam name="TRow">统计行数据类型</typeparam>
        /// <param name="rows">统计行数据列表</param>
        /// <returns>材料统计表数据对象</returns>
        public MateStatisticsTableData GetStatisticsTableData<TRow>(List<TRow> rows)
        {
            List<TableRowInfo> tableRows = new List<TableRowInfo>();
            // The property lookup is built once per call from TRow's public properties and keyed
            // by exact name, so a column's FieldName must match a property name case for case.
            Dictionary<string, PropertyInfo> properties = typeof(TRow).GetProperties().ToDictionary(property => property.Name, property => property);
            for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
            {
                TRow row = rows[rowIndex];
                List<TableCellInfo> cells = new List<TableCellInfo>();
                // Cells follow the column order of the table setting. A column whose FieldName
                // names no property gets no cell at all, so such a row holds fewer cells than the
                // header list returned below.
                foreach (var column in _tableSetting.Cols)
                {
                    if (properties.TryGetValue(column.FieldName, out var property))
                    {
                        TableCellInfo cell;
                        // One designated column is drawn as a legend: a FamilyInstance value
                        // becomes a GridLegendInfo cell, and any other value, null included, gives
                        // an empty text cell.
                        if (column.Name == KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6362))
                        {
                            cell = property.GetValue(row) is FamilyInstance instance ? new TableCellInfo(new GridLegendInfo(instance)) : new TableCellInfo(string.Empty);
                        }
                        else
                        {
                            // Other columns show the value's ToString text, with null turned into
                            // an empty string.
                            cell = new TableCellInfo { Info = property.GetValue(row)?.ToString() ?? string.Empty };
                            // A second designated column ignores the property value and shows the
                            // 1-based row position, so the row at index 2 shows "3". It is only
                            // reached when its FieldName also matches a property.
                            if (column.Name == KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6370)) { cell.Info = (rowIndex + 1).ToString(); }
                        }
                        cells.Add(cell);
                    }
                }
                tableRows.Add(new TableRowInfo(cells));
            }
            // Headers come from every configured column, whether or not that column produced
            // cells.
            return new MateStatisticsTableData(_tableSetting.FontName, _tableSetting.TableName, _tableSetting.Cols.Select(column => column.Name).ToList(), tableRows);
        }

        /// <summary>
        /// 处理Revit元素列表，将其转换为材料导出行数据
        /// 主要流程：
        /// 1. 遍历所有Revit元素
        /// 2. 根据元素类别调用相应的统计函数
        /// 3. 对结果进行合并处理（如启用管件合并）
        /// 4. 按构件类型和名称分组统计
        /// 5. 转换为材料导出行数据
        /// </summary>
        /// <param name="elements">Revit元素列表</param>
        /// <returns>材料导出行数据列表</returns>
        public List<ExportRowData> GetExportRows(List<Element> elements)
        {
            // ToList runs the whole deferred grouping query here, so the caller gets finished
            // rows.
            return BuildExportRows(GetStatistics(elements)).ToList();
        }

        /// <summary>
        /// 处理统计数据并生成导出行数据
        /// </summary>
        /// <param name="items">统计数据枚举</param>
        /// <returns>导出行数据枚举</returns>
        private IEnumerable<ExportRowData> BuildExportRows(IEnumerable<MaterialInfo> items)
        {
            // Materialising once keeps the same MaterialInfo objects through every later pass.
            // Category changes and quantity sums made in the merge loop are then seen by the
            // queries after it.
            items = items.ToList();
            IEnumerable<MaterialInfo> result = items;
            if (_materialSetting.IsMergeFitting)
            {
                // The merged set starts from the duct-curve items. Each other item either adds its
                // quantity and length to a matching entry or is re-tagged as a duct curve and
                // appended.
                List<MaterialInfo> mergedItems = items.Where(x => x.Category == BuiltInCategory.OST_DuctCurves).ToList();
                foreach (MaterialInfo item in items.Where(x => x.Category != BuiltInCategory.OST_DuctCurves))
                {
                    MaterialInfo existing = mergedItems.FirstOrDefault(x => x.Name == item.Name && x.Size == item.Size && x.Category == item.Category);
                    if (existing != null)
                    {
                        existing.Quantity += item.Quantity;
                        existing.Length += item.Length;
                        continue;
                    }
                    item.Category = BuiltInCategory.OST_DuctCurves;
                    mergedItems.Add(item);
                }
                IEnumerable<MaterialInfo> mergedPart = mergedItems.AsEnumerable();
                // The source was listed once above, so re-tagged items are the same objects and
                // drop out here.
                IEnumerable<MaterialInfo> otherPart = items.Where(x => x.Category != BuiltInCategory.OST_DuctCurves);
                result = mergedPart.Concat(otherPart);
            }
            // Items are grouped by the row key from CreateRow. Groups are ordered by how many
            // items they hold, smallest first, then by key category and name.
            return from item in result
                   group item by CreateRow(item) into grouping
                   orderby grouping.Count(), grouping.Key.Category, grouping.Key.Name
                   select new ExportRowData
                   {
                       // Category, Name and Unit come from the group key, and the other fields
                       // come from the group's first item, so items sharing a key keep only the
                       // first one's values. Quantity and Length are sums, and Quantity prints
                       // with at most two decimals: 2.456 gives "2.46" and 4.0 gives "4". A
                       // thickness of zero or less prints as empty.
                       Category = grouping.Key.Category,
                       Name = grouping.Key.Name,
                       Quantity = grouping.Sum(x => x.Quantity).ToString("0.##"),
                       Unit = grouping.Key.Unit,
                       OriginalCategory = grouping.Key.Category,
                       FamilyName = grouping.FirstOrDefault().FamilyName,
                       Size = grouping.FirstOrDefault().Size,
                       Thickness = grouping.FirstOrDefault().Thickness > 0 ? grouping.FirstOrDefault().Thickness.ToString("0.##") : string.Empty,
                       Length = grouping.Sum(x => x.Length),
                       Source = grouping.FirstOrDefault().Source,
                       SystemType = grouping.FirstOrDefault().SystemType,
                       Instance = grouping.FirstOrDefault().Instance,
                       Installation = grouping.FirstOrDefault().Installation,
                   };
        }

        /// <summary>
        /// 初始化统计数据实例
        /// 创建默认的统计数据结构并设置基本信息
        /// </summary>
        /// <param name="element">Revit元素对象</param>
        /// <returns>初始化的统计数据实例</returns>
        private MaterialInfo CreateStatisticsItem(Element element)
        {
            // The category's hash code is turned into numeric text and parsed as a
            // BuiltInCategory; if parsing fails, the enum's default value is kept.
            Enum.TryParse(element.Category.GetHashCode().ToString(), out BuiltInCategory category);
            // Either parameter may be missing, so both are read with null checks below.
            Parameter sizeParameter = element.GetParameter(BuiltInParameter.RBS_CALCULATED_SIZE);
            Parameter typeParameter = element.GetParameter(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM);
            string familyName = element.GetFamilyName();
            // Instance starts null, and thickness, length and installation start at zero or empty.
            // Each per-category function fills in what applies to it.
            MaterialInfo item = new MaterialInfo
            {
                Instance = null,
            };
            item.Category = category;
            item.FamilyName = familyName;
            // The name is the family-and-type display text with one fixed substring replaced by
            // another, or empty when the parameter is missing.
            item.Name = (typeParameter?.AsValueString() ?? "").Replace(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6378), KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5834));
            item.Size = sizeParameter?.AsString() ?? string.Empty;
            item.Thickness = 0.0;
            item.Length = 0.0;
            item.Installation = string.Empty;
            return item;
        }

        /// <summary>
        /// 设置构件的系统类型信息
        /// </summary>
        /// <param name="system">系统元素对象</param>
        /// <param name="item">待设置的统计数据实例</param>
        /// <returns>设置完成的统计数据实例，如果不满足条件则返回初始化状态的实例</returns>
        private MaterialInfo ApplySystemType(Element system, MaterialInfo item)
        {
            // Without a system element, the item is returned through Invalid() rather than being
            // counted.
            if (system == null)
            {
                return item.Invalid();
            }
            // The system type is read from the duct system type parameter of the given element,
            // and is empty when that parameter is missing.
            Parameter classification = system.GetParameter(BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM);
            item.SystemType = classification?.AsValueString() ?? string.Empty;
            // One specific duct system type name counts as having no system type.
            if (item.SystemType == KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6386))
            {
                item.SystemType = string.Empty;
            }
            // An empty SelectDuctSystem list means no filter; otherwise the system type must
            // appear in the list. For example, with a list holding only "A", an item of type "B"
            // or of no type is invalid.
            if (_materialSetting.SelectDuctSystem.Count != 0 && !_materialSetting.SelectDuctSystem.Contains(item.SystemType))
            {
                return item.Invalid();
            }
            // A valid item counts as one piece, in a fixed unit.
            item.Quantity = 1.0;
            item.Unit = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6396);
            return item;
        }
    }
}
