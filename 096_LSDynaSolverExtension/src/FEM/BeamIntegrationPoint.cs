/*
 * Holds a beam integration point's s, wf and tf values plus a copied part ID, which stays zero
 * until SetPartMaterial runs.
 */
namespace LSDynaSolverExtension.FEM
{
    public class BeamIntegrationPoint
    {
        public double s { get; set; }
        public double wf { get; set; }
        public double tf { get; set; }
        private long _pid;
        public void SetPartMaterial(FEMPart part)
        {
            _pid = part.ID;
        }

        public long GetPartId()
        {
            return _pid;
        }
    }
}
