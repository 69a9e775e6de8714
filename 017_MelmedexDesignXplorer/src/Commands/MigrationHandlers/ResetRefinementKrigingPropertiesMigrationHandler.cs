/*
 * For Response Surface containers, forces the stored refinement of Kriging ResponseSurfaceModel
 * objects to manual. It also resets two other settings and removes several members from
 * ResponseSurfaceModel and OutputParameter objects. Visit reads each object's member data into a
 * dictionary, edits it, and writes member-data back only when an update flag was set. The display
 * name of a reset Kriging model is kept in systemName across the loop over the container's
 * objects. After the loop, that name drives one warning added to
 * ProjectEventTopicObserver.MigrationMessages.
 */
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.DesignXplorer.Commands.Observers;
using Melmedex.Core.Messaging;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
    /// <summary>
    /// Migration handler to automatically reset Refinement
    /// property of Kriging Response Surface as manual.
    /// </summary>
    public class ResetRefinementKrigingPropertiesMigrationHandler : MigrationHandlerBase
    {
        /// <summary> Constructor. </summary>
        public ResetRefinementKrigingPropertiesMigrationHandler()
            : base(Utilities.Owned.By<Addin>("Reset Refinement Kriging"),
        "This migration handler resets refinement property of Kriging Response Surface as Manual.", PersistenceScope.ProjectArchive)
        {
        }

        /// <inheritdoc/>
        public override bool Visit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
        {
            // The Containers node is passed with true and no change; each Container is handled
            // below and answers false, and all other nodes go to the base Visit.
            if (writerObject.Name == "Containers")
                return true;

            if (writerObject.Name == "Container")
            {
                MethodResult<string> containerTypeResult = writerObject.TryReadString("container-type");

                if (containerTypeResult.Success)
                {
                    string containerType = containerTypeResult.ResultObject;
                    // Only the Response Surface container type is edited; other Container nodes
                    // pass through unchanged.
                    if (containerType == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
                    {
                        // Shared by all objects of this container; it stays empty unless a Kriging
                        // refinement is reset, and while empty no warning is raised.
                        string systemName = string.Empty;
                        foreach (var objectWriter in writerObject.Objects)
                        {
                            if (objectWriter.Name.Equals("Object"))
                            {
                                string objType = objectWriter.ReadString("class-type");

                                if (objType == "ResponseSurfaceModel")
                                {
                                    // Set by any reset, overwrite or removal below, and decides
                                    // whether member-data is written back.
                                    bool updated = false;
                                    var objectMemberData = new Dictionary<string, string>(
                                            ProjectPersistDataHelper.GetDataObjectMembers(objectWriter));

                                    // Empty member data on a ResponseSurfaceModel throws a
                                    // MigrationException naming this handler.
                                    if (objectMemberData.Count == 0)
                                    {
                                        throw new MigrationException(Message.Format(
                                            "No object member data was found to reset property data for handler: {0}",
                                            this.FullyQualifiedHandlerName));
                                    }
                                    // Update for kriging
                                    string fittingType;
                                    // Also serves as the out target for the
                                    // ErrorMinimizationCriteria and OutputVarCombinations lookups
                                    // below, whose values are not read.
                                    string refinementType;
                                    // Contains is used rather than equality, so any FittingType
                                    // value that includes FITTINGTYPE_KRIGING counts as Kriging; a
                                    // missing FittingType skips only the refinement reset, not the
                                    // steps that follow.
                                    if (objectMemberData.TryGetValue("FittingType", out fittingType)
                                        && fittingType.Contains("FITTINGTYPE_KRIGING"))
                                    {
                                        // Just reset for kriging response surface, in case of sparse grid,
                                        // metric driven, exact fit and etc, default Manual refinement is set for all the system
                                        // This approach can avoid that there are 2 settings which are synchronized on Project page and Component inspector
                                        // If we reset refinement for all of the cases, the default Refinement setting Manual will be changed
                                        // after synchronizing between Project and component inspector
                                        if (objectMemberData.TryGetValue("RefinementType", out refinementType)
                                            && !refinementType.Contains("REFINEMENT_MANUAL"))
                                        {
                                            // Example: a Kriging model whose RefinementType does
                                            // not include REFINEMENT_MANUAL gets the value
                                            // REFINEMENT_MANUAL; one that already includes it, or
                                            // has no RefinementType entry, keeps what it has.
                                            objectMemberData["RefinementType"] = "REFINEMENT_MANUAL";
                                            // TryGetValue sets systemName to null when DisplayText
                                            // is missing, so the name used for the warning comes
                                            // from the last model reset in this container, and no
                                            // warning is raised if that model has no DisplayText.
                                            updated = true;
                                            // Use DisplayText to record kriging response surface
                                            // Latter there will be warning messages thrown out in notification center
                                            objectMemberData.TryGetValue("DisplayText", out systemName);
                                        }
                                    }

                                    // These two settings are overwritten for every
                                    // ResponseSurfaceModel that has them, Kriging or not, and they
                                    // set the flag even when the stored value already equals the
                                    // new one.
                                    if (objectMemberData.TryGetValue("ErrorMinimizationCriteria", out refinementType))
                                    {
                                        objectMemberData["ErrorMinimizationCriteria"] = "AK_MSE";
                                        updated = true;
                                    }
                                    if (objectMemberData.TryGetValue("OutputVarCombinations", out refinementType))
                                    {
                                        objectMemberData["OutputVarCombinations"] = "AK_MAXOUT";
                                        updated = true;
                                    }

                                    // Delete Output Parameter
                                    if (objectMemberData.Remove("OutputParameter"))
                                        updated = true;

                                    // Delete AllowableErrorDiffPercentage
                                    if (objectMemberData.Remove("AllowableErrorDiffPercentage"))
                                        updated = true;

                                    // Delete NumRefSamplePoints
                                    if (objectMemberData.Remove("NumRefSamplePoints"))
                                        updated = true;

                                    // Delete MaxRelativeError
                                    if (objectMemberData.Remove("MaxRelativeError"))
                                        updated = true;

                                    // Delete MinRelativeError
                                    if (objectMemberData.Remove("MinRelativeError"))
                                        updated = true;

                                    // Removing OutputParameter, AllowableErrorDiffPercentage,
                                    // NumRefSamplePoints, MaxRelativeError or MinRelativeError
                                    // also sets the flag; without any reset, overwrite or removal
                                    // the stored member-data is not rewritten.
                                    if (updated)
                                    {
                                        string memberData = objectMemberData.ConvertDictionaryToString();
                                        objectWriter.WriteString("member-data", memberData);
                                    }
                                }
                                else if (objType == "OutputParameter")
                                {
                                    // OutputParameter objects in the same container only lose
                                    // their AutoStopRefinement and AutoStopRefinementValue
                                    // members, and each object is written back only if one of them
                                    // was present.
                                    bool updated = false;
                                    var objectMemberData = new Dictionary<string, string>(
                                           ProjectPersistDataHelper.GetDataObjectMembers(objectWriter));

                                    // Empty member data here throws the same MigrationException as
                                    // for the model objects.
                                    if (objectMemberData.Count == 0)
                                    {
                                        throw new MigrationException(Message.Format(
                                            "No object member data was found to reset property data for handler: {0}",
                                            this.FullyQualifiedHandlerName));
                                    }
                                    // Remove AutoStopRefinement
                                    if (objectMemberData.Remove("AutoStopRefinement"))
                                        updated = true;
                                    // Remove AutoStopRefinementValue
                                    if (objectMemberData.Remove("AutoStopRefinementValue"))
                                        updated = true;

                                    if (updated)
                                    {
                                        string memberData = objectMemberData.ConvertDictionaryToString();
                                        objectWriter.WriteString("member-data", memberData);
                                    }
                                }
                            }
                        }
                        // If there is kriging response surface need to be reset, should send a message for notification
                        if (!string.IsNullOrEmpty(systemName))
                        {
                            // At most one warning is queued per container, built after all of its
                            // objects are processed, with this handler's ToString as its source;
                            // here it is only added to the MigrationMessages collection.
                            string message = Message.Format("The Refinement method defined for the Kriging response surface component {0} needed to be reset during the migration of the project. Refer to the release notes and the product documentation for more information about the enhanced features.", systemName);
                            ProjectEventTopicObserver.MigrationMessages.Add(EventBuilder.BuildStandardMessageEvent(MessageType.Warning, "MigrationWarning", this.ToString(), message));
                        }
                    }
                }

                // Every Container node answers false, matched or not.
                return false;
            }

            return base.Visit(writerObject, context);
        }
    }
}
