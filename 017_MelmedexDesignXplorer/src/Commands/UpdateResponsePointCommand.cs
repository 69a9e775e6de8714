using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using System;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Updates the response point and the results which depend on it. If the reponse point is already uptodate, nothing
    /// is done unless the Force flag is set to True.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to update an existing ResponsePoint. 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     rp = model.GetResponsePoint(Name="Response Point 1")
    ///     rp.Update()
    /// </code>
    /// </example>
    [CommandAttribute("UpdateResponsePoint", Exposure = ExposureLevel.Isolated, Namespace="Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ResponsePoint", "Update")]
    public class UpdateResponsePointCommand : ICommand
    {
        /// <summary> DataReference of the ResponsePoint.</summary>
        [ParameterAttribute]
        public DataReference ResponsePoint = null; 

        /// <summary> Set to true if the update operation of the response point is required even if it's already uptodate.</summary>
        [ParameterAttribute(IsOptional = true, Default = false)]
        public bool Force = false;

        /// <summary>
        /// Re-evaluates the ResponsePoint only when it is out of date, or always when Force is
        /// true. After an update, the tree view is notified.
        /// </summary>
        public void Execute(IFullContext context)
        {
            if (ResponsePoint == null)
                throw new ArgumentNullException("ResponsePoint");

            var responsePoint = context.Project.TryBind<ResponsePointDataObject>(ResponsePoint);
            // With Force false, an up-to-date point returns early: no evaluation runs and no tree
            // event is published.
            if (responsePoint.GetIsUpToDate() && !Force)
                return;

            responsePoint.Update(context);

            // PublishAndWait blocks until subscribers have handled the event, so the tree reflects
            // the new outputs before the command returns.
            context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("UpdateResponsePoint"));
        }
    }
}
