using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Interop;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ReportUtility.Interop;
using System;
using Melviren.ComponentSystem;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Commands.Reporting
{
    /// <summary>
    /// Implementation of command GenerateDesignOfExperimentsReport
    /// </summary>
    ///
    [CommandAttribute("GenerateDesignOfExperimentsReport")]
    public class GenerateDesignOfExperimentsReportCommand : GenerateReportBaseClass, ICommand, ICommandBase
    {
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #region ICommand methods

        /// <summary>
        /// This method populates the given report section using the given model object.
        /// </summary>
        /// <param name="context">An IFullContext that provides access to project data.</param>
        /// <param name="component">The DataReference of the component being reported.</param>
        /// <param name="modelObject">A ModelDataObject that will provide report content.</param>
        /// <param name="section">The ReportSection to populate.</param>
        protected override void PopulateComponentSection(IFullContext context, DataReference component, ModelDataObject modelObject, ReportSection section)
        {
            var dataReference = modelObject.GetDataReference();
            var doe = modelObject as DOEModelDataObject;
            if (doe == null)
                return;

            DataReference parametricContextReference = Addin.GetSourceEntity(context, Container, "ParametricContext");
            ParametricContextDataObject parametricContext = context.Project.TryBind<ParametricContextDataObject>(parametricContextReference);

            //GENERATE THE SUMMARY - BEGIN

            string summaryContent = Message.Format("The Design of Experiments is the initial step building a Response Surface over the design space. This section describes the selected input parameters and their variation range, the chosen Design of Experiments type, and the generated Matrix of Experiments.");
            ReportText summary = new ReportText(String.Empty, summaryContent);
            summary.SetAnchorId("TestAnchor");
            summary.SetId(component.Name);
            section.AddChild(summary);

            //GENERATE THE SUMMARY - END

            // Subsection with parameters
            AddWarningReasons(component, modelObject, section);
            ReportItem parametersItem;
            if (parametricContext.IsSixSigmaContext(context))
            {
                parametersItem = BuildUncertaintyParametersReportItem(context, doe);
            }
            else
            {
                parametersItem = BuildParametersReportItem(context, doe);
            }

            if (parametersItem != null)
            {
                parametersItem.SetName(Message.Format("Parameters"));
                parametersItem.SetId(component.Name);
                section.AddChild(parametersItem);
            }
            // Subsection with DOE Method properties
            DataReference methodDataReference = doe.Method;
            
            var doeMethodItem = BuildModelPropertiesReportItem(context, doe, methodDataReference, 
                Message.Format("Design of Experiments Properties"));
            doeMethodItem.SetId(component.Name);
            section.AddChild(doeMethodItem); //Model Properties 


            // Subsection with the Matrix of Experiments table appendix link 
            var matrixSummarySection = this.BuildMatrixSummarySection(context, doe);
            if (matrixSummarySection != null)
            {
                matrixSummarySection.SetId(component.Name);
                section.AddChild(matrixSummarySection);
            }


            AddLogFileToAppendix(context, section, dataReference, methodDataReference);

            var charts = GetModelChartsQuery.InvokeAndWait(context, dataReference);
            foreach (DataReference dr in charts)
            {
                var chartItem = BuildChartReportItem(context, dr);

                if (chartItem != null)
                {
                    chartItem.SetId(component.Name);
                    section.AddChild(chartItem);
                }
            }

        }

        #endregion

        private ReportSection BuildMatrixSummarySection(IQueryContext context, DOEModelDataObject doeModel)
        {
            var points = (IListCpp)doeModel.AdaptedObject.get_Setting("ID_DesignPoints");
            if (points == null)
                return null;

            int count = points.Count;
            if (count == 0)
                return null;
            string summaryContent = string.Empty;

            if (doeModel.MethodName == "MELMEDEX_USER" || doeModel.MethodName == "MELMEDEX_CUSTOMOSFD")
            {
                int NiS = (int)doeModel.AdaptedObject.get_Setting("ID_EditableOutputsDPsCount");
                if (NiS > 0)
                    summaryContent += Message.Format("The Matrix of Experiments is customized and includes {0} rows with manually edited output parameter values.", NiS);
                else
                    summaryContent += Message.Format("The Matrix of Experiments is customized.");
            }
            summaryContent += " ";

            int numFailed = (int)doeModel.AdaptedObject.get_Setting("ID_FailedDPsCount");
            int numUpdated = 0;
            foreach (IDesignSet designSet in points)
            {
                if (designSet.IsSolved)
                    numUpdated += 1;
            }
            
            int numNotUpdated = count - numFailed - numUpdated;

            if (numFailed > 0 && numUpdated > 0 && numNotUpdated > 0)
                summaryContent += Message.Format("There are a total of {0} points: {1} are up-to-date, {2} have failed to udpate and {3} are not updated yet.", count, numUpdated, numFailed, numNotUpdated);
            else if (numFailed > 0 && numUpdated > 0)
                summaryContent += Message.Format("There are a total of {0} points: {1} are up-to-date and {2} have failed to udpate.", count, numUpdated, numFailed);
            else if (numFailed > 0 && numNotUpdated > 0)
                summaryContent += Message.Format("There are a total of {0} points: {1} have failed to udpate and {2} are not updated yet.", count, numFailed, numNotUpdated);
            else if (numUpdated > 0 && numNotUpdated > 0)
                summaryContent += Message.Format("There are a total of {0} points: {1} are up-to-date and {2} are not updated yet.", count, numUpdated, numNotUpdated);
            else if (numFailed > 0)
                summaryContent += Message.Format("All of the {0} points have failed to update.", numFailed);
            else if (numUpdated > 0)
                summaryContent += Message.Format("All of the {0} points are up-to-date.", numUpdated);
            else if (numNotUpdated > 0)
                summaryContent += Message.Format("All of the {0} points are out-of-date.", numNotUpdated);
            summaryContent += " ";

            //format the text - BEGIN
            var summaryText = new ReportText(String.Empty, summaryContent);


            var appendixItem = AddParametricTableToAppendix(context, doeModel.GetDataReference(), "DesignPoints", Message.Format("Matrix of Experiments"), true);
            var linkItem = BuildLinkToItem(Message.Format("The full Matrix of Experiments is provided in the Appendices."), appendixItem);

            var mySection = new ReportSection(Message.Format("Matrix of Experiments"));
            mySection.AddChild(summaryText);
            mySection.AddChild(linkItem);
            return mySection;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            return context.InvokeAsync(command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context)
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            var command = new GenerateDesignOfExperimentsReportCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GenerateDesignOfExperimentsReportCommand Create()
        {
            return new GenerateDesignOfExperimentsReportCommand();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        public GenerateDesignOfExperimentsReportCommand()
        {
        }
    }
}
