/*
 * Maps method names to optimization method objects and lists the optimizer definitions on offer.
 * Six fixed names produce the built-in methods. Any other name is parsed as an integer id and
 * handed to the ExtensionMediator. GetOptimizerDefinitionList returns the six built-in
 * definitions, followed by one for each optimizer id the mediator reports.
 */
using System;
using System.Collections.Generic;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.Commands
{
    public class OptimizerFactory : IDXOptimizerFactory
    {
        private readonly ExtensionMediator _extensionMediator;

        internal OptimizerFactory(ExtensionMediator extensionMediator)
        {
            _extensionMediator = extensionMediator;
        }

        public IOptimizationMethod CreateOptimizer(string bsMethodName)
        {
            switch (bsMethodName)
            {
                case "MELMEDEX_SCREENING":
                    return new DXSamplingOptimizationMethod();
                case "MELMEDEX_MOGA":
                    return new DXMOGAOptimizationMethod();
                case "MELMEDEX_AMO":
                    return new DXAMOOptimizationMethod();
                case "MELMEDEX_NLPQL":
                    return new DXNLPQLOptimizationMethod();
                case "MELMEDEX_MISQP":
                    return new DXMISQPOptimizationMethod();
                case "MELMEDEX_ASO":
                    return new DXASOOptimizationMethod();
                default:
                    // A name outside the cases above must be a decimal integer, because
                    // Int32.Parse throws FormatException otherwise. For example, "42" goes to the
                    // mediator as id 42, while "ABC" throws.
                    var extensionOptimizationId = Int32.Parse(bsMethodName);
                    var optimizer = _extensionMediator.CreateOptimizationMethod(extensionOptimizationId);
                    // A result that is null, or that does not implement IOptimizationMethod, falls
                    // through to the null return.
                    if (optimizer is IOptimizationMethod)
                        return optimizer as IOptimizationMethod;
                    break;
            }
            return null;
        }

        public List<BaseOptimizerDefinition> GetOptimizerDefinitionList()
        {
            var optimizerDefinitions = new List<BaseOptimizerDefinition>();
            optimizerDefinitions.Add(new ScreeningOptimizerDefinition());
            optimizerDefinitions.Add(new MOGAOptimizerDefinition());
            optimizerDefinitions.Add(new NLPQLOptimizerDefinition());
            optimizerDefinitions.Add(new MISQPOptimizerDefinition());
            optimizerDefinitions.Add(new AMOOptimizerDefinition());
            optimizerDefinitions.Add(new ASOOptimizerDefinition());
            // Without a mediator, only the six built-in definitions are returned. Each extension
            // entry pairs the id with the definition the mediator gives for it.
            if (_extensionMediator != null)
                foreach (var id in _extensionMediator.OptimizerNames)
                    optimizerDefinitions.Add(new ExternalOptimizerDefinition(id, _extensionMediator.OptimizerDefinition(id)));
            return optimizerDefinitions;
        }
    }
}
