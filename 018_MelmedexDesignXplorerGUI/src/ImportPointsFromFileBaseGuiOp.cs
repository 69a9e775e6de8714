/*
 * Imports design, refinement or verification points from a file into the model that
 * ImportOperationsHelper resolves, with the point type fixed by the subclass. Invoke creates the
 * helper and does nothing if it finds no model. For design points, when the model supports it,
 * Invoke asks whether input ranges may expand. It then runs the matching import command
 * synchronously under a progress monitor, using the path from GetPath. GuiItemCallBack uses the
 * same helper to set the item's visibility and enabled state.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI;
using Melmedex.UI.Standard;
using Melmedex.UI.Toolkit;
using ProgressMonitor = Melmedex.UI.ProgressMonitor;

namespace Melmedex.DesignXplorer.GUI
{
	public abstract class ImportPointsFromFileBaseGuiOp : RecentlyUsedFilesOperation
	{
		/// <summary>
		/// Selects both whether the range dialog appears and which import command runs.
		/// </summary>
		private readonly enumPointTypes _type;

		protected ImportPointsFromFileBaseGuiOp(enumPointTypes type)
		{
			_type = type;
		}

		public override void Invoke(GuiOperationContext context)
		{
			using (IProgressMonitor progressMonitor = new ProgressMonitor())
			{
				ImportOperationsHelper importOperationsHelper = new ImportOperationsHelper(context, _type);
				DataReference model = importOperationsHelper.Model;
				if (model != null)
				{
					bool expandRange = false;
					if (_type == enumPointTypes.enumDesignPoints && importOperationsHelper.ModelSupportsExpandRanges)
					{
						string message = Melmedex.Core.Locale.Message.Format("Do you want to expand the variation range of the input parameters if it is necessary? Click Yes to adjust the upper and lower bounds as required. Click No to preserve the actual bounds and skip the Design Points falling outside of them.", new object[0]);
						DialogResult result = MessageBox.Show(((FrameWindow)(UIManager.Instance.MainWindow)).Window, message, Melmedex.Core.Locale.Message.Format("MELMEDEX DesignXplorer", new object[0]), MessageBoxType.Question, MessageBoxButtons.YesNoCancel, MessageBoxDefaultButton.Button3);
						// Cancel ends the import before any command runs; No leaves expandRange
						// false.
						if (result == DialogResult.Cancel)
						{
							return;
						}
						expandRange = (result == DialogResult.Yes);
					}
					switch (_type)
					{
						case enumPointTypes.enumDesignPoints:
							ImportDesignPointsFromFileCommand.InvokeAndWait(context.CommandContext, progressMonitor, model, GetPath(), expandRange);
							break;
						case enumPointTypes.enumRefinementPoints:
							ImportRefinementPointsFromFileCommand.InvokeAndWait(context.CommandContext, progressMonitor, model, GetPath());
							break;
						case enumPointTypes.enumVerificationPoints:
							ImportVerificationPointsFromFileInvoker.InvokeAndWait(context.CommandContext, progressMonitor, model, GetPath());
							break;
					}
				}
			}
		}

		public override void GuiItemCallBack(GuiInformationContext context)
		{
			// An item that is already hidden stays hidden without building a helper.
			if (!context.Visible)
			{
				return;
			}
			ImportOperationsHelper importOperationsHelper = new ImportOperationsHelper(context, _type);
			context.Visible = importOperationsHelper.OperationVisible;
			context.Enabled = importOperationsHelper.OperationEnabled;
		}
	}
}
