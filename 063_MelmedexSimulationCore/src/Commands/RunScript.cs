using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure;
using Melmedex.Simulation.Core.DataModel;
using static Melmedex.Simulation.Core.Addin;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.CommandUtilities;

using System.Xml;
using Melmedex.Core.DataSpecs;


namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// <para>Run a script in the Mechanical editor.</para>
    /// <list>
    /// <listheader><term>Required Parameters:</term></listheader>
    ///   <item>
    ///     <term>FilePath</term>
    ///     <description>Path to script file to be run.</description>
    ///   </item>
    ///   <item>
    ///     <term>IsMeshing</term>
    ///     <description>Not used</description>
    ///   </item>
    /// </list>
    /// <list>
    /// <listheader><term>Optional Parameters:</term></listheader>
    ///   <item>
    ///     <term>ModelName</term>
    ///     <description>If the project contains more than one model use this parameter to specify 
    ///                  which Mechanical editor to run the script file in.  Ommiting this parameter
    ///                  will default to running the script file in the Mechanical editor associated
    ///                  with the first model found in the project.</description>
    ///   </item>
    /// </list>
    /// </summary>
    /// 
    /// <example>
    /// <para>
    /// There are two ways RunScript can be called.  By specifying a ModelName:
    /// </para>
    /// <code>
    ///   Simulation.RunScript(FilePath=r"C:\temp\script.js", IsMeshing=False, ModelName="Model 1");
    /// </code>
    /// <para>
    /// Or by ommitting the ModelName:
    /// </para>
    /// <code>
    ///   Simulation.RunScript(FilePath=r"C:\temp\script.js", IsMeshing=False );
    /// </code>
    /// </example>
    [Melmedex.Core.Commands.CommandAttribute("RunScript", Namespace="Mechanical", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.ScriptIncluded)]
    public class RunScript : CommandHelper
    {

        [ParameterAttribute]
        public string FilePath;

        [ParameterAttribute]
        public bool IsMeshing;

        [ParameterAttribute(IsOptional=true)]
        public string ModelName;

        [ParameterAttribute(IsOptional=true)]
        public Output<string> XMLResult;
        
        public override void ExecuteCommand(IFullContext context)
        {
            var py_filepath = FilePath;

            var fileInfo = new FileInfo(py_filepath);
            var extension = fileInfo.Extension;

            // The comparison is case-sensitive and FileInfo.Extension keeps the leading dot, so
            // "script.JS" or a name with no extension is rejected here before any model is looked
            // up.
            if (extension != ".js" && extension != ".py")
            {
                throw new CommandArgumentException(Message.Format("Only file with extension .js or .py are supported."));
            }

            var DCRs = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel");

            DataContainerReference simulationDCR = null;
            if (string.IsNullOrEmpty(ModelName))
            {
                // With no ModelName the first SimulationModel container is used; the choice
                // depends on the order the project returns them.
                simulationDCR = ListOperations.First(DCRs);
            }
            else
            {
                var dcr_CreateSchematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

                foreach (var dcr in DCRs)
                {
                    var ents = ProjectSchematicHelper.GetDataReferencesByType(context, dcr_CreateSchematic, "System");

                    foreach (var item in ents)
                    {
                        var components = DataModelHelper.GetProperty<List<DataReference>>(context, item, "Components");
                        foreach (var component in components)
                        {
                            var value = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                            // A container matches when some schematic component both points at it
                            // and carries the requested model name; the component name, not the
                            // container name, is compared with ModelName.
                            if ((dcr.Name == value.Name) && (component.Name == ModelName))
                            {
                                simulationDCR = dcr;
                                break;
                            }
                        }
                        // if we found the container then stop iterating through the entities
                        if (simulationDCR != null)
                            break;
                    }
                    // if we found the container then stop iterating through the DCRs
                    if (simulationDCR != null)
                        break;
                }

                if (simulationDCR == null)
                    throw new InvalidOperationException(Message.Format("Cannot find container for {0}", ModelName));
            }

            // The editor is started here if needed so that the connection object fetched below
            // exists before the script is sent.
            ExternalProcessHandlers.StartAndInitializeSimulation(context, simulationDCR, true, true, false, false, false);

            var dataSource = new DataSourceHelper(context);
            var modelDR = dataSource.GetEntity(simulationDCR, "MechanicalModel");
            var simConnectionDR = dataSource.GetEntity(modelDR.Container, "SimulationConnection");
            var connectionObj = Addin.GetSimulationConnectionObject(context, simConnectionDR);

            var retString = connectionObj.MechanicalApplicationApi.RunScript(py_filepath);
            // Errors are checked only after RunScript returns, so a failing script still runs to
            // completion in the editor before the command throws.
            ThrowScriptErrors(py_filepath);

            // XMLResult is optional, so the returned text is only handed back when the caller
            // asked for it.
            if (XMLResult != null)
            {
                XMLResult.Set(retString);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
        }

        private void ThrowScriptErrors(string scriptPath)
        {
            // The result file sits beside the script with the same name and an .xml extension, so
            // "C:\temp\script.js" is checked as "C:\temp\script.xml".
            var xmlPath = Path.ChangeExtension(scriptPath, ".xml");
            // A missing result file is treated as success; the command then returns only the text
            // from the editor.
            if (!File.Exists(xmlPath))
            {
                return;
            }

            var xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the result file are not
            // fetched while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlPath);

            // Only the first ERRORSTRING element anywhere in the document is read; later ones are
            // ignored.
            var err_str_node = xmlDoc.SelectSingleNode("//ERRORSTRING");
            if (err_str_node != null)
            {
                var error = err_str_node.InnerText;
                // An empty or whitespace-free empty element means no error, so a result file can
                // carry an ERRORSTRING node without failing the command.
                if (!string.IsNullOrEmpty(error))
                {
                    throw new CommandFailedException(error);
                }
            }
        }
    }
}
