// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Reflection;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    public static partial class ExtendedComponentSettingsForRsmDpUpdateHelpers
    {
        /// <summary>A copy of the settings in the destination container, made under its write lock.</summary>
        public static ExtendedComponentSettingsForRsmDpUpdateEntity DuplicateInDestinationContainerWithContainerLocking(ExtendedComponentSettingsForRsmDpUpdateEntity source, DataObjectContainer destination)
        {
            using (CurrentContext.AsCommandContext.ContainerWriteLock(destination.ContainerReference))
            {
                var copy = (ExtendedComponentSettingsForRsmDpUpdateEntity)Activator.CreateInstance(source.GetType(), source.BaseName, destination);
                copy.UpdateOnRemote = source.UpdateOnRemote;
                return copy;
            }
        }
    }

    public static partial class ApplicabilityFunctions
    {
        /// <summary>The container of the entity, as the applicability filters extract it.</summary>
        public static object GetContainer(Melmedex.Core.DataModel.ProjectSystem.ContainerKey containerKey, Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.IDictionary<string, object> entityState)
        {
            return CurrentContext.AsQueryContext.Project.GetContainerObject(entity.Container, containerKey);
        }
    }
}
