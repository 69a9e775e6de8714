// Stand-in of the structural editor's application object (see README): the "ds" object of the data model, with
// the unit system the model is shown in and the processing events, as 096/097 read them.
using Melmedex.Common.Interop.MelvirenCoreObjects;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.Common.Interop.WBUtils;

namespace Melmedex.Common.Interop.DSWBApplet
{
    public class DSApplication : IDSAppObject
    {
        public DSApplication(WBUnitSystemType unitSystem)
        {
            UnitSystem = new WBUnitSystem { Type = unitSystem };
            OnProcessingStateStarted = new MelvirenDelegate();
            OnProcessingStateFinished = new MelvirenDelegate();
        }

        public dynamic GUIState { get; set; }
        public dynamic OnProcessingStateFinished { get; set; }
        public dynamic OnProcessingStateStarted { get; set; }
        public dynamic UnitSystem { get; set; }
    }
}

namespace Melmedex.Common.Interop.WBUtils
{
    /// <summary>The unit system the model is shown in. The stand-in keeps models in a consistent system, so it
    /// converts nothing: a conversion to another system says so.</summary>
    public class WBUnitSystem : IWBUnitSystem
    {
        public dynamic Type { get; set; }

        public dynamic ConvertTo(object value, object category, object target)
        {
            if (Equals(target, (object)Type))
                return value;
            throw new System.NotSupportedException("The unit system stand-in converts nothing: " + Type + " to " + target);
        }
    }
}
