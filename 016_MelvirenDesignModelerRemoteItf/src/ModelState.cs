using System;

namespace Melviren.DesignModeler.RemoteItf
{
    /// <summary>
    /// Whether the modeller's model needs saving, as GetNeedSaving and SetNeedSaving pass it.
    /// </summary>
    [Serializable]
    public enum ModelState
    {
        eModelState_ModelSaved = 0,
        eActionRequired = 1
    }

    /// <summary>
    /// The modeller's state as GetModelerState reports it.
    /// </summary>
    [Serializable]
    public enum ModelingState
    {
        eUpToDate = 0,
        eAttentionRequired = 1,
        eRequiresUpdate = 2,
        eBusy = 3
    }
}
