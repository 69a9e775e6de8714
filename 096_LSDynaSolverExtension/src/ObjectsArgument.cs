/*
 * Declares a completion callback that receives only the sender, no arguments.
 */
namespace LSDynaSolverExtension
{
    public delegate void CompletedEventHandler(object sender);
}
