using System;
using Melmedex.Core.Commands;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Registered as the "Parameters" query GetCustomCandidatePoint and journaled as a method on
    /// the OptimizationModel entity, so scripts call it as model.GetCustomCandidatePoint(Name=...),
    /// as in the example below.
    /// </summary>
    [Query("GetCustomCandidatePoint", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetCustomCandidatePoint")]
    public class GetCustomCandidatePointQuery : GetPointBaseQuery, IQuery
    {
        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// Name of the CustomCandidatePoint to retrieve.
        /// </summary>
        [Parameter]
        public String Name;

        /// <summary>
        /// The DataReference of the CustomCandidatePoint entity.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "customCandidatePoint")]
        public Output<DataReference> CustomCandidatePoint;

        /// <summary>
        /// Get the DataReference of a CustomCandidatePoint entity.
        /// An exception is thrown if the entity is not found.
        /// </summary>
        /// <example>
        /// <para>The following example shows how to retrieve an existing CustomCandidatePoint entity.</para>
        /// <code>
        ///    system1 = GetSystem(Name="DOP")
        ///    container = system1.GetContainer(ComponentName="Optimization")
        ///    model = container.GetModel()
        ///    customCandidatePoint = model.GetCustomCandidatePoint(Name="CustomCandidatePoint 1")
        /// </code>
        /// </example>
        public void Execute(IQueryContext context)
        {
            // The shared base lookup searches Model for an entity of type "CustomCandidatePoint"
            // with this Name; a null result means no such point exists.
            DataReference result = DoExecute(context, Model, Name, "CustomCandidatePoint");
            // A missing point is an error rather than an empty output, so callers never receive a
            // null reference. The message quotes both the point name and the model name.
            if (result != null)
                Output.SetIfNotNull(this.CustomCandidatePoint, result);
            else
                throw new ArgumentException(Message.Format("Custom Candidate Point of name '{0}' not found in model '{1}'.", Name, Model.Name));
        }
    }
}
