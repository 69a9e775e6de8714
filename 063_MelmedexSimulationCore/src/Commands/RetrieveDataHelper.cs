/*
 * Looks up a data-transfer entry by the container of a data reference and a connection GUID, using
 * FindTransferDataByGUID from DataTransferBase, and either returns or releases it.
 * RetrieveDataHelper returns the entry's data reference and throws a user-facing error when no
 * entry exists. ReleaseDataConnectionHelper removes the GUID from the entry. Only when RemoveGuid
 * returns 0 does it drop the entry from the owning level object's transferDataMap, unregister the
 * data object's files that exist on disk, and delete the data object. Each constructor only stores
 * the reference and key, and Execute does all the work.
 */
using System;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Commands
{

	public class RetrieveDataHelper : DataTransferBase
	{
	
		/// <summary>
		/// Supplies the container that is searched and the name shown in the error message.
		/// </summary>
		DataReference entity;
		Guid key;

		public RetrieveDataHelper(DataReference e, Guid k)
		{
			entity = e; 
			key = k;
		}

		public DataReference Execute(IFullContext context)
		{
            // A null Key in the returned pair means no transfer entry matches this container and
            // GUID.
            var kv = FindTransferDataByGUID(context, entity.Container, key);
            if(kv.Key == null)
            {
                // Retrieval needs an earlier acquisition to have registered this key, so a missing
                // entry is reported to the user rather than returned as null.
                throw new AddinUserException(Message.Format("The Data Connection must be acquired before attempting to retrieve the data {0}:{1}", entity.Name, key.ToString()));
            }

            if(kv.Value.Data != null)
            {
                var uptoDate = kv.Value.UpToDate;
            }

            // Data is returned as stored, so the result can be null when the entry exists but
            // holds no data.
            return kv.Value.Data;
		}
	}

    /// <summary>
    /// Helper class for ReleaseDataConnectionCommand
    /// </summary>
    public class ReleaseDataConnectionHelper : DataTransferBase
    {
        DataReference entity;
        Guid key;
        public ReleaseDataConnectionHelper(DataReference e, Guid k)
        {
            entity = e; key = k;
        }
        public void Execute(IFullContext context)
        {
            // A missing entry makes release a silent no-op, unlike retrieval, which throws.
            var kv = FindTransferDataByGUID(context, entity.Container, key);
            if(kv.Key == null)
            {
                return;
            }

            // A nonzero result from RemoveGuid leaves the entry, its map slot and its data object
            // in place, so the cleanup below runs only when it returns 0.
            if(kv.Value.RemoveGuid(key) != 0)
            {
                return;
            }

            // The container type string selects which level data object owns the transferDataMap
            // holding kv.Key. An unlisted type skips map removal but still goes on to delete the
            // data.
            var ct = context.Project.GetContainerType(entity.Container);
            switch (ct)
            {
                case "Melmedex.Simulation.Core.Addin:SimulationModel":
                    {
                        // This local shadows the field, which is why the container is read through
                        // this.entity.
                        var entity = DataTransferHelper.FindGeneratedMeshDataObject(context, this.entity.Container);
                        if (entity.transferDataMap.ContainsKey(kv.Key))
                        {
                            entity.transferDataMap.Remove(kv.Key);
                        }
                    }
                    break;

                case "Melmedex.Simulation.Core.Addin:SimulationResults":
                    {
                        var entity = DataTransferHelper.FindResultsLevelDataObject(context, this.entity.Container);
                        if (entity.transferDataMap.ContainsKey(kv.Key))
                        {
                            entity.transferDataMap.Remove(kv.Key);
                        }
                    }
                    break;

                case "Melmedex.Simulation.Core.Addin:SimulationSetup":
                    {
                        var entity = DataTransferHelper.FindSetupLevelDataObject(context, this.entity.Container);
                        if (entity.transferDataMap.ContainsKey(kv.Key))
                        {
                            entity.transferDataMap.Remove(kv.Key);
                        }
                    }
                    break;

                case "Melmedex.Simulation.Core.Addin:SimulationSolution":
                    {
                        var entity = DataTransferHelper.FindSolutionLevelDataObject(context, this.entity.Container);
                        if (entity.transferDataMap.ContainsKey(kv.Key))
                        {
                            entity.transferDataMap.Remove(kv.Key);
                        }
                    }
                    break;
            }

            if(kv.Value.Data != null)
            {
                // If the container object fetched with szMagicKey is not a DataObjectContainer, no
                // files are unregistered and nothing is deleted.
                var dataObjectContainer = context.Project.GetContainerObject(kv.Value.Data.Container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
                if(dataObjectContainer != null)
                {
                    var dataObject = DataModelHelper.TryBind<object>(context, kv.Value.Data) as DataObject;
                    if(dataObject != null)
                    {
                        var fileRefHolder = dataObject as IFileReferenceHolder;
                        if(fileRefHolder != null)
                        {
                            var references = fileRefHolder.GetFileReferences();
                            foreach(var reference in references)
                            {
                                // Null references are skipped, and a file is handled only when its
                                // Location is non-empty and present on disk.
                                if(reference == null) continue;
                                //delete the file only if it exists
                                var file = DataModelHelper.GetProperty<string>(context, reference, "Location");
                                if(string.IsNullOrEmpty(file) == false && System.IO.File.Exists(file))
                                {
                                    // The ShouldDeleteFiles result is passed as both flags to
                                    // UnregisterFileCommand. When it is false, the file is first
                                    // disassociated from the data's container.
                                    var isTempfile = fileRefHolder.ShouldDeleteFiles();
                                    if (isTempfile == false)
                                    {
                                        // Fix for DV69033 Mechanical crashes in swtransactionbegin when you delete all addin objects after closing and re-opening a project
                                        DisassociateFileWithContainerCommand.InvokeAndWait(context, reference, kv.Value.Data.Container);
                                    }
                                    UnregisterFileCommand.InvokeAndWait(context, reference, isTempfile, isTempfile);
                                }
                            }
                        }
                        // The write lock covers only the deletion, which runs after every file
                        // reference has been processed.
                        using (var writeLock = context.ContainerWriteLock(kv.Value.Data.Container))
                        {
                            dataObjectContainer.DeleteDataObject(dataObject);
                        }
                    }
                }
            }
        }
    }
}
