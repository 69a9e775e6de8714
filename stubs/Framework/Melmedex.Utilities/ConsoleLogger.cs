// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>Writes log messages to the console's error stream (where the host runs without a GUI).</summary>
    public partial class ConsoleLogger
    {
        public void Log(LogLevel level, string message)
        {
            System.Console.Error.WriteLine(level + ": " + message);
        }
    }
}
