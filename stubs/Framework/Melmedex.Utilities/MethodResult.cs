// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>A result that may be missing: Success, and the value where it succeeded.</summary>
    public partial class MethodResult<T>
    {
        public MethodResult(bool success, T resultObject)
        {
            Success = success;
            ResultObject = resultObject;
        }

        public bool Success { get; private set; }
        public T ResultObject { get; private set; }
    }
}
