/*
 * Renames one geometry parameter, found by its displayed text in the container of the referenced
 * geometry. It then repoints every parameter adapter in that same container whose ParameterName
 * still holds the old text. Execute does the work, taking a write lock on the owning container for
 * each property write. The static and instance Invoke overloads only build an instance through the
 * Set methods and hand it to a command context, which either returns the asynchronous result or
 * blocks on it. Each Set call records its argument name in a list that is created on first use and
 * exposed as _SpecifiedArguments_.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands.Standard;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Execute reads only the three parameter fields, so all of them must hold values before the
    /// command runs; none of them is checked for null.
    /// </summary>
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.DesignModeler.Core.Addin:Geometry", "Geometry", "RenameDMParameter")]
    [Melmedex.Core.Commands.Command("RenameDMParameter", Namespace = "DesignModeler", Exposure = (Melmedex.Core.DataSpecs.ExposureLevel)3)]
    public class RenameDMParameterCommand : global::Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
    {
        /// <summary>
        /// Only the Container of this reference is used, both to search for the parameter and to
        /// find the adapters; the referenced data itself is never read.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter]
        public global::Melmedex.Core.DataModel.DataReference GeometryDataRef;

        /// <summary>
        /// The current displayed text of the parameter, matched with ordinary string equality, so
        /// it must match exactly, including case and spaces.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter]
        public global::System.String ParameterName;

        /// <summary>
        /// Written both to the parameter's DisplayText and to the ParameterName of every adapter
        /// that matched the old text.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter]
        public global::System.String NewName;

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        /// <summary>
        /// Renames only when exactly one parameter matches; with zero or several matches it returns
        /// having changed nothing, and it reports neither case to the caller.
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {

            try
            {
              
                var projectParameters = ParameterManager.Queries.GetAllParametersForContainerQuery.InvokeAndWait(GeometryDataRef.Container);

                // Each DisplayText is read as a string, and a value of another type becomes null,
                // so it matches only a null ParameterName. Example: parameters shown as "Length",
                // "Width" and "Length", with ParameterName "Length", give a list of two.
                var ParameterRenameiteration = projectParameters.Where(parameter => GetEntityPropertyQuery.InvokeAndWait(parameter, "DisplayText") as string == ParameterName).ToList();

                // Two matches, as in the example above, cannot be told apart, so both parameters
                // and every adapter are left untouched.
                if (ParameterRenameiteration.Count != 1)
                {
                    return;
                }

                var geomParameter = ParameterRenameiteration[0];

                // The parameter can sit in a different container from the geometry, so the lock is
                // taken on the parameter's own container.
                var geomContainer = geomParameter.Container;

                // The lock is released when the using block ends, so it covers only this one
                // property write.
                using (context.ContainerWriteLock(geomContainer))
                {
                    context.Project.SetProperty(geomParameter, "DisplayText", NewName);
                }

                // Adapters are collected from the geometry's container, not from the parameter's
                // container.
                var linkContainers = ProjectSchematicHelper.GetDataReferencesByType(context, GeometryDataRef.Container, "ParameterAdapter");
                foreach (var currDataRef in linkContainers)
                {

                    // ParameterName still holds the old text, because the rename above changed
                    // only the stored property and not this field. Adapters that point at any
                    // other parameter are skipped.
                    var prop = DataModelHelper.GetProperty<String>(context, currDataRef, "ParameterName");
                    if (prop == ParameterName)
                    {
                        // Each adapter gets a write lock on its own container, taken and released
                        // separately for every adapter that matches.
                        DataContainerReference linkContainer = currDataRef.Container;
                        using (context.ContainerWriteLock(linkContainer))
                        {
                            context.Project.SetProperty(currDataRef, "ParameterName", NewName);
                        }
                    }

                   
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged. A failure after the parameter write leaves the parameter
                // renamed while the remaining adapters keep the old name, since this method does
                // not undo earlier writes.
                throw;
            }
        }

        /// <summary>
        /// Builds an instance with all three arguments recorded, queues it on the given context and
        /// returns without waiting.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {

            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            return context.InvokeAsync(commandInstance);
        }


        /// <summary>
        /// Unlike the plain asynchronous overload, it passes a fresh configuration with
        /// WillBeWaitedFor set and then blocks until the command finishes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {

            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        /// <summary>
        /// Hands the progress monitor straight to the context rather than wrapping it in a
        /// configuration.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {

            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            return context.InvokeAsync(progressMonitor, commandInstance);
        }

        /// <summary>
        /// The progress monitor travels inside a new configuration together with WillBeWaitedFor,
        /// instead of as a separate argument.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {

            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        /// <summary>
        /// Passes the caller's configuration through unchanged, whatever its WillBeWaitedFor value
        /// is.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {

            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            return context.InvokeAsync(invokeConfiguration, commandInstance);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {

            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            // Clones the configuration before setting the flag, so the object the caller passed
            // keeps its original value and can be reused.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        /// <summary>
        /// Overloads without a context argument resolve it from CurrentContext at the moment of the
        /// call.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {
            global::Melmedex.Core.Commands.ICommandContext context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            return context.InvokeAsync(commandInstance);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {
            global::Melmedex.Core.Commands.ICommandContext context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {
            global::Melmedex.Core.Commands.ICommandContext context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            return context.InvokeAsync(invokeConfiguration, commandInstance);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {
            global::Melmedex.Core.Commands.ICommandContext context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            // Cloning leaves the caller's configuration unchanged; only the copy is marked as
            // waited for.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        /// <summary>
        /// Returns an instance with no arguments recorded, so _SpecifiedArguments_ stays null until
        /// a setter runs or the property is assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RenameDMParameterCommand Create()
        {
            return new RenameDMParameterCommand();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RenameDMParameterCommand Create(global::Melmedex.Core.DataModel.DataReference GeometryDataRef, global::System.String ParameterName, global::System.String NewName)
        {
            RenameDMParameterCommand commandInstance = new RenameDMParameterCommand();
            commandInstance.SetGeometryDataRef(GeometryDataRef);
            commandInstance.SetParameterName(ParameterName);
            commandInstance.SetNewName(NewName);

            return commandInstance;
        }

        /// <summary>
        /// Stores the value and appends the argument's name to the recorded list. Calling it twice
        /// appends the name twice. It returns this so that calls can be chained.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RenameDMParameterCommand SetGeometryDataRef(Melmedex.Core.DataModel.DataReference new_GeometryDataRef)
        {
            GeometryDataRef = new_GeometryDataRef;
            _arguments_.Add("GeometryDataRef");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RenameDMParameterCommand SetParameterName(System.String new_ParameterName)
        {
            ParameterName = new_ParameterName;
            _arguments_.Add("ParameterName");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RenameDMParameterCommand SetNewName(System.String new_NewName)
        {
            NewName = new_NewName;
            _arguments_.Add("NewName");
            return this;
        }


        /// <summary>
        /// Waits on the context's default dispatch without building a configuration, so
        /// WillBeWaitedFor is not set here, unlike in the static InvokeAndWait overloads.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }


        /// <summary>
        /// Takes the monitor first and the context second, the reverse of the order used by the
        /// static overloads.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The getter returns the backing list itself, which is null if no argument has been
        /// recorded. The setter copies the given sequence into a new list, replacing any names
        /// recorded so far.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<global::System.String> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// An empty name yields the command's summary, each of the three parameter names yields its
        /// description, and any other name yields null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::System.String _GetDocumentation_(global::System.String paramName)
        {

            if (paramName.Length  == 0)
            {
                return "<summary>\r\n RenameDMParameter Command: Propagates a geometry editor parameter change through the Addin and to the Project Schematic\r\n </summary>";
            }

            if (paramName == "GeometryDataRef")
            {
                return "Geometry Data Reference";
            }

            if (paramName == "ParameterName")
            {
                return "Name of the Parameter";
            }

            if (paramName == "NewName")
            {
                return "Value of Parameter";
            }

            return null;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Creates the backing list on first use so the setters can append without a null check;
        /// unlike the public getter, it never returns null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
