// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Brings the schematic's templates up to date with the session's repository. The stand-in's schematic reads
    /// the repository's templates whenever it creates a system, so there is nothing kept to update.</summary>
    public static partial class UpdateTemplatesFromRepositoryCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference schematic) { }
    }

    /// <summary>Removes a system template from the session's repository.</summary>
    public static partial class DeleteTemplateCommand
    {
        public static void InvokeAndWait(string name, string nameSpace)
        {
            CurrentContext.AsCommandContext.Session.TemplateRepository.SystemTemplates.Remove(name);
        }
    }
}
