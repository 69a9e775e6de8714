/*
 * Three event name strings, each equal to its constant name and matched exactly.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class EventNames
    {
        public const string FileSaveProjectSelected = "FileSaveProjectSelected";
        public const string Solve = "Solve";
        public const string ForceTableModelUpdate = "ForceTableModelUpdate";
    }
}
