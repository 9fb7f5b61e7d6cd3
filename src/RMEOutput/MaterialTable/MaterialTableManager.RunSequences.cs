using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;
using WelviVio.Revit;

namespace RMEOutput.MaterialTable;

internal partial class MaterialTableManager
{
  private sealed partial class y : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      MaterialTableManager.y enumerator;
      // A state of -2 marks an enumerable not yet enumerated; only the creating thread may reuse
      // this object as its own enumerator, any other call gets a fresh copy so two enumerations
      // never share state.
      if (this.gi == -2 && this.gk == Environment.CurrentManagedThreadId)
      {
        this.gi = 0;
        enumerator = this;
      }
      else
        enumerator = new MaterialTableManager.y(0)
        {
          gl = this.gl
        };
      // Element and stat are copied from the public fields on each GetEnumerator call, so changes
      // to those fields before enumeration starts are picked up.
      enumerator.element = this.gm;
      enumerator.stat = this.gn;
      return (IEnumerator<MaterialInfo>) enumerator;
    }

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
  private sealed class z : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    public MaterialTableManager gr;
    private Element element;
    public Element gs;
    private MaterialInfo stat;
    public MaterialInfo gt;

    [DebuggerHidden]
    public z(int state)
    {
      this.state = state;
      this.initialThreadId = Environment.CurrentManagedThreadId;
    }

    /// <summary>
    /// Nothing is held that needs releasing; Dispose does nothing.
    /// </summary>
    [DebuggerHidden]
    void IDisposable.Dispose()
    {
    }

    /// <summary>
    /// Yields exactly one item: state 0 produces it and moves to 1, the next call moves to -1 and
    /// returns false.
    /// </summary>
    bool IEnumerator.MoveNext()
    {
      int state = this.state;
      MaterialTableManager owner = this.gr;
      switch (state)
      {
        case 0:
          this.state = -1;
          // The item comes entirely from SetElectricalInfo on the owner, so gr must be set before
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

    MaterialInfo IEnumerator<MaterialInfo>.Current
    {
      [DebuggerHidden] get
      {
        return this.current;
      }
    }

    /// <summary>
    /// Reset is not supported, so a second pass needs a new GetEnumerator call.
    /// </summary>
    [DebuggerHidden]
    void IEnumerator.Reset() => throw new NotSupportedException();

    object IEnumerator.Current
    {
      [DebuggerHidden] get
      {
        return (object) this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      MaterialTableManager.z enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new MaterialTableManager.z(0)
        {
          gr = this.gr
        };
      enumerator.element = this.gs;
      enumerator.stat = this.gt;
      return (IEnumerator<MaterialInfo>) enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  private sealed class aa : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    public MaterialTableManager gx;
    private Element element;
    public Element gy;
    private MaterialInfo stat;
    public MaterialInfo gz;

    [DebuggerHidden]
    public aa(int state)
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
      MaterialTableManager owner = this.gx;
      switch (state)
      {
        case 0:
          this.state = -1;
          // Same single-item pattern as class z; gx must be set before enumeration.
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
        return (object) this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      MaterialTableManager.aa enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new MaterialTableManager.aa(0)
        {
          gx = this.gx
        };
      enumerator.element = this.gy;
      enumerator.stat = this.gz;
      return (IEnumerator<MaterialInfo>) enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  /// <summary>
  /// One-item sequence for runs: builds the name from size and type and a length in metres, writing
  /// into the given stat item.
  /// </summary>
  private sealed class ab : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    private Element element;
    public Element hd;
    private MaterialInfo stat;
    public MaterialInfo he;

    [DebuggerHidden]
    public ab(int state)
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
          // A null element ends the sequence with no items, and state stays -1, so later MoveNext
          // calls also return false.
          if (this.element == null)
            return false;
          // parameter1 is dereferenced without a null check, unlike parameter2 on the next line,
          // so an element lacking the calculated-size parameter throws here rather than producing
          // an empty size.
          Parameter parameter1 = this.element.GetParameter(BuiltInParameter.RBS_CALCULATED_SIZE);
          Parameter parameter2 = this.element.GetParameter(BuiltInParameter.ELEM_TYPE_PARAM);
          // The name joins size and type with "_@_", so a size of 50 mm and a type "Standard" give
          // "50 mm_@_Standard"; a missing type leaves a trailing "_@_".
          this.stat.Name = (parameter1.AsValueString() ?? string.Empty) + "_@_" + (parameter2?.AsValueString() ?? string.Empty);
          // The item records the length under unit "m", so the extension must return metres; a raw
          // internal length would be mislabelled.
          double curveLength = this.element.GetCurveLength(BuiltInParameter.CURVE_ELEM_LENGTH);
          this.stat.Quantity = curveLength;
          this.stat.Unit = "m";
          // Current is the same stat object passed in, mutated in place, so the caller's instance
          // also carries the new name, quantity and unit.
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
        return (object) this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      MaterialTableManager.ab enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new MaterialTableManager.ab(0);
      enumerator.element = this.hd;
      enumerator.stat = this.he;
      return (IEnumerator<MaterialInfo>) enumerator;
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
  private sealed class ac : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    private MaterialInfo stat;
    public MaterialInfo hi;
    public MaterialTableManager hj;
    private Element element;
    public Element hk;

    [DebuggerHidden]
    public ac(int state)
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
      MaterialTableManager owner = this.hj;
      switch (state)
      {
        case 0:
          this.state = -1;
          // stat is replaced by what SetElectricalInfo returns, and the clearing below acts on that
          // result, not on the object passed in.
          this.stat = owner.SetElectricalInfo(this.element, this.stat);
          // Instance and the Installation value are cleared after SetElectricalInfo runs, so anything it
          // set for them never reaches the yielded item.
          this.stat.Instance = (FamilyInstance) null;
          this.stat.Installation = string.Empty;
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
        return (object) this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      MaterialTableManager.ac enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new MaterialTableManager.ac(0)
        {
          hj = this.hj
        };
      enumerator.element = this.hk;
      enumerator.stat = this.hi;
      return (IEnumerator<MaterialInfo>) enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  private sealed class ad : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    private Element element;
    public Element ho;
    private MaterialInfo stat;
    public MaterialInfo hp;

    [DebuggerHidden]
    public ad(int state)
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
          if (this.element == null)
            return false;
          // parameter1 is dereferenced without a null check below, unlike parameter2, so an
          // element lacking the calculated-size parameter throws when the name is built.
          Parameter parameter1 = this.element.GetParameter(BuiltInParameter.RBS_CALCULATED_SIZE);
          Parameter parameter2 = this.element.GetParameter(BuiltInParameter.ELEM_TYPE_PARAM);
          double curveLength = this.element.GetCurveLength(BuiltInParameter.CURVE_ELEM_LENGTH);
          // Same naming rule as class ab: size, "_@_", then type, with either part empty when its
          // value string is null.
          this.stat.Name = (parameter1.AsValueString() ?? string.Empty) + "_@_" + (parameter2?.AsValueString() ?? string.Empty);
          this.stat.Quantity = curveLength;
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
        return (object) this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      MaterialTableManager.ad enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new MaterialTableManager.ad(0);
      enumerator.element = this.ho;
      enumerator.stat = this.hp;
      return (IEnumerator<MaterialInfo>) enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  private sealed class ae : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    private int state;
    private MaterialInfo current;
    private int initialThreadId;
    private MaterialInfo stat;
    public MaterialInfo ht;
    public MaterialTableManager hu;
    private Element element;
    public Element hv;

    [DebuggerHidden]
    public ae(int state)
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
      MaterialTableManager owner = this.hu;
      switch (state)
      {
        case 0:
          this.state = -1;
          // Same steps as class ac with the two clearing calls swapped; both run before the item
          // is yielded, so the order is not visible to the consumer.
          this.stat = owner.SetElectricalInfo(this.element, this.stat);
          this.stat.Installation = string.Empty;
          this.stat.Instance = (FamilyInstance) null;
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
        return (object) this.current;
      }
    }

    [DebuggerHidden]
    IEnumerator<MaterialInfo> IEnumerable<MaterialInfo>.GetEnumerator()
    {
      MaterialTableManager.ae enumerator;
      if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
      {
        this.state = 0;
        enumerator = this;
      }
      else
        enumerator = new MaterialTableManager.ae(0)
        {
          hu = this.hu
        };
      enumerator.element = this.hv;
      enumerator.stat = this.ht;
      return (IEnumerator<MaterialInfo>) enumerator;
    }

    [DebuggerHidden]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<MaterialInfo>) this).GetEnumerator();
    }
  }

  private sealed partial class af : IEnumerable<MaterialInfo>, IEnumerable, IEnumerator<MaterialInfo>, IDisposable, IEnumerator
  {
    /// <summary>
    /// hw holds the iterator state and hy the creating thread, matching state and initialThreadId
    /// in the sibling classes.
    /// </summary>
    private int hw;
    private MaterialInfo hx;
    private int hy;
    private Element element;
    public Element hz;
    private MaterialInfo stat;
    public MaterialInfo ia;

    [DebuggerHidden]
    public af(int state)
    {
      this.hw = state;
      this.hy = Environment.CurrentManagedThreadId;
    }

    [DebuggerHidden]
    void IDisposable.Dispose()
    {
    }
  }
}
