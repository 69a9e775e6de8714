/*
 * Keeps one external-load output as a persisted data object: a reference to its output file, a
 * reference to a linked ExternalLoadFileDataProperty object, a Dirty flag and a translation
 * identifier. Duplicating builds a new object in the destination container, registers a fresh file
 * reference for the same location and duplicates the property object along with it. Reset and
 * Clean both reset the property object and then run ClearOutputData, which unregisters the file,
 * deletes its directory, clears File and sets Dirty. Reset and Delete also remove the property
 * object from the container under that container's write lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Utilities.Collections;
using Melmedex.ExternalLoad.Core.Commands;
using Melmedex.ExternalLoad.Core.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.ExternalLoad.Core.DataModel.DataObjects
{
  [DataEntity("ExternalLoadFileDataOutput", Exposure = ExposureLevel.None)]
  public sealed class ExternalLoadFileDataOutput : DataObject, IResettable, IDeletable, IDuplicate, ICleanable
  {
    public const string Type = "ExternalLoadFileDataOutput";

    [DesignPointFile(DesignPointMap = true)]
    [Spec(Label = "File", Default = null, Exposure = ExposureLevel.None)]
    public DataReference File;

    [Spec(Label = "FileDataProperty", Default = null, Exposure = ExposureLevel.None)]
    public DataReference FileDataProperty;

    [Spec(Label = "Dirty", Default = true, Exposure = ExposureLevel.None)]
    public bool Dirty;

    [Spec(Label = "TranslationIdentifier", Default = "", Exposure = ExposureLevel.None)]
    public string TranslationIdentifier;

    /// <summary>
    /// Not a Spec field, so it is saved and restored only through the "CurrentVersion" key that the
    /// two persistence overrides below write and read.
    /// </summary>
    public int CurrentVersion = 1;

    public ExternalLoadFileDataOutput(string name, DataObjectContainer container) : base(name, container)
    {
    }

    /// ------------------------------------------------------------------------
    /// <see cref="DataObject.AugmentPersistedData(IDictionary{string, object}, IProtectedContext)"/>
    /// ------------------------------------------------------------------------
    public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
    {
      // The key written here must match the one read in ProcessAugmentedPersistedData, which casts
      // the stored value straight back to int.
      dataPairs.Add("CurrentVersion", CurrentVersion);
      base.AugmentPersistedData(dataPairs, context);
    }

    /// ------------------------------------------------------------------------
    /// <see cref="DataObject.ProcessAugmentedPersistedData(ReadOnlyDictionary&lt;string, object&gt;, IProtectedContext)"/>
    /// ------------------------------------------------------------------------
    public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
    {
      // A stored value that is not a boxed int makes this cast throw before the base class gets to
      // process the rest of the pairs.
      this.CurrentVersion = (int)dataPairs["CurrentVersion"];
      base.ProcessAugmentedPersistedData(dataPairs, context);
    }

    /// ------------------------------------------------------------------------
    /// <see cref="ICleanable.Clean"/>
    /// ------------------------------------------------------------------------
    void ICleanable.Clean()
    {
      this.CleanOutput();
    }

    #region IDuplicate

    /// ------------------------------------------------------------------------
    /// <see cref="IDuplicate.DuplicateObject(DuplicateArgs)"/>
    /// ------------------------------------------------------------------------
    object IDuplicate.DuplicateObject(DuplicateArgs args)
    {
      // The copy always goes into the destination container; the source container only matters for
      // the translation identifier choice below.
      DataObjectContainer dataObjectContainer = args.Context.Project.GetContainerObject(
        args.ContainerReferenceDestination, ExternalLoadConstants.MagicKey) as DataObjectContainer;
      ExternalLoadFileDataOutput dataObject;
      using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
      {
        dataObject = new ExternalLoadFileDataOutput(ExternalLoadFileDataOutput.Type, dataObjectContainer);
      }

      // Generate a new translation identifier for the duplicate object if it is duplicated into the same container
      if (args.ContainerReferenceDestination == args.ContainerReferenceSource)
      {
        // A copy in the same container gets a fresh identifier, so the source and the copy do not
        // share one there; a copy in another container keeps the source's identifier.
        dataObject.TranslationIdentifier = Guid.NewGuid().ToString();
      }
      else
      {
        dataObject.TranslationIdentifier = this.TranslationIdentifier;
      }

      dataObject.Dirty = this.Dirty;

      // Duplicate the file
      if (this.File != null)
      {
        // A null or empty location leaves the copy's File unset. Otherwise the copy gets its own
        // registered file reference, with no parent, for the same location, typed by the queried
        // file type, and that reference is associated with the destination container.
        var fileLocation = this.File.GetProperty<string>(args.Context, "Location");
        if (!string.IsNullOrEmpty(fileLocation))
        {
          var fileDataType = GetFileTypeOfFileQuery.InvokeAndWait(args.Context, fileLocation);
          var fileReferenceDup = RegisterFileCommand.InvokeAndWait(args.Context, fileLocation, (DataReference)null, fileDataType);
          dataObject.File = fileReferenceDup;
          AssociateFileWithContainerCommand.InvokeAndWait(args.Context, fileReferenceDup, args.ContainerReferenceDestination);
        }
      }

      // Duplicate the file data properties
      var dataProperties = args.Context.Project.Bind<ExternalLoadFileDataProperty>(this.FileDataProperty);
      // When FileDataProperty binds to no object, the copy's FileDataProperty stays unset.
      var dataPropertiesDup = dataProperties != null
        ? (dataProperties as IDuplicate).DuplicateObject(args) as ExternalLoadFileDataProperty
        : null;
      // The same DuplicateArgs are passed to the property object, so its copy targets the same
      // destination container as this one.
      if (dataPropertiesDup != null)
      {
        dataObject.FileDataProperty = dataPropertiesDup.GetDataReference();
      }

      return dataObject;
    }

    #endregion IDuplicate

    #region IDeletable

    /// ------------------------------------------------------------------------
    /// <see cref="IDeletable.Delete"/>
    /// ------------------------------------------------------------------------
    void IDeletable.Delete()
    {
      // Get the File Data Reference object
      var fileData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileDataProperty>(this.FileDataProperty);

      // Delete the File Data Reference object
      if (fileData != null)
      {
        ((IDeletable)fileData).Delete();
      }

      // Remove the File Data Reference object from the container
      using (CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
      {
        // This runs after the property object's own Delete, so that object cleans up its own state
        // before it leaves the container.
        this.Container.DeleteDataObject(fileData);
      }

      // Delete the Output File
      if (this.File != null)
      {
        // The location is read before unregistering because its directory is still needed
        // afterwards. For example, "C:\out\run1\data.csv" gives "C:\out\run1" to the delete
        // command. Unlike ClearOutputData, this path neither clears File nor touches Dirty.
        string fileLocation = this.File.GetProperty<string>(CurrentContext.AsQueryContext, "Location");
        FileCommandHelper.UnregisterFile(this.File, Container.ContainerReference);

        // Remove the directory if it exists
        DeleteFileDataOutputDirectory.InvokeAndWait(CurrentContext.AsCommandContext, Path.GetDirectoryName(fileLocation));
      }
    }

    #endregion IDeletable

    #region IResettable

    /// ------------------------------------------------------------------------
    /// <see cref="IResettable.Reset"/>
    /// ------------------------------------------------------------------------
    void IResettable.Reset()
    {
      // For user triggered reset
      // Clean the Properties
      this.ResetOutput();
    }

    /// ------------------------------------------------------------------------
    /// <summary>
    /// Resets the external data setup fields.
    /// </summary>
    /// ------------------------------------------------------------------------
    private void ResetOutput()
    {
      // Reset differs from Clean only here and at the container removal below: Reset also takes
      // the property object out of the container, while Clean keeps it in place.
      var fileData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileDataProperty>(this.FileDataProperty);

      // reset
      if (fileData != null)
      {
        (fileData as IResettable).Reset();
      }

      // Remove the File Data Reference object from the container
      using (CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
      {
        this.Container.DeleteDataObject(fileData);
      }

      // Delete all the file outputs
      this.ClearOutputData();
    }

    #endregion IResettable

    /// ------------------------------------------------------------------------
    /// <summary>
    /// Clean the output
    /// </summary>
    /// ------------------------------------------------------------------------
    private void CleanOutput()
    {
      // The property object is reset but stays in the container, and FileDataProperty still refers
      // to it afterwards.
      var fileData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileDataProperty>(this.FileDataProperty);

      // reset
      if (fileData != null)
      {
        (fileData as IResettable).Reset();
      }

      this.ClearOutputData();
    }

    /// ------------------------------------------------------------------------
    /// <summary>
    /// Remove the output file
    /// </summary>
    /// ------------------------------------------------------------------------
    private void ClearOutputData()
    {
      // Delete the Output File
      if (this.File != null)
      {
        // The location is captured while File is still registered, since the directory delete
        // below depends on it.
        string fileLocation = this.File.GetProperty<string>(CurrentContext.AsQueryContext, "Location");
        FileCommandHelper.UnregisterFile(this.File, Container.ContainerReference);

        // Remove the directory if it exists
        DeleteFileDataOutputDirectory.InvokeAndWait(CurrentContext.AsCommandContext, Path.GetDirectoryName(fileLocation));

        // With File cleared, a later clear, reset or delete skips the unregister and the directory
        // removal.
        this.File = null;
      }

      // Set even when there was no file, which returns Dirty to its declared default of true.
      this.Dirty = true;
    }
  }
}
