// Interop declarations of the native engine that the rest of this assembly names and no file held: interfaces declared from the members of the coclass that implements them (their interface identifiers are not in the code base), and coclasses under the class identifier of the wrapper that derives from them.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.ObjectManager
{
    [ComImport, Guid("9a26c715-f389-4c37-bafe-906d346bedb9"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _ObjectMgrClass
    {
    }
}
