/*
 * Loads profile data from a file for the ICE setup container named by contRef, picking one of
 * three readers by the integer option. Execute first hands contRef to
 * ICUtility.setICESetupComponent, then calls readProfileNames (0), readTransientTable (1) or
 * readCSVProfile (2). Any exception from the reader is swallowed and replaced by a fixed
 * per-option message in ICUtility.ErrorMessage; nothing is returned. The static Create,
 * InvokeAsync and InvokeAndWait overloads build an instance through the Set methods, each of which
 * also records its argument name in a list exposed as _SpecifiedArguments_. They then submit it to
 * an explicit context or to CurrentContext.AsCommandContext.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Scripting;

namespace Melmedex.ICEngine.Commands
{
    [Melmedex.Core.Commands.Command("ICEReadProfileFile", Namespace = "ICEngine", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.User)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "ReadProfileFile")]
    public partial class ICEReadProfileFile : ICommand
    {
        #region Arguments

        /// <summary>
        /// Container reference given to ICUtility.setICESetupComponent at the start of Execute,
        /// before any reader runs.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef;

        /// <summary>
        /// Passed unchanged to whichever reader option selects; Execute does no check of its own on
        /// it.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter]
        public string filepath;

        /// <summary>
        /// Reader selector: 0 reads profile names, 1 the transient table, 2 a CSV profile. Any
        /// other value runs no reader and sets no error message, so the command quietly does
        /// nothing beyond setting the container.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter]
        public int option;

        /// <summary>
        /// Only used when option is 2, where it goes to readCSVProfile together with ColumnNames;
        /// for 0 and 1 it is ignored.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter(IsOptional = true)]
        public string ProfileName;

        /// <summary>
        /// Also only read for option 2. SetColumnNames stores the caller's list object itself, so
        /// later changes the caller makes to that list are seen by this command.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter(IsOptional = true)]
        public List<string> ColumnNames;

        #endregion

        #region Constructors

        /// <summary>
        /// The getter hands out the live backing list, which is null if no Set method or setter has
        /// run yet. The setter copies the given sequence into a new list, so later changes to the
        /// source do not leak in; a null value makes the List constructor throw
        /// ArgumentNullException.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new global::System.Collections.Generic.List<string>(value); }
        }

        /// <summary>
        /// Returns the command summary only for the empty-string key; every parameter name,
        /// including the five arguments, gets null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "":
                    return "<summary>\r\n This command will read profile file\r\n </summary>";
                default:
                    return null;
            }
        }

        #endregion
        #region Execute

        /// <summary>
        /// The container is set outside the try block, so an exception from setICESetupComponent
        /// escapes Execute instead of becoming an ErrorMessage.
        /// </summary>
        public void Execute(IFullContext context)
        {
            ICUtility.setICESetupComponent(contRef);            
            try
            {
                // Only one branch runs; for example option 2 with ProfileName "P" and ColumnNames
                // ["a","b"] calls readCSVProfile(filepath, "P", ["a","b"]).
                if (option == 0)
                {
                    ICUtility.readProfileNames(filepath);                   
                }
                else if (option == 1)
                {
                    ICUtility.readTransientTable(filepath);
                }
                else if (option == 2)
                {
                    ICUtility.readCSVProfile(filepath, ProfileName, ColumnNames);
                }
            }
            catch
            {
                // The bare catch takes every exception type and drops its details; only the
                // message chosen by option is kept. ErrorMessage is written only here and never
                // cleared by this method, so a message left by an earlier failure remains after a
                // later success.
                if (option == 0)
                {
                    ICUtility.ErrorMessage = "Unable to read profile names";
                }
                else if (option == 1)
                {
                    ICUtility.ErrorMessage = "Unable to read transient table";
                }
                else if (option == 2)
                {
                    ICUtility.ErrorMessage = "Unable to read CSV file";
                }
                
            }           
            
        }

        #endregion



        #region AutogeneratedStaticMethods

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            // All five setters run even when ProfileName or ColumnNames is null, so all five names
            // end up listed as specified arguments.
            var command = new global::Melmedex.ICEngine.Commands.ICEReadProfileFile();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Same build as the plain InvokeAsync, but a fresh configuration is marked WillBeWaitedFor
        /// and the call blocks on Wait until the command finishes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            var command = new global::Melmedex.ICEngine.Commands.ICEReadProfileFile();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            var invokeConfig = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, command).Wait();
        }

        /// <summary>
        /// Builds the command the same way and passes the progress monitor to the context alongside
        /// it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        { 
            var command = new global::Melmedex.ICEngine.Commands.ICEReadProfileFile();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Puts the monitor into a fresh configuration together with WillBeWaitedFor, then blocks
        /// on Wait.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            var command = new global::Melmedex.ICEngine.Commands.ICEReadProfileFile();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            var invokeConfig = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, command).Wait();
        }

        /// <summary>
        /// The caller's configuration is passed through as-is, with no change to WillBeWaitedFor.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            var command = new global::Melmedex.ICEngine.Commands.ICEReadProfileFile();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            var command = new global::Melmedex.ICEngine.Commands.ICEReadProfileFile();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            // The configuration is cloned before WillBeWaitedFor is set, so the caller's object is
            // left unmodified and can be reused for non-waiting calls.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Uses Create() rather than new, and submits to CurrentContext.AsCommandContext instead of
        /// a caller-supplied context; otherwise it matches the context-taking InvokeAsync.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            var command = Create();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Blocking form against the current context, using a fresh configuration with
        /// WillBeWaitedFor set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            var command = Create();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            var invokeConfig = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, command).Wait();
        }

        /// <summary>
        /// Submits with the caller's configuration unchanged to the current context.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            var command = Create();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Clones the configuration before marking it waited-for, as the context-taking variant
        /// does, then blocks on Wait.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            var command = Create();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICEReadProfileFile Create()
        {
            // The new instance has no recorded arguments; its argument list is not created until
            // the first Set call.
            return new global::Melmedex.ICEngine.Commands.ICEReadProfileFile();
        }

        /// <summary>
        /// Sets only the three required arguments, so ProfileName and ColumnNames stay null and are
        /// not recorded as specified.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICEReadProfileFile Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option)
        {
            var command = new global::Melmedex.ICEngine.Commands.ICEReadProfileFile();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            return command;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICEReadProfileFile Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath, int option, string ProfileName, System.Collections.Generic.List<string> ColumnNames)
        {
            var command = new global::Melmedex.ICEngine.Commands.ICEReadProfileFile();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            command.Setoption(option);
            command.SetProfileName(ProfileName);
            command.SetColumnNames(ColumnNames);
            return command;
        }

        /// <summary>
        /// Every Set method follows the same pattern: assign the field, append its name, return
        /// this for chaining. Calling one twice appends the name twice, since the list does no
        /// duplicate check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ICEReadProfileFile SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_contRef)
        {
            contRef = new_contRef;
            // Goes through the _arguments_ property, which creates the backing list on first use.
            _arguments_.Add("contRef");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ICEReadProfileFile Setfilepath(string new_filepath)
        {
            filepath = new_filepath;
            _arguments_.Add("filepath");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ICEReadProfileFile Setoption(int new_option)
        {
            option = new_option;
            _arguments_.Add("option");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ICEReadProfileFile SetProfileName(string new_ProfileName)
        {
            ProfileName = new_ProfileName;
            _arguments_.Add("ProfileName");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ICEReadProfileFile SetColumnNames(System.Collections.Generic.List<string> new_ColumnNames)
        {
            ColumnNames = new_ColumnNames;
            _arguments_.Add("ColumnNames");
            return this;
        }

        #endregion
        #region AutogenertedInstanceMethods

        /// <summary>
        /// Instance overloads submit this object with whatever arguments it already holds; none of
        /// them calls a Set method.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Blocks the calling thread on Wait without setting WillBeWaitedFor, unlike the static
            // InvokeAndWait overloads.
            context.InvokeAsync(this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// The monitor comes first here, before the context, the reverse of the static overloads'
        /// parameter order.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion
        #region Data Fields

        /// <summary>
        /// Public flag that this class neither reads nor writes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Backing store shared by _arguments_ and _SpecifiedArguments_; null until a Set method or
        /// the setter first runs.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _argumentsList_;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                // Lazy creation lets each Set method append without a null check, and leaves a
                // command built with no arguments holding a null list.
                if (_argumentsList_ == null) _argumentsList_ = new global::System.Collections.Generic.List<string>();
                return _argumentsList_;
            }
        }

        #endregion
    }
}
