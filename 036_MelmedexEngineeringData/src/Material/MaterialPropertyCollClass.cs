/*
 * Holds a material's property list and finds entries by type name, by type name plus definition
 * method, or by type name plus qualifiers. Each lookup accepts either an exact TypeName match or a
 * property whose Glossary contains the name wrapped as "<<name>>". EqualsTo compares two
 * collections item by item and leaves its outcome in two protected fields. GetLastState reads
 * those fields back, so it reports on whichever EqualsTo call last ran on the instance.
 * CounterConstruct hands out instance IDs from one counter shared by every instance under a single
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Melmedex.EngineeringData.Core;
using Melviren.TabularData;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Material
{
    [Serializable]
    [Guid("206CE7E2-7C59-4be7-950F-E590C2FE58A2")]
    public class MaterialPropertyCollClass : GenericCollectionImpl<IMaterialProperty>, IMaterialPropertyColl, Melviren.ComponentSystem.ICollectionCpp
    {
        /// <summary>
        /// Static lock and counter, so one ID sequence serves every instance of this class rather
        /// than each collection.
        /// </summary>
        protected static readonly object IdCounterLock = new Object();
        static uint _idCounter = 1;
        /// <summary>
        /// Status of the most recent EqualsTo call; GetLastState returns it together with
        /// EDChangedTypeName.
        /// </summary>
        protected EnumEDChangedType EDChangedType;
        protected string EDChangedTypeName;

        public MaterialPropertyCollClass()
        {
        }

        /// <summary>
        /// Takes the next ID under the lock so two concurrent constructions cannot read the same
        /// counter value. When the counter has reached UInt32.MaxValue it restarts at 1 and writes
        /// a trace line, so MaxValue itself is never issued: after ID 4294967294 the next instance
        /// gets 1.
        /// </summary>
        protected override void CounterConstruct()
        {
            lock (IdCounterLock)
            {
                if (_idCounter == UInt32.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n MaterialPropertyCollClass ID reached MaxValue");
                }

                ID = _idCounter++;
            }
        }

        /// <summary>
        /// Creates an empty MaterialPropertyClass, adds it through this class's Add and returns
        /// that same instance for the caller to fill in.
        /// </summary>
        public override IMaterialProperty AddNew()
        {
            IMaterialProperty materialPropertyImplementation = new MaterialPropertyClass();
            this.Add(materialPropertyImplementation);
            return materialPropertyImplementation;

        }

        /// <summary>
        /// Two passes: an exact TypeName match anywhere wins over a Glossary match, even one
        /// earlier in the list. Only if there is none does the first property whose Glossary
        /// contains "&lt;&lt;type&gt;&gt;" get returned, and null if neither pass matches.
        /// </summary>
        public IMaterialProperty GetByType(string type)
        {
            foreach (IMaterialProperty materialProperty in _items)
            {
                if (materialProperty.TypeName == type)
                {
                    return materialProperty;
                }
            }

            string glossaryString = "<<" + type + ">>";
            foreach (IMaterialProperty materialProperty in _items)
            {
                if (materialProperty.Glossary.Contains(glossaryString))
                {
                    return materialProperty;
                }
            }

            return null;
        }


        /*
        // <summary>
        /// Get the Material Properties by qualifiers
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="qualifierColl"></param>
        /// <param name="bSparseLookUp"></param>
        /// <param name="bIgnoreOptionQualifiers"></param>
        /// <returns> MaterialProperty </returns>
        */
        public IMaterialProperty GetByQualifier(string typeName, IQualifierColl qualifierColl, bool bSparseLookUp, bool bIgnoreOptionQualifiers)
        {
            // A null or empty name throws before any lookup. A result comes back only when it is
            // unambiguous: either a property matches outright, or exactly one candidate is
            // collected; two or more candidates give null.
            if (string.IsNullOrEmpty(typeName))
            {
                throw new Exception("Unable to get Property without a name.");
            }

            //Qualifiers have been eliminated from this path, as it only looks for the property by name
            if ((qualifierColl == null) && (_items.Count == 1))
            {
                // With no qualifiers and a single item, only the name or glossary decides; that
                // item's own qualifiers are not looked at.
                string glossaryStringForTypeName = "<<" + typeName + ">>";
                if ((_items[0].TypeName == typeName) || (_items[0].Glossary.Contains(glossaryStringForTypeName)))
                {
                    return (IMaterialProperty)_items[0];
                }
                return null;
            }

            // Last candidate seen and how many there were; the count decides at the end whether
            // the candidate is returned.
            IMaterialProperty resultProperty = null;
            int resultPropertyCount = 0;

            foreach(IMaterialProperty materialProperty in _items)
            {
                string glossaryStringForTypeName = "<<" + typeName + ">>";
                if ((materialProperty.TypeName != typeName) && (!materialProperty.Glossary.Contains(glossaryStringForTypeName)))
                {
                    //Property Type names do not match
                    continue;
                }

                //Prop Coll is not null then Compare with "s" qualifiers
                if (qualifierColl != null)
                {
                    // Lookup property in material business logic.
                    if ((qualifierColl as QualifierCollClass).EqualsWithoutOptions(materialProperty.QualifierColl, bIgnoreOptionQualifiers))
                        return materialProperty;

                    // Look for x sparse match and Find only all x qualifiers and not s qualifiers
                    if (bSparseLookUp)
                    {
                        // Sparse match: every requested qualifier must equal the property's
                        // qualifier of the same name through Equals2. When bIgnoreOptionQualifiers
                        // is set, a qualifier is skipped if either side carries qualification
                        // options. A passing property only becomes a candidate, so a second sparse
                        // match makes the lookup return null.
                        bool bEqual = true;
                        foreach (IQualifier x in qualifierColl)
                        {
                            QualifierClass y = materialProperty.QualifierColl == null ? null : materialProperty.QualifierColl.GetByName(x.Name) as QualifierClass;
                            if (bIgnoreOptionQualifiers && (x.QualificationOptions.Count > 0 || (y != null && y.QualificationOptions.Count > 0)))
                                continue;

                            if (!(x as QualifierClass).Equals2(y))
                            {
                                bEqual = false;
                                break;
                            }
                        }

                        if (bEqual)
                        {
                            ++resultPropertyCount;
                            resultProperty = materialProperty;
                        }
                    }

                    // With qualifiers given, a property that is neither an exact nor a sparse
                    // match is dropped here and never reaches the unqualified branch below.
                    continue;
                }

                // No qualifiers requested: a property with an empty qualifier collection is
                // returned at once. One with qualifiers or a null collection only counts as a
                // candidate, so two such "Density" entries give a count of 2 and a null result.
                if(materialProperty.QualifierColl != null)
                {
                    if(materialProperty.QualifierColl.Count == 0)
                        return materialProperty;
                }

                resultProperty = materialProperty;
                resultPropertyCount++;
            }

            if (resultPropertyCount == 1)
                return resultProperty;
            else
                return null;
        }



        /*
        // <summary>
        /// Get the Material Property by type name and definition method
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="definitionMethod"></param>
        /// <returns> MaterialProperty </returns>
        */
        public IMaterialProperty GetByType(string typeName, string definitionMethod)
        {
            // Same two-pass order as GetByType(string), but both passes also require
            // DefinitionMethod to equal definitionMethod by case-sensitive ordinal comparison.
            foreach (IMaterialProperty materialProperty in _items)
            {
                if (materialProperty.TypeName == typeName && materialProperty.DefinitionMethod == definitionMethod)
                {
                    return materialProperty;
                }
            }
            string glossaryStringForTypeName = "<<" + typeName + ">>";
            foreach (IMaterialProperty materialProperty in _items)
            {
                if (materialProperty.Glossary.Contains(glossaryStringForTypeName) && materialProperty.DefinitionMethod == definitionMethod)
                {
                    return materialProperty;
                }
            }

            return null;
        }

        public override IMaterialProperty GetByName(string name)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// The status is preset to PropertyCollChanged with an empty name, so any path that returns
        /// without setting it reports that value.
        /// </summary>
        public bool EqualsTo(IMaterialPropertyColl PropertyCollObj)
        {
            EDChangedType = EnumEDChangedType.PropertyCollChanged;
            EDChangedTypeName = string.Empty;

            if (PropertyCollObj == null)
            {
                EDChangedType = EnumEDChangedType.InValidObject;
                return false;
            }
            if (ReferenceEquals(this, PropertyCollObj))
            {
                EDChangedType = EnumEDChangedType.PropertyCollChanged;
                return true;
            }

            MaterialPropertyCollClass collObj = PropertyCollObj as MaterialPropertyCollClass;
            if (collObj == null || this == null)
            {
                EDChangedType = EnumEDChangedType.InValidObject;
                EDChangedTypeName = string.Empty;
                return false;
            }

            // The first Appearance property on each side, matched by name or glossary, is left out
            // of the comparison. Working on list copies lets that removal happen without touching
            // either collection.
            IMaterialProperty appearanceProp = GetByType("Appearance");
            IMaterialProperty colcollObjAppearanceProp = collObj.GetByType("Appearance");

            bool bEqual = true ;

            List<IMaterialProperty> thisList = new List<IMaterialProperty>(this);
            List<IMaterialProperty> syncList = new List<IMaterialProperty>(collObj);

            if (appearanceProp != null)
                thisList.Remove(appearanceProp);
            if (colcollObjAppearanceProp != null)
                syncList.Remove(colcollObjAppearanceProp);

            if (thisList.Count != syncList.Count)
            {
                EDChangedType = EnumEDChangedType.PropertyCountChanged;
                return false;
            }

            // Both copies are sorted with the elements' default comparer so properties pair by
            // position regardless of insertion order.
            thisList.Sort();
            syncList.Sort();
            for (int i = 0; i < thisList.Count && bEqual; i++)
            {
                bEqual = bEqual ? thisList[i].EqualsTo(syncList[i]) : false;
                if (!bEqual)
                {
                    // On the first mismatch the child's status and name become this collection's
                    // status. The method then returns the child's GetLastState verdict instead of
                    // a plain false.
                    bEqual = thisList[i].GetLastState(out EDChangedType, out EDChangedTypeName);
                    break;
                }
            }
            
            return bEqual ;
        }

        /// <summary>
        /// The boolean is true when the status's integer value is a multiple of 100; for example,
        /// 200 gives true and 203 gives false.
        /// </summary>
        public bool GetLastState(out EnumEDChangedType Status, out string StatusText)
        {
            Status = EDChangedType;
            StatusText = EDChangedTypeName;
            return ((int)EDChangedType) % 100 == 0 ? true : false;
        }

        /// <summary>
        /// This and the overrides below forward to the base collection unchanged.
        /// </summary>
        public override void  Add(IMaterialProperty item)
        {
            base.Add(item);
        }

        /*
       /// <summary>
       /// Does this collection contain the specified MaterialProperty object?
       /// </summary>
       /// <param name="item"></param>
       /// <returns></returns>
       */
        public override bool Contains(IMaterialProperty item)
        {
            return base.Contains(item);
        }

        /*
       /// <summary>
       /// Gets the MaterialProperty at the specified index.
       /// </summary>
       /// <param name="index"></param>
       /// <returns></returns>
       */
        public override IMaterialProperty Get(int index)
        {
            return base.Get(index);
        }

        /*
       /// <summary>
       /// Remove the specified MaterialProperty .
       /// </summary>
       /// <param name="item"></param>
       */
        public override void Remove(IMaterialProperty item)
        {
            base.Remove(item);
        }
    }
}
