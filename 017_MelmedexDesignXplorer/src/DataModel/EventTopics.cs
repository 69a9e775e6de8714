namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Utils;


    /// <summary>
    /// Define inter-commands dictionnaries keys
    /// </summary>
    public static class EventTopics
    {
        /// <summary>
        /// The DesignXplorer.
        /// </summary>
        public const string DesignXplorer = "DesignXplorer";

        /// <summary>
        /// The private:DesignXplorer.
        /// </summary>
        public const string PrivateDesignXplorer = "private:DesignXplorer";
    }

}
