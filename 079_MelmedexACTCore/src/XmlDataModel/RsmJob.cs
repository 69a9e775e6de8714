using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{
	/// <summary>
	/// Definition of an rsm job.
	/// </summary>
    [PublishedApplication("Project")]
    [SimEntity("rsmjob", Public = true, Description = "Definition of an rsm job.")]
    public class RsmJob : SimEntity
    {

        #region Properties

        /// <summary>
        /// Callback to be called to write all the input files to run the job on rsm.
        /// </summary>
        /// <value>
        /// The on create job input.
        /// </value>
        [XmlTagCallback(@"oncreatejobinput", CallbackType = typeof(ActionCallback<IUserObject, List<string>>), Mandatory = true)]
        public Callback OnCreateJobInput { get; set; }

        /// <summary>
        /// Callback used to know when the job is running and the progress execution.
        /// </summary>
        /// <value>
        /// The on job status.
        /// </value>
        [XmlTagCallback(@"onjobstatus", CallbackType = typeof(FuncCallback<IUserObject, List<string>, bool>), Mandatory = true)]
        public Callback OnJobStatus { get; set; }

        /// <summary>
        /// Callback used to call when the job is canceled.
        /// </summary>
        /// <value>
        /// The on job cancellation.
        /// </value>
        [XmlTagCallback(@"onjobcancellation", CallbackType = typeof(ActionCallback<IUserObject, List<string>, List<string>>), Mandatory = true)]
        public Callback OnJobCancellation { get; set; }

        /// <summary>
        /// Callback called to reconnect a remote job to offload the remote process from the new session.
        /// </summary>
        /// <value>
        /// The on job reconnect.
        /// </value>
        [XmlTagCallback(@"onjobreconnect", CallbackType = typeof(ActionCallback<IUserObject, List<string>>), Mandatory = true)]
        public Callback OnJobReconnect { get; set; }

        /// <summary>
        /// Liste of the programs.
        /// </summary>
        /// <value>
        /// The programs.
        /// </value>
        [XmlChildrenTags(typeof(Program), MaxOccurence = 1, MinOccurence = 1, Mandatory=true)]
        public List<Program> Programs { get; set; }

        /// <summary>
        /// Hold a collection of input files that will be used to create the input files for rsm job.
        /// </summary>
        /// <value>
        ///   <see cref="InputFile"/>
        /// </value>
        [XmlChildrenTags(typeof(InputFile))]
        public List<InputFile> InputFiles { get; set; }

        /// <summary>
        /// Hold a collection of output files that will be used to hook output files from the rsm job
        /// </summary>
        /// <value>
        ///   <see cref="OutputFile"/>
        /// </value>
        [XmlChildrenTags(typeof(OutputFile))]
        public List<OutputFile> OutputFiles { get; set; }

        /// <summary>
        /// Indicate if the ouput files should be deleted after the hooking of the output file.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [delete files]; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("deletefiles", DefaultValue = false)]
        public bool DeleteFiles { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RsmJob" /> class.
        /// </summary>
        public RsmJob()
        {
            // Lists start empty rather than null, so code that enumerates them works on a job
            // whose file declared none. The one-program rule on Programs comes from the attribute,
            // not from this constructor.
            Programs = new List<Program>();
            // An empty list means no input file hooks were declared. OnCreateJobInput is still
            // mandatory, whatever these lists contain.
            InputFiles = new List<InputFile>();
            // Output files are only hooked when listed here. DeleteFiles applies after hooking, so
            // it has nothing to act on when this list stays empty.
            OutputFiles = new List<OutputFile>();
        }

        #endregion
    }
}
