using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	/// <summary>
	/// A dialog is a panel component, so it also offers the panel members, including CreateDialog.
	/// </summary>
	public interface IDialogComponent : IPanelComponent, IPanel, IComponentRenderer
	{
		/// <summary>
		/// SetDatas sets the title and the size of the dialog in one call.
		/// </summary>
		void SetDatas(string title, int width, int height);

		/// <summary>
		/// The x and y position is measured from the top-left corner unless another alignment is
		/// given.
		/// </summary>
		void SetPosition(int x, int y, DialogAlignement alignement = DialogAlignement.TopLeft);

		/// <summary>
		/// Closable controls whether the user can close the dialog.
		/// </summary>
		bool Closable { get; set;}

		string Title { get; set; }

		/// <summary>
		/// Resizable the user
		/// </summary>
		bool Resizable { get; set; }

		/// <summary>
		/// The dialog can be moved when using the header
		/// </summary>
		bool Draggable { get; set; }

		/// <summary>
		/// The dialog can be reduced
		/// </summary>
		bool Collapsable { get; set; }

		/// <summary>
		/// The dialog is locking the others Dom when displayed.
		/// </summary>
		bool Modal { get; set; }

		/// <summary>
		/// Close or not the popup when the user is clicking outside the popup.
		/// </summary>
		bool CloseWhenClickOutside { get; set; }

		/// <summary>
		/// if the Header is also displayed
		/// </summary>
		bool ShowHeader { get; set; }

		/// <summary>
		/// The Icon displayed on the header
		/// </summary>
		string Icon { get; set; }

		/// <summary>
		/// KeepPosition and KeepDimension are flags for the position and the size of the dialog.
		/// </summary>
		bool KeepPosition { get; set; }
		bool KeepDimension { get; set; }
		/// <summary>
		/// Opacity is a double.
		/// </summary>
		double Opacity { get; set; }
		/// <summary>
		/// Animation is a DialogAnimation value.
		/// </summary>
		DialogAnimation Animation { get; set; }
	}
}
