/*
 * Builds single-entry sequences that each turn one Revit element into one MaterialInfo entry for
 * the material table. Each nested class is both the sequence and its enumerator. GetEnumerator
 * either reuses the object, when its state is -2 and the call comes on the thread that created it,
 * or makes a fresh copy with state 0; in both cases it copies element and stat from the public
 * argument fields. The first MoveNext passes the element and entry through the manager's
 * SetElectricalInfo. The lighting, electrical fixture and fire alarm variants also build Size text
 * with the manager's JoinLines, while the data, communication, telephone and security variants
 * yield the SetElectricalInfo result unchanged.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using WelviVio.Revit;
using System;
using System.Collections;
using System.Collections.Generic;

namespace RMEOutput.MaterialTable
{
    internal partial class MaterialTableManager
    {
        private sealed partial class ElectricalEquipmentIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Non-generic entry point for this part of ElectricalEquipmentIterator. It forwards to
            /// the generic GetEnumerator, so both foreach styles get the same reuse-or-copy
            /// handling.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                // The cast selects the explicitly implemented generic interface method. Calling
                // GetEnumerator on this without the cast would resolve back to this same
                // non-generic method.
                return ((IEnumerable<MaterialInfo>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Yields one entry for a lighting element. Size gets the calculated size as stored text
        /// plus one more named parameter as display text.
        /// </summary>
        private sealed class LightingFixtureIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Step counter for MoveNext: 0 means ready to run the single step, 1 means the entry
            /// has been yielded, and -1 means finished. -2 is the only value on which GetEnumerator
            /// reuses this object instead of creating a new one.
            /// </summary>
            private int state;

            /// <summary>
            /// Last yielded entry, read by both Current properties. Until the first successful
            /// MoveNext it holds the type's default value.
            /// </summary>
            private MaterialInfo current;

            /// <summary>
            /// Thread that ran the constructor. GetEnumerator hands out this same object only on
            /// that thread, so a call from another thread gets a separate instance with its own
            /// state.
            /// </summary>
            private int initialThreadId;

            /// <summary>
            /// Working entry for one enumeration. It is loaded from statArgument by GetEnumerator
            /// and then replaced by the SetElectricalInfo result before Size is written.
            /// </summary>
            private MaterialInfo stat;

            /// <summary>
            /// Entry supplied by the creator. It is copied into stat on every GetEnumerator call,
            /// so each enumeration starts from the value present at that moment.
            /// </summary>
            public MaterialInfo statArgument;

            /// <summary>
            /// Owner whose SetElectricalInfo and JoinLines do the work. It must be set before
            /// MoveNext runs step 0, because step 0 calls members on it; GetEnumerator copies it
            /// into any fresh instance.
            /// </summary>
            public MaterialTableManager manager;

            /// <summary>
            /// Element read by MoveNext. It is taken from elementArgument only inside
            /// GetEnumerator, so MoveNext on an object that never went through GetEnumerator has no
            /// element unless one was set some other way.
            /// </summary>
            private Autodesk.Revit.DB.Element element;

            public Autodesk.Revit.DB.Element elementArgument;

            /// <summary>
            /// The state passed in decides how the object behaves. With -2 the object waits for
            /// GetEnumerator, and with 0 it is ready for MoveNext. GetEnumerator itself passes 0
            /// when it creates a copy.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            public LightingFixtureIterator(int i)
            {
                // Called before any field is set, in every constructor in this file.
                v7yKV2PUL4eNll4Pv5g.FM8O6pPngsegG0eSkvQ.wPr0OXyzkRDsR();
                state = i;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            /// <summary>
            /// Holds nothing to release. Dispose leaves state unchanged, so it neither stops nor
            /// restarts the sequence.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            /// <summary>
            /// Runs the whole sequence in at most two calls. Traced: after GetEnumerator state is
            /// 0, and the first call builds the entry and returns true with state 1. The second
            /// call returns false with state -1, and any later call falls through to the final
            /// return false.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                int i = state;
                // Local copy of the owner used for both calls in step 0.
                MaterialTableManager owner = manager;
                Parameter first;
                Parameter second;
                switch (i)
                {
                    case 0:
                        // State is set to -1 before any work. If SetElectricalInfo or a parameter
                        // read throws, the object is left finished, and a later MoveNext returns
                        // false instead of repeating the step.
                        state = -1;
                        // SetElectricalInfo takes the incoming entry and returns the one that is used
                        // from here on. The Size text below is written to the returned entry, not
                        // to the entry that was passed in.
                        stat = owner.SetElectricalInfo(element, stat);
                        // The calculated size is read with AsString below. Its stored text is
                        // therefore used as-is, without unit formatting.
                        first = element.GetParameter(BuiltInParameter.RBS_CALCULATED_SIZE);
                        // Looked up by name. Its value is read with AsValueString below, so it
                        // comes out in the document's display formatting.
                        second = element.GetParameter(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14028));
                        // Each part is a fixed prefix followed by the parameter text. A missing
                        // parameter adds only its prefix, never a null, so JoinLines always
                        // receives two non-null strings.
                        stat.Size = owner.JoinLines(new string[] { KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14040) + (first?.AsString() ?? string.Empty), KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14054) + (second?.AsValueString() ?? string.Empty) });
                        // Publishes the finished entry through Current. Current must be set before
                        // returning true, because callers read it right after MoveNext succeeds.
                        current = stat;
                        // Moving to 1 makes the next MoveNext end the sequence. This limits the
                        // sequence to exactly one entry.
                        state = 1;
                        return true;
                    case 1:
                        // Ends the sequence. Any further call also lands on the final return
                        // false, because -1 matches no case.
                        state = -1;
                        return false;
                }
                // Reached for state -1, and for -2 when MoveNext is called without a prior
                // GetEnumerator. In both cases the sequence reports no entries.
                return false;
            }

            /// <summary>
            /// Returns the stored entry without recomputing it, so repeated reads after one
            /// MoveNext give the same object.
            /// </summary>
            MaterialInfo IEnumerator<MaterialInfo>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Restarting is not possible on the enumerator. To enumerate again, call GetEnumerator
            /// on the sequence, which produces a fresh instance because state is no longer -2.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Same value as the generic Current, returned as object for non-generic callers.
            /// </summary>
            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Enumerating the same sequence twice runs SetElectricalInfo twice. The first call
            /// reuses this object with state 0, and later calls find state is no longer -2 and
            /// build new instances from the argument fields.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            IEnumerator<MaterialInfo> System.Collections.Generic.IEnumerable<MaterialInfo>.GetEnumerator()
            {
                LightingFixtureIterator i;
                // Both conditions must hold for reuse. The object is still unstarted (state -2),
                // and the caller is on the creating thread.
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    i = this;
                }
                else
                {
                    // The copy starts at state 0 and gets the same owner. Its element and stat are
                    // filled in just below, like those of the reused object.
                    i = new LightingFixtureIterator(0);
                    i.manager = manager;
                }

                // Arguments are copied for both the reused object and a fresh copy. Changing
                // elementArgument or statArgument afterwards affects only enumerators obtained
                // after that change.
                i.element = elementArgument;
                i.stat = statArgument;
                return i;
            }

            /// <summary>
            /// Non-generic form, routed through the generic GetEnumerator so the reuse-or-copy rule
            /// is the same.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<MaterialInfo>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Single-entry sequence like LightingFixtureIterator, but both size parts come from named parameters and both
        /// are read with AsValueString. Their text therefore follows the document's display units.
        /// </summary>
        private sealed class ElectricalFixtureIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Same state values as in LightingFixtureIterator: 0 ready, 1 yielded, -1 finished,
            /// and -2 waiting for GetEnumerator.
            /// </summary>
            private int state;

            private MaterialInfo current;

            private int initialThreadId;

            /// <summary>
            /// Working entry, replaced by the SetElectricalInfo result before Size is set.
            /// </summary>
            private MaterialInfo stat;

            public MaterialInfo statArgument;

            /// <summary>
            /// Must be set before step 0 runs, because MoveNext calls SetElectricalInfo and
            /// JoinLines on it.
            /// </summary>
            public MaterialTableManager manager;

            private Autodesk.Revit.DB.Element element;

            public Autodesk.Revit.DB.Element elementArgument;

            [System.Diagnostics.DebuggerHidden]
            public ElectricalFixtureIterator(int i)
            {
                // Same start-up as the other iterators: the given state, then the creating thread
                // id, which GetEnumerator compares on reuse.
                v7yKV2PUL4eNll4Pv5g.FM8O6pPngsegG0eSkvQ.wPr0OXyzkRDsR();
                state = i;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            /// <summary>
            /// One step yields one entry, the second call returns false, and any other state
            /// returns false.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                int i = state;
                MaterialTableManager owner = manager;
                Parameter first;
                Parameter second;
                switch (i)
                {
                    case 0:
                        // Marked finished first, so an exception thrown while building the entry
                        // does not let a later call run the step again.
                        state = -1;
                        // Size below is written to the entry returned here.
                        stat = owner.SetElectricalInfo(element, stat);
                        // Both size parts here are looked up by name, unlike the lighting variant,
                        // which reads one built-in parameter.
                        first = element.GetParameter(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14068));
                        second = element.GetParameter(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14080));
                        // Same layout as in LightingFixtureIterator. A null parameter leaves only its prefix, and the
                        // order of the two parts is fixed by the array.
                        stat.Size = owner.JoinLines(new string[] { KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14092) + (first?.AsValueString() ?? string.Empty), KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14106) + (second?.AsValueString() ?? string.Empty) });
                        // Exposed through Current before returning true.
                        current = stat;
                        // The next MoveNext sees 1 and ends the sequence.
                        state = 1;
                        return true;
                    case 1:
                        state = -1;
                        return false;
                }
                // Covers -1 after completion and -2 before GetEnumerator.
                return false;
            }

            MaterialInfo IEnumerator<MaterialInfo>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Reset cannot restart the sequence. A new enumerator has to come from GetEnumerator.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Reuses this object only when state is -2 and the caller is on the creating thread.
            /// Otherwise it creates a copy with state 0 and the same manager.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            IEnumerator<MaterialInfo> System.Collections.Generic.IEnumerable<MaterialInfo>.GetEnumerator()
            {
                ElectricalFixtureIterator i;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    i = this;
                }
                else
                {
                    i = new ElectricalFixtureIterator(0);
                    i.manager = manager;
                }

                // The arguments are copied at this moment, so each enumerator works on the element
                // and entry that were set when it was obtained.
                i.element = elementArgument;
                i.stat = statArgument;
                return i;
            }

            [System.Diagnostics.DebuggerHidden]
            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<MaterialInfo>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Same steps as LightingFixtureIterator: the calculated size read as a string, plus the same second named
        /// parameter with the same prefixes. A change to the size text in one of these two classes
        /// has to be made in the other as well.
        /// </summary>
        private sealed class FireAlarmDeviceIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Step counter with the same meaning as in the other iterators. After one yielded
            /// entry it moves to 1, and then to -1.
            /// </summary>
            private int state;

            private MaterialInfo current;

            private int initialThreadId;

            private MaterialInfo stat;

            public MaterialInfo statArgument;

            public MaterialTableManager manager;

            private Autodesk.Revit.DB.Element element;

            public Autodesk.Revit.DB.Element elementArgument;

            [System.Diagnostics.DebuggerHidden]
            public FireAlarmDeviceIterator(int i)
            {
                // Runs before state and the thread id are set.
                v7yKV2PUL4eNll4Pv5g.FM8O6pPngsegG0eSkvQ.wPr0OXyzkRDsR();
                state = i;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            /// <summary>
            /// Yields one entry on the first call and false afterwards, following the same path as
            /// LightingFixtureIterator.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                int i = state;
                MaterialTableManager owner = manager;
                Parameter first;
                Parameter second;
                switch (i)
                {
                    case 0:
                        // Finished before any work, so a failure in the step below cannot be
                        // retried by calling MoveNext again.
                        state = -1;
                        // The Size line below uses the returned entry, not the one passed in.
                        stat = owner.SetElectricalInfo(element, stat);
                        // Built-in calculated size, stored as text and read with AsString, so it
                        // is used without unit formatting.
                        first = element.GetParameter(BuiltInParameter.RBS_CALCULATED_SIZE);
                        // Same name lookup as in LightingFixtureIterator; the value is read with
                        // AsValueString.
                        second = element.GetParameter(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14028));
                        // Must stay in step with the matching line in LightingFixtureIterator, because both build the
                        // Size text for their entries in the same way.
                        stat.Size = owner.JoinLines(new string[] { KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14040) + (first?.AsString() ?? string.Empty), KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(14054) + (second?.AsValueString() ?? string.Empty) });
                        // Made visible through Current before returning true.
                        current = stat;
                        state = 1;
                        return true;
                    case 1:
                        state = -1;
                        return false;
                }
                // Default path for -1 and for -2 without GetEnumerator.
                return false;
            }

            MaterialInfo IEnumerator<MaterialInfo>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Not supported. A second pass over the sequence needs a new enumerator from
            /// GetEnumerator.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Same reuse-or-copy rule as the other iterators. A fresh copy gets state 0 and the
            /// same manager, and both paths then copy element and stat from the arguments.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            IEnumerator<MaterialInfo> System.Collections.Generic.IEnumerable<MaterialInfo>.GetEnumerator()
            {
                FireAlarmDeviceIterator i;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    i = this;
                }
                else
                {
                    i = new FireAlarmDeviceIterator(0);
                    i.manager = manager;
                }

                i.element = elementArgument;
                i.stat = statArgument;
                return i;
            }

            [System.Diagnostics.DebuggerHidden]
            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<MaterialInfo>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Single-entry sequence that only passes the entry through SetElectricalInfo. No Size text is
        /// built, so Size keeps whatever SetElectricalInfo leaves in it.
        /// </summary>
        private sealed class DataDeviceIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Same step values as the iterators above. Only step 0 does work, and it only calls
            /// SetElectricalInfo.
            /// </summary>
            private int state;

            private MaterialInfo current;

            private int initialThreadId;

            /// <summary>
            /// Required before step 0, because MoveNext calls SetElectricalInfo on it.
            /// </summary>
            public MaterialTableManager manager;

            private Autodesk.Revit.DB.Element element;

            public Autodesk.Revit.DB.Element elementArgument;

            private MaterialInfo stat;

            /// <summary>
            /// Becomes stat on each GetEnumerator call and is passed to SetElectricalInfo
            /// unchanged.
            /// </summary>
            public MaterialInfo statArgument;

            [System.Diagnostics.DebuggerHidden]
            public DataDeviceIterator(int i)
            {
                // Runs before the initial state is stored.
                v7yKV2PUL4eNll4Pv5g.FM8O6pPngsegG0eSkvQ.wPr0OXyzkRDsR();
                state = i;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            /// <summary>
            /// One call produces the entry, the next returns false, and any other state returns
            /// false.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                int i = state;
                MaterialTableManager owner = manager;
                switch (i)
                {
                    case 0:
                        state = -1;
                        // The result of SetElectricalInfo is yielded directly. The working stat field is
                        // not updated here, unlike in LightingFixtureIterator,
                        // ElectricalFixtureIterator and FireAlarmDeviceIterator.
                        current = owner.SetElectricalInfo(element, stat);
                        // Moving to 1 makes the next call end the sequence.
                        state = 1;
                        return true;
                    case 1:
                        state = -1;
                        return false;
                }
                // Reached for -1 and for -2 when GetEnumerator was skipped.
                return false;
            }

            MaterialInfo IEnumerator<MaterialInfo>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset()
            {
                // Not supported. Calling GetEnumerator again yields a fresh instance, because
                // state is no longer -2.
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Reuses this object only in state -2 on the creating thread. Otherwise it creates a
            /// copy at state 0 with the same manager and then copies the arguments.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            IEnumerator<MaterialInfo> System.Collections.Generic.IEnumerable<MaterialInfo>.GetEnumerator()
            {
                DataDeviceIterator i;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    i = this;
                }
                else
                {
                    i = new DataDeviceIterator(0);
                    i.manager = manager;
                }

                i.element = elementArgument;
                i.stat = statArgument;
                return i;
            }

            [System.Diagnostics.DebuggerHidden]
            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<MaterialInfo>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Same pass-through as DataDeviceIterator: one entry from SetElectricalInfo and no Size text.
        /// </summary>
        private sealed class CommunicationDeviceIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Same step counter as DataDeviceIterator: 0, then 1 after the entry, then -1.
            /// </summary>
            private int state;

            private MaterialInfo current;

            private int initialThreadId;

            public MaterialTableManager manager;

            private Autodesk.Revit.DB.Element element;

            public Autodesk.Revit.DB.Element elementArgument;

            private MaterialInfo stat;

            public MaterialInfo statArgument;

            [System.Diagnostics.DebuggerHidden]
            public CommunicationDeviceIterator(int i)
            {
                // Runs before state and thread id are set.
                v7yKV2PUL4eNll4Pv5g.FM8O6pPngsegG0eSkvQ.wPr0OXyzkRDsR();
                state = i;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            /// <summary>
            /// At most one entry, so callers that expect a list get a list of one.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                int i = state;
                MaterialTableManager owner = manager;
                switch (i)
                {
                    case 0:
                        // Set before the call, so an exception from SetElectricalInfo leaves the
                        // enumerator finished.
                        state = -1;
                        // Whatever SetElectricalInfo returns becomes Current, with no further
                        // change here.
                        current = owner.SetElectricalInfo(element, stat);
                        state = 1;
                        return true;
                    case 1:
                        state = -1;
                        return false;
                }
                // Covers -1 and -2 without GetEnumerator.
                return false;
            }

            MaterialInfo IEnumerator<MaterialInfo>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset()
            {
                // Restarting means calling GetEnumerator again.
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Same reuse-or-copy rule: state -2 on the creating thread reuses this object, and
            /// anything else creates a new instance at state 0.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            IEnumerator<MaterialInfo> System.Collections.Generic.IEnumerable<MaterialInfo>.GetEnumerator()
            {
                CommunicationDeviceIterator i;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    i = this;
                }
                else
                {
                    i = new CommunicationDeviceIterator(0);
                    i.manager = manager;
                }

                // The copied arguments fix which element and entry this enumerator uses.
                i.element = elementArgument;
                i.stat = statArgument;
                return i;
            }

            [System.Diagnostics.DebuggerHidden]
            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<MaterialInfo>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Same pass-through as DataDeviceIterator and CommunicationDeviceIterator: one entry from SetElectricalInfo and no Size text.
        /// </summary>
        private sealed class TelephoneDeviceIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
        {
            /// <summary>
            /// Same step counter as the other pass-through iterators.
            /// </summary>
            private int state;

            private MaterialInfo current;

            private int initialThreadId;

            public MaterialTableManager manager;

            private Autodesk.Revit.DB.Element element;

            public Autodesk.Revit.DB.Element elementArgument;

            private MaterialInfo stat;

            public MaterialInfo statArgument;

            [System.Diagnostics.DebuggerHidden]
            public TelephoneDeviceIterator(int i)
            {
                // Runs before the fields are set.
                v7yKV2PUL4eNll4Pv5g.FM8O6pPngsegG0eSkvQ.wPr0OXyzkRDsR();
                state = i;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            /// <summary>
            /// Yields one entry on the first call and false afterwards.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                int i = state;
                MaterialTableManager owner = manager;
                switch (i)
                {
                    case 0:
                        // Marked finished first, so a throwing call is not repeated by a later
                        // MoveNext.
                        state = -1;
                        // Passes the element and entry straight through, with no Size text.
                        current = owner.SetElectricalInfo(element, stat);
                        state = 1;
                        return true;
                    case 1:
                        state = -1;
                        return false;
                }
                // Default path for -1 and for -2 before GetEnumerator.
                return false;
            }

            MaterialInfo IEnumerator<MaterialInfo>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset()
            {
                // Not supported. Get a new enumerator from the sequence instead.
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Reuses this object only in state -2 on its creating thread. Otherwise it creates a
            /// copy that shares the manager, and both paths then load element and stat from the
            /// arguments.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            IEnumerator<MaterialInfo> System.Collections.Generic.IEnumerable<MaterialInfo>.GetEnumerator()
            {
                TelephoneDeviceIterator i;
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    i = this;
                }
                else
                {
                    i = new TelephoneDeviceIterator(0);
                    i.manager = manager;
                }

                i.element = elementArgument;
                i.stat = statArgument;
                return i;
            }

            [System.Diagnostics.DebuggerHidden]
            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<MaterialInfo>)this).GetEnumerator();
            }
        }

        private sealed partial class SecurityDeviceIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
        {
            /// <summary>
            /// 0 before the first step, 1 after the single entry, -1 when finished.
            /// </summary>
            private int state;

            /// <summary>
            /// Holds the entry from the single step, or the type's default before it runs.
            /// </summary>
            private MaterialInfo current;

            /// <summary>
            /// Records the constructing thread, for the same reuse check the other iterators make
            /// in GetEnumerator.
            /// </summary>
            private int initialThreadId;

            /// <summary>
            /// Must be set before MoveNext reaches step 0, because that step calls
            /// SetElectricalInfo on it.
            /// </summary>
            public MaterialTableManager manager;

            private Autodesk.Revit.DB.Element element;

            /// <summary>
            /// Public input for the element, to be copied into element before MoveNext runs.
            /// </summary>
            public Autodesk.Revit.DB.Element elementArgument;

            private MaterialInfo stat;

            public MaterialInfo statArgument;

            /// <summary>
            /// The given state sets the starting point: -2 waits for GetEnumerator, and 0 is ready
            /// for MoveNext.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            public SecurityDeviceIterator(int i)
            {
                v7yKV2PUL4eNll4Pv5g.FM8O6pPngsegG0eSkvQ.wPr0OXyzkRDsR();
                state = i;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            /// <summary>
            /// A single step, then the end. In state 0 it returns true once, in state 1 it returns
            /// false, and in any other state it returns false.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                int i = state;
                MaterialTableManager owner = manager;
                switch (i)
                {
                    case 0:
                        // Set before the call, so an exception leaves the enumerator finished
                        // rather than repeatable.
                        state = -1;
                        // Yields the entry returned by SetElectricalInfo, with no Size text, in the same
                        // way as DataDeviceIterator.
                        current = owner.SetElectricalInfo(element, stat);
                        // The next call sees 1 and ends the sequence.
                        state = 1;
                        return true;
                    case 1:
                        state = -1;
                        return false;
                }
                // Reached when no step matches, such as -1 after completion.
                return false;
            }

            /// <summary>
            /// Gives back the stored entry and does no work of its own.
            /// </summary>
            MaterialInfo IEnumerator<MaterialInfo>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Restarting is not possible. Reset always throws.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Non-generic view of the same stored entry.
            /// </summary>
            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }
        }
    }
}
