/*
 * Builds the JSON configuration for the external reduced-order-model builder and runs that
 * builder. Input parameters become ConfParam entries and field component names become
 * normalization groups. SetConf then fills a Conf with these, the snapshot list and the output
 * path. A Conf subclass is wrapped in a container whose single 'reduce' member becomes the JSON
 * root when DataContractJsonSerializer writes it. Design-set parameter values can also be pushed
 * into a SnapshotCache keyed by each design set's snapshot tag. LocalExecution starts the builder
 * as a child process, and the path helpers name the files and directories it uses; several of them
 * switch format on the same DesignXplorer.RomApi feature flag.
 */
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.ParameterManager;
using System;
using System.Collections.Generic;

using System.IO;

using System.Diagnostics;

using Melmedex.Utilities;
using Melmedex.Rom.Interop.Snapshot;
using Melmedex.Rom.Interop.Common;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melviren.ComponentSystem;
using Melviren.ParameterManager.Unmanaged;
using System.Text;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using Melviren.TabularData.Commands;
using Melviren.TabularData;

namespace Melmedex.DesignXplorer.DataModel
{
     /// <summary>
     /// Static helpers with no shared mutable state; the nested data-contract classes at the end
     /// define the exact shape of the JSON that the WriteJsonFile methods produce.
     /// </summary>
     public static class RomBuilderUtilities
    {
        #region Helper functions

        internal static string BackgroundTaskName = "RBU";

        /// <summary>
        /// Online rombuilder is returning the content of the SetupConfiguration so we
        /// can rebuild the setup file from it on the client side. The thing is, there is no need
        /// to have the output parameters in this context so we ignore them
        /// </summary>
        /// <param name="dxParameters"></param>
        /// <returns></returns>
        public static List<RomBuilderUtilities.ConfParam> GetConfParam(IParameterSetItf dxParameters)
        {
            // Parameters whose Access is not Input are skipped, so the list holds one entry per
            // input parameter, in parameter-set order; an empty set, or one with no inputs, yields
            // an empty list.
            List<RomBuilderUtilities.ConfParam> PconfList = new List<RomBuilderUtilities.ConfParam>();
            for (int i = 0; i < dxParameters.Count; i++)
            {
                IParameterItf dxParam = dxParameters[i];
                if (dxParam.Access == ParameterAccess.Input)
                {
                    RomBuilderUtilities.ConfParam confParm = new RomBuilderUtilities.ConfParam();
                    confParm.name = dxParam.Caption;
                    // The caption is cut after the first " - "; when the separator is absent
                    // the caption is kept whole, so "P1 - Length" becomes "Length" and "Length"
                    // stays "Length".
                    int separatorIndex = confParm.name.IndexOf(" - ");
                    if (separatorIndex >= 0)
                    {
                        // The +3 skips the three characters of the " - " separator itself, so only
                        // the text after it is kept.
                        confParm.name = confParm.name.Substring(separatorIndex + 3);
                    }
                    // min and max are passed as out arguments bound to the entry's own fields, so
                    // the bounds are written straight into the entry.
                    UnmanagedParameterHelper.GetParameterBounds(dxParam, out confParm.min, out confParm.max);
                    // wb_id always takes immutableID, while id prefers ParameterId; the check
                    // below makes id equal to wb_id whenever ParameterId is null or empty.
                    confParm.wb_id = (string)dxParam.GetAttributeValue("immutableID", "immutableID");
                    confParm.id = (string)dxParam.GetAttributeValue("ParameterId", "ParameterId");
                    if (string.IsNullOrEmpty(confParm.id))
                    {
                        confParm.id = confParm.wb_id;
                    }
                    confParm.quantity = (string)dxParam.GetAttributeValue("WB2Quantity", "WB2Quantity");
                    confParm.unit = (string)dxParam.GetAttributeValue("WB2Units", "WB2Units");
                    // Every entry is tagged "input", because only input parameters reach this
                    // point.
                    confParm.type = "input";
                    PconfList.Add(confParm);
                }
            }
            return PconfList;
        }


