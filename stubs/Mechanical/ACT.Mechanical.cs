// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
using System;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interop;
using Melmedex.Common.Interop.WBResultReaderPlugIn;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Mechanical
{
    /// <summary>A named selection of the model, found by its id among the data model's components.</summary>
    public partial class NamedSelection : SelectionInfo
    {
        public NamedSelection(MechanicalExtensionAPI main, int id) : base(SelectionTypeEnum.GeometryEntities)
        {
            Id = id;
            ISelectionInfo component = main.DataModel.ComponentById(id);
            if (component != null)
            {
                SelectionType = component.SelectionType;
                Ids = component.Ids;
                Name = component.Name;
            }
        }
        public dynamic Changed { get; set; }
    }

    public partial class MechanicalEntity
    {
        public dynamic ApplicationApi { get; set; }
    }

    /// <summary>
    /// The editor's reader of a solver's results for its post-processing. Only the index file it is given is kept:
    /// the post-processing itself is not stood in, and every query says so.
    /// </summary>
    public partial class MechanicalPostProvider : IPostProviderInterop
    {
        public MechanicalPostProvider(ApplicationContext context, object assemblyMesh, WBResultRepository repository)
        {
            Context = context;
            AssemblyMesh = assemblyMesh;
            Repository = repository;
        }

        public ApplicationContext Context { get; private set; }

        public object AssemblyMesh { get; private set; }

        public WBResultRepository Repository { get; private set; }

        /// <summary>The results index file (file.actres) the provider reads.</summary>
        public string FileName { get; private set; }

        private static Exception NotStoodIn()
        {
            return new NotSupportedException("The structural editor's post-processing is not stood in.");
        }

        public void Init()
        {
        }

        public void SetFileName(string filename)
        {
            FileName = filename;
        }

        public int ResultSetCount { get { throw NotStoodIn(); } }

        public int ResultSet { get; set; }

        public bool UseExternalReader { get { return false; } }

        public int ElementCount { get { throw NotStoodIn(); } }

        public int ElementTypeCount { get { throw NotStoodIn(); } }

        public int ResultTypeCount { get { throw NotStoodIn(); } }

        public void GetElementType(int etypeNum, ref int pShape, ref int pOrder, ref int pShell, ref int pStif)
        {
            throw NotStoodIn();
        }

        public void GetFileInfo(IntPtr pData)
        {
            throw NotStoodIn();
        }

        public int GetInfo(WBResultReaderInfoType type)
        {
            throw NotStoodIn();
        }

        public void SetInfo(WBResultReaderInfoType type, int newVal)
        {
            throw NotStoodIn();
        }

        public void GetPseudoShapeData(int etypeNum, int rtypeNum, WBPseudoShapeData type, ref double pData)
        {
            throw NotStoodIn();
        }

        public string GetResultNameByIndex(int index)
        {
            throw NotStoodIn();
        }

        public int GetResultSetInfo(WBResultSetInfoType type)
        {
            throw NotStoodIn();
        }

        public double GetResultSetInfoDP(WBResultSetInfoType type)
        {
            throw NotStoodIn();
        }

        public int GetResultUnitType(string ResultName, string ComponentName)
        {
            throw NotStoodIn();
        }

        public bool IsResultOnFile(WBResult resultType)
        {
            throw NotStoodIn();
        }

        public int NodeCount { get { throw NotStoodIn(); } }

        public void GetNodes(IntPtr ppNodeIDs, IntPtr ppNodeXYZs)
        {
            throw NotStoodIn();
        }

        public void GetNodeByID(int NodeID, ref double pXYZ)
        {
            throw NotStoodIn();
        }

        public void GetElement(int elemNum, ref int pElemID, ref int pEtypeNum, ref int pRtypeNum, ref int pMtypeNum, ref int pNumNodes, ref int pNodes)
        {
            throw NotStoodIn();
        }

        public void GetElementByID(int elemID, out int pEtypeNum, out int pRtypeNum, out int pMtypeNum, out int pNumNodes, int[] pNodes)
        {
            pEtypeNum = default(int); pRtypeNum = default(int); pMtypeNum = default(int); pNumNodes = default(int); throw NotStoodIn();
        }

        public double ResultTime { get { throw NotStoodIn(); } set { throw NotStoodIn(); } }

        public string GetResultNameById(int id)
        {
            throw NotStoodIn();
        }

        public int GetResultIdByName(string ResultName)
        {
            throw NotStoodIn();
        }

        public string GetComponentName(string ResultName, int inum)
        {
            throw NotStoodIn();
        }

        public int GetComponentCount(string ResultName)
        {
            throw NotStoodIn();
        }

        public int GetMechanicalComponentCount(string ResultName)
        {
            throw NotStoodIn();
        }

        public WBResultDataType GetMechanicalResultDataType(string ResultName)
        {
            throw NotStoodIn();
        }

        public WBResultDataStyle GetMechanicalResultDataStyle(string ResultName)
        {
            throw NotStoodIn();
        }

        public void GetStepInfo(IntPtr loadSteps, IntPtr subSteps, IntPtr cumIter)
        {
            throw NotStoodIn();
        }

        public bool Imaginary { get { throw NotStoodIn(); } set { throw NotStoodIn(); } }

        public void GetValuesInfo(string resultName, out bool hasImaginary, out int infoSize, out int valueSize)
        {
            hasImaginary = default(bool); infoSize = default(int); valueSize = default(int); throw NotStoodIn();
        }

        public void GetBodyValuesInfo(string resultName, int meshId, out int infoSize, out int valueSize)
        {
            infoSize = default(int); valueSize = default(int); throw NotStoodIn();
        }

        public void GetValues(IntPtr ids, IntPtr indices, IntPtr lengths, IntPtr values)
        {
            throw NotStoodIn();
        }

        public bool IsContactResult(string ResultName)
        {
            throw NotStoodIn();
        }
    }

    public partial class WBResultRepository
    {
    }

    /// <summary>A panel of the editor's window that shows a control; the window is not drawn here.</summary>
    public partial class MechanicalPanel
    {
        public object Control { get; set; }

        public bool Visible { get; private set; }

        public bool Closed { get; private set; }

        public void Show()
        {
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }

        public void Close()
        {
            Visible = false;
            Closed = true;
        }
    }
}
