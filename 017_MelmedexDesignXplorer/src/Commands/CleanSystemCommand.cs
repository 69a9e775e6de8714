using System;
using System.Collections.Generic;
using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Clean system
    /// deletes generated data, which means all data of the EvaluationContainer + metamodel.clean of each cells of system
    /// </summary>
    /// <seealso cref="Melmedex.Core.Commands.ICommand" />
    [Command("CleanSystem", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Undefined)]
    public class CleanSystemCommand : ICommand
    {
        /// <summary>
        /// The "first container" parameter
        /// </summary>
        [Parameter]
        public DataContainerReference FirstContainer;

        /// <summary>
        /// The "PropsModified" parameter
        /// </summary>
        [Parameter(IsOptional = true)]
        public ICollection<string> PropsModified = null;

        #region ICommand Members
        /// <summary>
        /// Execute the command
        /// clean the tree in taking into account the parent
        /// </summary>
        /// <param name="context">The currrent context.</param>
        public void Execute(IFullContext context)
        {
            TraceWriter.WriteLine("***** CleanSystemCommand " + FirstContainer.Name);
            // A null result means the container holds no metamodel, and the whole command then
            // does nothing, including the suspend and resume events.
            DataReference firstDR = Addin.GetMetaModelFromContainer(context, FirstContainer);

            if (firstDR != null)
            {
                // The end event is published in the finally block, so user interface sync resumes
                // even when the clean fails partway.
                try
                {
                    // stop event in DxTabDataModelInterface because a delete can generate a lot of events and the synchro time can be big for all the events
                    context.EventManager.PublishAndWait(new DXForceToSuspendUISyncEvent("CleanSystem", "Start"));

                    // TryBind may return null, and then nothing is cleaned, but the start and end
                    // events are still published.
                    ModelDataObject firstMDO = context.Project.TryBind<ModelDataObject>(firstDR);

                    if (firstMDO != null)
                    {
                        ReadOnlyDictionary<string, object> firstProperties;
                        // The properties are read under a read lock and copied into a local
                        // dictionary, so the lock is not held during the long clean that follows.
                        using (context.ContainerReadLock(firstDR.Container))
                        {
                            firstProperties = context.Project.GetProperties(firstDR);
                        }
                        // delete the DesignPoints in cascade only if not ParameterChange change (which are associated with a specific command) or empty string for RcpX Command Wizard
                        bool deleteDesignPoints = (PropsModified != null) ? PropsModified.Contains(DataModel.enumParameterSetChangeTypes.NonParametricChange.ToString()) : false;
                        // Only DOE and Standard_RSM natures change this flag, so every other
                        // nature always deletes its design points in cascade.
                        bool deleteFoundDesignPoints = true;
                        // The cast assumes the "Nature" property is always present and holds an
                        // enumMetaModelNature; a missing key or another type throws, and the catch
                        // below passes it on to the caller.
                        enumMetaModelNature Nature = (enumMetaModelNature)firstProperties["Nature"];
                        switch (Nature)
                        {
                            case enumMetaModelNature.DOE:
                                // The as-cast assumes a DOE nature always comes with a
                                // DOEModelDataObject; if it does not, the null reference is
                                // passed on by the catch below and nothing is cleaned.
                                if ((firstMDO as DOEModelDataObject).IsCustom(context))
                                {
                                    // Custom DOE is not only a list of DP, so it should not be deleted in cascade when a Parameter Change ShowWarningMessageAtLoading = 1 (ex Parameter Change)
                                    /* Ex of 	4 DPs in custom DOE
                                                    complete DOE					4 DPs
                                                    	1					
                                                    	2					
                                                    	3					
                                                    	4					
                                                    */
                                    deleteFoundDesignPoints = false;
                                }
                                // A non-custom DOE keeps deleteFoundDesignPoints true, so its
                                // points are deleted whatever changed.
                                break;
                            case enumMetaModelNature.Standard_RSM:
                                /* Ex of 8+2= 10 DPs
                                                complete DOE					8 DPs
                                                    1					
                                                    2					
                                                    3					
                                                    4					
                                                    5					
                                                    6					
                                                    7					
                                                    8					
                                                response surface							helper DPs
                                                    9						2 DPs
                                                    10						
                                            */
                                deleteFoundDesignPoints = deleteDesignPoints;
                                // A response surface deletes its points only for a non-parametric
                                // change; a null or empty PropsModified keeps them.
                                break;
                        }
                        // This block runs only when points are being kept, for a custom DOE or for
                        // a response surface without a non-parametric change.
                        if (!deleteFoundDesignPoints)
                        {
                            // At most one of the two actions below runs, and a change of enabled
                            // state takes priority over a DOE change.
                            bool changeEnabled = false;
                            bool changeDOE = false;
                            // A non-parametric change always means a DOE change. Note that for a
                            // response surface this case never reaches here, because such a change
                            // already set deleteFoundDesignPoints to true.
                            if (deleteDesignPoints)
                            {
                                changeDOE = true;
                            }
                            else if (((PropsModified != null) && (PropsModified.Count > 0)))
                            {
                                // For new parameter value we do not need to launch a DOE update, Points will be done as any others
                                changeEnabled = PropsModified.Contains("Enabled");
                                // For a response surface, a change of the input parameter's nature
                                // also counts as an enabled change, so all of its points are
                                // removed.
                                if (Nature == enumMetaModelNature.Standard_RSM)
                                {
                                    changeEnabled = changeEnabled || PropsModified.Contains("Nature");
                                }
                                // A new constant value needs the kept points to be re-solved
                                // rather than deleted.
                                changeDOE = PropsModified.Contains("ConstantValue");
                            }
                            // The solve status is reset under a write lock before any points are
                            // removed or invalidated, so the cell never shows a solution that no
                            // longer matches its points.
                            using (context.ContainerWriteLock(firstDR.Container))
                            {
                                // This reset happens in every keep case, even when PropsModified
                                // is null or empty and neither action below runs.
                                context.Project.SetProperty(firstDR, "SolveStatus", enumMMSolveStatus.NoSolution);
                            }
                            if (changeEnabled)
                            {
                                // Change of enabled and/or nature props of inpparam thanks to a parameter change => all design points should be deleted at cleanstep
                                firstMDO.RemoveAllDPs();
                                deleteFoundDesignPoints = true;
                            }
                            else if (changeDOE)
                            {
                                // The design sets come from the parametric context that is the
                                // source of this container.
                                DataReference dpSetDR = Addin.GetSourceEntity(context, firstDR.Container, "ParametricContext");
                                IDXContext dpSet = context.Project.Bind<IDXContext>(dpSetDR);
                                // Addin.Locker serializes access to the shared design set manager
                                // while the sets are enumerated and changed.
                                lock (Addin.Locker)
                                {
                                    IParameterSetItf parameterSet = dpSet.ParameterSet;
                                    // The value 255 is passed as given to get_DesignSets.
                                    IListCpp dsList = (IListCpp)dpSet.DesignSetManager.get_DesignSets(firstMDO.AdaptedObject, parameterSet, 255);
                                    foreach (IDesignSet ds in dsList)
                                    {
                                        // clean to remove duplicated points
                                        // remove duplicated points means remove table with Checksum Values
                                        if (!ds.OutputValuesEditable)
                                        {
                                            ds.DirectOutputsSolved = false;
                                            ds.DerivedOutputsSolved = false;
                                        }
                                    }
                                }
                            }
                        }
                        // This runs on every path that reaches this point, and the flag decides
                        // whether design points are deleted in cascade down the tree.
                        firstMDO.RecursiveClean(context, deleteFoundDesignPoints);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    context.EventManager.PublishAndWait(new DXForceToSuspendUISyncEvent("CleanSystem", "End"));
                }
            }
        }
        #endregion

        #region InvokeAsync/InvokeAndWait over ICommandBase, Portfolio managment

        /// <summary>
        /// Executes the command on current context.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <returns>
        /// an AsyncCommandResult object
        /// </returns>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context
        , DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            return context.InvokeAsync(command);
        }


        /// <summary>
        /// Executes the command on current context, and waits for it to end.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static void InvokeAndWait(IProtectedContext context
        , DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }


        /// <summary>
        /// Executes the command on current context.
        /// </summary>
        /// <param name="context">The context on which to execute.</param> 
        /// <param name="progressMonitor">The object which will receive progress notifications.</param>
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <returns>
        /// an AsyncCommandResult object
        /// </returns>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor
        , DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            return context.InvokeAsync(progressMonitor, command);
        }


        /// <summary>
        /// Executes the command on current context, and waits for it to end.
        /// </summary>
        /// <param name="context">The context on which to execute.</param> 
        /// <param name="progressMonitor">The object which will receive progress notifications.</param>
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor
        , DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }


        /// <summary>
        /// Executes the command on current context.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <param name="invokeConfiguration">The object configuring the command invocation</param>			
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <returns>
        /// an AsyncCommandResult object
        /// </returns>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration
        , DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            return context.InvokeAsync(invokeConfiguration, command);
        }


        /// <summary>
        /// Executes the command on current context, and waits for it to end.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <param name="invokeConfiguration">The object configuring the command invocation</param>			
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration
        , DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            // The configuration is cloned, so setting WillBeWaitedFor does not change the object
            // the caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Executes the command on current context.
        /// </summary>
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <returns>
        /// an AsyncCommandResult object
        /// </returns>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static CommandAsyncResult InvokeAsync(DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }


        /// <summary>
        /// Executes the command on current context, and waits for it to end.
        /// </summary>
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static void InvokeAndWait(DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }


        /// <summary>
        /// Executes the command on current context.
        /// </summary>
        /// <param name="invokeConfiguration">The object configuring the command invocation</param>			
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <returns>
        /// an AsyncCommandResult object
        /// </returns>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration
        , DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }


        /// <summary>
        /// Executes the command on current context, and waits for it to end.
        /// </summary>
        /// <param name="invokeConfiguration">The object configuring the command invocation</param>			
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration
        , DataContainerReference FirstContainer
        , ICollection<string> PropsModified
        )
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            // The caller's configuration is cloned, so forcing WillBeWaitedFor does not alter it.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Creates a command instance with default arguments.
        /// </summary>
        /// <returns>A CleanSystemCommand command instance to create.</returns>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static CleanSystemCommand Create()
        {
            return new CleanSystemCommand();
        }


        /// <summary>
        /// Creates a command instance with the specified arguments.
        /// </summary>
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <returns>A CleanSystemCommand command instance to create.</returns>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static CleanSystemCommand Create(DataContainerReference FirstContainer)
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            return command;
        }


        /// <summary>
        /// Creates a command instance with the specified arguments.
        /// </summary>
        /// <param name="FirstContainer">The "first container" parameter</param>
        /// <param name="PropsModified">The "PropsModified" parameter</param>
        /// <returns>A CleanSystemCommand command instance to create.</returns>
        /// <remarks>The command signature is the following:
        /// <para>Clean the tree in taking into account the parent .</para>
        /// </remarks>
        public static CleanSystemCommand Create(DataContainerReference FirstContainer, ICollection<string> PropsModified)
        {
            CleanSystemCommand command = new CleanSystemCommand();
            command.SetFirstContainer(FirstContainer);
            command.SetPropsModified(PropsModified);
            return command;
        }


        /// <summary>
        /// Set method for "FirstContainer" parameter.
        /// </summary>
        /// <param name="new_FirstContainer">New value for the parameter.</param>
        /// <returns>The command instance, for fluent-style invokation.</returns>
        public CleanSystemCommand SetFirstContainer(DataContainerReference new_FirstContainer)
        {
            FirstContainer = new_FirstContainer;
            // Each setter records the argument name, so the name list shows which parameters were
            // set explicitly. Calling a setter twice adds the name twice.
            _arguments_.Add("FirstContainer");
            return this;
        }


        /// <summary>
        /// Set method for "PropsModified" parameter.
        /// </summary>
        /// <param name="new_PropsModified">New value for the parameter.</param>
        /// <returns>The command instance, for fluent-style invokation.</returns>
        public CleanSystemCommand SetPropsModified(ICollection<string> new_PropsModified)
        {
            PropsModified = new_PropsModified;
            _arguments_.Add("PropsModified");
            return this;
        }

        /// <summary>
        /// Executes the command on given context, and waits for it to end.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Executes the command on given context.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <returns>An object representing the execution. </returns>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Executes the command, and waits for it to end.
        /// </summary>
        /// <param name="progressMonitor">The object which will receive progress notifications.</param>
        /// <param name="context">The context on which to execute.</param>
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="progressMonitor">The object which will receive progress notifications.</param>
        /// <param name="context">The context on which to execute.</param>
        /// <returns>An object representing the execution. </returns>
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion

        #region ICommand implementation

        /// <summary>
        /// Gets or sets the fake value of _namedArgs. This is made for internal purpose. You should not set this value.
        /// </summary>
        /// <value>An IEnumerable of argument names.</value>
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                // The setter copies the sequence, so later changes to the caller's collection are
                // not seen; a null value throws.
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        /// <summary>
        /// Returns documentation for specified parameter in XmlDoc format.
        /// </summary>
        /// <param name="paramName">the paramName to search documentation for. Pass an empty string to get command documentation.</param>
        /// <returns>The corresponding documentation.</returns>
        public static string _GetDocumentation_(string paramName)
        {
            // Only an empty name returns documentation; any other name returns null, and a null
            // name throws.
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Clean system\r\n deletes generated data, which means all data of the EvaluationContainer + metamodel.clean of each cells of system\r\n </summary>";
            }
            return null;
        }

        #endregion

        private System.Collections.Generic.List<string> _argumentsList_;
        /// <summary>
        /// The list is created lazily, so _SpecifiedArguments_ returns null until a setter or the
        /// property setter has run.
        /// </summary>
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
        /// <summary>
        /// Declaration of _IsArgListProcessed_ internal field
        /// </summary>
        public bool _IsArgListProcessed_;
    }

}