        /// <summary>
        /// Return the list of the groups based on the FieldInformation in input
        /// </summary>
        /// <param name="FieldInfos"></param>
        /// <returns></returns>
        public static List<RomBuilderUtilities.ConfNormalizationGroup> GetConfNormalizationGroup(List<FieldInformation> FieldInfos)
        {
            // Produces one group per FieldInformation, in input order. Each group's blocks is the
            // field's own component list object, not a copy, so later changes to either list are
            // seen through both. weight stays at its default of 1.0.
            List<RomBuilderUtilities.ConfNormalizationGroup> confGroups = new List<ConfNormalizationGroup>();

            RomBuilderUtilities.ConfNormalizationGroup singleGroup;

            foreach (FieldInformation FieldInfo in FieldInfos)
            {
                singleGroup = new RomBuilderUtilities.ConfNormalizationGroup();
                singleGroup.blocks = FieldInfo._componentNames;
                confGroups.Add(singleGroup);
            }
            return confGroups;
        }

        /// <summary>
        /// Return the list of the groups based on a single FieldName
        /// </summary>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public static List<RomBuilderUtilities.ConfNormalizationGroup> GetConfNormalizationGroup(string FieldName)
        {


            // Always yields exactly one group whose only block is FieldName. For example,
            // "Pressure" gives [{weight 1.0, blocks ["Pressure"]}].
            List<RomBuilderUtilities.ConfNormalizationGroup> confGroups = new List<ConfNormalizationGroup>();

            RomBuilderUtilities.ConfNormalizationGroup singleGroup = new RomBuilderUtilities.ConfNormalizationGroup();


            singleGroup.blocks = new List<string> { FieldName };
            confGroups.Add(singleGroup);

            return confGroups;
        }

        /// <summary>
        /// Return a List < List<RomBuilderUtilities.ConfNormalizationGroup> > collection with :
        /// - the size of the first list is equal to the number of component in the FieldInfo
        /// - the second list is containing one RomBuilderUtilities.ConfNormalizationGroup
        /// </summary>
        /// <param name="FieldInfo"></param>
        /// <returns></returns>
        public static List<List<RomBuilderUtilities.ConfNormalizationGroup>> GetConfNormalizationGroupForEachComponent(FieldInformation FieldInfo)
        {


            // Unlike the list overload, each component gets its own one-group list. A field with
            // components X, Y and Z gives three lists of one group each; a field with no
            // components gives an empty outer list.
            List<List<RomBuilderUtilities.ConfNormalizationGroup>> listGroups = new List<List<ConfNormalizationGroup>>();

            foreach (string FieldName in FieldInfo._componentNames)
            {
                List<RomBuilderUtilities.ConfNormalizationGroup> confGroups = new List<ConfNormalizationGroup>();

                RomBuilderUtilities.ConfNormalizationGroup singleGroup = new RomBuilderUtilities.ConfNormalizationGroup();


                singleGroup.blocks = new List<string> { FieldName };
                confGroups.Add(singleGroup);
                listGroups.Add(confGroups);
            }



            return listGroups;
        }

        /// <summary>
        /// Return the list of variable to keep for a list of groups
        /// </summary>
        /// <param name="Groups"></param>
        /// <returns></returns>
        public static List<string> GetVariablesToKeep(List<RomBuilderUtilities.ConfNormalizationGroup> Groups)
        {
            // Concatenates the blocks of all groups in order; names repeated across groups are
            // kept as duplicates, and an empty group list gives an empty result.
            List<string> variables = new List<string>();
            foreach (ConfNormalizationGroup NG in Groups)
            {
                variables.AddRange(NG.blocks);
            }
            return variables;
        }

