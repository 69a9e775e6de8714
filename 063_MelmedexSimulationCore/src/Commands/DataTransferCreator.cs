/*
 * Declares the abstract data-creation step that data transfer creators implement, building data
 * for a given transfer type in a container and reusing the lookups from DataTransferBase.
 */
using System.Xml.XPath;
using SimCore = Melmedex.Simulation.Core;
using MelvirenCore=Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;


namespace Melmedex.Simulation.Core.Commands
{
    internal abstract class DataTransferCreator : DataTransferBase
    {
        public abstract DataReference CreateData(IFullContext context, DataContainerReference container, string dataTransferType);
        
    }

}
