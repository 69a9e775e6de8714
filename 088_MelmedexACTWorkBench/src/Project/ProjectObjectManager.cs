/*
 * Keeps a two-way map between the integer ids of bound entities and the string ids of project
 * schematic tasks, and turns solver definitions into system templates registered with the project
 * schematic. The bind and unbind calls work out a task's string id and keep both dictionaries as
 * mirrors through RegisterIds and the unregister helpers. Save writes the integer-to-string map,
 * and Resume rebuilds both maps from it. Solver templates that arrive while the add-in is still
 * loading are queued in _systemToRegister and reach the schematic only when RegisterAllSystems is
 * called later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core.Application.DataModel;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

using Melmedex.Utilities;

namespace Melmedex.ACT.WorkBench.Project
{
    /// <summary>
    /// The object manager for <see cref="SimEntity">SimEntity</see> types.
    /// </summary>
    ///
    /// <notextended />
    internal class ProjectObjectManager : IObjectManager
    {
        /// <summary>
        /// Forward map from integer id to string id, and the only map that Save writes.
        /// </summary>
        readonly Dictionary<int, string> _actIdToAppId = new Dictionary<int, string>();
        /// <summary>
        /// Reverse of _actIdToAppId; RegisterIds and the unregister helpers keep each pair present
        /// in both maps.
        /// </summary>
        readonly Dictionary<string, int> _appIdToActId = new Dictionary<string, int>();
        #region Internal helper methods
        /// <summary>
        /// Returns the integer id bound to the string, or -1 when the string is null, empty or not
        /// bound; with "T1" bound to 4, "T1" gives 4 and "T2" gives -1.
        /// </summary>
        internal int GetActIDForAppID(string appID)
        {
            if (!string.IsNullOrEmpty(appID) && _appIdToActId.ContainsKey(appID))
            {
                return _appIdToActId[appID];
            }
            return -1;
        }

        /// <summary>
        /// Returns the string bound to the integer id, or string.Empty for a negative or unbound
        /// id, so callers test for an empty result rather than null.
        /// </summary>
        internal string GetAppIDForActID(int actID)
        {
            if (actID > -1 && _actIdToAppId.ContainsKey(actID))
            {
                return _actIdToAppId[actID];
            }
            return string.Empty;
        }
        #endregion

        #region IObjectManager Members
        /// <summary>
        /// Gets the supported simulation objects.
        /// </summary>
        public IEnumerable<Type> SupportedObjects
        {
            // A new list is built on each read and holds exactly two types, the solver type and
            // the schematic task type, so a caller changing it has no effect here.
            get
            {
                return new List<Type>()
                {
                    typeof(ACT.Core.SimData.SimSolver),
                    typeof(ACT.WorkBench.Schematic.Task)
                };
            }
        }

        /// <summary>
        /// Template file paths waiting for RegisterAllSystems, each with a flag that is true when
        /// the file is a generated temp file to delete after registering.
        /// </summary>
        readonly Dictionary<string, bool> _systemToRegister = new Dictionary<string, bool>();

        /// <summary>
        /// Registers the object definition.
        /// </summary>
        /// <param name="definition">The <see cref="SimDataDefinition">SimDataDefinition</see>.</param>
        public void RegisterObjectDefinition(SimDataDefinition definition)
        {
            // Only solver definitions produce templates; definitions of any other type pass
            // through with no effect.
            if (definition.ObjectType == typeof(ACT.Core.SimData.SimSolver))
            {
                var solverdef = (ACT.Core.SimData.SimDataSolverDefinition)definition;
                string icon = definition.Icon;
                if (string.IsNullOrEmpty(icon))
                    icon = "static_structural";
                // The optional system_template attribute is resolved against the extension's
                // install folder, and a path to a file that doesn't exist counts as no template,
                // so the XML is generated instead.
                string systemtemplate = definition.CustomAttributes.GetStringValue("system_template");
                if (!string.IsNullOrWhiteSpace(systemtemplate))
                {
                    var finfo = new System.IO.FileInfo(System.IO.Path.Combine(definition.Extension.InstallDir, systemtemplate));
                    systemtemplate = finfo.Exists ? finfo.FullName : null;
                }
                else systemtemplate = null;

                var delete = false;

                // Without a usable template file, a system template is written to a new temp file
                // flagged for deletion; each caption, name and enum text goes through
                // SecurityElement.Escape so quotes, ampersands or angle brackets in them can't
                // break the XML.
                if (systemtemplate == null)
                {
                    systemtemplate = ApplicationConfiguration.DefaultConfiguration.GetTempFileName(false);
                    delete = true;
                    StreamWriter writer = new StreamWriter(systemtemplate, false);
                    writer.WriteLine("<AddinTemplates>");
                    writer.WriteLine("    <Systems>");
                    writer.WriteLine("        <System Caption=\"" + System.Security.SecurityElement.Escape(definition.Caption) +
                            "\" Id=\"" + System.Security.SecurityElement.Escape(definition.Name) +
                                "\" Image=\"" + System.Security.SecurityElement.Escape(icon) + "\" SystemTemplateId =\"Mechanical System\" Beta=\"false\" Abbreviation=\"SYS\" ValidationCode=\"ANSYSLI_CAP_MECH\" ToolboxGroup=\"" + System.Security.SecurityElement.Escape(Convert.ToString(solverdef.ToolBox)) + "\" LastComponent=\"SimulationResultsCellTemplate_$(AttributeCombination)\">");
                    writer.WriteLine("            <Property Name=\"AnalysisType\">" + System.Security.SecurityElement.Escape(Convert.ToString(solverdef.Analysis)) + "</Property>");
                    writer.WriteLine("            <Property Name=\"PhysicsType\">" + System.Security.SecurityElement.Escape(Convert.ToString(solverdef.Physics)) + "</Property>");
                    // The solver type joins the definition name and the extension name with "@"; a
                    // definition "MySolver" in extension "Ext" gives "MySolver@Ext".
                    writer.WriteLine("            <Property Name=\"SolverType\">" + System.Security.SecurityElement.Escape(definition.Name + "@" + definition.Extension.Name) + "</Property>");
                    writer.WriteLine("            <Property Name=\"PhysicsTypeDisplayString\">" + System.Security.SecurityElement.Escape(Convert.ToString(solverdef.Physics)) + "</Property>");
                    writer.WriteLine("            <Property Name=\"AnalysisTypeDisplayString\">" + System.Security.SecurityElement.Escape(Convert.ToString(solverdef.Analysis)) + "</Property>");
                    writer.WriteLine("            <Property Name=\"SolverTypeDisplayString\">" + System.Security.SecurityElement.Escape(definition.Name + "@" + definition.Extension.Name) + "</Property>");
                    writer.WriteLine("            <Property Name=\"AddinRegistryName\">AAPWBAddin</Property>");
                    writer.WriteLine("            <AdditionalInputs ComponentTemplateId=\"SimulationModelCellTemplate\">");
                    writer.WriteLine("              <OptionalInput MaxNumberOfInputs=\"-1\" CommonSources=\"\">GeneralTransfer</OptionalInput>");
                    writer.WriteLine("            </AdditionalInputs>");
                    writer.WriteLine("            <AdditionalInputs ComponentTemplateId=\"SimulationSetupCellTemplate_$(AttributeCombination)\">");
                    writer.WriteLine("              <OptionalInput MaxNumberOfInputs=\"-1\" CommonSources=\"\">GeneralTransfer</OptionalInput>");
                    writer.WriteLine("            </AdditionalInputs>");
                    writer.WriteLine("            <AdditionalInputs ComponentTemplateId=\"SimulationSolutionCellTemplate_$(AttributeCombination)\">");
                    writer.WriteLine("              <OptionalInput MaxNumberOfInputs=\"-1\" CommonSources=\"\">GeneralTransfer</OptionalInput>");
                    writer.WriteLine("            </AdditionalInputs>");
                    writer.WriteLine("        </System>");
                    writer.WriteLine("    </Systems>");
                    writer.WriteLine("</AddinTemplates>");
                    writer.Close();
                }
                // Any exception from queueing or registering is caught and dropped, so a failing
                // template does not stop the definition from loading, and the delete step below
                // still runs.
                try
                {
                    // while the add-in is loading, templates are registered later in RegisterAllSystems
                    if (Addin.Loading)
                    {
                        // Dictionary.Add throws for a path that is already queued; that throw ends
                        // in the empty catch, so a repeated path is queued only once and keeps its
                        // first flag.
                        _systemToRegister.Add(systemtemplate, delete);
                        // The queue now owns the temp file, so it must survive until
                        // RegisterAllSystems has registered and deleted it.
                        delete = false;
                    }
                    else
                    {
                        // Once loading is over, the template is registered at once, and the
                        // schematic's static container then reloads its templates from the
                        // repository.
                        TemplatesProcessor.RegisterTemplate(Addin._context, Melmedex.Simulation.Core.Addin.SystemHandler, systemtemplate);
                        UpdateTemplatesFromRepositoryCommand.InvokeAndWait(
                            Melmedex.Core.Commands.CurrentContext.AsCommandContext, ((IExecutionContext)Melmedex.Core.Commands.CurrentContext.AsCommandContext).Project.GetStaticContainer(CreateSchematicCommand.StaticID));
                    }
                }
                catch
                {

                }
                // The generated file is needed only during registration; queued files and files
                // from the install folder are not deleted here.
                if (delete)
                {
                    File.Delete(systemtemplate);
                }
            }
        }

        /// <summary>
        /// Unregisters the object definition.
        /// </summary>
        /// <param name="definition">The <see cref="SimDataDefinition">SimDataDefinition</see>.</param>
        public void UnregisterObjectDefinition(SimDataDefinition definition)
        {
            // Mirrors RegisterObjectDefinition: only solver definitions are handled, and the
            // definition name serves as the template id.
            if (definition.ObjectType == typeof(ACT.Core.SimData.SimSolver))
            {
                var solverdef = (Melmedex.ACT.Core.SimData.SimDataSolverDefinition)definition;
                // The four calls run in order, and the first exception skips the rest and is
                // dropped without reaching the caller.
                try
                {
                    GetTemplateQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, solverdef.Name, null);
                    TemplatesProcessor.UnregisterTemplate(Addin._context, Melmedex.Simulation.Core.Addin.SystemHandler, solverdef.Name);
                    DeleteTemplateCommand.InvokeAndWait(solverdef.Name, null);
                    UpdateTemplatesFromRepositoryCommand.InvokeAndWait(
                                Melmedex.Core.Commands.CurrentContext.AsCommandContext, ((IExecutionContext)Melmedex.Core.Commands.CurrentContext.AsCommandContext).Project.GetStaticContainer(CreateSchematicCommand.StaticID));
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Registers every queued template, deletes the temp ones, then reloads the schematic's
        /// templates once for the whole batch; with an empty queue it returns before touching the
        /// schematic.
        /// </summary>
        public void RegisterAllSystems()
        {
            if (!_systemToRegister.Any())
                return;

            // The loop walks a ToList snapshot because it removes entries as it goes, and removing
            // from a Dictionary while enumerating it throws.
            foreach (var item in _systemToRegister.ToList())
            {
                TemplatesProcessor.RegisterTemplate(Addin._context, Melmedex.Simulation.Core.Addin.SystemHandler, item.Key);
                if (item.Value)
                {
                    File.Delete(item.Key);
                }
                // An entry leaves the queue only after its own registration, and deletion where
                // flagged, have completed.
                _systemToRegister.Remove(item.Key);
            }
            UpdateTemplatesFromRepositoryCommand.InvokeAndWait(
                Melmedex.Core.Commands.CurrentContext.AsCommandContext, ((IExecutionContext)Melmedex.Core.Commands.CurrentContext.AsCommandContext).Project.GetStaticContainer(CreateSchematicCommand.StaticID));
            // Clearing the list makes a second call a no-op. If a registration throws, the entries
            // not yet registered are kept and the next call retries them.
            _systemToRegister.Clear();
        }

        #endregion

        #region IObjectBinder Members

        /// <summary>
        /// Binds a pair in both maps and replaces any earlier pair of either id; with 5↔"A" and
        /// 7↔"B" bound, RegisterIds(5, "B") drops "A"→5 and 7→"B", leaving only 5↔"B" in both maps.
        /// </summary>
        internal void RegisterIds(int actId, string appId)
        {
            // Earlier partner entries of either id are removed first, so the maps stay mirrors.
            string oldAppId;
            if (_actIdToAppId.TryGetValue(actId, out oldAppId))
                _appIdToActId.Remove(oldAppId);
            int oldActId;
            if (_appIdToActId.TryGetValue(appId, out oldActId))
                _actIdToAppId.Remove(oldActId);
            _actIdToAppId[actId] = appId;
            _appIdToActId[appId] = actId;
        }
        /// <summary>
        /// Each key is removed from its own map with no check that the two were paired; if 3 is
        /// bound to "X" and the call is (3, "Y"), the 3 entry goes but "X"→3 stays in the reverse
        /// map.
        /// </summary>
        internal void UnregisterIds(int actId, string appId)
        {
            if (_actIdToAppId.ContainsKey(actId))
            {
                _actIdToAppId.Remove(actId);
            }
            if (_appIdToActId.ContainsKey(appId))
            {
                _appIdToActId.Remove(appId);
            }
        }

        /// <summary>
        /// Binding an entity to a new object is not supported.
        /// </summary>
        /// <param name="entity">The <see cref="SimEntity">SimEntity</see>.</param>
        /// <param name="parent">The parent application object (if applicable).</param>
        /// <param name="location">The <see cref="ObjectLocationEnum">ObjectLocationEnum</see>.</param>
        public void BindEntityWithNewObject(SimEntity entity, object parent, ObjectLocationEnum location)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Binds the object to an entity and associates it with an object if necessary.
        /// </summary>
        /// <param name="entity">The <see cref="SimEntity">SimEntity</see>.</param>
        public void BindEntityWithExistingObject(SimEntity entity)
        {
            // Only schematic tasks are tracked; any other entity leaves both maps unchanged.
            if (entity is ACT.WorkBench.Schematic.Task)
            {
                string appID = "";
                var task = entity as ACT.WorkBench.Schematic.Task;
                // The string id is the name of the task's data container reference when there is
                // one, otherwise the task's own name; UnbindEntity(SimEntity) works it out the
                // same way, so it targets the same pair.
                var dcref = task.InternalObject as Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;

                if (dcref != null)
                {
                    appID = dcref.Name;
                }
                else
                {
                    appID = task.Name;
                }
                RegisterIds(entity.Id, appID);
            }
        }

        /// <summary>
        /// Binds the object to an entity and associates it with the application object.
        /// </summary>
        /// <param name="entity">The <see cref="SimEntity">SimEntity</see>.</param>
        /// <param name="applicationObject">The application object.</param>
        public void BindEntityWithExistingObject(SimEntity entity, object applicationObject)
        {
            if (entity is ACT.WorkBench.Schematic.Task)
            {
                string appID = "";
                var task = entity as ACT.WorkBench.Schematic.Task;
                // Here the string id comes from the passed application object; when that isn't a
                // DataContainerReference, the entity is bound to the empty string and the task's
                // name is not used.
                var dcref = applicationObject as Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;

                if (dcref != null)
                {
                    appID = dcref.Name;
                }
                RegisterIds(entity.Id, appID);
            }
        }

        /// <summary>
        /// Unbinds the object from the specified entity.
        /// </summary>
        /// <param name="entity">The <see cref="SimEntity">SimEntity</see>.</param>
        public void UnbindEntity(SimEntity entity)
        {
            if (entity is ACT.WorkBench.Schematic.Task)
            {
                string appID = "";
                var task = entity as ACT.WorkBench.Schematic.Task;
                var dcref = task.InternalObject as Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;
                if (dcref != null)
                {
                    appID = dcref.Name;
                }
                else appID = task.Name;

                // If the id worked out now differs from the one bound earlier, the earlier reverse
                // entry stays, since UnregisterIds removes both keys independently.
                UnregisterIds(entity.Id, appID);
            }
        }

        /// <summary>
        /// Unbinds the object from the specified ACT ID.
        /// </summary>
        /// <param name="actID">The ACT ID.</param>
        public void UnbindEntity(int actID)
        {
            UnregisterId(actID);
        }

        /// <summary>
        /// Unbinds the object from the specified application ID.
        /// </summary>
        /// <param name="appID">The application ID.</param>
        public void UnbindEntity(string appID)
        {
            UnregisterId(appID);
        }
        /// <summary>
        /// Removes the pair keyed by an integer id; the reverse entry is removed only when it still
        /// points back to this id, so a string already rebound to another id keeps its binding.
        /// </summary>
        internal void UnregisterId(int actId)
        {
            string appID = "";
            if (_actIdToAppId.ContainsKey(actId))
            {
                appID = _actIdToAppId[actId];
            }
            _actIdToAppId.Remove(actId);
            // If the act id is unknown, appID stays empty and no reverse entry is removed unless
            // "" was itself bound to this act id.
            if (_appIdToActId.ContainsKey(appID) && _appIdToActId[appID] == actId)
            {
                _appIdToActId.Remove(appID);
            }
        }
        /// <summary>
        /// Removes the pair keyed by a string; for an unknown string actID stays -1, so only an
        /// entry bound to -1 could leave the forward map, and a null string throws
        /// ArgumentNullException from the dictionary.
        /// </summary>
        internal void UnregisterId(string appId)
        {
            int actID = -1;
            if (_appIdToActId.ContainsKey(appId))
            {
                actID = _appIdToActId[appId];

            }
            _appIdToActId.Remove(appId);
            if (_actIdToAppId.ContainsKey(actID))
            {
                _actIdToAppId.Remove(actID);
            }
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// Saves bound object info to state.
        /// </summary>
        /// <param name="writer">A <see cref="System.IO.BinaryWriter">System.IO.BinaryWriter</see> instance.</param>
        public void Save(System.IO.BinaryWriter writer)
        {
            // Layout is an Int32 version of 1, an Int32 count, then per pair an Int32 id and a
            // length-prefixed string; one pair 3↔"X" writes 1, 1, 3, "X", and the reverse map is
            // left for Resume to rebuild.
            writer.Write(1); // version
            writer.Write(_actIdToAppId.Count);
            foreach (var item in _actIdToAppId)
            {
                writer.Write(item.Key);
                writer.Write(item.Value);
            }
        }

        /// <summary>
        /// Restores bound object info from state.
        /// </summary>
        /// <param name="reader">A <see cref="System.IO.BinaryReader">System.IO.BinaryReader</see> instance.</param>
        public void Resume(System.IO.BinaryReader reader)
        {
            // Any version other than 1 returns before the maps are cleared, so the current
            // bindings stay and the rest of the stream is left unread.
            var version = reader.ReadInt32();
            if (version < 1)
            {
                // safest thing to do - don't resume the state - it'll be invalid!
                return;
            }
            else if (version > 1)
            {
                // future version that this class doesn't know what to do with
                return;
            }
            // Clearing both maps first makes Resume replace the current bindings rather than merge
            // into them.
            _actIdToAppId.Clear();
            _appIdToActId.Clear();
            var count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var idActKey = reader.ReadInt32();
                var idAppVal = reader.ReadString();
                // Going through RegisterIds rebuilds the reverse map along with the forward one.
                RegisterIds(idActKey, idAppVal);
            }
        }
        #endregion
    }
}
