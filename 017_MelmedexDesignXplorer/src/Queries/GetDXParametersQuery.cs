using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.Commands;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// GetDXParamerersQuery
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "GetParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:RomBuilder", "RomBuilder", "GetParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "GetParameters")]
    [Query("GetDXParameters", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "GetParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "GetParameters")]
  /// <summary>
  /// Get the DataReferences of the InputParameter and OutputParameter of the model.
  /// If the optional argument InputParameters is not specified, the query returns all parameters. If it is specified
  /// and True, the query returns only input parameters. If it is False, the query returns only output parameters.
  /// </summary> 
  /// <example>
  /// <para>
  /// The following example shows how the user can get the parameters of a model.
  /// </para>
  /// <code>
  ///     system1 = GetSystem(Name="RSO")
  ///     designofExperiment1 = system1.GetContainer(ComponentName="Design of Experiment")
  ///     dOEModel1 = designofExperiment1.GetModel()
  ///     parameters = dOEModel1.GetParameters()
  /// </code>
  /// </example>
    public class GetDXParametersQuery : IQuery
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Model, bool? InputParameters = null)
        {
            return GetDXParametersInvoker.InvokeAndWait(context, Model, InputParameters);
        }

        /// <summary>
        /// Parent Model.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// If True, the query returns only input parameters. If False, the query returns only output parameters.
        /// If the argument is ommitted, the query returns all parameters.
        /// </summary>
        [Parameter(IsOptional=true)]
        public bool? InputParameters = null;

        /// <summary>
        /// The DataReferences of the Parameters
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Output<DataReferenceSet> Parameters;

        /// <summary>
        /// Runs the two collections under one read lock on the model's container, so inputs and
        /// outputs come from one consistent state of that container.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Inputs are added before outputs, so with no flag the result lists all inputs first.
            List<DataReference> parameters = new List<DataReference>();
            // The lock is released when the using block ends, even if a collection call throws;
            // the NoLock helpers below rely on this lock being held by the caller.
            using (context.ContainerReadLock(Model.Container))
            {
                // Null means both sets are wanted, so an omitted flag passes this check and the
                // one below; true passes only this one.
                if (!InputParameters.HasValue || InputParameters.Value)
                {
                    parameters.AddRange(Addin.GetInputsFromContainerNoLock(context, Model.Container));
                }

                // False passes only here, so an explicit flag never yields both sets, and every
                // call yields at least one.
                if (!InputParameters.HasValue || !InputParameters.Value)
                {
                    parameters.AddRange(Addin.GetOutputsFromContainerNoLock(context, Model.Container));
                }
            }

            // The set is built after the lock is released, from references already collected.
            Output.SetIfNotNull(Parameters, new DataReferenceSet(parameters));
        }
    }
}
