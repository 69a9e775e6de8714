// Interop declarations of the native engine that the rest of this assembly names and no file held: interfaces declared from the members of the coclass that implements them (their interface identifiers are not in the code base), and coclasses under the class identifier of the wrapper that derives from them.
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.EvaluatorCorrelation
{
    [ComImport, Guid("85f58453-3548-4c97-a7fd-296de990b601"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXEvaluator_CorrelationClass
    {
    }
}

namespace Melmedex.DesignXplorer.EvaluatorDFSS
{
    [ComImport, Guid("7b0cd06d-228b-4a84-8c61-9e3d373c2eb3"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXEvaluator_DFSSClass
    {
    }
}

namespace Melmedex.DesignXplorer.EvaluatorRM
{
    [ComImport, Guid("9659f289-cf6f-48ed-9c66-58e5cd0bb5c8"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXEvaluator_RMClass
    {
    }
}
