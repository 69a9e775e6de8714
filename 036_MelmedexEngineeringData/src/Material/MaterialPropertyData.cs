/*
 * Stores one material property's data as a variable table and adds material-specific behaviour on
 * top of VariableTable. CreateVariable picks the variable class from the property's TypeName,
 * Behavior and DefinitionMethod, and AddVariable routes options variables to their own list.
 * RemoveRows renumbers the "Index i" column after rows are removed. EqualsTo compares two tables
 * step by step, from type name and qualifiers down to every value in row-order-independent form,
 * and records the first difference in the inherited status fields that GetLastState reports.
 * HasConsistentReferenceUnits checks the "Reference Unit" qualifiers against a solver unit system,
 * and the Symbol extension reads the "Symbol" qualifier.
 */
#region using Directives
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;
using Melmedex.Core.Units;
using System.Linq;
#endregion

namespace Melmedex.EngineeringData.Material
{
    [Serializable]
    [Guid("180F7311-15EE-4e91-9A20-A4FB336A8523")]
    public class MaterialPropertyDataClass : VariableTable, IMaterialPropertyData, IVariableTable, Melviren.TabularData.ISheetInfo
    {
        /// <summary>
        /// Static lock and counter, separate from the collection class's, give every instance of
        /// this table class an ID from one shared sequence.
        /// </summary>
        protected static readonly object IdCounterLock = new Object();
        static uint _idCounter = 1;

        /// <summary>The reference the Engineering Data add-in keeps for the table's data object.</summary>
        public Melmedex.Core.DataModel.DataReference DataReference { get; set; }

        /// <summary>The variable the table's value rows show: its first dependent variable, or null.</summary>
        public IDataVariable DefaultVariable
        {
            get { return Dependents.Count > 0 ? Dependents.Get(0) : null; }
        }

        public MaterialPropertyDataClass()
        {
        }

        /// <summary>
        /// Copy constructor; all copying is done by the VariableTable base constructor.
        /// </summary>
        public MaterialPropertyDataClass(MaterialPropertyDataClass anotherPropertyData) :
            base(anotherPropertyData)
        {
        }

        /// <summary>
        /// Same scheme as the collection: the ID is taken under the lock. On reaching
        /// UInt32.MaxValue the counter restarts at 1 with a trace line, so MaxValue is never
        /// issued.
        /// </summary>
        protected override void CounterConstruct()
        {
            lock (IdCounterLock)
            {
                if (_idCounter == UInt32.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n MaterialPropertyDataClass ID reached MaxValue");
                }

                ID = _idCounter++;
            }
        }

        /// <summary>
        /// Makes the table's variable collection a MaterialVariableCollClass instead of the base
        /// type.
        /// </summary>
        protected override VariableColl CreateVariableColl()
        {
              return new MaterialVariableCollClass ();
        }
        
        /// <summary>
        /// Checks run in a fixed order and the first that applies wins: an explicit
        /// OptionsVariableClass or FieldVariableClass type, then the name "Options Variable", then
        /// a "Field Variable" qualifier. Any other type argument is ignored, and these special
        /// variables come back without TypeName set. Otherwise the class follows the property:
        /// isotropic Elasticity, bilinear S-N Curve and Prony each get their own class, and
        /// everything else gets a MaterialVariableClass. In that case name, if given, becomes the
        /// variable's TypeName.
        /// </summary>
        public override IDataVariable CreateVariable(string name = null, IEnumerable<string> qualifiers = null, Type type = null)
        {
            if (type == typeof(OptionsVariableClass))
            {
                return new OptionsVariableClass();
            }

            if (type == typeof(FieldVariableClass))
            {
                return new FieldVariableClass();
            }

            if (name != null && name == "Options Variable")
            {
                return new OptionsVariableClass();
            }

            if (qualifiers != null && qualifiers.Contains("Field Variable"))
            {
                return new FieldVariableClass();
            }

            IDataVariable dataVariable;

            if (this.TypeName == "Elasticity" && this.Behavior == "Isotropic")
            {
                dataVariable = new MaterialIsoElasticVariableClass();
            }
            else if (this.TypeName == "S-N Curve" && this.DefinitionMethod == "Bilinear")
            {
                dataVariable = new MaterialSNCurveVariableClass();
            }
            else if (this.TypeName == "Prony")
            {
                dataVariable = new MaterialItemVariableClass();
            }
            else
            {
                dataVariable = new MaterialVariableClass();
            }

            if (name != null)
            {
                dataVariable.TypeName = name;
            }

            return dataVariable;
        }

