/*
 * Shared helpers for the coupling queries: they check that a data container is non-null and of an
 * expected type, find data references of a given type inside a container, bind references to typed
 * data objects, and map variable names in a region to variable objects and their references. Most
 * lookups that take an IQueryContext have a matching overload that passes
 * CurrentContext.AsQueryContext instead. Single-result lookups throw ArgumentException instead of
 * returning null.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    internal static class QueryHelper
    {
        internal static void ValidateContainerArgument(DataContainerReference container)
        {
            // With no type given, the container must be of the add-in's Setup type.
            ValidateContainerArgument(container, "Melmedex.MultiphysicsCoupling.Core.Addin:Setup");
        }

        internal static void ValidateContainerArgument(DataContainerReference container, string type)
        {
            if (container == null)
            {
                throw new ArgumentException("Container cannot be null");
            }

            // The type string must match exactly, so a container of any other type is rejected
            // even if it holds the objects needed.
            if (container.Type != type)
            {
                throw new ArgumentException("Container not of type : " + type);
            }
        }

        internal static DataReference GetDataReferenceFromContainer(IQueryContext context, DataContainerReference container, string type)
        {
            // Only the first match is kept and any others in the container are ignored; callers
            // that need every match should use the set lookup.
            DataReference dref = ProjectSchematicHelper.GetDataReferencesByType(context, container, type).TryFirst();

            if (dref == null)
            {
                // An empty result becomes an exception naming the type and the container.
                throw new ArgumentException("No object of type " + type + " found in " + container.Name);
            }
            return dref;
        }

        internal static DataReference GetDataReferenceFromContainer(DataContainerReference container, string type)
        {
            return GetDataReferenceFromContainer(CurrentContext.AsQueryContext, container, type);
        }

        internal static DataReferenceSet GetDataRefrenceSetFromContainer(IQueryContext context, DataContainerReference container, string type)
        {
            // Unlike the single-reference lookup, a container with no match raises no exception
            // here.
            IEnumerable<DataReference> references = ProjectSchematicHelper.GetDataReferencesByType(context, container, type);

            DataReferenceSet drefs = new DataReferenceSet(references);
            return drefs;
        }

        internal static DataReferenceSet GetDataReferenceSetFromContainer(DataContainerReference container, string type)
        {
            return GetDataRefrenceSetFromContainer(CurrentContext.AsQueryContext, container, type);
        }

        internal static T GetDataObjectFromReference<T>(IQueryContext context, DataReference dref) where T : class
        {

            if (dref == null)
            {
                throw new ArgumentException("Data reference cannot be null");
            }

            // The context is cast to IExecutionContext to reach Project, so it must implement that
            // interface. A null from TryBind is reported as the reference not being of type T.
            T dobj = ((IExecutionContext)context).Project.TryBind<T>(dref);

            if (dobj == null)
            {
                throw new ArgumentException("Data reference " + dref.Name + " not of type " + typeof(T).Name);
            }

            return dobj;
        }

        internal static T GetDataObjectFromReference<T>(DataReference dref) where T : class
        {
            return GetDataObjectFromReference<T>(CurrentContext.AsQueryContext, dref);
        }

        internal static IEnumerable<DataReference> GetVariableReferencesFromNames(SystemCouplingRegion region, IEnumerable<string> names)
        {
            IEnumerable<SystemCouplingVariable> vars = GetVariableDataObjectsFromNames(region, names);
            return GetReferencesFromObjects<SystemCouplingVariable>(vars);
        }

        internal static IEnumerable<SystemCouplingVariable> GetVariableDataObjectsFromNames(SystemCouplingRegion region, IEnumerable<string> names)
        {
            // Names that match no valid variable are skipped silently, so the result can be
            // shorter than the input, and null names give an empty list. Results follow the order
            // of names, and a name given twice adds its variable twice.
            List<SystemCouplingVariable> vars = new List<SystemCouplingVariable>();

            if (names != null)
            {
                IEnumerable<SystemCouplingVariable> dvars = region.Container.GetDataObjectsByType<SystemCouplingVariable>();

                foreach (string name in names)
                {
                    foreach (SystemCouplingVariable dvar in dvars)
                    {
                        // The search stops at the first valid variable with this internal name. A
                        // same-named variable that fails IsValidCouplingVariable does not end the
                        // search, so a later valid one can still match.
                        if (dvar.InternalName == name && Utilities.IsValidCouplingVariable(dvar))
                        {
                            vars.Add(dvar);
                            break;
                        }
                    }
                }
            }

            return vars;
        }

        internal static IEnumerable<T> GetObjectsFromReferences<T>(IEnumerable<DataReference> references) where T : DataObject
        {
            List<T> entities = new List<T>();

            foreach (DataReference dref in references)
            {
                // Binding always goes through the current context and uses Bind, not TryBind, so a
                // failed bind is left to Bind itself.
                entities.Add(CurrentContext.AsQueryContext.Project.Bind<T>(dref));
            }
            return entities;
        }

        internal static IEnumerable<DataReference> GetReferencesFromObjects<T>(IEnumerable<T> dataObjects) where T : DataObject
        {
            List<DataReference> refs = new List<DataReference>();
            foreach (T dataObject in dataObjects)
            {
                // References come out in the same order as the objects, duplicates included.
                refs.Add(dataObject.GetDataReference());
            }

            return refs;
        }
    }
}
