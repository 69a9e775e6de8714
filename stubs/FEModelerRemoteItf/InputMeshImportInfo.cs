// Stand-in of the FE Modeler editor's remoting contract Melviren.FEModeler.RemoteItf (outside code), written from its callers.
using System;

namespace Melviren.FEModeler.RemoteItf
{
    public enum BodyGrouping
    {
        Unknown,
        BodyName,
        ByBodyGroup
    }

    public enum IDHandling
    {
        Unknown,
        Automatic,
        AutomaticNumbering,
        Managed,
        Manual
    }

    /// <summary>One input mesh for Import: the file, the reader that takes it and how it is read.</summary>
    [Serializable]
    public class InputMeshImportInfo
    {
        public string FileName;
        public string ProgID;
        public string UnitSystem;
        public BodyGrouping BodyGrouping;
        public IDHandling IDHandling;
    }
}
