// Stand-in of the native engine's per-output setting of a standard (polynomial) response surface (see Engine.cs): a value
// per output ID (its transformation type, or its regression term filtering), which 017 fills and hands to the model's
// settings ID_OutputTransformationQRS and ID_OutputRegTermFilterQRS. The stand-in's fit keeps them; it fits untransformed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.EvaluationManager;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("4d246a10-3296-4bd9-ad00-139f953715de")]
    [Serializable]
    public class DXOutputSetting_RS : IDXOutputSetting_RS
    {
        internal readonly Dictionary<string, int> Items = new Dictionary<string, int>();

        public void AddItem(string bsOutputId, int value) => Items[bsOutputId] = value;
    }
}
