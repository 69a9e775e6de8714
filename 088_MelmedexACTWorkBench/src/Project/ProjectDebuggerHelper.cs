/*
 * Starts tracing on the Project context's debugger when constructed and stops it on Dispose, so it
 * is meant to wrap a block of work in a using statement. If there is no Project context or no
 * debugger, both steps do nothing.
 */
using System;
using System.Diagnostics;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.WorkBench.Project
{
    public class ProjectDebuggerHelper: IDisposable
    {

        private Melmedex.ACT.Debugger.DebuggerEngine _debugger;


        public ProjectDebuggerHelper()
        {
            var contexts = Addin.Contexts;
            ApplicationContext appCtx = null;
            if (contexts.ContainsKey(ProjectApplicationAPI.ContextName))
                appCtx = contexts[ProjectApplicationAPI.ContextName];

            if (appCtx != null)
                this._debugger = appCtx.Debugger;

            if (this._debugger != null)
            {
                this._debugger.SetTrace(); //Set Debugger
            }
        }

        public void Dispose()
        {
            if (this._debugger != null)
                this._debugger.StopTrace(); //Stop Debugger
        }


    }

}
