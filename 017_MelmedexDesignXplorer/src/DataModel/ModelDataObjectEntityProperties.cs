namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ModelDataObjectEntityProperties
    {
        /// <summary>
        /// The ID property constant.
        /// </summary>
        public const string ID = "ID";
        /// <summary>
        /// The SolveStatus property constant.
        /// </summary>
        public const string SolveStatus = "SolveStatus";
        /// <summary>
        /// The nature property constant.
        /// </summary>
        public const string Nature = "Nature";
        /// <summary>
        /// The Dirty property constant.
        /// </summary>
        public const string Dirty = "Dirty";
        /// <summary>
        /// The DXContextName property constant.
        /// </summary>
        public const string DXContextName = "DXContextName";
        /// <summary>
        /// The HasParent property constant.
        /// </summary>
        public const string HasParent = "HasParent";
        /// <summary>
        /// The Edited property constant.
        /// </summary>
        public const string Edited = "Edited";
        /// <summary>
        /// The Caption property constant.
        /// </summary>
        public const string Caption = "Caption";
        /// <summary>
        /// The TimeStamp property constant.
        /// </summary>
        public const string TimeStamp = "TimeStamp";
        /// <summary>
        /// The PreserveDesignPoints property constant.
        /// </summary>
        public const string PreserveDesignPoints = "PreserveDesignPoints";
        /// <summary>
        /// The ExportDesignPoints property constant.
        /// </summary>
        public const string ExportDesignPoints = "ExportDesignPoints";
        /// <summary>
        /// The RetainDesignPoints property constant.
        /// </summary>
        public const string RetainDesignPoints = "RetainDesignPoints";
        /// <summary>
        /// The OptimizeUpdateOrder property constant.
        /// </summary>
        public const string OptimizeUpdateOrder = "OptimizeUpdateOrder";
        /// <summary>
        /// The DesignPointsStatus property constant.
        /// </summary>
        public const string DesignPointsStatus = "DesignPointsStatus";
        /// <summary>
        /// The State property constant.
        /// </summary>
        public const string StateString = "StateString";
        /// <summary>
        /// The StateDetails property constant.
        /// </summary>
        public const string StateDetailsString = "StateDetailsString";
        /// <summary>
        /// The CannotRunReasons property constant.
        /// </summary>
        public const string CannotRunReasonsString = "CannotRunReasonsString"; 
        /// <summary>
        /// The QuickHelpId property constant.
        /// </summary>
        public const string QuickHelpId = "QuickHelpId";
        /// <summary>
        /// The NumberOfRetries property constant.
        /// </summary>
        public const string NumberOfRetries = "NumberOfRetries";
        /// <summary>
        /// The RetryDelay property constant.
        /// </summary>
        public const string RetryDelay = "RetryDelay";
    }

    /// <summary>
    /// Container for all State Detail flags.
    /// </summary>
    [System.Flags]
    public enum ModelStateDetails
    {
        /// <summary>
        /// None property constant.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// IsRunning property constant.
        /// </summary>
        IsRunning = 0x1,

        /// <summary>
        /// IsNotSynchronizedWithParameterSet property constant.
        /// </summary>
        IsNotSynchronizedWithParameterSet = 0x2,

        /// <summary>
        /// IsRetained property constant.
        /// </summary>
        IsRetained = 0x4,

        /// <summary>
        /// CannotRun property constant.
        /// </summary>
        CannotRun = 0x8,

        /// <summary>
        /// IsEdited property constant.
        /// </summary>
        IsEdited = 0x10,

        /// <summary>
        /// IsNotSolved property constant.
        /// </summary>
        IsNotSolved = 0x20,

        /// <summary>
        /// IsPreviewed property constant.
        /// </summary>
        IsPreviewed = 0x40,

        /// <summary>
        /// RunHasFailed property constant.
        /// </summary>
        RunHasFailed = 0x80,

        /// <summary>
        /// HasMoreRecentParent property constant.
        /// </summary>
        HasMoreRecentParent = 0x100,

        /// <summary>
        /// HasEditedDesignPoints property constant.
        /// </summary>
        HasEditedDesignPoints = 0x200,

        /// <summary>
        /// HasUnsolvedDesignPoints property constant.
        /// </summary>
        HasUnsolvedDesignPoints = 0x400,

        /// <summary>
        /// HasEditedGoals property constant.
        /// </summary>
        HasEditedGoals = 0x800,

        /// <summary>
        /// DoesNotHaveEnoughVerificationPoints property constant.
        /// </summary>
        DoesNotHaveEnoughVerificationPoints = 0x1000,

        /// <summary>
        /// IsPending property constant.
        /// </summary>
        IsPending = 0x2000,
        HasRunningDownstreamTask = IsPending,

        /// <summary>
        /// HasOutOfDateMinMaxSearch property constant.
        /// </summary>
        HasOutOfDateMinMaxSearch = 0x4000,

        /// <summary>
        /// IsNotSynchronizedWithInfoFile property constant.
        /// </summary>
        IsNotSynchronizedWithInfoFile = 0x8000
    }

}
