/*
 * Three-way choice for queries: Input, Output, or Any.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    public enum InputOutput
    {
        Input,
        Output,
        Any
    }
}
