using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using PreferenceQueries = Melmedex.Core.Preference.Queries;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Queries
{
    [Query("RemoteSolvePermissionsQuery", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.RestApi)]
    public class RemoteSolvePermissionsQuery : IQuery
    {
		/// <summary>
		/// The container the command will operate on
		/// </summary>
		[Parameter] public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		/// <summary>
		/// True if the user is only updating the current design point, otherwise false.
		/// </summary>
		[Parameter] public Boolean IncludesOnlyBaseDesignPoint;
		/// <summary>
		/// Whether we're submitting to Portal or to RSM.
		/// </summary>
		[Parameter] public Boolean IsPortalUpdate;
		/// <summary>
		/// Tells Framework whether we'll allow the solve.
		/// </summary>
		[Parameter(IsReturnValue = true)] public Output<Boolean> AllowUpdate;
		/// <summary>
		/// The Addin message specifying the issue if the update is denied.
		/// </summary>
		[Parameter] public Output<String> InfoMessage;

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public RemoteSolvePermissionsQuery ()
		{
		}

		public void Execute (IQueryContext context)
		{
			bool isBaTypeServerEnabled = false;
			bool allowUnsupportedInRsmUpdate = false;
			InfoMessage.Set (string.Empty);


			if (Melmedex.Core.Preference.Queries.DoesPreferenceExistQuery.InvokeAndWait (CurrentContext.AsQueryContext, "ShowBetaOptions")) {
				isBaTypeServerEnabled = (bool)
					Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait (CurrentContext.AsQueryContext,
						"ShowBetaOptions");
			}
			if (Melmedex.Core.Preference.Queries.DoesPreferenceExistQuery.InvokeAndWait (CurrentContext.AsQueryContext,
				"AllowUnsupportedInRsmUpdate")) {
				allowUnsupportedInRsmUpdate = (bool)
					Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait (CurrentContext.AsQueryContext,
						"AllowUnsupportedInRsmUpdate");
			}
			if (!isBaTypeServerEnabled || !allowUnsupportedInRsmUpdate) {
				// Check solver is supported by remote update
				string analysisType = GetPropertyForSystem (Container, "AnalysisType");
				string solverType = GetPropertyForSystem (Container, "SolverType");
				string physics = GetPropertyForSystem (Container, "PhysicsType");
				if (analysisType == "Transient" && physics == "Structural" && solverType == "RBD") {
					InfoMessage.Set ("Remote update is not supported for the RBD solver in Transient Structural analyses.");
					AllowUpdate.SetIfNotNull (false);
					return;
				}
				if (analysisType == "Explicit" && physics == "Structural" && solverType == "AUTODYN") {
					InfoMessage.Set ("Remote update is not supported for the AUTODYN solver in Explicit Structural analyses.");
					AllowUpdate.SetIfNotNull (false);
					return;
				}
			}
			AllowUpdate.SetIfNotNull (true);
		}

		internal string GetPropertyForSystem (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string property)
		{
			var result = string.Empty;
			var properties = GetSystemPropertiesForContainerQuery.InvokeAndWait (CurrentContext.AsQueryContext, container, null);
			List<string> values;
			if (properties.TryGetValue (property, out values)) {
				result = values.TryFirst ();
			}
			return result;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync (IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			context.InvokeAsync (query);
			return allowUpdate;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait (IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			var configuration = new InvokeConfiguration ();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync (configuration, query).Wait ();
			return allowUpdate.Get ();
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync (IQueryContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			context.InvokeAsync (progressMonitor, query);
			return allowUpdate;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait (IQueryContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			var configuration = new InvokeConfiguration ();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync (configuration, query).Wait ();
			return allowUpdate.Get ();
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync (IQueryContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			context.InvokeAsync (invokeConfiguration, query);
			return allowUpdate;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait (IQueryContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			invokeConfiguration = invokeConfiguration.Clone ();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync (invokeConfiguration, query).Wait ();
			return allowUpdate.Get ();
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			CurrentContext.AsQueryContext.InvokeAsync (query);
			return allowUpdate;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			var configuration = new InvokeConfiguration ();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync (configuration, query).Wait ();
			return allowUpdate.Get ();
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync (InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			CurrentContext.AsQueryContext.InvokeAsync (invokeConfiguration, query);
			return allowUpdate;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait (InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			var allowUpdate = query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			invokeConfiguration = invokeConfiguration.Clone ();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync (invokeConfiguration, query).Wait ();
			return allowUpdate.Get ();
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static RemoteSolvePermissionsQuery Create ()
		{
			return new RemoteSolvePermissionsQuery ();
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static RemoteSolvePermissionsQuery Create (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var query = new RemoteSolvePermissionsQuery ();
			query.PrepareArguments (Container, IncludesOnlyBaseDesignPoint, IsPortalUpdate, InfoMessage);
			return query;
		}

		private Output<bool> PrepareArguments (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, bool includesOnlyBaseDesignPoint, bool isPortalUpdate, Output<string> infoMessage)
		{
			SetContainer (container);
			SetIncludesOnlyBaseDesignPoint (includesOnlyBaseDesignPoint);
			SetIsPortalUpdate (isPortalUpdate);
			var allowUpdate = new Output<bool> ();
			SetAllowUpdate (allowUpdate);
			SetInfoMessage (infoMessage);
			return allowUpdate;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public RemoteSolvePermissionsQuery SetContainer (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add ("Container");
			return this;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public RemoteSolvePermissionsQuery SetIncludesOnlyBaseDesignPoint (bool new_IncludesOnlyBaseDesignPoint)
		{
			IncludesOnlyBaseDesignPoint = new_IncludesOnlyBaseDesignPoint;
			_arguments_.Add ("IncludesOnlyBaseDesignPoint");
			return this;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public RemoteSolvePermissionsQuery SetIsPortalUpdate (bool new_IsPortalUpdate)
		{
			IsPortalUpdate = new_IsPortalUpdate;
			_arguments_.Add ("IsPortalUpdate");
			return this;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public RemoteSolvePermissionsQuery SetAllowUpdate (Output<bool> new_AllowUpdate)
		{
			AllowUpdate = new_AllowUpdate;
			_arguments_.Add ("AllowUpdate");
			return this;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public RemoteSolvePermissionsQuery SetInfoMessage (Output<string> new_InfoMessage)
		{
			InfoMessage = new_InfoMessage;
			_arguments_.Add ("InfoMessage");
			return this;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public bool InvokeAndWait (IQueryContext context)
		{
			if ((object)AllowUpdate == null) {
				SetAllowUpdate (new Output<bool> ());
			}
			context.InvokeAsync (this).Wait ();
			return AllowUpdate.Get ();
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<bool> InvokeAsync (IQueryContext context)
		{
			if ((object)AllowUpdate == null) {
				SetAllowUpdate (new Output<bool> ());
			}
			context.InvokeAsync (this);
			return AllowUpdate;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public bool InvokeAndWait (IProgressMonitor progressMonitor, IQueryContext context)
		{
			if ((object)AllowUpdate == null) {
				SetAllowUpdate (new Output<bool> ());
			}
			context.InvokeAsync (progressMonitor, this).Wait ();
			return AllowUpdate.Get ();
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<bool> InvokeAsync (IProgressMonitor progressMonitor, IQueryContext context)
		{
			if ((object)AllowUpdate == null) {
				SetAllowUpdate (new Output<bool> ());
			}
			context.InvokeAsync (progressMonitor, this);
			return AllowUpdate;
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_ {
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string> (value); }
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_ (string paramName)
		{
			switch (paramName) {
			case "Container":
				return "The container the command will operate on";
			case "IncludesOnlyBaseDesignPoint":
				return "True if the user is only updating the current design point, otherwise false.";
			case "IsPortalUpdate":
				return "Whether we're submitting to Portal or to RSM.";
			case "AllowUpdate":
				return "Tells Framework whether we'll allow the solve.";
			case "InfoMessage":
				return "The Addin message specifying the issue if the update is denied.";
			default:
				return null;
			}
		}

		[GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_ {
			get {
				if (_argumentsList_ == null) {
					_argumentsList_ = new List<string> ();
				}
				return _argumentsList_;
			}
		}
	}
}
