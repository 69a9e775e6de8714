// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>The names of the properties every data object has.</summary>
    public static class BaseDataObject
    {
        public static class PropertyNames
        {
            public const string DisplayText = "DisplayText";
        }
    }
}
