/*
 * Holds input, output and error text as settable strings.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    public interface IIOStream
    {
        string Input { get; set; }
        string Output { get; set; }
        string Error { get; set; }
    }
}
