// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>The outcome of a method that may fail without an exception, and its result when it did not.</summary>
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
