using System;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Registered as the scripting command "UpdateGoodnessOfFit" and journaled as the Update method
    /// on a GoodnessOfFit entity, so scripts call it as gof.Update().
    /// </summary>
    [Command("UpdateGoodnessOfFit", Namespace = "Parameters", Exposure = ExposureLevel.Test)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "GoodnessOfFit", "Update")]
    public class UpdateGoodnessOfFitCommand : ICommand
    {
        #region Parameters

        /// <summary>
        /// DataReference of the GoodnessOfFit.
        /// </summary>
        [Parameter]
        public DataReference GoodnessOfFit;

        /// <summary>
        /// Set to true if the update operation of the goodness of fit point is required even if it's already uptodate.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool Force;
        #endregion

        #region Execute

        /// <summary>
        /// <summary>
        /// Updates the goodness of fit and the results which depend on it. If the goodness of fit is already uptodate, nothing
        /// is done unless the Force flag is set to True.
        /// </summary>
        /// <example>
        /// <para>
        /// The following example shows how to update an existing GoodnessOfFit. 
        /// </para>
        /// <code>
        ///     container = system1.GetContainer(ComponentName="Response Surface")
        ///     model = container.GetModel()
        ///     gof1 = model.GetGoodnessOfFit(Name="GOF 1")
        ///     gof1.Update()
        /// </code>
        /// </example>
        /// </summary>
        public void Execute(IFullContext context)
        {
            // A missing reference is rejected before binding, so the caller gets the parameter
            // name instead of a failure inside the project lookup.
            if (GoodnessOfFit == null)
                throw new ArgumentNullException("GoodnessOfFit");
            
            // The reference must resolve to a GoodnessOfFitDataObject in this project.
            var goodnessOfFit = context.Project.TryBind<DataModel.GoodnessOfFitDataObject>(GoodnessOfFit);
            if (goodnessOfFit == null)
                throw new ArgumentException("The reference does not resolve to a goodness of fit in the project.", "GoodnessOfFit");

            // Test if the GoodnessOfFit is already updated.
            if (goodnessOfFit.GetIsUpToDate() && !Force)
            {
                // An up-to-date goodness of fit is left untouched and no tree event is published,
                // so an unforced call on current data changes nothing.
                return;
            }

            // Update.
            goodnessOfFit.Update(context);
            // Published only after the update has run; waiting means the tree view has handled the
            // change before the command returns.
            context.EventManager.PublishAndWait(new DataModel.DXTreeModelChangedEvent("UpdateGoodnessOfFit"));
        }

        #endregion
    }
}
