/*
 * Provides the output views and GUI operations for solution results. Every SolutionImageView hosts
 * one static web browser. SolutionResultImageControl fills that shared browser, not its own page,
 * with an img tag for each image file in a working directory. SolutionTranscriptView hosts a new
 * SolutionTranscriptControl. Three GUI operations start monitor-chart commands: two create
 * residual or user-defined charts for the selected item's container, and one sends the attached
 * chart's name to each solution container. The operations swap a Property view for the Data view
 * before reading a selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melviren.SceneGraph.Components;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit.WebBrowser;
using Melmedex.UI.Views;
using Melmedex.Fluent.Gui.Charts;

namespace Melmedex.Fluent.Gui.Charts
{
	/// <summary>
	/// The registered name "Solution Results" must match the view list of the workpage created in
	/// ShowConvergenveChart.
	/// </summary>
	[RegisterView(SolutionImageView.ViewName, ViewCategory.Output, false, true, RestoreVisibilityFromPriorSession = true)]
	public class SolutionImageView : View
	{
		public const string ViewName = "Solution Results";

        /// <summary>
        /// One browser instance serves all image views and is the target RefreshView writes into,
        /// so every image view shows the same page.
        /// </summary>
        public static WebBrowser obj = new WebBrowser();

        public SolutionImageView(String viewName)
			: base(viewName)
		{
			// A single static handler stays on the shared browser's ContextMenu event, so views
			// are not kept alive by it.
			SolutionImageView.obj.ContextMenu -= new ContextMenuEventDelegate(ContextMenuDel);
			SolutionImageView.obj.ContextMenu += new ContextMenuEventDelegate(ContextMenuDel);

			base.Control = SolutionImageView.obj;
        }

        #region Context

        /// <summary>
        /// Cancels every context menu request on the shared browser.
        /// </summary>
        static void ContextMenuDel(object sender, ContextMenuEventArgs args)
        {
            args.Cancel = true;
        }

        #endregion

        #region ViewAux

        public override string ViewMenuText
        {
            get
            {
                return "Fluent Solution Images";
            }
        }

        public override string TabText
        {
            get
            {
                return base.TabText;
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
        #endregion
    }
    public class SolutionResultImageControl : WebBrowser
    {
        private delegate void RefreshImageDelegate(string path);

        private string workingDirectory;

        /// <summary>
        /// Built once in the constructor, so each RefreshImageView call reuses the same delegate.
        /// </summary>
        private readonly RefreshImageDelegate refreshImageView;

        public SolutionResultImageControl()
        {
            this.refreshImageView = new RefreshImageDelegate(this.UpdateView);
        }

        public void RefreshImageView(string workingDir)
        {
            // Hands UpdateView to BeginInvoke with the directory as its only argument; the page is
            // rebuilt in UpdateView, not here.
            this.BeginInvoke(this.refreshImageView, new object[] { workingDir });
        }

        public void UpdateView(string workDir)
        {
            // Kept in a field because RefreshView reads the directory from here rather than from a
            // parameter.
            workingDirectory = workDir;

            RefreshView();
        }

        private void RefreshView()
        {

            DirectoryInfo di;
            FileInfo[] files;

            // The page is emptied first, so if the directory does not exist the browser stays
            // blank.
            lock (SolutionImageView.obj)
            {
                SolutionImageView.obj.Html = null;
            }

            di = new DirectoryInfo(workingDirectory);
            if (di.Exists == true)
            {
                // GetFiles without arguments lists only the top-level files, so images in
                // subfolders are not shown; tags follow the order GetFiles returns.
                files = di.GetFiles();
                // Starts null, so when no file matches, Html is set back to null.
                string imageTag = null;
                foreach (FileInfo fi in files)
                {
                    // The extension match ignores case, so ".PNG" or ".JPG" files are shown too.
                    if (fi.Extension.Equals(".jpeg", StringComparison.OrdinalIgnoreCase) || fi.Extension.Equals(".jpg", StringComparison.OrdinalIgnoreCase) || fi.Extension.Equals(".gif", StringComparison.OrdinalIgnoreCase) ||
                        fi.Extension.Equals(".png", StringComparison.OrdinalIgnoreCase))
                    {
                        String filename = fi.FullName;
                        string str = null;
                        // On Unix the path follows "file:" directly, e.g. /run/a.png gives
                        // src="file:/run/a.png"; elsewhere a backslash is put in between, e.g.
                        // C:\run\a.png gives src="file:\C:\run\a.png". Each tag is 720px high and
                        // followed by line breaks, so images stack vertically.
                        if (Environment.OSVersion.Platform == PlatformID.Unix)
                            str = @"<img src=""file:" + "fn" + @""" height=720px></img><br></br>";
                        else
                            str = @"<img src=""file:" + @"\" + "fn" + @""" height=720px></img><br></br>";

                        // The template holds the placeholder "fn" once, and it is replaced by the
                        // full path.
                        str = str.Replace("fn", filename);
                        imageTag += str;
                    }
                }
                lock (SolutionImageView.obj)
                {
                    SolutionImageView.obj.Html = imageTag;

                }

            }
        }
    }
    [RegisterView(SolutionTranscriptView.ViewName, ViewCategory.Output, false, true, RestoreVisibilityFromPriorSession = true)]
	public class SolutionTranscriptView : View
	{
		/// <summary>
		/// This name is also listed among the views of the workpage created in
		/// ShowConvergenveChart.
		/// </summary>
		public const string ViewName = "Solution Information1";

		public SolutionTranscriptView(String viewName)
			: base(viewName)
		{
            base.Control = new SolutionTranscriptControl();
		}

		#region ViewAux

		public override string ViewMenuText
		{
			get { return "Fluent Transcript"; }
		}

		public override string TabText
		{
			get { return base.TabText; }
			set { base.TabText = value; }
		}

		protected override void SaveForContext(IDictionary<string, object> data)
		{
			base.SaveForContext(data);
		}

		protected override void RestoreContext(IDictionary<string, object> data)
		{
			base.RestoreContext(data);
		}

		#endregion
	}
}

namespace Melmedex.Fluent.Gui
{
	#region Gui
	[GuiOperation("Create Residual Monitor Chart", ImageName = "ConvergenceChart")]
	public class CreateResidualMonitorChart : GuiOperation
	{
		internal CreateResidualMonitorChart()
		{
		}
		public override void Invoke(GuiOperationContext context)
		{
			View originatingView = context.View;
			// A selection made in the Property view is looked up in the Data view instead.
			if (context.View.Name == "Property")
			{
				originatingView = context.Workspace.GetView("Data", true);
			}

            if (originatingView != null)
			{
				// Reads the selection from originatingView; nothing is created without a selection.
				FluentTagInfo FInfo = originatingView.GetSingleUISelection<FluentTagInfo>();

                if (FInfo != null)
                    CreateMonitorChart.InvokeAsync(context.CommandContext, FInfo.container, LogBase.TEN, string.Empty, MonitorChartType.Residual);
            }
		}


	}
	[GuiOperation("Create User Defined Monitor Chart", ImageName = "ConvergenceChart")]
	public class CreateUserDefinedMonitorChart : GuiOperation
	{
		internal CreateUserDefinedMonitorChart()
		{
		}
		public override void Invoke(GuiOperationContext context)
		{
			View originatingView = context.View;
			if (context.View.Name == "Property")
			{
				originatingView = context.Workspace.GetView("Data", true);
			}

			if (originatingView != null)
			{
				FluentTagInfo FInfo = originatingView.GetSingleUISelection<FluentTagInfo>();
                if (FInfo != null)
                    CreateMonitorChart.InvokeAsync(context.CommandContext, FInfo.container, LogBase.NONE, string.Empty, MonitorChartType.UserDefined);
            }
        }
    }
	[GuiOperation("Update Convergence Chart", ImageName = "ConvergenceChart")]
	public class UpdateMonitorChart : GuiOperation
	{
		internal UpdateMonitorChart()
		{
		}
		public override void Invoke(GuiOperationContext context)
		{
			View originatingView = context.View;
			if (context.View.Name == "Property")
			{
				originatingView = context.Workspace.GetView("Data", true);
			}

			if (originatingView != null)
			{
				// The chart model is fetched for this workspace, and the selection is read from
				// context.View, not from originatingView.
				SceneGraphChartModel model = Addin.GetSceneGraphChartModel(context.Workspace);
				FluentTagInfo FInfo = context.View.GetSingleUISelection<FluentTagInfo>();
				foreach (DataContainerReference DataContRef in context.Project.GetContainersByType("Melmedex.Fluent.Addin:SolutionContainer"))
                { 
				// Sends the currently attached chart's name to every solution container; if no
				// chart is attached, nothing is sent.
				if (model.Chart != null)
					Melmedex.Fluent.Commands.UpdateMonitorChart.InvokeAsync(context.CommandContext, DataContRef, model.Chart.Name);
                }
			}
		}
	}
	#endregion Gui
}
