using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace RMEOutput.MaterialTable
{
    /// <summary>
    /// 材料统计类的同名成员：混淆名与可读名指向同一实现
    /// </summary>
    internal partial class MaterialTableManager
    {
        private IEnumerable<MaterialInfo> wmEBm7Y5YO(List<Element> elements) => CRwBpncXBy1(elements);
        private MaterialGroupKey efuB9RUFNa(MaterialInfo item) => CreateRow(item);
        private MaterialInfo CLnB6I38x5(Element element) => CreateStatisticsItem(element);
        private MaterialInfo vyqBHRS0a5(Element element, MaterialInfo stat) => ApplySystemType(element, stat);
        private MaterialInfo SetBasicInfo(Element element, MaterialInfo stat) => ApplySystemType(element, stat);
        private MaterialInfo QInBvibooS(Element element, MaterialInfo stat) => SetPipeSystemInfo(element, stat);
        private MaterialInfo FillBaseInfo(Element element, MaterialInfo stat) => SetPipeSystemInfo(element, stat);
        private MaterialInfo ascB3EONc2(Element element, MaterialInfo stat) => DuctInsulationMaterial(element, stat);
        private MaterialInfo kfuBMovPAR(Element element, MaterialInfo stat) => DuctLiningMaterial(element, stat);
        private MaterialInfo K5wBAN9Cve(Element element, MaterialInfo stat) => PipeInsulationMaterial(element, stat);
        private double sw6BYWldN9(Parameter parameter) => GetDisplayValue(parameter);
        private double GetParameterValue(Parameter parameter) => GetDisplayValue(parameter);
        private string d2JB7MhlE6(string[] lines) => JoinLines(lines);
        private string CreateKeyValue(string[] lines) => JoinLines(lines);
        private double dUkBUAqmhm(Connector connector, XYZ location) => GetLength(connector, location);
        private double CKSBsQbYJA(Connector connector, XYZ location) => GetSurfaceArea(connector, location);
        private static double UblBdMTRhp(ref WireScope scope) => GetWireLength(ref scope);
        private bool IsEqual(double a, double b, double tolerance) => Math.Abs(a - b) < tolerance;

        /// <summary>
        /// 电气构件基本信息：一件一行，标注取自GetStats，图例取构件实例
        /// </summary>
        private MaterialInfo G3ZBQ4CLXI(Element element, MaterialInfo stat)
        {
            stat = GetStats(element, stat).FirstOrDefault() ?? stat.Invalid();
            stat.Instance = element as FamilyInstance;
            return stat;
        }

        #region 各类别统计函数
        private IEnumerable<MaterialInfo> zZMBBQasTL(Element e, MaterialInfo s) => IbuBeJkvL6(e, s);
        private IEnumerable<MaterialInfo> fZGB4AS6EU(Element e, MaterialInfo s) => NOtBCk9CoG(e, s);
        private IEnumerable<MaterialInfo> bscBiQSyk6(Element e, MaterialInfo s) => InstanceStats(e, s);
        private IEnumerable<MaterialInfo> ph4BKyO3L2(Element e, MaterialInfo s) => SizedInstanceStats(e, s);
        private IEnumerable<MaterialInfo> WYdBEfoQjh(Element e, MaterialInfo s) => CurveStats(e, s);
        private IEnumerable<MaterialInfo> MevB0i3jLX(Element e, MaterialInfo s) => PipeStats(e, s);
        private IEnumerable<MaterialInfo> T16BFNFbuj(Element e, MaterialInfo s) => _materialSetting.SelectCategory.Contains(BuiltInCategory.OST_PipeFitting) ? GetPipeFittingStats(e, s) : PipeFittingStats(e, s);
        private IEnumerable<MaterialInfo> joiBoiFmg8(Element e, MaterialInfo s) => PipeInstanceStats(e, s);
        private IEnumerable<MaterialInfo> SHjBG7Ayna(Element e, MaterialInfo s) => GetPipeStats(e, s);
        private IEnumerable<MaterialInfo> rNgBeRTfNl(Element e, MaterialInfo s) => GetInstanceStats(e, s);
        private IEnumerable<MaterialInfo> rGKBc6KmPm(Element e, MaterialInfo s) => PipeInstanceStats(e, s);
        private IEnumerable<MaterialInfo> CLVBJvb4T3(Element e, MaterialInfo s) => PipeInstanceStats(e, s);
        private IEnumerable<MaterialInfo> pSfBxG1fi1(Element e, MaterialInfo s) => new q(-2) { ey = this, ez = e, ex = s };
        private IEnumerable<MaterialInfo> Nb6BPueODH(Element e, MaterialInfo s) => new r(-2) { fb = this, fc = e, fa = s };
        private IEnumerable<MaterialInfo> YGuBg7JHCY(Element e, MaterialInfo s) => GetStats(e, s);
        private IEnumerable<MaterialInfo> Fc7B1IAbte(Element e, MaterialInfo s) => new t(-2) { fh = this, fj = e, fg = s };
        private IEnumerable<MaterialInfo> GCnBtClfef(Element e, MaterialInfo s) => new u(-2) { fo = this, fp = e, fn = s };
        private IEnumerable<MaterialInfo> QmjBVDVnn1(Element e, MaterialInfo s) => new v(-2) { ft = this, fu = e, fv = s };
        private IEnumerable<MaterialInfo> YtRB2MntQk(Element e, MaterialInfo s) => new w(-2) { fz = this, ga = e, gb = s };
        private IEnumerable<MaterialInfo> y2YBXEgSpn(Element e, MaterialInfo s) => new x(-2) { gf = this, gg = e, gh = s };
        private IEnumerable<MaterialInfo> PXcBRvM2aJ(Element e, MaterialInfo s) => new y(-2) { gl = this, gm = e, gn = s };
        private IEnumerable<MaterialInfo> OYFBje0JDC(Element e, MaterialInfo s) => new z(-2) { gr = this, gs = e, gt = s };
        private IEnumerable<MaterialInfo> sjsBNolZlr(Element e, MaterialInfo s) => new aa(-2) { gx = this, gy = e, gz = s };
        private IEnumerable<MaterialInfo> GhBBZCoAtV(Element e, MaterialInfo s) => new ab(-2) { hd = e, he = s };
        private IEnumerable<MaterialInfo> TKyBq73w9E(Element e, MaterialInfo s) => new ac(-2) { hj = this, hk = e, hi = s };
        private IEnumerable<MaterialInfo> MwMByKKjbV(Element e, MaterialInfo s) => new ad(-2) { ho = e, hp = s };
        private IEnumerable<MaterialInfo> g2CBwASAVs(Element e, MaterialInfo s) => new ae(-2) { hu = this, hv = e, ht = s };
        private IEnumerable<MaterialInfo> TslBfEIrC3(Element e, MaterialInfo s) => new af(-2) { hz = e, ia = s };
        #endregion

        /// <summary>
        /// 电气设备（配电箱）：一件一行，内容取自DistributionBoxMaterial
        /// </summary>
        private sealed partial class q
        {
            private int state;
            private MaterialInfo current;
            private int initialThreadId;
            private MaterialInfo stat;
            public MaterialInfo ex;
            public MaterialTableManager ey;
            private Element element;
            public Element ez;

            public q(int i)
            {
                state = i;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            void IDisposable.Dispose()
            {
            }

            bool IEnumerator.MoveNext()
            {
                if (state != 0)
                {
                    state = -1;
                    return false;
                }
                state = -1;
                current = ey.DistributionBoxMaterial(element, stat);
                state = 1;
                return true;
            }

            MaterialInfo IEnumerator<MaterialInfo>.Current => current;

            object IEnumerator.Current => current;

            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
            {
                q i;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    i = this;
                }
                else
                {
                    i = new q(0) { ey = ey };
                }
                i.element = ez;
                i.stat = ex;
                return i;
            }
        }

        /// <summary>
        /// 统计行的同名成员
        /// </summary>
        internal sealed partial class MaterialInfo
        {
            /// <summary>
            /// 附加值（长度）
            /// </summary>
            public double Length { get; set; }

            public string FamilyName { get; set; }

            public string SystemAbbr { get; set; }

            public int Source => Status;

            public bool IsInvalid() => IsMarked();
            public MaterialInfo Invalid() => Mark();
            public void SetExtraValue(double value) => Length = value;
            public void SetCategory(BuiltInCategory category) => Category = category;
            public void SetLabel(string label) => Installation = label;
            public void Update(string label) => Installation = label;
            public void SetSystemAbbr(string abbr) => SystemAbbr = abbr;
            public string GetName() => Name;
        }

        private partial struct MaterialGroupKey
        {
            private int dIiocW4Nap; private BuiltInCategory oOAoJrNGis; private string Q4ZoQlsI9Z, fGOoet395y, I4QoNL8H8d, sM5o1h4pE3, YhHoPSJSkI; private double uAGoxj5L7O;
        }
    }

    internal static class StringPool
    {
        public static string Get(int id) => KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(id);
    }
}
