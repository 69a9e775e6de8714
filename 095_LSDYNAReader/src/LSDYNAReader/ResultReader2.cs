/*
 * Adapts a ResultReader to the ResultReaderBase interface by forwarding each call to one wrapped
 * instance created in the constructor. Location and type enums are turned into lowercase strings
 * for callers.
 */
using Melmedex.ACT.Interfaces.Post;
using System.Collections.Generic;

namespace LSDYNAReader
{
    public class ResultReader2 : ResultReaderBase
    {
        private readonly ResultReader _reader;


        /// <summary>
        /// Each constructor builds the wrapped reader with the matching arguments; being readonly,
        /// it cannot be replaced afterwards.
        /// </summary>
        public ResultReader2()
        {
            _reader = new ResultReader();
        }


        public ResultReader2(string[] arguments)
        {
            _reader = new ResultReader(arguments);
        }

        public ResultReader2(string solverFilesDirectory)
        {
            _reader = new ResultReader(solverFilesDirectory);
        }

        public void processForAnalysis()
        {
            _reader.processForAnalysis();
        }
        public string SolverFilesDirectory
        {
            get
            {
                return _reader.SolverFilesDirectory;
            }
            set
            {
                _reader.SolverFilesDirectory = value;
            }
        }
        /// <summary>
        /// Goes through the property, so the directory ends up on the wrapped reader.
        /// </summary>
        public void SetDirectory(string directory)
        {
            SolverFilesDirectory = directory;
        }

        public void Clear()
        {
            _reader.Clear();
        }

        public double[] TimeSteps
        {
            get { return _reader.TimeSteps; }
        }

        public override IEnumerable<double> StepValues()
        {
            return _reader.StepValues();
        }

        public override IEnumerable<string> ResultNames()
        {
            return _reader.ResultNames();
        }

        /// <summary>
        /// Node, ElementNode and Element become node, elemnode and element; any other value falls
        /// back to node.
        /// </summary>
        public override string GetResultLocation(string resultName)
        {
            ResultLocationEnum location = _reader.GetResultLocation(resultName);

            switch (location)
            {
                case ResultLocationEnum.Node:
                    return "node";
                case ResultLocationEnum.ElementNode:
                    return "elemnode";
                case ResultLocationEnum.Element:
                    return "element";
            }
            return "node";
        }

        /// <summary>
        /// Scalar, Vector and Tensor become scalar, vector and tensor; any other value falls back
        /// to scalar.
        /// </summary>
        public override string GetResultType(string resultName)
        {
            ResultTypeEnum type = _reader.GetResultType(resultName);

            switch (type)
            {
                case ResultTypeEnum.Scalar:
                    return "scalar";
                case ResultTypeEnum.Vector:
                    return "vector";
                case ResultTypeEnum.Tensor:
                    return "tensor";
            }
            return "scalar";
        }

        public override IEnumerable<string> ComponentNames(string resultName)
        {
            return _reader.ComponentNames(resultName);
        }

        public override string ComponentUnit(string resultName, string componentName)
        {
            return _reader.ComponentUnit(resultName, componentName);
        }



        /// <summary>
        /// Values come straight from the wrapped reader with no conversion.
        /// </summary>
        public override IEnumerable<double> GetValues(string resultName, int id)
        {
            return _reader.GetValues(resultName, id);
        }

        /// <summary>
        /// Reads and writes go straight to the wrapped reader, so both always share one step.
        /// </summary>
        public override int CurrentStep
        {
            get
            {
                return _reader.CurrentStep;
            }
            set
            {
                _reader.CurrentStep = value;
            }
        }


    }

}
