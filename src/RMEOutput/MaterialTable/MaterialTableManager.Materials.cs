#nullable disable
using Assist;
using Autodesk.Revit.DB;
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable disable
namespace RMEOutput.MaterialTable
{
  internal partial class MaterialTableManager
  {
    private MaterialInfo DuctInsulationMaterial(
      Autodesk.Revit.DB.Element item,
      MaterialInfo a)
    {
      a = this.ApplySystemType(item, a);
      if (a.IsInvalid())
        return a.Invalid();
      string paramValue1 = item.GetParameter(BuiltInParameter.RBS_REFERENCE_INSULATION_TYPE)?.AsString() ?? string.Empty;
      string str1 = item.GetParameter(BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS)?.AsValueString() ?? string.Empty;
      Autodesk.Revit.DB.Parameter parameter = item.GetParameter(BuiltInParameter.RBS_CURVE_SURFACE_AREA);
      // Elements without an insulation type are dropped, even when they have thickness or area.
      if (string.IsNullOrEmpty(paramValue1))
        return a.Invalid();
      a.Category = BuiltInCategory.OST_DuctInsulations;
      a.SystemAbbr = "CT";
      a.Name = $"线槽q-{paramValue1}";
      a.Thickness = 0.0;
      a.Length = 0.0;
      // Size is "type×thickness" only when a thickness exists; otherwise it stays empty and the
      // type appears only in Name.
      a.Size = !string.IsNullOrEmpty(str1) ? paramValue1 + "×" + str1 : string.Empty;
      // Quantity is the surface area in display units, or 0 when the parameter is missing, while
      // Unit is set to "m".
      a.Quantity = this.GetDisplayValue(parameter);
      a.Unit = "m";
      return a;
    }

    private MaterialInfo DuctLiningMaterial(
      Autodesk.Revit.DB.Element item,
      MaterialInfo a)
    {
      a = this.ApplySystemType(item, a);
      if (a.IsInvalid())
        return a.Invalid();
      string paramValue1 = item.GetParameter(BuiltInParameter.RBS_REFERENCE_LINING_TYPE)?.AsString() ?? string.Empty;
      string str1 = item.GetParameter(BuiltInParameter.RBS_REFERENCE_LINING_THICKNESS)?.AsValueString() ?? string.Empty;
      Autodesk.Revit.DB.Parameter parameter = item.GetParameter(BuiltInParameter.RBS_CURVE_SURFACE_AREA);
      if (string.IsNullOrEmpty(paramValue1))
        return a.Invalid();
      a.Category = BuiltInCategory.OST_DuctLinings;
      a.SystemAbbr = "MCT";
      a.Name = $"明套q-{paramValue1}";
      a.Thickness = 0.0;
      a.Length = 0.0;
      a.Size = !string.IsNullOrEmpty(str1) ? paramValue1 + "×" + str1 : string.Empty;
      a.Quantity = this.GetDisplayValue(parameter);
      a.Unit = "m";
      return a;
    }

    private MaterialInfo SetPipeSystemInfo(Autodesk.Revit.DB.Element item, MaterialInfo a)
    {
      if (item == null)
        return a.Invalid();
      Autodesk.Revit.DB.Parameter parameter = item.GetParameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
      a.SystemType = parameter?.AsValueString() ?? string.Empty;
      // "NONE" is treated the same as having no system, so it is filtered and shown as empty.
      if (a.SystemType == "NONE")
        a.SystemType = string.Empty;
      // An empty selection lets every pipe system through; otherwise only systems in the selection
      // are kept, and an empty system type matches only if it was selected.
      if (this._materialSetting.SelectPipeSystem.Count != 0 && !this._materialSetting.SelectPipeSystem.Contains(a.SystemType))
        return a.Invalid();
      a.Quantity = 1.0;
      a.Unit = "套";
      return a;
    }

    private MaterialInfo PipeInsulationMaterial(
      Autodesk.Revit.DB.Element item,
      MaterialInfo a)
    {
      // Pipe insulation passes through the pipe system filter; duct insulation and lining use
      // ApplySystemType instead.
      a = this.SetPipeSystemInfo(item, a);
      if (a.IsInvalid())
        return a.Invalid();
      string paramValue1 = item.GetParameter(BuiltInParameter.RBS_REFERENCE_INSULATION_TYPE)?.AsString() ?? string.Empty;
      string str1 = item.GetParameter(BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS)?.AsValueString() ?? string.Empty;
      Autodesk.Revit.DB.Parameter parameter = item.GetParameter(BuiltInParameter.RBS_CURVE_SURFACE_AREA);
      if (string.IsNullOrEmpty(paramValue1))
        return a.Invalid();
      a.Category = BuiltInCategory.OST_PipeInsulations;
      a.SystemAbbr = "DF";
      a.Name = $"风管q-{paramValue1}";
      a.Thickness = 0.0;
      a.Length = 0.0;
      a.Size = !string.IsNullOrEmpty(str1) ? paramValue1 + "×" + str1 : string.Empty;
      a.Quantity = this.GetDisplayValue(parameter);
      a.Unit = "m";
      return a;
    }

