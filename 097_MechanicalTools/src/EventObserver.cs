/*
 * Subscribes one observer to the framework's "Project" event topic, turns completed update
 * commands into argument lists and hands them to the overridable Act method. The lazily created
 * Instance runs the constructor, which loads the ProjectSchematic add-in assembly from a platform
 * folder and then subscribes. Receive reads the command from the event's string form, so parsing
 * depends on that text layout. IsMatch returns true for every event, leaving filtering by name to
 * Receive.
 */
using System;
using System.Collections.Generic;
using System.Linq;


// Melmedex
using Melmedex.Core.Commands;
using Melmedex.Core.Events;


namespace MechanicalTools
{
	public class EventObserver : Melmedex.Core.Events.IEventObserver, Melmedex.Core.Events.IEventFilter, IDisposable
	{
		string eventName1;
		string eventName2;
		
		
		// constructor
		internal EventObserver()
		{
			// A missing file or a failed load is ignored, so construction and subscription go
			// ahead either way.
			pvLoadAssembly("Melviren.ProjectSchematic");
			EventManager.FrameworkInstance.SubscribeTopic(this, "Project");			
			eventName1 = "UpdateCompleted";
			eventName2 = "DesignPointUpdated";
			this._disposed = false;
		}
		
		
		private void pvLoadAssembly(string assemblyName)
		{

			string rootEnvVariableName = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName; //!< Get the root direcotry, e.g. "c:\Program Files (x86)\MELMEDEX Inc\v180\"
			string frameworkPlatform = FrameworkPlatform;
			// The folder is the expanded root variable plus Addins\ProjectSchematic\bin\ plus the
			// platform name, e.g. ending in bin\Win64 for a 64-bit Windows process.
			string dirName = Environment.ExpandEnvironmentVariables(string.Format("%{0}%\\Addins\\ProjectSchematic\\bin\\", rootEnvVariableName))+frameworkPlatform;
			string relativePath = assemblyName + ".dll";
			string fileName = System.IO.Path.Combine(dirName, relativePath);

			if (System.IO.File.Exists(fileName))
			{
				try
				{
					System.Reflection.Assembly.LoadFile(fileName);
				}
				catch (System.Exception) { }// loading failed;
			}
		}		
		
		
		#region Overrides
		
		public static string FrameworkPlatform
		{
			get
			{
				PlatformID platformID = Environment.OSVersion.Platform;
				if (platformID == PlatformID.Win32NT)
				{
					if (IntPtr.Size == 4) // 32-bit pointer; 32-bit application
					{
						return "Win32";
					}
					else if (IntPtr.Size == 8) // 64-bit pointer; 64-bit application
					{
						return "Win64";
					}
				}
				else if (platformID == PlatformID.Unix)
				{
					if (IntPtr.Size == 4) // 32-bit pointer; 32-bit application
					{
						return "Linux32";
					}
					else if (IntPtr.Size == 8) // 64-bit pointer; 64-bit application
					{
						return "Linux64";
					}
				}

				// Reached for any other OS or pointer size, so the constructor throws there too.
				throw new System.NotSupportedException(string.Format("The current OS is not supported!"));
			}
		}
		
		public static EventObserver Instance
		{
			get
			{
				return instance ?? (instance = new EventObserver());
			}
		}
		
		public void Receive(IEvent eventInfo)
		{
			eventInfo.GetData("CommandContext");
			

			if (eventInfo.Name == eventName1)
			{
				string fullString = eventInfo.ToString();
				string fullString2 = "[CommandContext, CommandContext for ";

				// find index of substring
				int index =	fullString.IndexOf(fullString2, StringComparison.Ordinal);
				// Skips past the marker so the substring starts at the command text, which ends at
				// the next ']'.
				index = index + fullString2.Length;

				string system = fullString.Substring(index);
				string[] split = system.Split(']');
				
				string desiredString = split[0].Trim();

				// Split with no arguments breaks on whitespace; the first token is the command
				// name.
				string[] fullCommand = desiredString.Split();
				

				List<string> argsList = null;
				if (fullCommand[0] == "Update")
				{
					argsList = new List<string>() { "Project", "None" };
					
				}
				else if (fullCommand[0] == "UpdateSystem" || fullCommand[0] == "UpdateComponent")
				{
					// Takes the text after the first backslash or quote, then its third '/'
					// segment; the sample segment splits on ':' into four entries: U1, C7,
					// AdvSwingAnalysis, Setup.
					string split2 = desiredString.Split('\\', '\"')[1];					
					string[] split3 = split2.Split('/');
					string split4 = split3[2]; // of form 'U1:C7:AdvSwingAnalysis:Setup'
					argsList = split4.Split(':').ToList();
					
				}
				else if (fullCommand[0] == "UpdateAllDesignPoints")
				{
					return;
				}
				
				// For any other command name argsList is still null here.
				Act(argsList);
			}

		}
		
		private void Receive(IFullContext context, IEvent eventInfo)
		{
		}
		
		#endregion

		#region IDisposable members
		/// <summary>
		/// For IDisposable.
		/// </summary>
		public void Dispose()
		{	
			this._disposed = true;
			// Instance keeps returning this object after disposal.
			EventManager.FrameworkInstance.Unsubscribe(this);
			
		}
		

		#endregion
		
		#region My members
		
		private bool _disposed;
		private static EventObserver instance;
		
		// overwrite
		public virtual void Act(List<string> argsList)
		{
		}
		
		#endregion
		
		public bool IsMatch(IEvent eventInfo)
		{
			eventInfo.GetData("Entity");			
			return true;
		}
	}
}
