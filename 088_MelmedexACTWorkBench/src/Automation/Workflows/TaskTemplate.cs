/*
 * Wraps one template in the project data model, found by a DataIdentifier, as an object whose
 * properties read and write that template's entity properties. Almost every accessor first calls
 * TryGetTemplate, which turns the stored identifier into a live DataReference again on each
 * access. The accessor then calls GetEntityPropertyQuery or SetEntityPropertyCommand with a fixed
 * property key. When the template cannot be resolved, getters return a fallback (an empty string,
 * false, an empty list or null) and forwarding setters do nothing, so a missing template raises no
 * error. The only state is the identifier captured by the constructor, and there is no required
 * order of calls.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interop;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities.Sdk;
using Melmedex.Utilities;


namespace Melmedex.ACT.WorkBench.Automation.Workflows
{
    /// <summary>
    /// This is a lightweight wrapper for a task template in the project data model,
    /// exposed to the Workflow API.
    /// </summary>
    [Published]
    public class TaskTemplate : ACTMarshalByRefObject
    {
        #region Constructors
        /// <summary>
        /// Creates a wrapper for the template with the given data identifier.
        /// </summary>
        /// <param name="identifier"></param>
        public TaskTemplate(object identifier)
        {
            // The as cast leaves _id null when the argument is null or not a DataIdentifier, and
            // does not throw. Such a wrapper then fails every lookup, so all getters return their
            // fallbacks and every forwarding setter ignores writes.
            _id = identifier as DataIdentifier;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Read from the resolved reference's own Name member, not through a property query. The as
        /// cast yields null if Name is not a string, and a template that cannot be resolved gives
        /// an empty string.
        /// </summary>
        [Published]
        public string Name
        {
            get 
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return template.Name as string;
                }

                return string.Empty;
            }
            // Throws on every call, even when the template exists, so the name cannot be changed
            // through this wrapper.
            set { throw new NotSupportedException("Cannot set the Name property!."); }
        }


        /// <summary>
        /// The public name differs from the stored key: reads and writes go to the entity property
        /// ComponentTypeAbbreviation.
        /// </summary>
        [Published]
        public string TaskTypeAbbreviation
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                   // A stored value that is not a string comes back as null through the as cast,
                   // while a template that cannot be resolved gives an empty string, so callers
                   // can tell the two cases apart. The same holds for every string getter that
                   // follows.
                   return GetEntityPropertyQuery.InvokeAndWait(template, "ComponentTypeAbbreviation") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // When the template cannot be resolved the value is dropped without notice.
                    // The same holds for every forwarding setter below.
                    SetEntityPropertyCommand.InvokeAndWait(template, "ComponentTypeAbbreviation", value);
                }
            }
        }
        /// <summary>
        /// Reads and writes the DisplayName entity property, which is a separate path from the Name
        /// getter; setting this does not touch template.Name in this code.
        /// </summary>
        [Published]
        public string DisplayName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                   return GetEntityPropertyQuery.InvokeAndWait(template, "DisplayName") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DisplayName", value);
                }
            }
        }

        /// <summary>
        /// Forwards to the Solver key. The value given to the setter is sent as it is, including
        /// null, with no check here.
        /// </summary>
        [Published]
        public string Solver
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "Solver") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "Solver", value);
                }
            }
        }


        /// <summary>
        /// Boolean properties unbox the query result with a direct cast, so a stored null or a
        /// value that is not a bool raises an exception instead of returning false. False comes
        /// back only when the template itself cannot be resolved.
        /// </summary>
        [Published]
        public bool IsResults
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsResults");
                }
                return false;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsResults", value);
                }
            }
        }

        /// <summary>
        /// Same pattern as IsResults on the key IsShareable; a write passes the bool, boxed as
        /// object, to the set command.
        /// </summary>
        [Published]
        public bool IsShareable
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsShareable");
                }
                return false;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsShareable", value);
                }
            }
        }

        /// <summary>
        /// Key IsReplaceable. Each get and each set does its own template lookup, so reading and
        /// then writing costs two lookups as well as the query and the command.
        /// </summary>
        [Published]
        public bool IsReplaceable
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsReplaceable");
                }
                return false;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsReplaceable", value);
                }
            }
        }

        /// <summary>
        /// Key IsReplaceableWithSharing. It is held apart from IsReplaceable and IsShareable, and
        /// this wrapper does not keep the three consistent with one another.
        /// </summary>
        [Published]
        public bool IsReplaceableWithSharing
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsReplaceableWithSharing");
                }
                return false;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsReplaceableWithSharing", value);
                }
            }
        }

        /// <summary>
        /// Key IsDeletable. A template that cannot be resolved reads as false, which looks the same
        /// as a stored false.
        /// </summary>
        [Published]
        public bool IsDeletable
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsDeletable");
                }
                return false;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsDeletable", value);
                }
            }
        }

        /// <summary>
        /// Key IsPartialShareOnly, read and written like the other flags.
        /// </summary>
        [Published]
        public bool IsPartialShareOnly
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsPartialShareOnly");
                }
                return false;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsPartialShareOnly", value);
                }
            }
        }

        /// <summary>
        /// Key DontShareByDefault, forwarded without any conversion or negation in either
        /// direction.
        /// </summary>
        [Published]
        public bool DontShareByDefault
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "DontShareByDefault");
                }
                return false;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DontShareByDefault", value);
                }
            }
        }

        /// <summary>
        /// Key CreateAllProvidesConnectionsToNewSystem, forwarded unchanged in both directions.
        /// </summary>
        [Published]
        public bool CreateAllProvidesConnectionsToNewSystem
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "CreateAllProvidesConnectionsToNewSystem");
                }
                return false;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "CreateAllProvidesConnectionsToNewSystem", value);
                }
            }
        }

        /// <summary>
        /// The stored value must be exactly a List of List of Dictionary&lt;string, object&gt; for
        /// the as cast to succeed; any other shape reads as null. A template that cannot be
        /// resolved returns a new empty outer list, built on each such call and not linked to the
        /// template, so changes to it are not stored.
        /// </summary>
        [Published]
        public List<List<Dictionary<string, object>>> RequiredInputTypes
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "RequiredInputTypes") as List<List<Dictionary<string, object>>>;
                }
                return new List<List<Dictionary<string, object>>>();
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // The list is handed to the command as given; this code makes no copy before
                    // sending it.
                    SetEntityPropertyCommand.InvokeAndWait(template, "RequiredInputTypes", value);
                }
            }
        }

        /// <summary>
        /// Unlike the other list properties, the stored form here is a
        /// ComponentOutputTypeCollection. The getter unwraps its OutputTypes list, and the setter
        /// wraps the incoming list in a new collection before writing.
        /// </summary>
        [Published]
        public List<List<string>> OutputTypes
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    ComponentOutputTypeCollection result = GetEntityPropertyQuery.InvokeAndWait(template, "OutputTypes") as ComponentOutputTypeCollection;
                    // Three cases fall through to a fresh empty list: a template that cannot be
                    // resolved, a stored null, and a stored value that is not a
                    // ComponentOutputTypeCollection. So this getter's own fallback is never null.
                    if (result != null)
                        return result.OutputTypes;
                }
                return new List<List<string>>();
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // A new collection is built from the caller's list on every write, and that
                    // collection, not the raw list, is what goes to the OutputTypes key.
                    ComponentOutputTypeCollection result = new ComponentOutputTypeCollection(value);
                    SetEntityPropertyCommand.InvokeAndWait(template, "OutputTypes", result);
                }
            }
        }

        /// <summary>
        /// The stored shape must be a List of List of string, or the as cast gives null; a template
        /// that cannot be resolved gives a new empty list instead.
        /// </summary>
        [Published]
        public List<List<string>> EquivalentInputs
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "EquivalentInputs") as List<List<string>>;
                }
                return new List<List<string>>();
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "EquivalentInputs", value);
                }
            }
        }

        /// <summary>
        /// This and the later command and query name properties hold plain strings naming other
        /// commands or queries. This wrapper only stores and returns the names and never invokes
        /// them.
        /// </summary>
        [Published]
        public string CreatingCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "CreatingCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "CreatingCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key DeletingCommandName, using the same string pattern as CreatingCommandName.
        /// </summary>
        [Published]
        public string DeletingCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DeletingCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DeletingCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key UpdateCommandName, distinct from DataGroupUpdateCommandName below; each is held
        /// under its own key.
        /// </summary>
        [Published]
        public string UpdateCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "UpdateCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "UpdateCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key DataGroupUpdateCommandName, forwarded as a string.
        /// </summary>
        [Published]
        public string DataGroupUpdateCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DataGroupUpdateCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DataGroupUpdateCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key WillBePendingUponUpdateQueryName; a null assignment is passed on to the command
        /// unchanged.
        /// </summary>
        [Published]
        public string WillBePendingUponUpdateQueryName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "WillBePendingUponUpdateQueryName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "WillBePendingUponUpdateQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key WillBeUpdatedViaRsmQueryName. The literal passed to the query and the command is
        /// what chooses the entity property, so changing it changes which property is addressed.
        /// </summary>
        [Published]
        public string WillBeUpdatedViaRsmQueryName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "WillBeUpdatedViaRsmQueryName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "WillBeUpdatedViaRsmQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key RemoteSolvePermissionsQueryName, forwarded as a string.
        /// </summary>
        [Published]
        public string RemoteSolvePermissionsQueryName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "RemoteSolvePermissionsQueryName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "RemoteSolvePermissionsQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key EditorInitiatedRemoteUpdateInfoQueryName, forwarded as a string.
        /// </summary>
        [Published]
        public string EditorInitiatedRemoteUpdateInfoQueryName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "EditorInitiatedRemoteUpdateInfoQueryName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "EditorInitiatedRemoteUpdateInfoQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key RefreshCommandName, forwarded as a string.
        /// </summary>
        [Published]
        public string RefreshCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "RefreshCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "RefreshCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key DataSourceListChangedCommandName, forwarded as a string.
        /// </summary>
        [Published]
        public string DataSourceListChangedCommandName
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DataSourceListChangedCommandName") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DataSourceListChangedCommandName", value);
                }
            }
        }

        /// <summary>
        /// The public name uses Task, but the stored key is ComponentStatusQueryName, so the entity
        /// property must be addressed in the Component form.
        /// </summary>
        [Published]
        public string TaskStatusQueryName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ComponentStatusQueryName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ComponentStatusQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key DataGroupStatusQueryName, used as stored with no renaming.
        /// </summary>
        [Published]
        public string DataGroupStatusQueryName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DataGroupStatusQueryName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DataGroupStatusQueryName", value);
                }
            }
        }

        /// <summary>
        /// Maps to the stored key DuplicateComponentCommandName, again turning the public Task into
        /// Component.
        /// </summary>
        [Published]
        public string DuplicateTaskCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DuplicateComponentCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DuplicateComponentCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key DuplicateUserDataCommandName, kept as it is.
        /// </summary>
        [Published]
        public string DuplicateUserDataCommandName
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DuplicateUserDataCommandName") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DuplicateUserDataCommandName", value);
                }
            }
        }

        /// <summary>
        /// Maps to AvailableTransferComponents and is typed object. The getter returns the query
        /// result without a cast and the setter forwards any object, so no type check happens here;
        /// a template that cannot be resolved gives null.
        /// </summary>
        [Published]
        public object AvailableTransferTasks
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "AvailableTransferComponents");
                }
                return null;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "AvailableTransferComponents", value);
                }
            }
        }

        /// <summary>
        /// Key ReportContentCreationCommandName, forwarded as a string.
        /// </summary>
        [Published]
        public string ReportContentCreationCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ReportContentCreationCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ReportContentCreationCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key DesignPointReportContentCreationCommandName, held under its own key apart from
        /// ReportContentCreationCommandName.
        /// </summary>
        [Published]
        public string DesignPointReportContentCreationCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DesignPointReportContentCreationCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DesignPointReportContentCreationCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key CleanCommandName, forwarded as a string.
        /// </summary>
        [Published]
        public string CleanCommandName
        {
            get { 
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "CleanCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "CleanCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key ResetCommandName, forwarded as a string.
        /// </summary>
        [Published]
        public string ResetCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ResetCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ResetCommandName", value);
                }
            }
        }

        /// <summary>
        /// Key AboutToResetCommandName, held apart from ResetCommandName.
        /// </summary>
        [Published]
        public string AboutToResetCommandName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "AboutToResetCommandName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "AboutToResetCommandName", value);
                }
            }
        }

        /// <summary>
        /// Uses the Component form in both the public name and the key
        /// ComponentPropertyDataQueryName.
        /// </summary>
        [Published]
        public string ComponentPropertyDataQueryName
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ComponentPropertyDataQueryName") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ComponentPropertyDataQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key CanUseTransferDataQueryName, forwarded as a string.
        /// </summary>
        [Published]
        public string CanUseTransferDataQueryName
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "CanUseTransferDataQueryName") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "CanUseTransferDataQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key CanDuplicateQueryName, forwarded as a string.
        /// </summary>
        [Published]
        public string CanDuplicateQueryName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "CanDuplicateQueryName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "CanDuplicateQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key DuplicateGroup, read and written as a string.
        /// </summary>
        [Published]
        public string DuplicateGroup
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DuplicateGroup") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DuplicateGroup", value);
                }
            }
        }

        /// <summary>
        /// Key ComponentImageName, forwarded as a string.
        /// </summary>
        [Published]
        public string ComponentImageName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ComponentImageName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ComponentImageName", value);
                }
            }
        }

        /// <summary>
        /// Read-only through this wrapper. The getter forwards to the ValidationCodes key, while
        /// the setter throws even when the template exists.
        /// </summary>
        [Published]
        public string ValidationCodes
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ValidationCodes") as string;
                }
                return string.Empty;
            }
            set { throw new NotSupportedException("Cannot set the ValidationCodes property!"); }
        }

        /// <summary>
        /// Key DefaultTransferName, forwarded as a string.
        /// </summary>
        [Published]
        public string DefaultTransferName
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DefaultTransferName") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DefaultTransferName", value);
                }
            }
        }

        /// <summary>
        /// Flag on the key IncludeInPartialUpdate, using the same unboxing cast as the other bool
        /// properties.
        /// </summary>
        [Published]
        public bool IncludeInPartialUpdate
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IncludeInPartialUpdate");
                }
                return false;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IncludeInPartialUpdate", value);
                }
            }
        }

        /// <summary>
        /// Key RefreshAfterPartialUpdate, read with the bool unboxing cast.
        /// </summary>
        [Published]
        public bool RefreshAfterPartialUpdate
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "RefreshAfterPartialUpdate");
                }
                return false;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "RefreshAfterPartialUpdate", value);
                }
            }
        }

        /// <summary>
        /// Key ShowOptionToAlwaysBePartOfDpUpdate, read with the bool unboxing cast.
        /// </summary>
        [Published]
        public bool ShowOptionToAlwaysBePartOfDpUpdate
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "ShowOptionToAlwaysBePartOfDpUpdate");
                }
                return false;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ShowOptionToAlwaysBePartOfDpUpdate", value);
                }
            }
        }

        /// <summary>
        /// The public name keeps the Get prefix of the stored key
        /// GetEnvironmentForRsmDpUpdateQueryName. It is still a plain string property.
        /// </summary>
        [Published]
        public string GetEnvironmentForRsmDpUpdateQueryName
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "GetEnvironmentForRsmDpUpdateQueryName") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "GetEnvironmentForRsmDpUpdateQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key GetRemoteUpdateMonitorFilesQueryName, forwarded as a string.
        /// </summary>
        [Published]
        public string GetRemoteUpdateMonitorFilesQueryName
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "GetRemoteUpdateMonitorFilesQueryName") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "GetRemoteUpdateMonitorFilesQueryName", value);
                }
            }
        }

        /// <summary>
        /// Maps to SubComponents. Like AvailableTransferTasks, it passes through as an untyped
        /// object, with null when the template cannot be resolved.
        /// </summary>
        [Published]
        public object SubTasks
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "SubComponents");
                }
                return null;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "SubComponents", value);
                }
            }
        }

        /// <summary>
        /// Maps to the stored key SubComponentStatusQueryName.
        /// </summary>
        [Published]
        public string SubTaskStatusQueryName
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "SubComponentStatusQueryName") as string;
                }
                return string.Empty;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "SubComponentStatusQueryName", value);
                }
            }
        }

        /// <summary>
        /// Key IsDisabled. A template that cannot be resolved reads as false, the same as a stored
        /// false.
        /// </summary>
        [Published]
        public bool IsDisabled
        {
            get {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsDisabled");
                }
                return false;
            }
            set {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsDisabled", value);
                }
            }
        }

        /// <summary>
        /// Key IsAim, read with the bool unboxing cast.
        /// </summary>
        [Published]
        public bool IsAim
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsAim");
                }
                return false;
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsAim", value);
                }
            }
        }

        /// <summary>
        /// Returns the DataReference found by TryGetTemplate, giving callers direct access to the
        /// underlying entity. It is looked up again on each read, so each read reflects that moment
        /// and gives null once the reference is not alive.
        /// </summary>
        [Published]
        public object InternalObject
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return template;
                }
                return null;
            }
            // Always throws. The wrapped entity is fixed by the identifier given to the
            // constructor.
            set { throw new NotSupportedException("Cannot set the InternalObject property!"); }
        }

        #endregion
        #region Private Member Fields

        /// <summary>
        /// Turns _id into its current DataReference on every call, with no caching, by passing the
        /// identifier's string form to GetDataEntityQuery. It succeeds only when the result is a
        /// DataReference whose IsAlive is true. A null _id, a result of another type, a reference
        /// that is not alive, or an exception all give false, with template set to null. For
        /// example, if the lookup returns a reference whose IsAlive is false, Solver returns an
        /// empty string and a write to Solver is dropped.
        /// </summary>
        private bool TryGetTemplate(out DataReference template)
        {
            if (_id != null)
            {
                try
                {
                    // The ToString result of the identifier is the lookup key, so whatever text
                    // DataIdentifier produces is what the query receives.
                    object t = GetDataEntityQuery.InvokeAndWait(_id.ToString());
                    DataReference template2 = t as DataReference;
                    // Both checks are needed. The as cast filters out null and results of other
                    // types, and IsAlive rejects a reference that reports itself as not alive.
                    if (template2 != null && template2.IsAlive)
                    {
                        template = template2;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Only exceptions from the lookup are caught here. They are logged at Debug
                    // visibility and then fall through to the false result. Exceptions from the
                    // later property query or command in each accessor are not caught by this
                    // method and reach the caller.
                    Melmedex.ACT.Core.Messages.Log.WriteError("Task Group template no longer exists!", ex, LogMessageVisibility.Debug);
                }
            }
            // The out parameter must be assigned on every path, so the failure path sets it to
            // null explicitly.
            template = null;
            return false;
        }

        /// <summary>
        /// The only field. It is set once in the constructor, never changed afterwards, and may be
        /// null.
        /// </summary>
        private DataIdentifier _id;

        #endregion

    }

}
