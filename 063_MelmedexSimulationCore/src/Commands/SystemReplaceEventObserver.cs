using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;
using Melmedex.Simulation.Core.Commands;


namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Observes system creation so the shared duplicate type is reset once a replace or duplicate
    /// has finished building the new system.
    /// </summary>
    public class SystemReplaceEventObserver : ObserverBase
    {
        /**<summary>
        * Receive method that will be executed when a matching event occurs.
        * Resets the duplicate type.
        * 
        * </summary>
        * <param name="context"> IFullContext context of an event that is observed </param>
        * <param name="eventInfo"> IEvent eventInfo Meta data about the event being observed </param>
        * 
        * */
        protected override void Receive(IFullContext context, Melmedex.Core.Events.IEvent eventInfo)
        {
            // This global state outlives the command, so without the reset a later system creation
            // would still see the previous duplicate type.
            Addin.StaticHelper._DuplicateType = DuplicateType.None;
        }
        protected override bool IsMatch(IFullContext context, IEvent eventInfo)
        {
            

            //Check to make sure the event is a System Fully Created event.
            if (eventInfo.Name.Equals("SystemFullyCreated"))
            {
                //Check to make sure the event was fired to duplicate a system or replace a system.
                if (eventInfo.Source.Equals("Project.ReplaceSystemCommand") || eventInfo.Source.Equals("Project.DuplicateSystemCommand"))
                {
                    // Both the event name and one of the two sources must match; Equals is
                    // case-sensitive and ordinal, so any other casing never matches.
                    return true;
                }
            }

            return false;
        }
    }
}
