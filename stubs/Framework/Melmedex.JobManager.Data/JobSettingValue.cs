// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.JobManager;

namespace Melmedex.JobManager.Data
{
    /// <summary>A job setting's value for one platform.</summary>
    public partial class JobSettingValue
    {
        public JobSettingValue(string value, JobCommandPlatform platform)
        {
            Value = value;
            Platform = platform;
        }

        /// <summary>A value for every platform.</summary>
        public JobSettingValue(string value) : this(value, JobCommandPlatform.Generic) { }

        public string Value { get; private set; }
        public JobCommandPlatform Platform { get; private set; }
    }
}
