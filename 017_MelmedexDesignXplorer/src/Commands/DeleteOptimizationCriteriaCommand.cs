using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.API.Optimization;

namespace Melmedex.DesignXplorer.Commands
{
	/// <summary>
	/// Deletes a list of OptimizationCriterion entities.
	/// </summary>
	/// <example>
	///		<para>
	///		The following example shows how to delete existing OptimizationCriterion entities.
	///		</para>
	///		<code>
	///     container = system1.GetContainer(ComponentName="Optimization")
	///     model = container.GetModel()
	///     parameter1 = model.GetParameter(Name="P1")
	///     optimizationCriterion1 = parameter1.GetOptimizationCriterion()
	///     parameter3 = model.GetParameter(Name="P3")
	///     optimizationCriterion3 = parameter3.GetOptimizationCriterion()
	///     model.DeleteOptimizationCriteria(OptimizationCriteria=[optimizationCriterion1, optimizationCriterion3])
	///		</code>
	/// </example>
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "DeleteObjectives")]
	[Command("DeleteOptimizationCriteria", Namespace = "Parameters", Exposure = ExposureLevel.None)]
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "DeleteOptimizationCriteria")]
	public class DeleteOptimizationCriteriaCommand : ICommand
	{
        /// <summary>
        /// The Model which owns the objectives.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// List of Objective entities to delete.
        /// </summary>
        [Parameter(DeprecatedAlias = "Objectives")]
        public IEnumerable<DataReference> OptimizationCriteria;

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">The context to use.</param>
		public void Execute(IFullContext context)
		{
            // Every criterion is checked before any property is written, so a single foreign entry
            // throws and leaves the whole list untouched instead of half cleared.
            foreach (DataReference optimizationCriterion in OptimizationCriteria)
            {
                // A criterion must live in the same data container as Model, because the write
                // lock below is taken on Model's container only.
                if (optimizationCriterion.Container != Model.Container)
                {
                    throw new ArgumentException(Melmedex.Core.Locale.Message.Format("OptimizationCriterion {0} doesn't belong to the correct container.", optimizationCriterion.ToString()), "OptimizationCriteria");
                }
            }

            // One lock covers all the writes, so the criteria are cleared together under it.
            using (context.ContainerWriteLock(Model.Container))
            {
                foreach (DataReference objective in OptimizationCriteria)
                {
                    // Deletion here resets properties rather than removing entities: goal type and
                    // constraint type both go to TYPE_NONE.
                    context.Project.SetProperty(objective, "ObjectiveType", enumGoalType.TYPE_NONE);
                    context.Project.SetProperty(objective, "ConstraintType", enumConstraintType.TYPE_NONE);
                    // A creation stamp of zero goes with the cleared goal and constraint types.
                    context.Project.SetProperty(objective, "CreationTimeStamp", 0);
                }
            }
		}
	}
}
