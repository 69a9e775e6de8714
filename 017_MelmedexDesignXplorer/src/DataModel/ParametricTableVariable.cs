/*
 * Exposes one column of a parametric table as a variable whose values are read row by row through
 * iterators. When the column is bound to a parameter, BuildParameterDataSpec picks the value spec
 * from the parameter's access, disabled flag, nature and levels, and GetValueIterator picks a
 * matching iterator: discrete inputs get level lookup, continuous inputs with manufacturable
 * values and the filter on get level-index lookup, and every other column gets plain cell reads.
 * Each iterator reads the cell at the current row under Addin.Locker and inherits MoveNext, Reset
 * and the Maxiter bound from DXVariableDataIter, so the caller must call MoveNext before the first
 * read.
 */
#region Using directives
using System;
using System.Globalization;

using Melmedex.Core;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;

using Melmedex.DesignXplorer.Utils;

using Melmedex.DesignXplorer.ParameterManager;
using Melviren.ParameterManager.Unmanaged;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

using Melmedex.DesignXplorer.Commands;

using Melmedex.Utilities;
using Melviren.TabularData;
#endregion

namespace Melmedex.DesignXplorer.DataModel
{
  /// <summary>
  /// Dx Variable based on parametric data
  /// </summary>
  public class ParametricTableVariable : DXVariableInfoBase
  {
    /// <summary>
    /// Assigned as the UndefinedValue of every RealSpec built in this file.
    /// </summary>
    private const double UndefinedDoubleValue = 7.88860905221012e-31;
    /// <summary>
    /// Bound from the project in the constructor only when the table is present and a parameter
    /// reference is given; it stays null otherwise.
    /// </summary>
    private readonly DXParameterDataObject _paramObj;
    /// <summary>
    /// Adapted interface of _paramObj; DataSpec rebuilds the spec from the parameter only while
    /// this is non-null.
    /// </summary>
    private readonly IParameterItf _paramitf;

