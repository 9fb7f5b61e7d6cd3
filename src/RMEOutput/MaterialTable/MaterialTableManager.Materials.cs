/*
 * Builds material table rows from Revit elements: duct insulation, duct lining, pipe insulation
 * and distribution boxes each fill a passed-in MaterialInfo or return its Invalid() form so the
 * element is dropped. Each builder first runs a system filter, either ApplySystemType or
 * SetPipeSystemInfo, and stops if that marks the record invalid. Only then does it read
 * parameters. Shared helpers convert Revit internal feet to metres for connector-based areas,
 * lengths and plan wire lengths. They also turn parameters into display-unit numbers and join
 * multi-line text.
 */
using Assist;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RMEOutput.MaterialTable
{
  internal partial class MaterialTableManager
  {
    /// <summary>
    /// Returns invalid if the system check fails or the insulation type is empty. Size joins type
    /// and thickness text, e.g. "A" and "25 mm" give "A×25 mm", and stays empty without a
    /// thickness. Quantity is the surface area in display units, or 0 when the area parameter is
    /// missing.
    /// </summary>
    private MaterialInfo DuctInsulationMaterial(
      Element item,
      MaterialInfo stat)
    {
      stat = this.ApplySystemType(item, stat);
      if (stat.IsInvalid())
        return stat.Invalid();
      string insulationType = item.GetParameter(BuiltInParameter.RBS_REFERENCE_INSULATION_TYPE)?.AsString() ?? string.Empty;
      string insulationThickness = item.GetParameter(BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS)?.AsValueString() ?? string.Empty;
      Parameter areaParameter = item.GetParameter(BuiltInParameter.RBS_CURVE_SURFACE_AREA);
      if (string.IsNullOrEmpty(insulationType))
        return stat.Invalid();
      stat.Category = BuiltInCategory.OST_DuctInsulations;
      stat.SystemAbbr = "CT";
      stat.Name = $"线槽q-{insulationType}";
      stat.Thickness = 0.0;
      stat.Length = 0.0;
      stat.Size = !string.IsNullOrEmpty(insulationThickness) ? insulationType + "×" + insulationThickness : string.Empty;
      stat.Quantity = this.GetDisplayValue(areaParameter);
      stat.Unit = "m";
      return stat;
    }

    /// <summary>
    /// Uses the same steps as DuctInsulationMaterial but reads the lining type and thickness
    /// parameters.
    /// </summary>
    private MaterialInfo DuctLiningMaterial(
      Element item,
      MaterialInfo stat)
    {
      stat = this.ApplySystemType(item, stat);
      if (stat.IsInvalid())
        return stat.Invalid();
      string liningType = item.GetParameter(BuiltInParameter.RBS_REFERENCE_LINING_TYPE)?.AsString() ?? string.Empty;
      string liningThickness = item.GetParameter(BuiltInParameter.RBS_REFERENCE_LINING_THICKNESS)?.AsValueString() ?? string.Empty;
      Parameter areaParameter = item.GetParameter(BuiltInParameter.RBS_CURVE_SURFACE_AREA);
      if (string.IsNullOrEmpty(liningType))
        return stat.Invalid();
      stat.Category = BuiltInCategory.OST_DuctLinings;
      stat.SystemAbbr = "MCT";
      stat.Name = $"明套q-{liningType}";
      stat.Thickness = 0.0;
      stat.Length = 0.0;
      stat.Size = !string.IsNullOrEmpty(liningThickness) ? liningType + "×" + liningThickness : string.Empty;
      stat.Quantity = this.GetDisplayValue(areaParameter);
      stat.Unit = "m";
      return stat;
    }

    /// <summary>
    /// A display value of "NONE" is cleared to empty so it can match an empty entry in the filter.
    /// An empty SelectPipeSystem list lets every system through. The Quantity and Unit set here are
    /// defaults that callers such as PipeInsulationMaterial overwrite.
    /// </summary>
    private MaterialInfo SetPipeSystemInfo(Element item, MaterialInfo stat)
    {
      if (item == null)
        return stat.Invalid();
      Parameter parameter = item.GetParameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
      stat.SystemType = parameter?.AsValueString() ?? string.Empty;
      if (stat.SystemType == "NONE")
        stat.SystemType = string.Empty;
      if (this._materialSetting.SelectPipeSystem.Count != 0 && !this._materialSetting.SelectPipeSystem.Contains(stat.SystemType))
        return stat.Invalid();
      stat.Quantity = 1.0;
      stat.Unit = "套";
      return stat;
    }

    private MaterialInfo PipeInsulationMaterial(
      Element item,
      MaterialInfo stat)
    {
      // Pipe insulation passes through the pipe system filter; duct insulation and lining use
      // ApplySystemType instead.
      stat = this.SetPipeSystemInfo(item, stat);
      if (stat.IsInvalid())
        return stat.Invalid();
      string insulationType = item.GetParameter(BuiltInParameter.RBS_REFERENCE_INSULATION_TYPE)?.AsString() ?? string.Empty;
      string insulationThickness = item.GetParameter(BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS)?.AsValueString() ?? string.Empty;
      Parameter areaParameter = item.GetParameter(BuiltInParameter.RBS_CURVE_SURFACE_AREA);
      if (string.IsNullOrEmpty(insulationType))
        return stat.Invalid();
      stat.Category = BuiltInCategory.OST_PipeInsulations;
      stat.SystemAbbr = "DF";
      stat.Name = $"风管q-{insulationType}";
      stat.Thickness = 0.0;
      stat.Length = 0.0;
      stat.Size = !string.IsNullOrEmpty(insulationThickness) ? insulationType + "×" + insulationThickness : string.Empty;
      stat.Quantity = this.GetDisplayValue(areaParameter);
      stat.Unit = "m";
      return stat;
    }

    private MaterialInfo DistributionBoxMaterial(
      Element item,
      MaterialInfo stat)
    {
      if (item == null)
        return stat.Invalid();
      Parameter nameParameter = item.GetParameter("配电箱名");
      // The named power parameter is tried first; the built-in apparent load parameter is only
      // used when it is missing.
      Parameter powerParameter = item.GetParameter("功率") ?? item.GetParameter(BuiltInParameter.RBS_ELEC_APPARENT_LOAD);
      string nameLine = "名称：" + (nameParameter?.AsString() ?? string.Empty);
      string powerLine = string.Format("功率：{0}", this.GetDisplayValue(powerParameter));
      stat.Instance = item as FamilyInstance;
      // Both lines carry a fixed prefix, so neither is ever empty and both always appear in the
      // joined text.
      stat.Installation = this.JoinLines(new string[2]{ nameLine, powerLine });
      stat.Quantity = 1.0;
      stat.Unit = "套";
      return stat;
    }

    /// <summary>
    /// Connector sizes and positions are in feet. The perimeter and the run length are each scaled
    /// to metres before multiplying. For example, radius 0.5 ft gives a perimeter of π ft ≈ 0.9576
    /// m, and 10 ft to the location gives 3.048 m, so the area is about 2.919 m².
    /// </summary>
    private double GetSurfaceArea(Connector connector, XYZ location)
    {
      double perimeter = 0.0;
      switch (connector.Shape)
      {
        case ConnectorProfileType.Round:
          perimeter = connector.Radius * 2.0 * Math.PI;
          break;
        case ConnectorProfileType.Rectangular:
          perimeter = (connector.Width + connector.Height) * 2.0;
          break;
        case ConnectorProfileType.Oval:
          // Oval uses Ramanujan's ellipse perimeter with width and height as the axes; any other
          // shape leaves the perimeter at 0, so the area is 0.
          perimeter = Math.PI * (3.0 * (connector.Width + connector.Height) / 2.0 - Math.Sqrt((3.0 * connector.Width + connector.Height) * (connector.Width + 3.0 * connector.Height)) / 2.0);
          break;
      }
      double perimeterMetres = perimeter * 0.3048;
      double lengthMetres = connector.Origin.DistanceTo(location) * 304.8 / 1000.0;
      return perimeterMetres * lengthMetres;
    }

    /// <summary>
    /// Uses the same feet-to-metres factor as GetSurfaceArea, since 304.8 / 1000 equals 0.3048.
    /// </summary>
    private double GetLength(Connector connector, XYZ location) => connector.Origin.DistanceTo(location) * 304.8 / 1000.0;

    private string JoinLines(params string[] arrString)
    {
      if (arrString == null || arrString.Length == 0)
        return string.Empty;
      // Null or empty entries are filtered out so the result has no blank lines.
      return string.Join(Environment.NewLine, arrString.Where(i => !string.IsNullOrEmpty(i)));
    }

    private double GetDisplayValue(Parameter parameter)
    {
      // A missing parameter counts as 0. Otherwise the internal API value is converted to the
      // display unit UnitConvert chooses for that parameter.
      return parameter == null ? 0.0 : UnitConvert.CovertFromAPI(UnitConvert.GetHYDisplayUnit(parameter), parameter.AsDouble());
    }

    private bool IsLessThan(double projectValue, double num, double limit)
    {
      // Returns true when the gap is under the limit, e.g. 10 − 9.5 = 0.5 < 1.
      return projectValue - num < limit;
    }

    private MaterialGroupKey CreateRow(MaterialInfo i)
    {
      return new MaterialGroupKey(i, this._categoryIndexes, this._tableSetting.Cols);
    }

    /// <summary>
    /// Chamfer wires sum the plan length of every segment. Other wiring types take only the
    /// straight plan distance from the first to the last vertex. For vertices (0,0), (3,0), (3,4)
    /// in feet, a chamfer wire gives 7 ft ≈ 2.134 m, and any other type gives 5 ft = 1.524 m.
    /// </summary>
    private static double GetWireLength(ref WireScope i)
    {
      double length = 0.0;
      List<XYZ> vertices = RevitVersionFuncs.getWireVertexs(i.Wire);
      WiringType wiringType = i.Wire.WiringType;
      if (wiringType == WiringType.Chamfer)
      {
        for (int index = 0; index < vertices.Count - 1; ++index)
          length += GetPlanDistance(vertices[index], vertices[index + 1]);
      }
      else
        length = GetPlanDistance(vertices.First(), vertices.Last());
      return length * 304.8 / 1000.0;
    }

    /// <summary>
    /// Both points are flattened to Z = 0 so height changes add nothing, e.g. (0,0,0) to (3,4,10)
    /// gives 5.
    /// </summary>
    internal static double GetPlanDistance(XYZ a, XYZ b)
    {
      XYZ planA = a.Subtract(XYZ.BasisZ * a.Z);
      XYZ planB = b.Subtract(XYZ.BasisZ * b.Z);
      return planA.DistanceTo(planB);
    }
  }
}
