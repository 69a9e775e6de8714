/*
 * Turns a sampling method identifier into a sampler object and lists the available sampling
 * definitions. Built-in identifiers map to fixed classes; any other identifier is read as a
 * numeric ID and passed to the extension mediator given at construction, which also supplies the
 * external definitions appended after the built-in ones.
 */
using Melmedex.DesignXplorer.API.Sampling;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.PSMatrixGenerator;
using Melmedex.DesignXplorer.Utils;
using System.Collections.Generic;
namespace Melmedex.DesignXplorer.Commands
{
    public class SamplingFactory : IDXSamplingFactory
    {
        private readonly ExtensionMediator _extensionMediator;

        internal SamplingFactory(ExtensionMediator extensionMediator)
        {
            _extensionMediator = extensionMediator;
        }

        #region IDXSamplingFactory Members

        public ISamplingMethod CreateSamplingObject(string bsMethodId)
        {
            // Matching is exact and case-sensitive on the identifier string.
            switch (bsMethodId)
            {
                case "MELMEDEX_LHS":
                    return new LHSSampling();
                case "MELMEDEX_OSFD":
                    return new OSFSampling();
                case "MELMEDEX_BBD":
                    return new BBDSampling();
                case "MELMEDEX_SPARSEGRID":
                    return new SPGSampling();
                case "MELMEDEX_CCD":
                    return new CCDSampling();
                case "MELMEDEX_CUSTOMOSFD":
                    return new CustomPlusSampling();
            }

            // An identifier that is not built in must parse as an int, otherwise int.Parse throws
            // FormatException; if the mediator returns an object that is not an ISamplingMethod,
            // the as-cast yields null.
            return _extensionMediator.CreateSamplingMethod(int.Parse(bsMethodId)) as ISamplingMethod;
        }

        public List<BaseSamplingDefinition> GetSamplingDefinitionList()
        {
            // The seven built-in definitions come first in this fixed order, then one entry per
            // extension sampling name.
            List<BaseSamplingDefinition> list = new List<BaseSamplingDefinition>();

            //Central Composite Design
            list.Add(new CCDSamplingDefinition());

            //Optimal Space-Filling Design
            list.Add(new OSFDSamplingDefinition());

            //Box-Behnken design
            list.Add(new BBDSamplingDefinition());

            //CustomSampling
            list.Add(new CustomSamplingDefinition());

            //CustomOSFDSampling
            list.Add(new CustomDOEPlusSamplingDefinition());

            //Sparse Grid Initialization
            list.Add(new SPGSamplingDefinition());

            //LatinHypercube: Latin Hybercube 
            list.Add(new LHSDSamplingDefinition());

            // External Samplings
            if (_extensionMediator != null)
            {
                foreach (string name in _extensionMediator.SamplingNames)
                {
                    list.Add(new ExternalSamplingDefinition(name, _extensionMediator.SamplingDefinition(name)));
                }
            }

            return list;
        }
        #endregion

    }
}
