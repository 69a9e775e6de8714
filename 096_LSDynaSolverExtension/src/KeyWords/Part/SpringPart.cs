/*
 * Extends Part with a second material slot named DampingMaterial.
 */
namespace LSDynaSolverExtension.KeyWords.Part
{
    public class SpringPart : Part
    {
        public FEM.Material DampingMaterial;
    }
}
