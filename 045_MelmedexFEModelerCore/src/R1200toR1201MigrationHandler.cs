using System;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;

namespace Melmedex.FEModeler.Core
{
  /// <summary>
  /// Handles the migration from R12.0 project to R12.1 project.
  /// </summary>
  public class R1200toR1201MigrationHandler : MigrationHandlerBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name"> Name given to this handler.</param>
    /// <param name="description"> Description of the handler.</param>
    public R1200toR1201MigrationHandler(String name, String description)
      : base(name,
             description,
             Melmedex.Core.Persistence.PersistenceScope.ContainerLevel)
    {
    }

    /// <summary>
    /// Visitor pattern:
    /// Visits the associated storage object and performs migration actions.
    /// </summary>
    /// <param name="storage">The storage object to visit (and perform actions on).</param>
    /// <param name="context">The visiting context that is used for further visits.</param>
    /// <returns>True if additional branches of the storage tree should be visited,
    /// False otherwise.</returns>
    public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
    {
      // visitor design pattern used to traverse xml.

      if(storage.Name == "Storage")
      {
        // The visitor descends through the root node to reach the containers.
        return true;
      }
      else if(storage.Name == "Containers")
      {
        // The visitor descends through the Containers node to each Container.
        return true;
      }
      else if(storage.Name == "Container")
      {
        MethodResult<String> containerType = storage.TryReadString("container-type");
        // Only FEMSetup containers are changed; every other container is left as it is.
        bool needChangesForThisContainer = (containerType.Success && containerType.ResultObject == "Melmedex.FEModeler.Core.Addin:FEMSetup");
        if(needChangesForThisContainer)
        {
          bool objectGeometryFound = false;
          // Only direct child objects are searched for the Geometry class.
          foreach(IStorageObjectWriter child in storage.Objects)
          {
            if(child.Name.Equals("Object"))
            {
              String className = child.ReadString("class-type");
              if(className == "Geometry")
              {
                objectGeometryFound = true;
                break;
              }
            }
          }

          // The object is added only when absent, so visiting an already upgraded container adds
          // no duplicate.
          if(!objectGeometryFound)
          {
            AddGeometryObject(storage);
          }
        }
        // The children of a Container are never visited further, whatever its type.
        return false;
      }
      else
      {
        // Nodes other than these three are handled by the base visitor.
        return base.Visit(storage, context);
      }
    }

    /// <summary>
    /// Adds the geometry object to a FEMSetup container if not already present.
    /// </summary>
    /// <param name="objectStorage"> The storage.</param>
    private void AddGeometryObject(IStorageObjectWriter objectStorage)
    {
      // For a SubName of "X", the new object name is "/X/Geometry:FEMGeometryDataObject".
      String object_name_in_xml = "/" + objectStorage.SubName + "/Geometry:FEMGeometryDataObject";
      IStorageObjectWriter xmlAddedGeometry = objectStorage.CreateSubObject("Object", object_name_in_xml);

      xmlAddedGeometry.WriteString("class-type", "Geometry");
      xmlAddedGeometry.WriteString("object-name", "FEMGeometryDataObject");
      // The member data is a JSON text that holds only the display text.
      xmlAddedGeometry.WriteString("member-data", "{\"DisplayText\": \"FEMGeometryDataObject\"}");
      (xmlAddedGeometry as XmlStorageObject).Version = new Version(1, 0);
    }

  }
}
