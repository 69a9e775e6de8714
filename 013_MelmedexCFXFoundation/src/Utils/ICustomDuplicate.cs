using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.Utils
{
/// <summary>
/// Methods for doing custom duplicating/pasting of data objects.  When data is pasted in,
/// it's done by first constructing the new data obj, using the new container's entry
/// point as the XmlBacker, then calling CopyInternals on the new data object.
/// <p>When using the literal data copy option, the DataModel then copies all data
/// containers byte-for-byte.  When using the data reference option, for each of the
/// copied data objects, the DM calls Moniker.RecordExportRecords, which tells the DM
/// which containers are needed upstream.  
/// It then calls Moniker.ExportContainers for each of the containers, which tells the
/// reference-grabbing container what the new moniker is.  These "maps" are then
/// passed to the original object's <see cref="PostDuplicate"/> method.
/// </summary>
public interface ICustomDuplicate
{
  /// <summary>
  /// Called within the new container's Entry Point call, after the "New" of the data object
  /// has created the uninitialized data object.  The source object should be interrogated and
  /// any non-data containers copied over to this new instance.  If a problem occurs, it's okay
  /// to abort the flow via context.PostError(); do not throw an exception.  
  /// </summary>
  /// <param name="context">The command context.</param>
  /// <param name="source">The original data object.  The source param isn't completely safe to
  /// use - it won't reflect modifications if the upstream object asks for them to be stored
  /// in a file.</param>
  /// <param name="upstreamContainerMap">Will contain entries that map the source container
  /// name with the destination container name.  Only populated when the copy style is
  /// set to data-reference.</param>
  /// <param name="systemID">SystemID of the top-level copy - useful for mapping external path references within the copied data</param>
  void CopyInternals(IFullContext context, ICustomDuplicate source,
                     Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID);

  /// <summary>
  /// Called after the new object has been constructed. containerMap will contain all
  /// the upstream DataContainers referenced by this object.  These are the source container
  /// names, not the destination container names in the new object.
  ///
  /// The API for this changed a little - we used to pass a DataCtrObject - now we pass the new
  /// dataobject's container - you now create the DataObjectContainer object from it (so you can
  /// do the GetDataObject)
  ///
  /// <p>Called within the container's Entrypoint call.  Called once, at the very end.
  /// If a problem occurs, it's okay
  /// to abort the flow via context.PostError();  do not throw an exception.
  /// </summary>
  void PostDuplicate(IFullContext context, DataObjectContainer sourceContainer,
    Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID);
}
}
