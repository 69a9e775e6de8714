namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;

    /// <summary>
    /// Class defining background task data.
    /// </summary>
    [DataEntity("BackgroundTaskEntity", Exposure = ExposureLevel.Customer)]
    [DataEntityMethod("Reconnect", typeof(ReconnectPendingStateExampleComponentCommand))]
    [DataEntityMethod("Stop", typeof(StopPendingStateExampleComponentUpdateCommand))]
    public class BackgroundTaskEntity : DataObject
    {
        /// <summary>
        /// The input file token.
        /// </summary>
        public static string InputFileToken = "InputFile";
        /// <summary>
        /// The output file token.
        /// </summary>
        public static string OutputFileToken = "OutputFile";
        /// <summary>
        /// Provides the Input Files spec property data.
        /// </summary>
        [Spec]
        public List<string> InputFiles;
        /// <summary>
        /// Provides the Output Files spec property data.
        /// </summary>
        [Spec]
        public List<string> OutputFiles;
        /// <summary>
        /// Provides the Entity Type spec property data.
        /// </summary>
        [Spec]
        public string EntityType;
        /// <summary>
        /// Provides the Property Name spec property data.
        /// </summary>
        [Spec]
        public string PropertyName;
        /// <summary>
        /// Provides the Workflow Task spec property data.
        /// </summary>
        [Spec]
        public DataContainerReference WorkflowTask;
        /// <summary>
        /// Provides the Standalone Status Query spec property data.
        /// </summary>
        [Spec(Default = @"PendingStateExample.GetBackgroundTaskStatus")]
        public string StandaloneStatusQuery;

        /// <summary>
        /// Initializes a new instance of the <see cref="BackgroundTaskEntity"/> class.
        /// </summary>
        public BackgroundTaskEntity()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackgroundTaskEntity"/> class.
        /// </summary>
        /// <param name="name">Name of the entity.</param>
        public BackgroundTaskEntity(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackgroundTaskEntity"/> class.
        /// </summary>
        /// <param name="name">Name of the entity.</param>
        /// <param name="container">The container object.</param>
        public BackgroundTaskEntity(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// Generates the list of input files from the taskInfo dictionary
        /// </summary>
        /// <param name="taskInfo">Dictionary containing the background task information</param>
        /// <returns>List of input files</returns>
        public static List<string> GetInputFiles(IDictionary<string, string> taskInfo)
        {
            // Passing true selects the input token prefix.
            return GetFiles(taskInfo, true);
        }

        /// <summary>
        /// Generates the list of output files from the taskInfo dictionary
        /// </summary>
        /// <param name="taskInfo">Dictionary containing the background task information</param>
        /// <returns>List of output files</returns>
        public static List<string> GetOutputFiles(IDictionary<string, string> taskInfo)
        {
            // Passing false selects the output token prefix.
            return GetFiles(taskInfo, false);
        }

        /// <summary>
        /// Returns the list of input or output files from the taskInfo dictionary
        /// </summary>
        /// <returns>List of input or output files</returns>
        public static List<string> GetFiles(IDictionary<string, string> taskInfo, bool input)
        {
            // The prefix is read from the public static token fields at each call, so any value
            // assigned to them changes which keys match.
            string token = input ? InputFileToken : OutputFileToken;
            // Any key that begins with the token matches, so "InputFile1" and "InputFileA" both
            // count and only the values are kept. For example, {"InputFile1"="a.dat",
            // "OutputFile1"="b.out"} gives ["a.dat"] for input. Duplicate values are kept, and the
            // order follows the dictionary's enumeration order. An empty dictionary gives an empty
            // list, never null. A null taskInfo throws from the query. StartsWith(string) compares
            // using the current culture.
            return new List<string>(
                                    from file in taskInfo
                                    where file.Key.StartsWith(token)
                                    select file.Value
                                    );
        }
    }
}
