using IronPython.Hosting;
using Microsoft.Scripting.Hosting;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Utilities.Sdk;

using Melmedex.ACT.Interfaces.Common;
using System;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	/// <summary>
	/// API to Create and use IEditorComponent, a SCRIPT EDITOR using Monaco framework
	/// </summary>
	[Published]
	[PublishedApplication("All")]
	public interface IEditorComponent : IComponentRenderer
	{
		/// <summary>
		/// ScriptScope is the IronPython hosting scope attached to the editor.
		/// </summary>
		ScriptScope ScriptScope { get; set; }

		/// <summary>
		/// OnLostFocus is raised when the editor loses focus.
		/// </summary>
		event EventHandler OnLostFocus;

		/// <summary>
		/// Content gets or sets the whole text, while AppendContent adds text to the end.
		/// </summary>
		string Content { get; set; }

		void AppendContent(string value);

		/// <summary>
		/// Annotations are added one at a time and cleared all together.
		/// </summary>
		void AddAnnotation(IEditorAnnotation editorAnnotation);
		void ClearAnnotations();

		/// <summary>
		/// Use ctrl l to clear the text
		/// </summary>
		bool UseConsoleKeyBinding { get; set; }
	}

	/// <summary>
	/// An annotation is a text attached to a row and marked with a type.
	/// </summary>
	public interface IEditorAnnotation
	{
		string Text { get; set; }
		int Row { get; set; }
		AnnotationType Type { get; set; }
	}

	/// <summary>
	/// Error, Warning and Info take the values 0, 1 and 2 in declaration order.
	/// </summary>
	public enum AnnotationType
	{
		Error,
		Warning,
		Info
	}
}
