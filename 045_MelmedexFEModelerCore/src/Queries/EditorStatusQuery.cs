using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.FEModeler.Core.DataModel;

namespace Melmedex.FEModeler.Core.Queries
{

    //****************************************************************************

    /// <summary>
    /// This query retrieves the status of the Editor related to a specified Container.
    /// </summary>
    [QueryAttribute("EditorStatus", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.FEModeler.Core.Addin:FEMSetup", "EditorStatus")]
    public class EditorStatusQuery : IQuery
    {

        /// <summary>The container from which the Editor could be started.</summary>
        [ParameterAttribute]
        public DataContainerReference Container;
 
        /// <summary>True is returned if the editor is running.</summary>
        [ParameterAttribute]
        public Output<bool> Running;

        /// <summary>True is returned if the editor is busy (if the editor is not running, this boolean has no meaning).</summary>
        [ParameterAttribute(IsOptional = true)]
        public Output<bool> Busy;

        /// <summary>True is returned if the editor is in the Read-Only mode (if the editor is not running, this boolean has no meaning).</summary>
        [ParameterAttribute(IsOptional = true)]
        public Output<bool> ReadOnlyMode;

        public void Execute(IQueryContext context)
        {
            // Check all arguments that have no default values.
            if (Running == null)
            {
                // Running is the one required output and is always written, so the query cannot
                // proceed without it.
                throw new System.Exception("The 'Running' output parameters should not be null");
            }

            // Set the possible error states
            Running.Set(false);
            // Defaults are written before any early return, so a missing connection or a stopped
            // editor still leaves Running false, and Busy false when the caller asked for it.
            Output.SetIfNotNull(Busy, false);

            // Get the editor connexion from this Container.
            EditorConnection editorConnection = Addin.GetFEMEditorConnection(context, Container);
            // Without a connection for this container, the query ends here and reports the editor
            // as not running.
            if (editorConnection == null) return;

            // Check if the Editor is running...
            if (!editorConnection.IsRunning)
            {
                return;
            }

            // Ok, the editor is running, set the output value then.
            Running.Set(true);

            // Set the busy and read-only mode values.
            Output.SetIfNotNull(Busy, editorConnection.IsBusy);
            // Busy and ReadOnlyMode are optional outputs, so each is written only when the caller
            // supplied it. They are only written here, after Running has been set true.
            Output.SetIfNotNull(ReadOnlyMode, editorConnection.IsReadOnlyMode);

        }
    }
}