        /// <summary>
        /// Set the Conf class
        /// </summary>
        /// <param name="confObj"></param>
        /// <param name="PconfList"></param>
        /// <param name="SnapshotsList"></param>
        /// <param name="RomFilePrefixName"></param>
        /// <param name="OutputDirectory"></param>
        /// <param name="vectorFile"></param>
        /// <param name="Groups"></param>
        /// <param name="StoreSnapshots"></param>
        public static void SetConf(
            RomBuilderUtilities.Conf confObj,
            List<RomBuilderUtilities.ConfParam> PconfList,
            List<string> SnapshotsList,
            string RomFilePrefixName,
            string OutputDirectory,
            string vectorFile,
            List<RomBuilderUtilities.ConfNormalizationGroup> Groups,
            bool StoreSnapshots)
        {
            // The interpolator is fixed to kriging; callers cannot choose it through this method.
            confObj.interpolator = "kriging";

            // The same list object is stored both at the top level and under the block_normalize
            // filter, so the two always carry identical variables.
            List<string> varsToKeep = GetVariablesToKeep(Groups);

            confObj.variables_to_keep = varsToKeep;

            confObj.filters.block_normalize.normalization_groups = Groups;
            // The first snapshot is the normalization reference, so SnapshotsList must hold at
            // least one entry or indexing throws ArgumentOutOfRangeException.
            confObj.filters.block_normalize.reference_vector = SnapshotsList[0];
            confObj.filters.block_normalize.variables_to_keep = varsToKeep;
            // Both vector_type settings read the same feature flag, so the filter and the
            // top-level conf always name the same snapshot format.
            confObj.filters.block_normalize.vector_type = UseNewSnapshotFormat ? "romapi" : "binary_v18";
            confObj.parameters = PconfList;

            // The flag is inverted: StoreSnapshots true writes no_sequence_storage false.
            confObj.no_sequence_storage = !StoreSnapshots;
            confObj.vectors = SnapshotsList;
            confObj.vector_type = UseNewSnapshotFormat ? "romapi" : "binary_v18";
            // vectors_file is left out of the JSON when null, because its DataMember sets
            // EmitDefaultValue to false.
            confObj.vectors_file = vectorFile;
            // The ROM file is named from the prefix, an underscore and the fixed ROM file name
            // inside OutputDirectory; for example, prefix "Temp" gives OutputDirectory joined with
            // "Temp_rombuilder.rom".
            confObj.write_rom_to = Path.Combine(OutputDirectory, RomFilePrefixName + '_' + RomBuilderUtilities.GetRomFileName());

        }

        /// <summary>
        /// Set the Conf class
        /// </summary>
        /// <param name="confObj"></param>
        /// <param name="ArchivePath"></param>
        /// <param name="precision"></param>
        public static void SetConfFixAccuracy(RomBuilderUtilities.ConfFixAccuracy confObj, string ArchivePath, double precision)
        {
            // Only the accuracy-specific fields are set here; the inherited Conf fields keep
            // whatever the caller put there, for instance through SetConf.
            confObj.precision = precision;
            confObj.archive_path = ArchivePath;
            // wb_path is the Workbench launcher resolved from the install root by
            // GetWorkbenchExecutablePath.
            confObj.wb_path = RomBuilderUtilities.GetWorkbenchExecutablePath();
        }

        /// <summary>
        /// Set the Conf class
        /// </summary>
        /// <param name="confObj"></param>
        /// <param name="nb_mode"></param>
        public static void SetConfFixNbMode(RomBuilderUtilities.ConfFixNbMode confObj, int nb_mode)
        {
            // Only basis_dimension is set; the inherited Conf fields come from the caller, for
            // instance through SetConf.
            confObj.basis_dimension = nb_mode;
        }

        /// <summary>
        /// Write the Json files with a root structure containing only one member
        /// </summary>
        /// <param name="confObj"></param>
        /// <param name="ConfFileName"></param>
        public static void WriteJsonFileFixMode(RomBuilderUtilities.ConfFixNbMode confObj, string ConfFileName)
        {
            // Wrapping makes the JSON root an object whose single member "reduce" holds the whole
            // configuration, e.g. {"reduce":{...,"basis_dimension":5}}.
            RomBuilderUtilities.ConfFixNbModeContainer confContainer = new ConfFixNbModeContainer();
            confContainer.reduce = confObj;
            // FileMode.Create overwrites any existing file with this name.
            FileStream ms = new FileStream(ConfFileName, FileMode.Create);
            DataContractJsonSerializer dcjs = new DataContractJsonSerializer(typeof(RomBuilderUtilities.ConfFixNbModeContainer));
            dcjs.WriteObject(ms, confContainer);
            ms.Close();
        }

