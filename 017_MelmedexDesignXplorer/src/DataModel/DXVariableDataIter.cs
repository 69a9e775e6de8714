#region Using directives
using System;

using Melmedex.Core;
using Melmedex.Core.Locale;

using Melviren.ComponentSystem;

using Melmedex.DesignXplorer.Utils;

using Melmedex.DesignXplorer.Commands;

using Melviren.TabularData;
#endregion

namespace Melmedex.DesignXplorer.DataModel
{
  #region Var DX
  /// <summary>
  /// Base class to describe CAE Data as a Var DX
  /// </summary>
  public abstract class DXVariableDataIter : IVariableDataIter
  {
    protected readonly IDXDataTable DXDataTable;
    /// <summary>
    /// -1 means "before the first row"; MoveNext must be called before the first read.
    /// </summary>
    protected int Iter = -1;

    private int _maxiter;
    protected internal int Maxiter
    {
      get
      {
        int result;
        lock (Addin.Locker)
        {
          // The row count fixed at construction is capped by the live row count, so rows removed
          // later are never read, and rows added later are not shown.
          result = Math.Min(_maxiter, DXDataTable == null ? 0 : DXDataTable.DimRow);
        }
        return result;
      }
      private set { _maxiter = value; }
    }

    #region Public Member Functions
    /// <summary>
    /// Gets current element
    /// </summary>
    public abstract object Current { get; }

    /// <summary>
    /// Gets parameter value as string
    /// </summary>
    public abstract string GetAsString();
    #endregion

    #region ctors
    /// <summary>
    /// Binds the iterator to the data table
    /// </summary>
    protected DXVariableDataIter(ParametricTableDataObject dxdata)
    {
      if (dxdata == null)
        return;

      try
      {
        DXDataTable = dxdata.AdaptedObject;
        Maxiter = dxdata.RowCount;
      }
      catch (NullReferenceException)
      {
        DXDataTable = null;
        Maxiter = 0;
      }
    }
    #endregion

    /// <summary>
    /// Gets the design set associated to this variable (if any)
    /// </summary>
    public IDesignSet GetDesignSet()
    {
      if (DXDataTable != null)
      {
        IListCpp tmp;
        lock (Addin.Locker)
        {
          tmp = DXDataTable.InitialObject as IListCpp;
          if (tmp != null)
            return Iter < Maxiter ? tmp[Iter] as IDesignSet : null;
        }
      }
      return null;
    }

    #region IVariableDataIter Members
    /// <summary>
    /// Gets parameter value as boolean
    /// </summary>
    public virtual bool GetAsBoolean()
    {
      return false;
    }

    /// <summary>
    /// Gets parameter value as int
    /// </summary>
    public virtual int GetAsInteger()
    {
      return 0;
    }

    /// <summary>
    /// Gets parameter value as unsigned integer for indexing
    /// </summary>
    public virtual uint GetAsUnsignedInteger()
    {
      return 0;
    }

    /// <summary>
    /// Gets parameter value as float
    /// </summary>
    public virtual float GetAsFloat()
    {
      return 0.0f;
    }

    /// <summary>
    /// Gets parameter value as double
    /// </summary>
    public virtual double GetAsDouble()
    {
      return 0.0;
    }

    /// <summary>
    /// Row iteration is not supported
    /// </summary>
    public void GetAsRowIter(out IVariableDataRowIter iter)
    {
      iter = null;
    }

    /// <summary>
    /// Gets the unit associated to the DXDataTable
    /// </summary>
    public virtual string GetUnit()
    {
      return String.Empty;
    }

    /// <summary>
    /// Check that the IVariableData has undefined state
    /// </summary>
    public bool IsUndefinedValue()
    {
      return false;
    }

    /// <summary>
    /// Mode second state: needed to go through the object
    /// </summary>
    public bool MoveNext()
    {
      Iter++;
      // The cache is cleared on each move so that per-row cached values never leak into the next
      // row.
      ClearCache();
      return Iter < Maxiter;
    }

    /// <summary>
    /// Mode second state: restart the object re-initialization (not mandatory)
    /// </summary>
    public void Reset()
    {
      Iter = -1;
      ClearCache();
    }

    /// <summary>
    /// Override point for iterators that cache per-row values; the base class keeps none.
    /// </summary>
    protected virtual void ClearCache()
    {
    }
    #endregion
  }
  #endregion
}
