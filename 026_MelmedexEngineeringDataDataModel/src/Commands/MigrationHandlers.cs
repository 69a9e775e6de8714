// Missing from the first commit (the EngineeringData command assembly): the project migration steps the GUI add-in
// (031) runs after a project is replaced. The first commit names each step and the release it belongs to, nothing of
// the older project formats they convert; a project made by this build is in the current form, so they change nothing.
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands
{
    public static class MigrationHandler_14_0_0_334
    {
        public static void UpdateProjectForAnandMigration(IFullContext context) { }
    }

    public static class MigrationHandler_14_5_7_496
    {
        public static void UpdateProjectState(IFullContext context) { }
    }

    public static class MigrationHandler_15_0_0_118
    {
        public static void UpdateProjectState(IFullContext context) { }
    }

    public static class MigrationHandler_16_0_0_190
    {
        public static void UpdateProjectState(IFullContext context) { }
    }

    public static class MigrationHandler_16_0_0_200
    {
        public static void UpdateProjectState(IFullContext context) { }
    }
}
