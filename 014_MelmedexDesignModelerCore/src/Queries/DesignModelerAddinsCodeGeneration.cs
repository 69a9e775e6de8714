/*
 * Wraps named queries as small builder classes that collect arguments and send them to an
 * IQueryContext. Each builder stores its arguments in a private argument dictionary under fixed
 * string keys, then passes the query name and that dictionary to context.InvokeAsync. Results do
 * not come back from that call; they come through an Output holder that is placed among the
 * arguments. The static helpers create the holder themselves, and their blocking forms wait on the
 * async result before reading the holder with Get. Builder use is Create, then chained setters,
 * then an instance InvokeAsync or InvokeAndWait, and each call sends the same dictionary.
 */
namespace Melmedex.DesignModeler.Core.Queries
{
	using Commands = global::Melmedex.Core.Commands;

	/// <summary>
	/// Query builder that takes a file path and returns a boolean through an Output stored under
	/// the "Exists" key.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GeometryFileExistsInvoker
	{
		/// <summary>
		/// Fills FilePath and a new Output&lt;bool&gt;, starts the query and returns the holder at
		/// once. The CommandAsyncResult from the context is dropped here, so the caller gets
		/// nothing from this method that it can wait on before reading the holder.
		/// </summary>
		public static Commands.Output<bool> InvokeAsync(Commands.IQueryContext context, string FilePath)
		{
			GeometryFileExistsInvoker invoker = new GeometryFileExistsInvoker();
			invoker.SetFilePath(FilePath);
			Commands.Output<bool> output = new Commands.Output<bool>();
			invoker.SetExists(output);
			context.InvokeAsync(GeometryFileExistsInvoker.Name, invoker._args);
			return output;
		}
		/// <summary>
		/// Blocking form of the static helper: it builds the same arguments, blocks the calling
		/// thread until the query completes, and then returns the value read from the Output.
		/// </summary>
		public static bool InvokeAndWait(Commands.IQueryContext context, string FilePath)
		{
			GeometryFileExistsInvoker invoker = new GeometryFileExistsInvoker();
			invoker.SetFilePath(FilePath);
			Commands.Output<bool> output = new Commands.Output<bool>();
			invoker.SetExists(output);
			// Wait has to come before output.Get() on the next line, so that the value is read
			// only after the query has run and had its chance to fill the holder.
			context.InvokeAsync(GeometryFileExistsInvoker.Name, invoker._args).Wait();
			return output.Get();
		}
		public static GeometryFileExistsInvoker Create()
		{
			return new GeometryFileExistsInvoker();
		}
		/// <summary>
		/// The key string must match the argument name the query handler reads. The setter returns
		/// this so calls can be chained after Create.
		/// </summary>
		public GeometryFileExistsInvoker SetFilePath(string FilePath)
		{
			_args["FilePath"] = FilePath;
			return this;
		}
		/// <summary>
		/// The caller passes in its own Output, so a builder user must keep a reference to that
		/// object to read the result after invoking.
		/// </summary>
		public GeometryFileExistsInvoker SetExists(Commands.Output<bool> Exists)
		{
			_args["Exists"] = Exists;
			return this;
		}
		/// <summary>
		/// Sends the dictionary as it is now. If SetExists was never called, no result holder goes
		/// with the query.
		/// </summary>
		public void InvokeAndWait(Commands.IQueryContext context)
		{
			context.InvokeAsync(GeometryFileExistsInvoker.Name, _args).Wait();
		}
		/// <summary>
		/// Returns the async result without waiting, so the caller decides when to Wait before
		/// reading any Output it set.
		/// </summary>
		public Commands.CommandAsyncResult InvokeAsync(Commands.IQueryContext context)
		{
			return context.InvokeAsync(GeometryFileExistsInvoker.Name, _args);
		}
		/// <summary>
		/// One dictionary per instance, shared by every setter and invoke on that instance;
		/// invoking twice sends the same dictionary both times.
		/// </summary>
		private Commands.ArgumentDictionary _args = new Commands.ArgumentDictionary();
		/// <summary>
		/// Public, static and not readonly. Every invoke reads it at call time, so assigning a new
		/// value sends every instance of this class to a different query name.
		/// </summary>
		public static string Name = "GeometryFileExists";
	}
	/// <summary>
	/// Query builder with four inputs and no Output key; its helpers hand back only the async
	/// result or nothing.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetDataEntityQueryInfoInvoker
	{
		/// <summary>
		/// No Output holder is created here. The returned CommandAsyncResult is the only thing the
		/// caller gets back to wait on.
		/// </summary>
		public static Commands.CommandAsyncResult InvokeAsync(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
		{
			GetDataEntityQueryInfoInvoker invoker = new GetDataEntityQueryInfoInvoker();
			invoker.SetContainer(Container);
			invoker.SetEntity(Entity);
			invoker.SetQuery(Query);
			invoker.SetQueryArguments(QueryArguments);
			return context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name, invoker._args);
		}
		/// <summary>
		/// Blocks until the query completes and returns nothing to the caller.
		/// </summary>
		public static void InvokeAndWait(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.Core.DataModel.DataReference Entity, object Query, object QueryArguments)
		{
			GetDataEntityQueryInfoInvoker invoker = new GetDataEntityQueryInfoInvoker();
			invoker.SetContainer(Container);
			invoker.SetEntity(Entity);
			invoker.SetQuery(Query);
			invoker.SetQueryArguments(QueryArguments);
			context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name, invoker._args).Wait();
		}
		public static GetDataEntityQueryInfoInvoker Create()
		{
			return new GetDataEntityQueryInfoInvoker();
		}
		public GetDataEntityQueryInfoInvoker SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		public GetDataEntityQueryInfoInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}
		/// <summary>
		/// Query and QueryArguments are typed object, so no check on their shape happens in this
		/// builder; they are passed to the handler as given.
		/// </summary>
		public GetDataEntityQueryInfoInvoker SetQuery(object Query)
		{
			_args["Query"] = Query;
			return this;
		}
		public GetDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments)
		{
			_args["QueryArguments"] = QueryArguments;
			return this;
		}
		public void InvokeAndWait(Commands.IQueryContext context)
		{
			context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name, _args).Wait();
		}
		public Commands.CommandAsyncResult InvokeAsync(Commands.IQueryContext context)
		{
			return context.InvokeAsync(GetDataEntityQueryInfoInvoker.Name, _args);
		}
		private Commands.ArgumentDictionary _args = new Commands.ArgumentDictionary();
		public static string Name = "GetDataEntityQueryInfo";
	}
	
	/// <summary>
	/// Query builder that takes a container and a parameter name, and returns a dictionary from
	/// string to DataReference under the "Output" key.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DesignModelerParameterQueryInvoker
	{
		/// <summary>
		/// The holder is returned before the query has been awaited, so reading it straight away
		/// may come before the dictionary is filled.
		/// </summary>
		public static Commands.Output<System.Collections.Generic.Dictionary<string, global::Melmedex.Core.DataModel.DataReference>> InvokeAsync(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference QueryContainer, string paramName)
		{
			DesignModelerParameterQueryInvoker invoker = new DesignModelerParameterQueryInvoker();
			invoker.SetQueryContainer(QueryContainer);
			invoker.SetparamName(paramName);
			Commands.Output<System.Collections.Generic.Dictionary<string, global::Melmedex.Core.DataModel.DataReference>> output = new Commands.Output<System.Collections.Generic.Dictionary<string, global::Melmedex.Core.DataModel.DataReference>>();
			invoker.SetOutput(output);
			context.InvokeAsync(DesignModelerParameterQueryInvoker.Name, invoker._args);
			return output;
		}
		/// <summary>
		/// Waits for the query, then returns the dictionary read from the holder.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, global::Melmedex.Core.DataModel.DataReference> InvokeAndWait(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference QueryContainer, string paramName)
		{
			DesignModelerParameterQueryInvoker invoker = new DesignModelerParameterQueryInvoker();
			invoker.SetQueryContainer(QueryContainer);
			invoker.SetparamName(paramName);
			Commands.Output<System.Collections.Generic.Dictionary<string, global::Melmedex.Core.DataModel.DataReference>> output = new Commands.Output<System.Collections.Generic.Dictionary<string, global::Melmedex.Core.DataModel.DataReference>>();
			invoker.SetOutput(output);
			context.InvokeAsync(DesignModelerParameterQueryInvoker.Name, invoker._args).Wait();
			return output.Get();
		}
		public static DesignModelerParameterQueryInvoker Create()
		{
			return new DesignModelerParameterQueryInvoker();
		}
		public DesignModelerParameterQueryInvoker SetQueryContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference QueryContainer)
		{
			_args["QueryContainer"] = QueryContainer;
			return this;
		}
		/// <summary>
		/// The key is "paramName" with a lowercase p, unlike the capitalised keys elsewhere. The
		/// handler lookup depends on this exact spelling.
		/// </summary>
		public DesignModelerParameterQueryInvoker SetparamName(string paramName)
		{
			_args["paramName"] = paramName;
			return this;
		}
		public DesignModelerParameterQueryInvoker SetOutput(Commands.Output<System.Collections.Generic.Dictionary<string, global::Melmedex.Core.DataModel.DataReference>> Output)
		{
			_args["Output"] = Output;
			return this;
		}
		public void InvokeAndWait(Commands.IQueryContext context)
		{
			context.InvokeAsync(DesignModelerParameterQueryInvoker.Name, _args).Wait();
		}
		public Commands.CommandAsyncResult InvokeAsync(Commands.IQueryContext context)
		{
			return context.InvokeAsync(DesignModelerParameterQueryInvoker.Name, _args);
		}
		private Commands.ArgumentDictionary _args = new Commands.ArgumentDictionary();
		public static string Name = "DesignModelerParameterQuery";
	}
	/// <summary>
	/// Query with no input arguments; only the Output holder for a list of strings is sent.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetAllTeamcenterConnectionsInvoker
	{
		/// <summary>
		/// Returns the list holder without waiting, and discards the async result as the other
		/// static helpers do.
		/// </summary>
		public static Commands.Output<System.Collections.Generic.List<string>> InvokeAsync(Commands.IQueryContext context)
		{
			GetAllTeamcenterConnectionsInvoker invoker = new GetAllTeamcenterConnectionsInvoker();
			Commands.Output<System.Collections.Generic.List<string>> output = new Commands.Output<System.Collections.Generic.List<string>>();
			invoker.SetOutput(output);
			context.InvokeAsync(GetAllTeamcenterConnectionsInvoker.Name, invoker._args);
			return output;
		}
		public static System.Collections.Generic.List<string> InvokeAndWait(Commands.IQueryContext context)
		{
			GetAllTeamcenterConnectionsInvoker invoker = new GetAllTeamcenterConnectionsInvoker();
			Commands.Output<System.Collections.Generic.List<string>> output = new Commands.Output<System.Collections.Generic.List<string>>();
			invoker.SetOutput(output);
			context.InvokeAsync(GetAllTeamcenterConnectionsInvoker.Name, invoker._args).Wait();
			return output.Get();
		}
		public static GetAllTeamcenterConnectionsInvoker Create()
		{
			return new GetAllTeamcenterConnectionsInvoker();
		}
		/// <summary>
		/// This class has no instance invoke methods, so only its two static helpers actually send
		/// this query.
		/// </summary>
		public GetAllTeamcenterConnectionsInvoker SetOutput(Commands.Output<System.Collections.Generic.List<string>> Output)
		{
			_args["Output"] = Output;
			return this;
		}
		private Commands.ArgumentDictionary _args = new Commands.ArgumentDictionary();
		public static string Name = "GetAllTeamcenterConnections";
	}
}