        /// <summary>
        /// Removes the range.
        /// </summary>
        /// <param name="begin">The begin.</param>
        /// <param name="end">The end.</param>
        /// <param name="sortedIndex">if set to <c>true</c> [sorted index].</param>
        public override void RemoveRows(uint begin, uint end, bool sortedIndex)
        {
            // Without an "Index i" variable there is nothing to renumber, so the base removal is
            // all that happens.
            IDataVariable index = GetVariableByType("Index i");
            if (index == null)
            {
                base.RemoveRows(begin, end, sortedIndex);
                return;
            }

            // With no independents the index runs down the whole table, so every row from begin to
            // the end is renumbered by position after the removal.
            if (Independents.Count == 0)
            {
                base.RemoveRows(begin, end, sortedIndex);

                // The two thermal expansion types keep a 0-based index and all others are 1-based.
                // Removing row 2 of 5 leaves rows 2 and 3, which get 3 and 4 (or 2 and 3 for those
                // two types); rows before begin keep their values.
                bool adjust = (this.TypeName != "Glass Coefficient of Thermal Expansion") && (this.TypeName != "Liquid Coefficient of Thermal Expansion");

                for (uint i = begin; i < RowsCount; i++)
                {
                    double val = Convert.ToDouble(i);
                    if (adjust)
                    {
                        val = val + 1;
                    }

                    index.SetDatum(i, val);
                }

                return;
            }

            // With independents, the index is numbered within each group of rows that share the
            // same independent values. The independent values of the first removed row are
            // captured before removal so its group can be found afterwards; dependentData holds
            // these values despite its name. sortBy lists the independents as "A::B::".
            StringBuilder sortBy = new StringBuilder();
            Dictionary<IDataVariable, IDatum> dependentData = new Dictionary<IDataVariable, IDatum>();
            foreach (IDataVariable independent in Independents)
            {
                sortBy.Append(independent.TypeName);
                sortBy.Append("::");
                dependentData[independent] = independent.GetDatum(begin);
            }

            if (sortedIndex)
            {
                // if it is not sorted, sortedIndex denotes the original index
                // otherwise we convert the row to its original index (as original index was sorted prior to removing range)
                sortBy.Append(PrimaryIndependent.TypeName);
                // Sort takes the names ";"-separated, so "A::B::P" becomes "A;B;P". The "::" form
                // in sortBy, now including the primary independent, is what groups the rows below.
                Sort(sortBy.ToString().Replace("::", ";"));
            }

            // Position in the group from which numbering must be redone. It is begin itself when
            // indices are sorted; otherwise it is the removed row's stored index minus 1, since
            // stored indices are 1-based, so a removed row holding index 2 gives 1.
            uint rowToReplace = sortedIndex ? begin : (uint)(index.GetDatum(begin, sortedIndex).Value - 1);
            base.RemoveRows(begin, end, sortedIndex);

            // Groups the remaining rows by sortBy. The group whose first row has the captured
            // values and units is the removed row's group. If none matches, as when the removed
            // row was the only one in its group, no index is changed.
            ISortedVariableTable sortedRowSet = GetSortedRowSet(sortBy.ToString());
            ISortedTableColl uniqueSets = sortedRowSet.UniqueSet;

            ISortedVariableTable matchedSet = null;
            foreach (ISortedVariableTable uniqueSet in uniqueSets)
            {
                bool match = true;
                foreach (KeyValuePair<IDataVariable, IDatum> pair in dependentData)
                {
                    IDatum sortedValue = uniqueSet.GetDatum(0, pair.Key.TypeName, pair.Value.Unit);
                    if (sortedValue.Value != pair.Value.Value || sortedValue.Unit != pair.Value.Unit)
                    {
                        match = false;
                        break;
                    }
                }

                if (match)
                {
                    matchedSet = uniqueSet;
                    break;
                }
            }

            if (matchedSet != null)
            {
                // The group is ordered by index, and rows from rowToReplace on are renumbered i+1,
                // written back at each row's original position in the table. The index variable is
                // detached from the table and updated inside a batch meanwhile. Example: a group
                // indexed 1, 2, 3 loses index 2, rowToReplace is 1, and the row that held 3 is set
                // to 2.
                matchedSet.OrderBy = index.TypeName;
                ((Variable)index).BeginBatchUpdate();
                index.Owner = null;
                for (uint i = rowToReplace; i < matchedSet.Count; i++)
                {
                    uint originalIndex = (uint)matchedSet.GetOriginalIndex((int)i);
                    index.SetDatum(originalIndex, Convert.ToDouble(i + 1));
                }

                index.Owner = this;
                ((Variable)index).EndBatchUpdate();
            }
        }