    private MaterialInfo DistributionBoxMaterial(
      Autodesk.Revit.DB.Element item,
      MaterialInfo a)
    {
      if (item == null)
        return a.Invalid();
      Autodesk.Revit.DB.Parameter parameter1 = item.GetParameter("配电箱名");
      // A family parameter named "功率" takes precedence; the built-in apparent load is used only
      // when it is missing, and 0 is used when both are missing.
      Autodesk.Revit.DB.Parameter parameter2 = item.GetParameter("功率") ?? item.GetParameter(BuiltInParameter.RBS_ELEC_APPARENT_LOAD);
      string str1 = "名称：" + (parameter1?.AsString() ?? string.Empty);
      string str2 = string.Format("功率：{0}", this.GetDisplayValue(parameter2));
      a.Instance = item as FamilyInstance;
      // JoinLines drops empty parts, but both parts here always carry a prefix, so both lines are
      // always present.
      a.Installation = this.JoinLines(new string[2]{ str1, str2 });
      a.Quantity = 1.0;
      a.Unit = "套";
      return a;
    }

    private double GetSurfaceArea(Connector connector, XYZ location)
    {
      double num1 = 0.0;
      switch (connector.Shape)
      {
        case ConnectorProfileType.Round:
          // Round profile perimeter is 2πr; a radius of 0.5 ft gives about 3.14 ft.
          num1 = connector.Radius * 2.0 * Math.PI;
          break;
        case ConnectorProfileType.Rectangular:
          num1 = (connector.Width + connector.Height) * 2.0;
          break;
        case ConnectorProfileType.Oval:
          // Oval uses Ramanujan's ellipse perimeter with width and height as the axes; any other
          // shape leaves the perimeter at 0, so the area is 0.
          num1 = Math.PI * (3.0 * (connector.Width + connector.Height) / 2.0 - Math.Sqrt((3.0 * connector.Width + connector.Height) * (connector.Width + 3.0 * connector.Height)) / 2.0);
          break;
      }
      // Perimeter comes from connector sizes in feet; 0.3048 makes it metres before it is
      // multiplied by the metre length, so the result is in square metres.
      double num2 = num1 * 0.3048;
      // Revit internal lengths are in feet; 304.8 / 1000 turns feet into metres, so 10 ft gives
      // 3.048 m.
      double num3 = connector.Origin.DistanceTo(location) * 304.8 / 1000.0;
      return num2 * num3;
    }

    private double GetLength(Connector connector, XYZ location) => connector.Origin.DistanceTo(location) * 304.8 / 1000.0;

    private string JoinLines(params string[] arrString)
    {
      if (arrString == null || arrString.Length == 0)
        return string.Empty;
      // Null and empty entries are skipped, so no blank lines appear in the joined label.
      return string.Join(Environment.NewLine, arrString.Where(i => !string.IsNullOrEmpty(i)));
    }

    private double GetDisplayValue(Autodesk.Revit.DB.Parameter parameter)
    {
      return parameter == null ? 0.0 : UnitConvert.CovertFromAPI(UnitConvert.GetHYDisplayUnit(parameter), parameter.AsDouble());
    }

    private bool IsLessThan(double projectValue, double num, double limit)
    {
      // True when the difference from num is below limit; a negative difference always counts as
      // less.
      return projectValue - num < limit;
    }

    private MaterialGroupKey CreateRow(MaterialInfo i)
    {
      return new MaterialGroupKey(i, this._categoryIndexes, this._tableSetting.Cols);
    }

    private static double GetWireLength(ref WireScope i)
    {
      double num = 0.0;
      List<XYZ> wireVertexs = Assist.RevitVersionFuncs.getWireVertexs(i.Wire);
      Autodesk.Revit.DB.Electrical.WiringType wiringType = i.Wire.WiringType;
      if (wiringType == Autodesk.Revit.DB.Electrical.WiringType.Chamfer)
      {
        // Chamfer wires sum every segment between consecutive vertices; with one vertex the loop
        // does not run and the length is 0.
        for (int index = 0; index < wireVertexs.Count - 1; ++index)
          num += GetPlanDistance(wireVertexs[index], wireVertexs[index + 1]);
      }
      else
        num = GetPlanDistance(wireVertexs.First(), wireVertexs.Last());
      return num * 304.8 / 1000.0;
    }

    internal static double GetPlanDistance(XYZ a, XYZ b)
    {
      // Dropping Z from both points measures the distance in plan only, so rises between levels
      // add nothing to wire length.
      XYZ xyz1 = a.Subtract(XYZ.BasisZ * a.Z);
      XYZ xyz2 = b.Subtract(XYZ.BasisZ * b.Z);
      return xyz1.DistanceTo(xyz2);
    }
  }
}