        /// <summary>
        /// Write the Json files with a root structure containing only one member
        /// </summary>
        /// <param name="confObj"></param>
        /// <param name="ConfFileName"></param>
        public static void WriteJsonFileFixAccuracy(RomBuilderUtilities.ConfFixAccuracy confObj, string ConfFileName)
        {
            // Same layout as WriteJsonFileFixMode, but the "reduce" member carries precision,
            // archive_path and wb_path in addition to the Conf fields.
            RomBuilderUtilities.ConfFixAccuracyContainer confContainer = new ConfFixAccuracyContainer();
            confContainer.reduce = confObj;
            FileStream ms = new FileStream(ConfFileName, FileMode.Create);
            DataContractJsonSerializer dcjs = new DataContractJsonSerializer(typeof(RomBuilderUtilities.ConfFixAccuracyContainer));
            dcjs.WriteObject(ms, confContainer);
            ms.Close();
        }

        /// <summary>
        /// Records one design set in the cache as an input point and an output point stored under
        /// its snapshot name. This lets the cache relate a set of parameter values to a snapshot.
        /// </summary>
        public static void AddDesignSetToCache(IParameterSetItf dxParameters, IDesignSet designSet, SnapshotCache cache)
        {
            string idName = GetDesignSetSnapshotName(designSet);
            if (string.IsNullOrEmpty(idName))
            {
                // If we don't find an id name for the design set, it is missing the link with its snapshot. There is nothing else we can do
                // here. Return.
                return;
            }

            // Both points are disposed when the block ends, which is after Push has received them.
            using (UserPoint inputPoint = new UserPoint())
            using (UserPoint outputPoint = new UserPoint())
            {
                for (int ii = 0; ii < dxParameters.Count; ++ii)
                {
                    var param = dxParameters[ii];
                    // Values are keyed by the parameter's immutableID attribute, not by its
                    // caption or ID.
                    string immutableId = (string)param.GetAttributeValue("immutableID", "immutableID");

                    // We want to store the parameter values on the point
                    double paramValue = (double)designSet.GetParameterValue(param.ID);

                    // Every parameter that is not Input goes to the output point.
                    if (param.Access == ParameterAccess.Input)
                    {
                        inputPoint.SetValue(immutableId, paramValue);
                    }
                    else
                    {
                        outputPoint.SetValue(immutableId, paramValue);
                    }
                }

                // An empty parameter set still pushes an entry, with two empty points.
                cache.Push(inputPoint, outputPoint, idName);
            }
        }

        /// <summary>
        /// Builds a new cache from every design set in the DOE and writes it to cacheDestination.
        /// Design sets without a snapshot tag are skipped by AddDesignSetToCache without any error.
        /// </summary>
        public static void WriteDOEToCache(IParameterSetItf dxParameters, IListCpp doe, string cacheDestination)
        {
            // The cache is disposed only after Save has written it.
            using (SnapshotCache cache = new SnapshotCache())
            {
                // Init the cache with the objects from the doe
                foreach (IDesignSet designSet in doe)
                {
                    AddDesignSetToCache(dxParameters, designSet, cache);
                }

                // Save the cache
                cache.Save(cacheDestination);
            }
        }

        #endregion

        #region Execution functions

