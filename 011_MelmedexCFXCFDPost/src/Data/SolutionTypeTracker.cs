using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.CFX.Foundation.DataTransfer;

namespace Melmedex.CFX.CFDPost.Data
{
    /// This handles tracking the number of solution types (mechanical vs.
    /// fluid) found in the system and deals with determining if the system is
    /// coupled.
    internal class SolutionTypeTracker
    {
        // Number of fluid cases found
        private uint m_numberOfFluidCases;

        // Number of mechanical cases found
        private uint m_numberOfMechanicalCases;

        // Load option of the solution
        private string m_loadOption;

        // Constructor
        internal SolutionTypeTracker()
        {
            m_numberOfFluidCases = 0;
            m_numberOfMechanicalCases = 0;
            m_loadOption = "";
        }

        /// <summary>
        /// Every link increments exactly one counter, so calling this twice for the same link
        /// counts it twice.
        /// </summary>
        internal void entityAdded(IFullContext context, SolutionDataLink solutionDataLink)
        {
            if (solutionDataLink.DataEntityType == "MechanicalSolution")
            {
                m_numberOfMechanicalCases++;
            }
            else
            {
                // Assume anything that isn't mechanical is fluid
                m_numberOfFluidCases++;
            }

            // Only CFXSolution links supply a load option; the last one seen overwrites any
            // earlier value.
            if (solutionDataLink.DataEntityType == "CFXSolution")
            {
                // MRES option (if set)
                DataReference dataRef = solutionDataLink.RetrieveData(context);

                // A null reference leaves the previous load option, or the empty default,
                // unchanged.
                if (dataRef != null)
                {
                    using (var project = context.ContainerReadLock(solutionDataLink.Entity.Container))
                    {
                        m_loadOption = (string)context.Project.GetProperty(dataRef, "MResLoadOption");
                    }
                }
            }
        }

        internal bool isCoupledSystem()
        {
            // The counts must be exactly one each: for example, two fluid links plus one
            // mechanical link are not treated as coupled.
            return ((m_numberOfFluidCases == 1) && (m_numberOfMechanicalCases == 1));
        }

        internal bool useNewView()
        {
            // Uncoupled systems always use the new view; coupled ones only do when the load option
            // matches this exact text.
            return (!isCoupledSystem() || m_loadOption.Equals("MRES = Separate Cases"));
        }
    }
}
