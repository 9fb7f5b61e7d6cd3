/*
 * Produces one-item sequences of MaterialInfo for different kinds of Revit elements, with each
 * class acting as both the sequence and its own enumerator. A caller fills the public
 * elementArgument, statArgument and, where the class has one, manager field. GetEnumerator then
 * copies the two arguments into private working fields and returns either the same object or a
 * fresh copy. MoveNext yields exactly one item on its first call and false after that. The device,
 * generic-model and fitting classes get the item from the owner's SetElectricalInfo. The cable
 * tray and conduit classes fill Name, Quantity and Unit on the passed-in item themselves and need
 * no owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;
using WelviVio.Revit;

namespace RMEOutput.MaterialTable;

internal partial class MaterialTableManager
{
  private sealed partial class SecurityDeviceIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    /// <summary>
    /// Returns this object only when it is still in the not-yet-enumerated state -2 and the request
    /// comes from the thread that created it. Otherwise it builds a new instance in state 0 that
    /// carries the same manager, so two enumerations of one sequence never share progress.
    /// </summary>
    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      SecurityDeviceIterator enumerator;
      // Example: the first call on the creating thread switches this object from -2 to 0 and
      // returns it. A second call, or a call from another thread, finds the state no longer -2 or
      // the thread differing and gets a new instance.
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new SecurityDeviceIterator(0)
        {
          manager = this.manager
        };
      // Working fields are reloaded from the public argument fields on every call, so MoveNext
      // always starts from whatever element and item were set on the sequence before enumeration.
      enumerator.element = this.elementArgument;
      enumerator.stat = this.statArgument;
      return enumerator;
    }

    /// <summary>
    /// The non-generic route forwards to the generic one so both obey the same reuse rule.
    /// </summary>
    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  /// <summary>
  /// One-item sequence that turns a single element into a quantity item through the owner's
  /// SetElectricalInfo.
  /// </summary>
  private sealed class NurseCallDeviceIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    /// <summary>
    /// GetEnumerator treats -2 as a sequence not yet enumerated. MoveNext uses 0 for ready to
    /// produce the item, 1 for item produced and -1 for finished.
    /// </summary>
    private int state;
    private MaterialInfo current;
    /// <summary>
    /// Captured at construction and compared in GetEnumerator to decide whether this object may
    /// serve as its own enumerator.
    /// </summary>
    private int initialThreadId;
    /// <summary>
    /// Copied into every new enumerator by GetEnumerator; MoveNext reads it to reach
    /// SetElectricalInfo.
    /// </summary>
    public MaterialTableManager manager;
    /// <summary>
    /// Working copy used by MoveNext, filled from elementArgument only when GetEnumerator runs.
    /// </summary>
    private Element element;
    public Element elementArgument;
    /// <summary>
    /// Working copy of the item template, filled from statArgument only when GetEnumerator runs.
    /// </summary>
    private MaterialInfo stat;
    public MaterialInfo statArgument;

    /// <summary>
    /// The caller chooses the starting state; GetEnumerator passes 0 so that its copies are ready
    /// for MoveNext at once.
    /// </summary>
    [DebuggerHidden]
    public NurseCallDeviceIterator(int state)
    {
      this.state = state;
      this.initialThreadId = Environment.CurrentManagedThreadId;
    }

    /// <summary>
    /// Holds nothing to release and leaves the state untouched.
    /// </summary>
    [DebuggerHidden]
    void IDisposable.Dispose()
    {
    }

    /// <summary>
    /// Trace: the first call in state 0 produces the item, moves to 1 and returns true. The second
    /// call moves 1 to -1 and returns false, and every later call falls through the switch and
    /// returns false.
    /// </summary>
    bool IEnumerator.MoveNext()
    {
      int state = this.state;
      MaterialTableManager owner = this.manager;
      switch (state)
      {
        case 0:
          // The state becomes -1 before SetElectricalInfo runs, so if that call throws, the
          // enumerator is left finished rather than ready to retry.
          this.state = -1;
          // The item comes entirely from SetElectricalInfo on the owner, so manager must be set before
          // enumeration or this throws on a null owner.
          this.current = owner.SetElectricalInfo(this.element, this.stat);
          this.state = 1;
          return true;
        case 1:
          this.state = -1;
          break;
      }
      return false;
    }

    /// <summary>
    /// Holds the last produced item; before the first successful MoveNext it is the field's default
    /// value.
    /// </summary>
    MaterialInfo IEnumerator<MaterialInfo>.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    /// <summary>
    /// A second pass needs a new GetEnumerator call instead of Reset.
    /// </summary>
    [DebuggerHidden]
    void IEnumerator.Reset() => throw new NotSupportedException();

    object IEnumerator.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      NurseCallDeviceIterator enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new NurseCallDeviceIterator(0)
        {
          manager = this.manager
        };
      enumerator.element = this.elementArgument;
      enumerator.stat = this.statArgument;
      return enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  /// <summary>
  /// One-item sequence whose item comes entirely from the owner's SetElectricalInfo for the given
  /// element and template, exactly as in NurseCallDeviceIterator.
  /// </summary>
  private sealed class GenericModelIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    public MaterialTableManager manager;
    private Element element;
    public Element elementArgument;
    private MaterialInfo stat;
    public MaterialInfo statArgument;

    [DebuggerHidden]
    public GenericModelIterator(int state)
    {
      // The initial state is stored as given.
      this.state = state;
      this.initialThreadId = Environment.CurrentManagedThreadId;
    }

    /// <summary>
    /// Nothing to release.
    /// </summary>
    [DebuggerHidden]
    void IDisposable.Dispose()
    {
    }

    bool IEnumerator.MoveNext()
    {
      int state = this.state;
      MaterialTableManager owner = this.manager;
      switch (state)
      {
        case 0:
          this.state = -1;
          // Same single-item pattern as class NurseCallDeviceIterator; manager must be set before
          // enumeration.
          this.current = owner.SetElectricalInfo(this.element, this.stat);
          this.state = 1;
          return true;
        case 1:
          this.state = -1;
          break;
      }
      return false;
    }

    MaterialInfo IEnumerator<MaterialInfo>.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    void IEnumerator.Reset() => throw new NotSupportedException();

    object IEnumerator.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      // The same reuse rule as the other iterators: this object on a first same-thread call,
      // otherwise a new copy that carries the manager.
      GenericModelIterator enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new GenericModelIterator(0)
        {
          manager = this.manager
        };
      enumerator.element = this.elementArgument;
      enumerator.stat = this.statArgument;
      return enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  /// <summary>
  /// One-item sequence that builds the item itself from the element's calculated size, type and
  /// curve length. It has no manager field and never calls back into the owner.
  /// </summary>
  private sealed class CableTrayIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    private Element element;
    public Element elementArgument;
    private MaterialInfo stat;
    public MaterialInfo statArgument;

    [DebuggerHidden]
    public CableTrayIterator(int state)
    {
      this.state = state;
      this.initialThreadId = Environment.CurrentManagedThreadId;
    }

    [DebuggerHidden]
    void IDisposable.Dispose()
    {
    }

    bool IEnumerator.MoveNext()
    {
      // Uses the same state values as the other iterators: 0 produces the item, 1 ends the
      // sequence and -1 stays finished.
      switch (this.state)
      {
        case 0:
          this.state = -1;
          // A null element gives an empty sequence; the state is already -1, so later calls also
          // return false.
          if (this.element == null)
            return false;
          Parameter parameter1 = this.element.GetParameter(BuiltInParameter.RBS_CALCULATED_SIZE);
          Parameter parameter2 = this.element.GetParameter(BuiltInParameter.ELEM_TYPE_PARAM);
          // Example: a size string of 100x50 and a type string of Standard give the name
          // 100x50_@_Standard. A missing type parameter or a null value string leaves that part
          // empty, giving 100x50_@_.
          this.stat.Name = (parameter1.AsValueString() ?? string.Empty) + "_@_" + (parameter2?.AsValueString() ?? string.Empty);
          // Quantity takes the value exactly as GetCurveLength returns it. No conversion happens
          // here, while Unit is set to "m".
          double curveLength = this.element.GetCurveLength(BuiltInParameter.CURVE_ELEM_LENGTH);
          this.stat.Quantity = curveLength;
          this.stat.Unit = "m";
          // The yielded item is the working template after these three assignments.
          this.current = this.stat;
          this.state = 1;
          return true;
        case 1:
          this.state = -1;
          break;
      }
      return false;
    }

    MaterialInfo IEnumerator<MaterialInfo>.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    void IEnumerator.Reset() => throw new NotSupportedException();

    object IEnumerator.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      CableTrayIterator enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new CableTrayIterator(0);
      enumerator.element = this.elementArgument;
      enumerator.stat = this.statArgument;
      return enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  /// <summary>
  /// One-item sequence for fixtures: builds the item through the owner, then clears its instance
  /// and its Installation value.
  /// </summary>
  private sealed class CableTrayFittingIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    private MaterialInfo stat;
    public MaterialInfo statArgument;
    public MaterialTableManager manager;
    private Element element;
    public Element elementArgument;

    [DebuggerHidden]
    public CableTrayFittingIterator(int state)
    {
      this.state = state;
      this.initialThreadId = Environment.CurrentManagedThreadId;
    }

    [DebuggerHidden]
    void IDisposable.Dispose()
    {
    }

    /// <summary>
    /// Unlike the device iterators, the result of SetElectricalInfo is stored back into stat before
    /// it is changed further.
    /// </summary>
    bool IEnumerator.MoveNext()
    {
      int state = this.state;
      MaterialTableManager owner = this.manager;
      switch (state)
      {
        case 0:
          this.state = -1;
          // stat is replaced by what SetElectricalInfo returns, and the clearing below acts on that
          // result, not on the object passed in.
          this.stat = owner.SetElectricalInfo(this.element, this.stat);
          // Instance and the Installation value are cleared after SetElectricalInfo runs, so anything it
          // set for them never reaches the yielded item.
          this.stat.Instance = null;
          this.stat.Installation = string.Empty;
          // Current refers to the item that was changed after the call, not to the original
          // template.
          this.current = this.stat;
          this.state = 1;
          return true;
        case 1:
          this.state = -1;
          break;
      }
      return false;
    }

    MaterialInfo IEnumerator<MaterialInfo>.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    void IEnumerator.Reset() => throw new NotSupportedException();

    object IEnumerator.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      // The same reuse rule; the copy carries the manager needed by MoveNext.
      CableTrayFittingIterator enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new CableTrayFittingIterator(0)
        {
          manager = this.manager
        };
      enumerator.element = this.elementArgument;
      enumerator.stat = this.statArgument;
      return enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  /// <summary>
  /// One-item sequence for conduits that follows the same rules as CableTrayIterator: it reads
  /// size, type and curve length, and needs no owner.
  /// </summary>
  private sealed class ConduitIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    private Element element;
    public Element elementArgument;
    private MaterialInfo stat;
    public MaterialInfo statArgument;

    [DebuggerHidden]
    public ConduitIterator(int state)
    {
      this.state = state;
      this.initialThreadId = Environment.CurrentManagedThreadId;
    }

    [DebuggerHidden]
    void IDisposable.Dispose()
    {
    }

    bool IEnumerator.MoveNext()
    {
      switch (this.state)
      {
        case 0:
          this.state = -1;
          // A null element gives an empty sequence, as in CableTrayIterator.
          if (this.element == null)
            return false;
          Parameter parameter1 = this.element.GetParameter(BuiltInParameter.RBS_CALCULATED_SIZE);
          Parameter parameter2 = this.element.GetParameter(BuiltInParameter.ELEM_TYPE_PARAM);
          // Reading the length before setting Name has no effect on the result, because the two
          // steps touch different properties.
          double curveLength = this.element.GetCurveLength(BuiltInParameter.CURVE_ELEM_LENGTH);
          // Same naming rule as class CableTrayIterator: size, "_@_", then type, with either part
          // empty when its value string is null.
          this.stat.Name = (parameter1.AsValueString() ?? string.Empty) + "_@_" + (parameter2?.AsValueString() ?? string.Empty);
          this.stat.Quantity = curveLength;
          // The unit label is fixed to "m" whatever the element reports.
          this.stat.Unit = "m";
          this.current = this.stat;
          this.state = 1;
          return true;
        case 1:
          this.state = -1;
          break;
      }
      return false;
    }

    MaterialInfo IEnumerator<MaterialInfo>.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    void IEnumerator.Reset() => throw new NotSupportedException();

    object IEnumerator.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      ConduitIterator enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new ConduitIterator(0);
      enumerator.element = this.elementArgument;
      enumerator.stat = this.statArgument;
      return enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  /// <summary>
  /// One-item sequence that builds the item through the owner's SetElectricalInfo and then clears
  /// the item's Instance and Installation value before yielding it.
  /// </summary>
  private sealed class ConduitFittingIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    private MaterialInfo stat;
    public MaterialInfo statArgument;
    public MaterialTableManager manager;
    private Element element;
    public Element elementArgument;

    [DebuggerHidden]
    public ConduitFittingIterator(int state)
    {
      this.state = state;
      this.initialThreadId = Environment.CurrentManagedThreadId;
    }

    [DebuggerHidden]
    void IDisposable.Dispose()
    {
    }

    bool IEnumerator.MoveNext()
    {
      int state = this.state;
      // Read before the switch, so a null manager surfaces only when the state is 0 and
      // SetElectricalInfo is called.
      MaterialTableManager owner = this.manager;
      switch (state)
      {
        case 0:
          this.state = -1;
          // Same steps as class CableTrayFittingIterator with the two clearing calls swapped; both
          // run before the item is yielded, so the order is not visible to the consumer.
          this.stat = owner.SetElectricalInfo(this.element, this.stat);
          this.stat.Installation = string.Empty;
          this.stat.Instance = null;
          this.current = this.stat;
          this.state = 1;
          return true;
        case 1:
          this.state = -1;
          break;
      }
      return false;
    }

    MaterialInfo IEnumerator<MaterialInfo>.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    void IEnumerator.Reset() => throw new NotSupportedException();

    object IEnumerator.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      // The same reuse rule; a new copy receives the manager because MoveNext depends on it.
      ConduitFittingIterator enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new ConduitFittingIterator(0)
        {
          manager = this.manager
        };
      // The arguments are copied after the branch, so both the reused object and a new copy start
      // from the current argument values.
      enumerator.element = this.elementArgument;
      enumerator.stat = this.statArgument;
      return enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  private sealed partial class WireIterator : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    /// <summary>
    /// The same state values as the other iterators, with -2 marking a sequence not yet enumerated.
    /// </summary>
    private int state;
    private MaterialInfo current;
    /// <summary>
    /// Compared by GetEnumerator to decide whether this object can enumerate itself.
    /// </summary>
    private int initialThreadId;
    private Element element;
    /// <summary>
    /// Public input that the caller sets before enumeration; it is copied into element when an
    /// enumerator is handed out.
    /// </summary>
    public Element elementArgument;
    private MaterialInfo stat;
    /// <summary>
    /// Public item template, copied into stat when an enumerator is handed out.
    /// </summary>
    public MaterialInfo statArgument;

    /// <summary>
    /// Records the starting state and the creating thread for the reuse check.
    /// </summary>
    [DebuggerHidden]
    public WireIterator(int state)
    {
      this.state = state;
      this.initialThreadId = Environment.CurrentManagedThreadId;
    }

    /// <summary>
    /// Nothing to release; disposal does not change the state.
    /// </summary>
    [DebuggerHidden]
    void IDisposable.Dispose()
    {
    }
  }
}
