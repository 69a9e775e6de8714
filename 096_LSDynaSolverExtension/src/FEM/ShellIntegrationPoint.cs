/*
 * Holds a shell integration point's s and wf values and a copied part ID.
 */
namespace LSDynaSolverExtension.FEM
{
    public class ShellIntegrationPoint
    {
        public double s { get; set; }
        public double wf { get; set; }
        public long Pid;
        public void SetPartMaterial(FEMPart part)
        {
            Pid = part.ID;
        }

    }
}
