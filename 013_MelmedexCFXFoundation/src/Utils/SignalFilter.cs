using System;

namespace Melmedex.CFX.Foundation.Utils
{
  /// <summary>
  /// A base class to implement a signal filter.
  /// </summary>
  public class SignalFilter : IDisposable, ISignalFilter
  {
    /// <summary>
    /// Set only after a successful removal, so Dispose and the finalizer together remove the filter
    /// at most once.
    /// </summary>
    private bool _disposed = false;

    /// <summary>
    /// lock for the signal filter
    /// </summary>
    protected object _lock = new object();

    /// <summary>
    /// the source that needs filtering
    /// </summary>
    protected ISignalFilterUser _source;

    /// <summary>
    /// make a signal fiter and add it to the object
    /// </summary>
    /// <param name="obj">the object that needs filtering</param>
    public SignalFilter(ISignalFilterUser obj) 
    {
      // Registration happens here, so the filter acts as soon as it is built. A null obj throws
      // NullReferenceException on the next line.
      this._source = obj;
      this._source.AddSignalFilter(this);
    }

    /// <summary>
    /// destructor
    /// </summary>
    ~SignalFilter()
    {
      // Without Dispose, the filter is removed only at finalization, whose timing the garbage
      // collector decides.
      this.DoDispose();
    }

    /// <summary>
    /// Removes the filter from the object it was added to.
    /// 
    /// Do NOT implement your own IDispose interface.
    /// </summary>
    public void Dispose()
    {
      this.DoDispose();
      // Removal is already done, so finalization would only repeat the no-op.
      System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// implence disposable code
    /// </summary>
    private void DoDispose()
    {
      // A second call, or a null source, does nothing.
      if (!this._disposed && this._source != null)
      {
        this._source.RemoveSignalFilter(this);
        this._disposed = true;
      }
    }
    
    /// <summary>
    /// implement this to filter the modified signal
    /// </summary>
    /// <returns>as needed by the user, default returns false</returns>
    public virtual bool FilterModified() { return false; }
    
    /// <summary>
    /// implement this to filter the refreshed signal
    /// </summary>
    /// <returns>as needed by the user, default returns false</returns>
    public virtual bool FilterRefreshed() { return false; }

    /// <summary>
    /// implement this to filter the Outputs Generated signal
    /// </summary>
    /// <returns>as needed by the user, default returns false</returns>
    public virtual bool FilterOutputsGenerated() { return false; }
  }

  /// <summary>
  /// A filter on the modified signal
  /// To enable filtering, create a new ModifiedFilter class in your
  /// subject.
  /// </summary>
  public class ModifiedFilter : SignalFilter
  {
    /// <summary>
    /// just calls the base class
    /// </summary>
    /// <param name="obj">the object refencing this filter</param>
    public ModifiedFilter(ISignalFilterUser obj) : base(obj) { }

    /// <summary>
    /// this filter returns true. That is, the signal will propagate
    /// </summary>
    /// <returns>true</returns>
    public override bool FilterModified()
    {
      // Only Modified returns true; Refreshed and OutputsGenerated keep the base's false.
      return true;
    }
  }

  /// <summary>
  /// A filter on the refreshed signal
  /// To enable filtering, create a new RefreshedFilter class in your
  /// subject.
  /// </summary>
  public class RefreshedFilter : SignalFilter
  {
    /// <summary>
    /// just calls the base class
    /// </summary>
    /// <param name="obj">the object refencing this filter</param>
    public RefreshedFilter(ISignalFilterUser obj) : base(obj) { }

    /// <summary>
    /// this filter returns true. That is, the signal will propagate
    /// </summary>
    /// <returns>true</returns>
    public override bool FilterRefreshed()
    {
      return true;
    }
  }

  /// <summary>
  /// A filter on the outputsGenerated signal
  /// To enable filtering, create a new OutputsGeneratedFilter class in your
  /// subject.
  /// </summary>
  public class OutputsGeneratedFilter : SignalFilter
  {
    /// <summary>
    /// just calls the base class
    /// </summary>
    /// <param name="obj">the object refencing this filter</param>
    public OutputsGeneratedFilter(ISignalFilterUser obj) : base(obj) { }

    /// <summary>
    /// this filter returns true. That is, the signal will propagate
    /// </summary>
    /// <returns>true</returns>
    public override bool FilterOutputsGenerated()
    {
      return true;
    }
  }

  /// <summary>
  /// A filter on all signals
  /// This filter can be overriden to toggle the behavior of the subject in a
  /// consistent manner.
  /// </summary>
  public class AllSignalsFilter : SignalFilter
  {
    /// <summary>
    /// just calls the base class
    /// </summary>
    /// <param name="obj">the object refencing this filter</param>
    public AllSignalsFilter(ISignalFilterUser obj) : base(obj) { }

    /// <summary>
    /// toggles the filter on the Modified signal
    /// </summary>
    /// <returns>whether the signal is filter or not</returns>
    public override bool FilterModified()
    {
      // Returns true for all three signals; a subclass can override single methods to change one
      // signal while keeping the others consistent.
      return true;
    }

    /// <summary>
    /// toggles the filter on the Refreshed signal
    /// </summary>
    /// <returns>whether the signal is filter or not</returns>
    public override bool FilterRefreshed()
    {
      return true;
    }

    /// <summary>
    /// toggles the filter on the Outputs Generated signal
    /// </summary>
    /// <returns>whether the signal is filter or not</returns>
    public override bool FilterOutputsGenerated()
    {
      return true;
    }
  }
}
