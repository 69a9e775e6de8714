/*
 * Duplicates a Forte SMG cell. It first runs CreateForteSMGComponentCommand to completion, which
 * gives a fresh container holding its own ForteSMGData. It then finds the first ForteSMGData
 * entity in the source container and in the new one, each under that container's read lock. Under
 * the new container's write lock it copies each spec member's value, by name, from source to copy.
 * The new container's reference is returned through CreatedContainer when that output is supplied.
 */
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ForteAddin.Commands
{
    /// <summary>A new Forte SMG container, made as CreateForteSMGComponentCommand makes one, whose ForteSMGData entity takes the values of
    /// every spec property of the duplicated one.</summary>
    [Command("DuplicateForteSMGComponentCommand")]
    public class DuplicateForteSMGComponentCommand : ICommand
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
            // Wait blocks until the create command has finished, so created already holds the new
            // container when Get is called below.
            context.InvokeAsync(new CreateForteSMGComponentCommand { Name = Name, CreatedContainer = created }).Wait();
            DataReference source, copy;
            using (context.ContainerReadLock(Container))
            {
                // Only the first ForteSMGData reference of the source container is used.
                source = context.Project.GetDataReferencesByType(Container, "ForteSMGData")[0];
            }
            using (context.ContainerReadLock(created.Get()))
            {
                copy = context.Project.GetDataReferencesByType(created.Get(), "ForteSMGData")[0];
            }
            using (context.ContainerWriteLock(created.Get()))
            {
                foreach (MemberInfo member in TypeSpec.GetSpecMembers(context.Project.GetTypeSpec(source).SystemType))
                {
                    PropertyInfo property = member as PropertyInfo;
                    // A member that is not a property, where the cast gives null, is still copied;
                    // only properties without a setter are skipped.
                    if (property != null && !property.CanWrite) continue;
                    context.Project.SetProperty(copy, member.Name, context.Project.GetProperty(source, member.Name));
                }
            }
            Output.SetIfNotNull(CreatedContainer, created.Get());
        }
    }
}
