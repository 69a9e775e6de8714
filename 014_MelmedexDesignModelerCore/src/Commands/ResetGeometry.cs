/*
 * Resets a geometry container by running a fixed sequence of steps in Execute. It resolves the
 * container's Geometry data reference, closes any open editor on it, cleans up the cell, restores
 * the default preferences and sets the container icon to a generic one. The static and instance
 * Invoke overloads only create an instance, record Container through SetContainer and dispatch it
 * on a supplied or current command context. The dispatch either returns the asynchronous result or
 * blocks on it. Recorded argument names are kept in a list created on first use and exposed
 * through _SpecifiedArguments_.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Registered for journaling as a container method named Reset, whereas the rename command uses
    /// an entity-level journaling attribute.
    /// </summary>
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Reset")]
    [Melmedex.Core.Commands.Command("ResetGeometry", Namespace = "DesignModeler", Exposure = (Melmedex.Core.DataSpecs.ExposureLevel)3)]
    public class ResetGeometry : global::Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
    {
        /// <summary>
        /// The container to reset; both the data reference lookup and the container-level steps use
        /// it.
        /// </summary>
        [global::Melmedex.Core.Commands.Parameter]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        /// <summary>
        /// Runs with no error handling, so an exception from any step propagates and the later
        /// steps do not run; the steps already done are not reversed here.
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // Both of the next calls take this reference, so it is resolved first, looked up under
            // "Geometry" within Container.
            var dataReference = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");
            // The editor is closed before the cell cleanup runs, keeping the reference's use in
            // that order.
            Addin.CloseGeometryEditorIfOpen(context, dataReference, false);
            Addin.CleanUpGeometryCell(context, dataReference);
            // Preferences and icon apply to the container itself, not to the data reference
            // resolved above.
            Addin.SetDefaultPreferencesOnContainer(context, Container);
            // Runs the icon command synchronously in the same context, so Execute returns only
            // after the icon is set.
            SetIconForContainerCommand.InvokeAndWait(context, Container, "generic");
        }

        /// <summary>
        /// Queues an instance with Container recorded and returns without waiting.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {

            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            return context.InvokeAsync(commandInstance);
        }


        /// <summary>
        /// Wraps the dispatch in a new configuration with WillBeWaitedFor set, then blocks until
        /// the command completes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {

            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        /// <summary>
        /// Passes the progress monitor directly to the context and returns the result without
        /// waiting.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {

            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            return context.InvokeAsync(progressMonitor, commandInstance);
        }

        /// <summary>
        /// Carries the progress monitor inside the configuration, alongside WillBeWaitedFor.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {

            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        /// <summary>
        /// The caller's configuration is passed on unchanged.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {

            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            return context.InvokeAsync(invokeConfiguration, commandInstance);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {

            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            // Cloning keeps the caller's configuration unmodified; only the copy is marked as
            // waited for.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        /// <summary>
        /// Resolves the context from CurrentContext at call time instead of taking one as an
        /// argument.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Core.Commands.ICommandContext context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            return context.InvokeAsync(commandInstance);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Core.Commands.ICommandContext context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Core.Commands.ICommandContext context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            return context.InvokeAsync(invokeConfiguration, commandInstance);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Core.Commands.ICommandContext context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            // Only the cloned configuration gets WillBeWaitedFor set; the caller's object stays as
            // it was.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
        }

        /// <summary>
        /// Returns an instance with no Container and no recorded arguments; SetContainer must be
        /// called before running it, or Execute works with a null container.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetGeometry Create()
        {
            return new ResetGeometry();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetGeometry Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            ResetGeometry commandInstance = new ResetGeometry();
            commandInstance.SetContainer(Container);

            return commandInstance;
        }

        /// <summary>
        /// Records "Container" on every call, so repeated calls add duplicate names; it returns
        /// this so that calls can be chained.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetGeometry SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }


        /// <summary>
        /// Blocks on the context's default dispatch without setting WillBeWaitedFor, unlike the
        /// static waiting overloads.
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
        /// The getter returns null until a name has been recorded; the setter copies the sequence
        /// into a new list that replaces the current one.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<global::System.String> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// An empty name yields the command summary, "Container" yields its description, and any
        /// other name yields null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::System.String _GetDocumentation_(global::System.String paramName)
        {

            if (paramName.Length  == 0)
            {
                return "<summary>\r\n Reset the Geometry Container\r\n </summary>";
            }

            if (paramName == "Container")
            {
                return "The Geometry Container data reference";
            }

            return null;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Creates the backing list on first use, so SetContainer can always append to it.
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
