namespace Melmedex.ACT.Core.XmlDataModel
{
    using System.Collections.Generic;
    using Melmedex.ACT.Core.Callbacks;
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;
    using Melmedex.ACT.Interfaces.UserObject;

    /// <summary>
    /// Simulation object
    /// </summary>
    [SimEntity("Object", Public=true, Description="Simulation Object")]
    [PublishedApplication("Mechanical")]
    public class Object : SimEntity
    {
        #region Target Objects
        /// <summary>
        /// List of targeted solvers.
        /// </summary>
        [XmlChildrenTags]
        public Target Target { get; set; }
        #endregion

        #region Colors specification
        /// <summary>
        /// Default color as a hex "#RRGGBB".
        /// </summary>
        [XmlAttribute("color", DefaultValue="#00ff00")]
        public string Color { get; set; }
       
        /// <summary>
        /// Default unit nam.
        /// </summary>
        [XmlAttribute("unit")]
        public string Unit { get; set; }
        #endregion

        #region Generate callbacks

        /// <summary>
        /// Define the type for the load objects.
        /// </summary>
        [XmlAttribute("IsLoad", DefaultValue = false, Public = false)]
        public bool IsLoad { get; set; }

        /// <summary>
        /// Define the type of the boundary objects.
        /// </summary>
        [XmlAttribute("IsSupport", DefaultValue = false, Public = false)]
        public bool IsSupport { get; set; }

        /// <summary>
        /// Entry point called when the solution is generated.
        /// </summary>
        [XmlTagCallback("OnGenerate", CallbackType = typeof(OnGenerate))]
        public Callback OnGenerate { get; set; }

        /// <summary>
        /// Entry point called when the object is changed and after generation.
        /// </summary>
        [XmlTagCallback("OnAfterGenerate", CallbackType = typeof(OnDataStateChanged))]
        public Callback OnAfterGenerate { get; set; }
        #endregion

        #region Solve commands
        /// <summary>
        /// Callback to get the solver commands before the solve process.
        /// </summary>
        [XmlTagCallback("GetPreCommands", Obsolete=true, ObsoleteMessage="Use 'getcommands' callback with location=\"pre\".", CallbackType = typeof(GetSolveCommands))]
        public CallbackGetPostPreSolveCommands GetPreCommands { get; set; }

        /// <summary>
        /// Callback to get the solver commands in the solve process.
        /// </summary>
        [XmlTagCallback("GetSolveCommands", Obsolete=true, ObsoleteMessage="Use 'getcommands' callback with location=\"solve\".", CallbackType = typeof(GetSolveCommands))]
        public CallbackGetPostPreSolveCommands GetSolveCommands { get; set; }

        /// <summary>
        /// Callback to get the solver commands before the post process.
        /// </summary>
        [XmlTagCallback("GetPostCommands", Obsolete=true, ObsoleteMessage="Use 'getcommands' callback with location=\"post\".", CallbackType = typeof(GetSolveCommands))]
        public CallbackGetPostPreSolveCommands GetPostCommands { get; set; }
        #endregion

        #region Nodal values Callback
        /// <summary>
        /// Returns the values associated with the nodes of the current object.
        /// </summary>
        [XmlTagCallback("GetNodalValuesForDisplay", CallbackType = typeof(GetNodeValues))]
        public Callback GetNodalValuesForDisplay { get; set; }
        #endregion

        #region Commands Callback
        /// <summary>
        /// Callback to get the commands that will be injected in the solver file.
        /// </summary>
        [XmlTagCallback("GetCommands", CallbackType = typeof(GetCommands))]
        public List<CallbackGetCommands> GetCommands { get; set; }
        #endregion

        #region Actions Callback
        /// <summary>
        /// Callback to manage the actions (context sensitive callback).
        /// </summary>
        [XmlTagCallback("Action", Public=false, CallbackType=null)]
        public List<Action> Actions { get; set; }
        #endregion
    }
}
