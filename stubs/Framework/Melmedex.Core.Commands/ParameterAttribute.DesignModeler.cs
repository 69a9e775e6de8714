// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class ParameterAttribute
    {
        /// <summary>The opposite of IsOptional.</summary>
        public bool Required
        {
            get { return !IsOptional; }
            set { IsOptional = !value; }
        }
    }
}
