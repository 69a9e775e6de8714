namespace Melmedex.CFX.CFXCore.Data
{
    public partial class CFXSolutionSource
    {
        /// <summary>The entity type of the solution's data object.</summary>
        internal const string DataObjectType = "CFXSolutionProperties";
    }
}
