namespace Melmedex.DesignXplorer.MetaModelManager {
    using System;
    using System.Dynamic;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// IDXMetaModel base interface
    /// </summary>
    [ComImport()]
    [Guid("5320ac27-acca-469b-a10e-cfb12625f186")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXMetaModel {
        
        /// <summary>
        /// IDXMetaModel.ID
        /// </summary>
        /// <remarks>
        /// unique identifer for the object
        /// </remarks>
        string ID {
            // BStr return: the marshaller copies the native string into a managed string and frees
            // the native one.
            [return: MarshalAs(UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IDXMetaModel.Caption
        /// </summary>
        /// <remarks>
        /// Caption used for this MetaModel object
        /// </remarks>
        string Caption {
            // Caption is read and written as a BStr, so a null managed string reaches the native
            // side as a null BSTR.
            [return: MarshalAs(UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            // This setter has no In or MarshalAs attribute and takes the default string
            // marshalling for a COM interface, which is BStr.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// get IDXMetaModel.Setting (bsSetting [in],pvntVal [out, retval])
        /// </summary>
        /// <remarks>
        /// read/write one of the setting in a dispatchy way assumming one single object can represent several settings
        /// </remarks>
        [return: MarshalAs(UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object get_Setting([In()] [MarshalAs(UnmanagedType.BStr)] string bsSetting);
        
        /// <summary>
        /// put IDXMetaModel.Setting (bsSetting [in],pvntVal [in])
        /// </summary>
        /// <remarks>
        /// read/write one of the setting in a dispatchy way assumming one single object can represent several settings
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void put_Setting([In()] [MarshalAs(UnmanagedType.BStr)] string bsSetting, [In()] [MarshalAs(UnmanagedType.Struct)] object pvntVal);
        
        /// <summary>
        /// IDXMetaModel.Setting[bsSetting], the settings read and written by name as 017 does.
        /// </summary>
        DXMetaModelSettings Setting { get; }
        
        /// <summary>
        /// IDXMetaModel.get_Curve_Setting (curveID [in],pStep [out],pVal [out])
        /// </summary>
        /// <remarks>
        /// Get a Convergence Curve
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void get_Curve_Setting([In()] int curveID, [MarshalAs(UnmanagedType.Interface)] out Melviren.ComponentSystem.IListCpp pStep, [MarshalAs(UnmanagedType.Interface)] out Melviren.ComponentSystem.IListCpp pVal);
        
        /// <summary>
        /// IDXMetaModel.put_Curve_Setting (nbConvergenceCurves [in],idxFeasibility [in]
        /// </summary>
        /// <remarks>
        /// Save a feasibility point convergence curve
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void put_Curve_Setting([In()] int nbConvergenceCurves, [In()] [MarshalAs(UnmanagedType.Interface)] Melviren.ComponentSystem.IListCpp idxFeasibility);
        
        /// <summary>
        /// IDXMetaModel.Parent
        /// </summary>
        /// <remarks>
        /// direct parent of the object
        /// </remarks>
        IDXMetaModel Parent {
            // Parent and Child are both typed as this interface, so a model tree is built entirely
            // from these interface pointers.
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            // Assigning a parent here does not register this object in the parent's children; the
            // Child setter is a separate call.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IDXMetaModel.CanRun
        /// </summary>
        /// <remarks>
        /// tell whether the meta model can run
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool CanRun();
        
        /// <summary>
        /// IDXMetaModel.SolveStatus
        /// </summary>
        /// <remarks>
        /// Status of the last execution
        /// </remarks>
        enumMMSolveStatus SolveStatus {
            // The enum crosses as its underlying integer, so the managed and native enum values
            // must stay in step.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IDXMetaModel.Nature
        /// </summary>
        /// <remarks>
        /// Meta model nature
        /// </remarks>
        enumMetaModelNature Nature {
            // Nature also picks which kind of model the manager's Add creates, so its values must
            // match the native enumeration.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IDXMetaModel.Init (pDXContext[in])
        /// </summary>
        /// <remarks>
        /// Init
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Init([In()] [MarshalAs(UnmanagedType.IUnknown)] object pDXContext);
        
        /// <summary>
        /// IDXMetaModel.ParameterSet
        /// </summary>
        /// <remarks>
        /// Design set associated to the meta model
        /// </remarks>
        Melmedex.DesignXplorer.ParameterManager.IParameterSetItf ParameterSet {
            // Parameter set passed by interface pointer; the model refers to the caller's object
            // rather than taking a copy.
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            // After replacing the parameter set, OnParameterSetChange is the member meant to tell
            // the model about new or removed parameters.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IDXMetaModel.Evaluate (designset [in])
        /// </summary>
        /// <remarks>
        /// Evaluate and Set Result
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Evaluate([In()] [MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.EvaluationManager.IEvaluationObject pInVal);
        
        /// <summary>
        /// IDXMetaModel.Child
        /// </summary>
        /// <remarks>
        /// add a new derivation of this meta model
        /// </remarks>
        IDXMetaModel Child {
            // Write-only: a derivation can be added this way but not read back; Children or the
            // manager's get_Children is used for reading.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IDXMetaModel.Children
        /// </summary>
        /// <remarks>
        /// get direct and indirect Children of the object
        /// </remarks>
        object Children {
            // Returned as a raw IUnknown, so the caller must query it for the collection interface
            // it expects.
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IDXMetaModel.Clean
        /// </summary>
        /// <remarks>
        /// Clean the object after DP Remove
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clean();
        
        /// <summary>
        /// IDXMetaModel.RemoveChild (Index0BasedOrId [in])
        /// </summary>
        /// <remarks>
        /// Remove a child from the children list
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveChild([In()] [MarshalAs(UnmanagedType.Struct)] object Index0BasedOrId);
        
        /// <summary>
        /// IDXMetaModel.DestroyData
        /// </summary>
        /// <remarks>
        /// Destroy the stored information: at the generators level it means the removal of the chart to preserve disk space;
        /// at the model level it means completely erasing the whole data since they are not supposed to be available without a generator
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DestroyData();
        
        /// <summary>
        /// IDXMetaModel.OnParameterSetChange(pUnk[in])
        /// </summary>
        /// <remarks>
        /// This method is called when the parameter set changes, typically because some new parameters are added or deleted
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnParameterSetChange([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        
        /// <summary>
        /// IDXMetaModel.Save(pUnk[in])
        /// </summary>
        /// <remarks>
        /// Save Method
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        
        /// <summary>
        /// IDXMetaModel.Resume(pUnk[in])
        /// </summary>
        /// <remarks>
        /// Resume Method
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Resume([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        
        /// <summary>
        /// IDXMetaModel.CanPlot(Type[in])
        /// </summary>
        /// <remarks>
        /// Can Plot Query
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool CanPlot([In()] enumChartType Type);
        
        /// <summary>
        /// IDXMetaModel.Context
        /// </summary>
        /// <remarks>
        /// Context
        /// </remarks>
        object Context {
            // Context is read-only here; it is supplied through Init or the manager's Add.
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IDXMetaModel.TimeStamp
        /// </summary>
        /// <remarks>
        /// Time stamp
        /// </remarks>
        long TimeStamp {
            // A 64-bit native integer, so it round-trips without truncation.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IDXMetaModel.CalculateDesignSetHelper
        /// </summary>
        /// <remarks>
        /// Helper object to which responsibility of calculating design sets is delegated
        /// </remarks>
        Melmedex.DesignXplorer.Utils.ICalculateDesignSetHelper CalculateDesignSetHelper {
            // Write-only: the helper is given to the model for CalculateDesignSets, and no getter
            // exists to read it back.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// IDXMetaModel.CalculateDesignSets
        /// </summary>
        /// <remarks>
        /// Driver to calculate design sets
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CalculateDesignSets([In()] [MarshalAs(UnmanagedType.Struct)] object vntVal);
        
        /// <summary>
        /// IDXMetaModel.PreviewInit
        /// </summary>
        /// <remarks>
        /// Initialize the solving for a preview
        /// </remarks>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object PreviewInit();
        
        /// <summary>
        /// IDXMetaModel.Preview
        /// </summary>
        /// <remarks>
        /// Do the preview calculations w/o committing the results
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Preview();
        
        /// <summary>
        /// IDXMetaModel.RunInit
        /// </summary>
        /// <remarks>
        /// Initialize the solving process
        /// </remarks>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object RunInit();
        
        /// <summary>
        /// IDXMetaModel.Run (solstatus[out,retval])
        /// </summary>
        /// <remarks>
        /// Run the DesignPoint int
        /// </remarks>
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Melviren.ComponentSystem.IListCpp Run();
        
        /// <summary>
        /// IDXMetaModel.Refresh
        /// </summary>
        /// <remarks>
        /// Refresh
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Refresh([In()] [MarshalAs(UnmanagedType.Struct)] object vntVal);
        
        /// <summary>
        /// IDXMetaModel.OnAddDesignSet(pDesignSet[in])
        /// </summary>
        /// <remarks>
        /// This method is called when a design set is added to the sample set collection. Typically, it's called when the user creates a new design set
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnAddDesignSet([In()] [MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.Utils.IDesignSet pDesignSet);
        
        /// <summary>
        /// IDXMetaModel.OnRemoveDesignSet(pDesignSet[in])
        /// </summary>
        /// <remarks>
        /// This method is called when a design set is removed from the sample set collection. Typically, it's called when the user deletes a design set
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnRemoveDesignSet([In()] [MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.Utils.IDesignSet pDesignSet);
        
        /// <summary>
        /// IDXMetaModel.PostMigrate
        /// </summary>
        /// <remarks>
        /// Carry out migration on the MetaModel when the DX component model is in post migration stage.
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PostMigrate();
        
        /// <summary>
        /// IDXMetaModel.get_ParameterRelationshipCurves(bsCurveID[in], pStep[out],pVal[out])
        /// </summary>
        /// <remarks>
        /// Returns samples numbers and corresponding Z curve values.
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void get_ParameterRelationshipCurves([In()] [MarshalAs(UnmanagedType.BStr)] string bsCurveID, [MarshalAs(UnmanagedType.Interface)] out Melviren.ComponentSystem.IListCpp pStep, [MarshalAs(UnmanagedType.Interface)] out Melviren.ComponentSystem.IListCpp pVal);
        
        /// <summary>
        /// IDXMetaModel.Export
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Export([In()] [MarshalAs(UnmanagedType.BStr)] string dir, [In()] [MarshalAs(UnmanagedType.BStr)] string fName, [In()] [MarshalAs(UnmanagedType.BStr)] string fFormat, [In()] double ver);
        
        /// <summary>
        /// IDXMetaModel.BasedOnSameDataTransfer
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool BasedOnSameDataTransfer([In()] [MarshalAs(UnmanagedType.Struct)] object vntDataTransfer);
    }
    
    /// <summary>
    /// DXMetaModel collection interface
    /// </summary>
    [ComImport()]
    [Guid("053eb50a-f352-4cfb-8c7d-f7c21f8fce61")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXMetaModelCollection {
        
        /// <summary>
        /// Count gives the number of entries the indexer accepts when it is given a 0-based
        /// integer.
        /// </summary>
        int Count {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DispId 0 marks the indexer as the default member, so late-bound callers can index the
        /// collection directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        IDXMetaModel this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index0BasedOrID] {
            // The index travels as a VARIANT, so either a 0-based integer position or a string ID
            // can be passed.
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Collection.Add method
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Add([In()] [MarshalAs(UnmanagedType.Interface)] IDXMetaModel pIMetaModel);
        
        /// <summary>
        /// Collection.Remove method
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([In()] [MarshalAs(UnmanagedType.Struct)] object Index0BasedOrID);
        
        /// <summary>
        /// Collection.Clear method
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();
    }
    
    /// <summary>
    /// DXMetaModelMgr interface
    /// </summary>
    [ComImport()]
    [Guid("ebedea44-172d-4ebf-9a8d-62ec4050e13a")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXMetaModelMgr {
        
        /// <summary>
        /// The manager's own collection of models; it offers the same lookup as get_MetaModel, by
        /// index or by ID.
        /// </summary>
        IDXMetaModelCollection MetaModels {
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IDXMetaModelMgr.get_MetaModel (Index0BasedOrID[in],ppIMetaModel[out,retval])
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IDXMetaModel get_MetaModel([In()] [MarshalAs(UnmanagedType.Struct)] object Index0BasedOrID);
        
        /// <summary>
        /// IDXMetaModelMgr.Clear (void)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();
        
        /// <summary>
        /// Creates a model of the given nature bound to the context; the same context object is
        /// what Init takes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IDXMetaModel Add([In()] enumMetaModelNature enature, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pDXContext);
        
        /// <summary>
        /// Manager-level check on whether a particular model can run, separate from the model's own
        /// CanRun.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool CanRun([In()] [MarshalAs(UnmanagedType.Interface)] IDXMetaModel pMetaModel);
        
        /// <summary>
        /// Check this before adding a child of a given nature under a parent, because not every
        /// nature may be allowed there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool CanInsert([In()] enumMetaModelNature eNatureOfChild, [In()] [MarshalAs(UnmanagedType.Interface)] IDXMetaModel pParent);
        
        /// <summary>
        /// Counts only the models of one nature, not all models, so it can differ from
        /// MetaModels.Count.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_Count([In()] enumMetaModelNature enature);
        
        /// <summary>
        /// Returned as a raw IUnknown that the caller must query for the interface it needs.
        /// </summary>
        object SampleSetCollection {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Removal here takes a string ID only, whereas the collection's Remove also accepts a
        /// 0-based index.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([In()] [MarshalAs(UnmanagedType.BStr)] string bsMetaModelId);
        
        /// <summary>
        /// Returns the children of the given model as a raw IUnknown, to be queried like
        /// IDXMetaModel.Children.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object get_Children([In()] [MarshalAs(UnmanagedType.Interface)] IDXMetaModel pMetaModel);
        
        /// <summary>
        /// Read-only settings catalogue exposed through the settings interface.
        /// </summary>
        Melmedex.DesignXplorer.Utils.IDXSettings Catalogue {
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Manager-level notification for one model; the model's own OnParameterSetChange takes an
        /// IUnknown instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnParameterSetChange([In()] [MarshalAs(UnmanagedType.Interface)] IDXMetaModel pMetaModel);
        
        /// <summary>
        /// A settable flag on the manager that the native side reads; what it changes is decided
        /// natively.
        /// </summary>
        bool UnitTestMode {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            // The bool here uses the default COM interface marshalling, not the one-byte form used
            // by the flat exports.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
    }
    
    /// <summary>
    /// Creatable coclass for the collection; a new instance is a separate native collection, not
    /// the manager's MetaModels.
    /// </summary>
    [ComImport()]
    [Guid("87b542fa-8cff-4013-a13c-936c6a780956")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class _DXMetaModelCollectionClass : IDXMetaModelCollection {
        
        /// <summary>
        /// Must keep the same member order as the collection interface, because calls go through
        /// the native vtable.
        /// </summary>
        public virtual extern int Count {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Same VARIANT index rule as the interface: a 0-based integer position or a string ID.
        /// </summary>
        public virtual extern IDXMetaModel this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index0BasedOrID] {
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Collection.Add method
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Add([In()] [MarshalAs(UnmanagedType.Interface)] IDXMetaModel pIMetaModel);
        
        /// <summary>
        /// Collection.Remove method
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Remove([In()] [MarshalAs(UnmanagedType.Struct)] object Index0BasedOrID);
        
        /// <summary>
        /// Collection.Clear method
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
    }
    
    /// <summary>
    /// The indexed Setting property of a model: each read or write goes through get_Setting/put_Setting.
    /// </summary>
    public sealed class DXMetaModelSettings {
        private readonly IDXMetaModel _model;
        
        public DXMetaModelSettings(IDXMetaModel model) { _model = model; }
        
        public object this[string bsSetting] {
            get { return _model.get_Setting(bsSetting); }
            set { _model.put_Setting(bsSetting, value); }
        }
    }
}
