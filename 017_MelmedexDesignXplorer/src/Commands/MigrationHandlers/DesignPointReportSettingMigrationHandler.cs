namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
  using System;
  using System.Collections.Generic;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.DataObjects;
  using Melmedex.Core.Locale;
  using Melmedex.Core.Persistence;
  using Melmedex.Core.Persistence.Migration;
  using Melmedex.DesignXplorer.DataModel;
  using Melmedex.Utilities;

  /// <summary>
  /// Creates the DesignPointReportSetting data object in the DesignXplorer containers.
  /// </summary>
  internal class DesignPointReportSettingMigrationHandler : MigrationHandlerBase
  {
    #region Constructor

    /// <summary>
    /// Constructs the DesignPointReportSetting migration handler for the given persisted extension.
    /// </summary>
    public DesignPointReportSettingMigrationHandler(string handlerName, PersistenceScope scope)
      : base(handlerName, null, scope)
    {
      // Every DesignXplorer study container type that gets a report-setting object; a container of
      // any other type gets nothing.
      _targetContainerTypes = new List<string>();
      _targetContainerTypes.Add("Melmedex.DesignXplorer.Commands.Addin:DOE");
      _targetContainerTypes.Add("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface");
      _targetContainerTypes.Add("Melmedex.DesignXplorer.Commands.Addin:Optimization");
      _targetContainerTypes.Add("Melmedex.DesignXplorer.Commands.Addin:Correlation");
      _targetContainerTypes.Add("Melmedex.DesignXplorer.Commands.Addin:SixSigma");
      _targetContainerTypes.Add("Melmedex.DesignXplorer.Commands.Addin:RomBuilder");
    }
    #endregion

    #region Interface methods

    /// <summary>
    /// Visits an item in the persistence document and supports updating entities represented by the item
    /// and child items.
    /// </summary>
    /// <param name="storage">The storage.</param>
    /// <param name="context">The context.</param>
    /// <returns>Returns true to continue visiting child items; false otherwise.</returns>
    public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
    {
      // Returning true descends into the containers; each matching Container then gets one new
      // object.
      if (storage.Name == "Containers")
        return true;

      if (storage.Name == "Container")
      {
        MethodResult<string> containerTypeResult = storage.TryReadString("container-type");
        if (containerTypeResult.Success)
        {
          string containerType = containerTypeResult.ResultObject;
          if (_targetContainerTypes.Contains(containerType))
          {
            PersistentDataId dataId;
            // Numbering by class name gives the new object a name taken from the class; the new id
            // is not used afterwards.
            MigrationManager.NewDataObjectSubStorageCreator.Create(storage, context, _typeString, _name, DataObjectContainer.ObjectNumberingStyles.ClassName,
              out dataId);
          }
        }
        // Returning false keeps the visitor out of a container's children, including the object
        // just created in it.
        return false;
      }

      return base.Visit(storage, context);
    }

    #endregion

    #region Fields

    private const string _typeString = "DesignPointReportSetting";

    private const string _name = "DesignPointReportSetting";

    private readonly List<string> _targetContainerTypes;
    #endregion
  }
}
