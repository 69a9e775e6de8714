/*
 * Connects each of the 44 managed classes below to the runtime's COM creation path, so that the
 * unmanaged part of each object comes from MiniCom.MelvirenCoCreateInstance instead of ordinary
 * COM activation. Every class follows one pattern. A Guid attribute fixes its class identity. A
 * static constructor registers a creation callback with ExtensibleClassFactory. That callback
 * passes the class's own Type to MiniCom and returns the pointer it gets back. Because a static
 * constructor runs before the first instance is built, the callback is always registered before
 * the runtime asks for the unmanaged object. The classes share no state, and each one registers
 * and serves only itself.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.ObjectManager
{
    /// <summary>
    /// The Guid attribute pins the class identifier COM sees for ObjectMgr; each class in this file
    /// carries its own distinct value, and a copied class needs a new one.
    /// </summary>
    [Guid("9a26c715-f389-4c37-bafe-906d346bedb9")]
    public class ObjectMgr : _ObjectMgrClass
    {
        /// <summary>
        /// RegisterObjectCreationCallback must be called from the static constructor of the type it
        /// serves, which is why registration sits here rather than in an instance constructor or a
        /// shared helper; it runs once, before the first ObjectMgr is constructed.
        /// </summary>
        static ObjectMgr()
        {
            // Wrapping the static method in an ObjectCreationDelegate gives the runtime a callback
            // to invoke whenever a managed ObjectMgr needs its unmanaged base object, in place of
            // the default COM creation.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        /// <summary>
        /// The runtime calls this with aggr pointing at the IUnknown of the managed object being
        /// built, and it takes the returned IntPtr as the IUnknown of the unmanaged object to
        /// attach.
        /// </summary>
        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // The aggr argument is not passed on; IntPtr.Zero goes to MelvirenCoCreateInstance in
            // its place, together with typeof(ObjectMgr), and the pointer that call returns goes
            // straight back to the runtime.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(ObjectMgr), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.SessionManager
{
    /// <summary>
    /// SessionMgr reopens the pattern in a second namespace, with a Guid of its own distinct from
    /// ObjectMgr's.
    /// </summary>
    [Guid("fc63eed9-41fe-43e9-8982-bf49059d1895")]
    public class SessionMgr : _SessionMgrClass
    {
        /// <summary>
        /// Runs once, before the first SessionMgr exists, so the callback is in place by the time
        /// the runtime needs the unmanaged object; without this block the type would use the
        /// runtime's default creation.
        /// </summary>
        static SessionMgr()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // Passes typeof(SessionMgr) rather than any shared type, so MiniCom can tell which
            // class to produce; a copied block that kept another class's typeof would build the
            // wrong object.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(SessionMgr), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.SessionManager
{
    [Guid("a300a0c6-d2c8-400d-8745-6e022c831629")]
    public class DXContext : _DXContextClass
    {
        static DXContext()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // The enclosing type DXContext is the only information this call gives MiniCom about
            // what to create, because the second argument is always zero here.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXContext), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// The Utils classes from here on repeat the same three parts: a Guid identity, registration in
    /// the static constructor, and a callback that creates the unmanaged object by type.
    /// </summary>
    [Guid("b3541b18-1a08-4de8-a660-fe0234f8f7d0")]
    public class DXMatrix2D : _DXMatrix2DClass
    {
        static DXMatrix2D()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXMatrix2D), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("4d6aa155-b6b7-41ed-b49d-0717be2fccec")]
    public class DXMatrix1D : _DXMatrix1DClass
    {
        static DXMatrix1D()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        /// <summary>
        /// Declared static because the delegate is built inside the static constructor, where no
        /// instance exists yet; the managed object arrives only as the aggr pointer, which this
        /// body does not use.
        /// </summary>
        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXMatrix1D), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("b65f7dd2-8dd5-4c23-ae8b-5aaea71c5805")]
    public class DXStatistics : _DXStatisticsClass
    {
        static DXStatistics()
        {
            // Registration is keyed to DXStatistics alone; the settings class below registers
            // separately even though the two names are related.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXStatistics), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("d488be85-e426-4aee-b518-b79a4bd3f68d")]
    public class DXStatisticsSettings : _DXStatisticsSettingsClass
    {
        static DXStatisticsSettings()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // Returns whatever MelvirenCoCreateInstance yields for DXStatisticsSettings without
            // inspecting it, so the outcome of creation rests entirely on that call.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXStatisticsSettings), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// DXMatrix3D completes the matrix trio with DXMatrix2D and DXMatrix1D above; each has its own
    /// Guid and its own registration, and none relies on another's static constructor having run.
    /// </summary>
    [Guid("b64c7a7e-6b94-4586-bd8a-17fee3d8f84a")]
    public class DXMatrix3D : _DXMatrix3DClass
    {
        static DXMatrix3D()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXMatrix3D), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("41356b6f-83b1-4b22-942a-65b1a95f9132")]
    public class DesignSetsCollection : _DesignSetsCollectionClass
    {
        /// <summary>
        /// Merely referencing DesignSetsCollection in a way that triggers its static constructor is
        /// enough to install this callback, even before any instance is made.
        /// </summary>
        static DesignSetsCollection()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DesignSetsCollection), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("84f3e8a2-8d1a-4876-925d-fc45c874c278")]
    public class DesignSets : _DesignSetsClass
    {
        static DesignSets()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // The typeof(DesignSets) here has to match the enclosing class, not the similarly
            // named DesignSetsCollection or DesignSet neighbours.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DesignSets), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// DesignSet is the third design-set class with a separate Guid; all three stay independent at
    /// creation time.
    /// </summary>
    [Guid("6cc4c9cc-9c3c-436d-aae0-777ca32870c3")]
    public class DesignSet : _DesignSetClass
    {
        static DesignSet()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DesignSet), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("2b00bae5-51e7-45db-9750-5eba69dcc886")]
    public class DXSettings : _DXSettingsClass
    {
        /// <summary>
        /// The callback must be registered before any DXSettings instance exists, and the static
        /// constructor guarantees that order.
        /// </summary>
        static DXSettings()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXSettings), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("2e8ac369-bceb-49bc-a015-6de23768fd52")]
    public class TagMultiMap : _TagMultiMapClass
    {
        static TagMultiMap()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // The same pass-through as the other classes: the zero pointer and typeof(TagMultiMap)
            // go out, and the returned pointer comes back unchanged.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(TagMultiMap), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// The helper classes share the pattern unchanged, so a change to how creation works has to be
    /// made in every class in this file, not in one place.
    /// </summary>
    [Guid("34605138-4629-4d95-8d0d-716e3c92ced4")]
    public class DXParameterSetHelper : _DXParameterSetHelperClass
    {
        static DXParameterSetHelper()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXParameterSetHelper), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("f8cdd1d7-fa28-4c7d-b6be-7c66ddab1b8e")]
    public class DXDistributionHelper : _DXDistributionHelperClass
    {
        static DXDistributionHelper()
        {
            // The method group ClassFactoryCreateObjectDelegate resolves to this class's own
            // private static method, because each class declares its own copy with the same name.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXDistributionHelper), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("18134b9d-d019-414b-9bfb-7644b1aaca19")]
    public class DXDesignSetMgr : _DXDesignSetMgrClass
    {
        static DXDesignSetMgr()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // MiniCom is reached through its fully qualified name because its namespace is not
            // imported at the top of this file.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXDesignSetMgr), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// DXDataTable follows the same Guid-plus-static-constructor layout; removing either part
    /// changes how instances come into being.
    /// </summary>
    [Guid("8c7ccf8f-c24e-4b69-8acf-661e0d19f190")]
    public class DXDataTable : _DXDataTableClass
    {
        static DXDataTable()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXDataTable), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("117e8724-230e-40b0-9f22-335c9163dbb8")]
    public class DXDesignSetCache : _DXDesignSetCacheClass
    {
        static DXDesignSetCache()
        {
            // Static constructors take no access modifier and cannot be called directly, so the
            // runtime alone decides when this registration happens.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXDesignSetCache), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("17d5d6a0-8260-4268-beca-439761e9878c")]
    public class DXParameterRelationship : _DXParameterRelationshipClass
    {
        static DXParameterRelationship()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // Creation for DXParameterRelationship is routed through MiniCom by its Type, the same
            // as every other class here.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXParameterRelationship), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// The set class carries its own Guid, separate from DXParameterRelationship just above, even
    /// though the names pair up.
    /// </summary>
    [Guid("533d5ebb-12a2-4026-84a2-44f90e790931")]
    public class DXParameterRelationshipSet : _DXParameterRelationshipSetClass
    {
        static DXParameterRelationshipSet()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXParameterRelationshipSet), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.Utils
{
    [Guid("64fcea9e-eda8-4f7c-a183-6fa0c0cabdaa")]
    public class UnitTestUtilities : _UnitTestUtilitiesClass
    {
        static UnitTestUtilities()
        {
            // Lives in the same Utils namespace and gets no special handling; its instances are
            // created through the same MiniCom path as the production classes.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(UnitTestUtilities), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    /// <summary>
    /// The EvaluationManager classes start here; the namespace is declared once per class, and C#
    /// merges the repeated blocks into one namespace.
    /// </summary>
    [Guid("7b2f6af6-0360-4a4b-9148-703d4705b458")]
    public class DXEvaluationMgr : _DXEvaluationMgrClass
    {
        static DXEvaluationMgr()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXEvaluationMgr), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    [Guid("da0fdf5b-c674-4f2e-80d7-39f8903e558c")]
    public class SimulationDataRepository : _SimulationDataRepositoryClass
    {
        static SimulationDataRepository()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // For SimulationDataRepository the outer aggr pointer is again replaced by IntPtr.Zero
            // before the call.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(SimulationDataRepository), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    /// <summary>
    /// EvaluationMap's Guid must stay distinct from EvaluationObject's below, since each class is
    /// registered under its own identity.
    /// </summary>
    [Guid("441a8091-eafb-4cb1-b91a-5569e6b8b10f")]
    public class EvaluationMap : _EvaluationMapClass
    {
        static EvaluationMap()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(EvaluationMap), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    [Guid("48068602-770a-49c4-b57a-5d0e879a7cb6")]
    public class EvaluationObject : _EvaluationObjectClass
    {
        static EvaluationObject()
        {
            // Registers the callback for EvaluationObject only; creating any other class does not
            // run this constructor.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(EvaluationObject), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    [Guid("7988b748-63fd-45fa-8abe-2d7058d9108d")]
    public class DXSensitivityEvaluator : _DXSensitivityEvaluatorClass
    {
        static DXSensitivityEvaluator()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // The sensitivity evaluators each register separately, so this callback covers
            // DXSensitivityEvaluator and neither the Pareto variant nor the single-parameter
            // variant.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXSensitivityEvaluator), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    /// <summary>
    /// SamplesCollection and SampleSet below are distinct classes with distinct Guids and their own
    /// callbacks.
    /// </summary>
    [Guid("1d939f8b-3dc1-42c9-93a5-05d3373dcae4")]
    public class SamplesCollection : _SamplesCollectionClass
    {
        static SamplesCollection()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(SamplesCollection), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    [Guid("442137aa-a22b-464c-9cb0-580b99772961")]
    public class SampleSet : _SampleSetClass
    {
        static SampleSet()
        {
            // Creating a SampleSet runs this static constructor first, then, through the
            // registered callback, MiniCom produces the unmanaged object.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(SampleSet), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    [Guid("1c86b894-72b4-42f0-9a6c-46523df1d705")]
    public class DXParetoSensitivityEvaluator : _DXParetoSensitivityEvaluatorClass
    {
        static DXParetoSensitivityEvaluator()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // Passes typeof(DXParetoSensitivityEvaluator), which must stay in step with the class
            // name if the class is renamed.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXParetoSensitivityEvaluator), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    /// <summary>
    /// The single-parameter sensitivity variant uses its own Guid, unrelated to the other evaluator
    /// identifiers.
    /// </summary>
    [Guid("28e20ff0-452e-48e2-a612-e159a3f827c7")]
    public class DXSingleParamSensitivityEvaluator : _DXSingleParamSensitivityEvaluatorClass
    {
        static DXSingleParamSensitivityEvaluator()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXSingleParamSensitivityEvaluator), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    [Guid("199a06a0-bea1-4af5-a5fb-9d73c8f19d96")]
    public class SampleGenerator : _SampleGeneratorClass
    {
        static SampleGenerator()
        {
            // One registration per type: SampleGenerator's callback is separate from those of the
            // sample container classes above it.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(SampleGenerator), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    [Guid("08703430-3e3e-40fc-ad2f-72de480ca5ba")]
    public class EvaluatorInitData : _EvaluatorInitDataClass
    {
        static EvaluatorInitData()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // As elsewhere, a zero IntPtr returned by MiniCom would pass through to the runtime
            // unchanged, since this body does no checking of its own.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(EvaluatorInitData), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluationManager
{
    /// <summary>
    /// DXOutputSetting_RS keeps the same layout as the rest of the file and carries its own Guid.
    /// </summary>
    [Guid("4d246a10-3296-4bd9-ad00-139f953715de")]
    public class DXOutputSetting_RS : _DXOutputSetting_RSClass
    {
        static DXOutputSetting_RS()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXOutputSetting_RS), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorCorrelation
{
    /// <summary>
    /// Each evaluator namespace from here holds one or more classes with the unchanged creation
    /// pattern; DXEvaluator_Correlation is the only class in its namespace.
    /// </summary>
    [Guid("85f58453-3548-4c97-a7fd-296de990b601")]
    public class DXEvaluator_Correlation : _DXEvaluator_CorrelationClass
    {
        static DXEvaluator_Correlation()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXEvaluator_Correlation), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorDFSS
{
    [Guid("7b0cd06d-228b-4a84-8c61-9e3d373c2eb3")]
    public class DXEvaluator_DFSS : _DXEvaluator_DFSSClass
    {
        static DXEvaluator_DFSS()
        {
            // The static constructor here installs the callback for DXEvaluator_DFSS before its
            // first instance or static use.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXEvaluator_DFSS), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorRM
{
    [Guid("9659f289-cf6f-48ed-9c66-58e5cd0bb5c8")]
    public class DXEvaluator_RM : _DXEvaluator_RMClass
    {
        static DXEvaluator_RM()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // The typeof argument names DXEvaluator_RM itself, which is what lets MiniCom return
            // the matching object.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXEvaluator_RM), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    /// <summary>
    /// The response-surface classes start here, all in one namespace and all built through MiniCom
    /// by type.
    /// </summary>
    [Guid("095ff62d-3fa8-4abf-adce-6f41b2dcc885")]
    public class KrigingAdaptiveModeling : _KrigingAdaptiveModelingClass
    {
        static KrigingAdaptiveModeling()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(KrigingAdaptiveModeling), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    [Guid("927663a1-15cd-48b8-996c-7aa460ad1c2e")]
    public class SparseGridAdaptiveModeling : _SparseGridAdaptiveModelingClass
    {
        static SparseGridAdaptiveModeling()
        {
            // Registration for SparseGridAdaptiveModeling is separate from that of the Kriging and
            // GA adaptive classes, even though all three share a namespace.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(SparseGridAdaptiveModeling), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    [Guid("a3f44c7f-711c-429e-a9dd-e43aabd68ac3")]
    public class GAAdaptiveModeling : _GAAdaptiveModelingClass
    {
        static GAAdaptiveModeling()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // Gives MiniCom typeof(GAAdaptiveModeling) and a zero outer pointer, and returns its
            // result as the unmanaged IUnknown.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(GAAdaptiveModeling), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    /// <summary>
    /// DXGOF_QRS has its own Guid, distinct from DXQRSEvaluator's below despite the shared name
    /// part.
    /// </summary>
    [Guid("9e28f449-fbdb-4c36-854e-7ef4269defe0")]
    public class DXGOF_QRS : _DXGOF_QRSClass
    {
        static DXGOF_QRS()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXGOF_QRS), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    [Guid("cd24a8f2-6183-4317-b066-f4bd4d7a728c")]
    public class DXQRSEvaluator : _DXQRSEvaluatorClass
    {
        static DXQRSEvaluator()
        {
            // Runs once, before the first DXQRSEvaluator is made, so the runtime never builds that
            // class without this callback in place.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXQRSEvaluator), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    [Guid("0f396f13-c334-46b6-b4a7-9a54ff09c5b9")]
    public class DXKrigingEvaluator : _DXKrigingEvaluatorClass
    {
        static DXKrigingEvaluator()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // Passes typeof(DXKrigingEvaluator), not the KrigingAdaptiveModeling type above, so
            // each Kriging class gets its own object.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXKrigingEvaluator), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    /// <summary>
    /// DXNPREvaluator repeats the pattern with its own Guid and its own static registration.
    /// </summary>
    [Guid("2e94d2e6-09da-43f9-9948-d32fe9f24a4a")]
    public class DXNPREvaluator : _DXNPREvaluatorClass
    {
        static DXNPREvaluator()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXNPREvaluator), IntPtr.Zero);
        }
    }
}

namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    [Guid("a6be040b-4c2b-4bd2-bd1b-3b2cc02047e0")]
    public class DXNNEvaluator : _DXNNEvaluatorClass
    {
        static DXNNEvaluator()
        {
            // The final class registers like all the others; any class added after it needs all
            // three parts: Guid, static constructor, and its own callback.
            ExtensibleClassFactory.RegisterObjectCreationCallback(
                new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate)
            );
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            // Ends the chain for DXNNEvaluator: MiniCom receives this class's Type and a zero
            // pointer, and its result becomes the unmanaged base of the new managed object.
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DXNNEvaluator), IntPtr.Zero);
        }
    }
}
