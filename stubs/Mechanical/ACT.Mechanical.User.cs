// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mechanical;

namespace Melmedex.ACT.Mechanical.User
{
    /// <summary>A user load of an analysis of the editor, over the ACT core's load.</summary>
    public partial class MechanicalUserLoad : UserLoad, IMechanicalUserLoad
    {
        public MechanicalUserLoad(SimLoad load, IAnalysis analysis) : base(load)
        {
            Analysis = analysis;
        }

        public IAnalysis Analysis { get; private set; }

        public dynamic Controller { get; set; }
        public dynamic NotifyChange()
        {
            throw new System.NotImplementedException("MechanicalUserLoad.NotifyChange");
        }
        public dynamic SetDefaultSelection(object a0, object a1)
        {
            throw new System.NotImplementedException("MechanicalUserLoad.SetDefaultSelection");
        }

        void IMechanicalUserLoad.SetDefaultSelection(ISelectionInfo selection, bool notify)
        {
            SetDefaultSelection(selection, notify);
        }
    }
}
