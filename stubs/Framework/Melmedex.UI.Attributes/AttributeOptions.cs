// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Where a GUI operation shows.</summary>
    [Flags]
    public enum AttributeOptions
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
        Design = 2097152,
        VisibleAsSingle = 4194304,
        AllowCategoryGui = 8388608,
        AllowComponentGui = 16777216,
        AllowContainerGui = 33554432,
        ExcludeLegacySolverTypes = 67108864
    }
}
