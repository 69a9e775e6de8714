/*
 * Declares a hidden, non-parameterizable data entity that pairs a monitored file name with an
 * update interval quantity.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
namespace Melmedex.MultiphysicsCoupling.Core.DataModel
{
    [DataEntityAttribute("FileMonitorType", IsParameterizable = false, Exposure = ExposureLevel.Hidden)]
    public class FileMonitorProperty : DataObject
    {
        /// <summary>
        /// Defaults to an empty name, so no file is named until one is set.
        /// </summary>
        [Spec(Label = "File Name", Default = "", Exposure = ExposureLevel.Visible)]
        public string FileName;

        /// <summary>
        /// The default is written as a quantity string with its unit in brackets: 2.5 seconds.
        /// </summary>
        [Spec(Label = "Update Interval", Default = "2.5 [s]", Exposure = ExposureLevel.Visible)]
        public Quantity UpdateInterval;

        /// <summary>
        /// Constructor of the file monitor property
        /// </summary>
        /// <param name="name">Name of this object</param>
        /// <param name="container">Enclosing container</param>
        public FileMonitorProperty(string name, DataObjectContainer container) 
            : base(name, container)
        {
            
        }
    }
}
