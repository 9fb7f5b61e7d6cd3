/*
 * Holds the settings of one loop in an electric system diagram: an index plus string properties
 * for breaker names and types, lay mode, phase sequence, polarity, protector, use and wire type.
 * The constructor fills defaults for some of them. Clone makes an independent copy through a
 * Newtonsoft.Json round trip, so only what that serializer writes and reads is carried over.
 */
using Newtonsoft.Json;
using System;

namespace RMEOutput.ElectricDiagram
{
    /// <summary>
    /// 回路信息
    /// </summary>
    public class ElectricSystemDiagramLoopInfo : ICloneable
    {
        private int _loopIndex;
        public int LoopIndex
        {
            get => _loopIndex;
            set => _loopIndex = value;
        }

        private string _outBreakerName1;
        public string OutBreakerName1
        {
            get => _outBreakerName1;
            set => _outBreakerName1 = value;
        }

        private string _outBreakerName2;
        
        public string OutBreakerName2
        {
            get => _outBreakerName2;
            set => _outBreakerName2 = value;
        }

        private string _outBreakerName3;
        public string OutBreakerName3
        {
            get => _outBreakerName3;
            set => _outBreakerName3 = value;
        }

        private string _outBreakerType1;
        public string OutBreakerType1
        {
            get => _outBreakerType1;
            set => _outBreakerType1 = value;
        }

        private string _outBreakerType2;
        public string OutBreakerType2
        {
            get => _outBreakerType2;
            set => _outBreakerType2 = value;
        }

        private string _outBreakerType3;
        public string OutBreakerType3
        {
            get => _outBreakerType3;
            set => _outBreakerType3 = value;
        }

        private string _layMode;
        public string LayMode
        {
            get => _layMode;
            set => _layMode = value;
        }

        private string _loopName;
        public string LoopName
        {
            get => _loopName;
            set => _loopName = value;
        }

        private string _phaseSequence;
        public string PhaseSequence
        {
            get => _phaseSequence;
            set => _phaseSequence = value;
        }

        private string _polar;
        public string Polar
        {
            get => _polar;
            set => _polar = value;
        }

        private string _protector;
        public string Protector
        {
            get => _protector;
            set => _protector = value;
        }

        private string _using;
        public string Using
        {
            get => _using;
            set => _using = value;
        }

        private string _wireType;
        public string WireType
        {
            get => _wireType;
            set => _wireType = value;
        }

        /// <summary>
        /// Nine string properties get defaults; LoopIndex starts at 0, and LoopName, PhaseSequence,
        /// Polar and Using start null.
        /// </summary>
        public ElectricSystemDiagramLoopInfo()
        {
            OutBreakerName1 = "无";
            OutBreakerName2 = "";
            OutBreakerName3 = "";
            OutBreakerType1 = "塑料外壳式断路器";
            OutBreakerType2 = "热磁式断路器";
            OutBreakerType3 = "热磁式断路器";
            LayMode = "元件无线";
            Protector = "L2/N/PE";
            WireType = "自动转换开关电器";
        }
        /// <summary>
        /// The explicit interface member returns the typed Clone, so callers through ICloneable get
        /// the same copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
        public ElectricSystemDiagramLoopInfo Clone()
        {
            // Deserializing runs the parameterless constructor and then overwrites its defaults
            // with the serialized values, nulls included, so the copy matches the source rather
            // than the defaults.
            string serialize = JsonConvert.SerializeObject(this);
            return JsonConvert.DeserializeObject<ElectricSystemDiagramLoopInfo>(serialize);
        }
    }
}
