// Stand-in of the design exploration extension API (see README): a sampling method an extension provides.
namespace Melmedex.DesignXplorer.API.Sampling
{
    public partial interface ISamplingMethod
    {
    }
}
