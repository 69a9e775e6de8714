#region

using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Journal;

#endregion

namespace Melmedex.ACT.WorkBench
{
    /// <summary>
    /// Recorder that allows recording journal commands executed on the Workbench commands manager and returns it as a journal code.
    /// </summary>
    public class WorkbenchJournalRecorder : IJournalRecorder
    {
        SessionRecorder _sessionRecorder;

        StructuredSesssionWritter _structuredSesssionWritter;
        
        /// <summary>
        /// A flag indicating whether the recording is started.
        /// </summary>
        public bool Started { get; private set; }

        public WorkbenchJournalRecorder()
        {
            Started = false;
        }

        /// <summary>
        /// This function starts the recording session of the <see cref="CurrentContext"/>.
        /// </summary>
        public JournalCode Start()
        {
            if (Started)
                Stop();

            Started = true;

            _structuredSesssionWritter = new StructuredSesssionWritter();

            _sessionRecorder = new SessionRecorder(_structuredSesssionWritter);

            var app = Melmedex.ACT.Core.ApplicationRepository.GetApplication("Project");

            app.UICallDelegate(() =>
            {
                CurrentContext.AsCommandContext.AddSessionObserver(_sessionRecorder);
            });
            
            return JournalCode;

        }
        /// <summary>
        /// This function stops the recording session and returns the journal code.
        /// </summary>
        public JournalCode Stop()
        {
            if(!Started)
                return new JournalCode();

            Started = false;

            var app = Melmedex.ACT.Core.ApplicationRepository.GetApplication("Project");
            app.UICallDelegate(() =>
                {
                    CurrentContext.AsCommandContext.RemoveSessionObserver(_sessionRecorder);
                });

            return _structuredSesssionWritter.GetJournalCode();
        }
        /// <summary>
        /// This function returns the journal code of the <see cref="StructuredSesssionWritter"/>.
        /// </summary>
        public JournalCode JournalCode
        {
            get { return _structuredSesssionWritter == null ? null : _structuredSesssionWritter.GetJournalCode(); }
        }
        
    }
}