        /// <summary>
        /// Runs bin synchronously and returns its exit code. The command line is romTask, then the
        /// optional taskArgument, then the quoted file path. For example, "reduce", "-v" and
        /// "a.conf" give reduce -v  "a.conf"; the extra spaces are only separators.
        /// </summary>
        public static int LocalExecution(string bin, string romTask, string confFileOrSnapshotFile, string workingDirectory = null, string taskArgument = null, TextWriter output = null)
        {
            StringBuilder arguments = new StringBuilder();
            arguments.Append(romTask);
            if (!string.IsNullOrWhiteSpace(taskArgument))
                arguments.AppendFormat(" {0} ", taskArgument);
            arguments.AppendFormat(" \"{0}\"", confFileOrSnapshotFile);
 
			// UseShellExecute must be false for stream redirection, which is turned on only when a
			// writer is supplied.
			Process myProcess = new Process
			{
				StartInfo =
				{
					UseShellExecute = false,
					CreateNoWindow = true,
                    RedirectStandardOutput = (output != null), 
                    RedirectStandardError = (output != null), 
					FileName = bin,
					Arguments = arguments.ToString()
				}
			};
            // Without a workingDirectory, a new randomly named folder under the temp path is
            // created and then deleted after the run. A caller-supplied directory is created if it
            // is missing but is never deleted.
            myProcess.StartInfo.WorkingDirectory = workingDirectory ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            if (!Directory.Exists(myProcess.StartInfo.WorkingDirectory))
            {
                Directory.CreateDirectory(myProcess.StartInfo.WorkingDirectory);
            }

            if (output != null)
            {
                // Both handlers run on reader threads and share one TextWriter, so each locks on
                // the writer to keep lines from interleaving. A null Data value, which marks end
                // of stream, writes an empty line.
                myProcess.OutputDataReceived += (sender, args) =>
                    {
                        lock (output)
                        {
                            output.WriteLine(args.Data);
                        }
                    };
                myProcess.ErrorDataReceived += (sender, args) =>
                    {
                        lock (output)
                        {
                            output.WriteLine(args.Data);
                        }
                    };
            }

            try
            {
                myProcess.Start();

                if (output != null)
                {
                    // Asynchronous reading can start only after Start; it is what makes the
                    // handlers above fire.
                    myProcess.BeginOutputReadLine();
                    myProcess.BeginErrorReadLine();
                }

                // With no timeout, WaitForExit blocks until the process ends and, when
                // asynchronous reading is on, until both redirected streams are drained.
                myProcess.WaitForExit();

                return myProcess.ExitCode;
            }
            finally
            {
                try
                {
                    // Only the temporary directory made above is removed; the inner finally
                    // disposes the process even if the deletion throws.
                    if (workingDirectory == null)
                    {
                        Directory.Delete(myProcess.StartInfo.WorkingDirectory, true);
                    }
                }
                finally
                {
                    myProcess.Dispose();
                }
            }
        }

        #endregion

        #region File path handling

        /// <summary>
        /// Resolves the builder executable under Addins/DesignXplorer/bin/&lt;platform&gt; of the
        /// install root.
        /// </summary>
        public static string GetBinPath()
        {
            var appConfig = ApplicationConfiguration.DefaultConfiguration;
            string workbenchRoot = appConfig.WorkbenchInstallRootDirectoryPath;
            return Path.Combine(workbenchRoot, "Addins", "DesignXplorer", "bin", appConfig.Platform, "RomBuilder.exe");
        }

        /// <summary>
        /// Returns the full path of the setup or info file in the project files directory, or null
        /// when that file doesn't exist yet.
        /// </summary>
        public static string GetInfoFile(IQueryContext context)
        {
            string infoFileName = GetInfoFileName();
            string infoPath = GetInfoFilePath(context);
            string infoFilePath = Path.Combine(infoPath, infoFileName);
            if (File.Exists(infoFilePath))
            {
                return infoFilePath;
            }
            return null;
        }

        public static string GetInfoFileName()
        {
            // With the RomApi feature on, the setup file uses the shared configuration extension;
            // otherwise the legacy name is used.
            if (Features.Current.GetFeatureState("DesignXplorer.RomApi").IsEnabled)
            {
                return "romsetup." + Constants.ConfigurationFileExtension;
            }
            return "rombuilder.info";
        }
        public static string GetInfoFilePath(IQueryContext context)
        {
            return context.Project.FileManager.ProjectFilesDirectoryPath;
        }

        public static string GetRomFileName()
        {
            return "rombuilder.rom";
        }

        public static string GetLogFileName()
        {
            return "rombuilder.log";
        }

        public static string GetRomFileExtension()
        {
            return "rom";
        }

        /// <summary>
        /// Reads the same flag as GetInfoFileName, so the setup file name, the snapshot extension
        /// and SetConf's vector_type all switch together.
        /// </summary>
        public static bool UseNewSnapshotFormat
        {
            get
            {
                return Features.Current.GetFeatureState("DesignXplorer.RomApi").IsEnabled;
            }
        }

        public static string GetSnapshotFileExt()
        {
            // "bin" is the legacy snapshot extension; SetConf pairs it with vector_type
            // binary_v18.
            if (!UseNewSnapshotFormat)
            {
                return "bin";
            }
            return Constants.SnapshotFileExtension;
        }

        public static string GetConfFileExtension()
        {
            return "conf";
        }

