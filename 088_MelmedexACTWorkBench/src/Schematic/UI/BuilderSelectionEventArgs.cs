/*
 * Carries the builder block just selected in the diagram, or null when nothing is selected.
 */
using System;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
    public class BuilderSelectionEventArgs : EventArgs {

		public BuilderSelectionEventArgs (WorkflowBuilderBlock block) {
			Selection = block;
		}

        public WorkflowBuilderBlock Selection { get; internal set; }
    }
}