        /// <summary>
        /// Options variables go to the table's separate options list, and isDependent is not used
        /// for them; every other variable goes through the base.
        /// </summary>
        public override void AddVariable(IDataVariable variable, bool isDependent)
        {
            if (variable is OptionsVariableClass)
            {
                this.AddOptionsVariable(variable);
            }
            else
            {
                base.AddVariable(variable, isDependent);
            }
        }

        /// <summary>
        /// After the base clone, hidden qualifiers are replaced by the source's when the source is
        /// also a MaterialPropertyDataClass. For any other source, or null, this table's hidden
        /// qualifiers are left as they were.
        /// </summary>
        public override void Clone(IVariableTable anotherVarTable)
        {
            base.Clone(anotherVarTable);
            if (anotherVarTable != null)
            {
                MaterialPropertyDataClass materialPropData = anotherVarTable as MaterialPropertyDataClass;
                if (materialPropData != null)
                {
                    this.HiddenQualifierColl.RemoveAll();
                    foreach (Melviren.TabularData.IQualifier hiddenQualifier in materialPropData.HiddenQualifierColl)
                    {
                        (this.HiddenQualifierColl as QualifierCollClass).Add(hiddenQualifier);
                    }
                }
            }
        }

        /// <summary>
        /// For the table named "Zero-Thermal-Strain Reference Temperature", a request for
        /// "Reference Temperature" is redirected to the variable carrying the table's full name.
        /// The result is null when no variable has the type or it is not an IMaterialVariable.
        /// </summary>
        public IMaterialVariable GetMaterialVariableByType(string type)
        {
            if (Name == "Zero-Thermal-Strain Reference Temperature" && type == "Reference Temperature")
                type = "Zero-Thermal-Strain Reference Temperature";

            return GetVariableByType(type) as IMaterialVariable;
        }

