// Stand-in of the native engine's evaluation object (see Engine.cs): what an evaluation is asked on (design sets, a
// parameter set and values, a table, a sample set) and gives back (matrices, statistics), kept as given.
using System;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("48068602-770a-49c4-b57a-5d0e879a7cb6")]
    [Serializable]
    public class EvaluationObject : IEvaluationObject
    {
        public IDXMatrix2D MatrixObject { get; set; }
        public IDesignSets DesignSets { get; set; }
        public IListCpp DesignSetList { get; set; }
        public IDesignSet DesignSet { get; set; }
        public IParameterSetItf ParameterSet { get; set; }
        public IDXSettings ParameterValues { get; set; }
        public void UpdateDesignSet(IDesignSet pVal) => DesignSet = pVal;
        public void UpdateParameterValues(IDXSettings pValues) => ParameterValues = pValues;
        public enumEvaluatorFlag EvaluationFlag { get; set; }
        public enumEvaluatorAddlFlag EvaluationType { get; set; }
        public enumEvaluatorReturnType ReturnType { get; set; }
        public string OutputParameterID { get; set; }
        public IDXDataTable DataTable { get; set; }
        public ISampleSet SampleSet { get; set; }
        public void Clear()
        {
            MatrixObject = null; DesignSets = null; DesignSetList = null; DesignSet = null; ParameterSet = null; ParameterValues = null;
            DataTable = null; SampleSet = null; Matrix3DObject = null; Statistics = null; Settings = null; OutputParameterID = null;
        }
        public IDXMatrix3D Matrix3DObject { get; set; }
        public IDXStatistics Statistics { get; set; }
        public void GetMatrixObject(IDXMatrix2D pMatrixIn) => throw Unused();
        public void UpdateDesignSetList(IListCpp pList) => DesignSetList = pList;
        public IDXSettings Settings { get; set; }
    }
}
