/*
 * Adapts a ResultReaderBase to ICustomResultReader. Name, component, unit and value queries pass
 * straight through to it. The reader's string tags for result location and type are turned into
 * enums. Step selection ends by writing a 1-based step number into the wrapped reader's
 * CurrentStep.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Post;

namespace Melmedex.ACT.Core
{
    internal class CustomResultReader : ICustomResultReader
    {
        private readonly ResultReaderBase _reader;

        public CustomResultReader(ResultReaderBase reader)
        {
            _reader = reader;
        }

        public IEnumerable<double> GetStepValues()
        {
            return _reader.StepValues();
        }

        public void SetCurrentStep(IStepInfo stepInfo)
        {
            var set = stepInfo.Set;

            // For time-defined steps, the stored set is replaced by the 1-based index of the step
            // value nearest the requested time. With step values 0.5, 1.0 and 2.0 and time 1.2,
            // the differences are 0.7, 0.2 and 0.8, so set becomes 2. The strict comparison keeps
            // the earlier step on a tie. An empty list leaves set at 1.
            if (stepInfo.DefineBy == StepDefineByEnum.Time)
            {
                var stepValues = GetStepValues().ToList();
                set = 1;
                double minDiff = double.MaxValue;
                for (var i = 0; i < stepValues.Count; i++)
                {
                    var diff = System.Math.Abs(stepInfo.Time - stepValues[i]);
                    if (diff < minDiff)
                    {
                        minDiff = diff;
                        set = i + 1;
                    }
                }
            }

            _reader.CurrentStep = set;
        }

        public IEnumerable<string> GetResultNames()
        {
            return _reader.ResultNames();
        }

        public ResultLocationEnum GetResultLocation(string resultName)
        {
            // Matching ignores case; any unrecognised tag falls back to Node.
            var location = _reader.GetResultLocation(resultName).ToLowerInvariant();
            switch (location)
            {
                case "node":
                    return ResultLocationEnum.Node;
                case "elemnode":
                    return ResultLocationEnum.ElementNode;
                case "element":
                    return ResultLocationEnum.Element;
                default:
                    return ResultLocationEnum.Node;
            }
        }

        public ResultTypeEnum GetResultType(string resultName)
        {
            // Any unrecognised type tag falls back to Scalar.
            var type = _reader.GetResultType(resultName).ToLowerInvariant();
            switch (type)
            {
                case "scalar":
                    return ResultTypeEnum.Scalar;
                case "vector":
                    return ResultTypeEnum.Vector;
                case "tensor":
                    return ResultTypeEnum.Tensor;
                default:
                    return ResultTypeEnum.Scalar;
            }
        }

        public IEnumerable<string> GetComponentNames(string resultName)
        {
            return _reader.ComponentNames(resultName);
        }

        public string GetComponentUnit(string resultName, string componentName)
        {
            return _reader.ComponentUnit(resultName, componentName);
        }

        public void GetValues(string resultName, IResultCollector collector)
        {
            // Values are read one id at a time, with one reader call for each id the collector
            // asks for.
            foreach (var id in collector.Ids)
            {
                var values = _reader.GetValues(resultName, id);
                collector.SetValues(id, values);
            }
        }
    }
}
