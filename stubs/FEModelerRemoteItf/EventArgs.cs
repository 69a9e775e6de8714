// Stand-in of the FE Modeler editor's remoting contract Melviren.FEModeler.RemoteItf (outside code), written from its callers.
using System;
using System.Collections.Generic;

namespace Melviren.FEModeler.RemoteItf
{
    [Serializable]
    public class OnAssembliesModifiedEventArgs : EventArgs
    {
        public List<FEModelerGeometry> ActiveAssemblies = new List<FEModelerGeometry>();
    }

    [Serializable]
    public class OnModelChangedEventArgs : EventArgs
    {
        public bool EditRequired;
        public bool NeedsUpdate;
        public bool ModificationIncompatibleWithDPs;
    }

    [Serializable]
    public class OnParameterCreatedEventArgs : EventArgs
    {
        public string ParameterName;
        public double ReferenceValue;
    }

    [Serializable]
    public class OnParameterDeletedEventArgs : EventArgs
    {
        public string ParameterName;
    }

    [Serializable]
    public class OnRequestACLEReleaseEventArgs : EventArgs
    {
        public string OperationName;
    }

    [Serializable]
    public class OnTemporaryFEDBSaveEventArgs : EventArgs
    {
        public string FEMFilename;
        public string RSXFilename;
        public bool Interactive;
    }

    [Serializable]
    public class GlobalPreferencesUpdateEventArgs : EventArgs
    {
        public Dictionary<string, object> Preferences = new Dictionary<string, object>();
    }
}
