/*
 * Adds extension methods that reach through the automation and mesh wrappers to the internal
 * Workbench objects. One tests whether a coordinate system is the global one, one collects the
 * third node of three-node line elements from an element query, and one looks up an element on the
 * assembly mesh. Each method checks the wrapper type first. When the object is not the expected
 * wrapper, it returns false, an empty list or null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melmedex.ACT.Automation.Mechanical;
using Wrapper = Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Common.Geometry;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.Common.Interop;
using Melmedex.Common.Interop.MelvirenCoreObjects;

namespace MechanicalTools
{
    /// <summary>
    /// Mesh extension methods class
    /// </summary>
    public static class MeshDataExtensionMethods
    {
        public static bool IsGlobal(this ICoordinateSystem coordinateSystem)
        {
            // Only the automation CoordinateSystem wrapper exposes its internal object here; any
            // other implementation counts as not global.
            if (coordinateSystem is CoordinateSystem)
            {
                var wrapper = coordinateSystem as CoordinateSystem;
                return wrapper.InternalObject.IsGlobal;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Return node Ids of nodes on the orientation side of the beam elements
        /// </summary>
        /// <returns>List of Ids</returns>
        public static IList<int> OrientationNodeIds(this IMeshData meshData)
        {
            var ids = new List<int>();
            var wrapper = meshData as Melmedex.ACT.Common.Mesh.MeshWrapper;
            if (wrapper != null)
            {
                var mesh = wrapper.InternalObject as Melmedex.Common.Interop.MelvirenStdObjects.IMeshQuery;
                if (mesh != null)
                {
                    // A buffer the size of one pointer receives the address of the id array that
                    // GetElementsEZ fills, and cnt gives how many ids it holds. The buffer is
                    // freed with FreeCoTaskMem and the native array is released through
                    // ReturnFunctionMemory after the ids are used.
                    var pIdHolder = Marshal.AllocCoTaskMem(IntPtr.Size);
                    mesh.GetElementsEZ(30, out int cnt, out int nodecnt, IntPtr.Zero, IntPtr.Zero,
                        pIdHolder);
                    var ids1 = new List<int>();
                    if (cnt > 0)
                    {
                        var pId = Marshal.ReadIntPtr(pIdHolder);
                        int[] aryId = new int[cnt];

                        // The ids are copied into managed memory before the native buffers are
                        // released, so the later lookups do not read freed memory.
                        Marshal.Copy(pId, aryId, 0, cnt);
                        for (int i = 0; i < cnt; i++)
                        {
                            ids1.Add(aryId[i]);
                        }
                    }
                    foreach (var id in ids1)
                    {
                        var element = meshData.ElementById(id);
                        // Only three-node line elements contribute, each through NodeIds[2], its
                        // third node; other element types add nothing.
                        if (element.Type == ElementTypeEnum.kLine3)
                        {
                            ids.Add(element.NodeIds[2]);
                        }
                    }

                    Marshal.FreeCoTaskMem(pIdHolder);
                    mesh.ReturnFunctionMemory();
                }
            }
            return ids;
        }

        public static IGeoBody GetBody(this IAnalysis analysis, Melmedex.Common.Interop.MelvirenStdObjects.IElement myElem)
        {
            // The lookup needs the analysis mesh to be a MeshWrapper whose internal object is an
            // assembly mesh; otherwise null is returned before any element is read.
            var meshdata = analysis.MeshData as MeshWrapper;
            if (meshdata == null)
            {
                return null;
            }
            int id = myElem.Id;
            var assemblymesh = meshdata.InternalObject as Melmedex.Common.Interop.MelvirenStdObjects.IAssemblyMesh;
            var engine = meshdata.InternalObject;
            if (assemblymesh is null)
            {
                return null;
            }
            
            var element = assemblymesh.get_ElementEZ(id);
            var elementType = element.Type;
            var elementTopologyId = element.TopologyId;
            var TopologyType = element.TopologyType;
            return null;
        }


    }
}
