using System;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// <para>Executes one or more JScript commands in the AQWA editor.
    /// </para>
    /// </summary>
    /// 
    /// <example>
    /// <para>
    /// To execute some arbitrary command (in this case, causing a dialog box to appear) in the AQWA editor:
    /// </para>
    /// <code>
    ///   model1.SendCommand(Command="WBScript.Out(\"My Text\",true);" ) 
    /// </code>
    /// <para>If the AQWA editor is not open SendCommand will open it, run the command and then close it.
    /// Consider calling model1.Edit()to open the editor before using SendCommand if you do not want it to close.
    /// </para>
    /// </example>
    [Command("SendCommand", Namespace = "AQWA", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSetup", "SendCommand")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "SendCommand")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSolution", "SendCommand")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaResults", "SendCommand")]
    public class SendCommand : ICommand
    {
        /// <summary>Model container</summary>
        [Parameter] 
        public DataContainerReference Container = null;

        /// <summary>The command to execute in the AQWA editor.</summary>
        [Parameter] 
        public string Command = null;

        /// <summary>
        /// Writes Command to a temporary .js file and passes it to the editor. If the editor is not
        /// connected, it is opened through the setup container, sent the script and closed again.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // A null or empty command does nothing: no file is written and the editor is not
            // opened.
            if (string.IsNullOrEmpty(Command))
            {
                return;
            }
            var helper = new DataSourceHelper(context);
            // Without a container there is no system to resolve the model from.
            if (Container == null)
                return;
            var systemRef = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);
            var aqwaModel = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context, systemRef);

            var editorRunning = new Output<bool>();
            var editorBusy = new Output<bool>();
            var licensed = new Output<bool>();
            // Status always comes from the model container of the same system, whichever of the
            // four container types was passed.
            EditorStatusQuery.InvokeAndWait(context, aqwaModel, editorRunning, editorBusy, licensed);
            // A running but busy editor is refused before any file is written. When it is also
            // unlicensed, a license error is raised instead of the busy error.
            if (editorRunning.Get() && editorBusy.Get())
            {
                if (!licensed.Get())
                    CoreAddin.ThrowLicenseException(context, aqwaModel);
                throw new ApplicationBusyException(Message.Format("The AQWA editor is busy and cannot respond"));
            }

            var modelData = helper.GetEntity(aqwaModel, "AqwaModel");
            // ModelHash is the key of the connection manager dictionary read below.
            var hash = DataModelHelper.GetProperty<string>(context, modelData, "ModelHash");

            var workDir = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("AQW");
            // A fresh GUID name gives every call its own script file, so repeated sends never
            // overwrite each other.
            var jsFile = Path.Combine(workDir, Guid.NewGuid().ToString() + ".js");
            // The file is overwritten if present and closed before the editor is asked to read it.
            StreamWriter sw = new StreamWriter(jsFile, false);
            sw.WriteLine(Command);
            sw.Close();

            CoreAddin.AddinConnectionManager ACM;
            // TryGetValue leaves ACM null when no manager is registered under this hash.
            CoreAddin._addinConMgrDic.TryGetValue(hash, out ACM);
            bool hasEditorOpen = ACM != null && ACM._AQWAConnection != null
                              && ACM._AQWAConnection.IsClientRunningAndConnected();
            if (hasEditorOpen == false)
            {
                var setupRef = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, systemRef);
                // An editor opened only for this command is closed again after the script, so the
                // caller sees the same editor state as before. Call Edit first to keep it open.
                EditSetupInvoker.InvokeAndWait(context, setupRef);
                CoreAddin._addinConMgrDic.TryGetValue(hash, out ACM);
                if(File.Exists(jsFile))
                    (ACM._melvirenHelper).SendCommand(jsFile);
                (ACM._melvirenHelper).WB2CloseAQWAWB();
            }
            else if (File.Exists(jsFile))
                (ACM._melvirenHelper).SendCommand(jsFile);
            // The temporary script is removed after sending. The existence check keeps Delete from
            // running on a file that is already gone.
            if (File.Exists(jsFile))
                File.Delete(jsFile);
        }

        public void ValidateArguments(IFullContext context)
        {
        }
    }
}
