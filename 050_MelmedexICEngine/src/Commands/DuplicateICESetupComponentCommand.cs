/*
 * Builds a new ICE Setup container by waiting on CreateICESetupComponentCommand. It then locates
 * the first ICESetupData entity in the source and in the copy, under separate read locks. It
 * copies each spec member that can be written, reading from the source and setting on the copy
 * while the new container is write-locked. The caller sees the result only through the optional
 * CreatedContainer output.
 */
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Duplicate ICE Setup command: a new ICE Setup container, made as CreateICESetupComponentCommand makes one, whose ICESetupData entity takes
    /// the values of every spec property of the duplicated one.
    /// </summary>
    [Command("DuplicateICESetupComponent", Namespace = "ICEngine")]
    public class DuplicateICESetupComponentCommand : ICommand
    {
        [Parameter]
        public string Name;

        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public Dictionary<string, List<string>> AllSystemProperties;

        [Parameter(IsOptional = true)]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        [Parameter(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            var created = new Output<DataContainerReference>();
            // The command is waited on so that created.Get() yields the new container in the
            // lookups that follow.
            context.InvokeAsync(new CreateICESetupComponentCommand { Name = Name, CreatedContainer = created }).Wait();
            DataReference source, copy;
            using (context.ContainerReadLock(Container))
            {
                // If several ICESetupData entities exist, only the first one returned is copied.
                source = context.Project.GetDataReferencesByType(Container, "ICESetupData")[0];
            }
            using (context.ContainerReadLock(created.Get()))
            {
                copy = context.Project.GetDataReferencesByType(created.Get(), "ICESetupData")[0];
            }
            using (context.ContainerWriteLock(created.Get()))
            {
                foreach (MemberInfo member in TypeSpec.GetSpecMembers(context.Project.GetTypeSpec(source).SystemType))
                {
                    PropertyInfo property = member as PropertyInfo;
                    // A member that is not a PropertyInfo, such as a field, is always copied; only
                    // properties without a setter are skipped.
                    if (property != null && !property.CanWrite) continue;
                    context.Project.SetProperty(copy, member.Name, context.Project.GetProperty(source, member.Name));
                }
            }
            Output.SetIfNotNull(CreatedContainer, created.Get());
        }
    }
}
