/*
 * Keeps a user load's command text in an editable rich text box attached to the Mechanical
 * worksheet panel, and copies every edit into the load's "text" attribute. The host calls oninit
 * to restore that attribute into the box, and onshow, onhide, onremove and onsuppress to attach,
 * show, hide or close the panel. The init flag separates restores from edits: only changes made
 * while init is false mark "File Status" as changed and call NotifyChange, and init first becomes
 * false at the end of oninit. ImportCmd and ExportCmd reach the editor through the load's
 * Controller to read a file into the box or write the box out, then update the file name and
 * status properties.
 */
using Melmedex.ACT.Core.Math;
using Melmedex.ACT.Core.UserObject;
using System;
using System.IO;
using System.Text;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Graphics;

using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Mechanical.User;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Automation.Mechanical;
using Entities = Melmedex.ACT.Automation.Mechanical;
using Geometry = Melmedex.ACT.Automation.Mechanical;
using Analysis = Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;

using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

using MechanicalTools;

namespace LSDynaSolverExtension
{
	/// <summary>
	/// Command Editor Panel (simple editable textbox)
	/// </summary>
	public class CmdEditor
	{
		private readonly Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI _api;
		private readonly Melmedex.ACT.Interfaces.UserObject.IUserLoad _load;
		private string commands;
		private RichTextBox textbox;
		/// <summary>
		/// Null until onshow first attaches the textbox to the worksheet; later shows reuse the
		/// same panel.
		/// </summary>
		private MechanicalPanel panel;
		private SimulationDataAccess _access;
		/// <summary>
		/// True from construction until oninit finishes, and again while oninit restores text, so
		/// OnTextChanged then only stores the text and does not flag the load as changed.
		/// </summary>
		private bool init;

		public CmdEditor(IMechanicalExtAPI api, IUserLoad load)
		{
			_api = api;
			_load = load;

			_access = new SimulationDataAccess(api, ((IMechanicalUserObject)load).Analysis);

			commands = "";
			init = true;

			textbox = new RichTextBox()
			{
				WordWrapEnabled = true,
				IsTabAnInputKey = true,
				SelectionStart = 0
			};
			// Selects the whole current text, which is empty here, so the selection font below
			// covers the full range before any text is typed.
			textbox.SelectionLength = textbox.TextLength;
			textbox.SelectionFont = new Font("Courier New", 8.5f, FontStyle.Regular);
			textbox.Font = new Font("Courier New", 8.5f, FontStyle.Regular);
			textbox.TextChanged += new EventDelegate(OnTextChanged);
		}

		/// <summary>
		/// Use this event to determine the user has changed something and the object needs to be written again.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnTextChanged(object sender, Melmedex.UI.Toolkit.EventArgs args)
		{
			// Runs on every change, including the restore in oninit and the import, so the
			// attribute follows the box after each change.
			_load.Attributes["text"] = textbox.Text;
			ISimPropertyGroup fileProps = _load.Properties.GetByName("File Controls") as ISimPropertyGroup;
			if (!init && fileProps != null)
			{
				fileProps.Properties.GetByName("File Status").Value = "Object changed";
			}
			// Reapplies the font after each change so that inserted text gets the same font the
			// constructor set.
			textbox.SelectionFont = new Font("Courier New", 8.5f, FontStyle.Regular);
			textbox.Font = new Font("Courier New", 8.5f, FontStyle.Regular);
			MechanicalUserLoad mel = _load as MechanicalUserLoad;
			if (mel != null && !init)
			{
				mel.NotifyChange();
			}
		}



		public void oninit(Melmedex.ACT.Interfaces.UserObject.IUserObject entity)
		{
			init = true;
			// When the load has no stored text, the box keeps what it already holds, which is
			// empty for a new editor.
			if (_load.Attributes.Contains("text"))
			{
				textbox.Text = _load.Attributes.GetStringValue("text");
			}
			init = false;
		}
		public void onshow(Melmedex.ACT.Interfaces.UserObject.IUserObject entity)
		{
			// Attaches the textbox only once; if the UserInterface is not a
			// MechanicalUserInterface, panel stays null and nothing is shown.
			if (panel == null)
			{
				MechanicalUserInterface ui = _api.UserInterface as MechanicalUserInterface;
				if (ui != null)
					panel = ui.AttachControlToPanel(textbox, MechanicalPanelEnum.Worksheet);
			}

			if (panel != null)
			{
				// Runs before Show on every show, while the attach above happens only on the first
				// one.
				WBLSDynaModel.ToggleWorksheetVisibility(_load);
				panel.Show();
			}
		}

		public void onhide(Melmedex.ACT.Interfaces.UserObject.IUserObject entity)
		{
			if (panel != null)
				panel.Hide();
		}

		public void onremove(Melmedex.ACT.Interfaces.UserObject.IUserObject entity)
		{
			if (panel != null)
				panel.Close();
		}

