/*
 * Declares a one-method contract that closes output for a data container.
 */
namespace Melmedex.VistaTF.DataModel.Data
{
    public interface ISolverOutput
    {
        /// <summary>
        /// Callers that omit the all flag pass false.
        /// </summary>
        void Close(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference dataContainer, bool all = false);
    }
}
