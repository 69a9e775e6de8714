/*
 * Registers a view that hosts a solution-information file monitor control and builds its tab title
 * from the file that monitor currently shows.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.UI.Views;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.Core.Locale;

namespace Melmedex.MultiphysicsCoupling.GUI
{
	/// <summary>
	/// Registers the view under ViewName in the control category and asks that its visibility be
	/// restored from the prior session.
	/// </summary>
	[RegisterView(ViewName, ViewCategory.Control, false, true, RestoreVisibilityFromPriorSession = true)]
	public class SCFileMonitorView : View
	{
		public const string ViewName = "Solution Information";

		public SCFileMonitorView(string viewName) : base(viewName)
		{
			// Each view creates its own monitor, and TabText later reads it back through a cast.
			this.Control = new SCFileMonitor();
		}

		public override string ViewMenuText
		{
			get { return Melmedex.MultiphysicsCoupling.GUI.Locale.SolutionInformation(); }
		}

		public override string TabText
		{
			get
			{
				string tabName = Melmedex.Core.Locale.Message.Format(ViewName);
				SCFileMonitor smt = this.Control as SCFileMonitor;
				// Any null link in this chain, or empty display text, leaves just the formatted
				// name; with display text "run1" the title becomes that name followed by " :
				// run1".
				if ((smt != null) && (smt.InformationFile != null) && (smt.InformationFile.SolutionInformation != null) && (string.IsNullOrEmpty(smt.InformationFile.SolutionInformation.DisplayText) == false))
				{
					tabName += " : " + smt.InformationFile.SolutionInformation.DisplayText;
				}
				return tabName;
			}
			set
			{
				base.TabText = value;
			}
		}

        protected override void SaveForContext(IDictionary<string, object> data)
        {
            base.SaveForContext(data);
        }

        protected override void RestoreContext(IDictionary<string, object> data)
        {
            base.RestoreContext(data);
        }
	}
}
