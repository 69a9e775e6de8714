/*
 * Runs ExitExternalAppInvoker and waits for it, for the target's container, when a design point
 * update reports the AboutToDo state and is either an update of all design points or a project
 * update via RSM. The constructor subscribes the handler to the shared event source, and
 * Unsubscribe must be called to remove it.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.CFX.Foundation.Commands;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.CFX.Foundation.Events
{
	internal class AboutToUpdateDesignPointsObserver
	{
        private CUESourceDataObject _target;
		
        public AboutToUpdateDesignPointsObserver(CUESourceDataObject target)
		{
            _target = target;
            DesignPointEventSource.GetEventSource().Update += HandleAboutToUpdateDesignPoints;
		}

        public void Unsubscribe()
        {
            DesignPointEventSource.GetEventSource().Update -= HandleAboutToUpdateDesignPoints;
        }
		
		private void HandleAboutToUpdateDesignPoints(object sender, UpdateEventArgs e)
		{
			// Only the AboutToDo state is acted on; any other state of the same update is ignored.
			if (e.ActionState == ActionState.AboutToDo)
            {                
                if (UpdateEventHelper.IsUpdateAllDesignPointsUpdate(e) || UpdateEventHelper.IsProjectUpdateViaRsm(e))
                {
                    ExitExternalAppInvoker.InvokeAndWait(e.Context, _target.Container.ContainerReference);
                }
            }
		}        
	}
}
