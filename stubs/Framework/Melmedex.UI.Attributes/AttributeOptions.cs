// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Where a GUI operation shows.</summary>
    [Flags]
    public enum AttributeOptions : long
    {
        None = 0,
        WorkbenchProject = 1,
        WorkbenchTreeSelection = 2,
        SingleWorkspaceSelection = 4,
        SchematicView = 8,
        ProjectExist = 16,
        TargetRequired = 32,
        View3d = 64,
        ToolbarButton = 128,
        SystemSchematicSelected = 256,
        RibbonButton = 512,
        NonmodalWindow = 1024,
        MenuItem = 2048,
        InSchematicView = 4096,
        InAnySchematicView = 8192,
        Container = 16384,
        InitialVisibilityOn = 32768,
        InitialEnablingOn = 65536,
        UseCallback = 131072,
        HiddenFromGui = 262144,
        HiddenFromMultiSelection = 524288,
        Default = 1048576,
        Toolbar = 2097152L,
        Menu = 4194304L,
        Customization = 8388608L,
        ProjectTreeView = 16777216L,
        LocalComponentSelected = 33554432L,
        ComponentSelectionDefined = 67108864L,
        FileMenu = 134217728L,
        Visible = 268435456L,
        OnShapesView = 536870912L,
        OnCellView = 1073741824L,
        IsVisibleOnMenuBar = 2147483648L,
        IsVisibleOnContextMenu = 4294967296L,
        IsVisibleOnCanvas = 8589934592L,
        Design = 17179869184L,
        VisibleAsSingle = 34359738368L,
        AllowCategoryGui = 68719476736L,
        AllowComponentGui = 137438953472L,
        AllowContainerGui = 274877906944L,
        ExcludeLegacySolverTypes = 549755813888L,
        Develop = 1L << 40,
        EntryExtension = 1L << 41,
        Start = 1L << 42,
        ContextMenuEntry = 1L << 43,
        Graphical = 1L << 44,
        ToolbarEntry = 1L << 45,
        License = 1L << 46,
        All = 1L << 47,
        EmbeddedUi = 1L << 48,
        ImageMode = 1L << 49
    }
}
