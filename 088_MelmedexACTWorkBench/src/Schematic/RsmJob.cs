/*
 * Builds a published job entity from an extension's XML data model. The definition constructor
 * first chains through the other two to get the extension's data manager and a new id, and to
 * create empty lists. It then copies each program, with its arguments and platforms, and the input
 * and output files into those lists. The four callback fields and DeleteFiles are bound to
 * data-model entries by the names in their map attributes.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.Callbacks;

using System;

namespace Melmedex.ACT.WorkBench.Schematic
{
    [PublishedApplication("Project")]
    public class RsmJob : SimEntity
    {
        #region Callback Maps

        [DataModelCallbackMap("OnCreateJobInput")]
        public ActionCallback<IUserObject, List<string>> OnCreateJobInput;

        [DataModelCallbackMap("OnJobStatus")]
        public FuncCallback<IUserObject, List<string>, bool> OnJobStatus;

        [DataModelCallbackMap("OnJobCancellation")]
        public ActionCallback<IUserObject, List<string>, List<string>> OnJobCancellation;

        [DataModelCallbackMap("OnJobReconnect")]
        public ActionCallback<IUserObject, List<string>> OnJobReconnect;

        #endregion

        /// <summary>
        /// Chaining runs first, so the three lists exist before ReadDataModel adds to them.
        /// </summary>
        public RsmJob(RsmJobExtensionDefinition component) : this(component.Extension.SimulationDataManager)
        {
            ReadDataModel(component.Extension, component.DataModel);
        }

        /// <summary>
        /// The id comes from the application context's NewId, read once per job built this way.
        /// </summary>
        public RsmJob(SimDataManager manager) : this(manager, manager.Extension.ApplicationContext.NewId)
        {
        }
  
        public RsmJob(SimDataManager manager, int id) : base(manager, id)
        {
            Programs = new List<Program>();
            InputFiles = new List<InputFile>();
            OutputFiles = new List<OutputFile>();
        }

        private void ReadDataModel(Extension extension, Core.XmlDataModel.RsmJob dataModel)
        {
            // Base entity fields are read before the job-specific collections.
            base.ReadDataModel(dataModel);
            
            foreach (Core.XmlDataModel.Program program in dataModel.Programs)
            {
                // Each XML program becomes a new Program, and entries are added in data-model
                // order.
                Program myprogram = new Program();
                foreach(Core.XmlDataModel.Argument arg in program.Arguments)
                {
                    myprogram.Arguments.Add(new Argument(arg.Name, arg.Value, arg.Separator));
                }

                foreach(Core.XmlDataModel.Platform p in program.Platforms)
                {
                    // Environment variables in the path are expanded at load time, so
                    // %TEMP%\run.exe becomes the real temp folder path. Variables that are not
                    // defined stay as written.
                    string s = System.Environment.ExpandEnvironmentVariables(p.Path);
                    myprogram.Platforms.Add(new Platform(p.Name, s));
                }

                Programs.Add(myprogram);
            }
            
            foreach(Core.XmlDataModel.InputFile file in dataModel.InputFiles)
            {
                // Input and output files are copied only as name/id pairs.
                InputFile rsmFile = new InputFile(file.Name, file.Id);
                InputFiles.Add(rsmFile);
            }
            
            foreach (Core.XmlDataModel.OutputFile file in dataModel.OutputFiles)
            {
                OutputFile rsmFile = new OutputFile(file.Name, file.Id);
                OutputFiles.Add(rsmFile);
            }
        }

        /// <summary>
        /// Read from the data-model attribute named DeleteFiles.
        /// </summary>
        [DataModelAttributeMap("DeleteFiles")]
        public bool DeleteFiles { get; set; }
        public List<Program> Programs { get; set; }
        public List<InputFile> InputFiles { get; set; }
        public List<OutputFile> OutputFiles { get; set; }
    }
}
