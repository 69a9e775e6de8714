/*
 * Extension methods on IMaterial that read and write a material's source string while keeping the
 * SourceFileReference of its MaterialDataObject in step. The setter finds the material's data
 * reference through Addin, binds the data object in the project, and drops any old file link
 * before storing the new source. It then registers and associates a file when the source names a
 * path that exists on disk. Both readers go through GetUniqueSource, which rebuilds the source
 * string from the stored source's company and provider plus the linked file's Location. When no
 * usable file link exists, it falls back to a resume value or the stored source.
 */
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.DataModel {
    public
    static class MaterialExtensions {

        public static string UniqueSource(this IMaterial material, IQueryContext context) {
            return GetUniqueSource(material, context, null);
        }

        /// <summary>
        /// If the material has no data reference, or that reference does not bind to a
        /// MaterialDataObject, this returns early and material.Source is left unchanged.
        /// </summary>
        public static void UniqueSource(this IMaterial material, IProtectedContext context, string dataSource) {
            // Update the Material Database file association.  Remove previous link.
            var materialDataReference = Addin.GetMaterialDataReference(material);
            if (materialDataReference == null) {
                return;
            }

            var materialDataObject = context.Project.Bind<MaterialDataObject>(materialDataReference);
            if (materialDataObject == null) {
                return;
            }

            // The old link is removed only when the source actually changes and a file reference
            // exists. Clearing the reference to null is what lets the block below register a new
            // one.
            if (material.Source != dataSource && materialDataObject.SourceFileReference != null) {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, materialDataObject.SourceFileReference, materialDataObject.Container.ContainerReference);
                UnregisterFileCommand.InvokeAndWait(context, materialDataObject.SourceFileReference, false, true);
                materialDataObject.SourceFileReference = null;
            }

            material.Source = dataSource as string;

            if (!string.IsNullOrEmpty(dataSource)) {
                // Create a new DataReference to a file
                if (materialDataObject.SourceFileReference == null) {
                    string filePath = DataProviderManager.GetUniqueIDFromDataSourceStr(dataSource);

                    // If the path taken from the source string is not on disk, no file is
                    // registered, but Source has still been updated above.
                    if (File.Exists(filePath)) {
                        var dataReferenceFileType = GetFileTypeQuery.InvokeAndWait(context, "EngineeringData");
                        materialDataObject.SourceFileReference = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, filePath, null, dataReferenceFileType);
                        AssociateFileWithContainerCommand.InvokeAndWait(context, materialDataObject.SourceFileReference, materialDataObject.Container.ContainerReference);
                    }
                }
            }
        }

        private static string GetUniqueSource(this IMaterial material, IQueryContext context, string materialSourceInfoFromResume = null) {
            DataReference drMaterial = Addin.GetMaterialDataReference(material);
            // Like the setter, this path checks the reference and the bound object for null and
            // falls back to the stored source when either is missing.
            MaterialDataObject mdo = drMaterial != null ? context.Project.Bind<MaterialDataObject>(drMaterial) : null;
            DataReference drFile = (mdo != null) ? mdo.SourceFileReference : null;

            // The rebuild needs a live file reference and a non-empty stored source, because
            // company and provider are parsed from that source.
            if (drFile != null && drFile.IsAlive && !string.IsNullOrEmpty(material.Source)) {
                // A read lock on the file's container is held while its Location property is read.
                using (LockHelper.ContainerReadLock(context, drFile.Container)) {
                    string companyName = DataProviderManager.GetCompanyFromSourceString(material.Source);
                    string providerName = DataProviderManager.GetProviderNameFromSourceString(material.Source);
                    string location = context.Project.GetProperty(drFile, "Location") as string;
                    string result = DataProviderManager.CreateSourceString(companyName, providerName, location);
                    // The rebuilt string is also handed to the disk provider check before being
                    // returned.
                    DataProviderManager.DiskUtil.CheckAndAddToDiskProvider(result);

                    return result;
                }
            }
            else {
                // This is an edge case where we don't have a DataReference

                if (!string.IsNullOrEmpty(materialSourceInfoFromResume)) {

                    return materialSourceInfoFromResume;

                }

                return material.Source;
            }
        }

        /// <summary>
        /// Takes the same path as UniqueSource(context), but supplies materialSourceInfo as the
        /// fallback.
        /// </summary>
        public static string UniqueSourceForResume(this IMaterial material, IQueryContext context, string materialSourceInfo) {
            return GetUniqueSource(material, context, materialSourceInfo);
        }


    }
}
