/*
 * Exposes one task group template from the workbench data model as a published scripting object
 * that holds only the template's identifier. Every property read and write first calls
 * TryGetTemplate, which looks the entity up afresh by that identifier and treats a missing, dead
 * or failing lookup as absent. Reads then fetch one named entity property and convert it, falling
 * back to an empty string, an empty collection or false when the template is absent. Writes push
 * the value through SetEntityPropertyCommand and do nothing when it is absent. Task template
 * members are translated between DataReference lists and TaskTemplate wrappers from the schematic
 * manager's wrapper store.
 */
using Melmedex.ACT.WorkBench;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using System;
using System.Collections.Generic;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.WorkBench.Automation.Workflows
{
    /// <summary>
    /// Keeps no template values of its own. Because every access queries the data model again, two
    /// reads can differ if the entity changes between them. A wrapper whose entity has gone returns
    /// defaults instead of failing.
    /// </summary>
    [Published]
    public class TaskGroupTemplate : ACTMarshalByRefObject
    {
        #region Internal members

        // The id of the task group template
        private DataIdentifier _id;
        #endregion

        #region Constructor

        /// <summary>
        /// The binding constructor
        /// </summary>
        /// <param name="identifier"></param>
        public TaskGroupTemplate(object identifier)
        {
            // The as cast leaves _id null for null or for any identifier that is not a
            // DataIdentifier, and it raises no exception here. TryGetTemplate then always fails,
            // so every getter returns its default and every setter does nothing.
            _id = identifier as DataIdentifier;
        }

        #endregion

        #region Template Properties

        /// <summary>
        /// The name of this task group template
        /// </summary>
        [Published]
        public string Name
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // Unlike every other property, Name is read straight from the DataReference
                    // rather than through GetEntityPropertyQuery.
                    return template.Name;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Name is read-only for scripts. Assigning any value, even the current one,
                // throws.
                throw new NotSupportedException("Cannot set the Name property!.");
            }
        }

        /// <summary>
        /// The category of this task group template
        /// </summary>
        [Published]
        public string Category
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // The result is cast with as, so a stored value that is not a string reads as
                    // null rather than throwing. Only a missing template gives string.Empty.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "Category") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // All setters share one rule: when the template cannot be found, the
                    // assignment is dropped without error. Only a lookup that threw leaves a
                    // trace, in the log written by TryGetTemplate.
                    SetEntityPropertyCommand.InvokeAndWait(template, "Category", value);
                }
            }
        }

        /// <summary>
        /// The task group type of this task group template
        /// </summary>
        [Published]
        public string TaskGroupType
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // The scripting name TaskGroupType maps to the entity property "SystemType". A
                    // rename on either side must keep this pairing, and the setter uses the same
                    // key.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "SystemType") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "SystemType", value);
                }
            }
        }

        /// <summary>
        /// The task group type abbreviation of this task group template
        /// </summary>
        [Published]
        public string TaskGroupTypeAbbreviation
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // Reads "SystemTypeAbbreviation", which sits beside the "SystemType" key used
                    // by TaskGroupType.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "SystemTypeAbbreviation") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "SystemTypeAbbreviation", value);
                }
            }
        }

        /// <summary>
        /// The display name of this task group template
        /// </summary>
        [Published]
        public string DisplayName
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // The key "DisplayName" is a separate entity property from the "DisplayText"
                    // key behind HeaderText.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DisplayName") as string;
                }
                else
                {
                    return string.Empty;
                }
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
        /// The toolbox group of this task group template
        /// </summary>
        [Published]
        public string ToolboxGroup
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // Same read pattern as the other string properties, keyed by "ToolboxGroup".
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ToolboxGroup") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ToolboxGroup", value);
                }
            }
        }

        /// <summary>
        /// The image name of this task group template
        /// </summary>
        [Published]
        public string ImageName
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ImageName") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ImageName", value);
                }
            }
        }

        /// <summary>
        /// The list of physics this task group template uses
        /// </summary>
        [Published]
        public List<string> Physics
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // A missing template yields a fresh empty list. A stored value that is not a
                    // List<string> yields null through the as cast, so callers can see either.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "Physics") as List<string>;
                }
                else
                {
                    // A new list is built on each call, so adding items to it changes nothing in
                    // the data model; only assigning the property writes back.
                    return new List<string>();
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "Physics", value);
                }
            }
        }

        /// <summary>
        /// The analysis type of this task group template
        /// </summary>
        [Published]
        public string AnalysisType
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // Keyed by "AnalysisType", with the same empty-string fallback as the other
                    // text properties.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "AnalysisType") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "AnalysisType", value);
                }
            }
        }

        /// <summary>
        /// The Help Id of this task group template
        /// </summary>
        [Published]
        public string TaskGroupHelpId
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // TaskGroupHelpId maps to "SystemHelpId", with the same System prefix as the
                    // key behind TaskGroupType.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "SystemHelpId") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "SystemHelpId", value);
                }
            }
        }

        /// <summary>
        /// The tooltip help Id of this task group template
        /// </summary>
        [Published]
        public string ToolTipHelpId
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ToolTipHelpId") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ToolTipHelpId", value);
                }
            }
        }

        /// <summary>
        /// The tooltip help text of this task group template
        /// </summary>
        [Published]
        public string ToolTipText
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ToolTipText") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ToolTipText", value);
                }
            }
        }

        /// <summary>
        /// The header text of this task group template
        /// </summary>
        [Published]
        public string HeaderText
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // HeaderText is stored under "DisplayText", not under a key of its own name.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "DisplayText") as string;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "DisplayText", value);
                }
            }
        }

        /// <summary>
        /// A flag indicating if this task group template has a definition that is parametric
        /// </summary>
        [Published]
        public bool IsParametric
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // The object is unboxed with a direct cast, not an as cast, so the stored
                    // value must be a boolean for the read to succeed. false comes back only when
                    // the template is missing.
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsParametric");
                }
                else
                {
                    return false;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsParametric", value);
                }
            }
        }

        /// <summary>
        /// The list of solver this task group template uses
        /// </summary>
        [Published]
        public List<string> Solver
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // Same shape as Physics: a missing template gives an empty list, and a value
                    // of another type gives null.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "Solver") as List<string>;
                }
                else
                {
                    return new List<string>();
                }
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
        /// The list of task templates that make up this task group template
        /// </summary>
        [Published]
        public List<List<TaskTemplate>> TaskTemplates
        {
            get
            {
                // The result starts empty, so a missing template gives an empty outer list rather
                // than null.
                List<List<TaskTemplate>> list = new List<List<TaskTemplate>>();
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // "Components" is a list of lists, and both the outer order and each inner
                    // order are kept. For example, [[a, b], [c]] becomes two inner lists: one with
                    // wrappers for a and b, then one with a wrapper for c.
                    List<List<DataReference>> taskTemplates = GetEntityPropertyQuery.InvokeAndWait(template, "Components") as List<List<DataReference>>;

                    foreach (List<DataReference> innertaskTemplateList in taskTemplates)
                    {
                        List<TaskTemplate> taskTemlpateList = new List<TaskTemplate>();
                        foreach (DataReference taskTemplate in innertaskTemplateList)
                        {
                            // Each DataReference becomes a TaskTemplate wrapper taken from the
                            // schematic manager's wrapper store, with its DataIdentifier passed as
                            // both arguments.
                            taskTemlpateList.Add(Addin.SchematicManager._wrappers.GetWrapper<TaskTemplate>(taskTemplate.DataIdentifier, taskTemplate.DataIdentifier));
                        }
                        list.Add(taskTemlpateList);
                    }
                }
                return list;
            }
            set
            {
                // The conversion runs before the template lookup, so the whole value is walked
                // even when the write is then dropped.
                List<List<DataReference>> taskTemplateList = new List<List<DataReference>>();
                foreach (List<TaskTemplate> innertaskGroupList in value)
                {
                    List<DataReference> taskList = new List<DataReference>();
                    foreach (TaskTemplate task in innertaskGroupList)
                    {
                        // Each wrapper contributes its InternalObject. The as cast puts null into
                        // the inner list for any wrapper whose InternalObject is not a
                        // DataReference.
                        taskList.Add(task.InternalObject as DataReference);
                    }
                    taskTemplateList.Add(taskList);
                }
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // The rebuilt nested list is sent as the whole "Components" value in one
                    // command, with the same row grouping as the input.
                    SetEntityPropertyCommand.InvokeAndWait(template, "Components", taskTemplateList);
                }
            }
        }

        /// <summary>
        /// The list of task names that make up this task group template
        /// </summary>
        [Published]
        public List<string> TaskNames
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // TaskNames reads "ComponentNames", a separate property from "Components".
                    // Nothing in this class keeps the two in step when either is set.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "ComponentNames") as List<string>;
                }
                else
                {
                    return new List<string>();
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "ComponentNames", value);
                }
            }
        }

        /// <summary>
        /// The list of task templates that are excluded from this task group template
        /// </summary>
        [Published]
        public List<TaskTemplate> ExcludedTaskTemplates
        {
            get
            {
                List<TaskTemplate> list = new List<TaskTemplate>();
                DataReference templateReference;
                if (TryGetTemplate(out templateReference))
                {
                    // "ExcludedComponentTemplates" is a flat list, so the result is one level
                    // deep, unlike TaskTemplates.
                    List<DataReference> tasksTemplates = GetEntityPropertyQuery.InvokeAndWait(templateReference, "ExcludedComponentTemplates") as List<DataReference>;
                    foreach (DataReference taskTemplate in tasksTemplates)
                    {
                        // Wrapping is done the same way as in TaskTemplates, one wrapper per
                        // reference, in stored order.
                        list.Add(Addin.SchematicManager._wrappers.GetWrapper<TaskTemplate>(taskTemplate.DataIdentifier, taskTemplate.DataIdentifier));
                    }
                }
                return list;
            }
            set
            {
                // Unlike the TaskTemplates setter, the conversion here runs only after the
                // template has been found.
                List<DataReference> requiredTaskTemplates = new List<DataReference>();
                DataReference templateReference;
                if (TryGetTemplate(out templateReference))
                {
                    foreach (TaskTemplate task in value)
                    {
                        requiredTaskTemplates.Add(task.InternalObject as DataReference);
                    }
                    // The converted flat list is sent as the full "ExcludedComponentTemplates"
                    // value.
                    SetEntityPropertyCommand.InvokeAndWait(templateReference, "ExcludedComponentTemplates", requiredTaskTemplates);
                }
            }
        }

        /// <summary>
        /// The list of task templates that this task group template is reliant on
        /// </summary>
        [Published]
        public List<TaskTemplate> RequiredTaskTemplates
        {
            get
            {
                List<TaskTemplate> list = new List<TaskTemplate>();
                DataReference templateReference;
                if (TryGetTemplate(out templateReference))
                {
                    // Reads "RequiredComponentTemplates", which is flat like the excluded list and
                    // is turned into wrappers in stored order.
                    List<DataReference> tasksTemplates = GetEntityPropertyQuery.InvokeAndWait(templateReference, "RequiredComponentTemplates") as List<DataReference>;
                    foreach (DataReference taskTemplate in tasksTemplates)
                    {
                        list.Add(Addin.SchematicManager._wrappers.GetWrapper<TaskTemplate>(taskTemplate.DataIdentifier, taskTemplate.DataIdentifier));
                    }
                }
                return list;
            }
            set
            {
                List<DataReference> requiredTaskTemplates = new List<DataReference>();
                DataReference templateReference;
                if (TryGetTemplate(out templateReference))
                {
                    foreach (TaskTemplate task in value)
                    {
                        requiredTaskTemplates.Add(task.InternalObject as DataReference);
                    }
                    // Built and sent like the excluded list, but under the
                    // "RequiredComponentTemplates" key.
                    SetEntityPropertyCommand.InvokeAndWait(templateReference, "RequiredComponentTemplates", requiredTaskTemplates);
                }
            }
        }

        /// <summary>
        /// The attributes of this task group template
        /// </summary>
        [Published]
        public Dictionary<string, string> Attributes
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // A missing template gives a fresh empty dictionary. A stored value of another
                    // type gives null through the as cast.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "Attributes") as Dictionary<string, string>;
                }
                else
                {
                    return new Dictionary<string, string>();
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "Attributes", value);
                }
            }
        }

        /// <summary>
        /// The post creation commands this task group template has
        /// </summary>
        [Published]
        public List<List<string>> PostCreationSteps
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // A nested list of strings read as one value. This class neither interprets
                    // nor checks the inner lists.
                    return GetEntityPropertyQuery.InvokeAndWait(template, "PostCreationSteps") as List<List<string>>;
                }
                else
                {
                    return new List<List<string>>();
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "PostCreationSteps", value);
                }
            }
        }

        /// <summary>
        /// A flag indicating if this task group template is visible
        /// </summary>
        [Published]
        public bool Visible
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // With no template, Visible reads false, so a gone template looks hidden
                    // rather than raising an error.
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "Visible");
                }
                else
                {
                    return false;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "Visible", value);
                }
            }
        }

        /// <summary>
        /// A flag indicating if this task group template is BETA
        /// </summary>
        [Published]
        public bool IsBeta
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // Same direct boolean cast as IsParametric, keyed by "IsBeta".
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsBeta");
                }
                else
                {
                    return false;
                }
            }
            set
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    SetEntityPropertyCommand.InvokeAndWait(template, "IsBeta", value);
                }
            }
        }

        /// <summary>
        /// A flag indicating if this task group template is deletable
        /// </summary>
        [Published]
        public bool IsDeletable
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // A missing template reports false, that is, not deletable.
                    return (bool)GetEntityPropertyQuery.InvokeAndWait(template, "IsDeletable");
                }
                else
                {
                    return false;
                }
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
        /// The internal object for this task group template
        /// For scripting, this should be returned as a DataReference object.  This will allow the object to be used in later Scripting Commands 
        /// (e.g. to set or get the value of a template, or from SetSchematicPropertyCommand to add a component to the schematic)
        /// </summary>
        [Published]
        public object InternalObject
        {
            get
            {
                DataReference template;
                if (TryGetTemplate(out template))
                {
                    // Returns the live DataReference found by this call, so scripts can pass it to
                    // later commands. The result is null whenever the lookup fails.
                    return template;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Like Name, InternalObject is read-only, and any assignment throws.
                throw new NotSupportedException("Cannot set the Internal Object property.");
            }
        }

        #endregion

        #region Private Templates implementation

        /// <summary>
        /// Try to get the DataReference value from the worbench datamodel
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        private bool TryGetTemplate(out DataReference template)
        {
            // _id is null only when the constructor received something other than a
            // DataIdentifier, and then no query is made at all.
            if (_id != null)
            {
                try
                {
                    // The lookup runs on every call, keyed by the identifier's string form. No
                    // result is stored in a field, so each property access costs this query plus
                    // the property query itself.
                    var query = GetDataEntityQuery.InvokeAndWait(_id.ToString()) as DataReference;
                    // A reference can be returned yet no longer be alive. That case counts as
                    // missing, just like a null result.
                    if (query != null && query.IsAlive)
                    {
                        template = query;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the query is logged and swallowed, turning a failed
                    // lookup into a false return, so accessors never see it.
                    Log.WriteError("Task Group template no longer exists!", ex);
                }
            }
            // Reached for a null _id, a null or dead result, or a caught exception. The out
            // parameter is assigned on every path, as C# requires.
            template = null;
            return false;
        }

        #endregion
    }
}
