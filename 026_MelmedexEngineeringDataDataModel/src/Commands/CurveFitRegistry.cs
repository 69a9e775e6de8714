// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
namespace Melmedex.EngineeringData.Commands
{
    /// <summary>A curve-fit engine registered for one property type and definition.</summary>
    public class CurveFitRegistry
    {
        public CurveFitRegistry(string type, string definition, ICurveFit curveFit)
        {
            Option = new CurveFitOption { Type = type, Definition = definition, CurveFit = curveFit };
        }

        public CurveFitOption Option { get; private set; }

        /// <summary>The curve fit last made with the engine.</summary>
        public Melmedex.Core.DataModel.DataReference CurveFittedDataReference { get; set; }
    }

    /// <summary>The property type and definition a curve-fit engine fits, and the engine.</summary>
    public class CurveFitOption
    {
        public string Type { get; set; }
        public string Definition { get; set; }
        public ICurveFit CurveFit { get; set; }

        /// <summary>The property types whose data the fit reads as its test data.</summary>
        public System.Collections.Generic.List<string> Dependencies { get; } = new System.Collections.Generic.List<string>();
    }
}
