/*
 * Adds per-category statistics functions to the material table manager. Each takes an element and
 * a template row and returns a lazy sequence of MaterialInfo rows. Pipe fittings are routed by the
 * category setting; the other categories return an iterator created in state -2, with the element
 * and row stored as arguments. The electrical equipment iterator yields exactly one row, built by
 * DistributionBoxMaterial. The file also adds Length, FamilyName, SystemAbbr and Source to
 * MaterialInfo and declares the fields of MaterialGroupKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace RMEOutput.MaterialTable
{
    /// <summary>
    /// 材料统计类：各类别统计函数与统计行的附加成员
    /// </summary>
    internal partial class MaterialTableManager
    {
        /// <summary>
        /// The comparison is strict, so a difference equal to the tolerance counts as unequal:
        /// IsEqual(1.0, 1.5, 0.5) is false.
        /// </summary>
        private bool IsEqual(double a, double b, double tolerance) => Math.Abs(a - b) < tolerance;

        /// <summary>
        /// 电气构件基本信息：一件一行，标注取自GetStats，图例取构件实例
        /// </summary>
        private MaterialInfo SetElectricalInfo(Element element, MaterialInfo stat)
        {
            // Keeps only the first row from GetStats and falls back to the passed row's Invalid()
            // result when there is none. The element is then attached as the legend instance,
            // which is null when it is not a FamilyInstance.
            stat = GetStats(element, stat).FirstOrDefault() ?? stat.Invalid();
            stat.Instance = element as FamilyInstance;
            return stat;
        }

        #region 各类别统计函数
        /// <summary>
        /// When the selected categories include OST_PipeFitting, GetPipeFittingStats is used;
        /// otherwise PipeFittingStats is used.
        /// </summary>
        private IEnumerable<MaterialInfo> SelectPipeFittingStats(Element e, MaterialInfo s) => _materialSetting.SelectCategory.Contains(BuiltInCategory.OST_PipeFitting) ? GetPipeFittingStats(e, s) : PipeFittingStats(e, s);
        /// <summary>
        /// State -2 marks an enumerable that has not been enumerated yet. elementArgument and
        /// statArgument hold the inputs until GetEnumerator copies them.
        /// </summary>
        private IEnumerable<MaterialInfo> ElectricalEquipmentStats(Element e, MaterialInfo s) => new ElectricalEquipmentIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> LightingFixtureStats(Element e, MaterialInfo s) => new LightingFixtureIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> ElectricalFixtureStats(Element e, MaterialInfo s) => new ElectricalFixtureIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> FireAlarmDeviceStats(Element e, MaterialInfo s) => new FireAlarmDeviceIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> DataDeviceStats(Element e, MaterialInfo s) => new DataDeviceIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> CommunicationDeviceStats(Element e, MaterialInfo s) => new CommunicationDeviceIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> TelephoneDeviceStats(Element e, MaterialInfo s) => new TelephoneDeviceIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> SecurityDeviceStats(Element e, MaterialInfo s) => new SecurityDeviceIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> NurseCallDeviceStats(Element e, MaterialInfo s) => new NurseCallDeviceIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> GenericModelStats(Element e, MaterialInfo s) => new GenericModelIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        /// <summary>
        /// The cable tray, conduit and wire iterators are built without manager, so only the
        /// element and the row reach them.
        /// </summary>
        private IEnumerable<MaterialInfo> CableTrayStats(Element e, MaterialInfo s) => new CableTrayIterator(-2) { elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> CableTrayFittingStats(Element e, MaterialInfo s) => new CableTrayFittingIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> ConduitStats(Element e, MaterialInfo s) => new ConduitIterator(-2) { elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> ConduitFittingStats(Element e, MaterialInfo s) => new ConduitFittingIterator(-2) { manager = this, elementArgument = e, statArgument = s };
        private IEnumerable<MaterialInfo> WireStats(Element e, MaterialInfo s) => new WireIterator(-2) { elementArgument = e, statArgument = s };
        #endregion

        /// <summary>
        /// 电气设备（配电箱）：一件一行，内容取自DistributionBoxMaterial
        /// </summary>
        private sealed partial class ElectricalEquipmentIterator
        {
            /// <summary>
            /// State values: -2 is a fresh enumerable, 0 is an enumerator ready to yield, 1 means
            /// its single row has been given, and -1 means finished.
            /// </summary>
            private int state;
            private MaterialInfo current;
            /// <summary>
            /// Records the creating thread so that GetEnumerator reuses this object only on that
            /// thread.
            /// </summary>
            private int initialThreadId;
            private MaterialInfo stat;
            /// <summary>
            /// The public fields are the inputs kept for every GetEnumerator call; the private stat
            /// and element are the copies that one enumerator actually reads.
            /// </summary>
            public MaterialInfo statArgument;
            public MaterialTableManager manager;
            private Element element;
            public Element elementArgument;

            public ElectricalEquipmentIterator(int i)
            {
                state = i;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            void IDisposable.Dispose()
            {
            }

            /// <summary>
            /// From state 0 the state is set to -1 before calling DistributionBoxMaterial, so an
            /// exception leaves the enumerator finished. The row is then stored and the state moves
            /// to 1, and every later call returns false.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                if (state != 0)
                {
                    state = -1;
                    return false;
                }
                state = -1;
                current = manager.DistributionBoxMaterial(element, stat);
                state = 1;
                return true;
            }

            MaterialInfo IEnumerator<MaterialInfo>.Current => current;

            object IEnumerator.Current => current;

            /// <summary>
            /// Restarting is not supported; call GetEnumerator again to get a new pass.
            /// </summary>
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// The first enumeration on the creating thread reuses this object, moving it from -2
            /// to 0. Later calls, or calls from another thread, get a new iterator in state 0 that
            /// shares the manager, so each pass yields its own single row.
            /// </summary>
            IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
            {
                ElectricalEquipmentIterator i;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    i = this;
                }
                else
                {
                    i = new ElectricalEquipmentIterator(0) { manager = manager };
                }
                // The arguments are copied on both paths, so a reused object and a new one read
                // the same element and row.
                i.element = elementArgument;
                i.stat = statArgument;
                return i;
            }
        }

        /// <summary>
        /// 统计行的附加成员
        /// </summary>
        internal sealed partial class MaterialInfo
        {
            /// <summary>
            /// 附加值（长度）
            /// </summary>
            public double Length { get; set; }

            public string FamilyName { get; set; }

            public string SystemAbbr { get; set; }

            /// <summary>
            /// Source is a read-only view of Status.
            /// </summary>
            public int Source => Status;

        }

        private partial struct MaterialGroupKey
        {
            private int order;
            private BuiltInCategory category;
            private string name, systemType, size, unit, installation;
            private double thickness;
        }
    }

    internal static class StringPool
    {
        public static string Get(int id) => KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(id);
    }
}
