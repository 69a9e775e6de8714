/*
 * Provides two pieces for the FEModeler addin: an internal query and a data migration handler. The
 * query ignores its Container parameter and always outputs a read-only list holding the single
 * string "WBDEBUG". The migration handler is handed storage nodes through Visit. On a Container
 * whose container-type mentions FEModeler, it walks Object and custom-data nodes and two deeper
 * levels, rewriting three container-type strings in place. Other nodes go to the base Visit,
 * except Containers, which is accepted without changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;

namespace Melmedex.FEModeler.Core.Queries
{
    [Query("GetEnvironmentVariablesForRsmDpUpdate", Namespace="FEModeler", Exposure=ExposureLevel.Internal)]
    public class GetEnvironmentForRsmDpUpdateQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container
        { get; set; }
        [Parameter(IsReturnValue=true, IsOptional=true)]
        public Output<ReadOnlyCollection<string>> Environment
        { get; set; }

        public void Execute(IQueryContext context)
        {
            // The list is built fresh on every call, so each execution outputs its own collection
            // with exactly one entry.
            List<string> l_result = new List<string>();
            l_result.Add("WBDEBUG");
            // AsReadOnly already yields a ReadOnlyCollection, so the constructor wraps it in a
            // second read-only view over the same list rather than copying it.
            Environment.Set(new System.Collections.ObjectModel.ReadOnlyCollection<string>(l_result.AsReadOnly()));
        }
    }
}

namespace Melmedex.FEModeler.Core
{
    /// <summary>
	/// Handles FEModeler data migration. 
    /// This handler is to REPLACE custom data
    /// </summary>
	internal class FEModelerMigrationHandlerForCustomData :
		MigrationHandlerBase
    {
        // Initializes a new instance of the class.
        internal FEModelerMigrationHandlerForCustomData(string name, string description)
            : base(name, description, PersistenceScope.Nested)
        {
            TargetFrameworkVersion = new Version(13, 0, 186, 0);
            TargetPersistableModelVersion = new Version(13, 1, 1);
            // Names three Project handlers this one depends on. ListOperations.Create turns the
            // array into the enumerable that SetDependsOn takes.
            IEnumerable<string> l_list = ListOperations.Create<string>(new string[] { "Project:AddinNameMigrationHandler", "Project:ContainerTypeRootMigrationHandler", "Project:SpecAndMemberTypeHandler" });
            SetDependsOn(l_list);
        }

        public override bool Visit(IStorageObjectWriter storage,
            XmlStorageVisitorContext context)
        {
            // The Containers node is accepted with true, and nothing in it is written.
            if (storage.Name == "Containers")
            {
                return true;
            }
            else if (storage.Name == "Container")
            {
                MethodResult<string> l_readString = storage.TryReadString("container-type");
                if (l_readString.Success == true)
                {
                    string l_container = l_readString.ResultObject;
                    // Contains is an ordinal, case-sensitive substring test, so "A.FEModeler.B"
                    // matches but "femodeler" would not.
                    if (l_container.Contains("FEModeler"))
                    {
                        // Only children named exactly "Object" are searched, and each nesting
                        // level is enumerated through ListOperations.Capture before its nodes are
                        // written to.
                        foreach (var l_objects in ListOperations.Capture<IStorageObjectWriter>(storage.Objects))
                        {
                            if (l_objects.Name.Equals("Object"))
                            {
                                foreach (var l_items in ListOperations.Capture<IStorageObjectWriter>(l_objects.Objects))
                                {
                                    // just replacing Melviren. with Melmedex. in the custom data
                                    if (l_items.Name == "custom-data")
                                    {
										foreach (var l_item in ListOperations.Capture<IStorageObjectWriter>(l_items.Objects))
										{
											foreach (var l_bag in ListOperations.Capture<IStorageObjectWriter>(l_item.Objects))
											{
												// l_readString is reused here. A bag without
												// EntityContainerType is left unchanged, but its
												// children are still checked.
												l_readString = l_bag.TryReadString("EntityContainerType");
												if (l_readString.Success == true)
												{
													var l_container1 = l_readString.ResultObject;
													// Replace changes every occurrence, not just a
													// leading prefix. For example,
													// "Melviren.A.Melviren.B" becomes
													// "Melmedex.A.Melmedex.B"; a value without
													// "Melviren." is written back unchanged.
													string l_containerType = l_container1.Replace("Melviren.", "Melmedex.");
													l_bag.WriteString("EntityContainerType", l_containerType);
												}
												foreach (var l_entityAttachDef in ListOperations.Capture<IStorageObjectWriter>(l_bag.Objects))
												{
													// Each child is checked for both keys separately, so
													// one carrying only KeyDataContainerType or only
													// ValueEntityContainerType still has that value
													// rewritten.
													l_readString = l_entityAttachDef.TryReadString("KeyDataContainerType");
													if (l_readString.Success == true)
													{
														var l_entityAttachDefContainer = l_readString.ResultObject;
														string l_newDefContainer = l_entityAttachDefContainer.Replace("Melviren.", "Melmedex.");
														l_entityAttachDef.WriteString("KeyDataContainerType", l_newDefContainer);
													}

													l_readString = l_entityAttachDef.TryReadString("ValueEntityContainerType");
													if (l_readString.Success == true)
													{
														var l_valueDataContainer = l_readString.ResultObject;
														string l_newValueDataContainer = l_valueDataContainer.Replace("Melviren.", "Melmedex.");
														l_entityAttachDef.WriteString("ValueEntityContainerType", l_newValueDataContainer);
													}
												}
											}
										}
                                    }                                
                                }
                            }
                        }

                    }
                    // Every Container whose container-type could be read returns false here,
                    // whether or not it is an FEModeler container, so base.Visit is never reached
                    // for it.
                    return false;
                }
            }
            // Reached for nodes named neither Containers nor Container, and for Container nodes
            // whose container-type read failed.
            return base.Visit(storage, context);
        }
    }
}
