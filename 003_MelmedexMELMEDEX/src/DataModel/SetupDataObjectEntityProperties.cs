/*
 * Holds string constants naming the properties of the setup data object entity, so that other code
 * can refer to a property without typing its name as a literal. Each constant's value is the same
 * as its own identifier.
 */
using System.ComponentModel;

namespace Melmedex.MELMEDEX.DataModel
{
    /// <summary>
    /// The GeneratedCode attribute marks the class as produced by a tool, and code analysis tools
    /// can treat it differently from hand-written code.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SetupDataObjectEntityProperties
    {
        // Entity property names
        public const string CommandLineOptions = "CommandLineOptions";
        public const string DatabaseMemory = "DatabaseMemory";
        public const string WorkspaceMemory = "WorkspaceMemory";
        public const string Processors = "Processors";
        public const string JobName = "JobName";
        public const string License = "License";
        public const string Graphics = "Graphics";
        public const string Distributed = "Distributed";
        public const string MPIType = "MPIType";
        public const string MachineList = "MachineList";
        public const string GPUAccelerator = "GPUAccelerator";
        public const string NumberOfGpusPerMachine = "NumberOfGpusPerMachine";
        public const string ReadStartMelviren = "ReadStartMelviren";
        public const string CustomExecutablePath = "CustomExecutablePath";
        public const string DownloadDistributedFiles = "DownloadDistributedFiles";
        public const string InputFiles = "InputFiles";
        public const string ReferenceFiles = "ReferenceFiles";
        /// <summary>
        /// Because these are const, each value is copied into calling code at compile time, so a
        /// changed value reaches other assemblies only after they are rebuilt.
        /// </summary>
        public const string SetupHash = "SetupHash";
    }
}
