/*
 * Keeps a list of IVariableTable material property data and finds entries by type name and
 * qualifiers. A type name matches an item when it equals the item's TypeName, when the item's
 * Glossary contains it as a "<<name>>" token, or when it equals the TypeName with its AppendFormat
 * suffix trimmed; qualifier collections then pick among the name matches, either by full equality
 * or sparsely, qualifier by qualifier. Every removal path calls BeingDetached on the items it
 * removes. EqualsTo stores a change status in two fields, which GetLastState then reports.
 */
namespace Melmedex.EngineeringData.Material
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Runtime.InteropServices;

    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.Material;
    using EDCore = Melmedex.EngineeringData.Core;
    using Melviren.TabularData;
    using System.Linq;
    using Melmedex.Utilities;
    using Melviren.ComponentSystem;

    /// <summary>
    /// Collection of material property data entries; each instance takes a numeric ID from a static
    /// counter that all instances share.
    /// </summary>
    [Serializable]
    [Guid("F804B1B3-BDA5-4b21-902E-C709448487E0")]
    public class MaterialPropertyDataCollClass : GenericCollectionImpl<IVariableTable>, IMaterialPropertyDataColl
    {
        #region IdCounter

        /// <summary>
        /// Static, so one lock guards _idCounter across all instances and threads.
        /// </summary>
        protected static readonly object IdCounterLock = new Object();
        /// <summary>
        /// Next ID to hand out; it starts at 1 and is shared by every instance.
        /// </summary>
        static uint _idCounter = 1;

        /// <summary>
        /// Gives this instance the next ID under the lock. When the counter reaches uint.MaxValue
        /// it restarts at 1 before being used, so an ID is never 0 or uint.MaxValue and IDs repeat
        /// after the wrap: with the counter at 4294967295, ID becomes 1 and the counter 2.
        /// </summary>
        protected override void CounterConstruct()
        {
            bool gotLock = false;
            try
            {
                // The ref overload sets gotLock only once the lock is held, so the finally block
                // releases it only if it was taken.
                Monitor.Enter(IdCounterLock, ref gotLock);

                if (_idCounter == uint.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n MaterialPropertyDataCollClass ID reached MaxValue");
                }

                ID = _idCounter++;
            }
            finally
            {
                // Ensure that the lock is released.
                if (gotLock)
                    Monitor.Exit(IdCounterLock);
            }
        }

        #endregion

        #region IVariableTableColl Members


        public MaterialPropertyDataCollClass()
        {

        }

        #region Overrides

        /// <summary>
        /// Adds a new object to the collection
        /// </summary>
        /// <returns></returns>
        public override IVariableTable AddNew()
        {
            IMaterialPropertyData retVal = new MaterialPropertyDataClass();
            Add(retVal);
            return retVal;
        }


        /// <summary>
        /// Serarches a IMaterialPropertyData object by type name
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public IVariableTable GetByType(string typeName)
        {
            // With no qualifiers and no sparse lookup, GetByQualifier returns the first
            // name-matching item whose qualifier collection is empty, or else the only name match;
            // two or more matches without such an item give null.
            return GetByQualifier(typeName, null, false, false);
        }

        /// <summary>
        /// Serarches a IMaterialPropertyData object by matching the Qualifier Collection and type name from source material property data instance
        /// </summary>
        /// <param name="srcTable"></param>
        /// <returns></returns>
        public IVariableTable GetByType(IVariableTable srcTable)
        {
            if (srcTable == null)
                return null;

			// The first attempt uses the source's own type name with sparse matching and options
			// ignored. A QualifierColl that is not a QualifierCollClass becomes null here and is
			// treated as no qualifiers.
			var d = GetByQualifier(srcTable.TypeName, srcTable.QualifierColl as QualifierCollClass, true, true);

			if (d != null) 
				return d;
			
			// Glossary fallback, item by item. Either the source glossary holds
			// "<<item.TypeName>>", or any "<<name" piece of the source glossary appears as
			// "<<name>>" in the item's glossary. For example, the source glossary "<<A>><<B>>"
			// splits into "<<A" and "<<B", and an item whose glossary has "<<B>>" qualifies. The
			// search then runs by that item's TypeName, so it may return another item of the same
			// type.
			foreach (var item in _items) 
			{
				if (srcTable.Glossary.Contains("<<" + item.TypeName + ">>")) {
					d = GetByQualifier(item.TypeName, srcTable.QualifierColl as QualifierCollClass, true, true);
					if (d != null) 
						return d;
				}
				var names = srcTable.Glossary.Split(new[] { ">>" }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var name in names) {
					
				  	if (name.StartsWith("<<") && item.Glossary.Contains(name + ">>")) {
						 d = GetByQualifier(item.TypeName, srcTable.QualifierColl as QualifierCollClass, true, true);
						if (d != null) 
							return d;
					}
				}
			} 

            // Reaching this line means every attempt failed, so d is null.
            return d;
        }


        public IVariableTable GetByType(string type, string definitionMethod, string behavior)
        {
            // QualifierCollHelper builds the qualifier collection from the two strings, and the
            // lookup then matches sparsely with options ignored.
            IQualifierColl qualifierColl = QualifierCollHelper.CreateQualifierColl(definitionMethod, behavior);
            return GetByQualifier(type, qualifierColl, true, true);
        }


        /// <summary>
        /// Finds the single item that matches typeName and qualifierColl; zero matches or several
        /// equal-rank matches give null. A non-null qualifierColl must be a QualifierCollClass,
        /// since it is cast and its methods are called on the result.
        /// </summary>
        public IVariableTable GetByQualifier(string typeName, IQualifierColl qualifierColl, bool bSparseLookUp, bool bIgnoreOptionQualifiers)
        {
            var glossaryTypeName = "<<" + typeName + ">>";
            // Shortcut for a single item with no qualifiers: it is returned if typeName is empty,
            // equals its TypeName or appears as a glossary token, and its qualifiers are not
            // checked.
            if (qualifierColl == null && _items.Count == 1)
            {
                if (string.IsNullOrEmpty(typeName) || _items[0].TypeName == typeName || _items[0].Glossary.Contains(glossaryTypeName))
                    return _items[0];

                return null;
            }

            IVariableTable tmp = null;
            int retValCount = 0;

            foreach (IVariableTable item in _items)
            {
                // An empty typeName matches every item. Otherwise an item that fails both the
                // exact name and the glossary tests can still match through its AppendFormat: the
                // Contains test is only a quick filter, and the comparison that counts is against
                // the TypeName with the suffix trimmed by Util.GetTrimmedString.
                if (!string.IsNullOrEmpty(typeName) && item.TypeName != typeName && !item.Glossary.Contains(glossaryTypeName))
                {
                    if (string.IsNullOrEmpty(item.AppendFormat))
                        continue;

                    if (!item.TypeName.Contains(typeName))
                        continue;

                    string appendCharValue;
                    var temp_typeName = Util.GetTrimmedString(item.TypeName, item.AppendFormat, out appendCharValue);

                    if (typeName != temp_typeName)
                        continue;
                }

                if (qualifierColl != null)
                {
                    // An item whose qualifiers fully equal the requested ones wins at once, in
                    // list order, ahead of any sparse candidate.
                    if ((qualifierColl as QualifierCollClass).EqualsWithoutOptions(item.QualifierColl, bIgnoreOptionQualifiers))
                        return item;

                    // Sparse match: every requested qualifier must be Equals2 to the item's
                    // qualifier of the same name, and qualifiers the item lacks are compared
                    // against null. When options are ignored, a qualifier with
                    // QualificationOptions on either side is skipped. Without sparse lookup, an
                    // item that fails full equality is never counted.
                    if (bSparseLookUp)
                    {
                        bool same = true;
                        foreach (IQualifier qualifierArg in qualifierColl)
                        {
                            QualifierClass matQualifierArg = item.QualifierColl.GetByName(qualifierArg.Name) as QualifierClass;
                            if (bIgnoreOptionQualifiers)
                            {
                                if (qualifierArg.QualificationOptions.Count > 0 || (matQualifierArg != null && matQualifierArg.QualificationOptions.Count > 0))
                                    continue;
                            }
                            if (!(qualifierArg as QualifierClass).Equals2(matQualifierArg))
                            {
                                same = false;
                                break;
                            }
                        }
                        if (same)
                        {
                            retValCount++;
                            tmp = item;
                        }
                    }
                }
                else
                {
                    // With no qualifiers requested, an item whose qualifier collection is empty
                    // wins at once; the others, including items whose QualifierColl is null, only
                    // count as candidates.
                    if (item.QualifierColl != null && item.QualifierColl.Count == 0)
                        return item;

                    tmp = item;
                    retValCount++;
                }
            }

            // Only a unique candidate is returned; for example, two sparse matches give null
            // rather than either item.
            if (retValCount == 1)
                return tmp;

            return null;
        }

        public MaterialPropertyDataCollClass GetSheetCollByType(string typeName, IQualifierColl qualifierColl, string appendFormat, bool bSparseLookUp, bool bIgnoreOptionQualifiers)
        {
            // Unlike GetByQualifier, an empty or null name is rejected here with an exception.
            if (string.IsNullOrEmpty(typeName))
                throw new Exception("Unable to get PropertyData without a name.");

            MaterialPropertyDataCollClass datacoll = new MaterialPropertyDataCollClass();
            string glossaryTypeName = "<<" + typeName + ">>";

            foreach (IVariableTable item in _items)
            {
                string temp_typeName = item.TypeName;

                // The appendFormat parameter takes the first item's non-empty AppendFormat and
                // keeps it for all later items, so the first such item decides how every later
                // TypeName is trimmed.
                if (string.IsNullOrEmpty(appendFormat) && !string.IsNullOrEmpty(item.AppendFormat))
                    appendFormat = item.AppendFormat;

                if ( !string.IsNullOrEmpty(appendFormat) )
                {
                    string appendCharValue;
                    temp_typeName = EDCore.Util.GetTrimmedString(item.TypeName, appendFormat, out appendCharValue);
                }

                if (temp_typeName != typeName && !item.Glossary.Contains(glossaryTypeName))
                    continue;

                // Only full qualifier equality adds an item here; sparse matching is used only by
                // the fallback below, which adds at most one item.
                if (qualifierColl != null)
                {
                    if ((qualifierColl as QualifierCollClass).EqualsWithoutOptions(item.QualifierColl, bIgnoreOptionQualifiers))
                        datacoll.Add(item);
                }
                else
                {
                    if (item.QualifierColl != null && item.QualifierColl.Count == 0)
                        datacoll.Add(item);
                }
            }

            if (datacoll.Count == 0)
            {
                var data = GetByQualifier(typeName, qualifierColl, bSparseLookUp, bIgnoreOptionQualifiers);
                if (data != null)
                    datacoll.Add(data);
            }

            // A new collection holding the matching items, which also stay in this collection.
            return datacoll;
        }

        public override IVariableTable GetByName(string name)
        {
            // Name lookup is not supported and always throws.
            throw new Exception("The method or operation is not implemented.");
        }


        public override void Remove(IVariableTable item)
        {
            // The item is removed first and then told it is detached.
            base.Remove(item);
            item.BeingDetached();
        }

        public override void RemoveAt(int index)
        {
            // The item is fetched and detached before the removal, because after base.RemoveAt the
            // index no longer refers to it.
            IVariableTable t = Get(index);
            if ( t != null)
                t.BeingDetached();

            base.RemoveAt(index);
        }

        public override void RemoveAll()
        {
            // Every item must implement IMaterialPropertyData, or the cast in this foreach throws
            // before anything is cleared.
            foreach (IMaterialPropertyData t in _items)
                t.BeingDetached();

            base.RemoveAll();
        }

        #endregion

        #region IChangeable Interface Members
        /// <summary>
        /// The result of the most recent EqualsTo call, which GetLastState reads.
        /// </summary>
        protected EnumEDChangedType EDChangedType;
        protected string EDChangedTypeName;

        /// <summary>
        /// Compares this collection to the inputted collection. This overload is very similar to the Equals Method,
        /// but the different is that this returns a more detailed reason as to why the
        /// inputted collection is not equal to this collection. 
        /// The detailed status check can be obtained through GetLastState() method.
        /// </summary>
        /// <param name="VariableTableCollObj">Collection to be compared with</param>
        /// <returns>True or False, if collections are the same or not</returns>
        public bool EqualsTo(IVariableTableColl VariableTableCollObj)
        {
            // Only a null argument gives false and records ParameterChanged; any other argument
            // returns true and leaves the stored status as it was.
            bool bTheSame = true;

            if (VariableTableCollObj == null)
            {
                this.EDChangedType = EnumEDChangedType.ParameterChanged;

                bTheSame = false;
            }

            return bTheSame;
        }
        public bool EqualsTo(IMaterialPropertyDataColl PropertyDataCollObj)
        {
            // Resets the stored status so it reflects only this comparison.
            EDChangedType = EnumEDChangedType.CollectionNoChange;
            EDChangedTypeName = "";

            if (PropertyDataCollObj == null)
            {
                EDChangedType = EnumEDChangedType.ParameterChanged;
                return false;
            }

            if (this == PropertyDataCollObj)
            {
                EDChangedType = EnumEDChangedType.CollectionNoChange;
                return true;
            }

            MaterialPropertyDataCollClass otherColl = PropertyDataCollObj as MaterialPropertyDataCollClass;
            if (otherColl == null)
            {
                EDChangedType = EnumEDChangedType.ParameterChanged;
                EDChangedTypeName = string.Empty;
                return false;
            }

            bool bTheSame = true;

            #region Quantity comparison
            // A count difference records PropertyRemoved or PropertyAdded and leaves bTheSame
            // false, so the element loop below never runs and the status stays count-based.
            if (this.Count > otherColl.Count)
            {
                EDChangedType = EnumEDChangedType.PropertyRemoved;
                bTheSame = false;
            }

            if (this.Count < otherColl.Count)
            {
                EDChangedType = EnumEDChangedType.PropertyAdded;
                bTheSame = false;
            }

            #endregion

            List<IVariableTable> m_collDataSet1 = new List<IVariableTable>(this);
            List<IVariableTable> m_collDataSet2 = new List<IVariableTable>(otherColl);
            // Sorting both copies makes the comparison independent of item order. List.Sort uses
            // the default comparer, so the items must be comparable or Sort throws
            // InvalidOperationException.
            m_collDataSet1.Sort();
            m_collDataSet2.Sort();

            for (int i = 0; i < Count && bTheSame; i++)
            {
                // At the first unequal pair, the element's own last status is copied into this
                // collection, and the result becomes whatever that element's GetLastState returns,
                // so the method returns that value rather than a plain false.
                bTheSame = bTheSame ? (m_collDataSet1[i] as IMaterialPropertyData).EqualsTo(m_collDataSet2[i] as IMaterialPropertyData) : false;

                if (!bTheSame)
                {
                    bTheSame = (m_collDataSet1[i] as IMaterialPropertyData).GetLastState(out EDChangedType, out EDChangedTypeName);
                    break;
                }
            }

            return bTheSame;
        }

        /// <summary>
        /// Determines whether there are any detailed status for Equals() method. 
        /// </summary>
        public bool GetLastState(out EnumEDChangedType Status, out string StatusText)
        {
            Status = this.EDChangedType;
            StatusText = this.EDChangedTypeName;

            // The stored type counts as no change when its numeric value is a multiple of 100: a
            // value of 200 gives true and 201 gives false.
            return ((int)this.EDChangedType % 100) == 0;
        }

        #endregion

        #endregion

        public override void Add(IVariableTable item)
        {
            base.Add(item);
        }


        public override bool Contains(IVariableTable item)
        {
            return base.Contains(item);
        }


        /// <summary>
        /// Plain pass-through to the base; RemoveAt relies on it to find the item it must detach.
        /// </summary>
        public override IVariableTable Get(int index)
        {
            return base.Get(index);
        }
    }
}
