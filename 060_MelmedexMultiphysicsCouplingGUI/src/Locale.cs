namespace Melmedex.MultiphysicsCoupling.GUI
{
	using System.Runtime.CompilerServices;
	using Melmedex.Core.Locale;

	/// <summary>
	/// Gui locale helper class.
	/// </summary>
	internal static class Locale
	{
		/// <summary>
		/// Solution information title.
		/// </summary>
		/// <returns>Title label of the solution.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string SolutionInformation()
		{
			// Passes a one-item argument array holding an empty string, unlike the other messages
			// here.
			return Message.Format("Solution Information", EmptyArgArray);
		}

		/// <summary>
		/// Show System Coupling Chart Monitor.
		/// </summary>
		/// <returns>Title of monitor.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string SceneViewTabTextBase()
		{
			// The trailing separator lets callers append a title directly after it.
			return Message.Format("System Coupling Chart Monitor : ");
		}

		/// <summary>
		/// Default string when title is not available.
		/// </summary>
		/// <returns>Default string when title not exists.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string SceneViewTabTextDefault()
		{
			return Message.Format("No data");
		}

		/// <summary>
		/// Shared so each call does not allocate a new argument array.
		/// </summary>
		private static readonly object[] EmptyArgArray = { string.Empty };
	}
}
