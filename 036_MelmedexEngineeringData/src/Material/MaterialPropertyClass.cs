/*
 * Models one material property as a tabular-data source: descriptive strings, an owned collection
 * of property data tables (sheets), visible and hidden qualifier collections and an optional
 * dependency list. The tabular-data methods find a sheet either by the instance itself or by name
 * plus qualifiers. The name-plus-qualifier route goes through GetMaterialPropertyDataByQualifier,
 * which merges the requested qualifiers with this property's own before it queries the data
 * collection. Edits raise DataModified events; while WatchChildren is on, changes inside the child
 * collections reach ChildDataMemberModified, which passes them on and drops the unique-data
 * snapshot that FilterSheet uses. Clone, EqualsTo with GetLastState, and the static layout and
 * type-name helpers copy or compare properties, and they treat glossary tokens of the form
 * <<name>> as aliases.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData.Data.Implementation;
using Melviren.TabularData;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Material
{
    [Serializable]
    [Guid("43304CC0-143D-489c-92A1-0F8B339CE1AA")]
    public partial class MaterialPropertyClass : EDBaseClass, IMaterialProperty, IFilterTabularData, ITabularDataWrite, ITabularDataIndexed, ITabularData, IComparable
    {
        /// <summary>
        /// Backing field for both Name and the obsolete TypeName, so the two properties always read
        /// and write the same value.
        /// </summary>
        protected string _name;
        /// <summary>
        /// Holds free text plus optional &lt;&lt;alias&gt;&gt; tokens; IsSameTypeName searches it,
        /// so it is kept non-null by the Glossary setter and by initialize.
        /// </summary>
        protected string _glossary;
        protected string _description;
        /// <summary>
        /// Has no public setter; only initialize and Clone assign it.
        /// </summary>
        protected string _domain;
        protected string _target;
        /// <summary>
        /// The owned sheets of this property; it is disposed with this object and recreated when
        /// Clone is called with null.
        /// </summary>
        protected MaterialPropertyDataCollClass _propertyDataColl;
        protected object _mutuallyExclusive;
        protected QualifierCollClass _qualifierColl;
        /// <summary>
        /// Qualifiers that GetQualifierByName falls back to, but that QualifierList and
        /// GetQualifierActiveOptionByName do not expose.
        /// </summary>
        protected QualifierCollClass _hiddenQualifierColl;
        /// <summary>
        /// Created on the first AddDependency; a null list means there are no dependencies.
        /// </summary>
        protected List<IMaterialProperty> _dependencies;

        #region Constructor
        public MaterialPropertyClass()
        {
            initialize();
        }
        /// <summary>
        /// Resets the scalar fields to empty strings and installs a fresh data collection; the
        /// qualifier collections are left to their lazy getters, so Clone(null) must null them
        /// itself.
        /// </summary>
        private void initialize()
        {
            _name = string.Empty;
            _glossary = string.Empty;
            _description = string.Empty;
            _domain = string.Empty;
            _target = string.Empty;

            _propertyDataColl = new MaterialPropertyDataCollClass();
            _mutuallyExclusive = null;

            _dependencies = null;
        }

        private bool _disposed = false;
        /// <summary>
        /// The managed cleanup runs at most once; WatchChildren is dropped by one level and
        /// base.Dispose is called on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    DisposeManagedObjects();
                }
                WatchChildren = false;
            }
            _disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The data collection is disposed unconditionally because initialize always creates one;
        /// the qualifier collections may still be null if their getters were never used.
        /// </summary>
        private void DisposeManagedObjects()
        {
            _propertyDataColl.Dispose();
            if (_qualifierColl != null)
            {
                _qualifierColl.Dispose();
            }
            if (_hiddenQualifierColl != null)
            {
                _hiddenQualifierColl.Dispose();
            }
        }

        #endregion
        #region WatchChildren

        /// <summary>
        /// A nesting counter rather than a flag: true, true, false leaves it at 1 and the
        /// collections stay registered until a second false brings it to 0.
        /// </summary>
        private uint _watchChildren;
        /// <summary>
        /// The hidden qualifier collection is never registered, so edits to it do not reach
        /// ChildDataMemberModified.
        /// </summary>
        public override bool WatchChildren     // for performance purpose
        {
            get
            {
                return _watchChildren != 0;
            }
            set
            {
                if (value)
                {
                    ++_watchChildren;
                }
                else
                {
                    if (_watchChildren == 0)
                    {
                        return;
                    }
                    --_watchChildren;
                }

                // The counter is a nesting count. The collections are registered when it rises
                // to 1 and unregistered when it reaches 0. Extra true calls only deepen the count,
                // and false at 0 is ignored.
                if (value && _watchChildren == 1)
                {
                    AddChildDataMemberToWatch(_propertyDataColl);
                    if (_qualifierColl != null)
                    {
                        AddChildDataMemberToWatch(_qualifierColl);
                    }
                }
                if (_watchChildren == 0)
                {
                    RemoveChildDataMemberFromWatchList(_propertyDataColl);
                    if (_qualifierColl != null)
                    {
                        RemoveChildDataMemberFromWatchList(_qualifierColl);
                    }
                }
            }
        }

        /// <summary>
        /// A direct change to the data collection (one not caused by a deeper child) is raised
        /// again here with the collection's ToString as the member name and the caused-by-child
        /// flag set to false; all other notifications go to the base handler.
        /// </summary>
        protected override void ChildDataMemberModified(object sender, DataModifiedEventArgs args)
        {
            if (object.ReferenceEquals(sender, this._propertyDataColl) && (args.CausedByChildModification == false))
            {
                DataModifiedEventArgs DMEargs = new DataModifiedEventArgs(sender.ToString(), args, false);
                OnDataModified(DMEargs);
            }
            else
            {
                base.ChildDataMemberModified(sender, args);
            }

            // data has changed do not use the cached unique data
            _uniqueDataSet = null;
        }
        #endregion

        // the following part of code add the following logic:
        // 1. each time created a new object, add 1 to the counter
        // 2. when the counter reach uint.MaxValue, reset its value to 1, this is for memory protection only
        private static uint _idCounter = 1;
        /// <summary>
        /// Guards the static counter, which is shared by all instances across threads.
        /// </summary>
        protected static readonly object IdCounterLock = new object();

        /// <summary>
        /// Hands out IDs from 1 upward. Example: with the counter at uint.MaxValue - 1 that value
        /// is issued and the counter becomes MaxValue; the next call resets it to 1 and issues 1,
        /// so neither 0 nor MaxValue is ever issued.
        /// </summary>
        protected override void CounterConstruct()
        {
            lock (IdCounterLock)
            {
                if (_idCounter == uint.MaxValue)
                {
                    _idCounter = 1;
                    // signal for memory issue
                    TraceWrapper.WriteLine("\n MaterialPropertyClass ID reached MaxValue");
                }
                this.ID = _idCounter++;
            }
        }


        /// <summary>
        /// Shares _name with Name and raises the same "Name" event.
        /// </summary>
        [Obsolete("Use ITabularData.Name")]
        public string TypeName
        {
            get
            {
                return _name;
            }
            set
            {
                if (TypeName != value)
                {
                    _name = value;
                    OnDataModified(new DataModifiedEventArgs("Name"));
                }
            }
        }

        /// <summary>
        /// A null value is stored as an empty string, which IsSameTypeName relies on when it calls
        /// Contains and Split on the glossary.
        /// </summary>
        public string Glossary
        {
            get
            {
                return _glossary;
            }
            set
            {
                if (_glossary != value)
                {
                    if (value == null)
                    {
                        _glossary = string.Empty;
                    }
                    else
                    {
                        _glossary = value;
                    }
                    OnDataModified(new DataModifiedEventArgs("Glossary"));
                }
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (Description != value)
                {
                    _description = value;
                    OnDataModified(new DataModifiedEventArgs("Description"));
                }
            }
        }

        /// <summary>
        /// Reads the "Definition" qualifier through GetQualifierByName, so a hidden qualifier
        /// answers when no visible one exists; with neither, the result is an empty string.
        /// </summary>
        public string DefinitionMethod
        {
            get
            {
                IQualifier defMethod = GetQualifierByName("Definition");
                if (defMethod != null)
                {
                    return defMethod.Qualification;
                }
                else
                {
                    return string.Empty;
                }
            }
            // Updates the qualifier that was found, which may be a hidden one; only when none
            // exists, or the one found is not a QualifierClass, is a new "Definition" qualifier
            // added to the visible collection.
            set
            {
                IQualifier defMethod = GetQualifierByName("Definition");
                QualifierClass defMethodClass = defMethod as QualifierClass;
                if (defMethodClass != null)
                {
                    // Compared before the null-to-empty conversion, so assigning the current value
                    // leaves the qualifier untouched.
                    if (defMethodClass.Qualification != value)
                    {
                        defMethodClass.Qualification = value ?? string.Empty;
                    }
                }
                else
                {
                    QualifierClass defaultDef = new QualifierClass();
                    defaultDef.Name = "Definition";
                    defaultDef.Qualification = value ?? string.Empty;
                    _qualifierColl.Add(defaultDef);
                }
            }
        }

        /// <summary>
        /// Works the same way as DefinitionMethod, but for the "Behavior" qualifier.
        /// </summary>
        public string Behavior
        {
            get
            {
                IQualifier behavior = GetQualifierByName("Behavior");
                if (behavior != null)
                {
                    return behavior.Qualification;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                IQualifier behavior = GetQualifierByName("Behavior");
                QualifierClass behaviorClass = behavior as QualifierClass;
                if (behaviorClass != null)
                {
                    if (behaviorClass.Qualification != value)
                    {
                        // Both null and empty end up stored as an empty string.
                        behaviorClass.Qualification = string.IsNullOrEmpty(value) ? string.Empty : value;
                    }
                }
                else
                {
                    QualifierClass defaultBehavior = new QualifierClass();
                    defaultBehavior.Name = "Behavior";
                    defaultBehavior.Qualification = value ?? string.Empty;
                    _qualifierColl.Add(defaultBehavior);
                }
            }
        }

        public string Domain
        {
            get
            {
                return _domain;
            }
        }

        public string Target
        {
            get
            {
                return _target;
            }
            set
            {
                if (Target != value)
                {
                    _target = value;
                    OnDataModified(new DataModifiedEventArgs("Target"));
                }
            }
        }

        public IVariableTableColl MaterialPropertyDatas
        {
            get
            {
                return _propertyDataColl;
            }
        }

        public object MutuallyExclusive
        {
            get
            {
                return _mutuallyExclusive;
            }
        }

        /// <summary>
        /// Copies one data table from the same-named property of masterMaterial into this property.
        /// The qualifiers are built from definitionMethod and behavior alone, with no base
        /// collection, and checked against the master property. Throws when the master, the
        /// property or the matching data is missing.
        /// </summary>
        public IMaterialPropertyData IncludePropertyData(IMaterial masterMaterial, string propertyName, string propertyDataName, string definitionMethod, string behavior)
        {
            if (masterMaterial == null)
            {
                throw (new ArgumentNullException("Master material is NULL."));
            }
            // 1) verify if property and propertydata already exist in master material
            // 2) clone from master material property and propertydata
            // 3) remove variable not in master material property
            IMaterialProperty property = masterMaterial.MaterialProperties.GetByType(propertyName);
            if (property == null)
            {
                throw new ArgumentException(string.Format("Specified property [{0}] does not exist.", propertyName));
            }

            IQualifierColl qualifierColl = MaterialClass.QualifierConsolidation(property, definitionMethod, behavior, null);

            IMaterialPropertyData masterMatPropData = property.GetMaterialPropertyDataByQualifier(propertyDataName, qualifierColl);
            if (masterMatPropData == null)
            {
                throw new ArgumentException(string.Format("Specified property data [{0}] with definition method [{1}] and behavior [{2}] does not exist.", propertyDataName, definitionMethod, behavior));
            }

            // The new table is added to this property's collection first and then overwritten by
            // the clone, so it is already owned here when Utility.RemoveVariables trims it.
            IVariableTable newPropertyData = MaterialPropertyDatas.AddNew();

            newPropertyData.Clone(masterMatPropData);
            Utility.RemoveVariables(newPropertyData);

            return newPropertyData as IMaterialPropertyData;
        }

        /// <summary>
        /// The alias turns "Reference Temperature" into the zero-thermal-strain name, but only on
        /// the thermal-expansion property; the rewritten request is then treated as the property's
        /// own data. Only a request for this property's own type name merges in the active
        /// QualifierColl; any other type is matched on a collection built from definitionMethod and
        /// behavior alone.
        /// </summary>
        public IMaterialPropertyData GetMaterialPropertyDataByType(string type, string definitionMethod = "", string behavior = "")
        {
            if (_propertyDataColl == null)
            {
                throw new ArgumentException();
            }
            IQualifierColl qualifierColl;
            bool alias = false;
            if ((this.Name == "Coefficient of Thermal Expansion") && (type == "Reference Temperature"))
            {
                type = "Zero-Thermal-Strain Reference Temperature";
                alias = true;
            }
            if ((this.Name == type) || alias)
            {
                // consolidate from request qualifier with QualifierList(active and defined qualifiers)
                qualifierColl = MaterialClass.QualifierConsolidation(this, definitionMethod, behavior, this.QualifierColl);
            }
            else
            {
                qualifierColl = QualifierCollHelper.CreateQualifierColl(definitionMethod, behavior);
            }

            // Passes true, true to GetByQualifier; GetMaterialPropertyDataByQualifier passes
            // false, false and the WithoutOptions variant passes false, true, so the three lookups
            // can select different tables for the same request.
            return _propertyDataColl.GetByQualifier(type, qualifierColl, true, true) as IMaterialPropertyData;
        }

        /// <summary>
        /// The caller's collection is replaced by the merged one, which is built with this property
        /// as the source and no explicit definition or behavior.
        /// </summary>
        public IMaterialPropertyData GetMaterialPropertyDataByQualifier(string type, IQualifierColl qualifierColl)
        {
            if (_propertyDataColl == null)
            {
                throw new ArgumentException();
            }
            // consolidate from request qualifier with QualifierList(active and defined qualifiers)
            qualifierColl = MaterialClass.QualifierConsolidation(this, null, null, qualifierColl);

            return  _propertyDataColl.GetByQualifier(type, qualifierColl, false, false) as IMaterialPropertyData;
        }

        /// <summary>
        /// Uses the caller's qualifiers as given, without merging in this property's own.
        /// </summary>
        public IMaterialPropertyData GetMaterialPropertyDataByQualifierWithoutOptions(string type, IQualifierColl qualifierColl)
        {
            if (_propertyDataColl == null)
            {
                throw new ArgumentException();
            }
            return _propertyDataColl.GetByQualifier(type, qualifierColl, false, true) as IMaterialPropertyData;
        }

        /// <summary>
        /// Copies another property into this one while keeping this object's collections where it
        /// can. Switching WatchChildren off and back lowers and restores the nesting count by one,
        /// so at a count of 1 the child collections are unregistered during the copy.
        /// </summary>
        public void Clone(IMaterialProperty anotherProperty)
        {
            if (anotherProperty == this)
            {
                return;
            }

            bool isWatchChildren = WatchChildren;
            WatchChildren = false;
            // A null source resets this property: the collections are disposed, the qualifier
            // fields are nulled so their getters rebuild them, and initialize installs a new data
            // collection before watching is restored.
            if (anotherProperty == null)
            {
                DisposeManagedObjects();
                _qualifierColl = null;
                _hiddenQualifierColl = null;
                initialize();
                WatchChildren = isWatchChildren;
            }
            else
            {
                // The scalar fields below are written directly, so no per-field DataModified
                // events are raised inside the batch.
                BeginBatchUpdate();

                _name = anotherProperty.TypeName;
                _glossary = anotherProperty.Glossary;
                _description = anotherProperty.Description;
                _domain = anotherProperty.Domain;
                _target = anotherProperty.Target;

                // clone dataset
                int myPropertyDataCount = _propertyDataColl.Count;
                IVariableTableColl anotherPropertyDataColl = anotherProperty.MaterialPropertyDatas;
                // Existing tables are cloned in place and missing ones are appended. Example: with
                // 2 here and 4 in the source, indexes 0 and 1 are overwritten and 2 and 3 are
                // added.
                for (int i = 0; i < anotherPropertyDataColl.Count; i++)
                {
                    if (i < myPropertyDataCount)
                    {
                        _propertyDataColl[i].Clone(anotherPropertyDataColl.Get(i));
                    }
                    else
                    {
                        IVariableTable newData = _propertyDataColl.AddNew();
                        newData.Clone(anotherPropertyDataColl.Get(i));

                    }
                }
                // Surplus tables are removed from the end so the remaining indexes stay valid.
                // Example: with 5 here and 3 in the source, indexes 4 and then 3 are removed.
                if (myPropertyDataCount > anotherPropertyDataColl.Count)
                {
                    for (int i = myPropertyDataCount - 1; i > anotherPropertyDataColl.Count - 1; i--)
                    {
                        _propertyDataColl.RemoveAt(i);
                    }
                }

                // The getter may first create the default Definition and Behavior qualifiers, and
                // RemoveAll then clears them, so only the source's qualifiers remain.
                QualifierColl.RemoveAll();
                if (anotherProperty.QualifierColl != null)
                {
                    IQualifierIter qualIter = anotherProperty.QualifierList;
                    // Each qualifier is copied with the QualifierClass copy constructor rather
                    // than added by reference.
                    while (qualIter.MoveNext())
                    {
                        (QualifierColl as QualifierCollClass).Add(new QualifierClass(qualIter.Current));
                    }
                }

                // Hidden qualifiers are copied only from a MaterialPropertyClass source; for any
                // other IMaterialProperty the existing hidden set is kept.
                MaterialPropertyClass temp = anotherProperty as MaterialPropertyClass;
                if (temp != null)
                {
                    HiddenQualifierColl.RemoveAll();
                    foreach (IQualifier hidden in temp.HiddenQualifierColl)
                    {
                        (HiddenQualifierColl as QualifierCollClass).Add(new QualifierClass(hidden));
                    }
                }
                
                // Watching is restored before EndBatchUpdate, so the collections are registered
                // again when the batch closes.
                WatchChildren = isWatchChildren;

                EndBatchUpdate();
            }
        }

        /// <summary>
        /// Reason for the last EqualsTo result, read back through GetLastState.
        /// </summary>
        protected EnumEDChangedType EDChangedType;
        protected string EDChangedTypeName;
        /// <summary>
        /// Compares only the name and the data collection, and records why the comparison ended in
        /// EDChangedType and EDChangedTypeName. Glossary, description and qualifiers are not
        /// compared.
        /// </summary>
        public bool EqualsTo(IMaterialProperty PropertyObj)
        {
            EDChangedType = EnumEDChangedType.EDChgdStatusUnchgd;
            EDChangedTypeName = string.Empty;

            if ((PropertyObj == null) || (!(PropertyObj is IMaterialProperty)))
            {
                EDChangedType = EnumEDChangedType.EDChgdMatPropUnknown;
                EDChangedTypeName = string.Empty;
                return false;
            }

            MaterialPropertyClass edMatProp = PropertyObj as MaterialPropertyClass;
            if (edMatProp == null)
            {
                EDChangedType = EnumEDChangedType.EDChgdMatPropUnknown;
                EDChangedTypeName = string.Empty;
                return false;
            }

            bool result = true;

            // 1. compare materialPropertyDataNode
            if (_name != edMatProp._name)
            {
                EDChangedType = EnumEDChangedType.EDMatPropChgdMatPropName;
                EDChangedTypeName = _name;
                result = false;
                return result;
            }

            // On a data mismatch the reason and the return value come from the collection's own
            // GetLastState, so the result is whatever that collection reports rather than a fixed
            // false; the text is prefixed with this property's name and "::".
            if (!_propertyDataColl.EqualsTo(edMatProp._propertyDataColl))
            {
                string matPropName;
                result = _propertyDataColl.GetLastState(out EDChangedType, out matPropName);
                EDChangedTypeName = _name + "::" + matPropName;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Reports the state from the last EqualsTo call; it returns true when the stored code's
        /// integer value is a multiple of 100. Example: a code of 300 gives true and 301 gives
        /// false.
        /// </summary>
        public bool GetLastState(out EnumEDChangedType Status, out string StatusText)
        {
            Status = this.EDChangedType;
            StatusText = this.EDChangedTypeName;
            return ((int)this.EDChangedType % 100 == 0);
        }
        #region --- methods added for material analytic data source V0.2

        /// <summary>
        /// Created on first access with Definition and Behavior entries. The new, still-empty
        /// collection is stored before DefinitionMethod and Behavior are read, so their nested
        /// lookups find it instead of coming back into this branch, and the defaults can take their
        /// values from hidden qualifiers.
        /// </summary>
        public IQualifierColl QualifierColl
        {
            get
            {
                if (_qualifierColl == null)
                {
                    _qualifierColl = new QualifierCollClass();
                    QualifierClass defaultDef = new QualifierClass();
                    defaultDef.Name = "Definition";
                    defaultDef.Qualification = this.DefinitionMethod ?? string.Empty;
                    _qualifierColl.Add(defaultDef);

                    QualifierClass defaultBehavior = new QualifierClass();
                    defaultBehavior.Name = "Behavior";
                    defaultBehavior.Qualification = this.Behavior ?? string.Empty;
                    _qualifierColl.Add(defaultBehavior);
                }
                return _qualifierColl;
            }
            // A value that is not a QualifierCollClass is stored as null, so the next read
            // rebuilds the default collection.
            set
            {
                _qualifierColl = value as QualifierCollClass;
            }
        }
        /// <summary>
        /// Created empty on first access; it has no defaults.
        /// </summary>
        public IQualifierColl HiddenQualifierColl
        {
            get
            {
                if (_hiddenQualifierColl == null)
                {
                    _hiddenQualifierColl = new QualifierCollClass();
                }
                return _hiddenQualifierColl; 
            }
            set
            {
                _hiddenQualifierColl = value as QualifierCollClass;
            }
        }
        /// <summary>
        /// The visible collection wins over the hidden one for the same name; null is returned only
        /// when neither has the name.
        /// </summary>
        public IQualifier GetQualifierByName(string nameOfQualifier)
        {
            IQualifier qual = QualifierColl.GetByName(nameOfQualifier);
            if (qual == null)
            {
                qual = HiddenQualifierColl.GetByName(nameOfQualifier);
            }
            return qual;
        }

        /// <summary>
        /// Unlike DefinitionMethod, this looks only at visible qualifiers and returns null, not an
        /// empty string, when the name is absent.
        /// </summary>
        public string GetQualifierActiveOptionByName(string nameOfQualifier)
        {
            IQualifier qual = QualifierColl.GetByName(nameOfQualifier);
            if (qual != null)
            {
                return qual.Qualification;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The list is created on first use. Contains uses Equals, which for MaterialPropertyClass
        /// compares name and data, so a distinct but equal property counts as a duplicate and is
        /// not added. An event is raised only when something is added.
        /// </summary>
        public void AddDependency(IMaterialProperty dependency)
        {
            if (_dependencies == null)
            {
                _dependencies = new List<IMaterialProperty>();
            }

            if (!_dependencies.Contains(dependency))
            {
                _dependencies.Add(dependency);
                OnDataModified(new DataModifiedEventArgs(this.ToString()));
            }
        }

        /// <summary>
        /// Raises DataModified whenever the list exists, whether or not the item was in it; with no
        /// list it does nothing.
        /// </summary>
        public void RemoveDependency(IMaterialProperty dependency)
        {
            if (_dependencies != null)
            {
                _dependencies.Remove(dependency);
                OnDataModified(new DataModifiedEventArgs(this.ToString()));
            }
        }

        public int DependencyCount
        {
            get
            {
                if (_dependencies == null)
                {
                    return 0;
                }
                else
                {
                    return _dependencies.Count;
                }
            }
        }

        /// <summary>
        /// With no list this returns null for any index; otherwise List indexing applies and an
        /// index outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public IMaterialProperty GetDependency(int index)
        {
            if (_dependencies == null)
            {
                return null;
            }
            else
            {
                return _dependencies[index];
            }
        }

        /// <summary>
        /// Returns the first dependency whose name or glossary alias matches typeName, so a
        /// dependency can be found by one of its &lt;&lt;alias&gt;&gt; tokens.
        /// </summary>
        public IMaterialProperty GetDependencyByName(string typeName)
        {
            if (_dependencies == null)
            {
                return null;
            }
            else
            {
                foreach (IMaterialProperty dep in _dependencies)
                {
                    if (IsSameTypeName(dep, typeName))
                    {
                        return dep;
                    }
                }
                return null;
            }
        }

        protected bool _suppressed;

        /// <summary>
        /// A plain flag: changing it raises no DataModified event.
        /// </summary>
        public bool Suppressed
        {
            get
            {
                return _suppressed;
            }
            set
            {
                _suppressed = value;
            }
        }

        #endregion

        #region Basic system methods
        /// <summary>
        /// Value equality over name and data collection; the reference check is a shortcut that
        /// skips the collection comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            MaterialPropertyClass a = obj as MaterialPropertyClass;
            if (a == null)
            {
                return false;
            }

            if (_name != a._name)
            {
                return false;
            }

            return _propertyDataColl.EqualsTo(a._propertyDataColl);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region static methods

        /// <summary>
        /// Returns the first data table in metaProperty whose layout matches target, or null when
        /// none does; the order of the collection decides between several matches.
        /// </summary>
        public static IMaterialPropertyData FindMatchedPropertyData(IMaterialProperty metaProperty, IVariableTable target)
        {
            foreach (IVariableTable data in metaProperty.MaterialPropertyDatas)
            {
                if (VariableTable.IsLayoutMatched(data, target))
                {
                    return data as IMaterialPropertyData;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks checkedObj against the template meta. Only template tables with a non-zero
        /// MinOccurrences or InitialOccurrences are checked, and tables in checkedObj that the
        /// template does not require are ignored.
        /// </summary>
        public static bool IsLayoutMatched(IMaterialProperty meta, IMaterialProperty checkedObj)
        {
            if ((meta == null) || (checkedObj == null))
            {
                return false;
            }
            if (!IsSameTypeName(meta, checkedObj))
            {
                return false;
            }

            foreach (IVariableTable child in meta.MaterialPropertyDatas)
            {
                if ((child.MinOccurrences != 0) || (child.InitialOccurrences != 0))
                {
                    int childCount = 0;
                    foreach (IVariableTable matChild in checkedObj.MaterialPropertyDatas)
                    {
                        // Any same-named table whose layout differs fails at once, even if other
                        // same-named tables match.
                        if (VariableTable.IsSameTypeName(child, matChild))
                        {
                            if (VariableTable.IsLayoutMatched(child, matChild))
                            {
                                childCount++;
                                // Example: with MinOccurrences 1 and MaxOccurrences 2, three
                                // matching tables fail at the third, and zero matching tables fail
                                // the minimum check below.
                                if (childCount > child.MaxOccurrences)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    if (childCount < child.MinOccurrences)
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// True only when the visible qualifier's active option equals QualifierValue under the
        /// culture-sensitive string.CompareTo; a null property, an empty name or value, or a
        /// missing qualifier all give false.
        /// </summary>
        public static bool TestQualifiersForOption(IMaterialProperty property, string QualifierName, string QualifierValue)
        {
            bool result = false;

            if (property == null)
            {
                return result;
            }

            if (string.IsNullOrEmpty(QualifierName) || string.IsNullOrEmpty(QualifierValue))
            {
                return result;
            }
            string activeOption = property.GetQualifierActiveOptionByName(QualifierName);
            if (!string.IsNullOrEmpty(activeOption) && (activeOption.CompareTo(QualifierValue) == 0))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Two properties match when their type names are equal, when either glossary holds the
        /// other's name as &lt;&lt;name&gt;&gt;, or when the glossaries share an alias token.
        /// </summary>
        public static bool IsSameTypeName(IMaterialProperty left, IMaterialProperty right)
        {
            if ((left == null) || (right == null))
            {
                return false;
            }

            if ((left.TypeName == right.TypeName)
                || left.Glossary.Contains("<<" + right.TypeName + ">>")
                || right.Glossary.Contains("<<" + left.TypeName + ">>"))
            {
                return true;
            }
            // Splitting on ">>" turns "<<A>><<B>>" into "<<A" and "<<B"; each piece that starts
            // with "<<" is looked up in the right glossary with ">>" added back. Example: left
            // "<<A>><<B>>" and right "x <<B>>" match on "<<B>>". A piece with text before the "<<"
            // is skipped.
            foreach (string name in left.Glossary.Split(new string[] { ">>" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (name.StartsWith("<<")
                    && right.Glossary.Contains(name + ">>"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only one direction is checked: the property's own name or an alias in its glossary, with
        /// no lookup in any other glossary.
        /// </summary>
        public static bool IsSameTypeName(IMaterialProperty property, string typeName)
        {
            return ((property != null)
                && ((property.TypeName == typeName)
                || property.Glossary.Contains("<<" + typeName + ">>")));
        }

        /// <summary>
        /// Copies template metadata from source into target: the name, a merged glossary and
        /// per-table metadata. It adds required tables that are missing and fills in empty active
        /// qualifiers. It returns false only for null arguments and treats target's data collection
        /// as a MaterialPropertyDataCollClass.
        /// </summary>
        public static bool SetExtraMetaData(IMaterialProperty source, IMaterialProperty target)
        {
            if ((source == null) || (target == null))
            {
                return false;
            }

            target.TypeName = source.TypeName;
            target.Glossary = Util.MergeSourceGlossaryIntoTarget(source.Glossary, target.Glossary);

            foreach (IVariableTable sourceTable in source.MaterialPropertyDatas)
            {
                MaterialPropertyDataCollClass matCollClass = (target.MaterialPropertyDatas as MaterialPropertyDataCollClass).GetSheetCollByType(sourceTable.TypeName, sourceTable.QualifierColl as QualifierCollClass, sourceTable.AppendFormat, true, true);
                foreach (IMaterialPropertyData matDataClass in matCollClass)
                {
                    string oldName = matDataClass.TypeName;
                    VariableTable.SetExtraMetaData(sourceTable, matDataClass);
                    // When applying the metadata renamed the table, and trimming the old name with
                    // the append format gives exactly the new name, the old name is put back, so
                    // an appended instance keeps its name.
                    if ((oldName != matDataClass.TypeName) && (!string.IsNullOrEmpty(sourceTable.AppendFormat)))
                    {
                        string trim = string.Empty;
                        string trimResult = Util.GetTrimmedString(oldName, sourceTable.AppendFormat, out trim);
                        if (trimResult == matDataClass.TypeName)
                        {
                            matDataClass.TypeName = oldName;
                        }
                    }
                }

                // Missing instances are created only when the target's qualifiers equal the
                // table's qualifiers, ignoring options.
                if (matCollClass.Count < sourceTable.MinOccurrences || matCollClass.Count < sourceTable.InitialOccurrences)
                {
                    if ((target.QualifierColl as QualifierCollClass).EqualsWithoutOptions(sourceTable.QualifierColl, true))
                    {
                        bool firstAppend = false;
                        string appendor = Util.GetAppendFormat(sourceTable.AppendFormat, out firstAppend);
                        string name = sourceTable.TypeName;
                        // Creates or updates MinOccurrences instances. With firstAppend set, the
                        // first keeps the bare TypeName and later ones use TypeName plus the
                        // appender formatted with i. Example: with MinOccurrences 2 and
                        // firstAppend, instance 1 is TypeName and instance 2 is formatted with 2.
                        for (int i = 1; i <= sourceTable.MinOccurrences; ++i)
                        {
                            if (firstAppend && i <= 1)
                            {
                                // first appended one has no appender
                            }
                            else
                            {
                                name = string.Format(sourceTable.TypeName + appendor, i);
                            }
                            IMaterialPropertyData existingDest = (target.MaterialPropertyDatas as MaterialPropertyDataCollClass).GetByQualifier(name, sourceTable.QualifierColl as QualifierCollClass,
                                true, true) as IMaterialPropertyData;
                            // An existing table of that name is updated and renamed; otherwise the
                            // source table is cloned and renamed.
                            if (existingDest != null)
                            {
                                VariableTable.SetExtraMetaData(sourceTable, existingDest);
                                existingDest.TypeName = name;
                            }
                            else
                            {
                                IVariableTable newData = target.MaterialPropertyDatas.AddNew();
                                newData.Clone(sourceTable);
                                newData.TypeName = name;
                            }
                        }
                    }
                }
            }

            // Active qualifiers are filled only when the target has no definition method. The
            // source property's qualifiers are tried first; if that still leaves it empty, the
            // first target table that shares the target's type name is used. This step treats
            // target as a MaterialPropertyClass.
            if (string.IsNullOrEmpty(target.DefinitionMethod))
            {
                (target as MaterialPropertyClass).SetActiveQualifierColl(source.QualifierColl);

                if (string.IsNullOrEmpty(target.DefinitionMethod))
                {
                    foreach (IVariableTable upper in target.MaterialPropertyDatas)
                    {
                        if (VariableTable.IsSameTypeName(upper, target.TypeName))
                        {
                            (target as MaterialPropertyClass).SetActiveQualifierColl(upper.QualifierColl);
                            break;
                        }
                    }
                }


            }
            return true;
        }

        #endregion
        /// <summary>
        /// Iterates the sheets of this property through its data collection.
        /// </summary>
        public ISheetInfoIter GetSheetInfoIter()
        {
            return new SheetInfoIterator(this, _propertyDataColl);
        }

        /// <summary>
        /// A variable that is already an IDataVariable supplies its own iterator, and the sheet is
        /// not looked up.
        /// </summary>
        public IVariableDataIter GetVariableDataIter(ISheetInfo p_sheet, IVariableInfo p_var)
        {
            if (p_var is IDataVariable)
            {
                return (p_var as IDataVariable).Iterator;
            }

            IVariableTable sheetData = null;
            // A sheet that is a table is used directly; any other sheet info is resolved by name
            // and qualifiers through the merging lookup. An unresolved sheet or variable gives
            // null.
            if (p_sheet is IVariableTable)
            {
                sheetData = p_sheet as IVariableTable;
            }
            else
            {
                   sheetData = GetMaterialPropertyDataByQualifier(p_sheet.Name, QualifierCollHelper.CreateQualifierColl(p_sheet.QualifierList));
            }

            if (sheetData == null)
            {
                return null;
            }

            IDataVariable var = sheetData.GetVariableByType(p_var.Name);
            if (var == null)
            {
                return null;
            }
            return var.Iterator;
        }

        /// <summary>
        /// Resolves the sheet in the same way as GetVariableDataIter and returns null when no table
        /// is found.
        /// </summary>
        public IVariableInfoIter GetVariableInfoIter(ISheetInfo p_sheet)
        {
            IVariableTable sheetData = null;
            if (p_sheet is IVariableTable)
            {
                sheetData = p_sheet as IVariableTable;
            }
            else
            {
                sheetData = GetMaterialPropertyDataByQualifier(p_sheet.Name, QualifierCollHelper.CreateQualifierColl(p_sheet.QualifierList));
            }
            if (sheetData == null)
            {
                return null;
            }

            return sheetData.Variables.Iterator;
        }

        /// <summary>
        /// Forwards to the base ID, the value that CounterConstruct assigns.
        /// </summary>
        uint IMaterialProperty.ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }

        #region ITabularData Members

        /// <summary>
        /// Shares _name with TypeName; the event is raised only when the value changes.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (Name != value)
                {
                    _name = value;
                    OnDataModified(new DataModifiedEventArgs("Name"));
                }
            }
        }

        /// <summary>
        /// Adds an empty table and copies each incoming qualifier, with its name, active
        /// qualification and every option, into new QualifierClass entries, so the caller's
        /// qualifier objects are not shared.
        /// </summary>
        public ISheet AddSheet(string name, IQualifierIter p_qualifiers)
        {
            IVariableTable table = MaterialPropertyDatas.AddNew();
            if(table !=null)
            {
                table.TypeName = name;
                if(p_qualifiers != null)
                {
                    while(p_qualifiers.MoveNext())
                    {
                        QualifierClass qc = table.QualifierColl.AddNew() as QualifierClass;
                        IQualifier ifqc = p_qualifiers.Current;
                        qc.Name = ifqc.Name;
                        qc.Qualification = ifqc.Qualification;
                        IEnumeratorCpp opts = ifqc.QualificationOptions.GetEnumerator();
                        while( opts.MoveNext() )
                        {
                            qc.QualificationOptions.Add(opts.Current);
                        }
                    }
                }
            }
            return table as ISheet;
        }

        // If the p_sheetinfo is an instance of IVariableTable, GetSheet will try to match the instance 
        // rather than DefinitionMethod and Behavior names because there might be other qualifiers that are not defined as basic.
        public ISheet GetSheet(ISheetInfo p_sheetinfo)
        {
            // A table that belongs to another collection is not returned as it is; it falls
            // through to the name-and-qualifier lookup.
            if (p_sheetinfo is IVariableTable)
            {
                if (_propertyDataColl.Contains(p_sheetinfo as IVariableTable))
                {
                    return p_sheetinfo as ISheet;
                }
            }
            return GetMaterialPropertyDataByQualifier(p_sheetinfo.Name, QualifierCollHelper.CreateQualifierColl(p_sheetinfo.QualifierList)) as ISheet;
        }

        /// <summary>
        /// An owned table instance is removed directly; otherwise the sheet is resolved by name and
        /// qualifiers. An event is raised only when a table was actually removed.
        /// </summary>
        public void RemoveSheet(ISheetInfo p_sheetinfo)
        {
            if (p_sheetinfo is IVariableTable && _propertyDataColl.Contains(p_sheetinfo as IVariableTable))
            {
                _propertyDataColl.Remove(p_sheetinfo as IVariableTable);
                OnDataModified(new DataModifiedEventArgs(this.ToString()));
            }
            else
            {
                IVariableTable matData = GetMaterialPropertyDataByQualifier(p_sheetinfo.Name, QualifierCollHelper.CreateQualifierColl(p_sheetinfo.QualifierList));
                if (matData != null)
                {
                    MaterialPropertyDatas.Remove(matData);
                    OnDataModified(new DataModifiedEventArgs(this.ToString()));
                }
            }
        }

        /// <summary>
        /// Resolves the sheet as GetVariableDataIter does; the variable is then found by its name
        /// and returned as a data collection, or null.
        /// </summary>
        public IVariableDataColl GetVariableDataColl(ISheetIndexedInfo p_sheetinfo, IVariableIndexedInfo p_var)
        {
            IVariableTable matData = null;
            if (p_sheetinfo is IVariableTable)
            {
                matData = p_sheetinfo as IVariableTable;
            }
            else
            {
                matData = GetMaterialPropertyDataByQualifier(p_sheetinfo.Name, QualifierCollHelper.CreateQualifierColl(p_sheetinfo.QualifierList));
            }

            if (matData == null)
            {
                return null;
            }

            return matData.GetVariableByType(p_var.Name) as IVariableDataColl;
        }

        /// <summary>
        /// Returns the primary independent variable of the resolved sheet, or null when no sheet
        /// resolves.
        /// </summary>
        public IVariableInfo GetPrimaryVariableInfo(ISheetInfo p_sheetinfo)
        {
            IVariableTable matData = null;
            if (p_sheetinfo is IVariableTable)
            {
                matData = p_sheetinfo as IVariableTable;
            }
            else
            {
                matData = GetMaterialPropertyDataByQualifier(p_sheetinfo.Name, QualifierCollHelper.CreateQualifierColl(p_sheetinfo.QualifierList));
            }

            if (matData == null)
            {
                return null;
            }

            return matData.PrimaryIndependent;
        }




        #endregion

        #region IComparable Members

        /// <summary>
        /// Orders by name with culture-sensitive string.CompareTo. A null argument gives 1, so
        /// nulls sort first; any object that is not a MaterialPropertyClass throws
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            if (!(obj is MaterialPropertyClass))
                throw new ArgumentException("Object is not a MaterialPropertyClass.");

            if (this == obj)
                return 0;

            MaterialPropertyClass other = obj as MaterialPropertyClass;
            return _name.CompareTo(other._name);
        }

        #endregion

        #region method interfaces for MDS

        /// <summary>
        /// Goes through the Description setter, so a change raises DataModified.
        /// </summary>
        public void SetDescription(string p_desc)
        {
            Description = p_desc;
        }

        /// <summary>
        /// Goes through the Name setter, so a change raises the "Name" event.
        /// </summary>
        public void SetName(string p_name)
        {
            Name = p_name;
        }

        /// <summary>
        /// Adds to the visible collection, which creates the default Definition and Behavior
        /// qualifiers first if it is still null.
        /// </summary>
        public void AddQualifier(IQualifier qualifier)
        {
            (QualifierColl as QualifierCollClass).Add(qualifier);
        }

        /// <summary>
        /// Changes only visible qualifiers; an unknown name, or a qualifier that is not a
        /// QualifierClass, is ignored silently.
        /// </summary>
        public void ChangeQualifier(string p_qname, string p_newQualification)
        {
            QualifierClass qual = QualifierColl.GetByName(p_qname) as QualifierClass;
            if (qual != null)
            {
                qual.Qualification = p_newQualification;
            }

        }

        /// <summary>
        /// Iterates only visible qualifiers, creating the default collection on first use; hidden
        /// qualifiers are not included.
        /// </summary>
        public IQualifierIter QualifierList
        {
            get
            {
                return QualifierColl.Iterator;
            }
        }

        /// <summary>
        /// Removes only the first qualifier with that name; leaving the loop right after Remove
        /// stops the enumeration over the changed collection.
        /// </summary>
        public void RemoveQualifier(string p_qname)
        {
            foreach (IQualifier q in QualifierColl)
            {
                if (q.Name == p_qname)
                {
                    QualifierColl.Remove(q);
                    break;
                }
            }
        }


        #endregion

        #region IFilterTabularData Members

        // cached uniqueData set of the collection
        [NonSerialized]
        protected FilterDataSnapTabularData _uniqueDataSet = null;

        // last used sheet the cached data write belong to
        [NonSerialized]
        protected ISheetInfo _p_sheet = null;

        // The user of the API has to make sure in what sheets
        // the string is to be searched....
        public ITabularData FilterSheet(ISheetInfo p_sheet, string filter)
        {
            // The snapshot is rebuilt when it is missing or was taken for another sheet; sheets
            // are compared by reference. ChildDataMemberModified clears it after any child change,
            // and it is not serialized, so it is rebuilt after deserialization.
            if ((_uniqueDataSet == null) || (_p_sheet != p_sheet))
            {
                GetUniqueData(p_sheet);
            }

            if (_p_sheet == p_sheet)
            {
                return FilteredTabularDataWrapper.FilterSheet(this, p_sheet, filter, _uniqueDataSet);
            }
            return null;
        }

        /// <summary>
        /// Returns the cached snapshot for the same sheet, otherwise records the sheet and builds a
        /// new one. A result that is not a FilterDataSnapTabularData is stored as null, so the next
        /// call builds it again.
        /// </summary>
        public ITabularData GetUniqueData(ISheetInfo p_sheet)
        {
            if ((_p_sheet == p_sheet) && (_uniqueDataSet != null))
            {
                return _uniqueDataSet;
            }
            _p_sheet = p_sheet;
            _uniqueDataSet = Utils.GetUniqueData(this, p_sheet) as FilterDataSnapTabularData;
            return _uniqueDataSet;
        }

        #endregion
    }
}