        public static string GetSnapshotFilePrefix()
        {
            return string.Empty;
        }

        /// <summary>
        /// The result is the prefix, the design point's directory name, a dot and the current
        /// snapshot extension; under the legacy format the name ends in ".bin".
        /// </summary>
        public static string BuildDesignPointSnapshotFileName(IQueryContext context, DataReference point)
        {
            // build the name from the design point directory name and the snapshot extension
            string preFix = GetSnapshotFilePrefix();
            string Ext = '.' + GetSnapshotFileExt();
            string dpName = Melmedex.Core.FileManagement.FileManager.GetDesignPointDirectoryName(point.Name);

            return preFix + dpName + Ext;
        }

        /// <summary>
        /// Returns the system's directory under the DesignXplorer path, creating it when it is
        /// absent so that callers can write into it directly.
        /// </summary>
        public static string GetSnapshotPath(IQueryContext Context, DataContainerReference ContainerRef)
        {
            var DXPath = Melmedex.DesignXplorer.Commands.Addin.GetDXPath(Context.Project, true);
            var dirName = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(Context, ContainerRef);
            string snapshotPath = Path.Combine(DXPath, dirName);
            if (!Directory.Exists(snapshotPath))
            {
                // This may happen if only the parameter table exists and nothing have yet been computed.
                Directory.CreateDirectory(snapshotPath);
            }
            return snapshotPath;
        }

        /// <summary>
        /// Gets the id name the cache that should permit to retrieve the snapshot from a design set
        /// </summary>
        /// <param name="designSet">The design point</param>
        /// <returns>The id name or null if not available</returns>
        public static string GetDesignSetSnapshotName(IDesignSet designSet)
        {
            // Only the tag value is returned, as a name inside the cache; GetDesignSetSnapshotPath
            // joins it with the snapshot directory.
            if (designSet.HasTag("SnapshotPath"))
            {
                // The tag should contain the name of the snapshot in the cache. So we don't return the whole path.
                return (string)designSet.GetTag("SnapshotPath");
            }
            return null;
        }

        /// <summary>
        /// Gets the path for the snapshot represented by the given design set
        /// </summary>
        /// <param name="designSet">The design set</param>
        /// <returns>The path or null if not aviaable</returns>
        public static string GetDesignSetSnapshotPath(IQueryContext context, DataContainerReference container, IDesignSet designSet)
        {
            string idSnapshotName = GetDesignSetSnapshotName(designSet);
            if (string.IsNullOrEmpty(idSnapshotName))
            {
                return null;
            }
            // The tag is checked first, so no snapshot directory is created for a design set that
            // has no snapshot.
            string cachePath = GetSnapshotPath(context, container);
            return Path.Combine(cachePath, idSnapshotName);
        }

        public static string GetArchiveFileName()
        {
            return "rombuilder.wbpz";
        }

        public static string GetSnapshotListFileName()
        {
            return "snapshot_list." + Constants.SnapshotCacheFileExtension;
        }

        /// <summary>
        /// Picks runwb2 on Unix and RunWB2.exe elsewhere, under Framework/bin/&lt;platform&gt; of
        /// the install root.
        /// </summary>
        public static string GetWorkbenchExecutablePath()
        {
            var appConfig = ApplicationConfiguration.DefaultConfiguration;
            string binPath = Path.Combine(appConfig.WorkbenchInstallRootDirectoryPath, "Framework", "bin", appConfig.Platform);
            string executable = appConfig.IsUnix ? "runwb2" : "RunWB2.exe";
            return Path.Combine(binPath, executable);
        }

        #endregion

        #region Data Contracts

        /// <summary>
        /// JSON keys are the field names exactly as written, e.g. write_rom_to. The fields are
        /// internal, but they are still serialized because each carries DataMember.
        /// </summary>
        [DataContract]
        public class Conf
        {
            [DataMember]
            internal ConfFilter filters;

            [DataMember]
            internal string interpolator;

            [DataMember]
            internal bool no_sequence_storage;

            [DataMember]
            internal List<ConfParam> parameters;

            [DataMember]
            internal List<string> variables_to_keep;

            [DataMember]
            internal List<string> vectors;

            [DataMember(EmitDefaultValue = false)]
            internal string vectors_file;

