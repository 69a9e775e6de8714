/*
 * Holds a list of data variables for a table and finds them by type name, by glossary tags of the
 * form "<<type>>", or by type plus qualifiers. When a table is attached, new named variables are
 * added through the table and read back from it; otherwise they go straight into this list.
 * EqualsTo compares two collections item by item and records why they differ in two fields, which
 * GetLastState then reports, so GetLastState is only meaningful after EqualsTo has run. Iterator
 * returns a fresh snapshot with independent variables ahead of dependent ones.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Core
{
    [Serializable]
    public abstract class VariableColl : GenericCollectionImpl<IDataVariable>, IVariableColl, Melviren.ComponentSystem.ICollectionCpp
    {
        /// <summary>
        /// Backing field for Owner; AddNew uses it to choose between adding through the table and
        /// adding locally.
        /// </summary>
        protected VariableTable _table = null;

        private bool disposed = false;

        /// <summary>
        /// Set by each EqualsTo call and read back by GetLastState; it holds the reason for the
        /// last comparison result.
        /// </summary>
        protected EnumEDChangedType EDChangedType;
        protected string EDChangedTypeName;

        ///<summary>
        /// the derived class must create a proper variable
        ///</summary>
        protected abstract IDataVariable CreateVariable(string name = null, IEnumerable<string> qualifiers = null);

        public IVariableTable Owner
        {
            get { return _table; }
            // The explicit cast throws InvalidCastException for any IVariableTable that is not a
            // VariableTable; null passes through.
            set { _table = (VariableTable)value; }
        }

        /// <summary>
        /// Repeat calls do nothing; the table reference is dropped only when called with disposing
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
                _table = null;
            disposed = true;
        }

        #region IVariableColl Members

        /// <summary>
        /// Each outcome writes a status first, so a later GetLastState call reports it. Example:
        /// this holds 3 items and the argument 5, so the status is ItemCountIncreased, the loop
        /// never runs and false is returned.
        /// </summary>
        public bool EqualsTo(IVariableColl VariableCollObj)
        {
            EDChangedType = EnumEDChangedType.VariableCollChanged;
            EDChangedTypeName = string.Empty;

            if (VariableCollObj == null)
            {
                EDChangedType = EnumEDChangedType.VariableCollParamNull;
                return false;
            }
            if (this == VariableCollObj)
            {
                EDChangedType = EnumEDChangedType.VariableCollNoChange;
                return true;
            }

            VariableColl temp = VariableCollObj as VariableColl;
            if (temp == null || temp == null)
            {
                EDChangedType = EnumEDChangedType.VariableCollnArgCast;
                EDChangedTypeName = string.Empty;

                return false;
            }
            
            bool flag = true;
            if (this.Count > temp.Count)
            {
                EDChangedType = EnumEDChangedType.VariableCollItemCountDecreased;
                flag = false;
            }
            if (this.Count < temp.Count)
            {
                EDChangedType = EnumEDChangedType.VariableCollItemCountIncreased;
                flag = false;
            }
            if (flag)
                EDChangedType = EnumEDChangedType.VariableCollNoChange;
            int iCollItems = 0;
            for (iCollItems = 0; iCollItems < this.Count && flag != false; iCollItems++)
            {
                
                // Items are compared by position, so the same variables in a different order do
                // not count as equal.
                flag = flag && this[iCollItems].EqualsTo(temp[iCollItems]);
                if (!flag)
                {
                    // On the first mismatch the item's own status and text replace this
                    // collection's, and the returned value comes from that item's GetLastState
                    // rather than being forced to false.
                    flag = this[iCollItems].GetLastState(out  EDChangedType, out EDChangedTypeName);
                    break;
                } 
            }
            return flag;
        }
        public bool GetLastState(out EnumEDChangedType Status, out string StatusText)
        {
            Status = EDChangedType;
            StatusText = EDChangedTypeName;

            // True when the status code is a multiple of 100. For example, 200 gives true and 205
            // gives false.
            return (int)Status % 100 == 0;

        }
        public IDataVariable AddNew(string name, bool IsDependent, string quantityType)
        {
            IDataVariable newVar = CreateVariable(name, null);
            if (!string.IsNullOrEmpty(quantityType))
            {
                // A non-empty quantity type must be known to the units manager or an exception is
                // raised before anything is added; null or empty skips the check.
                if (!Melmedex.Core.Units.UnitsManager.IsValidQuantityName(quantityType))
                {
                    throw new Exception("Invalid quantity type-" + quantityType);
                }
                (newVar as Variable).QuantityType = quantityType;
            }

            (newVar as Variable).SetDependent(IsDependent);

            if (_table != null)
            {
                // With a table, the variable is added through it and the instance returned is
                // whatever the table then finds under the name, not necessarily newVar.
                _table.AddVariable(newVar, IsDependent);
                newVar = _table.GetVariableByType(name);
            }
            else
            {
                this.Add(newVar);
            }
            return newVar;
        }


        /// <summary>
        /// Creates a variable, adds it and sets its owner to the table
        /// </summary>
        public override IDataVariable AddNew()
        {
            // Unlike the named overload, the variable is added to this list first and the table is
            // only resized to fit it; its owner is set to the table, which may be null.
            IDataVariable Variable = CreateVariable();
            Add(Variable);
            if (_table != null)
                _table.resizeTable(Variable);
            Variable.Owner = _table as IVariableTable;
            return Variable;
        }

        public IDataVariable GetByType(string type)
        {
            // For a table of this exact name, a lookup for "Reference Temperature" is redirected
            // to the table's own name.
            if (Owner != null && Owner.Name == "Zero-Thermal-Strain Reference Temperature" && type == "Reference Temperature")
                type = "Zero-Thermal-Strain Reference Temperature";
            foreach (IDataVariable Variable in _items)
            {
                if (Variable.TypeName == type)
                    return Variable;
            }
            // An exact TypeName match anywhere in the list wins over a glossary match. For
            // "Density", the second pass looks for "<<Density>>" in each glossary.
            string szGlossary = "<<" + type + ">>";
            foreach (IDataVariable Variable in _items)
            {

                if (Variable.Glossary.Contains(szGlossary))
                {
                    return Variable;
                }
            }
            return null;
        }
        /// <summary>
        /// To find a variabe by type in multiple case(multiple qualifierSpec exists)
        /// </summary>
        /// <param name="type"></param>
        /// <param name="qualifierColl"></param>
        /// <returns></returns>
        public IDataVariable GetByType(string type, IQualifierColl qualifierColl)
        {
            // A candidate has the type name or the glossary tag. It is returned at once if every
            // requested qualifier is found on it with an equal value and the qualifier counts
            // match. Otherwise the last candidate whose qualifiers were accepted is returned, but
            // only if it is the only such candidate.
            if (string.IsNullOrEmpty(type))
                throw new Exception("Unable to get Variable without a name.");
            IDataVariable result = null;
            int QualMatchCount = 0;
            string szGlossary = "<<" + type + ">>";
            foreach (IDataVariable Variable in _items)
            {
                if (Variable.TypeName != type && !Variable.Glossary.Contains(szGlossary))
                    continue;

                bool nameMatch = true;
                bool qualifierCountMatch = false;
                if (qualifierColl != null)
                {
                    if (qualifierColl.Count == Variable.QualifierColl.Count)
                        qualifierCountMatch = true;

                    var iter = qualifierColl.Iterator;
                    bool matched = false;
                    while (iter.MoveNext())
                    {
                        string szName = iter.Current.Name;
                        string szQualifier = iter.Current.Qualification;


                        IQualifier q1 = Variable.GetQualifierByName(szName);

                        if (q1 == null)
                        {
                            qualifierCountMatch = nameMatch = false;
                            break;
                        }

                        if (q1.Qualification != szQualifier)
                        {
                            int nQualifierSameCount = 0;
                            // A differing value is accepted only when the requested value parses
                            // as an integer and the variable's qualification is the literal "int".
                            if (!int.TryParse(szQualifier, out nQualifierSameCount) || q1.Qualification != "int")
                            {
                                qualifierCountMatch = nameMatch = false;
                                break;
                            }
                        }


                        matched = true;
                    }
                    if (matched)
                    {
                        result = Variable;
                        QualMatchCount++;
                    }
                }
                else
                {
                    // With no qualifiers requested, the first candidate that has no qualifiers is
                    // returned. Otherwise the single candidate, if there is exactly one, is
                    // returned after the loop.
                    if (Variable.QualifierColl.Count == 0)
                        qualifierCountMatch = true;
                    result = Variable;
                    QualMatchCount++;
                }

                if (nameMatch)
                {
                    if (qualifierCountMatch)
                    {
                        return Variable;
                    }
                }
            }
            if (QualMatchCount == 1)
                return result;


            return null;
        }

        public IDataVariable GetByType(IDataVariable srcVar)
        {
            if (null == srcVar)
                return null;

            foreach (IDataVariable Variable in _items)
            {
                // Matches on equal type names, or on either variable's glossary carrying the
                // other's type tag.
                if (srcVar.TypeName == Variable.TypeName || srcVar.Glossary.Contains("<<" + Variable.TypeName + ">>")
                    || Variable.Glossary.Contains("<<" + srcVar.TypeName + ">>"))
                {
                    return Variable;
                }

                // Splitting "<<A>><<B>>" on ">>" gives "<<A" and "<<B". Each piece is given its
                // ">>" back and looked for in the candidate's glossary, so any shared tag matches.
                foreach (string szGlossary in srcVar.Glossary.Split(new string[] { ">>" }, StringSplitOptions.RemoveEmptyEntries ))
                {
                    if(szGlossary.StartsWith ("<<") && Variable.Glossary.Contains(szGlossary + ">>"))
                        return Variable;
                    
                }
            }
            return null;
        }
        /// <summary>
        /// Name lookup is type lookup, so it also matches glossary tags and the special
        /// reference-temperature case.
        /// </summary>
        public override IDataVariable GetByName(string name)
        {
            return GetByType(name);
        }
        public IVariableInfoIter Iterator
        {
            // A new iterator is built on every access, so it does not reflect later changes to the
            // collection.
            get { return new VariableInfoIterator(this); }
        }

        #endregion
        public override void Add(IDataVariable item)
        {
            base.Add(item);
        }

        public override bool Contains(IDataVariable item)
        {
            return base.Contains(item);
        }

        public override IDataVariable Get(int index)
        {
            return base.Get(index);
        }

        public override void Remove(IDataVariable item)
        {
            base.Remove(item);
        }
    }
    /// <summary>
    /// It'll return the independent variables first, then the dependent ones
    /// </summary>
    internal class VariableInfoIterator : TypedEnumerator<IVariableInfo>, IVariableInfoIter
    {
        internal VariableInfoIterator(IVariableColl variables)
            : base(null)
        {
            // Two passes over the same collection keep the original order within each group. The
            // cast throws if an element does not implement IVariableInfo.
            foreach (IDataVariable var in variables)
            {
                if (!var.Dependent)
                    _items.Add((IVariableInfo)var);
            }
            foreach (IDataVariable var in variables)
            {
                if (var.Dependent)
                    _items.Add((IVariableInfo)var);
            }
        }
    }
}
