/*
 * Shell section offset positions; Bottom, Middle and Specified alias Bot, Mid and User.
 */
namespace MechanicalTools
{
    public enum ShellSectionOffsetTypeEnum
    {
        Top,
        Mid,
        Bot,
        User,
        Bottom = Bot,
        Middle = Mid,
        Specified = User,
    }
}
