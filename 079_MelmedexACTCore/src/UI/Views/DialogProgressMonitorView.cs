/*
 * Shows a progress dialog that covers the workflow tasks listed in the XML view definition, and
 * turns each task's own 0–100 progress into its share of one overall bar. Initialize must run
 * before the first task starts. It creates the dialog and progress component, shows the dialog
 * when the first task starts, and hides it through an end handler shared by all listed tasks. It
 * also rescales each task's progress reports. Start, UpdateProgress and Stop all act on the dialog
 * and component fields that Initialize fills in.
 */
using System;
using System.Linq;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.Workflow;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core.XmlDataModel.Application;

namespace Melmedex.ACT.Core.UI.Views
{
    public class DialogProgressMonitorView : View
    {
        private XmlDataModel.Application.DialogProgressMonitorView _xmlView = null;
        private UI.HTMLRenderer.ProgressComponentRenderer _progressComponent = null;
        private DialogComponentRenderer _dialog = null;
        protected CustomApplication.Application _customApplication = null;

        public DialogProgressMonitorView(CustomApplication.Application application, PanelComponentRenderer panel, XmlDataModel.Application.DialogProgressMonitorView xmlView) :
            base(application, xmlView, panel)
        {
            _xmlView = xmlView;
            this._customApplication = application;
        }

        public override void Initialize()
        {
            // The dialog is created with its progress component returned through the out
            // parameter, so every later member depends on Initialize having run.
            _dialog = _panel.CreateDialog("__dialogProgressMonitorView__", "progressComponent", "Progress", 400, 100, out _progressComponent);
            _progressComponent.RightOffset = 5;
            _progressComponent.LeftOffset = 5;
            _progressComponent.TopOffset = 5;
            _progressComponent.BottomOffset = 5;

            // First and Last throw on an empty task list, so the definition needs at least one
            // task.
            string taskName = _xmlView.Tasks.First().Name;
            string lastTaskName = _xmlView.Tasks.Last().Name;
            _customApplication.Workflow.GetTask(taskName).Started += (task, args) =>
            {
                this.Start();
            };

            // Only one handler instance is created, and it is attached to every listed task. It
            // hides the dialog when a task ends in any state other than Completed, or when the
            // last listed task ends. Tasks that complete in between leave the dialog open.
            TaskEventHandler endHandler = null;
            foreach (var progressMonitorTask in _xmlView.Tasks)
            {
                var task = _customApplication.Workflow.GetTask(progressMonitorTask.Name);
                if (endHandler == null)
                {
                    endHandler = (innerTask, args) =>
                                         {
                                             if (innerTask.State != GraphNodeState.Completed || innerTask.Name == lastTaskName)
                                             {
                                                 this.Stop();
                                             }
                                         };
                }
                task.Ended += endHandler;
            }

            // init adds up the Pct shares of the earlier tasks, which gives each task its starting
            // offset on the overall bar.
            int init = 0;
            foreach (var progressMonitorTask in _xmlView.Tasks)
            {
                var task = _customApplication.Workflow.GetTask(progressMonitorTask.Name);
                // The loop copies init into localInit because the lambda would otherwise capture
                // the shared variable and see its final total.
                int localInit = init;
                int total = progressMonitorTask.Pct;
                string message = progressMonitorTask.Message;

                task.ProgressUpdated += (innerTask, args) =>
                                            {
                                                if (!String.IsNullOrWhiteSpace(args.Message))
                                                    message = args.Message;
                                                // For example, with shares 30 and 70, the second
                                                // task reporting 50 maps to 50*70/100 + 30 = 65, and
                                                // integer division truncates. A blank message keeps
                                                // the last non-blank one.
                                                bool aborted = UpdateProgress(message, (args.Pct * total / 100) + localInit);
                                                // A true result from the component is passed back to
                                                // the reporting task as a cancellation on its event
                                                // args.
                                                if (aborted)
                                                    args.Canceled = true;
                                            };

                init += total;
            }


        }

        public void Start()
        {
            // The component is reset before the dialog is shown, so each run starts from its
            // initial state.
            _progressComponent.Reset();
            _dialog.Show();
        }

        public bool UpdateProgress(string message, int pct)
        {
            // The component's boolean result is returned unchanged, and the ProgressUpdated
            // handler reads it as the abort flag.
            return _progressComponent.UpdateProgress(message, pct, true, Interfaces.UserInterface.Components.ProgressTypeMessage.PctCountPct);
        }

        public void Stop()
        {
            _dialog.Hide();
        }
    }
}
