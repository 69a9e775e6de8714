// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class Output<T>
    {
        /// <summary>Sets the value, null included (the output itself is there, as Output.SetIfNotNull checks); callers set null to say "none".</summary>
        public void SetIfNotNull(T newValue)
        {
            Set(newValue);
        }
    }
}
