/*
 * Writes a console line when a framework event named FileSaveProjectSelected or
 * FileSaveProjectAsSelected reaches Receive. GUIAddin subscribes it on load and unsubscribes it on
 * unload. IsMatch returns false for every event.
 */
using System;
using Melmedex.Core.Events;

namespace Melmedex.AQWA.GUI
{
    internal class CoreAddinEventHandler : IEventObserver, IEventFilter
    {
        public void Receive(IEvent eventInfo)
        {
            if (eventInfo.Name.Equals("FileSaveProjectSelected"))
            {
                Console.WriteLine("AQWA ADDIN: Save project triggered in WB");
            }

            if (eventInfo.Name.Equals("FileSaveProjectAsSelected"))
            {
                Console.WriteLine("AQWA ADDIN: Save project as triggered in WB");
            }
        }

        public bool IsMatch(IEvent eventInfo)
        {
            return false;
        }
    }
}
