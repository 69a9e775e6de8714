/*
 * Renames type names inside the persisted XML of older projects so that stored parameter adapters
 * point at the current parameter types. The visitor descends through every Containers element and
 * into Container elements whose container-type is one of the target types. Inside those, it
 * rewrites the type-spec attribute of each Object whose SubName mentions ParameterAdapter. A true
 * return from Visit lets the walk reach an element's children, and false stops it there.
 */
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using System.Collections.Generic;

namespace Melmedex.Meshing.Core.DataModel
{
    internal class ParameterAccessAndTypeMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// Copied from the constructor argument; Visit tests container-type against it by exact
        /// string match.
        /// </summary>
        List<string> targetContainerTypes;
        public ParameterAccessAndTypeMigrationHandler(string name, PersistenceScope scope, IEnumerable<string> targetContainerTypes, System.Version version, System.Version fwversion) : base(name, scope)
        {
            // Stored on the base-class properties along with the framework version, next to the
            // name and scope given to the base constructor.
            this.TargetPersistableModelVersion = version;
            this.TargetFrameworkVersion = fwversion;
            this.targetContainerTypes = new List<string>(targetContainerTypes);
        }

        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            if (xmlStorage.Name == "Containers")
            {
                // Let every <Containers> element through so you can find the inner <Container> elements.
                return true;
            }

            // A Container with a type outside the list, or with no readable container-type, falls
            // through to base.Visit.
            if (xmlStorage.Name == "Container")
            {
                // Find <Container container-type=""> elements
                var readResult = xmlStorage.TryReadString("container-type");

                if (readResult.Success)
                {
                    string currentContainerName = readResult.ResultObject;

                    if (targetContainerTypes.Contains(currentContainerName))
                    {
                        // Found a target container, so let it through.
                        return true;
                    }
                }
            }

            // Every Object element returns false, so its children are never visited, whether or
            // not its type-spec was rewritten.
            if (xmlStorage.Name == "Object")
            {
                // Substring test, so any SubName that contains ParameterAdapter qualifies.
                if (xmlStorage.SubName.Contains("ParameterAdapter"))
                {
                    var readResult = xmlStorage.TryReadString("type-spec");

                    if (readResult.Success)
                    {
                        string typeSpecifier = readResult.ResultObject;

                        // For the ParameterAdapter
                        if (typeSpecifier.Contains("Melviren.Meshing.RemoteItf.SimulationParameterAccess"))
                        {
                            // These targeted renames must run before the general prefix rules
                            // below, or those rules would rewrite the same names into a different
                            // namespace. For example,
                            // "Melviren.Meshing.RemoteItf.SimulationParameterType" becomes
                            // "Melmedex.Meshing.Core.DataModel.Parameters.ParameterType". Once
                            // RemoteItf is gone, the general rule no longer matches it.
                            typeSpecifier = typeSpecifier.Replace("Melviren.Meshing.RemoteItf.SimulationParameterAccess", "Melmedex.Meshing.Core.DataModel.Parameters.ParameterAccess");
                        }
                        if (typeSpecifier.Contains("Melviren.Meshing.RemoteItf.SimulationParameterType"))
                        {
                            typeSpecifier = typeSpecifier.Replace("Melviren.Meshing.RemoteItf.SimulationParameterType", "Melmedex.Meshing.Core.DataModel.Parameters.ParameterType");
                        }

                        if (typeSpecifier.Contains("Melmedex.Meshing.RemoteItf.SimulationParameterAccess"))
                        {
                            typeSpecifier = typeSpecifier.Replace("Melmedex.Meshing.RemoteItf.SimulationParameterAccess", "Melmedex.Meshing.Core.DataModel.Parameters.ParameterAccess");
                        }
                        if (typeSpecifier.Contains("Melmedex.Meshing.RemoteItf.SimulationParameterType"))
                        {
                            typeSpecifier = typeSpecifier.Replace("Melmedex.Meshing.RemoteItf.SimulationParameterType", "Melmedex.Meshing.Core.DataModel.Parameters.ParameterType");
                        }

                        // General rule for what remains: for example
                        // "Melmedex.Meshing.RemoteItf.X" becomes "Melviren.Meshing.Core.X".
                        if (typeSpecifier.Contains("Melviren.Meshing.RemoteItf"))
                        {
                            typeSpecifier = typeSpecifier.Replace("Melviren.Meshing.RemoteItf", "Melviren.Meshing.Core");
                        }
                        if (typeSpecifier.Contains("Melmedex.Meshing.RemoteItf"))
                        {
                            typeSpecifier = typeSpecifier.Replace("Melmedex.Meshing.RemoteItf", "Melviren.Meshing.Core");
                        }

                        // The value is written back even when no replacement matched, so the
                        // stored text is then unchanged.
                        xmlStorage.WriteString("type-spec", typeSpecifier);
                    }
                }
                // Since this is an Object within a container that we don't need, we can skip processing its children.
                return false;
            }

            return base.Visit(xmlStorage, context);
        }
    }
}
