using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Runtime.CompilerServices;
using Melmedex.ACT.Interop;

using Melmedex.Core.Commands;

/// <summary>
/// Obtains the custom data entity from a container based on the entity's type and name.
/// </summary>
namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[QueryAttribute("GetCustomEntity", Namespace="ACT")]
	public class GetCustomEntityQuery : Melmedex.Core.Commands.IQuery
	{
		/// <summary>
		/// Query implementation of the ACT method 'GetCustomEntity'.
		/// </summary>
		public void Execute(Melmedex.Core.Commands.IQueryContext context)
		{
			// If either Type or Name is null or empty, both are replaced together, so a call with
			// only a Type still resolves to the ACTObject default rather than to a half-specified
			// identifier. This overwrites the query's own fields, so a reused query instance keeps
			// the fallback values afterwards.
			if(string.IsNullOrEmpty(Type) || string.IsNullOrEmpty(Name))
			{
				Type = "ACTObject";
				Name = "ACTObject";
			}
			
			Melmedex.Core.DataModel.DataReference entity = null;
			// The lookup runs under the container's read lock so the data reference is resolved
			// against a consistent container; the lock is released when the using block ends,
			// before the result is published.
			using (context.ContainerReadLock(Container))
			{
				// The identifier combines the container's name with the possibly defaulted Type
				// and Name; a lookup that finds nothing sets Entity to whatever GetDataReference
				// returns.
				entity = context.Project.GetDataReference(new Melmedex.Core.DataModel.DataIdentifier(Container.Name, Type, Name));
			}
			
			// The result is stored into the Output object supplied through SetEntity; Execute
			// assumes Entity is non-null, which every static helper and the instance Invoke
			// methods ensure before invoking.
			Entity.Set(entity);
		}
	
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context, 
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			// The Output object is returned before the query has necessarily run; its value is
			// only meaningful once the invocation completes.
			context.InvokeAsync(query);
			return Entity;
		}
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
			Melmedex.Core.Commands.IQueryContext context, 
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			// WillBeWaitedFor is set because this thread blocks on Wait until the query finishes,
			// after which Entity.Get reads the completed result.
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return Entity.Get();
		}
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context, 
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			context.InvokeAsync(progressMonitor, query);
			return Entity;
		}
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
			Melmedex.Core.Commands.IQueryContext context, 
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			// Progress reporting is passed through the configuration here, since the waiting
			// overload needs a configuration to carry WillBeWaitedFor as well.
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return Entity.Get();
		}
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context, 
			InvokeConfiguration invokeConfiguration, 
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			context.InvokeAsync(invokeConfiguration, query);
			return Entity;
		}
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
			Melmedex.Core.Commands.IQueryContext context, 
			InvokeConfiguration invokeConfiguration, 
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			// The caller's configuration is cloned before WillBeWaitedFor is set, so the object
			// passed in is left unchanged and can be reused for a non-waiting call without
			// carrying the waited-for flag.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return Entity.Get();
		}
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			// Runs against the ambient query context, so this overload needs a current context to
			// exist at the time of the call.
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
			return Entity;
		}
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			// Uses the ambient query context and blocks until completion, so the Entity read below
			// sees the finished result.
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return Entity.Get();
		}
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
			Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return Entity;
		}
	
		/// <summary>
		/// Creates the query and invokes it in the current running context.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
			Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		)
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			// Cloning keeps the caller's configuration untouched; setting WillBeWaitedFor directly
			// on it would leak the flag into any later invocation that reuses the same object.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return Entity.Get();
		}
	
	
		/// <summary>
		/// Property that allows one to test if the 'ArgumentList' method overload has been called on this object.
		/// </summary>
		/// <remarks>
		/// Methods defined in modeling files can use either the traditional formal argument list or they can allow calling with an argument list
		/// (supports 'optional' parameters and 'sparse' assignment). If a method is called via an argument list (which is checked for here using
		/// this property), then only properties that are listed in the _SpecifiedArguments_ collection need to be examined for setting their values.
		/// (all the other arguments will be set to the method designers 'default' values and since they had not been specified).
		/// </remarks>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		/// <summary>
		/// Allows one to set and retrieve the list of names for paramaters that have values.
		/// </summary>
		/// <remarks>
		/// You should only need to reference this property if the _IsArgListProcessed_ property of the command is true.
		/// </remarks>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}
			set
			{
				// The incoming sequence is copied into a new list, so later changes to the
				// caller's collection do not alter the recorded argument names.
				_argumentsList_ = new List<string>(value);
			}
		}
			
		/// <summary>
		/// Collection storing the names of parameters that have values.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		/// <summary>
		/// Internal utility property that manipulates the collection of specified arguments/parameters.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
			{
				// The list is created lazily so the Set methods can record names on a freshly
				// constructed query without a separate initialisation step.
				if (_argumentsList_ == null)
				{
					_argumentsList_ = new List<string>();
				}
				return _argumentsList_;
			}
		}
			
		
		/// <summary>
		/// Access to documentation associated with the command.
		/// </summary>
		/// <param name="paramName">The parameter for which one wants to find documentation.</param> <remarks>The empty string is passed for getting documentation about the command in general</remarks>
		/// <returns>A string giving the documentation</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			// An empty name returns the general command documentation; a null name throws here
			// because Length is read before any comparison.
			if(paramName.Length == 0)
			{
				return @"<summary>
 Obtains the custom data entity from a container based on the entity's type and name.
 </summary>";
			}
			if(paramName == "Container")
			{
				return "The tasks's container.";
			}
			if(paramName == "Type")
			{
				return "The entity type.";
			}
			if(paramName == "Name")
			{
				return "The entity name.";
			}
			if(paramName == "Entity")
			{
				return @"";
			}
			// Unknown parameter names yield null rather than an empty string, which distinguishes
			// them from Entity's empty documentation.
			return null;
		}
	
		/// <summary>
		/// Command's input argument: 'Container'
		///
		/// The tasks's container.
		/// </summary>
		[ParameterAttribute]
		public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
	
		/// <summary>
		/// Set the command's input argument 'Container'.
		///
		/// The tasks's container.
		///
		/// Returns the command query itself in order to allow Fluent's stream syntax.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetCustomEntityQuery SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;
			// Each Set call appends the argument name without checking for duplicates, so calling
			// a setter twice lists that name twice.
			_arguments_.Add("Container");
			return this;
		}

		/// <summary>
		/// Command's input argument: 'Type'
		///
		/// The entity type.
		/// </summary>
		[ParameterAttribute(IsOptional = true)]
		public string Type;
	
		/// <summary>
		/// Set the command's input argument 'Type'.
		///
		/// The entity type.
		///
		/// Returns the command query itself in order to allow Fluent's stream syntax.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetCustomEntityQuery SetType(string new_Type)
		{
			Type = new_Type;
			_arguments_.Add("Type");
			return this;
		}

		/// <summary>
		/// Command's input argument: 'Name'
		///
		/// The entity name.
		/// </summary>
		[ParameterAttribute(IsOptional = true)]
		public string Name;
	
		/// <summary>
		/// Set the command's input argument 'Name'.
		///
		/// The entity name.
		///
		/// Returns the command query itself in order to allow Fluent's stream syntax.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetCustomEntityQuery SetName(string new_Name)
		{
			Name = new_Name;
			_arguments_.Add("Name");
			return this;
		}

		/// <summary>
		/// Container for command's return value.
		///
		/// 'Entity'
		/// </summary>
		[ParameterAttribute(IsReturnValue = true)]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity;

		/// <summary>
		/// Set the command's argument 'Entity' variable in order to receive its value.
		///
		///
		/// Returns the command query itself in order to allow stream syntax.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetCustomEntityQuery SetEntity(
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_Entity
		)
		{
			Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}

		/// <summary>
		/// Creates the query as a query delegate.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static  GetCustomEntityQuery Create() 
		{
			// Returns a query with no arguments and no Entity output; the instance Invoke methods
			// create the output if it is still missing.
			var query = new GetCustomEntityQuery();
			return query;
		}
	
		/// <summary>
		/// Creates the query as a query delegate.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static  GetCustomEntityQuery Create(
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
		) 
		{
			// Only Container is recorded as specified; Type and Name stay null, so Execute falls
			// back to the ACTObject default unless they are set later.
			var query = new GetCustomEntityQuery().SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			return query;
		}
	
		/// <summary>
		/// Creates the query as a query delegate.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static  GetCustomEntityQuery Create(
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
			String Type, 
			String Name
		) 
		{
			var query = new GetCustomEntityQuery()
			  .SetContainer(Container)
			  .SetType(Type)
			  .SetName(Name);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Entity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetEntity(Entity);
			return query;
		}
	
		/// <summary>
		/// Returns the value for the command's 'Entity' argument asynchronously.
		///
		/// You should (temporarily) set the value for this argument with the SetEntity
		/// method to be able to receive the data. 
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context
		)
		{
			// A missing Output is created on demand so Execute always has somewhere to store the
			// result; a caller-supplied Output set earlier with SetEntity is kept and reused.
			if(Entity == null)
			{
				SetEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(this);
	
			return Entity;
		}
	
		/// <summary>
		/// Returns the value for the command's 'Entity' argument synchronously.
		///
		/// You should (temporarily) set the value for this argument with the SetEntity
		/// method to be able to receive the data. 
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(
			Melmedex.Core.Commands.IQueryContext context
		)
		{
			if(Entity == null)
			{
				SetEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			// Unlike the static waiting helpers, this call passes no configuration with
			// WillBeWaitedFor set, although it still blocks on Wait.
			context.InvokeAsync(this).Wait();
	
			return Entity.Get();
		}
	
		/// <summary>
		/// Returns the value for the command's 'Entity' argument synchronously with the given ProgressMonitor.
		///
		/// You should (temporarily) set the value for this argument with the SetEntity
		/// method to be able to receive the data. 
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
			Melmedex.Core.Commands.IQueryContext context
		)
		{
			if(Entity == null)
			{
				SetEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			// The progress monitor is passed directly, without a configuration marking the call as
			// waited for, even though the result is awaited here.
			context.InvokeAsync(progressMonitor, this).Wait();
	
			return Entity.Get();
		}
	
		/// <summary>
		/// Returns the value for the command's 'Entity' argument asynchronously with the given ProgressMonitor.
		///
		/// You should (temporarily) set the value for this argument with the SetEntity
		/// method to be able to receive the data. 
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
			Melmedex.Core.Commands.IQueryContext context
		)
		{
			if(Entity == null)
			{
				SetEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
	
			return Entity;
		}
	}
}
