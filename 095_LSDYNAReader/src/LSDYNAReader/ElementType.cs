/*
 * Lists element kinds; ENull is first and so the default value.
 */
namespace LSDYNAReader
{
    public enum ElementType
    {
        ENull,
        ESolid,
        EThickShell,
        EShell,
        EBeam
    }
}