namespace Melmedex.DesignModeler.Core.Queries
{
	using Commands = global::Melmedex.Core.Commands;

	/// <summary>
	/// Same builder pattern: it takes a geometry container and returns a boolean under the
	/// "IsAddinMode" key.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class IsSCAddinModeInvoker
	{
		public static Commands.Output<bool> InvokeAsync(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer)
		{
			IsSCAddinModeInvoker invoker = new IsSCAddinModeInvoker();
			invoker.SetGeometryContainer(GeometryContainer);
			Commands.Output<bool> output = new Commands.Output<bool>();
			invoker.SetIsAddinMode(output);
			context.InvokeAsync(IsSCAddinModeInvoker.Name, invoker._args);
			return output;
		}
		/// <summary>
		/// Blocks until the query completes, then returns the boolean read from the holder.
		/// </summary>
		public static bool InvokeAndWait(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer)
		{
			IsSCAddinModeInvoker invoker = new IsSCAddinModeInvoker();
			invoker.SetGeometryContainer(GeometryContainer);
			Commands.Output<bool> output = new Commands.Output<bool>();
			invoker.SetIsAddinMode(output);
			context.InvokeAsync(IsSCAddinModeInvoker.Name, invoker._args).Wait();
			return output.Get();
		}
		public static IsSCAddinModeInvoker Create()
		{
			return new IsSCAddinModeInvoker();
		}
		public IsSCAddinModeInvoker SetGeometryContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer)
		{
			_args["GeometryContainer"] = GeometryContainer;
			return this;
		}
		public IsSCAddinModeInvoker SetIsAddinMode(Commands.Output<bool> IsAddinMode)
		{
			_args["IsAddinMode"] = IsAddinMode;
			return this;
		}
		public void InvokeAndWait(Commands.IQueryContext context)
		{
			context.InvokeAsync(IsSCAddinModeInvoker.Name, _args).Wait();
		}
		public Commands.CommandAsyncResult InvokeAsync(Commands.IQueryContext context)
		{
			return context.InvokeAsync(IsSCAddinModeInvoker.Name, _args);
		}
		private Commands.ArgumentDictionary _args = new Commands.ArgumentDictionary();
		public static string Name = "IsSCAddinMode";
	}
}

