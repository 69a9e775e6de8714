/*
 * Writes an *INTEGRATION_BEAM card with user-supplied points. The inherited fields are written
 * first, then one line for each point stored in the inherited Points list, in insertion order.
 * Each point is copied into an IntegrationBeamAtom, and the atom's text is used as that point's
 * line.
 */
using System;
using System.Linq;
using System.Text;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Integration
{
    public class IntegrationBeamUser : IntegrationBeam
    {
        /// <summary>
        /// Write the integration points
        /// </summary>
        /// <returns>Integration points as string</returns>
        private string writePoints()
        {
            // One atom is reused for every point. Each pass overwrites s, t, wf and pid, and its
            // text is appended before the next pass overwrites it. The point's tf value is written
            // to the atom's t field.
            IntegrationBeamAtom TempPoints = new IntegrationBeamAtom();
            StringBuilder builder = new StringBuilder();
            foreach (BeamIntegrationPoint point in Points)
            {
                TempPoints.s = point.s;
                TempPoints.t = point.tf;
                TempPoints.wf = point.wf;
                TempPoints.pid = point.GetPartId();
                builder.Append(TempPoints.ToString());
            }
            return builder.ToString();
        }

        public override String ToString()
        {
            // With no points, only the header line and the inherited field card are written.
            return "*INTEGRATION_BEAM\n" + KeyWordExtensionMethodClass.writeDyna(this) + writePoints();
        }
    }

}
