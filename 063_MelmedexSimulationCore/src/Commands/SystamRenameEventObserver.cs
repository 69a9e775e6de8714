/*
 * Updates a system's caption when its display text changes. IsMatch accepts only StandardDataEvent
 * instances whose Entity is a DataReference of type "System" and whose "Properties" list names
 * "DisplayText". Receive then passes the event and its context to Addin.UpdateSystemCaption.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.ProjectSchematic;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;

namespace Melmedex.Simulation.Core.Commands
{
    public class SystamRenameEventObserver : ObserverBase
    {
        protected override void Receive(IFullContext context, IEvent eventInfo)
        {
            Addin.UpdateSystemCaption(context, eventInfo);
        }

        protected override bool IsMatch(IFullContext context, IEvent eventInfo)
        {
            //Only handle properties changed event.
            StandardDataEvent standardEvent = eventInfo as StandardDataEvent;
            if (standardEvent == null)
            {
                return false;
            }
            //Check the object which caused this event is matching with the filter (System)
            DataReference match = standardEvent.GetData("Entity") as DataReference;
            if (match == null)
            {
                return false;
            }
            var currentFound = false;
            // Entities of any other type leave currentFound false, so the event is rejected.
            if (match.Type == "System")
            {
                ReadOnlyCollection<string> modifiedProperties = standardEvent.GetData("Properties") as ReadOnlyCollection<string>;
                if (modifiedProperties == null)
                {
                    return false;
                }
                // The loop stops at the first "DisplayText" entry, and an event whose list names
                // only other properties returns false.
                foreach (String property in modifiedProperties)
                {
                    if (property == "DisplayText")
                    {
                        currentFound = true;
                        break;
                    }
                }
            }
            return (currentFound == true);
        }
    }
}
