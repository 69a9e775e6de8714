/*
 * Declares a parameterless, void callback type to run after a failure.
 */
namespace Melmedex.FEModeler.Core.DataModel
{
    public delegate void MethodToExecuteAfterFailureDelegate();
}
