using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Events;      
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.Core.Messaging;

using Melmedex.ICEngine;
using System.Diagnostics;

namespace Melmedex.ForteAddin.Commands
{
    /// <summary>
    /// Command that reopens the external setup application on the saved project, records a newly
    /// chosen port in the project, and blocks until the application exits.
    /// </summary>
    [Command("LaunchForteSessionPreSaved")]
    public class LaunchForteSessionPreSaved : Melmedex.Core.Commands.ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        //Main command execution 
        public void Execute(IFullContext context)
        {            
            LaunchForte(context);
        }

        public void LaunchForte(IFullContext context)
        {
            DataReference setupDataEntity;
            using (context.ContainerReadLock(Container))
            {
                // Takes the first setup data entity in the container; an empty result throws
                // before anything else runs.
                setupDataEntity = context.Project.GetDataReferencesByType(Container, "ForteSetupData")[0];
            }

            //when loading pre saved project, select smart mesh option by default
            XMLFunction._forteMeshOption = 1; //0-SLICE , 1-IGNORE

            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference dataContainerRef;

            DataReference setupDataEntity1;

            // Both outputs are never used below; this call only runs for its side effects, if any.
            Addin.GetSetupDataRefAndDataContainerRef(out dataContainerRef, out setupDataEntity1);

            string ResFilePath = "";     
            
            //gives path of ftsim file contained in Setup dir
            ResFilePath = Addin.GetForteSetupDirPath("ForteProject.ftsim", context,Container);
            
            // If this variable is unset an empty base directory is used, so the launcher is not
            // found and the warning below is reported.
            string ForteRundir = System.Environment.GetEnvironmentVariable("REACTION_DIR") ?? "";

            string ForteVersionNumber; 
                        
            ForteVersionNumber =  (string)GetEntityPropertyQuery.InvokeAndWait(context,setupDataEntity,"ForteVersionNumber");

            // Example: with version "2021" and base directory D:\r, the result is
            // D:\r\forte2021_win64\bin\run_forte.bat.
            ForteRundir = System.IO.Path.Combine(ForteRundir, "forte" + ForteVersionNumber + "_win64");
            ForteRundir = System.IO.Path.Combine(ForteRundir, "bin");
            ForteRundir = System.IO.Path.Combine(ForteRundir, "run_forte.bat");
                    
            // A missing launcher is reported as a warning message against the container name, and
            // the command then returns without changing the project.
            if (!System.IO.File.Exists(ForteRundir))
            {
                string warnMsg = "File " + ForteRundir + " does not exists.";
                StandardMessageEvent evnt = new StandardMessageEvent(MessageType.Warning, "Warning", Container.Name, warnMsg);
                context.EventManager.PublishAndWait(evnt);
                return;
            }

            try
            {                               
                System.Diagnostics.ProcessStartInfo ps = new System.Diagnostics.ProcessStartInfo();

                // Strings are immutable and this result is discarded, so the path keeps its
                // backslashes; the Format call that follows leaves it unchanged too.
                ForteRundir.Replace("\\", "/");
                ForteRundir = string.Format("{0}", ForteRundir);
                ResFilePath.Replace("\\", "/");
                ResFilePath = string.Format("{0}", ResFilePath);               

                // The whole -D option is quoted so a project path containing spaces stays one
                // argument.
                string projString = string.Format("\"-DLoadProject={0}\"", ResFilePath);

                //send a valid port to be opened by forte setup, which will later be used( this case when forte setup is saved again)in setup server.
                int temp = Addin.GetValidPort();
                // Example: if the chosen port is 50123, the argument becomes
                // "-DFORTE_SETUP_PORT=50123" including the quotes.
                string port = string.Format("\"-DFORTE_SETUP_PORT={0}\"", temp);

                ps.FileName = ForteRundir;
                // The first argument AMG is passed literally, before the project and port options.
                ps.Arguments = "AMG " + projString +" "+ port; //AMG -Fortexml {project}


                // Hidden window style takes effect only when the process is not started through
                // the shell.
                ps.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

                try
                {
                    //save the setup port in ftsim file to be used by 

                    using (context.ContainerWriteLock(Container))
                    {
                        // The port is written under the write lock before the launch, so the
                        // project already holds it by the time the application starts listening.
                        context.Project.SetProperty(setupDataEntity, "Portid", temp); //write port id in the project file
                    }
    
                    // Process.Start can return null when no new process is started; that case is
                    // reported as a failure of the command.
                    Process process = Process.Start(ps);
                    if (process == null)
                        throw new InvalidOperationException("Process " + ForteRundir + " was not started.");
                   
                    using (process)
                    {
                        // Blocks the command until the application closes, so the command stays
                        // busy for the whole session.
                        process.WaitForExit();
                    }
                }                
      
                catch { throw; }
            }
            catch { throw; }

      }          

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			return context.InvokeAsync(command);
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			return context.InvokeAsync(progressMonitor, command);
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			return context.InvokeAsync(invokeConfiguration, command);
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			// The caller's configuration is cloned so that setting WillBeWaitedFor does not change
			// an object the caller may reuse.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static void InvokeAndWait(DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container){
			LaunchForteSessionPreSaved command = new LaunchForteSessionPreSaved();
command.Container = Container;
command._arguments_.Add(@"Container");
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		// Argument list management fields and methods for adding fluent syntax.
		public bool _IsArgListProcessed_;

		List<string> _argumentsList_;

		// Emit alternative for auto-property item to provide a virtual getter/setter.
		public IEnumerable<string> _SpecifiedArguments_{
			get
			{
				return _argumentsList_;
			}
			set
			{
				_argumentsList_ = new List<string>(value);
			}
		}

		// The following methods are for fluent syntax, each that accepts an expression for the value and specifies the argument.
		public static LaunchForteSessionPreSaved Create(){
			return new LaunchForteSessionPreSaved();
		}
		
		/// <summary>
		/// Marks Container as specified, the same way the static invoke helpers do.
		/// </summary>
		public static LaunchForteSessionPreSaved Create(DataContainerReference Container){
			LaunchForteSessionPreSaved retVal = new LaunchForteSessionPreSaved();
retVal.Container = Container;
retVal._arguments_.Add(@"Container");
			return retVal;
		}
		
		public LaunchForteSessionPreSaved SetContainer(DataContainerReference new_Container){
Container = new_Container;
_arguments_.Add(@"Container");
			return this;
		}
		
		List<string> _arguments_{
			get
			{
				if(_argumentsList_== null)
				{
					_argumentsList_ = new List<string>();
				}
				return _argumentsList_;
			}
		}
		
		public void InvokeAndWait(IProtectedContext context){
			
			context.InvokeAsync(this).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context){
			
			return context.InvokeAsync(this);
		}

		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context){
			
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context){
			
			return context.InvokeAsync(progressMonitor, this);
		}

		// Method generated by extension Melmedex.Core.CodeGeneration
		public static string _GetDocumentation_(string paramName){

			// An empty name asks for the command summary; a null name throws here instead.
			if(paramName.Length == 0)
			{
				return @"<summary>
 Launching forte seesion pre saved
 </summary>";
			}
			
			if(paramName == @"Container")
			{
				return @"The container for the setup component";
			}
			
			return null;
		}
    }
}
