using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.Revit.DB.Electrical
{
    /// <summary>
    /// 只能选择配电箱(电气设备族实例)
    /// </summary>
    public class SwitchBoxFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            // Elements without a category are rejected, and so is equipment that is not a family
            // instance.
            return elem is FamilyInstance && elem.Category?.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment;
        }
    }
}
