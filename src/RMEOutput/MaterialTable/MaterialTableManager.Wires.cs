/*
 * Turns one Revit wire element into a single bill-of-materials record, written as a hand-built
 * one-shot enumerator. GetEnumerator hands out an instance whose element and stat are seeded from
 * the stored arguments. MoveNext then fills stat from the wire's circuit, type and size parameters
 * and from GetWireLength. It yields that record once and ends on the next call. Elements that are
 * not wires yield nothing.
 */
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB;
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.Collections;

namespace RMEOutput.MaterialTable
{
    /// <summary>
    /// 导出主材表
    /// </summary>
    internal partial class MaterialTableManager
    {
        /// <summary>
        /// Shape of a per-element collector: it takes an element and a MaterialInfo to fill, and
        /// returns the records produced for that element.
        /// </summary>
        private delegate System.Collections.Generic.IEnumerable<MaterialInfo> StatisticsCollector(Autodesk.Revit.DB.Element element, MaterialInfo stat);

        /// <summary>
        /// Holds the element cast to a wire so that it can be passed by ref to GetWireLength.
        /// </summary>
        private struct WireScope
        {
            public Autodesk.Revit.DB.Electrical.Wire Wire;
        }

        private sealed partial class WireIterator : System.Collections.Generic.IEnumerable<MaterialInfo>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<MaterialInfo>, System.IDisposable, System.Collections.IEnumerator
        {
            /// <summary>
            /// State 0 produces the record and moves to 1. State 1 ends the sequence, and -1 marks
            /// it finished. Every element therefore yields zero or one record.
            /// </summary>
            bool System.Collections.IEnumerator.MoveNext()
            {
                switch (state)
                {
                    case 0:
                        state = -1;
                        WireScope scope;
                        scope.Wire = element as Autodesk.Revit.DB.Electrical.Wire;
                        // Any non-wire element, including null, ends the sequence before anything
                        // is read or assigned.
                        if (scope.Wire == null)
                        {
                            return false;
                        }

                        var circuits = scope.Wire.GetParameter(BuiltInParameter.RBS_ELEC_WIRE_CIRCUITS);
                        var type = scope.Wire.GetParameter(BuiltInParameter.ELEM_TYPE_PARAM);
                        double length = GetWireLength(ref scope);
                        var size = scope.Wire.GetParameter(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14120));
                        // The name joins the circuits value, a fixed separator and the type value,
                        // with a missing type contributing an empty string.
                        stat.Name = (circuits.AsValueString() ?? string.Empty) + KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(5834) + (type?.AsValueString() ?? string.Empty);
                        stat.Quantity = length;
                        stat.Unit = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(13812);
                        // A fixed fallback text is used when the wire has no size parameter.
                        stat.Size = size?.AsValueString() ?? KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(6846);
                        stat.Status = 1;
                        current = stat;
                        state = 1;
                        return true;
                    // Any call after the record has been yielded returns false.
                    case 1:
                        state = -1;
                        return false;
                }
                return false;
            }

            MaterialInfo System.Collections.Generic.IEnumerator<MaterialInfo>.Current
            {
                get { return current; }
            }

            void System.Collections.IEnumerator.Reset()
            {
                // Restarting is not possible here; call GetEnumerator again to get a fresh pass.
                throw new System.NotSupportedException();
            }

            object System.Collections.IEnumerator.Current
            {
                get { return current; }
            }

            System.Collections.Generic.IEnumerator<MaterialInfo> System.Collections.Generic.IEnumerable<MaterialInfo>.GetEnumerator()
            {
                WireIterator enumerator;
                // State -2 marks an instance not yet enumerated. Only then, and only on the
                // creating thread, is this object reused. Any other caller gets a new instance at
                // state 0, so separate enumerations never share state.
                if (state == -2 && initialThreadId == System.Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = new WireIterator(0);
                }
                // Seeding from the stored arguments means each enumeration starts from the values
                // given at creation.
                enumerator.element = elementArgument;
                enumerator.stat = statArgument;
                return enumerator;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((System.Collections.Generic.IEnumerable<MaterialInfo>)this).GetEnumerator();
            }
        }
    }
}
