using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Post
{
    /// <summary>
    /// One step of a result file, given either by set number or by time, with DefineBy saying which
    /// of the two is used.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface IStepInfo
    {
        /// <summary>
        /// Gets the set.
        /// </summary>
        /// <value>The set.</value>
        [PublishedAttribute]
        Int32 Set {
            // The result set number, used when DefineBy is Set.
            get;
        }

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <value>The time.</value>
        [PublishedAttribute]
        Double Time {
            // The time value, used when DefineBy is Time.
            get;
        }

        /// <summary>
        /// Gets or sets the define by.
        /// </summary>
        /// <value>The define by.</value>
        [PublishedAttribute]
        StepDefineByEnum DefineBy {
            // Settable, so a reader receiving this object must check it before choosing between
            // Set and Time.
            get;
            set;
        }
    }
}
