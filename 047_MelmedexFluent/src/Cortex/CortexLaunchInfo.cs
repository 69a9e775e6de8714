/*
 * Builds a FLUENT launch command from an executable name (default fluent.exe), launcher arguments,
 * and application arguments wrapped in a quoted --fluent_options switch. ToString returns the
 * whole command line; Arguments returns the same text without the file name.
 */
using System;
using System.Text;


namespace Melmedex.Fluent.Cortex
{
	public class CortexLaunchInfo
	{
		#region Constructors
		public CortexLaunchInfo() 
		{ 
		}
		#endregion

		#region Abstract Methods
		#endregion
		
		#region Methods
		public override string ToString()
		{
			// For example, with LauncherArguments "-t4" and AppArguments "-g" this returns:
			// fluent.exe -t4 --fluent_options " -g ", with spaces inside the quotes.
			return this.FileName + " " + this.LauncherArguments.ToString() + " --fluent_options \" " + this.AppArguments + " \"";
		}
		#endregion
		
		
		#region Properties
		public string FileName
		{
			get
			{
				return this._fileName;
			}
			set
			{
				this._fileName = value;
			}
		}

		/// <summary>
		/// Must not be null when ToString or Arguments runs, because both call ToString on it.
		/// </summary>
		public StringBuilder LauncherArguments
		{
			get
			{
				return this._launcherArguments;
			}
			set
			{
				this._launcherArguments = value;
			}
		}

		public StringBuilder AppArguments
		{
			get
			{
				return this._appArguments;
			}
			set
			{
				this._appArguments = value;
			}
		}

		public string Arguments
		{
			get
			{
				return this.LauncherArguments.ToString() + " --fluent_options \" " + this.AppArguments + " \"";
			}
		}
		#endregion

		#region Member Data
		private String _fileName = "fluent.exe";
		private StringBuilder _launcherArguments = new StringBuilder();
		private StringBuilder _appArguments = new StringBuilder();
		#endregion
	}
}