namespace Melmedex.DesignModeler.Core.Queries
{
	using Commands = global::Melmedex.Core.Commands;

	/// <summary>
	/// Same builder pattern: it takes a container and returns a boolean under the
	/// "DisplayParameters" key.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ShouldDisplayParametersQueryInvoker
	{
		public static Commands.Output<bool> InvokeAsync(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			ShouldDisplayParametersQueryInvoker invoker = new ShouldDisplayParametersQueryInvoker();
			invoker.SetContainer(Container);
			Commands.Output<bool> output = new Commands.Output<bool>();
			invoker.SetDisplayParameters(output);
			context.InvokeAsync(ShouldDisplayParametersQueryInvoker.Name, invoker._args);
			return output;
		}
		/// <summary>
		/// Blocking form that waits on the query before reading the boolean with Get.
		/// </summary>
		public static bool InvokeAndWait(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			ShouldDisplayParametersQueryInvoker invoker = new ShouldDisplayParametersQueryInvoker();
			invoker.SetContainer(Container);
			Commands.Output<bool> output = new Commands.Output<bool>();
			invoker.SetDisplayParameters(output);
			context.InvokeAsync(ShouldDisplayParametersQueryInvoker.Name, invoker._args).Wait();
			return output.Get();
		}
		public static ShouldDisplayParametersQueryInvoker Create()
		{
			return new ShouldDisplayParametersQueryInvoker();
		}
		public ShouldDisplayParametersQueryInvoker SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		public ShouldDisplayParametersQueryInvoker SetDisplayParameters(Commands.Output<bool> DisplayParameters)
		{
			_args["DisplayParameters"] = DisplayParameters;
			return this;
		}
		public void InvokeAndWait(Commands.IQueryContext context)
		{
			context.InvokeAsync(ShouldDisplayParametersQueryInvoker.Name, _args).Wait();
		}
		public Commands.CommandAsyncResult InvokeAsync(Commands.IQueryContext context)
		{
			return context.InvokeAsync(ShouldDisplayParametersQueryInvoker.Name, _args);
		}
		private Commands.ArgumentDictionary _args = new Commands.ArgumentDictionary();
		public static string Name = "ShouldDisplayParametersQuery";
	}
	
