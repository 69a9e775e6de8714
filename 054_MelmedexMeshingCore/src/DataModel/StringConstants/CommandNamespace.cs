namespace Melmedex.Meshing.Core.DataModel.StringConstants
{
    /// <summary>
    /// String constants that define the namespaces for application commands.
    /// </summary>
    public class CommandNamespace
    {
        /// <summary>
        /// The Meshing command namespace
        /// </summary>
        public const string Meshing = "Meshing";
    }
}
