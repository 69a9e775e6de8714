using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.ACT.WorkBench.Preferences;
using Melmedex.ACT.WorkBench.Queries;

namespace Melmedex.ACT.WorkBench.Commands
{
    // <summary>
    // This class contains a method which allows you to invoke the DisconnectFromServer Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DisconnectFromServerInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "DisconnectFromServer";
        
        // <summary>
        // Invokes the DisconnectFromServer command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Sends a request to disconnect from the server using the RemoteViewService uri. 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Id, string Uri)
        {
            DisconnectFromServerInvoker invoker = new DisconnectFromServerInvoker();
            invoker.SetId(Id);
            invoker.SetUri(Uri);
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(DisconnectFromServerInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the DisconnectFromServer command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Sends a request to disconnect from the server using the RemoteViewService uri. 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context, string Id, string Uri)
        {
            DisconnectFromServerInvoker invoker = new DisconnectFromServerInvoker();
            invoker.SetId(Id);
            invoker.SetUri(Uri);
            ((IQueryContext)context).InvokeAsync(DisconnectFromServerInvoker.Name, invoker._args).Wait();
        }
        
        public static DisconnectFromServerInvoker Create()
        {
            return new DisconnectFromServerInvoker();
        }
        
        public DisconnectFromServerInvoker SetId(string Id)
        {
            this._args["Id"] = Id;
            return this;
        }
        
        public DisconnectFromServerInvoker SetUri(string Uri)
        {
            this._args["Uri"] = Uri;
            return this;
        }
        
        // <summary>
        // Invokes the DisconnectFromServer command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Sends a request to disconnect from the server using the RemoteViewService uri. 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(DisconnectFromServerInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the DisconnectFromServer command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Sends a request to disconnect from the server using the RemoteViewService uri. 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(DisconnectFromServerInvoker.Name, this._args);
            return task;
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the ExecuteCallback Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExecuteCallbackInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "ExecuteCallback";
        
        // <summary>
        // Invokes the ExecuteCallback command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Used to get Extenisbility object or advance python routines 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, object Action)
        {
            ExecuteCallbackInvoker invoker = new ExecuteCallbackInvoker();
            invoker.SetAction(Action);
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(ExecuteCallbackInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the ExecuteCallback command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Used to get Extenisbility object or advance python routines 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context, object Action)
        {
            ExecuteCallbackInvoker invoker = new ExecuteCallbackInvoker();
            invoker.SetAction(Action);
            ((IQueryContext)context).InvokeAsync(ExecuteCallbackInvoker.Name, invoker._args).Wait();
        }
        
        public static ExecuteCallbackInvoker Create()
        {
            return new ExecuteCallbackInvoker();
        }
        
        public ExecuteCallbackInvoker SetAction(object Action)
        {
            this._args["Action"] = Action;
            return this;
        }
        
        // <summary>
        // Invokes the ExecuteCallback command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Used to get Extenisbility object or advance python routines 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ExecuteCallbackInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the ExecuteCallback command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Used to get Extenisbility object or advance python routines 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(ExecuteCallbackInvoker.Name, this._args);
            return task;
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the ExitCurrentWizard Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExitCurrentWizardInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "ExitCurrentWizard";
        
        // <summary>
        // Invokes the ExitCurrentWizard command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This Command exits the currently running wizard.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            ExitCurrentWizardInvoker invoker = new ExitCurrentWizardInvoker();
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(ExitCurrentWizardInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the ExitCurrentWizard command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This Command exits the currently running wizard.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            ExitCurrentWizardInvoker invoker = new ExitCurrentWizardInvoker();
            ((IQueryContext)context).InvokeAsync(ExitCurrentWizardInvoker.Name, invoker._args).Wait();
        }
        
        public static ExitCurrentWizardInvoker Create()
        {
            return new ExitCurrentWizardInvoker();
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the InitializeAndGenerateTaskCoordinates Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InitializeAndGenerateTaskCoordinatesInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "InitializeAndGenerateTaskCoordinates";
        
        // <summary>
        // Invokes the InitializeAndGenerateTaskCoordinates command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This Command Generates the task coordinates for the given key. 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        //  <param name="TaskKey">A unique key per task. This is used to identify each task.</param>
        //  <param name="Coordinate">task coordinate.If key is same task coordinate is created and updated for every run.</param>
        public static Output<string> InvokeAsync(IProtectedContext context, object TaskKey)
        {
            InitializeAndGenerateTaskCoordinatesInvoker invoker = new InitializeAndGenerateTaskCoordinatesInvoker();
            invoker.SetTaskKey(TaskKey);
            Output<string> Coordinate = new Output<string>();
            invoker.SetCoordinate(Coordinate);
            ((IQueryContext)context).InvokeAsync(InitializeAndGenerateTaskCoordinatesInvoker.Name, invoker._args);
            return Coordinate;
        }
        
        // <summary>
        // Invokes the InitializeAndGenerateTaskCoordinates command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This Command Generates the task coordinates for the given key. 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        //  <param name="TaskKey">A unique key per task. This is used to identify each task.</param>
        public static string InvokeAndWait(IProtectedContext context, object TaskKey)
        {
            InitializeAndGenerateTaskCoordinatesInvoker invoker = new InitializeAndGenerateTaskCoordinatesInvoker();
            invoker.SetTaskKey(TaskKey);
            Output<string> Coordinate = new Output<string>();
            invoker.SetCoordinate(Coordinate);
            ((IQueryContext)context).InvokeAsync(InitializeAndGenerateTaskCoordinatesInvoker.Name, invoker._args).Wait();
            return Coordinate.Get();
        }
        
        public static InitializeAndGenerateTaskCoordinatesInvoker Create()
        {
            return new InitializeAndGenerateTaskCoordinatesInvoker();
        }
        
        public InitializeAndGenerateTaskCoordinatesInvoker SetTaskKey(object TaskKey)
        {
            this._args["TaskKey"] = TaskKey;
            return this;
        }
        
        // <param name="Coordinate">task coordinate.If key is same task coordinate is created and updated for every run.</param>
        public InitializeAndGenerateTaskCoordinatesInvoker SetCoordinate(Output<string> Coordinate)
        {
            this._args["Coordinate"] = Coordinate;
            return this;
        }
        
        // <summary>
        // Invokes the InitializeAndGenerateTaskCoordinates command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This Command Generates the task coordinates for the given key. 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(InitializeAndGenerateTaskCoordinatesInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the InitializeAndGenerateTaskCoordinates command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This Command Generates the task coordinates for the given key. 
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(InitializeAndGenerateTaskCoordinatesInvoker.Name, this._args);
            return task;
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the InstallExtension Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InstallExtensionInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "InstallExtension";
        
        // <summary>
        // Invokes the InstallExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Executes the process that installs the extensions in the standard location.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        //  <param name="ExtensionFileName">Fully Qualified Path to the extensions file being installed.</param>
        //  <param name="ForceInstall"> "Force install the extension.</param>
        //  <param name="Binary">Optional - Load Xml. [Default:true]</param>
        //  <param name="InstallFolder">Installfolder of the extension</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string ExtensionFileName, bool ForceInstall, bool Binary, string InstallFolder)
        {
            InstallExtensionInvoker invoker = new InstallExtensionInvoker();
            invoker.SetExtensionFileName(ExtensionFileName);
            invoker.SetForceInstall(ForceInstall);
            invoker.SetBinary(Binary);
            invoker.SetInstallFolder(InstallFolder);
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(InstallExtensionInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the InstallExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Executes the process that installs the extensions in the standard location.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        //  <param name="ExtensionFileName">Fully Qualified Path to the extensions file being installed.</param>
        //  <param name="ForceInstall"> "Force install the extension.</param>
        //  <param name="Binary">Optional - Load Xml. [Default:true]</param>
        //  <param name="InstallFolder">Installfolder of the extension</param>
        public static void InvokeAndWait(IProtectedContext context, string ExtensionFileName, bool ForceInstall, bool Binary, string InstallFolder)
        {
            InstallExtensionInvoker invoker = new InstallExtensionInvoker();
            invoker.SetExtensionFileName(ExtensionFileName);
            invoker.SetForceInstall(ForceInstall);
            invoker.SetBinary(Binary);
            invoker.SetInstallFolder(InstallFolder);
            ((IQueryContext)context).InvokeAsync(InstallExtensionInvoker.Name, invoker._args).Wait();
        }
        
        public static InstallExtensionInvoker Create()
        {
            return new InstallExtensionInvoker();
        }
        
        // <param name="ExtensionFileName">Fully Qualified Path to the extensions file being installed.</param>
        public InstallExtensionInvoker SetExtensionFileName(string ExtensionFileName)
        {
            this._args["ExtensionFileName"] = ExtensionFileName;
            return this;
        }
        
        // <param name="ForceInstall"> "Force install the extension.</param>
        public InstallExtensionInvoker SetForceInstall(bool ForceInstall)
        {
            this._args["ForceInstall"] = ForceInstall;
            return this;
        }
        
        // <param name="Binary">Optional - Load Xml. [Default:true]</param>
        public InstallExtensionInvoker SetBinary(bool Binary)
        {
            this._args["Binary"] = Binary;
            return this;
        }
        
        // <param name="InstallFolder">Installfolder of the extension</param>
        public InstallExtensionInvoker SetInstallFolder(string InstallFolder)
        {
            this._args["InstallFolder"] = InstallFolder;
            return this;
        }
        
        // <summary>
        // Invokes the InstallExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Executes the process that installs the extensions in the standard location.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(InstallExtensionInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the InstallExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Executes the process that installs the extensions in the standard location.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(InstallExtensionInvoker.Name, this._args);
            return task;
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the LoadExtension Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class LoadExtensionInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "LoadExtension";
        
        // <summary>
        // Invokes the LoadExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Load the extension with the given id and version.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Id, string Version, string Format)
        {
            LoadExtensionInvoker invoker = new LoadExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetFormat(Format);
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(LoadExtensionInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the LoadExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Load the extension with the given id and version.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context, string Id, string Version, string Format)
        {
            LoadExtensionInvoker invoker = new LoadExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetFormat(Format);
            ((IQueryContext)context).InvokeAsync(LoadExtensionInvoker.Name, invoker._args).Wait();
        }
        
        public static LoadExtensionInvoker Create()
        {
            return new LoadExtensionInvoker();
        }
        
        public LoadExtensionInvoker SetId(string Id)
        {
            this._args["Id"] = Id;
            return this;
        }
        
        public LoadExtensionInvoker SetVersion(string Version)
        {
            this._args["Version"] = Version;
            return this;
        }
        
        public LoadExtensionInvoker SetFormat(string Format)
        {
            this._args["Format"] = Format;
            return this;
        }
        
        // <summary>
        // Invokes the LoadExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Load the extension with the given id and version.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(LoadExtensionInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the LoadExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Load the extension with the given id and version.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(LoadExtensionInvoker.Name, this._args);
            return task;
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the OpenStartPage Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class OpenStartPageInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "OpenStartPage";
        
        // <summary>
        // Invokes the OpenStartPage command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Loads and shows the Melmedex.ACT.Samples.Commands.StartPage view.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            OpenStartPageInvoker invoker = new OpenStartPageInvoker();
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(OpenStartPageInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the OpenStartPage command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Loads and shows the Melmedex.ACT.Samples.Commands.StartPage view.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            OpenStartPageInvoker invoker = new OpenStartPageInvoker();
            ((IQueryContext)context).InvokeAsync(OpenStartPageInvoker.Name, invoker._args).Wait();
        }
        
        public static OpenStartPageInvoker Create()
        {
            return new OpenStartPageInvoker();
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the ReloadOneExtension Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReloadOneExtensionInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "ReloadOneExtension";
        
        // <summary>
        // Invokes the ReloadOneExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Reloads a single extension rescanning the XmlFile.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        //  <param name="Id">Id of the extension to be reloaded.</param>
        //  <param name="Version">Version of the extension to be installed.</param>
        //  <param name="ReadXml">deprecated: parameter not used.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionInvoker invoker = new ReloadOneExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetFormat(Format);
            invoker.SetReadXml(ReadXml);
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(ReloadOneExtensionInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the ReloadOneExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Reloads a single extension rescanning the XmlFile.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        //  <param name="Id">Id of the extension to be reloaded.</param>
        //  <param name="Version">Version of the extension to be installed.</param>
        //  <param name="ReadXml">deprecated: parameter not used.</param>
        public static void InvokeAndWait(IProtectedContext context, string Id, string Version, string Format, bool ReadXml)
        {
            ReloadOneExtensionInvoker invoker = new ReloadOneExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetFormat(Format);
            invoker.SetReadXml(ReadXml);
            ((IQueryContext)context).InvokeAsync(ReloadOneExtensionInvoker.Name, invoker._args).Wait();
        }
        
        public static ReloadOneExtensionInvoker Create()
        {
            return new ReloadOneExtensionInvoker();
        }
        
        // <param name="Id">Id of the extension to be reloaded.</param>
        public ReloadOneExtensionInvoker SetId(string Id)
        {
            this._args["Id"] = Id;
            return this;
        }
        
        // <param name="Version">Version of the extension to be installed.</param>
        public ReloadOneExtensionInvoker SetVersion(string Version)
        {
            this._args["Version"] = Version;
            return this;
        }
        
        public ReloadOneExtensionInvoker SetFormat(string Format)
        {
            this._args["Format"] = Format;
            return this;
        }
        
        // <param name="ReadXml">deprecated: parameter not used.</param>
        public ReloadOneExtensionInvoker SetReadXml(bool ReadXml)
        {
            this._args["ReadXml"] = ReadXml;
            return this;
        }
        
        // <summary>
        // Invokes the ReloadOneExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Reloads a single extension rescanning the XmlFile.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ReloadOneExtensionInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the ReloadOneExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Reloads a single extension rescanning the XmlFile.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(ReloadOneExtensionInvoker.Name, this._args);
            return task;
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the ReloadAllExtensions Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReloadAllExtensionsInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "ReloadAllExtensions";
        
        // <summary>
        // Invokes the ReloadAllExtensions command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Reloads all extensions rescanning the XmlFiles.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            ReloadAllExtensionsInvoker invoker = new ReloadAllExtensionsInvoker();
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(ReloadAllExtensionsInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the ReloadAllExtensions command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Reloads all extensions rescanning the XmlFiles.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            ReloadAllExtensionsInvoker invoker = new ReloadAllExtensionsInvoker();
            ((IQueryContext)context).InvokeAsync(ReloadAllExtensionsInvoker.Name, invoker._args).Wait();
        }
        
        public static ReloadAllExtensionsInvoker Create()
        {
            return new ReloadAllExtensionsInvoker();
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the StartWizard Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class StartWizardInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "StartWizard";
        
        // <summary>
        // Invokes the StartWizard command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This Command starts the start step of the wizard defined in the wizard
        // xml page that has the name of the wizardName. The wizard page is defined
        // ntentExtended project File.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        //  <param name="ExtensionId">unique extension id representing the extension. Its the fullname path of the installed folder.</param>
        //  <param name="WizardName">Name of the wizard that you want to start. This maps to the WIZARD_NAME Property set in the wizardDefination Xml page in the ".wbext"</param>
        //  <param name="IsVirtual">[Optional, Default: False] run as a virtual wizard without creating hosting UI. By default it is False. </param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string ExtensionId, string WizardName, bool IsVirtual)
        {
            StartWizardInvoker invoker = new StartWizardInvoker();
            invoker.SetExtensionId(ExtensionId);
            invoker.SetWizardName(WizardName);
            invoker.SetIsVirtual(IsVirtual);
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(StartWizardInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the StartWizard command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This Command starts the start step of the wizard defined in the wizard
        // xml page that has the name of the wizardName. The wizard page is defined
        // ntentExtended project File.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        //  <param name="ExtensionId">unique extension id representing the extension. Its the fullname path of the installed folder.</param>
        //  <param name="WizardName">Name of the wizard that you want to start. This maps to the WIZARD_NAME Property set in the wizardDefination Xml page in the ".wbext"</param>
        //  <param name="IsVirtual">[Optional, Default: False] run as a virtual wizard without creating hosting UI. By default it is False. </param>
        public static void InvokeAndWait(IProtectedContext context, string ExtensionId, string WizardName, bool IsVirtual)
        {
            StartWizardInvoker invoker = new StartWizardInvoker();
            invoker.SetExtensionId(ExtensionId);
            invoker.SetWizardName(WizardName);
            invoker.SetIsVirtual(IsVirtual);
            ((IQueryContext)context).InvokeAsync(StartWizardInvoker.Name, invoker._args).Wait();
        }
        
        public static StartWizardInvoker Create()
        {
            return new StartWizardInvoker();
        }
        
        // <param name="ExtensionId">unique extension id representing the extension. Its the fullname path of the installed folder.</param>
        public StartWizardInvoker SetExtensionId(string ExtensionId)
        {
            this._args["ExtensionId"] = ExtensionId;
            return this;
        }
        
        // <param name="WizardName">Name of the wizard that you want to start. This maps to the WIZARD_NAME Property set in the wizardDefination Xml page in the ".wbext"</param>
        public StartWizardInvoker SetWizardName(string WizardName)
        {
            this._args["WizardName"] = WizardName;
            return this;
        }
        
        // <param name="IsVirtual">[Optional, Default: False] run as a virtual wizard without creating hosting UI. By default it is False. </param>
        public StartWizardInvoker SetIsVirtual(bool IsVirtual)
        {
            this._args["IsVirtual"] = IsVirtual;
            return this;
        }
        
        // <summary>
        // Invokes the StartWizard command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This Command starts the start step of the wizard defined in the wizard
        // xml page that has the name of the wizardName. The wizard page is defined
        // ntentExtended project File.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(StartWizardInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the StartWizard command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This Command starts the start step of the wizard defined in the wizard
        // xml page that has the name of the wizardName. The wizard page is defined
        // ntentExtended project File.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(StartWizardInvoker.Name, this._args);
            return task;
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the StopCurrentWizardOnExit Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class StopCurrentWizardOnExitInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "StopCurrentWizardOnExit";
        
        // <summary>
        // Invokes the StopCurrentWizardOnExit command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This command closes the current wizard and removes it along with the
        // embedded sample dialog from the sashwidget.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            StopCurrentWizardOnExitInvoker invoker = new StopCurrentWizardOnExitInvoker();
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(StopCurrentWizardOnExitInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the StopCurrentWizardOnExit command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This command closes the current wizard and removes it along with the
        // embedded sample dialog from the sashwidget.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            StopCurrentWizardOnExitInvoker invoker = new StopCurrentWizardOnExitInvoker();
            ((IQueryContext)context).InvokeAsync(StopCurrentWizardOnExitInvoker.Name, invoker._args).Wait();
        }
        
        public static StopCurrentWizardOnExitInvoker Create()
        {
            return new StopCurrentWizardOnExitInvoker();
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the UninstallExtension Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UninstallExtensionInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "UninstallExtension";
        
        // <summary>
        // Invokes the UninstallExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Uninstall an extensions having the given id and version, from the standard location.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Id, string Version, string Format, bool ForceUninstall)
        {
            UninstallExtensionInvoker invoker = new UninstallExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetFormat(Format);
            invoker.SetForceUninstall(ForceUninstall);
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(UninstallExtensionInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the UninstallExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Uninstall an extensions having the given id and version, from the standard location.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context, string Id, string Version, string Format, bool ForceUninstall)
        {
            UninstallExtensionInvoker invoker = new UninstallExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetFormat(Format);
            invoker.SetForceUninstall(ForceUninstall);
            ((IQueryContext)context).InvokeAsync(UninstallExtensionInvoker.Name, invoker._args).Wait();
        }
        
        public static UninstallExtensionInvoker Create()
        {
            return new UninstallExtensionInvoker();
        }
        
        public UninstallExtensionInvoker SetId(string Id)
        {
            this._args["Id"] = Id;
            return this;
        }
        
        public UninstallExtensionInvoker SetVersion(string Version)
        {
            this._args["Version"] = Version;
            return this;
        }
        
        public UninstallExtensionInvoker SetFormat(string Format)
        {
            this._args["Format"] = Format;
            return this;
        }
        
        public UninstallExtensionInvoker SetForceUninstall(bool ForceUninstall)
        {
            this._args["ForceUninstall"] = ForceUninstall;
            return this;
        }
        
        // <summary>
        // Invokes the UninstallExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Uninstall an extensions having the given id and version, from the standard location.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(UninstallExtensionInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the UninstallExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Uninstall an extensions having the given id and version, from the standard location.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(UninstallExtensionInvoker.Name, this._args);
            return task;
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the UnloadExtension Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UnloadExtensionInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "UnloadExtension";
        
        // <summary>
        // Invokes the UnloadExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Unload the extension with the given id and version, that was previously loaded.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Id, string Version, string Format)
        {
            UnloadExtensionInvoker invoker = new UnloadExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetFormat(Format);
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(UnloadExtensionInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the UnloadExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Unload the extension with the given id and version, that was previously loaded.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context, string Id, string Version, string Format)
        {
            UnloadExtensionInvoker invoker = new UnloadExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetFormat(Format);
            ((IQueryContext)context).InvokeAsync(UnloadExtensionInvoker.Name, invoker._args).Wait();
        }
        
        public static UnloadExtensionInvoker Create()
        {
            return new UnloadExtensionInvoker();
        }
        
        public UnloadExtensionInvoker SetId(string Id)
        {
            this._args["Id"] = Id;
            return this;
        }
        
        public UnloadExtensionInvoker SetVersion(string Version)
        {
            this._args["Version"] = Version;
            return this;
        }
        
        public UnloadExtensionInvoker SetFormat(string Format)
        {
            this._args["Format"] = Format;
            return this;
        }
        
        // <summary>
        // Invokes the UnloadExtension command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // Unload the extension with the given id and version, that was previously loaded.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(UnloadExtensionInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the UnloadExtension command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // Unload the extension with the given id and version, that was previously loaded.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(UnloadExtensionInvoker.Name, this._args);
            return task;
        }
    }
}
namespace Melmedex.ACT.WorkBench.Preferences
{
    
    // <summary>
    // This class contains a method which allows you to invoke the GenerateACTPreferenceFile Command in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateACTPreferenceFileInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "GenerateACTPreferenceFile";
        
        // <summary>
        // Invokes the GenerateACTPreferenceFile command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This command feeds presets and updates the Preference Pages for ACT addins.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string ExportDirectory)
        {
            GenerateACTPreferenceFileInvoker invoker = new GenerateACTPreferenceFileInvoker();
            invoker.SetExportDirectory(ExportDirectory);
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(GenerateACTPreferenceFileInvoker.Name, invoker._args);
            return task;
        }
        
        // <summary>
        // Invokes the GenerateACTPreferenceFile command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This command feeds presets and updates the Preference Pages for ACT addins.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static void InvokeAndWait(IProtectedContext context, string ExportDirectory)
        {
            GenerateACTPreferenceFileInvoker invoker = new GenerateACTPreferenceFileInvoker();
            invoker.SetExportDirectory(ExportDirectory);
            ((IQueryContext)context).InvokeAsync(GenerateACTPreferenceFileInvoker.Name, invoker._args).Wait();
        }
        
        public static GenerateACTPreferenceFileInvoker Create()
        {
            return new GenerateACTPreferenceFileInvoker();
        }
        
        public GenerateACTPreferenceFileInvoker SetExportDirectory(string ExportDirectory)
        {
            this._args["ExportDirectory"] = ExportDirectory;
            return this;
        }
        
        // <summary>
        // Invokes the GenerateACTPreferenceFile command in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This command feeds presets and updates the Preference Pages for ACT addins.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(GenerateACTPreferenceFileInvoker.Name, this._args).Wait();
        }
        
        // <summary>
        // Invokes the GenerateACTPreferenceFile command asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This command feeds presets and updates the Preference Pages for ACT addins.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CommandAsyncResult task = ((IQueryContext)context).InvokeAsync(GenerateACTPreferenceFileInvoker.Name, this._args);
            return task;
        }
    }
}
namespace Melmedex.ACT.WorkBench.Queries
{
    
    // <summary>
    // This class contains a method which allows you to invoke the GetAllComponents Query in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAllComponentsInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "GetAllComponents";
        
        // <summary>
        // Invokes the GetAllComponents query asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This Query allows you to access all of the components of the system. Use this Query to get any object that inherits from Component.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static Output<System.Collections.Generic.IEnumerable<DataReference>> InvokeAsync(IQueryContext context)
        {
            GetAllComponentsInvoker invoker = new GetAllComponentsInvoker();
            Output<System.Collections.Generic.IEnumerable<DataReference>> Components = new Output<System.Collections.Generic.IEnumerable<DataReference>>();
            invoker.SetComponents(Components);
            context.InvokeAsync(GetAllComponentsInvoker.Name, invoker._args);
            return Components;
        }
        
        // <summary>
        // Invokes the GetAllComponents query in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This Query allows you to access all of the components of the system. Use this Query to get any object that inherits from Component.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static System.Collections.Generic.IEnumerable<DataReference> InvokeAndWait(IQueryContext context)
        {
            GetAllComponentsInvoker invoker = new GetAllComponentsInvoker();
            Output<System.Collections.Generic.IEnumerable<DataReference>> Components = new Output<System.Collections.Generic.IEnumerable<DataReference>>();
            invoker.SetComponents(Components);
            context.InvokeAsync(GetAllComponentsInvoker.Name, invoker._args).Wait();
            return Components.Get();
        }
        
        public static GetAllComponentsInvoker Create()
        {
            return new GetAllComponentsInvoker();
        }
        
        public GetAllComponentsInvoker SetComponents(object Components)
        {
            this._args["Components"] = Components;
            return this;
        }
    }
    
    // <summary>
    // This class contains a method which allows you to invoke the GetAllSystems Query in a synchronous manner or as an asynchronous Task.
    // </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAllSystemsInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        // <summary>
        // The string wich gets passed to the CommandRegistry in order to identify the command being invoked.
        // </summary>
        public static string Name = "GetAllSystems";
        
        // <summary>
        // Invokes the GetAllSystems query asynchronously in a way the caller does not have to wait until the task has completed.
        // <par>
        // This Query allows you to access all of the systems. Use this Query to get any object that inherits from System.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static Output<System.Collections.Generic.IEnumerable<DataReference>> InvokeAsync(IQueryContext context)
        {
            GetAllSystemsInvoker invoker = new GetAllSystemsInvoker();
            Output<System.Collections.Generic.IEnumerable<DataReference>> Systems = new Output<System.Collections.Generic.IEnumerable<DataReference>>();
            invoker.SetSystems(Systems);
            context.InvokeAsync(GetAllSystemsInvoker.Name, invoker._args);
            return Systems;
        }
        
        // <summary>
        // Invokes the GetAllSystems query in a synchronous fashion in a way the caller has to wait until the work has completed.
        // <par>
        // This Query allows you to access all of the systems. Use this Query to get any object that inherits from System.
        // </par>
        // </summary>
        //  <param name="context">The context is similar to an IDataContainer and Command objects are invoked on it.</param>
        public static System.Collections.Generic.IEnumerable<DataReference> InvokeAndWait(IQueryContext context)
        {
            GetAllSystemsInvoker invoker = new GetAllSystemsInvoker();
            Output<System.Collections.Generic.IEnumerable<DataReference>> Systems = new Output<System.Collections.Generic.IEnumerable<DataReference>>();
            invoker.SetSystems(Systems);
            context.InvokeAsync(GetAllSystemsInvoker.Name, invoker._args).Wait();
            return Systems.Get();
        }
        
        public static GetAllSystemsInvoker Create()
        {
            return new GetAllSystemsInvoker();
        }
        
        public GetAllSystemsInvoker SetSystems(object Systems)
        {
            this._args["Systems"] = Systems;
            return this;
        }
    }
}