		public void onsuppress(Melmedex.ACT.Interfaces.UserObject.IUserObject entity)
		{
			if (panel != null)
				panel.Hide();
		}

		/// <summary>
		/// Returns the live box text, which matches the "text" attribute once any change has gone
		/// through OnTextChanged.
		/// </summary>
		public string getcommand()
		{
			return textbox.Text;
		}

		/// <summary>
		/// Does nothing when the load's controller is not a CmdEditor.
		/// </summary>
		public static void ImportCmd(IUserObject load)
		{
			if (load.Controller is CmdEditor)
			{
				(load.Controller as CmdEditor).internalImportCmd(load as IUserLoad);
			}
		}


		/// <summary>
		/// The following 2 methods are used for cmd import and exports.
		/// </summary>
		/// <param name="load"></param>
		private void internalImportCmd(IUserLoad load)
		{
			UserLoad load2 = load as UserLoad;
			if (load2 != null)
			{
				// Uses the load's "filters" attribute as the dialog filter, or an all-files filter
				// when that attribute is not a string.
				string filter = (load2.GetAttributeValue("filters") as string) ?? "All files (*.*)|*.*";
				ISimPropertyGroup fileProps = load.Properties.GetByName("File Controls") as ISimPropertyGroup;
				if (fileProps != null)
				{
					ISimProperty fileP = fileProps.Properties.GetByName("File Name");
					string fname = fileP.ValueString.Trim();
					// An empty file name starts the dialog in c:; otherwise it opens in the folder
					// of the last file, so "D:\runs\a.k" gives "D:\runs", with "a.k" prefilled
					// below.
					string dir = string.IsNullOrEmpty(fname) ? @"c:" : Path.GetDirectoryName(fname);
					string dummy = Path.GetFileName(fname);
					string strName;
					int filterIndex;

					DialogResult r = FileDialog.ShowOpenDialog(null, dir, filter, FileDialogInteractionMode.None, out strName, out filterIndex, fileP.Caption, dummy);
					if (r == DialogResult.OK)
					{
						// Stores the chosen path before reading the file, so a failed read still
						// leaves the new name in the property.
						fileP.Value = strName;
						string[] lines = File.ReadAllLines(strName);
						StringBuilder sb = new StringBuilder();
						int len = lines.Length;
						// For lines "A", "B", "C", len counts down from 3, and the separator is
						// skipped after the last line, giving "A\nB\nC". Line endings become "\n"
						// and there is no trailing newline.
						foreach (string s in lines)
						{
							sb.Append(s);
							--len;
							if (len > 0)
							{
								sb.Append("\n");
							}
						}
						// Setting the text fires OnTextChanged, which may set the status to
						// "Object changed"; the assignment below then overwrites it with "All data
						// current".
						textbox.Text = sb.ToString();
						ISimPropertyGroup fileProps2 = _load.Properties.GetByName("File Controls") as ISimPropertyGroup;
						if (fileProps2 != null)
						{
							fileProps2.Properties.GetByName("File Status").ValueString = "All data current";
						}
					}
				}
			}
		}

		public static void ExportCmd(IUserLoad load)
		{
			if (load.Controller is CmdEditor)
			{
				(load.Controller as CmdEditor).internalExportCmd(load);
			}
		}

		private void internalExportCmd(IUserLoad load)
		{
			UserLoad load2 = load as UserLoad;
			if (load2 != null)
			{
				string filter = (load2.GetAttributeValue("filters") as string) ?? "All files (*.*)|*.*";
				ISimPropertyGroup fileProps = load.Properties.GetByName("File Controls") as ISimPropertyGroup;
				if (fileProps != null)
				{
					ISimProperty fileP = fileProps.Properties.GetByName("File Name");
					string fname = fileP.ValueString.Trim();
					string dir = string.IsNullOrEmpty(fname) ? @"c:" : Path.GetDirectoryName(fname);
					string strName;
					// Offers "snippet.k" as the default name in the save dialog.
					DialogResult r = FileDialog.ShowSaveDialog(null, dir, filter, FileDialogInteractionMode.None, out strName, "", "snippet.k", true);
					if (r == DialogResult.OK)
					{
						StreamWriter sw = null;
						try
						{
							// false overwrites any existing file instead of appending to it.
							sw = new StreamWriter(strName, false);
							sw.Write(textbox.Text);
							sw.Close();
							// The file name and status change only after the write and Close
							// succeed; on any exception the writer is closed and the exception
							// rethrown, so the properties stay as they were.
							fileP.Value = strName;
							ISimPropertyGroup fileProps2 = _load.Properties.GetByName("File Controls") as ISimPropertyGroup;
							if (fileProps2 != null)
							{
								fileProps2.Properties.GetByName("File Status").ValueString = "All data current";
							}
						}
						catch (Exception)
						{
							if (sw != null)
								sw.Close();
							throw;
						}
					}
				}
			}
		}
	};
}
