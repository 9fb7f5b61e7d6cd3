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
        private MaterialTableSetting D7VBWQ3LcH => _materialSetting;
        private Dictionary<BuiltInCategory, Func<Element, HXBWpwncSxi717egiD, IEnumerable<HXBWpwncSxi717egiD>>> qCsBnDKrtS => _statisticsHandlers;
        private List<int> GYOBpJnyRo => _numbers;
        private List<int> _llzIds => _numbers;
        private Dictionary<BuiltInCategory, int> wRCBlTtptB => _categoryIndexes;
        private TableSetting Fr5BL0jNWb => _tableSetting;

        private IEnumerable<HXBWpwncSxi717egiD> wmEBm7Y5YO(List<Element> elements) => CRwBpncXBy1(elements);
        private MaterialGroupKey efuB9RUFNa(HXBWpwncSxi717egiD item) => CreateRow(item);
        private HXBWpwncSxi717egiD CLnB6I38x5(Element element) => CreateStatisticsItem(element);
        private HXBWpwncSxi717egiD vyqBHRS0a5(Element element, HXBWpwncSxi717egiD stat) => ApplySystemType(element, stat);
        private HXBWpwncSxi717egiD SetBasicInfo(Element element, HXBWpwncSxi717egiD stat) => ApplySystemType(element, stat);
        private HXBWpwncSxi717egiD QInBvibooS(Element element, HXBWpwncSxi717egiD stat) => SetPipeSystemInfo(element, stat);
        private HXBWpwncSxi717egiD FillBaseInfo(Element element, HXBWpwncSxi717egiD stat) => SetPipeSystemInfo(element, stat);
        private HXBWpwncSxi717egiD ascB3EONc2(Element element, HXBWpwncSxi717egiD stat) => DuctInsulationMaterial(element, stat);
        private HXBWpwncSxi717egiD kfuBMovPAR(Element element, HXBWpwncSxi717egiD stat) => DuctLiningMaterial(element, stat);
        private HXBWpwncSxi717egiD K5wBAN9Cve(Element element, HXBWpwncSxi717egiD stat) => PipeInsulationMaterial(element, stat);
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
        private HXBWpwncSxi717egiD G3ZBQ4CLXI(Element element, HXBWpwncSxi717egiD stat)
        {
            stat = GetStats(element, stat).FirstOrDefault() ?? stat.g8HoVEuQ34();
            stat.Instance = element as FamilyInstance;
            return stat;
        }

        #region 各类别统计函数
        private IEnumerable<HXBWpwncSxi717egiD> zZMBBQasTL(Element e, HXBWpwncSxi717egiD s) => IbuBeJkvL6(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> fZGB4AS6EU(Element e, HXBWpwncSxi717egiD s) => NOtBCk9CoG(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> bscBiQSyk6(Element e, HXBWpwncSxi717egiD s) => InstanceStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> ph4BKyO3L2(Element e, HXBWpwncSxi717egiD s) => SizedInstanceStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> WYdBEfoQjh(Element e, HXBWpwncSxi717egiD s) => CurveStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> MevB0i3jLX(Element e, HXBWpwncSxi717egiD s) => PipeStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> T16BFNFbuj(Element e, HXBWpwncSxi717egiD s) => D7VBWQ3LcH.SelectCategory.Contains(BuiltInCategory.OST_PipeFitting) ? GetPipeFittingStats(e, s) : PipeFittingStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> joiBoiFmg8(Element e, HXBWpwncSxi717egiD s) => PipeInstanceStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> SHjBG7Ayna(Element e, HXBWpwncSxi717egiD s) => GetPipeStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> rNgBeRTfNl(Element e, HXBWpwncSxi717egiD s) => GetInstanceStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> rGKBc6KmPm(Element e, HXBWpwncSxi717egiD s) => PipeInstanceStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> CLVBJvb4T3(Element e, HXBWpwncSxi717egiD s) => PipeInstanceStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> pSfBxG1fi1(Element e, HXBWpwncSxi717egiD s) => new q(-2) { ey = this, ez = e, ex = s };
        private IEnumerable<HXBWpwncSxi717egiD> Nb6BPueODH(Element e, HXBWpwncSxi717egiD s) => new r(-2) { fb = this, fc = e, fa = s };
        private IEnumerable<HXBWpwncSxi717egiD> YGuBg7JHCY(Element e, HXBWpwncSxi717egiD s) => GetStats(e, s);
        private IEnumerable<HXBWpwncSxi717egiD> Fc7B1IAbte(Element e, HXBWpwncSxi717egiD s) => new t(-2) { fh = this, fj = e, fg = s };
        private IEnumerable<HXBWpwncSxi717egiD> GCnBtClfef(Element e, HXBWpwncSxi717egiD s) => new u(-2) { fo = this, fp = e, fn = s };
        private IEnumerable<HXBWpwncSxi717egiD> QmjBVDVnn1(Element e, HXBWpwncSxi717egiD s) => new v(-2) { ft = this, fu = e, fv = s };
        private IEnumerable<HXBWpwncSxi717egiD> YtRB2MntQk(Element e, HXBWpwncSxi717egiD s) => new w(-2) { fz = this, ga = e, gb = s };
        private IEnumerable<HXBWpwncSxi717egiD> y2YBXEgSpn(Element e, HXBWpwncSxi717egiD s) => new x(-2) { gf = this, gg = e, gh = s };
        private IEnumerable<HXBWpwncSxi717egiD> PXcBRvM2aJ(Element e, HXBWpwncSxi717egiD s) => new y(-2) { gl = this, gm = e, gn = s };
        private IEnumerable<HXBWpwncSxi717egiD> OYFBje0JDC(Element e, HXBWpwncSxi717egiD s) => new z(-2) { gr = this, gs = e, gt = s };
        private IEnumerable<HXBWpwncSxi717egiD> sjsBNolZlr(Element e, HXBWpwncSxi717egiD s) => new aa(-2) { gx = this, gy = e, gz = s };
        private IEnumerable<HXBWpwncSxi717egiD> GhBBZCoAtV(Element e, HXBWpwncSxi717egiD s) => new ab(-2) { hd = e, he = s };
        private IEnumerable<HXBWpwncSxi717egiD> TKyBq73w9E(Element e, HXBWpwncSxi717egiD s) => new ac(-2) { hj = this, hk = e, hi = s };
        private IEnumerable<HXBWpwncSxi717egiD> MwMByKKjbV(Element e, HXBWpwncSxi717egiD s) => new ad(-2) { ho = e, hp = s };
        private IEnumerable<HXBWpwncSxi717egiD> g2CBwASAVs(Element e, HXBWpwncSxi717egiD s) => new ae(-2) { hu = this, hv = e, ht = s };
        private IEnumerable<HXBWpwncSxi717egiD> TslBfEIrC3(Element e, HXBWpwncSxi717egiD s) => new af(-2) { hz = e, ia = s };
        #endregion

        /// <summary>
        /// 电气设备（配电箱）：一件一行，内容取自DistributionBoxMaterial
        /// </summary>
        private sealed partial class q
        {
            private int state;
            private HXBWpwncSxi717egiD current;
            private int initialThreadId;
            private HXBWpwncSxi717egiD stat;
            public HXBWpwncSxi717egiD ex;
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

            HXBWpwncSxi717egiD IEnumerator<HXBWpwncSxi717egiD>.Current => current;

            object IEnumerator.Current => current;

            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            IEnumerator<HXBWpwncSxi717egiD> IEnumerable<HXBWpwncSxi717egiD>.GetEnumerator()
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
        internal sealed partial class HXBWpwncSxi717egiD
        {
            /// <summary>
            /// 附加值（长度）
            /// </summary>
            public double Length { get; set; }

            public string FamilyName { get; set; }

            public string SystemAbbr { get; set; }

            public int Source => Status;

            public bool so5ogcT3q5() => IsMarked();
            public bool IsInvalid() => IsMarked();
            public HXBWpwncSxi717egiD g8HoVEuQ34() => Mark();
            public HXBWpwncSxi717egiD Invalid() => Mark();
            public void uQrorili1J(double value) => Length = value;
            public void SetExtraValue(double value) => Length = value;
            public double Ms5oucCqdP() => Length;
            public void JgaoqQfvlG(BuiltInCategory category) => Category = category;
            public void SetCategory(BuiltInCategory category) => Category = category;
            public BuiltInCategory VSVoZccwe2() => Category;
            public void hdDof48boq(string familyName) => FamilyName = familyName;
            public string HW0owJFPxk() => FamilyName;
            public void YM2okbdOvt(string label) => Installation = label;
            public void SetLabel(string label) => Installation = label;
            public void Update(string label) => Installation = label;
            public void IEGoI0uF3B(int status) => Status = status;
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
