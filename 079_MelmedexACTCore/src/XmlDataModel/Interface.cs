namespace Melmedex.ACT.Core.XmlDataModel
{
    using System.Collections.Generic;
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Core.XmlDataModel.UI;
    using Melmedex.ACT.Interfaces.System;
    using Melmedex.ACT.Core.Callbacks;

    /// <summary>
    /// Definition of the user interface.
    /// </summary>
    [XmlTag("Interface", Description="Definition of the user interface.")]
    [PublishedApplication("All", ExcludedApplications = new string[]{"Wizard"})]
    public class Interface : Tag
    {
        /// <summary>
        /// List of contexts (application name) the interface is available.
        /// </summary>
        [XmlAttribute("context", Mandatory = true, MultipleValue = true)]
        public string[] Contexts { get; set; }

        /// <summary>
        /// A base folder for images.
        /// </summary>
        [PublishedApplication("All", ExcludedApplications = new string[] { "Wizard" })]
        [XmlTag("images", Description="Add a folder to find images.")]
        public string Images { get; set; }

        /// <summary>
        /// Definition of the custom toolbar icons.
        /// </summary>
        [XmlChildrenTags]
        public List<Toolbar> Toolbars { get; set; }

        /// <summary>
        /// Definition of the tool animation script filtering.
        /// </summary>
        [XmlChildrenTags]
        public List<Filter> Filters { get; set; }

        /// <summary>
        /// Definition of the callbacks.<br/>
        /// This a list of python files, native interfaces or C# callbacks which will be called at specific stages.
        /// </summary>
        [XmlChildrenTags]
        public List<Callbacks> Callbacks { get; set; }

        #region Can Run Callbacks
        /// <summary>
        /// Callback called when the solve button is clicked.
        /// </summary>
        [PublishedApplication("Mechanical")]
        [XmlTagCallback("IsAnalysisValid", CallbackType = typeof(IsAnalysisValid))]
        public Callback IsAnalysisValid { get; set; }
        #endregion

        #region Solution Callbacks
        /// <summary>
        /// This entry point is called just after the solve process.
        /// </summary>
        [PublishedApplication("Mechanical")]
        [XmlTagCallback("OnAfterSolve", CallbackType = typeof(OnBeforeSolveAnalysis))]
        public Callback OnAfterSolve { get; set; }

        /// <summary>
        /// Entry point just before the solve process.
        /// </summary>
        [XmlTagCallback("OnBeforeSolve", CallbackType = typeof(OnBeforeSolveAnalysis))]
        [PublishedApplication("Mechanical")]
        public Callback OnBeforeSolve { get; set; }

        /// <summary>
        /// The extension initialization done the first time it is run in a context.
        /// </summary>
        [XmlTagCallback("OnInit", CallbackType = typeof(OnInit))]
        public Callback OnInit { get; set; }

        /// <summary>
        /// This entry point is called when the post process is done.
        /// </summary>
        [PublishedApplication("Mechanical")]
        [XmlTagCallback("OnPostFinished", CallbackType = typeof(OnBeforeSolveAnalysis))]
        public Callback OnPostFinished { get; set; }

        /// <summary>
        /// This entry point is called just before the post process.
        /// </summary>
        [XmlTagCallback("OnPostStarted", CallbackType = typeof(OnBeforeSolveAnalysis))]
        [PublishedApplication("Mechanical")]
        public Callback OnPostStarted { get; set; }

        /// <summary>
        /// Clean up process.
        /// </summary>
        [XmlTagCallback("OnTerminate", CallbackType = typeof(OnInit))]
        public Callback OnTerminate { get; set; }

        /// <summary>
        /// Entry point called when the application resume with an acwp, workviews or scdoc file.
        /// </summary>
        [XmlTagCallback("Resume", CallbackType = typeof(ResumeExt))]
        public Callback Resume { get; set; }

        /// <summary>
        /// Entry point called when the application save an acwp, workviews or scdoc file.
        /// </summary>
        [XmlTagCallback("Save", CallbackType = typeof(SaveExt))]
        public Callback Save { get; set; }

        #region Obsolete callbacks use OnInit and OnTerminate instead.
        // OnLoad and OnSave are hidden from the published schema, but they are still bound when
        // present in a file. Both share the OnLoadSave callback type, whereas Resume and Save use
        // the ResumeExt and SaveExt types.
        [XmlTagCallback("OnLoad", CallbackType = typeof(OnLoadSave), Public = false)]
        public Callback OnLoad { get; set; }

        // This uses the same OnLoadSave signature as OnLoad, so a single handler shape serves both
        // directions.
        [XmlTagCallback("OnSave", CallbackType = typeof(OnLoadSave), Public = false)]
        public Callback OnSave { get; set; }
        #endregion

        #region Obsolete callbacks
        // These obsolete entries stay in the model so that older files still parse, and the
        // message in each one points authors to the getcommands callback with the matching
        // location. They use the CallbackGetPostPreSolveCommands property type, while the callback
        // type is GetAnalysisSolveCommands rather than the GetSolveCommands used on Load and
        // Object.
        [XmlTagCallback("GetPreCommands", CallbackType = typeof(GetAnalysisSolveCommands), Obsolete = true, ObsoleteMessage = "Use 'getcommands' callback with location=\"pre\".")]
        [PublishedApplication("Mechanical")]
        public CallbackGetPostPreSolveCommands GetPreCommands { get; set; }

        // This maps to the "post" location of getcommands.
        [XmlTagCallback("GetPostCommands", CallbackType = typeof(GetAnalysisSolveCommands), Obsolete = true, ObsoleteMessage = "Use 'getcommands' callback with location=\"post\".")]
        [PublishedApplication("Mechanical")]
        public CallbackGetPostPreSolveCommands GetPostCommands { get; set; }

        // This maps to the "solve" location of getcommands.
        [XmlTagCallback("GetSolveCommands", CallbackType = typeof(GetAnalysisSolveCommands), Obsolete = true, ObsoleteMessage = "Use 'getcommands' callback with location=\"solve\".")]
        [PublishedApplication("Mechanical")]
        public CallbackGetPostPreSolveCommands GetSolveCommands { get; set; }
        #endregion
        #endregion

        #region Tree Callback
        /// <summary>
        /// Callback called when the active object changes.
        /// </summary>
        [XmlTagCallback("OnActiveObjectChange", CallbackType = typeof(OnActiveObjectChanged))]
        public CallbackOnActiveObjectChange OnActiveObjectChange { get; set; }
        #endregion
        
        #region Draw

        /// <summary>
        /// Entry point called when the extension must display the rendered image.
        /// </summary>
        [PublishedApplication("Mechanical")]
        [XmlTagCallback("OnDraw", CallbackType = typeof(OnDraw), Obsolete=true, Public = false)]
        public Callback OnDraw { get; set; }

        /// <summary>
        /// Entry point called when the extension must display the rendered image in two dimensions.
        /// </summary>
        [PublishedApplication("Mechanical")]
        [XmlTagCallback("OnDraw2D", CallbackType = typeof(OnDraw), Obsolete=true, Public=false)]
        public Callback OnDraw2D { get; set; }
        #endregion
        
        #region Geometry Callbacks

        /// <summary>
        /// Entry point called just before the geometry update operation.
        /// </summary>
        [PublishedApplication("Mechanical")]
        [XmlTagCallback("OnBeforeGeometryUpdate", CallbackType = typeof(ActionCallback), Public = false)]
        public Callback OnBeforeGeometryUpdate { get; set; }

        /// <summary>
        /// Entry point called just after the geometry update operation.
        /// </summary>
        [PublishedApplication("Mechanical")]
        [XmlTagCallback("OnAfterGeometryUpdate", CallbackType = typeof(ActionCallback), Public = false)]
        public Callback OnAfterGeometryUpdate { get; set; }

        /// <summary>
        /// Entry point called after the geometry has been removed.
        /// </summary>
        [PublishedApplication("Mechanical")]
        [XmlTagCallback("OnAfterRemove", CallbackType = typeof(ActionCallback), Public = false)]
        public Callback OnAfterRemove { get; set; }

        /// <summary>
        /// Entry point called when the geometry becomes ready.
        /// </summary>
        [XmlTagCallback("OnReady", CallbackType = typeof(ActionCallback), Public = false)]
        public Callback OnReady { get; set; }

        /// <summary>
        /// Entry point called when the units has changed.
        /// </summary>
        [XmlTagCallback("OnUnitsChanged", CallbackType = typeof(ActionCallback))]
        public Callback OnUnitsChanged { get; set; }

        /// <summary>
        /// Entry point called when the suppress state of a body has changed.
        /// </summary>
        [XmlTagCallback("OnBodySuppressStateChange", CallbackType = typeof(OnBodySupressStateChange), Public = false)]
        public Callback OnBodySuppressStateChange { get; set; }
        #endregion

        #region Mesh Callbacks
        /// <summary>
        /// Entry point called after the mesh has been deleted.
        /// </summary>
        [XmlTagCallback("OnMeshCleaned", CallbackType = typeof(ActionCallback), Public = false)]
        [PublishedApplication("Mechanical")]
        public Callback OnMeshCleaned { get; set; }

        /// <summary>
        /// Entry point called after the mesh has been generated.
        /// </summary>
        [XmlTagCallback("OnMeshGenerated", CallbackType = typeof(ActionCallback), Public = false)]
        [PublishedApplication("Mechanical")]
        public Callback OnMeshGenerated { get; set; }
        #endregion
    }
}