    #region Public Member Functions
    /// <summary>
    /// Gets the underlying data spec of a parameter data
    /// </summary>
    public static DataSpec BuildParameterDataSpec(DXParameterDataObject parameterDataObject, bool displayWithManufacturableFilter)
    {
      // Returns null for a null object, a null adapted parameter, an input that is not an
      // InputParameterDataObject, an input of any nature other than continuous or discrete, and
      // any access other than calculation or input.
      if (parameterDataObject == null)
        return null;

      IParameterItf param = parameterDataObject.AdaptedObject;
      if (param == null)
        return null;

      // A calculated parameter gets a real spec with no bounds set.
      if (param.Access == ParameterAccess.PA_Calculation)
      {
        RealSpec<double> spec;
        spec = new RealSpec<double>();
        spec.UndefinedValue = UndefinedDoubleValue;
        return spec;
      }

      if (param.Access == ParameterAccess.PA_Input)
      {
        InputParameterDataObject ipdo = (parameterDataObject as InputParameterDataObject);
        if (ipdo == null)
          return null;

        bool disabled;
        ParameterNature nature;
        bool useLevel;
        // The three flags are read together under the shared lock, so the spec is chosen from one
        // consistent snapshot.
        lock(Addin.Locker)
        {
          disabled = param.Disabled;
          nature = param.Nature;
          useLevel = param.UseLevels;
        }
       
        // A disabled input gets the same unbounded real spec as a calculated parameter, whatever
        // its nature.
        if (disabled)
        {
          RealSpec<double> spec;
          spec = new RealSpec<double>();
          spec.UndefinedValue = UndefinedDoubleValue;
          return spec;
        }

        if (nature == ParameterNature.PN_Continuous)
        {
          // With levels in use and the filter on, the choices are level indices and the labels are
          // level values; for three levels Options becomes "0", "1", "2", the same indices
          // ManufacturableParameterDataIter returns from GetAsInteger.
          if (useLevel && displayWithManufacturableFilter)
          {
            OptionSpec spec;
            spec = new OptionSpec();
            spec.IsMultiSelect = false;
            lock(Addin.Locker)
            {
              IContinuousItf levels = UnmanagedParameterHelper.GetContinuousItf(param);
              int count = levels.NumberOfLevels;
              spec.Options = new string[count];
              spec.OptionLabels = new string[count];
              for (int i = 0; i < count; i++)
              {
                var value = (double)levels.get_LevelByIndex(i);
                // Values are converted from data units to display units only when both unit
                // strings are non-empty; otherwise the raw level value is labelled.
                if (!string.IsNullOrEmpty(parameterDataObject.DataUnits) && !string.IsNullOrEmpty(parameterDataObject.Units))
                  value = UnitsManager.ConvertUnit(value, parameterDataObject.DataUnits, parameterDataObject.Units,
                                                   parameterDataObject.QuantityName);

                spec.Options[i] = i.ToString(CultureInfo.InvariantCulture);
                spec.OptionLabels[i] = Addin.GetDisplayString(value);
              }
            }
            return spec;
          }
          else
          {
            RealSpec<double> spec;
            spec = new RealSpec<double>();
            spec.UndefinedValue = UndefinedDoubleValue;
            double min;
            double max;
            lock(Addin.Locker)
              UnmanagedParameterHelper.GetParameterBounds(param, out min, out max);

            if (!string.IsNullOrEmpty(parameterDataObject.DataUnits) && !string.IsNullOrEmpty(parameterDataObject.Units))
            {
              min = UnitsManager.ConvertUnit(min, parameterDataObject.DataUnits, parameterDataObject.Units,
                                             parameterDataObject.QuantityName);
              max = UnitsManager.ConvertUnit(max, parameterDataObject.DataUnits, parameterDataObject.Units,
                                             parameterDataObject.QuantityName);
            }
            // Each bound is widened outward by a relative 1e-14 after unit conversion; a minimum
            // of 10 becomes 10 - 1e-13, while a bound of exactly 0 stays 0 because the margin
            // scales with its magnitude.
            spec.Min = min - 1E-14*Math.Abs(min); 
            spec.Max = max+1E-14*Math.Abs(max); 
            return spec;
          }
        }
        else if (nature == ParameterNature.PN_Discrete)
        {
          OptionSpec spec;
          spec = new OptionSpec();
          spec.IsMultiSelect = false;

          lock(Addin.Locker)
          {
            // Options and labels are both the level strings in invariant culture; the arrays are
            // sized from DiscreteLevelValues.Count and filled from GetLevelsAsString, so both must
            // yield the same number of levels.
            int count = ipdo.DiscreteLevelValues.Count;
            spec.Options = new string[count];
            spec.OptionLabels = new string[count];
            int i = 0;
            foreach (string value in ipdo.GetLevelsAsString(CultureInfo.InvariantCulture))
            {
              spec.Options[i] = value;
              spec.OptionLabels[i] = value;
              ++i;
            }
          }

          return spec;
        }
      }
      return null;
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Returns true if data are parameter values
    /// </summary>
    public bool DataAreParameterValues { get; set; }

    /// <summary>
    /// True if continuous parameter data should be displayed with manufacturable filter
    /// </summary>
    public bool DisplayWithManufacturableFilter { get; set; }

    /// <summary>
    /// Gets the instance index of this variable
    /// </summary>
    public int Index { get; private set; }

    /// <summary>
    /// Gets the parameter associated with this Table variable
    /// </summary>
    public DataReference Parameter { get; private set; }

    /// <summary>
    /// When set, this spec is returned by DataSpec as is, ahead of any rebuild or access
    /// adjustment; the constructor resets it to null.
    /// </summary>
    private DataSpec _customSpec;
    /// <summary>
    /// Gets spec for custom variable.
    /// </summary>
    public DataSpec CustomSpec
    {
      get { return _customSpec; }
      set { _customSpec = value; }
    }

    /// <summary>
    /// Gets a bool value that indicates whether the value can be changed or not
    /// </summary>
    public override bool IsReadOnly
    {
      get
      {
        // The variable is read-only if its own flag is set or the table is read-only; && binds
        // tighter than ||, so a null table only relies on the flag.
        return _isReadOnly || ParametricTable != null && ParametricTable.IsReadOnly;
      }
    }

    /// <summary>
    /// Gets the spec of the y values
    /// </summary>
    public override DataSpec DataSpec
    {
      get
      {
        // The spec is rebuilt on every get, so changes to DataAreParameterValues or
        // DisplayWithManufacturableFilter take effect on the next read.
        if (_customSpec != null)
          return _customSpec;

        // A column without parameter values gets an unbounded real spec; a parameter column is
        // rebuilt from the parameter; if neither branch runs, the previous _spec is kept.
        if (!DataAreParameterValues)
          _spec = new RealSpec<double> { UndefinedValue = UndefinedDoubleValue };
        else if (_paramitf != null)
          _spec = BuildParameterDataSpec(_paramObj, DisplayWithManufacturableFilter);

        // Access is overwritten from IsReadOnly each time, replacing whatever access the built
        // spec carried.
        if (_spec != null)
          _spec.Access = IsReadOnly?SpecAccess.ReadOnly:SpecAccess.Input;
        return _spec;
      }
    }

    /// <summary>
    /// Gets an iterator (Mode "first state") on the variable data
    /// </summary>
    public override IVariableDataIter GetValueIterator()
    {
      // Iterators receive the parameter's data unit only for parameter columns; other columns
      // report an empty unit.
      string cacheUnit = DataAreParameterValues ? _paramObj.DataUnits : String.Empty;
      var pio = _paramObj as InputParameterDataObject;
      if (pio != null)
      {
        // The discrete test comes first, so a discrete input gets DiscreteParameterDataIter
        // whatever the filter setting.
        if (pio.IsDiscrete)
        {
          IDiscreteItf discreteITf;
          lock(Addin.Locker)
            discreteITf = UnmanagedParameterHelper.GetDiscreteItf(_paramObj.AdaptedObject);

          return new DiscreteParameterDataIter(Index, ParametricTable, discreteITf);
        }
        else if (pio.UseManufacturableValues && DisplayWithManufacturableFilter)
        {
          IContinuousItf levelsItf;
          lock(Addin.Locker)
            levelsItf = UnmanagedParameterHelper.GetContinuousItf(_paramObj.AdaptedObject);

          return new ManufacturableParameterDataIter(Index, ParametricTable, cacheUnit, levelsItf);
        }
      }
      // Fallback for calculated parameters, continuous inputs without the manufacturable filter,
      // and columns without a parameter.
      return new ParametricVariableDataIter(Index, ParametricTable, cacheUnit);
    }

    /// <summary>
    /// Gets the name of this variable
    /// </summary>
    public override string Name
    {
      get
      {
        // An explicit name, from the table column or the no-data placeholder, wins; otherwise the
        // parameter's display name is used, full or short according to the
        // DX_DisplayParameterFullName preference.
        if (!String.IsNullOrEmpty(_name))
          return _name;

        if (_paramObj != null)
        {
          bool t = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_DisplayParameterFullName");
          return _paramObj.GetDisplayName(t);
        }
        return _name;
      }
    }

    /// <summary>
    /// Gets the data type of this variable
    /// </summary>
    public override DatamType DataType
    {
      get
      {
        var ipdo = _paramObj as InputParameterDataObject;
        // Only discrete inputs of integer or string type map to int or string; every other column
        // reports double.
        if (ipdo != null && ipdo.IsDiscrete)
        {
          switch (ipdo.DiscreteType)
          {
            case InputParameterDataObject.enumDiscreteType.eInteger:
              return DatamType.eInt;
            case InputParameterDataObject.enumDiscreteType.eString:
              return DatamType.eString;
          }
        }
        return DatamType.eDouble;
      }
    }

    /// <summary>
    /// Gets the unit of the variable (for solution and response variable)
    /// </summary>
    public override string Unit
    {
      get
      {
        // Empty unless the column holds parameter values and the parameter has a data unit.
        if(DataAreParameterValues && _paramObj!=null && _paramObj.DataUnits!=null)
          return _paramObj.DataUnits;
        return String.Empty;
      }
    }

    /// <summary>
    /// Quantity name of the parameter, or empty under the same conditions as Unit.
    /// </summary>
    public override string QuantityType
    {
      get
      {
        if(DataAreParameterValues && _paramObj!=null && _paramObj.QuantityName!=null)
          return _paramObj.QuantityName;
        return String.Empty;
      }
    }

    #endregion

    #region Definitions
    /// <summary>
    /// Handle data for parametric design point
    /// </summary>
    public class ParametricVariableDataIter : DXVariableDataIter
    {
      /// <summary>
      /// Zero-based column read from the table; -1 makes GetAsString return the row name instead of
      /// a value.
      /// </summary>
      readonly int _paramIndex;
      readonly string _unit = String.Empty;

      /// <summary>
      /// Holds the converted double for the current row; ClearCache empties it, and the base
      /// MoveNext and Reset call ClearCache, so each row is converted at most once.
      /// </summary>
      private double? _cachedDoubleValue = null;

      #region ctors
      /// <summary>
      /// Sets the unit
      /// </summary>
      public ParametricVariableDataIter(int index0Based, ParametricTableDataObject dxdata, string unit)
        : base(dxdata)
      {
        _unit = unit;
        _paramIndex = index0Based;
      }
      #endregion

      /// <summary>
      /// Gets parameter value as int
      /// </summary>
      public override int GetAsInteger()
      {
        // The integer, unsigned and float getters unbox the cell directly, so the cell must
        // already hold a boxed value of exactly that type; an unboxing cast does not convert.
        if (DXDataTable != null && Iter < Maxiter)
        {
          int val;
          lock (Addin.Locker)
            val = (int)DXDataTable.get_Value(Iter, _paramIndex);
          return val;
        }
        return 0;
      }

      /// <summary>
      /// Gets parameter value as unsigned integer for indexing
      /// </summary>
      public override uint GetAsUnsignedInteger()
      {
        if (DXDataTable != null && Iter < Maxiter)
        {
          uint val;
          lock (Addin.Locker)
            val = (uint)DXDataTable.get_Value(Iter, _paramIndex);
          return val;
        }
        return 0;
      }

      /// <summary>
      /// Gets parameter value as float
      /// </summary>
      public override float GetAsFloat()
      {
        if (DXDataTable != null && Iter < Maxiter)
        {
          float val;
          lock (Addin.Locker)
            val = (float)DXDataTable.get_Value(Iter, _paramIndex);
          return val;
        }
        return 0.0f;
      }

      /// <summary>
      /// Gets parameter value as double
      /// </summary>
      public override double GetAsDouble()
      {
        // A cached value, including NaN or 0.0, is returned without touching the table.
        if (_cachedDoubleValue != null)
          return (Double)_cachedDoubleValue;

        if (DXDataTable != null && Iter < Maxiter)
        {
          object oValue;
          lock (Addin.Locker)
            oValue = DXDataTable.get_Value(Iter, _paramIndex);
          // A null cell and Double.MaxValue both become NaN; a cell of 2.5 caches 2.5, and a read
          // past the last row or without a table caches 0.0.
          double val = oValue == null ? Double.NaN : Convert.ToDouble(oValue, CultureInfo.InvariantCulture);
          _cachedDoubleValue = val == Double.MaxValue ? Double.NaN : val;
        }
        else
          _cachedDoubleValue = 0.0;

        return (Double)_cachedDoubleValue;
      }

      /// <summary>
      /// Invoked by the base MoveNext and Reset before the new row is read.
      /// </summary>
      protected override void ClearCache()
      {
        _cachedDoubleValue = null;
      }

      /// <summary>
      /// Gets parameter value as string
      /// </summary>
      public override string GetAsString()
      {
        if (DXDataTable == null)
          return Message.Format("No data");
        if (Iter < Maxiter)
        {
          lock (Addin.Locker)
          {
            if (_paramIndex == -1)
            {
              return DXDataTable.get_NameRow(Iter);
            }
            var cell = DXDataTable.get_Value(Iter, _paramIndex);
            // A null cell becomes NaN and is written as "NaN"; other cells must be boxed doubles
            // and use round-trip format, so 0.1 gives "0.1". Unlike GetAsDouble, Double.MaxValue
            // is not mapped to NaN here.
            var value = cell == null ? Double.NaN : (double)cell;
            return value.ToString("R", CultureInfo.InvariantCulture);
          }
        }
        return String.Empty;
      }

      /// <summary>
      /// Gets the unit associated to the DXDataTable
      /// </summary>
      public override string GetUnit()
      {
        // The data unit passed at construction, empty for columns without parameter values.
        return _unit;
      }

      /// <summary>
      /// Gets the current element
      /// </summary>
      public override object Current
      {
        get
        {
          // Returns the raw cell object, unconverted, or null outside the rows.
          if (DXDataTable != null && Iter < Maxiter)
          {
            lock (Addin.Locker)
              return DXDataTable.get_Value(Iter, _paramIndex);
          }
          return null;
        }
      }
    }

    /// <summary>
    /// Handle data for parametric design point parameter with manufacturable value
    /// </summary>
    public class ManufacturableParameterDataIter : DXVariableDataIter
    {
      readonly int _paramIndex;
      readonly string _unit = String.Empty;
      /// <summary>
      /// Continuous-level interface used to map a cell value to its level index.
      /// </summary>
      readonly IContinuousItf _continuousValueContainer;

      #region ctors
      /// <summary>
      /// Sets the unit
      /// </summary>
      public ManufacturableParameterDataIter(int index0Based, ParametricTableDataObject dxdata, string unit, IContinuousItf continuousValueContainer)
        : base(dxdata)
      {
        _unit = unit;
        _paramIndex = index0Based;
        _continuousValueContainer = continuousValueContainer;
      }
      #endregion

      /// <summary>
      /// Gets parameter value as int
      /// </summary>
      public override int GetAsInteger()
      {
        if (DXDataTable != null && Iter < Maxiter)
        {
          int val;
          lock (Addin.Locker)
          {
            // Returns the index of the level matching the cell value, not the value, matching the
            // index options of the OptionSpec built for this case; the cell must be a boxed
            // double.
            var value = (double)DXDataTable.get_Value(Iter, _paramIndex);
            val = _continuousValueContainer.get_IndexOfLevel(value);
          }
          return val;
        }
        return 0;
      }

      /// <summary>
      /// Gets parameter value as unsigned integer for indexing
      /// </summary>
      public override uint GetAsUnsignedInteger()
      {
        if (DXDataTable != null && Iter < Maxiter)
        {
          uint val;
          lock (Addin.Locker)
          {
            var value = (double)DXDataTable.get_Value(Iter, _paramIndex);
            val = (uint)_continuousValueContainer.get_IndexOfLevel(value);
          }
          return val;
        }
        return 0;
      }

      /// <summary>
      /// Gets parameter value as double
      /// </summary>
      public override double GetAsDouble()
      {
        // Same null and Double.MaxValue to NaN mapping as ParametricVariableDataIter, but without
        // caching.
        if (DXDataTable != null && Iter < Maxiter)
        {
          object oValue;
          lock (Addin.Locker)
            oValue = DXDataTable.get_Value(Iter, _paramIndex);
          double val = oValue == null ? Double.NaN : Convert.ToDouble(oValue, CultureInfo.InvariantCulture);
          return val == Double.MaxValue ? Double.NaN : val;
        }
        return 0.0;
      }

      /// <summary>
      /// Gets parameter value as string
      /// </summary>
      public override string GetAsString()
      {
        // Built on GetAsDouble, so a missing table or a read past the last row yields "0" rather
        // than the no-data message.
        return GetAsDouble().ToString("R", CultureInfo.InvariantCulture);
      }

      /// <summary>
      /// Gets the unit associated to the DXDataTable
      /// </summary>
      public override string GetUnit()
      {
        return _unit;
      }

      /// <summary>
      /// Gets the current element
      /// </summary>
      public override object Current
      {
        // Returns the converted double boxed, not the raw cell.
        get { return GetAsDouble(); }
      }
    }

    /// <summary>
    /// Handle data for parametric design point parameter with discrete value
    /// </summary>
    public class DiscreteParameterDataIter : DXVariableDataIter
    {
      readonly int _paramIndex;
      /// <summary>
      /// Discrete-level container; each cell holds a level index that is looked up here.
      /// </summary>
      readonly IDiscreteItf _discreteValueContainer;
      #region ctors
      /// <summary>
      /// Creates the iterator on the discrete levels of a parameter
      /// </summary>
      public DiscreteParameterDataIter(int index0Based, ParametricTableDataObject dxdata, IDiscreteItf discreteValueContainer)
        : base(dxdata)
      {
        _paramIndex = index0Based;
        _discreteValueContainer = discreteValueContainer;
      }
      #endregion

      /// <summary>
      /// Gets parameter value as int
      /// </summary>
      public override int GetAsInteger()
      {
        if (DXDataTable != null && Iter < Maxiter)
        {
          int val;
          lock (Addin.Locker)
          {
            var value = DXDataTable.get_Value(Iter, _paramIndex);
            // The cell is converted to an int index and its level is looked up; the level object
            // is unboxed to int, so this needs integer-typed levels.
            val = (int)(_discreteValueContainer.get_LevelByIndex(Convert.ToInt32(value), true));
          }
          return val;
        }
        return 0;
      }

      /// <summary>
      /// Gets parameter value as unsigned integer for indexing
      /// </summary>
      public override uint GetAsUnsignedInteger()
      {
        if (DXDataTable != null && Iter < Maxiter)
        {
          uint val;
          lock (Addin.Locker)
          {
            var value = DXDataTable.get_Value(Iter, _paramIndex);
            val = (uint)(_discreteValueContainer.get_LevelByIndex(Convert.ToInt32(value), true));
          }
          return val;
        }
        return 0;
      }

      /// <summary>
      /// Gets parameter value as string
      /// </summary>
      public override string GetAsString()
      {
        if (DXDataTable == null)
          return Message.Format("No data");
        if (Iter < Maxiter)
        {
          lock (Addin.Locker)
          {
            var value = DXDataTable.get_Value(Iter, _paramIndex);
            // A level that is not a string yields null through the as cast.
            return _discreteValueContainer.get_LevelByIndex(Convert.ToInt32(value), true) as string;
          }
        }
        return String.Empty;
      }

      /// <summary>
      /// Gets the current element
      /// </summary>
      public override object Current
      {
        get
        {
          if (DXDataTable != null && Iter < Maxiter)
          {
            lock (Addin.Locker)
            {
              var value = DXDataTable.get_Value(Iter, _paramIndex);
              // Returns the level object itself rather than the stored index.
              return _discreteValueContainer.get_LevelByIndex(Convert.ToInt32(value), true);
            }
          }
          return null;
        }
      }
    }

    #endregion

    #region ParametricTableVariable ctors
    /// <summary>
    /// Creates a variable from a column of the parametric table
    /// </summary>
    public ParametricTableVariable(IProtectedContext context, int index0Based, ParametricTableDataObject table, DataReference parameter = null)
      : base(table)
    {
      // Defaults are set before the null-table check so they hold even on the early return.
      DisplayWithManufacturableFilter = true;
      // Set from the argument before the table check, so it can be true while _paramObj stays
      // null.
      DataAreParameterValues = (parameter != null);
      Index = index0Based;
      // Read-only by default; only a column bound to a parameter becomes editable.
      _isReadOnly = true;
      if (ParametricTable == null)
      {
        // Early return leaves Parameter, _paramObj and _paramitf null and skips setting Dependent.
        _name = "No Data++";
        return;
      }

      Parameter = parameter;
      if (Parameter != null)
      {
        // The bound object is dereferenced right away to fetch its adapted interface.
        _paramObj = context.Project.Bind<DXParameterDataObject>(Parameter);
        _paramitf = _paramObj.AdaptedObject;
        _isReadOnly = false;
      }
      else if (Parameter == null && ParametricTable.IsLoaded && ParametricTable.DimCol > index0Based)
      {
        // The column name is read only when the table is loaded and the index is within its column
        // count; otherwise _name stays unset and Name falls back to the parameter or returns it
        // unset.
        lock (Addin.Locker)
          _name = ParametricTable.AdaptedObject.get_NameCol(index0Based);
      }
      // Every table-backed column is marked dependent, unlike the header variable, which sets
      // false.
      Dependent = true;
      _customSpec = null;
    }
    #endregion
  }
}
