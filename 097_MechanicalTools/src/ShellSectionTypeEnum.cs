/*
 * Shell section kinds; Unknown is 0 and so the default, and Uniform shares Simple's value (1).
 */
namespace MechanicalTools
{
    public enum ShellSectionTypeEnum
    {
        Unknown,
        Simple,
        Composite,
        Homogenous,
        Volume,
        Uniform = Simple,
    }
}
