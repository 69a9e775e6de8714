using Melmedex.Core.DataModel;

namespace Melmedex.ICEngine.Data
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ICDataProperties
	{
		public const string ICEData = "ICEData";
		public const string ICSimulationType = "ICSimulationType";
		public const string UseSchemeFile = "UseSchemeFile";
		public const string SchemeFilePath = "SchemeFilePath";
		public const string ICSolver = "ICSolver";
		public const string SetSolverProp = "SetSolverProp";
		public const string LiftCurvePath = "LiftCurvePath";
		public const string IcEngineProfileFile = "IcEngineProfileFile";
		public const string UserBCProfileFile = "UserBCProfileFile";
		public const string UserSettingsFilePath = "UserSettingsFilePath";
		public const string PreIterationJournal = "PreIterationJournal";
		public const string PostIterationJournal = "PostIterationJournal";
		public const string DyMSettingsFilePath = "DyMSettingsFilePath";
		public const string BcSettingsFilePath = "BcSettingsFilePath";
		public const string ICForteSimulation = "ICForteSimulation";
		public const string Connections = "Connections";
		public const string Name = "Name";
		public const string Depth = "Depth";
	}
}
