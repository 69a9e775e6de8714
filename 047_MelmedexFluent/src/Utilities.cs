namespace Melmedex.Fluent
{
    /// <summary>
    /// The Fluent cells' lookups (Commands.Utilities) under the add-in's own namespace, where the
    /// callers outside Melmedex.Fluent.Commands name them.
    /// </summary>
    public class Utilities : Commands.Utilities
    {
    }
}
