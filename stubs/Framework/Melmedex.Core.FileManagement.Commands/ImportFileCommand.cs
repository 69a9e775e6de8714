// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Framework;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Imports a file into a new system: runs the import command of the file's type (given, else found by its extension) with the file's path.</summary>
    public static class ImportFileCommand
    {
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string filePath, DataReference fileType)
        {
            // The given file type's template; the file's extension is searched only where none is given.
            FileTypeTemplate template;
            if (fileType == null) template = Session.Current.FileTypeRepository.FindTemplateOfFile(filePath);
            else Session.Current.FileTypeRepository.Templates.TryGetValue(fileType.Name, out template);
            if (template == null || template.ImportCommand == null)
                throw new InvalidOperationException("No import command for the file " + filePath + ".");
            object command = Activator.CreateInstance(template.ImportCommand, true);
            var field = template.ImportCommand.GetField("FilePath");
            if (field != null) field.SetValue(command, filePath);
            else template.ImportCommand.GetProperty("FilePath").SetValue(command, filePath);
            context.InvokeAsync(progressMonitor, (ICommandBase)command).Wait();
        }
    }
}
