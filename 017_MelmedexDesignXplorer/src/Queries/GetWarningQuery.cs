using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Get the WarningData of a Container.
    /// An exception is thrown if the entity is not found.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can get a WarningData of a ROM model.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="RSO")
    ///     container1 = system1.GetContainer(ComponentName="Design of Experiment")
    ///     warningData = container1.GetWarning()
    ///     warningMessage = warningData.Message
    ///     warningCount = warningData.Count
    /// </code>
    /// </example>
    [Query("GetWarning", Namespace = "Parameters")]
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "GetWarning")]
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "GetWarning")]
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "GetWarning")]
    public class GetWarningQuery : IQuery
    {
        /// <summary>
        /// The Container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The WarningData of the model.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<WarningData> Warning;

        // The command implementation.
        public void Execute(IQueryContext context)
        {
            // Defaults returned whenever the warning state cannot be read: an empty message and a
            // count of one.
            string warningId = string.Empty;
            int reasonCount = 1;
       
            // Any exception here is swallowed, so the query never fails and always falls through
            // to the finally block with whatever values were read so far.
            try
            {
                ModelContainer internalContainer;
                // The lock is held only while the container object is fetched; the model data
                // below is read after it is released.
                using (context.ContainerReadLock(Container))
                {
                    internalContainer = context.Project.GetContainerObject(Container, "DesignXplorer_MagicKey") as ModelContainer;
                }
                // A container of another type, or one that failed to load, yields the default
                // warning data.
                if (internalContainer != null && !internalContainer.FailedToLoad)
                {
                    var dataReference = Addin.GetMetaModelFromContainer(context, Container);
                    if (dataReference != null)
                    {
                        var modelData = context.Project.TryBind<ModelDataObject>(dataReference);
                        if (modelData != null)
                        {
                            // Message and count are taken together from the same state, so a
                            // missing state leaves both at their defaults.
                            var modelState = modelData.State;
                            if (modelState != null)
                            {
                                warningId= modelState.QuickWarningId;
                                reasonCount = modelState.WarningReasonsCount;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every path, including after a swallowed exception, so the caller always
                // gets a WarningData when the output is requested.
                Output.SetIfNotNull(Warning, new WarningData(warningId, reasonCount));
            }
        }
    }
}
