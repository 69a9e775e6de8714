using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Queries
{
	/// <summary>
	/// Get the values of the input parameters. 
	/// Depending on the parameter definition, each value can be a Quantity, a real, a string or an integer.
	/// </summary> 
	/// <example> 
	/// <para>
	/// The following example shows how to retrieve a candidate point and then extract its input parameter values.
	/// </para>
	/// <code>
	///     system1 = GetSystem(Name="DOP")
	///     container = system1.GetContainer(ComponentName="Optimization")
	///     model = container.GetModel()
	///     candidatePoint = model.GetCandidatePoint(Name="CandidatePoint 1")
	///     dictInputValues = candidatePoint.GetInputValues()
	/// </code>
	/// </example>
	[DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CandidatePoint", "GetInputValues")]
	[QueryAttribute("GetPointInputParameterValues", Namespace = @"Parameters", 
		Exposure = ExposureLevel.Hidden)]
	[DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CustomCandidatePoint", "GetInputValues")]
	public class GetPointInputParameterValuesQuery : IQuery
	{
		/// <summary>
		/// Point to query.
		/// </summary>
		
		[ParameterAttribute]		
		public DataReference Point;
		
		/// <summary>
		/// The type of parameter value to return.
		/// </summary>
		
		[ParameterAttribute(IsOptional = true, Default = ParameterValueType.ActualValue)]		
		public ParameterValueType ValueType;
		
		/// <summary>
		/// The dictionary of the input parameter values.
		/// </summary>
		
		[ParameterAttribute(IsReturnValue = true, ReturnValueVariableName = "inputParameterValues")]		
		public Output<ReadOnlyDictionary<DataReference, object>> InputParameterValues;
			
		/// <summary>
		/// Returns null for a dead or unbindable point; otherwise each value's form follows the
		/// parameter definition and ValueType.
		/// </summary>
		public void Execute(IQueryContext context)
		{
			// Clear the output before any early return, so a dead reference or a failed bind
			// leaves null in the result rather than a value from an earlier run.
			Output.SetIfNotNull(this.InputParameterValues, null);
			if (!this.Point.IsAlive)
				return;

			PointDataObject point;
			// Hold the container's read lock across both the bind and the read, so the point
			// cannot change between being resolved and having its values copied out.
			using (context.ContainerReadLock(this.Point.Container))
			{
				// TryBind gives null when the reference does not resolve to a PointDataObject; the
				// output then stays null.
				point = context.Project.TryBind<PointDataObject>(this.Point);
				if (point == null)
					return;

				Output.SetIfNotNull(this.InputParameterValues, point.GetInputParameterValues(this.ValueType));
			}
		}
	}
}
