/*
 * Returns all parameter values of a design point, for a chosen output source and value type, as a
 * read-only map keyed by parameter reference. Execute clears the output, checks the point is
 * alive, then binds it to a PointDataObject under a read lock on its container and reads the
 * values; a failed step leaves the output null.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.DataModel;
using DataReference = Melmedex.Core.DataModel.DataReference;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Queries {
    [Query("GetPointParameterValues", Namespace="Parameters", Exposure=ExposureLevel.Client)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CandidatePoint",            "GetValues")]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CustomCandidatePoint",      "GetValues")]
    public class GetPointParameterValuesQuery : IQuery 
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static ReadOnlyDictionary<DataReference, object> InvokeAndWait(IQueryContext context, DataReference Point, object Source, object ValueType)
        {
            // Hands the arguments to the invoker class and returns whatever it yields.
            return GetPointParameterValuesInvoker.InvokeAndWait(context, Point, Source, ValueType);
        }

        [Parameter]
        public DataReference Point;
        
        [Parameter(IsOptional=true, Default=OutputSource.Simulation, DeprecatedAlias="Nature" )]
        public OutputSource Source;

        [Parameter(IsOptional=true, Default=ParameterValueType.ActualValue)]
        public ParameterValueType ValueType;

        [Parameter(IsReturnValue=true, ReturnValueVariableName="parameterValues")]
        public Output<ReadOnlyDictionary<DataReference, object>> ParameterValues;
        
        public void Execute(IQueryContext context) 
        {
            // Cleared first so every early return below yields null rather than a stale value.
            Output.SetIfNotNull(this.ParameterValues, (ReadOnlyDictionary<DataReference, object>)null);

            if (!this.Point.IsAlive)
                return;

            // The lock covers both the bind and the read, and the using block releases it on any
            // exit, including an exception.
            using (context.ContainerReadLock(this.Point.Container)) 
            {
                PointDataObject pointObject = context.Project.TryBind<PointDataObject>(this.Point);

                // A null from TryBind leaves the output null.
                if (pointObject != null) 
                {
                    ReadOnlyDictionary<DataReference, object> parameterValues = pointObject.GetAllParameterValues(
                        this.Source, 
                        this.ValueType);

                    Output.SetIfNotNull(this.ParameterValues, parameterValues);
                }
            }
        }
    }
}
