/*
 * Keeps per-container captions and cell ids in process-wide caches, and pushes caption and cell-id
 * changes for simulation-model containers to the meshing application. The same code also provides
 * reflective data-object creation, directory setup, and grouped settings read from an XML file
 * beside the assembly. The caption and cell-id paths resolve a container to its MechanicalModel
 * entity's ModelId and its SimulationConnection, and they call the meshing API only while that
 * connection reports it is running. Captions come from the project schematic: container to system
 * id, system id to SystemEntity, then the system's DisplayText when its simulation-model component
 * is shared. DirectoryHelper builds paths from the project file manager, creates missing folders
 * and hands them to the same API, while DllConfiguration.Load fills the dictionary that GetSetting
 * reads, so settings are visible only after a load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.ParameterManager.Commands;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.WBDBMigrate.Commands;

using Melmedex.UI.Toolkit;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core
{
    /// <summary>
    /// Holds two static dictionaries keyed by container reference, one for captions and one for
    /// cell ids, shared by every caller for the life of the process; in each pair the Add and
    /// Change methods both insert or overwrite, and Get returns null for a missing key rather than
    /// throwing.
    /// </summary>
    public static class CellUIDisplayHelper
    {
       
          
              
        internal static void AddCaption(DataContainerReference container, string caption)
        {
            if (!_Captions.ContainsKey(container))
            {
                _Captions.Add(container, caption);
            }
            else
            {
                _Captions[container] = caption;
            }
        }

        internal static void RemoveCaption(DataContainerReference container)
        {
            if (_Captions.ContainsKey(container))
            {
                _Captions.Remove(container);
            }
        }

        internal static bool CaptionExists(DataContainerReference dcr)
        {
            return _Captions.ContainsKey(dcr);
        }

        internal static string GetCaption(DataContainerReference dcr)
        {
            if (_Captions.ContainsKey(dcr))
            {
                return _Captions[dcr];
            }
            else
            {
                return null;
            }
        }

        internal static void ChangeCaption(DataContainerReference dcr, string caption)
        {
            if (_Captions.ContainsKey(dcr))
            {
                _Captions[dcr] = caption;
            }
            else
            {
                _Captions.Add(dcr, caption);
            }
        }

        /// <summary>
        /// Scans the keys and returns the first whose Name equals the argument, or null; the stored
        /// caption values are not consulted, and when several keys share that name the one returned
        /// depends on dictionary enumeration order.
        /// </summary>
        internal static DataContainerReference GetContainerRefForCaption(string caption)
        {
            foreach (DataContainerReference dcr in _Captions.Keys)
            {
                if (dcr.Name.Equals(caption))
                {
                    return dcr;
                }
            }
            return null;
        }

        public static void AddCellID(DataContainerReference dcr, string cellID)
		{
			if (!_cachedCellIds.ContainsKey(dcr))
           {
               _cachedCellIds.Add(dcr, cellID);
           }
           else
           {
               _cachedCellIds[dcr] = cellID;
           }
		}

        public static void RemoveCellID(DataContainerReference dcr)
        {
			if (_cachedCellIds.ContainsKey(dcr))
			{
				_cachedCellIds.Remove(dcr);
			}
		}

        public static bool CellIDExists(DataContainerReference dcr)
		{
			return _cachedCellIds.ContainsKey(dcr);
		}

		/// <summary>
		/// Returns null both for an unknown container and for one cached with a null id, so
		/// CellIDExists is the only way to tell those two cases apart.
		/// </summary>
		public static string GetCellID(DataContainerReference dcr)
        {
          
               if(_cachedCellIds.ContainsKey(dcr))
               {
                  return _cachedCellIds[dcr];
               }
               else
               {
                 return null;
               }

        }

        public static void ChangeCellID(DataContainerReference dcr,string cellID)
		{
            if (_cachedCellIds.ContainsKey(dcr))
            {
                _cachedCellIds[dcr] = cellID;
            }
            else
            {
                _cachedCellIds.Add(dcr, cellID);
            }
		}

        /// <summary>
        /// Same search as GetContainerRefForCaption over the cell-id keys: the argument is compared
        /// with each key's Name, so a container is found only when its name equals the given
        /// string.
        /// </summary>
        public static DataContainerReference GetContainerRefForCellID(string cellID)
        {
            foreach (DataContainerReference dcr in _cachedCellIds.Keys)
            {
                if (dcr.Name.Equals(cellID))
                {
                    return dcr;
                }
            }
            return null;

		}


		/// <summary>
		/// A non-null reference refreshes just that container; null means a global refresh that
		/// walks every container in the project, and each one is then filtered by type in
		/// UpdateSystemCaptionForContainer.
		/// </summary>
		public static void UpdateSystemCaption(IProtectedContext context, DataContainerReference dcr)
		{			
            if (dcr != null) // A particular container delete event
            {
                UpdateSystemCaptionForContainer(context, dcr);
            }
            else // global refresh event
            {
                foreach (DataContainerReference containerRef in context.Project.GetContainers())
                {
                    UpdateSystemCaptionForContainer(context, containerRef);
                }
            }	

        }
        static void UpdateSystemCaptionForContainer(IProtectedContext context, DataContainerReference dcr)
        {
            if (dcr == null)
            {
                return;
            }
            string containerType = context.Project.GetContainerType(dcr);
            // The test is a substring match on the type string, so any type containing the
            // simulation-model type name qualifies, while a null or empty type is skipped without
            // contacting anything.
            if (!string.IsNullOrEmpty(containerType) && containerType.Contains("Melmedex.Meshing.Core.Addin:SimulationModel"))
			{
				UpdateSystemCaptionInModel(context,dcr);
			}
        }

        /// <summary>
        /// Returns true only when a non-empty caption was found, the model entity, its ModelId and
        /// a running connection were all available, and the meshing API accepted the caption; any
        /// early exit or caught exception yields false and leaves the caption cache untouched.
        /// </summary>
        public static bool UpdateSystemCaptionInModel(IProtectedContext context, DataContainerReference dcrModel)
        {
            string caption = GetSystemCaption(context, dcrModel, "Melmedex.Meshing.Core.Addin:SimulationModel");
            if (!string.IsNullOrEmpty(caption))
            {
                try
                {
                    DataSourceHelper helper = new DataSourceHelper(context);
                    DataContainerReference dContainerReferenceModel = dcrModel;
                    DataReference mMModelEntity = helper.GetEntity(dContainerReferenceModel, "MechanicalModel");
                    if (mMModelEntity == null)
                    {
                        return false;
                    }
                    int modelId = DataModelHelper.GetProperty<int>(context, mMModelEntity, "ModelId");
                    // A ModelId of -1 stops the update before the connection entity is even looked
                    // up.
                    if (modelId == -1)
                    {
                        return false;
                    }
                    DataReference simulationConnection = helper.GetEntity(dContainerReferenceModel, "SimulationConnection");
                    if (simulationConnection == null)
                    {
                        return false;
                    }
                    SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, simulationConnection);
                    if (!connectionObject.IsRunning())
					{
						return false;
					}
                    // Existence is read before the remote call, and the cache is written only when
                    // that call succeeds, so a rejected caption keeps whatever caption was cached
                    // earlier.
                    bool alreadyExists = CaptionExists(dcrModel); 
                    bool init = connectionObject.MeshingApplicationApi.SetSystemCaptionInModel(modelId, caption);
                    if (init)
                    {
                        if (!alreadyExists)
                        {
                            AddCaption(dcrModel, caption);
                        }
                        else
                        {
                            ChangeCaption(dcrModel, caption);
                        }
                    }
					return init;
                }
                catch (Exception e)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// Walks container to system id, system id to SystemEntity, then the system's Components;
        /// the first component whose container type equals containerType exactly and whose
        /// DataSharing is anything but NotShared makes the method return the system's DisplayText,
        /// while a missing system, a missing component list or only unshared matches yield null.
        /// </summary>
        public static string GetSystemCaption(IProtectedContext context, DataContainerReference dcrSetup, string containerType)
        {	
            string systemCaption = null;
			string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, dcrSetup);
			if (!string.IsNullOrEmpty(systemId))
			{
                DataReference systemEntity = CellUIDisplayHelper.GetSystemFromUniqueDirectory(context, systemId);
                if (systemEntity == null)
				{
                    return systemCaption;

                }
				List<DataReference> Components = DataModelHelper.GetProperty<List<DataReference>>(context, systemEntity, "Components");
				if (Components == null)
				{
                   return systemCaption;
				}
				DataContainerReference dcr;
                Melmedex.ProjectSchematic.Data.ComponentShare shareStatus;
				foreach (DataReference component in Components)
				{
                    dcr = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                    // Exact comparison here, unlike the substring test in
                    // UpdateSystemCaptionForContainer; a matching but unshared component does not
                    // end the loop, so later components are still checked.
                    if (context.Project.GetContainerType(dcr) == containerType)
					{
                        shareStatus = DataModelHelper.GetProperty<Melmedex.ProjectSchematic.Data.ComponentShare>(context, component, "DataSharing");
                        if (shareStatus != Melmedex.ProjectSchematic.Data.ComponentShare.NotShared)
                        {
                            systemCaption = DataModelHelper.GetProperty<string>(context, systemEntity, "DisplayText");
                            break;
                        }
                    }
				}

			}
            return systemCaption;
        }
        /// <summary>
        /// Looks through the SystemEntity objects in the schematic's static container and returns
        /// the first whose UniqueSystemDirectoryName equals the argument under ordinal,
        /// case-sensitive string comparison, or null when none matches.
        /// </summary>
        public static DataReference GetSystemFromUniqueDirectory(IProtectedContext context, string uniqueSystemDir)
		{
            DataContainerReference staticContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            string typeString = Melmedex.Core.DataSpecs.TypeSpecAttribute.GetTypeString(typeof(Melmedex.ProjectSchematic.Data.SystemEntity));
            foreach (DataReference dr in ProjectSchematicHelper.GetDataReferencesByType(context, staticContainer, typeString))
            {
               string uniqueSystemDirName = DataModelHelper.GetProperty<string>(context, dr, "UniqueSystemDirectoryName");
               if (uniqueSystemDirName == uniqueSystemDir)
               {
                  return dr;
               }               
            }
            return null;
        }
        /// <summary>
        /// Changes the cell id of the model object in the meshing application
        /// when the container is a simulation model container.
        /// </summary>
        public static bool ChangeCellIdInWB1(IProtectedContext context, DataContainerReference dcr, string strCellId)
        {
            string ctype = context.Project.GetContainerType(dcr);
            // Only an exact type match is forwarded; any other container type returns false
            // without contacting the meshing application.
            if (ctype.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                return ChangeModelCellId(context, dcr, strCellId);
            }
            return false;


        }
        /// <summary>
        /// Follows the same lookup chain as UpdateSystemCaptionInModel, each missing link returning
        /// false, and ends in ChangeObjectCellId on the running connection.
        /// </summary>
        internal static bool ChangeModelCellId(IProtectedContext context, DataContainerReference containerRef, string strCellId)
        {
            try
            {
                DataSourceHelper helper = new DataSourceHelper(context);
                DataContainerReference dContainerReferenceModel = containerRef;
                DataReference mMModelEntity =  helper.GetEntity(dContainerReferenceModel, "MechanicalModel");
                if (mMModelEntity == null)
                {
                    return false;
                }
                int modelId = DataModelHelper.GetProperty<int>(context, mMModelEntity, "ModelId");
                if(modelId == -1)
                {
                    return false;
                }
               
				DataReference simulationConnection = helper.GetEntity(dContainerReferenceModel, "SimulationConnection");
				if (simulationConnection == null)
				{
					return false;
				}
                SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, simulationConnection);
                if (!connectionObject.IsRunning())
				{
					return false;
				}
                bool init = connectionObject.MeshingApplicationApi.ChangeObjectCellId(modelId, strCellId);
                // The caption is pushed again after every cell-id change, whether or not that
                // change succeeded, and its result is ignored; the method returns only the cell-id
                // result.
                UpdateSystemCaptionInModel(context, containerRef);
                return init;
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
            return false;
        }
        
        public static bool UpdateModelAssemblyDataCellIdsInWB1(IProtectedContext context, DataContainerReference containerRef, Dictionary<string, string[]> containerDisplayInfo, GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing renameType)
        {
            // The empty check runs before the try, so an empty map returns true without touching
            // the model, while a null map raises outside the exception handler.
            if (containerDisplayInfo.Count <= 0)
            {
                return true;
            }
			try
			{
                DataSourceHelper helper = new DataSourceHelper(context);
                DataContainerReference dContainerReferenceModel = containerRef;
                DataReference mMModelEntity = helper.GetEntity(dContainerReferenceModel, "MechanicalModel");
				if (mMModelEntity == null)
				{
                    return false;
				}
				int modelId = DataModelHelper.GetProperty<int>(context, mMModelEntity, "ModelId");
				if (modelId == -1)
				{
					return false;
				}

				DataReference simulationConnection = helper.GetEntity(dContainerReferenceModel, "SimulationConnection");
				if (simulationConnection == null)
				{
					return false;
				}
				SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, simulationConnection);
                // A stopped connection falls through to the final false rather than returning
                // inside this branch.
                if (connectionObject.IsRunning())
				{
                    bool init = connectionObject.MeshingApplicationApi.UpdateModelAssemblyDataCellIdsInWB1(modelId, containerDisplayInfo, renameType);
                    return init;
				}
               
			}
			catch (Exception e)
			{
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
			}
			return false;
		}
        /// <summary>
        /// Yields null when the process is not interactive or when fetching the active workspace or
        /// its view throws, so every caller must test for null before use.
        /// </summary>
        internal static Melmedex.UI.Views.View PSView
        {
            get
            {
                Melmedex.UI.Views.View workView = null;
                try
                {
                    if (Melmedex.UI.UIManager.IsRunningInteractively)
                    {
                        workView = Melmedex.UI.UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
                    }
                }
                catch (Exception)
                {
                    workView = null;
                }
                return workView;
            }
        }
        // To get Caption for a DCR (ModelData name in Mechanical)
        private static Dictionary<DataContainerReference, string> _Captions = new Dictionary<DataContainerReference, string>();

        //<summary>
        // Stores the cell ids corresponding to the DCR's. Will be used during Container
        // restore from the backup place.
        //<summary>
        private static Dictionary <DataContainerReference, string> _cachedCellIds = new Dictionary<DataContainerReference, string>();
    }
   
    #region SimDataModelHelper

    public static partial class SimDataModelHelper
    {
        /// <summary>
        /// Passes an empty type name, which makes GenerateDataObject look for a constructor taking
        /// just the name and the container.
        /// </summary>
        public static ObjectType CreateDataObject<ObjectType>(IFullContext context, string name, DataObjectContainer container)
            where ObjectType : DataObject
        {
            return GenerateDataObject<ObjectType>(context, "", name, container, null);
        }

        public static ObjectType CreateDataObject<ObjectType>(IFullContext context, string typeName, string name, DataObjectContainer container)
            where ObjectType : DataObject
        {
            return GenerateDataObject<ObjectType>(context, typeName, name, container, null);
        }

        /// <summary>
        /// A null initialValue behaves exactly like the overload without one and selects the
        /// three-argument constructor.
        /// </summary>
        public static ObjectType CreateDataObject<ObjectType>(IFullContext context, string typeName, string name, DataObjectContainer container, object initialValue)
            where ObjectType : DataObject
        {
            return GenerateDataObject<ObjectType>(context, typeName, name, container, initialValue);
        }

        /// <summary>
        /// Picks the constructor by the runtime types of the arguments it will pass: an empty
        /// typeName gives (name, container), otherwise a null initialValue gives (typeName, name,
        /// container), otherwise all four; for example CreateDataObject&lt;T&gt;(ctx, "Mesh", "M1",
        /// c, 2.0) looks for a T constructor taking string, string, the runtime type of c, and
        /// double.
        /// </summary>
        private static ObjectType GenerateDataObject<ObjectType>(IFullContext context, string typeName, string name,
            DataObjectContainer container, object initialValue) where ObjectType: DataObject
        {
            Type objectType = typeof(ObjectType);
            object[] paramListInfo = null;
            if (typeName.Equals(""))
            {
                paramListInfo = new object[] { name, container };
            }
            else
            {
                if (initialValue == null)
                {
                    paramListInfo = new object[] { typeName, name, container };
                }
                else
                {
                    paramListInfo = new object[] { typeName, name, container, initialValue };
                }
            }

            // Type.GetTypeArray throws on a null element, so name and container must be non-null
            // here; GetConstructor returns null when no public constructor fits, and the Invoke
            // call on it then throws.
            System.Reflection.ConstructorInfo constructor = objectType.GetConstructor(Type.GetTypeArray(paramListInfo));
            ObjectType dataObject;
            // The container's write lock is held only while the constructor runs and is released
            // by the using block even when construction throws.
            using (((IWriteLockContainer)context).ContainerWriteLock(container.ContainerReference))
            {
                dataObject = (ObjectType)constructor.Invoke(paramListInfo);

            }
            return dataObject;
        }
    }

    #endregion

    #region DirectoryHelper

    // The DirectoryHelper class was made to centralize setting
    // the directories in the meshing dll so that we will not
    // have to set the directories in several different places in the code.

    internal static class DirectoryHelper
    {
        //<summary>
        // This method resets all the directories.
        //<summary>
        public static void SetAllProjectDirectories(IFullContext context, DataReference modelRef, SimulationConnection connectionObject)
        {
            // Delegates entirely to SetModelDirectory, which in turn sets both the model directory
            // and the scratch directory.
            SetModelDirectory(context, modelRef, connectionObject);       
        }

        //<summary>
        // This method uses the project system to set the Model Directory path.
        // Reconnect needs to be called before this method is invoked.
        //<summary>
        internal static void SetModelDirectory(IFullContext context, DataReference modelRef, SimulationConnection connectionObject)
        {
            try
            {
                // The system id is taken from the model reference's container and becomes the
                // folder name below the work directory.
                string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container);
                int modelId = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");
                SetModelDirectory2(context, connectionObject, modelId, systemId);
                // Each of the two setters catches its own exceptions, so a failure setting the
                // model directory does not stop the scratch directory; only a failure reading the
                // system id or ModelId here skips both.
                SetScratchSolutionDirectory(context, connectionObject, modelId);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }

        //<summary>
        // This method determines the model directory below the global addin work directory,
        // and then it calls the MeshingApplicationAPI method SetModelDirectory to
        // pass this information to the mechanical Meshing App.
        //<summary>
        internal static void SetModelDirectory2(IFullContext context, SimulationConnection connectionObject, int modelId, string systemId)
        {
            try
            {
                string modelDir = "";

                // The path is the MECH global addin work directory, a separator, and the system
                // id, so work directory W and system id SYS give W, separator, SYS; a null
                // systemId concatenates as empty, leaving W followed by a separator.
                modelDir += context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                modelDir += Path.DirectorySeparatorChar;
                modelDir += systemId;

                // The folder is created before the path is sent, so the meshing application
                // receives an existing directory; an exception while creating it also skips the
                // API call.
                if (!Directory.Exists(modelDir))
                    Directory.CreateDirectory(modelDir);

                connectionObject.MeshingApplicationApi.SetModelDirectory(modelId, modelDir);
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "*******ModelDirectory : " + modelDir);

            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());

            }
        }

        //<summary>
        // This method determines the Scratch Directory below the project directory,
        // and then it calls the MeshingApplicationAPI method SetScratchSolutionDirectory to
        // pass this information to the mechanical Meshing App.
        //<summary>
        internal static void SetScratchSolutionDirectory(IFullContext context, SimulationConnection connectionObject, int modelId)
        {
            try
            {
                string projectDir = context.Project.FileManager.GetProjectDirectoryPath();
                // Appends a separator only when the last one is not the final character: for
                // "/work/proj" (length 10) the last separator sits at 5, not 9, so one is added,
                // giving "/work/proj/_ProjectScratch"; "/work/proj/" has it at 10, equal to len,
                // so none is added; an empty path has both at -1 and yields just
                // "_ProjectScratch".
                int len = projectDir.Length - 1;
                int index = projectDir.LastIndexOf(Path.DirectorySeparatorChar);
                if (len != index)
                    projectDir += Path.DirectorySeparatorChar;
                projectDir += "_ProjectScratch";

                // Unlike the model directory, this scratch folder is only named and sent, never
                // created here.
                connectionObject.MeshingApplicationApi.SetScratchSolutionDirectory(modelId, projectDir);

                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "*******ScratchSolutionDirectory : " + projectDir);

            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());

            }
        }

        /// <summary>
        /// Builds and creates the same path as SetModelDirectory2 without contacting the meshing
        /// application; returns "" if the work directory lookup throws, or the built path if only
        /// the folder creation fails.
        /// </summary>
        internal static string GetModelDirectory2(IFullContext context, string systemId)
        {
            string modelDir = "";
            try
            {
                modelDir += context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                modelDir += Path.DirectorySeparatorChar;
                modelDir += systemId;
                
                if (!Directory.Exists(modelDir))
                    Directory.CreateDirectory(modelDir);

            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());

            }
            return modelDir;
        }

        /// <summary>
        /// Asks the file manager for the system's active addin directory under MECH and creates it
        /// if missing; returns "" only when that lookup throws, and the path unchecked if creation
        /// fails.
        /// </summary>
        internal static string GetProjectDirectory2(IFullContext context, string systemId)
        {
            string projDir = "";
            try
            {
                projDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                
                if (!Directory.Exists(projDir))
                    Directory.CreateDirectory(projDir);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());

            }
            return projDir;
        }

        /// <summary>
        /// Requires context to be IProtectedContext here, to circumvent the problem during project save.
        /// This method returns the dp0 based input directory.
        /// </summary>
        public static string GetDP0BasedDirectory(IProtectedContext context, string startingDir)
        {
            try
            {
                // Rebases startingDir from the design point directory that holds it onto the base
                // design point; the +1 skips the separator after that path, so with design point
                // directory D and startingDir D/SYS/MECH the subpath is SYS/MECH, combined with
                // dp0Dir and created if missing.
                string designPointMainDirectoryPath = context.Project.FileManager.GetDesignPointDirectoryFromFile(startingDir);
                // Substring throws when startingDir is not longer than the design point path, and
                // the handler then turns that into a null return.
                string subpath = startingDir.Substring(designPointMainDirectoryPath.Length + 1);               
                string dp0Dir = context.Project.FileManager.GetDesignPointDirectoryPath(context.Project.FileManager.BaseDesignPointDirectoryName, true);
                string rebaseToDp0Dir = Path.Combine(dp0Dir, subpath);
                // Path.Combine returns an empty string only when both parts are empty, which falls
                // through to the null return.
                if (!string.IsNullOrEmpty(rebaseToDp0Dir))
                {
                    if (!Directory.Exists(rebaseToDp0Dir))
                    {
                        Directory.CreateDirectory(rebaseToDp0Dir);
                    }
                    return rebaseToDp0Dir;
                }
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, string.Format("Unable to rebase directory {0} to dp0 directory, exception : {1}",startingDir, e.ToString()));
            }
            return null;
        }   

    }
    #endregion Directory Helper end

    #region Configuration file for DLLS
    /// <summary>
    /// Holds grouped settings read from "&lt;this assembly's file&gt;.config". The document element of
    /// that file is taken as the root, each child element of the root is a group, and each child of
    /// a group supplies its name and value attributes.
    /// </summary>
    internal static class DllConfiguration
    {
        /// <summary>
        /// Reads the file whose path is the executing assembly's module path plus ".config"; groups
        /// are overwritten by name but never cleared, so a second Load merges into what is already
        /// stored.
        /// </summary>
        internal static void Load()
        {
            try
            {
                System.Reflection.Assembly exec = System.Reflection.Assembly.GetExecutingAssembly();
                string exeConfigPath = exec.ManifestModule.FullyQualifiedName;

                exeConfigPath = exeConfigPath + ".config";
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver set, external references in the file, such as DTDs or external
                // entities, are not fetched while loading.
                doc.XmlResolver = null;
                doc.Load(exeConfigPath);
                // DocumentElement is the root element, so any XML declaration or leading
                // comment is skipped.
                System.Xml.XmlNode _configNode = doc.DocumentElement;

                // Each child of the root becomes a group keyed by its element name; a comment
                // directly under the root is not skipped and becomes an empty group named
                // "#comment", while inside a group only comments are skipped, so every other child
                // needs both attributes.
                foreach (System.Xml.XmlNode node in _configNode.ChildNodes)
                {
                    SettingsGroup settingsGroup = new SettingsGroup();
                    foreach (System.Xml.XmlNode setting in node.ChildNodes)
                    {
                        if (setting.NodeType == System.Xml.XmlNodeType.Comment)
                            continue;

                        System.Xml.XmlNode nameAttribute = setting.Attributes.GetNamedItem("name");
                        System.Xml.XmlNode valueAttribute = setting.Attributes.GetNamedItem("value");
                        // A missing attribute makes GetNamedItem return null and the Value access
                        // throw; the handler then ends the whole load, keeping only the groups
                        // stored before that point.
                        settingsGroup.AddSetting(nameAttribute.Value, valueAttribute.Value);
                    }
                    // A duplicate group name replaces the earlier group.
                    _config[node.Name] = settingsGroup;
                }

            }
            catch (Exception e)
            {
                // Errors go to the console rather than the addin trace, and groups never stored
                // simply make GetSetting return null later.
                Console.WriteLine("Error parsing dll configuration.");
                Console.WriteLine(e.ToString());
            }
        }


        /// <summary>
        /// Returns null for an unknown group, otherwise the answer for settingName comes from that
        /// group's own GetSetting; TryGetValue throws on a null groupName.
        /// </summary>
        internal static string GetSetting(string groupName, string settingName)
        {
            SettingsGroup groupToLookup = null;
            _config.TryGetValue(groupName, out groupToLookup);

            if (groupToLookup == null)
                return null;

            string value = groupToLookup.GetSetting(settingName);
            return value;
        }
   

        private static Dictionary<string, SettingsGroup> _config = new Dictionary<string, SettingsGroup>();
    }

    #endregion


}
