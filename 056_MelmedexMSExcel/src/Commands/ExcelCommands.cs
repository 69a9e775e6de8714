/*
 * Creates and removes the project data container that holds Excel-linked data objects.
 * CreateComponent builds the container and registers it with the project under a key string.
 * Inside a write lock it adds a setup object holding the connection state, the Excel version and a
 * named-range preference, then hands the shared ExcelConnection a callback context.
 * DeleteComponent reverses this in order. It unpublishes published ranges, detaches every file
 * object from the setup and from Excel, then unregisters the container's files and disassociates
 * them from it.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference.Queries;
using Melmedex.MSExcel.Core;
using Melmedex.MSExcel.DataModel;
using Melmedex.Utilities;
using Melmedex.Core.Units;

namespace Melmedex.MSExcel.Commands
{
    #region Create Component

    [Command("CreateComponent", Namespace = "MSExcel", Exposure = ExposureLevel.Private)]
    public class CreateComponentCommand : ICommand
    {

       [Parameter]
        public string Name;

        [Parameter(IsOptional = true)]
        public DataReference System;

        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        //-------------------------------------------------------------------------
        public void Execute(IFullContext context)
        {
            // Create new data container which will hold the data objects.
            DataObjectContainer container = Addin.CreateMSExcelContainer();
            // DeleteComponent passes this same key string to GetContainerObject to get the
            // container object back.
            DataContainerReference dataContainerReference = context.Project.AddContainer(container, Name, "MSExcel_MagicKey");

            // add Data Objects:
            string NamedRangeKey = (string)(object)GetPreferenceValueQuery.InvokeAndWait(context, 
                "MSExcel_Setup_NamedRangesFilter");
            using (var connection = context.ContainerWriteLock(dataContainerReference))
            {
                // DeleteComponent later finds this object by the name "Setup", so the name must
                // stay in step with its lookup key.
                MSExcelSetupDataObject setup = new MSExcelSetupDataObject("Setup", container);
                // Casting between the two status types maps by underlying numeric value, so their
                // members must keep matching values.
                setup.ExcelStatus = (MSExcelSetupDataObject.ExcelConnectionState)Singleton<ExcelConnection>.Instance.ExcelStatus;
                setup.ExcelVersion = Singleton<ExcelConnection>.Instance.ExcelVersion;
                setup.NamedRangeKey = NamedRangeKey;

                // The shared connection is given a callback context made from this command's
                // context.
                Singleton<ExcelConnection>.Instance.SetCallbackContext(context.CreateCallbackContext());
            }
            
            // The created reference is written only when the caller supplied an output.
            Output.SetIfNotNull(CreatedContainer, dataContainerReference);
           
        }
    }
    
    #endregion

    #region Delete Component

    [Command("DeleteComponent", Namespace = "MSExcel", Exposure = ExposureLevel.Private)]
    public class DeleteComponentCommand : ICommand
    {
     
        [Parameter]
        public DataContainerReference Container;

        //-------------------------------------------------------------------------
        public void Execute(IFullContext context)
        {
            // remove Excel references which are still published in Parameter Manager:
            List<Pair<DataReference, DataReference>> publishedParameters = 
                new List<Pair<DataReference, DataReference>>();
            // Published ranges are only collected while the read lock is held; the unpublish calls
            // run after the lock is released.
            using (context.ContainerReadLock(Container))
            {
                foreach (DataReference excelRange in 
                    context.Project.GetDataReferencesByType(Container, "MSExcelRange"))
                {
                    if ((bool)(object)context.Project.GetProperty(excelRange, "IsPublished"))
                    {
                        // First holds the range's ExcelFile reference and Second the range itself,
                        // in the order the unpublish call takes them.
                        publishedParameters.Add(Pair.Make(
                            (DataReference)context.Project.GetProperty(excelRange, "ExcelFile"),
                            excelRange));
                    }
                }
            }
            
            // Ranges whose IsPublished is false are skipped, so an empty list makes no calls.
            foreach (var pair in publishedParameters)
            {
                UnpublishParameterInvoker.InvokeAndWait(context, pair.First, pair.Second);
            }

            // disconnect from setup
            using (var lock2 = context.ContainerWriteLock(Container))
            {
                DataObjectContainer container =
                    (DataObjectContainer)(object) context.Project.GetContainerObject(Container,
                        "MSExcel_MagicKey");

                TypeNamePair setupKey = new TypeNamePair("MSExcelSetup", "Setup");
                DataObject setup = container.GetDataObject(setupKey);

                // Every file object is detached from the setup object's events and from Excel
                // before the files are unregistered below.
                foreach (MSExcelFileDataObject file in container.GetDataObjectsByType<MSExcelFileDataObject>())
                {
                    file.DisconnectFromSetupEvents(setup);
                    file.DisconnectFromExcel();
                }
            }

            // unregister all files which are owned by the Container:
            var filesInProject = Melmedex.Core.FileManagement.Queries.GetFilesForContainerQuery
                .InvokeAndWait(context, Container);
            // Each file returned for the container is unregistered and then disassociated from it.
            foreach (Melmedex.Core.DataModel.DataReference file in filesInProject)
            {
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, file, true, true);
                Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, 
                    file, Container);
            }
            
        }
    }

    #endregion

}
