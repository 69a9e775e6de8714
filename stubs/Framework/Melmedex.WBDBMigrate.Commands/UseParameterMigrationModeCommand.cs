// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.WBDBMigrate.Commands
{
    /// <summary>
    /// Switches the migration of a legacy project's parameters on or off: while on, parameters that add-ins
    /// create come from the legacy project.
    /// </summary>
    [Command("UseParameterMigrationMode", Namespace = "WBDBMigrate")]
    public partial class UseParameterMigrationModeCommand : ICommand
    {
        [Parameter]
        public bool UseMigrationMode;

        /// <summary>Whether parameters are being migrated.</summary>
        public static bool IsInMigrationMode { get; private set; }

        public void Execute(IFullContext context)
        {
            IsInMigrationMode = UseMigrationMode;
        }

        public static void InvokeAndWait(IProtectedContext context, bool UseMigrationMode)
        {
            context.InvokeAsync(new UseParameterMigrationModeCommand { UseMigrationMode = UseMigrationMode }).Wait();
        }
    }
}
