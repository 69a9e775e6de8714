// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class Output<T>
    {
        /// <summary>Sets the value unless it is null.</summary>
        public void SetIfNotNull(T newValue)
        {
            if (newValue != null)
                Set(newValue);
        }
    }
}
