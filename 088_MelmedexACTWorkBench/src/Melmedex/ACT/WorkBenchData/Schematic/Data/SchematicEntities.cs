namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class BackgroundTaskEntityEntityProperties
    {
        public const string InputFiles = "InputFiles";
        public const string OutputFiles = "OutputFiles";
        public const string EntityType = "EntityType";
        public const string PropertyName = "PropertyName";
        public const string WorkflowTask = "WorkflowTask";
        public const string StandaloneStatusQuery = "StandaloneStatusQuery";
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class GenericTransferEntityProperties
    {
        public const string TransferData = "TransferData";
        public const string Guids = "Guids";
    }

}
