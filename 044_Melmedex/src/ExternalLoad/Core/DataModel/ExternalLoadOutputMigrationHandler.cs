/*
 * Migration handler that moves the TransferFile and InputFiles values of persisted
 * ExternalDataSetup objects into a new ExternalDataOutput object. It works in two phases that
 * share state through its fields. VisitObject runs while persisted objects are read and stores the
 * raw persistent reference strings. The post-migration Migrate then converts those strings into
 * DataReferences. For each container of the target type, it creates an ExternalDataOutput holding
 * them and sets the setup's transfer data object to that output. VisitObject therefore has to run
 * before Migrate for any files to be carried over.
 */
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using ProjectPersistDataHelper = Melmedex.Core.Persistence.Migration.ProjectPersistDataHelper;
using Melmedex.Utilities;
using Melmedex.ExternalLoad.Common.DataModel;
using System;
using System.Collections.Generic;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The base handler receives the name, scope, target container type and versions. The container
    /// type is also kept locally for the post-migration pass.
    /// </summary>
    public class ExternalLoadOutputMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        #region Fields

        /// <summary>
        /// The handler keeps one value of each, not one per setup. If several setup objects are
        /// visited, the last one read wins, and every target container receives those values.
        /// </summary>
        private string transferFilePersistentDataReference;
        /// <summary>
        /// This starts empty, so Migrate creates outputs with no input files when no InputFiles
        /// member was seen.
        /// </summary>
        private List<string> inputFilesPersistentDataReferences = new List<string>();

        private string targetContainerType;

        #endregion
        #region Constructors
        public ExternalLoadOutputMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
            this.targetContainerType = targetContainerType;
        }
        #endregion

        #region Public Methods

        public override void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
        {
            // The sub-name is matched as a substring, so any object whose sub-name contains this
            // text is read.
            if (writerObject.SubName.Contains("ExternalDataSetup"))
            {
                var dataObjectMembers = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(writerObject));
                if (dataObjectMembers.ContainsKey("TransferFile"))
                {
                    transferFilePersistentDataReference = dataObjectMembers["TransferFile"];
                }
                if (dataObjectMembers.ContainsKey("InputFiles")) 
                {
                   // The parsed list replaces the stored list rather than extending it.
                   inputFilesPersistentDataReferences = ConvertStringToListOfStrings(dataObjectMembers["InputFiles"]);
                }
            }
        }

        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            foreach (DataContainerReference setUpContainerReference in context.Project.GetContainersByType(this.targetContainerType)) 
            {
                // The direct cast throws if the container object is not a DataObjectContainer.
                var setupDataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(setUpContainerReference, containerKey);
                // The same stored strings are converted again for each container, so each output
                // gets its own DataReference objects.
                DataReference transferFileReference = GetDataReferenceFromPersistentDataReference(transferFilePersistentDataReference, context.CommandContext);

                List<DataReference> inputFileReferences = new List<DataReference>();
                foreach (var inputFilePersistentDataReference in this.inputFilesPersistentDataReferences) 
                {
                    inputFileReferences.Add(GetDataReferenceFromPersistentDataReference(inputFilePersistentDataReference, context.CommandContext));
                }
              
                ExternalDataOutput externalDataOutput;
                using (context.CommandContext.ContainerWriteLock(setupDataObjectContainer.ContainerReference))
                { 
                    externalDataOutput = new ExternalDataOutput(ExternalLoadConstants.ExternalDataOutput, setupDataObjectContainer);
                    externalDataOutput.TransferFile = transferFileReference;
                    externalDataOutput.InputFiles = inputFileReferences;
                }

                //Add transfer data to external data setup
                var externalDataSetupReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalDataSetup, context.CommandContext, setUpContainerReference);
                // This lookup finds the output object created just above in the same container.
                var externalDataOutputReference = Addin.GetExternalLoadDataReferenceFromContainerByType(ExternalLoadConstants.ExternalDataOutput, context.CommandContext, setUpContainerReference);
                // The setup's transfer data object is pointed at the new output.
                DataModelHelper.SetProperty(context.CommandContext, externalDataSetupReference, ExternalLoadConstants.P_TRANSFER_DATA_OBJECT, externalDataOutputReference);
            }
        }

        private static List<string> ConvertStringToListOfStrings(string valueToConvert) 
        {
            var parsedList = new List<string>();
            // The persisted value is parsed with the script syntax helper. Each element is then
            // cast to string, which throws for an element that is not a string.
            var result = ScriptSyntaxHelper.ConvertStringToList(valueToConvert);
            foreach (var data in result)
            {
                parsedList.Add((string)data);
            }
            return parsedList;
        }

        private static DataReference GetDataReferenceFromPersistentDataReference(string persisentDataReference, IExecutionContext context)
        {
            // The DataReferenceSpec turns a persisted string back into a live DataReference in the
            // given execution context.
            var spec = new DataReferenceSpec();
            var dataReference = (DataReference)spec.ConvertToImplementationType(persisentDataReference, context);
            return dataReference;
        }
    }
}
#endregion
