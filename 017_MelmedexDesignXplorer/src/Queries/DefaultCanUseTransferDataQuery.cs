using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;

namespace Melmedex.DesignXplorer.Queries
{
    //============================================================
    // DefaultCanUseTransferDataQuery
    //============================================================
    [Query("DefaultCanUseTransferDataQuery", Namespace = "Parameters", Exposure = ExposureLevel.Internal)]
    public class DefaultCanUseTransferDataQuery : BaseTransferDataQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;

        /// <summary>
		/// Asynchronously invokes this query.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Handle to query output.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			context.InvokeAsync(q);
			return outputParam;
		}

		/// <summary>
		/// Synchronously invokes this query and waits for it to complete.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Type: System.Collections.Generic.List&lt;System.String&gt;; List of available data types</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			var invokeConfig = new InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfig, q).Wait();
			return outputParam.Get();
		}

		/// <summary>
		/// Asynchronously invokes this query.  Uses given progress monitor to report progress.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <param name="progressMonitor">Progress monitor to be used</param>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Handle to query output.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			context.InvokeAsync(progressMonitor, q);
			return outputParam;
		}

		/// <summary>
		/// Synchronously invokes this query and waits for it to complete. Uses given progress monitor to report progress.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <param name="progressMonitor">Progress monitor to be used</param>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Type: System.Collections.Generic.List&lt;System.String&gt;; List of available data types</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			var invokeConfig = new InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			invokeConfig.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfig, q).Wait();
			return outputParam.Get();
		}

		/// <summary>
		/// Asynchronously invokes this query with the given invoke configuration.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <param name="invokeConfiguration">Invoke configuration</param>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Handle to query output.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			context.InvokeAsync(invokeConfiguration, q);
			return outputParam;
		}

		/// <summary>
		/// Synchronously invokes this query with the given invoke configuration and waits for it to complete.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <param name="invokeConfiguration">Invoke configuration</param>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Type: System.Collections.Generic.List&lt;System.String&gt;; List of available data types</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, q).Wait();
			return outputParam.Get();
		}

		/// <summary>
		/// Asynchronously invokes this query.
		/// </summary>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Handle to query output.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			CurrentContext.AsQueryContext.InvokeAsync(q);
			return outputParam;
		}

		/// <summary>
		/// Synchronously invokes this query and waits for it to complete.
		/// </summary>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Type: System.Collections.Generic.List&lt;System.String&gt;; List of available data types</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			var invokeConfig = new InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, q).Wait();
			return outputParam.Get();
		}

		/// <summary>
		/// Asynchronously invokes this query with the given invoke configuration.
		/// </summary>
		/// <param name="invokeConfiguration">Invoke configuration</param>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Handle to query output.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, q);
			return outputParam;
		}

		/// <summary>
		/// Synchronously invokes this query with the given invoke configuration and waits for it to complete.
		/// </summary>
		/// <param name="invokeConfiguration">Invoke configuration</param>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Type: System.Collections.Generic.List&lt;System.String&gt;; List of available data types</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, q).Wait();
			return outputParam.Get();
		}

		/// <summary>
		/// Creates a new instance of type DefaultCanUseTransferDataQuery.
		/// </summary>
		/// <returns>Instance of query.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DefaultCanUseTransferDataQuery Create()
		{
			return new DefaultCanUseTransferDataQuery();
		}

		/// <summary>
		/// Creates a new instance of type DefaultCanUseTransferDataQuery
		/// and sets all the specified arguments.
		/// </summary>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Instance of query.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DefaultCanUseTransferDataQuery Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			return q;
		}

		/// <summary>
		/// Creates a new instance of type DefaultCanUseTransferDataQuery
		/// and sets all the specified arguments.
		/// </summary>
		/// <param name="SourceComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Source system component template</param>
		/// <param name="TargetComponentTemplate">Type: DataReference&lt;ComponentTemplate&gt;; Target system component template</param>
		/// <param name="TransferName">Type: System.String; Transfer name as defined in the schematic DataTransfers element</param>
		/// <param name="SourceSystemProperties">Source system properties</param>
		/// <param name="TargetSystemProperties">Target system properties</param>
		/// <param name="TransferDataTypes">Type: System.Collections.Generic.IEnumerable&lt;System.String&gt;; Available transfer data types</param>
		/// <returns>Instance of query.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DefaultCanUseTransferDataQuery Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			var q = new DefaultCanUseTransferDataQuery();
			q.SetSourceComponentTemplate(SourceComponentTemplate);
			q.SetTargetComponentTemplate(TargetComponentTemplate);
			q.SetTransferName(TransferName);
			q.SetSourceSystemProperties(SourceSystemProperties);
			q.SetTargetSystemProperties(TargetSystemProperties);
			q.SetTransferDataTypes(TransferDataTypes);
			var outputParam = new Output<List<string>>();
			q.SetCanUseDataTypes(outputParam);
			return q;
		}

		/// <summary>
		/// Sets the argument SourceComponentTemplate.
		/// </summary>
		/// <param name="new_SourceComponentTemplate">New SourceComponentTemplate value.</param>
		/// <returns>New DefaultCanUseTransferDataQuery.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DefaultCanUseTransferDataQuery SetSourceComponentTemplate(DataReference new_SourceComponentTemplate)
		{
			this.SourceComponentTemplate = new_SourceComponentTemplate;
			_arguments_.Add("SourceComponentTemplate");
			return this;
		}

		/// <summary>
		/// Sets the argument TargetComponentTemplate.
		/// </summary>
		/// <param name="new_TargetComponentTemplate">New TargetComponentTemplate value.</param>
		/// <returns>New DefaultCanUseTransferDataQuery.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DefaultCanUseTransferDataQuery SetTargetComponentTemplate(DataReference new_TargetComponentTemplate)
		{
			this.TargetComponentTemplate = new_TargetComponentTemplate;
			_arguments_.Add("TargetComponentTemplate");
			return this;
		}

		/// <summary>
		/// Sets the argument TransferName.
		/// </summary>
		/// <param name="new_TransferName">New TransferName value.</param>
		/// <returns>New DefaultCanUseTransferDataQuery.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DefaultCanUseTransferDataQuery SetTransferName(string new_TransferName)
		{
			this.TransferName = new_TransferName;
			_arguments_.Add("TransferName");
			return this;
		}

		/// <summary>
		/// Sets the argument SourceSystemProperties.
		/// </summary>
		/// <param name="new_SourceSystemProperties">New SourceSystemProperties value.</param>
		/// <returns>New DefaultCanUseTransferDataQuery.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DefaultCanUseTransferDataQuery SetSourceSystemProperties(SystemPropertyDictionary new_SourceSystemProperties)
		{
			this.SourceSystemProperties = new_SourceSystemProperties;
			_arguments_.Add("SourceSystemProperties");
			return this;
		}

		/// <summary>
		/// Sets the argument TargetSystemProperties.
		/// </summary>
		/// <param name="new_TargetSystemProperties">New TargetSystemProperties value.</param>
		/// <returns>New DefaultCanUseTransferDataQuery.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DefaultCanUseTransferDataQuery SetTargetSystemProperties(SystemPropertyDictionary new_TargetSystemProperties)
		{
			this.TargetSystemProperties = new_TargetSystemProperties;
			_arguments_.Add("TargetSystemProperties");
			return this;
		}

		/// <summary>
		/// Sets the argument TransferDataTypes.
		/// </summary>
		/// <param name="new_TransferDataTypes">New TransferDataTypes value.</param>
		/// <returns>New DefaultCanUseTransferDataQuery.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DefaultCanUseTransferDataQuery SetTransferDataTypes(IEnumerable<string> new_TransferDataTypes)
		{
			this.TransferDataTypes = new_TransferDataTypes;
			_arguments_.Add("TransferDataTypes");
			return this;
		}

		/// <summary>
		/// Sets the argument CanUseDataTypes.
		/// </summary>
		/// <param name="new_CanUseDataTypes">New CanUseDataTypes value.</param>
		/// <returns>New DefaultCanUseTransferDataQuery.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DefaultCanUseTransferDataQuery SetCanUseDataTypes(Output<List<string>> new_CanUseDataTypes)
		{
			this.CanUseDataTypes = new_CanUseDataTypes;
			_arguments_.Add("CanUseDataTypes");
			return this;
		}
		
		/// <summary>
		/// Synchronously invokes this query using the given context and waits for it to complete.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <returns>Type: System.Collections.Generic.List&lt;System.String&gt;; List of available data types</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public List<string> InvokeAndWait(IQueryContext context)
		{
			if (this.CanUseDataTypes == null)
			{
				this.SetCanUseDataTypes(new Output<List<string>>());
			}
			context.InvokeAsync(this).Wait();
			return this.CanUseDataTypes.Get();
		}

		/// <summary>
		/// Asynchronously invokes this query using the given context.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <returns>Handle to query output. This is the same handle as what gets passed during instance or static creation.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<List<string>> InvokeAsync(IQueryContext context)
		{
			if (this.CanUseDataTypes == null)
			{
				this.SetCanUseDataTypes(new Output<List<string>>());
			}
			context.InvokeAsync(this);
			return CanUseDataTypes;
		}
		
		/// <summary>
		/// Synchronously invokes this query using the given context and waits for it to complete.
		/// Uses given progress monitor to report progress.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <returns>Type: System.Collections.Generic.List&lt;System.String&gt;; List of available data types</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public List<string> InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.CanUseDataTypes == null)
			{
				this.SetCanUseDataTypes(new Output<List<string>>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.CanUseDataTypes.Get();
		}

		/// <summary>
		/// Asynchronously invokes this query using the given context.
		/// Uses given progress monitor to report progress.
		/// </summary>
		/// <param name="context">Context in which this query is invoked.</param>
		/// <returns>Handle to query output. This is the same handle as what gets passed during instance or static creation.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<List<string>> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.CanUseDataTypes == null)
			{
				this.SetCanUseDataTypes(new Output<List<string>>());
			}
			context.InvokeAsync(progressMonitor, this);
			return CanUseDataTypes;
		}
		
		/// <summary>
		/// Gets or sets the names of the arguments that have been specified for this query.
		/// </summary>
		/// <value>Names of the specified arguments.</value>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}
			set
			{
				_argumentsList_ = new List<string>(value);
			}
		}

		/// <summary>
		/// Gets the documentation for the specified parameter name.
		/// </summary>
		/// <param name="paramName">Name of the parameter for which documentation is required.</param>
		/// <returns>Documentation for the specified parameter; null if there is no documentation.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
