// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ParameterManager
{
    /// <summary>Whether design points keep their files (retained) and are shown and processed as such: this host keeps them.</summary>
    public static class RetainedDesignPointAvailability
    {
        public static bool ShowRetainedDesignPoints { get { return true; } }

        public static bool ProcessRetainedDesignPoints { get { return true; } }
    }
}