        /*
       /// <summary>
       /// * This method will not take Hiden Qualifiers into consideration!
       /// </summary>
       /// <param name="PropertyDataObj"></param>
       /// <returns></returns>
       self implemented version of EqualsTo for Material Only. This will not Check Hidden Qualifiers
       */
        public bool EqualsTo(IMaterialPropertyData PropertyDataObj)
        {
            // Checks run from cheapest to costliest and stop at the first difference. That
            // difference sets the status code and a name, usually this table's type name, for
            // GetLastState to report. A true result leaves PropertyDataChanged with an empty name.
            EDChangedType = EnumEDChangedType.PropertyDataChanged;
            EDChangedTypeName = string.Empty;

            if (PropertyDataObj == null)
            {
                EDChangedType = EnumEDChangedType.InValidObject;
                EDChangedTypeName = this._typeName;
                return false;
            }
            if (ReferenceEquals(this, PropertyDataObj))
            {
                EDChangedType = EnumEDChangedType.PropertyDataChanged;
                EDChangedTypeName = string.Empty;
                return true;
            }

            MaterialPropertyDataClass propDataObj = PropertyDataObj as MaterialPropertyDataClass;
            if (propDataObj == null || this == null)
            {
                EDChangedType = EnumEDChangedType.InValidObject;
                EDChangedTypeName = this._typeName;
                return false;
            }

            if (this._typeName != propDataObj._typeName)
            {
                EDChangedType = EnumEDChangedType.PropertyDataTypeChanged;
                EDChangedTypeName = this._typeName;
                return false;
            }

            // Table qualifiers are compared, ignoring none of the option qualifiers, only when
            // this table's QualifierColl is a QualifierCollClass.
            QualifierCollClass baseQualifierColl = this.QualifierColl as QualifierCollClass;
            QualifierCollClass propQualifierColl = propDataObj.QualifierColl as QualifierCollClass;
            if (baseQualifierColl != null)
            {
                if (!baseQualifierColl.EqualsWithoutOptions(propQualifierColl, false))
                {
                    EDChangedType = EnumEDChangedType.PropertyDataQualiferCollChanged;
                    EDChangedTypeName = this._typeName;
                    return false;
                }
            }

            if (this.Variables.Count != propDataObj.Variables.Count)
            {
                EDChangedType = EnumEDChangedType.PropertyDataVariableCountChanged;
                EDChangedTypeName = this._typeName;
                return false;
            }

            // Both variable lists are sorted so they pair by position. Each pair must agree in
            // TypeName and dependent flag, whatever order the variables were added in.
            List<IDataVariable> thisVariables = new List<IDataVariable>(this.Variables as VariableColl);
            List<IDataVariable> dataObjVariables = new List<IDataVariable>(propDataObj.Variables as VariableColl);
            thisVariables.Sort();
            dataObjVariables.Sort();
            for (int i = 0; i < thisVariables.Count; i++)
            {
                IDataVariable thisVar = thisVariables[i];
                IDataVariable dataObjVar = dataObjVariables[i];
                if (thisVar.TypeName != dataObjVar.TypeName || thisVar.Dependent != dataObjVar.Dependent)
                {
                    EDChangedType = EnumEDChangedType.PropertyDataVariableChanged;
                    EDChangedTypeName = this._typeName;
                    return false;
                }
            }

            // A primary independent mismatch reports "type::variable" as the name, using this
            // table's primary independent.
            if (this._primaryIndependent != null)
            {
                if ((this._primaryIndependent.TypeName != propDataObj._primaryIndependent.TypeName) ||
                    (this._primaryIndependent.Dependent != propDataObj._primaryIndependent.Dependent))
                {
                    EDChangedType = EnumEDChangedType.PropertyDataVariableChanged;
                    EDChangedTypeName = this._typeName + "::" + this._primaryIndependent.TypeName;
                    return false;
                }
            }

            for (int i = 0; i < thisVariables.Count; i++)
            {
                IDataVariable thisVar = thisVariables[i];
                IDataVariable dataObjVar = dataObjVariables[i];

                QualifierCollClass thisVarQualColl = thisVar.QualifierColl as QualifierCollClass;
                QualifierCollClass dataObjVarQualColl = dataObjVar.QualifierColl as QualifierCollClass;

                // Variable QualifierColl could be null, but for some variables, it don't !
                // e.g. Hardening in Viscoelastic Data
                if(thisVarQualColl != null)
                {
                    if (!thisVarQualColl.EqualsWithoutOptions(dataObjVarQualColl, false))
                    {
                        // When qualifiers differ, two field variables still count as equal if
                        // FieldVariableClass.EqualTo says so; any other pair fails.
                        FieldVariableClass fieldVar1 = thisVar as FieldVariableClass;
                        FieldVariableClass fieldVar2 = dataObjVar as FieldVariableClass;
                        if (fieldVar1 == null || fieldVar2 == null || !fieldVar1.EqualTo(fieldVar2))
                        {
                            EDChangedType = EnumEDChangedType.PropertyDataVariableChanged;
                            EDChangedTypeName = this._typeName + "::" + thisVar.TypeName;
                            return false;
                        }
                    }
                }
            }

            // Compare OptionsVariables
            if (this.OptionsVariables.Count != propDataObj.OptionsVariables.Count)
            {
                EDChangedType = EnumEDChangedType.PropertyDataVariableCountChanged;
                EDChangedTypeName = this._typeName;
                return false;
            }
            // Options variables are checked by count and, after sorting, by their qualifiers only;
            // their values are not compared.
            List<IDataVariable> thisOptionsVariables = new List<IDataVariable>(this.OptionsVariables as VariableColl);
            List<IDataVariable> dataObjOptionsVariables = new List<IDataVariable>(propDataObj.OptionsVariables as VariableColl);
            thisOptionsVariables.Sort();
            dataObjOptionsVariables.Sort();
            for (int i = 0; i < thisOptionsVariables.Count; i++)
            {
                IDataVariable thisOptVar = thisOptionsVariables[i];
                IDataVariable dataObjOptVar = dataObjOptionsVariables[i];
                
                QualifierCollClass thisOptVarQualColl = thisOptVar.QualifierColl as QualifierCollClass;
                QualifierCollClass dataObjOptVarQualColl = dataObjOptVar.QualifierColl as QualifierCollClass;

                if (thisOptVarQualColl != null)
                {
                    if (!thisOptVarQualColl.EqualsWithoutOptions(dataObjOptVarQualColl, false))
                    {
                        EDChangedType = EnumEDChangedType.PropertyDataVariableChanged;
                        EDChangedTypeName = this._typeName + "::" + thisOptVar.TypeName;
                        return false;
                    }
                }
            }

            //Create a list of variables to sort the entire row set including indeps and deps
            string commaSeperatedVariables = string.Empty;
            // Joins every variable name with "::", e.g. "Temperature::Density". Both tables are
            // sorted by this same list taken from this table, so rows match by content rather than
            // by insertion order.
            bool first = true;
            foreach (IDataVariable var in Variables)
            {
                if (first)
                {
                    first = false;
                    commaSeperatedVariables += var.TypeName;
                }
                else
                    commaSeperatedVariables += "::" + var.TypeName;
            }
            ISortedVariableTable sortedRowSet = GetSortedRowSet(commaSeperatedVariables);
            ISortedVariableTable otherSortedRowSet = propDataObj.GetSortedRowSet(commaSeperatedVariables);

            // A row count difference in the sorted sets is reported as a variable count change.
            if (sortedRowSet.Count != otherSortedRowSet.Count)
            {
                EDChangedType = EnumEDChangedType.PropertyDataVariableCountChanged;
                EDChangedTypeName = this._typeName;
                return false;
            }

            foreach (IDataVariable var in Variables)
            {
                IVariableDataIter thisIter = sortedRowSet.GetIterator(var.TypeName);
                IVariableDataIter dataObjIter = otherSortedRowSet.GetIterator(var.TypeName);
                // Values are walked column by column in sorted row order. The loop stops at the
                // shorter iterator, though the row counts already agree.
                while (thisIter.MoveNext() && dataObjIter.MoveNext())
                {
                    // A value or unit difference is not final. The other value is converted into
                    // this value's unit for the variable's quantity type and compared again, so 1
                    // m against 1000 mm passes. A failed conversion counts as a change, and the
                    // name records both values as "type::this|other".
                    if (!Util.DBL_Equal(thisIter.GetAsDouble(), dataObjIter.GetAsDouble()) ||
                            thisIter.GetUnit() != dataObjIter.GetUnit())
                    {
                        // Compare After the conversion
                        try
                        {
                            if (!Util.DBL_Equal(thisIter.GetAsDouble(), (Util.UnitsManagerWrapper.ConvertUnit(dataObjIter.GetAsDouble(), dataObjIter.GetUnit(), thisIter.GetUnit(), var.QuantityType))))
                            {
                                EDChangedType = EnumEDChangedType.PropertyDataVariableValueChanged;
                                EDChangedTypeName = this._typeName + "::" + thisIter.GetAsString() + "|" + dataObjIter.GetAsString();
                                return false;
                            }
                        }
                        catch (Exception)
                        {
                            EDChangedType = EnumEDChangedType.PropertyDataVariableValueChanged;
                            EDChangedTypeName = this._typeName + "::" + thisIter.GetAsString() + "|" + dataObjIter.GetAsString();
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        
        /// <summary>
        /// Returns true unless a unit listed in a "Reference Unit" qualifier differs from the
        /// solver unit system's unit for its quantity. A null or empty system name throws
        /// ArgumentException, and a table without such qualifiers passes.
        /// </summary>
        public bool HasConsistentReferenceUnits(string SolverUnitSystem)
        {
            if (string.IsNullOrEmpty(SolverUnitSystem))
            {
                throw new ArgumentException("SolverUnitSystem name is Empty or Null.");
            }

            List<string> QuantityTypes = new List<string>() { "Length", "Force", "Stress", "Temperature", "Time", "Per Time" };
            Dictionary<string, string> specificTemperatureUnitMappings = new Dictionary<string, string>() { 
                {"K", "C"}, 
                {"C", "K"}, 
                {"R", "F"}, 
                {"F", "R"} 
            };

            foreach (Melviren.TabularData.IQualifier qualifier in this.QualifierColl)
            {
                if (qualifier.Name.StartsWith("Reference Unit"))
                {
                    // The qualification holds a comma-separated unit list, and each trimmed entry
                    // is checked on its own; "m, N, C" gives three checks.
                    string[] splitString = qualifier.Qualification.Split(',');
                    foreach (string s in splitString)
                    {
                        string rstring = s.Trim();
                        var quantityTypes = UnitsManager.GetQuantityNamesForUnit(rstring);
                        // A unit can belong to several quantities. The first that is one of the
                        // six listed wins; otherwise the first name returned is used.
                        string quantityTypes0 = quantityTypes[0];
                        foreach (string q in quantityTypes)
                        {
                            if (QuantityTypes.Contains(q))
                            {
                                quantityTypes0 = q;
                                break;
                            }
                        }

                        // The unit system is initialised for every unit checked, and a failure
                        // throws instead of returning false.
                        if (!Util.InitUserUnitSystem(SolverUnitSystem))
                        {
                            throw new Exception("Failed to create UnitSystem");
                        }

                        string refUnit = UnitsManager.GetQuantityUnitForUnitSystem(SolverUnitSystem, quantityTypes0);

                        if (refUnit != rstring) // For Engg Units - check for Temperature type only
                        {
                            // Temperature is accepted when the unit is the mapped counterpart of
                            // the reference unit: with K as the system's temperature unit, "C"
                            // passes and "F" fails. Any other quantity must match exactly.
                            if (quantityTypes0 == "Temperature")
                            {
                                if (specificTemperatureUnitMappings[refUnit] == rstring) // For Temperature Deltas - eg. K and C QL
                                {
                                    continue;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false; // Unit is not the reference unit of the unit system
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Explicit interface member that adapts the interface's ref parameters to the out-based
        /// GetLastState; incoming values are overwritten.
        /// </summary>
        bool IMaterialPropertyData.GetLastState(ref EnumEDChangedType c, ref string d)
        {
            return GetLastState(out c, out d);
        }
    }

    public static class IMaterialPropertyDataExtender
    {
        /// <summary>
        /// Returns the Qualification of the table's "Symbol" qualifier, or an empty string when
        /// there is none. The argument is expected to be a MaterialPropertyDataClass.
        /// </summary>
        public static string Symbol(this IMaterialPropertyData materialPropertyData)
        {
            MaterialPropertyDataClass materialPropertyDataClass = materialPropertyData as MaterialPropertyDataClass;
            Melviren.TabularData.IQualifier qualifier = materialPropertyDataClass.GetQualifierByName("Symbol");

            if (qualifier != null)
            {
                return qualifier.Qualification;
            }
            return string.Empty;
        }
    }
}
