/*
 * Turns one text message from the Icepak side into project actions for a setup container and its
 * results container, which are given with the context at construction. ProcessMessage splits the
 * message twice, on semicolons and on spaces. The first semicolon field selects publishing or
 * unpublishing of parameters, and SOLUTION_DONE can also arrive as the first space-separated word.
 * Publishing creates parameters and unpublishing retrieves each named one. A finished solution
 * marks the setup up to date, records the solution and restart IDs on the results object and, when
 * the solve settings ask for it, updates the results container.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.IcePak.DataModel;
using Melmedex.JobManager.Data;

namespace Melmedex.IceUtils
{
    class IceEventHandler
    {
        private DataReference _setupDataRef;
        private DataReference _resultDataRef;
        private IFullContext _context;
        public IceEventHandler(IFullContext context, DataReference dataref, DataReference resref)
        {
            _setupDataRef = dataref;
            _context = context;
            _resultDataRef = resref;
        }

        public void ProcessMessage(string message)
        {
            string state = string.Empty;
            string msgType = string.Empty;

            // Both splits run on every message. For example, "SOLUTION_DONE x 42" gives vals of
            // length 1 and msg of three words, so only the msgType test below matches it.
            var vals = message.Split(";".ToCharArray());
            string[] msg = message.Split(" ".ToCharArray());
            state = vals[0];
            msgType = (string)msg[0];
            // A message that matches no branch, or a PUBLISH_VAR with fewer than three fields,
            // does nothing.
            if (state == "PUBLISH_VAR")
            {
                //an item state was published which will now be mirroed in the Icepak container
                if (vals.Length > 2)
                {
                    // Fields after the first two come as name/value pairs. For example,
                    // "PUBLISH_VAR;output;a;1.5;b;2" creates a with 1.5 and b with 2, and both are
                    // flagged as outputs because field 1 is "output". An odd count of trailing
                    // fields makes vals[i+1] run past the end and throw.
                    for (int i = 2; i < vals.Length; i = i + 2)
                    {
                        // The value is parsed with the invariant culture, so the decimal separator
                        // is always a dot whatever the machine's locale.
                        Melmedex.IcePak.Commands.CreateParameterCommand
                            .InvokeAndWait(_context, _setupDataRef.Container, vals[i], Convert.ToDouble(vals[i+1], System.Globalization.CultureInfo.InvariantCulture), vals[1] == "output");
                    }
                    return;
                }
            }
            else if (state == "UNPUBLISH_VAR")
            {
                if (vals.Length > 1)
                {
                    for (int i = 1; i < vals.Length; i = i + 1)
                    {
                        // The name is copied into a loop-local variable so that each delegate
                        // captures its own value rather than the shared loop index.
                        string name = vals[i];
                        // Each retrieval runs inside InvokeOperation, and a FrameworkBusyException
                        // from it is swallowed, so the remaining names are still processed.
                        _context.InvokeOperation("RetrieveParameter", delegate()
                        {
                            try
                            {
                            Melmedex.IcePak.Commands.RetrieveParameterCommand
                                .InvokeAndWait(_context, _setupDataRef.Container, name, Melmedex.Core.ProjectSchematic.Parameters.ParameterType.NoType);
                            }
                            catch (FrameworkBusyException)
                            {

                            }                            
                            }
                        );
                    
                    }
                    return;
                }
            }
            else if (state == "SOLUTION_DONE" || msgType == "SOLUTION_DONE")
            {
                // The setup is marked UpToDate and signalled as updated before the results object
                // is read.
                Utilities.SetIceCellState(_context, _setupDataRef, Melmedex.ProjectSchematic.State.UpToDate);
                Utilities.SignalUpdated(_context, _setupDataRef.Container, Melmedex.IcePak.Core.Addin.IcepakContainerKey);
                ResultsDataObject results = null;
                DataObjectContainer resultsContainer = (DataObjectContainer)_context.Project.GetContainerObject(_resultDataRef.Container, Melmedex.IcePak.Core.Addin.IcepakContainerKey);
                results = resultsContainer.GetDataObject<ResultsDataObject>("IcePakResults");
                ComponentSolveSettingsEntity settings = Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(_context, resultsContainer);
                // The third space-separated word is the solution ID, so the message needs at least
                // three words. The restart type and the fifth word, the restart ID, are read only
                // when a non-empty fourth word is present.
                results.SolutionID = msg[2];
                if (msg.Length > 3 && !string.IsNullOrEmpty(msg[3]))
                {
                    results.RestartType = msg[3];
                    results.RestartID = msg[4];
                }
                // Only the AfterSolution run mode updates the results container, using default
                // update options.
                if (settings.UpdateOption == JobRunMode.AfterSolution)
                {
                    Melmedex.IcePak.Commands.UpdateSolutionContainerCommand.InvokeAndWait(_context, _resultDataRef.Container, new ProjectSchematic.Update.UpdateOptions());
                }
            }
        }
    }
}
