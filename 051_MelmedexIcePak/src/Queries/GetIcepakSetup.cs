/*
 * A hidden query takes a data container reference and returns, through its output, the first data
 * reference of type "IcePakSetup" found in that container, or the default value if there is none.
 * Every static overload follows the same path: it builds a fresh instance, sets both arguments
 * through the chainable setters, and hands the instance to a query context. That context is either
 * passed in or taken from CurrentContext.AsQueryContext. Each setter records the argument's name
 * in a lazily created list, which _SpecifiedArguments_ exposes. Execute does the lookup under a
 * container read lock and writes the output once, after the lock is released.
 */
using System.Linq;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.IcePak.Queries
{
    /// <summary>
    /// The query is registered under the string "GetIcepakSetup" with Hidden exposure, so this
    /// string, not the class name, is what the attribute carries.
    /// </summary>
    [Melmedex.Core.Commands.QueryAttribute("GetIcepakSetup", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class GetIcepakSetup : Melmedex.Core.Commands.IQuery
    {
    
        #region Input properties
    
        /// <summary>
        /// Input container. Execute uses it both to take the read lock and to scope the lookup, so
        /// it should be set before the query runs.
        /// </summary>
        [ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
    
        #endregion
    
        #region Output properties
    
        /// <summary>
        /// The caller supplies this output object and reads the result from it after the query has
        /// run; Execute writes to it exactly once.
        /// </summary>
        [ParameterAttribute()]
        public Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity;

        #endregion

        public bool _IsArgListProcessed_;

        /// <summary>
        /// Backing list of the names of arguments that were set. It stays null until a setter runs
        /// or _SpecifiedArguments_ is assigned.
        /// </summary>
        private System.Collections.Generic.List<string> _argumentsList_;

        #region Execute

        /// <summary>
        /// A query to return the IcePakSetup properties
        /// </summary>
        void IQuery.Execute(IQueryContext context)
        {
            // Results are gathered into a local list so that the lock only has to cover the lookup
            // itself.
            var refs = new List<DataReference>();
            // The read lock is held for the duration of the using block and is disposed when the
            // block exits, including when the lookup throws.
            using (context.ContainerReadLock(Container))
            {
                // Selects references by the type string "IcePakSetup", and the lookup may yield
                // zero, one or several references.
                refs.AddRange(context.Project.GetDataReferencesByType(Container, "IcePakSetup"));
            }
            // With several matches, only the first in the order returned is kept; with none,
            // FirstOrDefault gives the default value, so callers must handle an empty result. The
            // Set call runs after the lock has been released.
            PropertiesEntity.Set(refs.FirstOrDefault());
        }

        #endregion
    
        #region Static Methods
    
        /// <summary>
        /// Create an instance of this query and invoke it asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context
                                                                        ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            // Each static overload repeats this pattern: a new instance, both setters (which also
            // record "Container" and "PropertiesEntity" in the argument list), then dispatch. The
            // async variants return the CommandAsyncResult without waiting.
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return context.InvokeAsync(instance);
        }
        
        /// <summary>
        /// Create an instance of this query and invoke it synchronously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context
                                        ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            // The synchronous variants build a fresh configuration flagged WillBeWaitedFor, then
            // block on Wait until the query completes.
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, instance).Wait();
        }

        /// <summary>
        /// Create an instance of this query and invoke it asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context
                                                                        ,Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor
                                                                        ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return context.InvokeAsync(progressMonitor,instance);
        }
        
        /// <summary>
        /// Create an instance of this query and invoke it synchronously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context
                                        ,Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor
                                        ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            // This path goes through the configuration overload of InvokeAsync, so the progress
            // monitor travels on the configuration rather than as a separate argument.
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, instance).Wait();
        }

        
        /// <summary>
        /// Create an instance of this query and invoke it asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context
                                                                        ,Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
                                                                        ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return context.InvokeAsync(invokeConfiguration,instance);
        }
        
        /// <summary>
        /// Create an instance of this query and invoke it synchronously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context
                                        ,Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
                                        ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            // The caller's configuration is cloned before the flag is set, so WillBeWaitedFor is
            // changed on the copy and not on the object the caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, instance).Wait();
        }



        /// <summary>
        /// Create an instance of this query and invoke it asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            // The overloads without a context argument dispatch to CurrentContext.AsQueryContext,
            // so they depend on a current context being available at call time.
            return CurrentContext.AsQueryContext.InvokeAsync(instance);
        }
        
        /// <summary>
        /// Create an instance of this query and invoke it synchronously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, instance).Wait();
        }

        /// <summary>
        /// Create an instance of this query and invoke it asynchronously.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
                                                                        ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration,instance);
        }
        
        /// <summary>
        /// Create an instance of this query and invoke it synchronously.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
                                        ,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                        ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance).Wait();
        }



        /// <summary>
        /// Create an instance of this query.
        /// </summary>
        public static GetIcepakSetup Create()
        {
            // No arguments are set here, so the argument list stays null and _SpecifiedArguments_
            // returns null until a setter is called.
            return new GetIcepakSetup();
        }

        /// <summary>
        /// Create an instance of this query.
        /// </summary>
        public static GetIcepakSetup Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
                                           ,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetIcepakSetup();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return instance;
        }

        /// <summary>
        /// Sets the value of the Container parameter.
        /// </summary>
        public GetIcepakSetup SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            // The name is appended on every call, so calling SetContainer twice records
            // "Container" twice, because the list does not remove duplicates. Returning this
            // allows chained calls, as in Create(...).
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the value of the PropertiesEntity output.
        /// </summary>
        public GetIcepakSetup SetPropertiesEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_PropertiesEntity)
        {
            // This works the same way as SetContainer: it assigns the output, appends
            // "PropertiesEntity" to the argument list, and returns this for chaining.
            PropertiesEntity = new_PropertiesEntity;
            _arguments_.Add("PropertiesEntity");
            return this;
        }

        /// <summary>
        /// Invoke this query synchronously.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            // Unlike the static synchronous overloads, this instance method dispatches without a
            // configuration, so WillBeWaitedFor is not set on this path; it still blocks on Wait.
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invoke this query asynchronously
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(this);
        }


        /// <summary>
        /// Invoke this query synchronously.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor
                                 ,Melmedex.Core.Commands.IQueryContext context)
        {
            // In the instance overloads the progress monitor comes before the context, which is
            // the reverse of the order used by the static overloads.
            context.InvokeAsync(
                        progressMonitor,
                        this).Wait();
        }

        /// <summary>
        /// Invoke this query asynchronously
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor
                                                                 ,Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor,this);
        }

        #endregion
    
        #region Utilities
    
        /// <summary>
        ///     Specifies the list of arguments that were set.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            // The getter hands out the backing list itself, which can be null. The setter copies
            // the given sequence into a new list, so later changes to the source do not show here,
            // and a null value makes the List constructor throw ArgumentNullException.
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }
        
        public static string _GetDocumentation_(string paramName)
        {
            // Returns null for every parameter name, so no documentation text is provided for
            // either argument.
            return null;
        }

        /// <summary>
        /// Private accessor used by the setters; it creates the list on first use so that Add never
        /// runs on a null list.
        /// </summary>
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                // Lazy creation means an instance that never has a setter called keeps a null
                // list, which _SpecifiedArguments_ then reports as null rather than empty.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }

        #endregion
    
    }
}