            [DataMember]
            internal string vector_type;

            [DataMember]
            internal string write_rom_to;

            /// <summary>
            /// The filter and the lists start out empty rather than null, so SetConf can assign
            /// into filters.block_normalize directly.
            /// </summary>
            public Conf()
            {
                this.filters = new ConfFilter();
                this.interpolator = null;
                this.no_sequence_storage = false;
                this.parameters = new List<ConfParam>();
                this.variables_to_keep = new List<string>();
                this.vectors = new List<string>();
                this.vectors_file = null;
                this.vector_type = null;
                this.write_rom_to = null;
            }
        }

        /// <summary>
        /// Because it is a subclass, its JSON holds every Conf member plus these three accuracy
        /// fields.
        /// </summary>
        [DataContract]
        public class ConfFixAccuracy : Conf
        {
            [DataMember]
            internal double precision;

            [DataMember]
            internal string archive_path;

            [DataMember]
            internal string wb_path;

            public ConfFixAccuracy()
            {
                this.precision = 0.0;
                this.archive_path = null;
                this.wb_path = null;
            }
        }


        /// <summary>
        /// Root object of the accuracy configuration file; its only member is named reduce.
        /// </summary>
        [DataContract]
        public class ConfFixAccuracyContainer
        {
            [DataMember]
            internal ConfFixAccuracy reduce;

            public ConfFixAccuracyContainer()
            {
                this.reduce = new ConfFixAccuracy();
            }
        }

        /// <summary>
        /// Adds the fixed basis size, which is serialized alongside all inherited Conf members.
        /// </summary>
        [DataContract]
        public class ConfFixNbMode : Conf
        {
            [DataMember]
            internal int basis_dimension;

            public ConfFixNbMode()
            {
                this.basis_dimension = 0;
            }
        }

        [DataContract]
        public class ConfFixNbModeContainer
        {
            [DataMember]
            internal ConfFixNbMode reduce;

            public ConfFixNbModeContainer()
            {
                this.reduce = new ConfFixNbMode();
            }
        }

        /// <summary>
        /// Nested under filters as block_normalize. SetConf fills it with the groups, the first
        /// snapshot as reference and the same format string as the top-level conf.
        /// </summary>
        [DataContract]
        public class ConfBlockNormalize
        {
            [DataMember]
            internal List<ConfNormalizationGroup> normalization_groups;

            [DataMember]
            internal string reference_vector;

            [DataMember]
            internal string vector_type;

            [DataMember]
            internal List<string> variables_to_keep;

            public ConfBlockNormalize()
            {
                this.normalization_groups = new List<ConfNormalizationGroup>();
                this.reference_vector = null;
                this.variables_to_keep = new List<string>();
                this.vector_type = null;
            }
        }

        [DataContract]
        public class ConfFilter
        {
            [DataMember]
            internal ConfBlockNormalize block_normalize;

            public ConfFilter()
            {
                this.block_normalize = new ConfBlockNormalize();
            }
        }

        /// <summary>
        /// weight defaults to 1.0, and the group builders above never change it, so every group
        /// they make is written with weight 1.0.
        /// </summary>
        [DataContract]
        public class ConfNormalizationGroup
        {
            [DataMember]
            internal double weight;
            [DataMember]
            internal List<string> blocks;

            public ConfNormalizationGroup()
            {
                this.blocks = new List<string>();
                this.weight = 1.0;
            }
        }

        /// <summary>
        /// One input parameter as written for the builder; GetConfParam fills min and max from the
        /// parameter's bounds and sets type to "input".
        /// </summary>
        [DataContract]
        public class ConfParam
        {
            [DataMember]
            internal string id;

            [DataMember]
            internal string wb_id;

            [DataMember]
            internal string quantity;

            [DataMember]
            internal double max;

            [DataMember]
            internal double min;

            [DataMember]
            internal string name;

            [DataMember]
            internal string type;

            [DataMember]
            internal string unit;

            public ConfParam()
            {
                this.id = null;
                this.wb_id = null;
                this.quantity = null;
                this.max = 0.0;
                this.min = 0.0;
                this.name = null;
                this.type = null;
                this.unit = null;
            }
        }
        #endregion

    }
}
