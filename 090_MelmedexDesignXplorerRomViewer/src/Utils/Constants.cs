/*
 * Collects the fixed strings shared across the viewer. These are user-object and attribute keys
 * for saved projects and the result history, component names and CSS classes for the UI, captions,
 * tooltips and dialog texts, image file names, colors and file-type settings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.DesignXplorer.RomViewer.Utils
{
    internal static class Constants
    {
        /// <summary>
        /// Given without the leading dot; RomViewerFileFilter adds "*." in front of it.
        /// </summary>
        public const string RomViewerFileExtension = "romvwr";
        public const string AppDataModelName = "ROMModel";
        public const string AnalysisUserObjectId = "Analysis";
        public const string AnalysisMeshPathAttribute = "MeshPath";
        public const string AnalysisRomProjectPathAttribute = "RomProjectPath";
        /// <summary>
        /// These five names key the fields of a saved result description: its version, its id, the
        /// field's short id and component, and the parameter values it was evaluated with.
        /// </summary>
        public const string ResultDescriptionVersionField = "Version";
        public const string ResultDescriptionIdField = "Id";
        public const string ResultDescriptionShortIdField = "FieldShortId";
        public const string ResultDescriptionComponentField = "FieldComponent";
        public const string ResultDescriptionParamValuesField = "ParameterValues";
        /// <summary>
        /// The history manager's user object stores its saved results and its selected entry under
        /// the two attribute names below.
        /// </summary>
        public const string HistoryManagerUserObjectId = "HistoryManager";
        public const string HistorySavedResultsAttribute = "SavedResults";
        public const string HistorySelectedEntryAttribute = "SelectedEntry";
        /// <summary>
        /// Same text as AnalysisUserObjectId and AnalysisPanelCaption. The three are kept apart so
        /// the component name, the stored id and the visible caption can change separately.
        /// </summary>
        public const string AnalysisComponentName = "Analysis";
        public const string AnalysisTitleComponentName = "AnalysisTitle";
        public const string AnalysisTitleCssClass = @"analysis-title";
        public const string SceneGraphComponentName = "SceneGraph";
        public const string ToolbarComponentName = "Toolbar";
        public const string ToolbarCssClass = @"main-toolbar";
        public const string ToolbarNewButtonName = "NewButton";
        public const string ToolbarOpenButtonName = "OpenButton";
        public const string ToolbarSaveButtonName = "SaveButton";
        public const string UnsavedDialogName = "SaveDialog";
        public const string UnsavedDialogCssClass = @"unsaved-dialog";
        public const string DialogYesButtonName = "Yes";
        public const string DialogNoButtonName = "No";
        public const string DialogCancelButtonName = "Cancel";
        public const string ImageDirectory = @"images";
        public const string ToolbarNewButtonImage = @"new.png";
        public const string ToolbarOpenButtonImage = @"open.png";
        public const string ToolbarSaveButtonImage = @"save.png";
        /// <summary>
        /// Colors are hex RGB strings. SceneGraphController.Initialize applies SceneGraphColor1 and
        /// SceneGraphColor2 as the scene's two background colors.
        /// </summary>
        public const string WindowBackgroundColor = "#434343";
        public const string SceneGraphColor1 = "#4B4C52";
        public const string SceneGraphColor2 = "#62636C";
        public const string AnalysisPanelTextColor = "#FFFFFF";

        /// <summary>
        /// Extensions include the leading dot, unlike RomViewerFileExtension. The
        /// ReadOnlyCollection wrapper keeps the shared list from being changed through a cast.
        /// </summary>
        public static readonly IEnumerable<string> AppSupportedMeshFile = new ReadOnlyCollection<string>(new[]
        {
            @".acmo",
            @".cas"
        });

        /// <summary>
        /// Built once at type initialization in the file-dialog "description|pattern" form. With
        /// the extension above it reads ROM Viewer Files (*.romvwr)|*.romvwr.
        /// </summary>
        public static readonly string RomViewerFileFilter = $@"ROM Viewer Files (*.{RomViewerFileExtension})|*.{RomViewerFileExtension}";

        public const string AnalysisPanelCaption = "Analysis";
        public const string InputParameterGroupCaption = "Input Parameters";
        public const string FieldGroupCaption = "Results";
        public const string FieldlistDefaultCaption = "Please Select:";
        public const string EvaluateButtonCaption = "Evaluate";
        public const string ToolGroupCaption = "Tools";
        public const string HistoryListPlaceHolder = "Please choose a result:";

        public const string UnsavedDialogTitle = "Save Changes?";
        public const string UnsavedDialogMessage = "Project has been modified, save changes?";
        public const string DialogYesButtonCaption = "Yes";
        public const string DialogNoButtonCaption = "No";
        public const string DialogCancelButtonCaption = "Cancel";

        public const string ToolbarNewButtonTooltip = "New Project";
        public const string ToolbarOpenButtonTooltip = "Open Project";
        public const string ToolbarSaveButtonTooltip = "Save Project";

        /// <summary>
        /// The ids identify groups and lists in code, while the captions above are the texts shown
        /// for them.
        /// </summary>
        public const string InputParameterGroupId = "InputParameters";
        public const string FieldGroupId = "Fields";
        public const string FieldListId = "FieldList";
        public const string ToolGroupId = "Tools";

        /// <summary>
        /// A single forward slash used as a path separator.
        /// </summary>
        public const string UrlSeparator = @"/";

        public const string NodalResultFlag = "@Nodes";
    }
}
