namespace Melmedex.CFX.CFDPost.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.CFX.CFDPost.Data;
    using static Melmedex.CFX.CFDPost.CFDPostAddin;
    using Melmedex.CFX.Foundation;

    /// <summary>
    /// <para>
    /// Opens the CFD-Post editor to allow modification of Results data.
    /// </para>
    /// <para>
    /// This command will open the editor only if one is not already open on this component.
    /// If this component's editor is already open and in interactive mode, then it will be raised to the front.
    /// </para>
    /// </summary>
    [Command("EditResultsAnalysis", Namespace="CFX")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer", "Edit")]
    public class EditResultsAnalysisCommand : ICommand
    {
        /// <summary>
        /// Data Container for a CFD Results component.
        /// </summary>
        [Parameter(DeprecatedAlias="Analysis")]
        public DataContainerReference Container;

        /// <summary>
        /// <para>
        /// Run the editor in interactive mode if True, or in no GUI mode if False.
        /// </para>
        /// <para>
        /// If not specified, the editor runs in interactive mode.
        /// </para>
        /// </summary>
        [Parameter(Default=true, IsOptional=true)]
        public bool Interactive;

        #region ICommand Members

        /// <summary>
        /// Resolves the referenced container and hands editing to its first CFDResults data object
        /// that is a CFDResultsSource. Whether an editor already exists, or is only raised, is
        /// decided by that Edit call.
        /// </summary>
        public void Execute(IFullContext context)
        {
            DataObjectContainer container = context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey) as DataObjectContainer;
            CFDResultsSource resultsSource = null;
            // Other data objects of type "CFDResults" that are not CFDResultsSource are passed
            // over. When several match, only the first in enumeration order is used.
            foreach (DataObject dataObj in container.GetDataObjectsByType("CFDResults"))
            {
                if (dataObj is CFDResultsSource)
                {
                    resultsSource = (CFDResultsSource)dataObj;
                    break;
                }
            }
            // Interactive defaults to true, so callers that omit it get the windowed editor rather
            // than the no-GUI mode.
            resultsSource.Edit(context, Interactive);
        }

        #endregion
    }
}
