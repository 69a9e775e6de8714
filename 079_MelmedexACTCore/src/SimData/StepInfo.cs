using Melmedex.ACT.Interfaces.Post;

namespace Melmedex.ACT.Core.SimData
{
    /// <summary>
    /// The step info object.
    /// </summary>
    public class StepInfo : IStepInfo
    {
        /// <summary>
        /// Gets the define by.
        /// </summary>
        /// <value>The define by.</value>
        public StepDefineByEnum DefineBy
        {
            get;
            set;
        }
    
        /// <summary>
        /// Gets the step.
        /// </summary>
        /// <value>The step.</value>
        public int Set
        {
            // A 1-based set number, as used by SimResult.GetValues.
            get;
            private set;
        }

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <value>The time.</value>
        public double Time
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StepInfo" /> class.
        /// </summary>
        /// <param name="defineBy">The define by.</param>
        /// <param name="set">The step.</param>
        /// <param name="time">The time.</param>
        public StepInfo(StepDefineByEnum defineBy, int set, double time)
        {
            this.DefineBy = defineBy;
            this.Set = set;
            this.Time = time;
        }
    }
}
