// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Diagnostics;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    /// <summary>An add-in's side of the application manager: starts, shows, hides and ends its editor processes.</summary>
    public partial interface IApplicationClient
    {
        event EventHandler<ShownApplicationWantsToHideEventArgs> ShownApplicationWantsToHide;
        event EventHandler<ProcessExitedEventArgs> ProcessExited;
        Process StartProcess();
        void StartProcessErrorOccurred(Exception errorDuringStartProcess);
        void Show(Process process, DataContainerReference containerReference, ApplicationSettings applicationSettings);
        void Hide(DataContainerReference containerReference, ApplicationSettings applicationSettings);
        void ExitProcess(Process process);
    }
}
