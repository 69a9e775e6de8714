/*
 * Shell face choices; BothFaces is an alias with the same value as TopAndBottom (2).
 */
namespace MechanicalTools
{
    public enum ShellFaceTypeEnum
    {
        Top,
        Bottom,
        TopAndBottom,
        Middle,
        Bending,
        ProgramControlled,
        Integ,
        SchedulePinball,
        BothFaces = TopAndBottom,
    }
}
