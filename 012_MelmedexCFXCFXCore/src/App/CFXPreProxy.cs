using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.CUEProtocol;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference.Queries;

namespace Melmedex.CFX.CFXCore.App
{
    /// <summary>
    /// The pre-processor (CFX-Pre) of a setup cell: opens, imports and saves case files, takes the
    /// meshes and the MELMEDEX input file of the upstream cells, suppresses physics errors and writes
    /// the solver input file, all as CCL sent over the CUE protocol. Opening and saving files needs no
    /// licence; changing the physics does.
    /// </summary>
    internal class CFXPreProxy : CUEApplicationProxy
    {
        /// <summary>The mesh formats the pre-processor imports.</summary>
        internal enum ImportableMeshType
        {
            CMDB,
            GTM,
            GRD,
            Fluent,
            ICEM
        }

        /// <summary>
        /// Factory used by the application framework; the proxy's constructor is private so
        /// instances come only through here.
        /// </summary>
        internal class CFXPreConstructor : IApplicationConstructor
        {
            IApplicationProxy IApplicationConstructor.GetApplication()
            {
                return new CFXPreProxy();
            }
        }

        private CFXPreProxy() { }

        private void Start()
        {
            base.Start(true);
            SetEditorTitle(((CUESourceDataObject)AcquiredData).EditorTitle);
        }

        public override void LoadApplication()
        {
            if (!Running)
            {
                Start();
            }
        }

        public override string Name
        {
            get { return "CFX-Pre"; }
        }

        /// <summary>Opens a new, empty case that is saved under the given name.</summary>
        internal void OpenNewCaseFile(IProtectedContext context, string fileName)
        {
            LoadApplication();
            HandleErrorCondition(SendCCLNoACLE(String.Format(">load mode=new, filename={0}", ParseCCLFileName(fileName))),
                Message.Format("Error opening a new CFX-Pre case."));
        }

        /// <summary>Opens an existing case file.</summary>
        internal void OpenCaseFile(IProtectedContext context, string caseFilePath)
        {
            LoadApplication();
            HandleErrorCondition(SendCCLNoACLE(String.Format(">load filename={0}, mode=cfx", ParseCCLFileName(caseFilePath))),
                Message.Format("Error opening the CFX-Pre case file {0}.", caseFilePath));
        }

        /// <summary>Reads a case or solver input file into the open session, in place of its case.</summary>
        internal void ImportSetupFile(IProtectedContext context, string file)
        {
            LoadApplication();
            string mode = Path.GetExtension(file).Equals(".cfx", StringComparison.OrdinalIgnoreCase) ? "cfx" : "def";
            // The program runs in the project's folder: it is given the file's full path.
            HandleErrorCondition(SendCCLNoACLE(String.Format(">load filename={0}, mode={1}", ParseCCLFileName(Path.GetFullPath(file)), mode)),
                Message.Format("Error importing the setup file {0}.", file));
        }

        /// <summary>Saves the case; the pre-processor answers with the file it saved (SAVD).</summary>
        internal void Save(IProtectedContext context, string fileName)
        {
            LoadApplication();
            HandleErrorCondition(SendCCLNoACLE(String.Format(">save filename={0}, mode=cfx", ParseCCLFileName(fileName))),
                Message.Format("Error saving the CFX-Pre case."));
        }

        /// <summary>Writes the solver input file of the case.</summary>
        internal void WriteDefFile(string defFile)
        {
            HandleErrorCondition(SendCCL(String.Format(">writeCaseFile filename={0}, operation=write def file", ParseCCLFileName(defFile)), false),
                Message.Format("Error writing the CFX-Solver input file."));
        }

        /// <summary>Imports or replaces the mesh of an upstream link.</summary>
        internal void UpdateMesh(IProtectedContext context, int meshId, string meshFilePath, ImportableMeshType meshType)
        {
            HandleErrorCondition(SendCCL(String.Format(">gtmImport filename={0}, type={1}, id={2}", ParseCCLFileName(meshFilePath), meshType, meshId), false),
                Message.Format("Error importing the mesh {0}.", meshFilePath));
        }

        /// <summary>Removes the meshes of links that were released.</summary>
        internal void RemoveMeshes(IProtectedContext context, IEnumerable<int> meshIds)
        {
            StringBuilder ccl = new StringBuilder();
            foreach (int id in meshIds)
            {
                ccl.AppendFormat(">gtmDelete id={0}\n", id);
            }
            HandleErrorCondition(SendCCL(ccl.ToString(), false), Message.Format("Error removing meshes."));
        }

        /// <summary>Sets the MELMEDEX input file of the case (its name in the case's folder); empty removes it.</summary>
        internal void UpdateMELMEDEXInpFile(IProtectedContext context, string fileName)
        {
            HandleErrorCondition(SendCCL(String.Format(">setMelmedexInputFile filename={0}", fileName), false),
                Message.Format("Error setting the MELMEDEX input file."));
        }

        /// <summary>Turns the physics errors of the case into warnings.</summary>
        internal void SuppressPhysicsErrors()
        {
            HandleErrorCondition(SendCCL(">suppressPhysicsErrors", false), Message.Format("Error suppressing physics errors."));
        }

        protected override bool ProcessMsg(CUEProtocol.Message msg)
        {
            if (msg.Code == "SAVD")
            {
                DebugComms("{0}: Save message received: {1}", Name, msg.Data);
                // "path,type": the path may hold commas.
                int comma = msg.Data.LastIndexOf(',');
                string fileName = comma < 0 ? msg.Data : msg.Data.Substring(0, comma);
                string fileType = comma < 0 ? "" : msg.Data.Substring(comma + 1);
                FileInfo fileInfo = FileNameUtils.GetFileInfo(fileName);
                if (fileInfo == null)
                {
                    Debug.WriteLine("Invalid path,type info provided from CFX-Pre: " + msg.Data);
                    return true;
                }
                if (fileType != "cfx")
                {
                    DebugComms("{0}: Ignoring non-case save message for {1}", Name, fileName);
                    return false;
                }
                ((CFXSetupSource)AcquiredData).CaseFileSaved(Context, fileInfo);
                return true;
            }
            return base.ProcessMsg(msg);
        }

        protected override ICUEAppRunInfo GetAppInfo(string workingDirectory)
        {
            string projDir = (string)GetPreferenceValueQuery.InvokeAndWait(Context, "ProjectPermanentFilesFolder");
            return new CFXAppInfo(projDir, "cfx5pre");
        }
    }
}
