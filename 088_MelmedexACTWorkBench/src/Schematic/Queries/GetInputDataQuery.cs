using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{



    /// <summary>
    /// This query obtains the upstream-providing data based for all input types.
    /// </summary>
    [QueryAttribute("GetInputData", Namespace = "ACT")]
    [DataContainerMethodForJournaling("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType", "GetInputData")]
    public partial class GetInputDataQuery : IQuery
    {
        /// <summary>
        /// The task's container reference
        /// </summary>
        [ParameterAttribute()]
        public DataContainerReference Container;

        /// <summary>
        /// A collection of objects representing the upstream data.
        /// </summary>
        [ParameterAttribute(IsReturnValue = true)]
        public Output<Dictionary<string, List<object>>> Data;

        public void Execute(IQueryContext context)
        {

            DataReference tracker = GetComponentUpstreamTrackerQuery.InvokeAndWait(Container);
            Dictionary<string, List<object>> data;
            // The property is read under a read lock on the tracker's own container, which can
            // differ from the queried task's container.
            using (context.ContainerReadLock(tracker.Container))
            {
                data = (Dictionary<string, List<object>>)(object)context.Project.GetProperty(tracker, "UpstreamData");
            }
            // Data is left unset when the tracker has no upstream data stored.
            Melmedex.Core.Commands.Output.SetIfNotNull<Dictionary<string, List<object>>>(Data, data);

        }
    }

    /// <summary>
    /// This query obtains the input data type consumed by the task represented by the
    ///  supplied container.
    /// </summary>
    [QueryAttribute("GetInputDataTypeFromTask", Namespace = "ACT")]
    public class GetInputDataTypeFromTaskQuery : IQuery
    {
        /// <summary>
        /// The task container's reference
        /// </summary>
        [ParameterAttribute()]
        public DataContainerReference Container;

        /// <summary>
        /// The input type in question
        /// </summary>
        [ParameterAttribute()]
        public string InputType;

        /// <summary>
        /// The input type consumed by the task.
        /// </summary>
        [ParameterAttribute(IsReturnValue = true)]
        public Output<string> DataType;

        public void Execute(IQueryContext context)
        {

            DataReference masterComp = GetMasterComponentForContainerQuery.InvokeAndWait(Container);
            DataReference template = null;
            using (context.ContainerReadLock(masterComp.Container))
            {
                // The template reference belongs to the master component, so the lock is taken on
                // its container.
                template = (DataReference)(object)context.Project.GetProperty(masterComp, "Template");
            }

            string templateName = template.Name;
            // The schematic template name carries TemplateSuffix, which is stripped to match the
            // plain ACT task template name; First throws if no template matches.
            TaskTemplate task = Addin.SchematicManager.GetACTTaskTemplates().Where(taskTemplate => taskTemplate.Name == templateName.Replace(SchematicManager.TemplateSuffix, "")).First();
            string dataType = "";
            foreach (Input input in task.AllInputs)
            {
                // Only the first input whose Type matches is used; later inputs of the same type
                // are ignored.
                if (input.Type == InputType)
                {
                    dataType = input.Format;
                    break;
                }
            }
            // A task with no input of this type, or whose matching input has a null or empty
            // Format, yields InputType itself, so the result is never null or empty unless
            // InputType is.
            dataType = string.IsNullOrEmpty(dataType) ? InputType : dataType;
            Melmedex.Core.Commands.Output.SetIfNotNull<string>(DataType, dataType);

        }
    }
}