	/// <summary>
	/// Same builder pattern: it takes a container and returns a boolean under the
	/// "IsSpaceClaimGeometry" key.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SpaceClaimGeomStatusQueryInvoker
	{
		public static Commands.Output<bool> InvokeAsync(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SpaceClaimGeomStatusQueryInvoker invoker = new SpaceClaimGeomStatusQueryInvoker();
			invoker.SetContainer(Container);
			Commands.Output<bool> output = new Commands.Output<bool>();
			invoker.SetIsSpaceClaimGeometry(output);
			context.InvokeAsync(SpaceClaimGeomStatusQueryInvoker.Name, invoker._args);
			return output;
		}
		/// <summary>
		/// Waits for the query, then reads the boolean result from the holder.
		/// </summary>
		public static bool InvokeAndWait(Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SpaceClaimGeomStatusQueryInvoker invoker = new SpaceClaimGeomStatusQueryInvoker();
			invoker.SetContainer(Container);
			Commands.Output<bool> output = new Commands.Output<bool>();
			invoker.SetIsSpaceClaimGeometry(output);
			context.InvokeAsync(SpaceClaimGeomStatusQueryInvoker.Name, invoker._args).Wait();
			return output.Get();
		}
		public static SpaceClaimGeomStatusQueryInvoker Create()
		{
			return new SpaceClaimGeomStatusQueryInvoker();
		}
		public SpaceClaimGeomStatusQueryInvoker SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		public SpaceClaimGeomStatusQueryInvoker SetIsSpaceClaimGeometry(Commands.Output<bool> IsSpaceClaimGeometry)
		{
			_args["IsSpaceClaimGeometry"] = IsSpaceClaimGeometry;
			return this;
		}
		public void InvokeAndWait(Commands.IQueryContext context)
		{
			context.InvokeAsync(SpaceClaimGeomStatusQueryInvoker.Name, _args).Wait();
		}
		public Commands.CommandAsyncResult InvokeAsync(Commands.IQueryContext context)
		{
			return context.InvokeAsync(SpaceClaimGeomStatusQueryInvoker.Name, _args);
		}
		private Commands.ArgumentDictionary _args = new Commands.ArgumentDictionary();
		public static string Name = "SpaceClaimGeomStatusQuery";
	}
}




namespace Melmedex.DesignModeler.Core.DataModel
{
    /// <summary>
    /// Property key constants whose values equal their own names. Because they are const, their
    /// values are compiled into each caller, so changing one here takes effect only in code that is
    /// rebuilt.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class BladeGeometryDataObjectEntityProperties
    {
        public const string DataType = "DataType";
        public const string TransferData = "TransferData";
        public const string TransferFile = "TransferFile";
        public const string IsDataUpToDate = "IsDataUpToDate";
    }
}

namespace Melmedex.DesignModeler.Core
{
    /// <summary>
    /// Internal enum with no explicit values, so its members are numbered 0, 1 and 2 in order. An
    /// unset field of this type therefore holds DirectModeler (0), not None.
    /// </summary>
    internal enum eSpaceClaimConfiguration
    {
        DirectModeler,
        Engineering,
        /// <summary>
        /// None has the value 2, so casting 2 to this enum gives None.
        /// </summary>
        None
    }
}
