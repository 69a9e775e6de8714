namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>The names of the framework's data events the data objects observe.</summary>
    public static class DXEvents
    {
        public const string EntityModified = "EntityModified";
    }
}
