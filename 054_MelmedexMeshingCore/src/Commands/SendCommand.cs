using System;
using System.IO;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Locale;

namespace Melmedex.Meshing.Core.Commands
{
    #region SendCommand
    /// <summary>
    /// <para>Sends commands to the Meshing editor using JScript or Python syntax.
    /// </para>
    /// <para>If the Meshing editor is not open, then the editor's GUI will not be available to the script, causing some
    /// commands to fail.  In this case, consider calling Edit() to open the editor before using SendCommand. Furthermore,if 
    /// the Meshing editor is not open,SendCommand will start the editor without GUI,issue the specified command,and then close
    /// the editor. For multiple SendCommands,this may degrade performance.
    /// </para>
    /// </summary>
    /// <example>
    /// <para>
    /// To execute some arbitrary command (in this case, causing a dialog box to appear) in the Meshing editor:
    /// </para>
    /// <code>
    ///   mesh.SendCommand(Command=r"WBScript.Out("My Text",true);" )
    /// </code>
    /// </example>
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "SendCommand")]
    [Command("SendCommand", Namespace = "Meshing", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public partial class SendCommand : CommandHelper
    {
        #region Parameters
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The command(s) to execute in the Meshing editor.
        /// </summary>
        [Parameter]
        public string Command;

        /// <summary>
        /// Language of the command.
        /// The default value of Language is "Javascript".
        /// </summary>
        [Parameter(Default="Javascript", IsOptional=true)]
        public string Language;
        #endregion Parameters

        #region Methods
        #region [ExecuteCommand()]
        public override void ExecuteCommand(IFullContext context)
        {
            // A null or empty command does nothing and returns before the language is checked or
            // the simulation is started.
            if (string.IsNullOrEmpty(Command))
            {
                return;
            }

            // The comparison is case-sensitive: "javascript" or "python" in other casing is
            // rejected with this exception.
            if (Language != "Javascript" && Language != "Python")
            {
                throw new CommandArgumentException(Message.Format("The language '{0}' is not supported. Only 'Javascript' or 'Python' are supported.", Language));
            }

            DataSourceHelper dataHelper = new DataSourceHelper(context);

            // A null container returns silently, after the language check but before any server
            // start or file is written.
            if (Container == null)
            {
                return;
            }

            dataHelper.GetSourceContainer(Container, "Melmedex.Meshing.Core.Addin:SimulationModel");

            // Attempt to start and initialize the server
            ExternalProcessHandlers.StartAndInitializeSimulation(context, Container, bIsBatchMode: true, bRequireLicense: true);

            DataReference meshContainer = dataHelper.GetEntity(Container, "MechanicalModel");
            DataReference connectionReference = dataHelper.GetEntity(meshContainer.Container, "SimulationConnection");
            DataModel.SimulationConnection simConnection = Addin.GetSimulationConnectionObject(context, connectionReference);

            // The extension is derived from Language, which by this point can only be "Javascript"
            // or "Python".
            string fileExtension = ".js";

            if(Language == "Python")
            {
                fileExtension = ".py";
            }

            string wbJournalDir = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            // A new GUID per call gives each script its own file name, so concurrent or repeated
            // calls in the same work folder never overwrite each other's script.
            string wbJournalPath = Path.Combine(wbJournalDir, Guid.NewGuid().ToString() + fileExtension);
            // The second argument false truncates any existing file at this path rather than
            // appending.
            StreamWriter writer = new StreamWriter(wbJournalPath, false);
            writer.WriteLine(Command);
            writer.Close();

            // The file was just written and closed above, so this check only guards against it
            // having been removed in between; if it is missing, no script runs and no error is
            // raised.
            try
            {
                if (File.Exists(wbJournalPath))
                {
                    simConnection.MeshingApplicationApi.RunScript(wbJournalPath);
                }
            }
            finally
            {
                // Attempt to clean up the temporary script file
                try
                {
                    // Deletion runs after RunScript returns or throws, so the temporary file does
                    // not stay in the work folder.
                    File.Delete(wbJournalPath);
                }
                catch (Exception)
                {
                    // Ignoring exceptions thrown trying to clean up unused data files
                }
            }
        }
        #endregion [ExecuteCommand()]

        #region [ValidateArguments()]
        public override void ValidateArguments(IFullContext context)
        {
            return;
        }
        #endregion [ValidateArguments()]
        #endregion Methods
    }
    #endregion SendCommand

    [Command("SetMelmedexWBUCallstackFile", Namespace = "Meshing", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public class SetMelmedexWBUCallstackFile : CommandHelper
    {
        #region Parameters

        [Parameter]
        public string FilePath;

        #endregion Parameters

        #region Methods

        #region [ExecuteCommand()]

        /// <summary>
        /// Stores the path as given, with no check; a null or empty value is passed through
        /// unchanged.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            Addin.StaticHelper.MelmedexWBUCallstackFilePath = FilePath;
        }

        #endregion [ExecuteCommand()]

        #region [ValidateArguments()]

        public override void ValidateArguments(IFullContext context)
        {
            return;
        }

        #endregion [ValidateArguments()]

        #endregion Methods
    }
}
