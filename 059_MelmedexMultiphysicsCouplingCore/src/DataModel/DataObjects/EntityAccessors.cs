namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// <para>Entity for DataTransferSettings declared in Melmedex.MultiphysicsCoupling.Wrappers/DataModel/DataTransferSettings.xml</para>
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DataTransferSettingsEntityReader
	{
		public const string TypeString = "DataTransferSettings";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		public DataTransferSettingsEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException(String.Format("Expected entity of type DataTransferSettings, got {0}", entityReference.Type), "entityReference");
			_entity = entityReference;
			_project = project;
		}
		
		/// <summary>
		/// <para>Specifies the time point at which data will be transferred (e.g. at end of time ste
		/// p or at end of equilibrium iteration)</para>
		/// </summary>
		public object TransferAt
		{
			get { return _project.GetProperty(_entity, "TransferAt"); }
		}
		
		/// <summary>
		/// <para>Specifies the option to ramp interface loads during an initial multidisciplinary i
		/// teration</para>
		/// </summary>
		public object Ramping
		{
			get { return _project.GetProperty(_entity, "Ramping"); }
		}
		
		/// <summary>
		/// <para>Specifies the under-relaxation factor to be used on the source mesh data (if any) 
		/// prior to transferring the data to the target mesh</para>
		/// </summary>
		public double UnderRelaxationFactor
		{
			get { return (double)_project.GetProperty(_entity, "UnderRelaxationFactor"); }
		}
		
		/// <summary>
		/// <para>Specifies the convergence criterion target for the exchanged quantity</para>
		/// </summary>
		public double ConvergenceTarget
		{
			get { return (double)_project.GetProperty(_entity, "ConvergenceTarget"); }
		}
		
		/// <summary>
		/// <para>The current state of the object: Fresh, Dirty, or Clean</para>
		/// </summary>
		public object ObjectState
		{
			get { return _project.GetProperty(_entity, "ObjectState"); }
		}
		
		/// <summary>
		/// <para>Read only human-readable messages.</para>
		/// </summary>
		public Dictionary<string, string> Messages
		{
			get { return (Dictionary<string, string>)_project.GetProperty(_entity, "Messages"); }
		}
		
		/// <summary>
		/// <para>Read only human-readable error messages.</para>
		/// </summary>
		public Dictionary<string, string> Errors
		{
			get { return (Dictionary<string, string>)_project.GetProperty(_entity, "Errors"); }
		}
		
		/// <summary>
		/// <para>Specifies the time point at which data will be transferred (e.g. at end of time ste
		/// p or at end of equilibrium iteration)</para>
		/// </summary>
		public static object GetTransferAt(DataReference entity, IReadDataModel project)
		{
			return new DataTransferSettingsEntityReader(entity, project).TransferAt;
		}
		
		/// <summary>
		/// <para>Specifies the time point at which data will be transferred (e.g. at end of time ste
		/// p or at end of equilibrium iteration)</para>
		/// </summary>
		public static void SetTransferAt(DataReference entity, object TransferAt, Project project)
		{
			new DataTransferSettingsEntityWriter(entity, project).TransferAt = TransferAt;
		}
		
		/// <summary>
		/// <para>Specifies the option to ramp interface loads during an initial multidisciplinary i
		/// teration</para>
		/// </summary>
		public static object GetRamping(DataReference entity, IReadDataModel project)
		{
			return new DataTransferSettingsEntityReader(entity, project).Ramping;
		}
		
		/// <summary>
		/// <para>Specifies the option to ramp interface loads during an initial multidisciplinary i
		/// teration</para>
		/// </summary>
		public static void SetRamping(DataReference entity, object Ramping, Project project)
		{
			new DataTransferSettingsEntityWriter(entity, project).Ramping = Ramping;
		}
		
		/// <summary>
		/// <para>Specifies the under-relaxation factor to be used on the source mesh data (if any) 
		/// prior to transferring the data to the target mesh</para>
		/// </summary>
		public static double GetUnderRelaxationFactor(DataReference entity, IReadDataModel project)
		{
			return new DataTransferSettingsEntityReader(entity, project).UnderRelaxationFactor;
		}
		
		/// <summary>
		/// <para>Specifies the under-relaxation factor to be used on the source mesh data (if any) 
		/// prior to transferring the data to the target mesh</para>
		/// </summary>
		public static void SetUnderRelaxationFactor(DataReference entity, double UnderRelaxationFactor, Project project)
		{
			new DataTransferSettingsEntityWriter(entity, project).UnderRelaxationFactor = UnderRelaxationFactor;
		}
		
		/// <summary>
		/// <para>Specifies the convergence criterion target for the exchanged quantity</para>
		/// </summary>
		public static double GetConvergenceTarget(DataReference entity, IReadDataModel project)
		{
			return new DataTransferSettingsEntityReader(entity, project).ConvergenceTarget;
		}
		
		/// <summary>
		/// <para>Specifies the convergence criterion target for the exchanged quantity</para>
		/// </summary>
		public static void SetConvergenceTarget(DataReference entity, double ConvergenceTarget, Project project)
		{
			new DataTransferSettingsEntityWriter(entity, project).ConvergenceTarget = ConvergenceTarget;
		}
		
		/// <summary>
		/// <para>The current state of the object: Fresh, Dirty, or Clean</para>
		/// </summary>
		public static object GetObjectState(DataReference entity, IReadDataModel project)
		{
			return new DataTransferSettingsEntityReader(entity, project).ObjectState;
		}
		
		/// <summary>
		/// <para>The current state of the object: Fresh, Dirty, or Clean</para>
		/// </summary>
		public static void SetObjectState(DataReference entity, object ObjectState, Project project)
		{
			new DataTransferSettingsEntityWriter(entity, project).ObjectState = ObjectState;
		}
		
		/// <summary>
		/// <para>Read only human-readable messages.</para>
		/// </summary>
		public static Dictionary<string, string> GetMessages(DataReference entity, IReadDataModel project)
		{
			return new DataTransferSettingsEntityReader(entity, project).Messages;
		}
		
		/// <summary>
		/// <para>Read only human-readable messages.</para>
		/// </summary>
		public static void SetMessages(DataReference entity, Dictionary<string, string> Messages, Project project)
		{
			new DataTransferSettingsEntityWriter(entity, project).Messages = Messages;
		}
		
		/// <summary>
		/// <para>Read only human-readable error messages.</para>
		/// </summary>
		public static Dictionary<string, string> GetErrors(DataReference entity, IReadDataModel project)
		{
			return new DataTransferSettingsEntityReader(entity, project).Errors;
		}
		
		/// <summary>
		/// <para>Read only human-readable error messages.</para>
		/// </summary>
		public static void SetErrors(DataReference entity, Dictionary<string, string> Errors, Project project)
		{
			new DataTransferSettingsEntityWriter(entity, project).Errors = Errors;
		}
	}
	/// <summary>
	/// <para>Entity for DataTransferSettings declared in Melmedex.MultiphysicsCoupling.Wrappers/DataModel/DataTransferSettings.xml</para>
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DataTransferSettingsEntityWriter : DataTransferSettingsEntityReader
	{
		private readonly Project _project;
		
		public DataTransferSettingsEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
			_project = project;
		}
		
		/// <summary>
		/// <para>Specifies the time point at which data will be transferred (e.g. at end of time ste
		/// p or at end of equilibrium iteration)</para>
		/// </summary>
		new public object TransferAt
		{
			get { return base.TransferAt; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("TransferAt", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Specifies the option to ramp interface loads during an initial multidisciplinary i
		/// teration</para>
		/// </summary>
		new public object Ramping
		{
			get { return base.Ramping; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("Ramping", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Specifies the under-relaxation factor to be used on the source mesh data (if any) 
		/// prior to transferring the data to the target mesh</para>
		/// </summary>
		new public double UnderRelaxationFactor
		{
			get { return base.UnderRelaxationFactor; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("UnderRelaxationFactor", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Specifies the convergence criterion target for the exchanged quantity</para>
		/// </summary>
		new public double ConvergenceTarget
		{
			get { return base.ConvergenceTarget; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("ConvergenceTarget", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>The current state of the object: Fresh, Dirty, or Clean</para>
		/// </summary>
		new public object ObjectState
		{
			get { return base.ObjectState; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("ObjectState", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Read only human-readable messages.</para>
		/// </summary>
		new public Dictionary<string, string> Messages
		{
			get { return base.Messages; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("Messages", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Read only human-readable error messages.</para>
		/// </summary>
		new public Dictionary<string, string> Errors
		{
			get { return base.Errors; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("Errors", value);
				_project.SetProperties(_entity, dict);
			}
		}
	}
	/// <summary>
	/// <para>Entity for DebugOutputControls declared in Melmedex.MultiphysicsCoupling.Wrappers/Data
	/// Model/DebugOutputControls.xml</para>
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DebugOutputControlsEntityReader
	{
		public const string TypeString = "DebugOutputControls";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		public DebugOutputControlsEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException(String.Format("Expected entity of type DebugOutputControls, got {0}", entityReference.Type), "entityReference");
			_entity = entityReference;
			_project = project;
		}
		
		/// <summary>
		/// <para>Output control to set the global debug output level for all components</para>
		/// </summary>
		public object GlobalLevel
		{
			get { return _project.GetProperty(_entity, "GlobalLevel"); }
		}
		
		/// <summary>
		/// <para>Output control for MPCCI startup</para>
		/// </summary>
		public object Startup
		{
			get { return _project.GetProperty(_entity, "Startup"); }
		}
		
		/// <summary>
		/// <para>Output control for initial connection to the MPCCI Server</para>
		/// </summary>
		public object ParticipantConnection
		{
			get { return _project.GetProperty(_entity, "ParticipantConnection"); }
		}
		
		/// <summary>
		/// <para>Output control for the analysis initialization sequence</para>
		/// </summary>
		public object AnalysisInitialization
		{
			get { return _project.GetProperty(_entity, "AnalysisInitialization"); }
		}
		
		/// <summary>
		/// <para>Output control for the solution initialization sequence</para>
		/// </summary>
		public object SolutionInitialization
		{
			get { return _project.GetProperty(_entity, "SolutionInitialization"); }
		}
		
		/// <summary>
		/// <para>Output control for the analysis solution</para>
		/// </summary>
		public object DataTransfersLevel
		{
			get { return _project.GetProperty(_entity, "DataTransfersLevel"); }
		}
		
		/// <summary>
		/// <para>Output control for source mesh coordinates</para>
		/// </summary>
		public object SourceMeshCoordinates
		{
			get { return _project.GetProperty(_entity, "SourceMeshCoordinates"); }
		}
		
		/// <summary>
		/// <para>Output control for source mesh topology</para>
		/// </summary>
		public object SourceMeshTopology
		{
			get { return _project.GetProperty(_entity, "SourceMeshTopology"); }
		}
		
		/// <summary>
		/// <para>Output control for source mesh data</para>
		/// </summary>
		public object SourceData
		{
			get { return _project.GetProperty(_entity, "SourceData"); }
		}
		
		/// <summary>
		/// <para>Output control for target mesh coordinates</para>
		/// </summary>
		public object TargetMeshCoordinates
		{
			get { return _project.GetProperty(_entity, "TargetMeshCoordinates"); }
		}
		
		/// <summary>
		/// <para>Output control for target mesh topology</para>
		/// </summary>
		public object TargetMeshTopology
		{
			get { return _project.GetProperty(_entity, "TargetMeshTopology"); }
		}
		
		/// <summary>
		/// <para>Output control for target mesh data</para>
		/// </summary>
		public object TargetData
		{
			get { return _project.GetProperty(_entity, "TargetData"); }
		}
		
		/// <summary>
		/// <para>Output control for convergence checking sequence</para>
		/// </summary>
		public object ConvergenceChecks
		{
			get { return _project.GetProperty(_entity, "ConvergenceChecks"); }
		}
		
		/// <summary>
		/// <para>Output control for shutdown sequence</para>
		/// </summary>
		public object Shutdown
		{
			get { return _project.GetProperty(_entity, "Shutdown"); }
		}
		
		/// <summary>
		/// <para>Output control to set the global debug output level for all components</para>
		/// </summary>
		public static object GetGlobalLevel(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).GlobalLevel;
		}
		
		/// <summary>
		/// <para>Output control to set the global debug output level for all components</para>
		/// </summary>
		public static void SetGlobalLevel(DataReference entity, object GlobalLevel, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).GlobalLevel = GlobalLevel;
		}
		
		/// <summary>
		/// <para>Output control for MPCCI startup</para>
		/// </summary>
		public static object GetStartup(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).Startup;
		}
		
		/// <summary>
		/// <para>Output control for MPCCI startup</para>
		/// </summary>
		public static void SetStartup(DataReference entity, object Startup, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).Startup = Startup;
		}
		
		/// <summary>
		/// <para>Output control for initial connection to the MPCCI Server</para>
		/// </summary>
		public static object GetParticipantConnection(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).ParticipantConnection;
		}
		
		/// <summary>
		/// <para>Output control for initial connection to the MPCCI Server</para>
		/// </summary>
		public static void SetParticipantConnection(DataReference entity, object ParticipantConnection, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).ParticipantConnection = ParticipantConnection;
		}
		
		/// <summary>
		/// <para>Output control for the analysis initialization sequence</para>
		/// </summary>
		public static object GetAnalysisInitialization(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).AnalysisInitialization;
		}
		
		/// <summary>
		/// <para>Output control for the analysis initialization sequence</para>
		/// </summary>
		public static void SetAnalysisInitialization(DataReference entity, object AnalysisInitialization, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).AnalysisInitialization = AnalysisInitialization;
		}
		
		/// <summary>
		/// <para>Output control for the solution initialization sequence</para>
		/// </summary>
		public static object GetSolutionInitialization(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).SolutionInitialization;
		}
		
		/// <summary>
		/// <para>Output control for the solution initialization sequence</para>
		/// </summary>
		public static void SetSolutionInitialization(DataReference entity, object SolutionInitialization, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).SolutionInitialization = SolutionInitialization;
		}
		
		/// <summary>
		/// <para>Output control for the analysis solution</para>
		/// </summary>
		public static object GetDataTransfersLevel(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).DataTransfersLevel;
		}
		
		/// <summary>
		/// <para>Output control for the analysis solution</para>
		/// </summary>
		public static void SetDataTransfersLevel(DataReference entity, object DataTransfersLevel, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).DataTransfersLevel = DataTransfersLevel;
		}
		
		/// <summary>
		/// <para>Output control for source mesh coordinates</para>
		/// </summary>
		public static object GetSourceMeshCoordinates(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).SourceMeshCoordinates;
		}
		
		/// <summary>
		/// <para>Output control for source mesh coordinates</para>
		/// </summary>
		public static void SetSourceMeshCoordinates(DataReference entity, object SourceMeshCoordinates, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).SourceMeshCoordinates = SourceMeshCoordinates;
		}
		
		/// <summary>
		/// <para>Output control for source mesh topology</para>
		/// </summary>
		public static object GetSourceMeshTopology(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).SourceMeshTopology;
		}
		
		/// <summary>
		/// <para>Output control for source mesh topology</para>
		/// </summary>
		public static void SetSourceMeshTopology(DataReference entity, object SourceMeshTopology, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).SourceMeshTopology = SourceMeshTopology;
		}
		
		/// <summary>
		/// <para>Output control for source mesh data</para>
		/// </summary>
		public static object GetSourceData(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).SourceData;
		}
		
		/// <summary>
		/// <para>Output control for source mesh data</para>
		/// </summary>
		public static void SetSourceData(DataReference entity, object SourceData, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).SourceData = SourceData;
		}
		
		/// <summary>
		/// <para>Output control for target mesh coordinates</para>
		/// </summary>
		public static object GetTargetMeshCoordinates(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).TargetMeshCoordinates;
		}
		
		/// <summary>
		/// <para>Output control for target mesh coordinates</para>
		/// </summary>
		public static void SetTargetMeshCoordinates(DataReference entity, object TargetMeshCoordinates, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).TargetMeshCoordinates = TargetMeshCoordinates;
		}
		
		/// <summary>
		/// <para>Output control for target mesh topology</para>
		/// </summary>
		public static object GetTargetMeshTopology(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).TargetMeshTopology;
		}
		
		/// <summary>
		/// <para>Output control for target mesh topology</para>
		/// </summary>
		public static void SetTargetMeshTopology(DataReference entity, object TargetMeshTopology, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).TargetMeshTopology = TargetMeshTopology;
		}
		
		/// <summary>
		/// <para>Output control for target mesh data</para>
		/// </summary>
		public static object GetTargetData(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).TargetData;
		}
		
		/// <summary>
		/// <para>Output control for target mesh data</para>
		/// </summary>
		public static void SetTargetData(DataReference entity, object TargetData, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).TargetData = TargetData;
		}
		
		/// <summary>
		/// <para>Output control for convergence checking sequence</para>
		/// </summary>
		public static object GetConvergenceChecks(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).ConvergenceChecks;
		}
		
		/// <summary>
		/// <para>Output control for convergence checking sequence</para>
		/// </summary>
		public static void SetConvergenceChecks(DataReference entity, object ConvergenceChecks, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).ConvergenceChecks = ConvergenceChecks;
		}
		
		/// <summary>
		/// <para>Output control for shutdown sequence</para>
		/// </summary>
		public static object GetShutdown(DataReference entity, IReadDataModel project)
		{
			return new DebugOutputControlsEntityReader(entity, project).Shutdown;
		}
		
		/// <summary>
		/// <para>Output control for shutdown sequence</para>
		/// </summary>
		public static void SetShutdown(DataReference entity, object Shutdown, Project project)
		{
			new DebugOutputControlsEntityWriter(entity, project).Shutdown = Shutdown;
		}
	}
	/// <summary>
	/// <para>Entity for DebugOutputControls declared in Melmedex.MultiphysicsCoupling.Wrappers/Data
	/// Model/DebugOutputControls.xml</para>
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DebugOutputControlsEntityWriter : DebugOutputControlsEntityReader
	{
		private readonly Project _project;
		
		public DebugOutputControlsEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
			_project = project;
		}
		
		/// <summary>
		/// <para>Output control to set the global debug output level for all components</para>
		/// </summary>
		new public object GlobalLevel
		{
			get { return base.GlobalLevel; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("GlobalLevel", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for MPCCI startup</para>
		/// </summary>
		new public object Startup
		{
			get { return base.Startup; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("Startup", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for initial connection to the MPCCI Server</para>
		/// </summary>
		new public object ParticipantConnection
		{
			get { return base.ParticipantConnection; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("ParticipantConnection", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for the analysis initialization sequence</para>
		/// </summary>
		new public object AnalysisInitialization
		{
			get { return base.AnalysisInitialization; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("AnalysisInitialization", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for the solution initialization sequence</para>
		/// </summary>
		new public object SolutionInitialization
		{
			get { return base.SolutionInitialization; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("SolutionInitialization", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for the analysis solution</para>
		/// </summary>
		new public object DataTransfersLevel
		{
			get { return base.DataTransfersLevel; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("DataTransfersLevel", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for source mesh coordinates</para>
		/// </summary>
		new public object SourceMeshCoordinates
		{
			get { return base.SourceMeshCoordinates; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("SourceMeshCoordinates", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for source mesh topology</para>
		/// </summary>
		new public object SourceMeshTopology
		{
			get { return base.SourceMeshTopology; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("SourceMeshTopology", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for source mesh data</para>
		/// </summary>
		new public object SourceData
		{
			get { return base.SourceData; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("SourceData", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for target mesh coordinates</para>
		/// </summary>
		new public object TargetMeshCoordinates
		{
			get { return base.TargetMeshCoordinates; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("TargetMeshCoordinates", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for target mesh topology</para>
		/// </summary>
		new public object TargetMeshTopology
		{
			get { return base.TargetMeshTopology; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("TargetMeshTopology", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for target mesh data</para>
		/// </summary>
		new public object TargetData
		{
			get { return base.TargetData; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("TargetData", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for convergence checking sequence</para>
		/// </summary>
		new public object ConvergenceChecks
		{
			get { return base.ConvergenceChecks; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("ConvergenceChecks", value);
				_project.SetProperties(_entity, dict);
			}
		}
		
		/// <summary>
		/// <para>Output control for shutdown sequence</para>
		/// </summary>
		new public object Shutdown
		{
			get { return base.Shutdown; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("Shutdown", value);
				_project.SetProperties(_entity, dict);
			}
		}
	}
	/// <summary>
	/// <para>Entity for ExpertSettings declared in Melmedex.MultiphysicsCoupling.Wrappers/DataModel
	/// /ExpertSettings.xml</para>
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ExpertSettingsEntityReader
	{
		public const string TypeString = "ExpertSettings";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		public ExpertSettingsEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException(String.Format("Expected entity of type ExpertSettings, got {0}", entityReference.Type), "entityReference");
			_entity = entityReference;
			_project = project;
		}
		
		public Dictionary<string, string> Settings
		{
			get { return (Dictionary<string, string>)_project.GetProperty(_entity, "Settings"); }
		}
		
		public static Dictionary<string, string> GetSettings(DataReference entity, IReadDataModel project)
		{
			return new ExpertSettingsEntityReader(entity, project).Settings;
		}
		
		public static void SetSettings(DataReference entity, Dictionary<string, string> Settings, Project project)
		{
			new ExpertSettingsEntityWriter(entity, project).Settings = Settings;
		}
	}
	/// <summary>
	/// <para>Entity for ExpertSettings declared in Melmedex.MultiphysicsCoupling.Wrappers/DataModel
	/// /ExpertSettings.xml</para>
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ExpertSettingsEntityWriter : ExpertSettingsEntityReader
	{
		private readonly Project _project;
		
		public ExpertSettingsEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
			_project = project;
		}
		
		new public Dictionary<string, string> Settings
		{
			get { return base.Settings; }
			set
			{
				var dict = new Dictionary<string, object>();
				dict.Add("Settings", value);
				_project.SetProperties(_entity, dict);
			}
		}
	}
}
