//ACTIVATE NCC
#define NCC

#region Using Directives

using Melmedex.FEModeler.Core.DataModel;
using Melmedex.FEModeler.Core.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.ProgressMonitoring;

#endregion // Using Directives

namespace Melmedex.FEModeler.Core.Commands
{
    #region RunScript Class

    [Command("RunScript", Namespace="FEModeler", Exposure=ExposureLevel.ExternalReplayable)]
    public class RunScript : FEMCommand
    {
        #region Properties
        
        [Parameter(SpecType = typeof(FilePathSpec))]
        public String FilePath;
        
        [Parameter(IsOptional = true)]
        public String ModelName;
        
        #endregion // Properties

        #region Command Methods

        public override void ExecuteCommand(IFullContext context)
        {
            // ModelName is used to identify the container 

            // If ModelName is not provided, there must be exactly one FEModeler container 
            var feContainers = context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup");
            DataContainerReference femContainer = null;
            if (String.IsNullOrEmpty(ModelName))
            {
                // No model name means the first FEModeler container is taken, whatever the number
                // of containers in the project.
                femContainer = ListOperations.First(feContainers);
            }
            else 
            {
                // Otherwise loop over all FEModeler containers 
                // and check whether one matches the provided ModelName
                var projSchematicDataContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
                foreach (var d in feContainers)
                {
                    // Get each data reference
                    var dataRefList = ProjectSchematicHelper.GetDataReferencesByType(context, projSchematicDataContainer, "System");
                    // The schematic references are fetched again for every container, so the
                    // search costs containers times systems times components.
                    foreach (var dataRef in dataRefList)
                    {
                        // List of items contained in this data reference
                        var components = context.GetProperty<List<DataReference>>(dataRef, "Components");
                        foreach(var item in components)
                        {
                            // The data container of this data reference item
                            // is matching the name
                            var container = context.GetProperty<DataContainerReference>(item, "DataContainer");
                            // A match needs both the schematic component's data container to be
                            // this FEModeler container and the component's name to equal
                            // ModelName; the first such pair wins.
                            if (d.Name == container.Name && item.Name == ModelName)
                            {
                                femContainer = d;
                                break;
                            }
                        }
                        // Breaks only leave the innermost loop, so each enclosing loop re-checks
                        // femContainer to stop the search once a match is found.
                        if (femContainer != null) break;
                    }
                    if (femContainer != null) break;
                }
                if (femContainer == null)
                {
                    throw new System.InvalidOperationException(Message.Format("Cannot find container for {0}.", ModelName));
                }
            }

            // Runs before the editor status is read and the editor is opened, so the script never
            // starts while that editor is busy.
            CheckForEditorBusyness(context, femContainer);

            // It doesn't really matter whether we force creation of unsaved container or not
            // as we will explicitly destroy it before exiting.
            // However, we still force creation as we want to keep the semantics of this command "clean",
            // and follow what was done with save as command.
            // There is also a slight performance advantage as well
            var alreadyExistsOutput = new Output<bool>();
            var secondStatusOutput = new Output<bool>();
            EditorStatusInvoker.InvokeAndWait(context, femContainer, alreadyExistsOutput, secondStatusOutput, null);
            // Captured before EditCommand runs, since after that call the editor always exists and
            // the flag could no longer tell who opened it.
            bool alreadyExists = alreadyExistsOutput.Get();
            EditInvoker.InvokeAndWait(context, femContainer, true);

            var femEditorConnection = Addin.GetFEMEditorConnection(context, femContainer);
            if (femEditorConnection == null)
                throw new System.InvalidOperationException("The EditorConnection object should exist");

            // The message given here is the one shown when the script fails inside the editor.
            femEditorConnection.CallEditorMember("RunScript", new object[] { FilePath },
                Message.Format("An error occurred while running the script \"{0}\"", FilePath));

           // The editor is closed only when this command opened it; an editor that was already
           // open before the call stays open and unsaved.
           if (!alreadyExists)
                ExitInvoker.InvokeAndWait(context, femContainer, ExitCommand.ExitOptions.SaveAndExit);
        }

        public override void ValidateArguments(IFullContext context)
        {
            #region Input validation

            if (String.IsNullOrEmpty(FilePath))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The file path must not be null or empty."));
            }

            // Existence is checked on the caller's side when arguments are validated; the editor
            // later receives the same path unchanged.
            if (!System.IO.File.Exists(FilePath))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The script file must exist."));
            }
            #endregion // Input validation
        }
        #endregion //Command Methods
    }
    #endregion // RunScript Class
}
