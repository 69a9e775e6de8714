/*
 * Spring behaviors; Unknown is -1, so the default value 0 is LinearSpring, not Unknown. Each later
 * name is an alias for one of the four spring values.
 */
namespace MechanicalTools
{
    public enum SpringBehaviorEnum
    {
        Unknown = -1,
        LinearSpring,
        CompressionOnlySpring,
        TensionOnlySpring,
        NonLinearSpring,
        LinearElastic = LinearSpring,
        NonlinearCompressionOnly = CompressionOnlySpring,
        NonlinearTensionOnly = TensionOnlySpring,
        NonlinearGeneral = NonLinearSpring,
    }
}
