using System.CodeDom.Compiler;

namespace Melmedex.ForteAddin.Data
{
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ForteAddinResultsProviderEntityProperties
    {
        public const string DataFile = "DataFile";
    }

    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ForteSMGDataEntityProperties
    {
        public const string ProcessId = "ProcessId";
        public const string Portid = "Portid";
        public const string IsSavedProject = "IsSavedProject";
        public const string InputTimeStamp = "InputTimeStamp";
    }

    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ForteSetupDataEntityProperties
    {
        public const string DataFile = "DataFile";
        public const string ProcessId = "ProcessId";
        public const string Portid = "Portid";
        public const string IsSavedProject = "IsSavedProject";
        public const string ForteMPIargs = "ForteMPIargs";
        public const string MeshLastModifiedTime = "MeshLastModifiedTime";
        public const string DataConnections = "DataConnections";
    }

    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ProviderDataObjectEntityProperties
    {
        public const string DataSourceRef = "DataSourceRef";
    }

    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SourceDataObjectEntityProperties
    {
        public const string UpstreamConnectionObjects = "UpstreamConnectionObjects";
        public const string InputRefsToBeRemoved = "InputRefsToBeRemoved";
        public const string UpdateNumber = "UpdateNumber";
    }

    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class UpstreamObjectEntityProperties
    {
        public const string UpstreamObjectReference = "UpstreamObjectReference";
        public const string guid = "guid";
        public const string ConnectionType = "ConnectionType";
        public const string FileReference = "FileReference";
        public const string InputEntities = "InputEntities";
    }
}
