// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>How a suspended command resumes: within a GUI operation. The stand-in's commands never suspend.</summary>
    public partial class ResumeWithinGuiOperation
    {
        public ResumeWithinGuiOperation() { }

        public ResumeWithinGuiOperation(GuiActionScope scope) { }
    }
}

namespace Melmedex.UI
{
    public partial class ResumeWithinGuiOperation
    {
        /// <summary>Resumes as an operation of that class (remote, in its own process).</summary>
        public ResumeWithinGuiOperation(Melmedex.Core.Commands.OpClass operationClass) { OperationClass = operationClass; }

        public Melmedex.Core.Commands.OpClass OperationClass { get; private set; }
    }
}
