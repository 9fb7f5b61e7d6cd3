/*
 * Describes one exported material row and builds the key used to group such rows. MaterialInfo
 * holds a family instance's category, name, size, quantity and related values, plus a mark flag
 * that Invalid sets and IsInvalid reads. The MaterialGroupKey constructor copies an item's
 * category, name and unit into a key. It copies system type, size, thickness and installation only
 * when a column with the matching pooled name is among the export columns.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB;

namespace RMEOutput.MaterialTable
{
    internal partial class MaterialTableManager
    {
        [DebuggerDisplay("名称={Name},系统类型={SystemType},规格={Size},壁厚={Thickness},数量={Quantity},单位={Unit},图例={Instance},面积={Area},安装信息={Installation}")]
        internal sealed partial class MaterialInfo
        {
            public FamilyInstance Instance { get; set; }

            /// <summary>
            /// Zero means the item is valid. Only Invalid writes this in the code shown, so once
            /// set it stays set.
            /// </summary>
            public int MarkFlag { get; private set; }

            public BuiltInCategory Category { get; set; }

            public string CategoryName { get; set; }

            public string Name { get; set; }

            public string SystemType { get; set; }

            public string Size { get; set; }

            public double Thickness { get; set; }

            public double Quantity { get; set; }

            public string Unit { get; set; }

            public double Area { get; set; }

            public string Installation { get; set; }

            public int Status { get; set; }

            /// <summary>
            /// An item counts as invalid once Invalid has run; nothing shown clears the flag again.
            /// </summary>
            public bool IsInvalid()
            {
                return MarkFlag != 0;
            }

            /// <summary>
            /// Sets the flag to 1 and returns the same instance, so a caller can mark an item and
            /// pass it on in one expression.
            /// </summary>
            public MaterialInfo Invalid()
            {
                MarkFlag = 1;
                return this;
            }
        }

        private partial struct MaterialGroupKey
        {
            /// <summary>
            /// Comes from the caller's category order map, or falls back to the category's integer
            /// value when the category is not in that map.
            /// </summary>
            public int CategoryOrder
            {
                get { return order; }
                set { order = value; }
            }

            public BuiltInCategory Category
            {
                get { return category; }
                set { category = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public string SystemType
            {
                get { return systemType; }
                set { systemType = value; }
            }

            public string Size
            {
                get { return size; }
                set { size = value; }
            }

            public double Thickness
            {
                get { return thickness; }
                set { thickness = value; }
            }

            public string Unit
            {
                get { return unit; }
                set { unit = value; }
            }

            public string Installation
            {
                get { return installation; }
                set { installation = value; }
            }

            /// <summary>
            /// The call to this() zeroes every backing field first, because a struct constructor
            /// must assign all fields before it may call the property setters below.
            /// </summary>
            public MaterialGroupKey(MaterialInfo item, Dictionary<BuiltInCategory, int> categoryOrders, List<ExportColumn> columns)
                : this()
            {
                if (categoryOrders.TryGetValue(item.Category, out var order))
                {
                    CategoryOrder = order;
                }
                else
                {
                    CategoryOrder = (int)item.Category;
                }
                Category = item.Category;
                // The optional fields start empty or zero. For example, two items with the same
                // category, name and unit but different sizes get equal Size values when no size
                // column is exported.
                SystemType = string.Empty;
                Name = item.Name;
                Size = string.Empty;
                Thickness = 0.0;
                Unit = item.Unit;
                Installation = string.Empty;
                // Each optional field needs its own Any scan, so the export columns are searched
                // four times per key.
                if (columns.Any((ExportColumn column) => column.Name == StringPool.Get(7678)))
                {
                    SystemType = item.SystemType;
                }
                if (columns.Any((ExportColumn column) => column.Name == StringPool.Get(7714)))
                {
                    Size = item.Size;
                }
                if (columns.Any((ExportColumn column) => column.Name == StringPool.Get(7734)))
                {
                    Thickness = item.Thickness;
                }
                if (columns.Any((ExportColumn column) => column.Name == StringPool.Get(7812)))
                {
                    Installation = item.Installation;
                }
            }
        }
    }
}
