using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// This is the most simple type of Data entity.
    /// </summary>
    [DataEntity("SolutionComponentProperties", Exposure = ExposureLevel.Active,
        JournalVariableName = "solutionComponentProperties")]

    public class SolutionComponentProperties : DataObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:SolutionComponentProperties" /> class.
        /// </summary>
        /// <param name="name">The name of the entity</param>
        /// <param name="container">The <see cref="T:DataObjectContainer" />.</param>
        public SolutionComponentProperties(string name, DataObjectContainer container) :
                base(name, container)
        {
        }


        /// <summary>
        /// Null by default, meaning no extra command-line options.
        /// </summary>
        [Spec(Default = null , Exposure = ExposureLevel.Active , Label = "Command Line Options")]
        public string CommandLineOptions { get; set; }

        /// <summary>
        /// Foreground is the default and the only option with a label, so it is the only choice
        /// offered in the Solution Process group.
        /// </summary>
        [Spec(Label = "Update Option",
            Default = SolutionUpdateOption.Foreground, Exposure = ExposureLevel.Active,
            Group="Solution Process", OptionLabels = new string[] { "Run in Foreground" })]
        public SolutionUpdateOption UpdateOption;
    }
}
