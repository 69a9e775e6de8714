/*
 * Keeps pools of fabrics, stackups and laminates, plus one pool for each of their three layer
 * kinds, and uses an InstanceCount on each object to share equal objects between the places that
 * use them. Every Add and Set call builds or edits an object and hands it to an UpdateList
 * overload. UpdateList returns an existing equal pooled object with its count raised, or appends
 * the argument to the pool. Set, Insert and Remove methods take the object by ref. An object with
 * a count of at most 1 is edited in place, while a shared object is left untouched and the ref is
 * pointed at a new or pooled object, so its other users keep what they had. Save writes fabrics,
 * fabric layers, stackups, stackup layers, laminates and then laminate layers into named storage
 * subgroups, and each step's object-to-address map feeds the next step as stored keys. Load reads
 * the groups in the same order, because each kind refers only to kinds read before it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using System.Linq;
using System.Linq.Expressions;
using System.IO;

using Melmedex.EngineeringData.LayeredSection.Base;
using Melmedex.EngineeringData.LayeredSection.Helper;
using Melmedex.EngineeringData.LayeredSection.Interfaces;
using Melmedex.EngineeringData.Core;
using Melmedex.Common.Interop.MelvirenCoreObjects;
using Melviren.StructuredStorage;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>
    /// The six lists below are the only state. Instances are shared between users, so a caller must
    /// replace its own reference with whatever an Add method returns or a ref-taking method
    /// assigns, because the pooled instance can differ from the one passed in.
    /// </summary>
    public class LayeredSectionObjectsManager
    {
        /// <summary>
        /// Fabric pool. UpdateList searches it for an equal entry before appending, SaveFabrics
        /// writes every entry, and Load appends to it without clearing what is already there.
        /// </summary>
        protected List<Fabric> fabrics = new List<Fabric>();
        protected List<Stackup> stackups = new List<Stackup>();
        protected List<Laminate> laminates = new List<Laminate>();

        /// <summary>
        /// Layer pools, one per kind. A layer's Material points into the fabrics, stackups or
        /// laminates pool, and Save writes each pool only after the pool its Materials come from,
        /// so every Material already has an address.
        /// </summary>
        protected List<FabricLayer> fabricLayers = new List<FabricLayer>();
        protected List<StackupLayer> stackupLayers = new List<StackupLayer>();
        protected List<LaminateLayer> laminateLayers = new List<LaminateLayer>();

        /// <summary>
        /// Builds a fabric and lets UpdateList pool it. If the pool already holds a fabric that
        /// Fabric.Equals matches, that fabric gains one reference and is returned, and the new
        /// object is dropped. Callers must keep the returned instance, not assume a new one.
        /// </summary>
        public Fabric AddFabric(Guid materiailId, IDatum thickness)
        {
            // Each call gets a fresh Guid. Whether this object survives depends only on UpdateList
            // finding no equal pooled fabric.
            Fabric fabric = new Fabric(Guid.NewGuid())
            {
                MaterialId = materiailId,
                Thickness = thickness
            };

            return UpdateList(fabric);
        }

        /// <summary>
        /// Releases one reference. For example, a fabric used by two layers has count 2: one call
        /// leaves it pooled at 1, and a second call takes it to 0 and removes it. Layers that still
        /// point at it are not changed here.
        /// </summary>
        public void RemoveFabric(Fabric fabric)
        {
            fabric.InstanceCount--;
            // The less-or-equal test also removes a fabric that was loaded with count 0 and is now
            // at -1.
            if (fabric.InstanceCount <= 0)
                fabrics.Remove(fabric);
        }

        /// <summary>
        /// Wraps a fabric and an angle in a fabric layer and pools it, so an equal existing layer
        /// may come back in place of the new one.
        /// </summary>
        public FabricLayer AddLayer(Fabric fabric, IDatum angle)
        {
            FabricLayer layer = new FabricLayer(Guid.NewGuid())
            {
                Material = fabric,
                Angle = angle
            };

            return UpdateList(layer);
        }

        /// <summary>
        /// Stackup counterpart of the fabric overload: builds a stackup layer around the given
        /// stackup and returns the pooled result.
        /// </summary>
        public StackupLayer AddLayer(Stackup stackup, IDatum angle)
        {
            StackupLayer layer = new StackupLayer(Guid.NewGuid())
            {
                Material = stackup,
                Angle = angle
            };

            return UpdateList(layer);
        }

        /// <summary>
        /// Laminate counterpart: builds a laminate layer around the given laminate and returns the
        /// pooled result.
        /// </summary>
        public LaminateLayer AddLayer(Laminate laminate, IDatum angle)
        {
            LaminateLayer layer = new LaminateLayer(Guid.NewGuid())
            {
                Material = laminate,
                Angle = angle
            };

            return UpdateList(layer);
        }

        /// <summary>
        /// Releases one reference to a fabric layer, and drops it from the pool once its count is 0
        /// or below. The fabric it points at keeps its own count.
        /// </summary>
        public void RemoveLayer(FabricLayer fabricLayer)
        {
            fabricLayer.InstanceCount--;
            if (fabricLayer.InstanceCount <= 0)
                fabricLayers.Remove(fabricLayer);
        }

        /// <summary>
        /// Same decrement-then-remove rule, applied to the stackup layer pool.
        /// </summary>
        public void RemoveLayer(StackupLayer stackupLayer)
        {
            stackupLayer.InstanceCount--;
            if (stackupLayer.InstanceCount <= 0)
                stackupLayers.Remove(stackupLayer);
        }

        /// <summary>
        /// Same decrement-then-remove rule, applied to the laminate layer pool.
        /// </summary>
        public void RemoveLayer(LaminateLayer laminateLayer)
        {
            laminateLayer.InstanceCount--;
            if (laminateLayer.InstanceCount <= 0)
                laminateLayers.Remove(laminateLayer);
        }

        /// <summary>
        /// Builds a laminate with the given symmetry and sequence, adds the layers in list order,
        /// and then pools it. If an equal laminate already exists, that one is returned with one
        /// more reference and the newly built one is discarded. An empty list gives a laminate with
        /// no layers.
        /// </summary>
        public Laminate AddLaminate(List<IStackupLayer> layers, Symmetry symmetry, Layup layup)
        {
            Laminate laminate = new Laminate(Guid.NewGuid())
            {
                LayupSymmetry = symmetry,
                LayupSequence = layup
            };

            // Layer order matters: the laminate keeps the list order, and Save writes the keys in
            // that order.
            foreach (var layer in layers)
            {
                laminate.AddLayer(layer);
            }

            return UpdateList(laminate);
        }

        /// <summary>
        /// Releases one reference to a laminate and removes it from the pool once the count reaches
        /// 0 or below. Its layers keep their own counts.
        /// </summary>
        public void RemoveLaminate(Laminate laminate)
        {
            laminate.InstanceCount--;
            if (laminate.InstanceCount <= 0)
                laminates.Remove(laminate);
        }

        /// <summary>
        /// Stackup counterpart of AddLaminate. Fabric layers are added in list order, and the
        /// result goes through UpdateList, which may return an earlier equal stackup.
        /// </summary>
        public Stackup AddStackup(List<IFabricLayer> layers, Symmetry symmetry, Layup layup)
        {
            Stackup stackup = new Stackup(Guid.NewGuid())
            {
                LayupSymmetry = symmetry,
                LayupSequence = layup
            };

            foreach (var layer in layers)
            {
                stackup.AddLayer(layer);
            }

            return UpdateList(stackup);
        }

        /// <summary>
        /// Releases one reference to a stackup and removes it from the pool at 0 or below.
        /// </summary>
        public void RemoveStackup(Stackup stackup)
        {
            stackup.InstanceCount--;
            if (stackup.InstanceCount <= 0)
                stackups.Remove(stackup);
        }

        /// <summary>
        /// Same rule as RemoveLayer(StackupLayer). UpdateList(StackupLayer) calls this method when
        /// an edited layer merges into an equal one.
        /// </summary>
        public void RemoveStackupLayer(StackupLayer stackupLayer)
        {
            stackupLayer.InstanceCount--;
            if (stackupLayer.InstanceCount <= 0)
                stackupLayers.Remove(stackupLayer);
        }

        /// <summary>
        /// Changes a fabric's material, or returns false when it already has that material. The
        /// result is true only when the ref now points at a different object. A fabric used by at
        /// most one owner is edited in place and re-pooled. A shared fabric keeps its old material
        /// for its other users, and the caller gets a new or pooled fabric with the old thickness
        /// instead. The shared fabric's count is not lowered here.
        /// </summary>
        public bool SetMaterial(ref Fabric fabric, Guid materialId)
        {
            if (fabric.MaterialId == materialId) return false;

            // Count 0 or 1 means this caller is the only user, so changing the object itself
            // affects nobody else.
            if (fabric.InstanceCount <= 1)
            {
                fabric.MaterialId = materialId;
                // Re-pooling after the edit lets the fabric merge into an equal one. For example,
                // if the edited fabric (count 1) now equals pooled fabric A (count 2), the edited
                // fabric drops to 0 and leaves the pool, A goes to 3, and A is returned.
                var modifiedFabric = UpdateList(fabric);
                if (!object.ReferenceEquals(fabric, modifiedFabric))
                {
                    fabric = modifiedFabric;
                    return true;
                }
                // No merge happened: the ref still points at the same, now edited, object.
                return false;
            }
            else
            {
                // Shared case, for example a count of 2. AddFabric builds the replacement, so two
                // users of the old material stay untouched and the caller moves to a fabric with
                // the new material.
                fabric = AddFabric(materialId, fabric.Thickness);
                return true;
            }
        }

        /// <summary>
        /// Same sole-owner or shared split as SetMaterial, but keyed on thickness. Utilities.Equals
        /// decides whether the value really changed, and the shared branch carries the old
        /// MaterialId over to the new fabric.
        /// </summary>
        public bool SetThickness(ref Fabric fabric, IDatum thickness)
        {
            if (Utilities.Equals(fabric.Thickness, thickness)) return false;

            if (fabric.InstanceCount <= 1)
            {
                // The in-place edit is followed by re-pooling, so a thickness that now matches
                // another fabric merges into that fabric.
                fabric.Thickness = thickness;
                var modifiedFabric = UpdateList(fabric);
                if (!object.ReferenceEquals(fabric, modifiedFabric))
                {
                    fabric = modifiedFabric;
                    return true;
                }
                return false;
            }
            else
            {
                fabric = AddFabric(fabric.MaterialId, thickness);
                return true;
            }
        }

        /// <summary>
        /// Points a fabric layer at another fabric. Returns false if it already points there.
        /// Otherwise it edits in place for a sole owner, or moves a shared caller to a new or
        /// pooled layer that keeps the old angle. The fabrics' own counts are not adjusted by this
        /// method.
        /// </summary>
        public bool SetLayerMaterial(ref FabricLayer layer, Fabric layerMaterial)
        {
            if (layer.Material == layerMaterial) return false;

            if (layer.InstanceCount <= 1)
            {
                layer.Material = layerMaterial;
                var modifiedLayer = UpdateList(layer);
                if (!object.ReferenceEquals(layer, modifiedLayer))
                {
                    layer = modifiedLayer;
                    return true;
                }
                return false;
            }
            else
            {
                // Shared layer: AddLayer builds the replacement from the new fabric and the
                // current angle, and leaves the old layer as it was for its other users.
                layer = AddLayer(layerMaterial, layer.Angle);
                return true;
            }
        }

        /// <summary>
        /// Stackup-layer version of the same in-place-or-replace rule. The shared branch keeps the
        /// angle and switches to the given stackup.
        /// </summary>
        public bool SetLayerMaterial(ref StackupLayer layer, Stackup layerMaterial)
        {
            if (layer.Material == layerMaterial) return false;

            if (layer.InstanceCount <= 1)
            {
                layer.Material = layerMaterial;
                var modifiedLayer = UpdateList(layer);
                if (!object.ReferenceEquals(layer, modifiedLayer))
                {
                    layer = modifiedLayer;
                    return true;
                }
                return false;
            }
            else
            {
                layer = AddLayer(layerMaterial, layer.Angle);
                return true;
            }
        }

        /// <summary>
        /// Laminate-layer version of the same rule. The shared branch keeps the angle and switches
        /// to the given laminate.
        /// </summary>
        public bool SetLayerMaterial(ref LaminateLayer layer, Laminate layerMaterial)
        {
            if (layer.Material == layerMaterial) return false;

            if (layer.InstanceCount <= 1)
            {
                layer.Material = layerMaterial;
                var modifiedLayer = UpdateList(layer);
                if (!object.ReferenceEquals(layer, modifiedLayer))
                {
                    layer = modifiedLayer;
                    return true;
                }
                return false;
            }
            else
            {
                layer = AddLayer(layerMaterial, layer.Angle);
                return true;
            }
        }

        /// <summary>
        /// Changes a fabric layer's angle with the same sole-owner or shared split. Returns false
        /// when Utilities.Equals finds the angle unchanged, and the shared branch keeps the layer's
        /// current fabric.
        /// </summary>
        public bool SetAngle(ref FabricLayer fabricLayer, IDatum angle)
        {
            if (Utilities.Equals(fabricLayer.Angle, angle)) return false;
            if (fabricLayer.InstanceCount <= 1)
            {
                fabricLayer.Angle = angle;
                var modifiedFabricLayer = UpdateList(fabricLayer);
                if (!object.ReferenceEquals(fabricLayer, modifiedFabricLayer))
                {
                    fabricLayer = modifiedFabricLayer;
                    return true;
                }
                return false;
            }
            else
            {
                fabricLayer = AddLayer(fabricLayer.Material, angle);
                return true;
            }
        }

        /// <summary>
        /// Inserts a stackup layer into a laminate at a position from 0 to Count, where Count
        /// appends at the end. A sole owner's laminate is changed and re-pooled. A shared laminate
        /// is copied with the insertion into a new or pooled laminate, and the original is left as
        /// it was. The inserted layer's count is not raised here.
        /// </summary>
        public bool InsertLayer(ref Laminate laminate, int index, IStackupLayer stackupLayer)
        {
            // Runs before either branch, so a bad index throws IndexOutOfRangeException before
            // anything is changed or copied.
            ValidateIndex(laminate, index);
            if (laminate.InstanceCount <= 1)
            {
                laminate.InsertLayer(stackupLayer, index);
                var modifiedLaminate = UpdateList(laminate);
                if (!object.ReferenceEquals(laminate, modifiedLaminate))
                {
                    laminate = modifiedLaminate;
                    return true;
                }
                return false;
            }
            else
            {
                // Shared case. For example, laminate [a, b] with count 2 and InsertLayer(ref lam,
                // 2, c) gives the copy [a, b, c] through AddLaminate. The original [a, b] keeps
                // count 2 for its other users.
                List<IStackupLayer> layers = new List<IStackupLayer>();
                // An empty laminate leaves the copy empty, and index 0 is then the only index that
                // passed validation.
                if (laminate.Count > 0 && laminate.Layers != null)
                {
                    layers.AddRange(laminate.Layers);
                }
                // List.Insert accepts an index equal to the list length, which matches the
                // inclusive upper bound that ValidateIndex allows.
                layers.Insert(index, stackupLayer);

                // Symmetry and sequence carry over, so the copy differs from the original only in
                // its layers.
                laminate = AddLaminate(layers, laminate.LayupSymmetry, laminate.LayupSequence);
                return true;
            }
        }

        /// <summary>
        /// Stackup counterpart of the laminate insert, with the same validation, in-place edit for
        /// a count of at most 1, and copy-through-AddStackup for a shared stackup.
        /// </summary>
        public bool InsertLayer(ref Stackup stackup, int index, IFabricLayer fabricLayer)
        {
            ValidateIndex(stackup, index);
            if (stackup.InstanceCount <= 1)
            {
                stackup.InsertLayer(fabricLayer, index);
                var modifiedStackup = UpdateList(stackup);
                if (!object.ReferenceEquals(stackup, modifiedStackup))
                {
                    stackup = modifiedStackup;
                    return true;
                }
                return false;
            }
            else
            {
                List<IFabricLayer> layers = new List<IFabricLayer>();
                if (stackup.Count > 0 && stackup.Layers != null)
                {
                    layers.AddRange(stackup.Layers);
                }
                layers.Insert(index, fabricLayer);

                stackup = AddStackup(layers, stackup.LayupSymmetry, stackup.LayupSequence);
                return true;
            }
        }

        /// <summary>
        /// Replaces the layer at a position. An index equal to Count is treated as an append and
        /// passed to InsertLayer. For example, with Count 3, index 3 inserts at the end and index 4
        /// throws. Setting the layer that is already there returns false without touching the pool.
        /// </summary>
        public bool SetLayer(ref Laminate laminate, int index, IStackupLayer stackupLayer)
        {
            ValidateIndex(laminate, index);
            if (index == laminate.Count)
                return InsertLayer(ref laminate, index, stackupLayer);

            if (laminate[index] == stackupLayer) return false;

            // Sole owner: the slot is overwritten in place and the laminate is re-pooled, which
            // may merge it into an equal laminate.
            if (laminate.InstanceCount <= 1)
            {
                laminate[index] = stackupLayer;
                var modifiedLaminate = UpdateList(laminate);
                if (!object.ReferenceEquals(laminate, modifiedLaminate))
                {
                    laminate = modifiedLaminate;
                    return true;
                }
                return false;
            }
            else
            {
                List<IStackupLayer> layers = new List<IStackupLayer>();
                if (laminate.Count > 0 && laminate.Layers != null)
                {
                    layers.AddRange(laminate.Layers);
                }
                // Here the index is below Count, because an index equal to Count already went to
                // InsertLayer, so the copied list has this slot.
                layers[index] = stackupLayer;

                laminate = AddLaminate(layers, laminate.LayupSymmetry, laminate.LayupSequence);
                return true;
            }
        }

        /// <summary>
        /// Stackup counterpart of SetLayer: an index equal to Count appends, the same layer returns
        /// false, and the split between in-place edit and shared copy is the same.
        /// </summary>
        public bool SetLayer(ref Stackup stackup, int index, IFabricLayer fabricLayer)
        {
            ValidateIndex(stackup, index);
            if (index == stackup.Count)
                return InsertLayer(ref stackup, index, fabricLayer);


            if (stackup[index] == fabricLayer) return false;

            if (stackup.InstanceCount <= 1)
            {
                stackup[index] = fabricLayer;
                var modifiedStackup = UpdateList(stackup);
                if (!object.ReferenceEquals(stackup, modifiedStackup))
                {
                    stackup = modifiedStackup;
                    return true;
                }
                return false;
            }
            else
            {
                List<IFabricLayer> layers = new List<IFabricLayer>();
                if (stackup.Count > 0 && stackup.Layers != null)
                {
                    layers.AddRange(stackup.Layers);
                }
                layers[index] = fabricLayer;

                stackup = AddStackup(layers, stackup.LayupSymmetry, stackup.LayupSequence);
                return true;
            }
        }

        /// <summary>
        /// Removes the layer at a position from a laminate. A sole owner's laminate releases one
        /// reference on the removed layer, loses the slot in place, and is re-pooled. A shared
        /// laminate is copied without that slot through AddLaminate, and the removed layer's count
        /// is not lowered in that branch. This method does not call ValidateIndex.
        /// </summary>
        public bool RemoveLayer(ref Laminate laminate, int index)
        {
            if (laminate.InstanceCount <= 1)
            {
                // The layer is fetched before RemoveLayerAt, so its count can still be released in
                // the stackup layer or fabric layer pool, depending on its runtime type.
                var layer = laminate[index];
                if (layer is StackupLayer)
                    RemoveLayer((StackupLayer)layer);
                else if (layer is FabricLayer)
                    RemoveLayer((FabricLayer)layer);

                laminate.RemoveLayerAt(index);
                var modifiedLaminate = UpdateList(laminate);
                if (!object.ReferenceEquals(laminate, modifiedLaminate))
                {
                    laminate = modifiedLaminate;
                    return true;
                }
                return false;
            }
            else
            {
                // Shared case. For example, [a, b, c] with count 2 and index 1 becomes the copy
                // [a, c]. List.RemoveAt throws ArgumentOutOfRangeException for an index outside
                // the list.
                List<IStackupLayer> layers = new List<IStackupLayer>(laminate.Layers);
                layers.RemoveAt(index);

                laminate = AddLaminate(layers, laminate.LayupSymmetry, laminate.LayupSequence);
                return true;
            }

        }

        /// <summary>
        /// Returns the first laminate in pool order, or null when the pool is empty. After Load
        /// this is the first laminate dataset read from storage.
        /// </summary>
        public LayeredSectionObject GetRoot()
        {
            return laminates.Count > 0 ? laminates[0] : null;
        }

        /// <summary>
        /// Rewrites material ids on pooled fabrics pair by pair. The two string collections are
        /// indexed from 1 to Count and parsed as Guids, which throws FormatException on text that
        /// is not a Guid. Fabrics are changed directly, without UpdateList, so fabrics that become
        /// equal stay separate.
        /// </summary>
        internal void ReplaceMaterials(IMelvirenBSTRColl oldMaterialIds, IMelvirenBSTRColl newMaterialIds)
        {
            // Checked before any change, so a count mismatch leaves every fabric as it was.
            if (oldMaterialIds.Count != newMaterialIds.Count)
            {
                throw new InvalidDataException("The length of oldMaterialIds and newMaterialIds should be the same");
            }

            // Pairs run in order, so chained ids carry through. With pairs (A to B) and then (B to
            // C), a fabric that started on A ends on C.
            for (uint jj = 1; jj <= oldMaterialIds.Count; jj++)
            {
                var oldMaterialGuid = new Guid(oldMaterialIds[jj]);
                var newMaterialGuid = new Guid(newMaterialIds[jj]);

                // FindAll snapshots the matching fabrics first, so changing MaterialId inside the
                // loop does not disturb the search.
                foreach (var fabric in fabrics.FindAll(fabric => oldMaterialGuid.Equals(fabric.MaterialId)))
                {
                    fabric.MaterialId = newMaterialGuid;
                }
            }
        }

        /// <summary>
        /// Writes every pool under a new LayeredSectionData subgroup of root. Any failure stops the
        /// remaining steps. Both the new subgroup and the caller's root are closed on the way out,
        /// including after an exception, so the caller cannot keep using root afterwards.
        /// </summary>
        public void Save(IStgGroupCpp root)
        {
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            IStgGroupCpp storageRoot = root.CreateSubgroup("LayeredSectionData");

            try
            {
                // The order is required: each step needs the address map of the kind it refers to.
                // Fabric layers store fabric addresses, stackups store fabric layer addresses,
                // stackup layers store stackup addresses, and laminates store both layer kinds'
                // addresses.
                var fabricsMap = SaveFabrics(storageRoot);
                var fabricLayersMap = SaveFabricLayers(storageRoot, fabricsMap);
                var stackupsMap = SaveStackups(storageRoot, fabricLayersMap);
                var stackupLayersMap = SaveStackupLayers(storageRoot, stackupsMap);

                // A laminate can hold fabric layers and stackup layers alike, so both maps are
                // merged under their common IStackupLayer type. SaveLaminates can then resolve
                // every slot with one lookup.
                Dictionary<IStackupLayer, UInt64> iStackupLayersMap = new Dictionary<IStackupLayer, UInt64>(fabricLayersMap.Count + stackupLayersMap.Count);
                foreach (var pair in fabricLayersMap)
                {
                    iStackupLayersMap.Add((IStackupLayer)pair.Key, pair.Value);
                }
                foreach (var pair in stackupLayersMap)
                {
                    iStackupLayersMap.Add((IStackupLayer)pair.Key, pair.Value);
                }

                // Laminates are written after both layer kinds, and laminate layers after
                // laminates, because each stores the addresses of the ones before it.
                var laminatesMap = SaveLaminates(storageRoot, iStackupLayersMap);
                var laminateLayersMap = SaveLaminateLayers(storageRoot, laminatesMap);
            }
            finally
            {
                storageRoot.Close();
                root.Close();
            }
        }

        /// <summary>
        /// Writes each laminate layer as a one-element dataset named by its Id in parentheses. When
        /// the layer has a Material, the dataset holds that laminate's address taken from
        /// laminatesMap. ID, AngleValue, AngleUnit and a Version of 0 are stored as attributes.
        /// Returns each layer mapped to its dataset address.
        /// </summary>
        private Dictionary<LaminateLayer, UInt64> SaveLaminateLayers(IStgGroupCpp root, Dictionary<Laminate, UInt64> laminatesMap)
        {
            Dictionary<LaminateLayer, UInt64> laminateLayersMap = new Dictionary<LaminateLayer, UInt64>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            // All laminate layers share one LaminateLayers subgroup, which LoadLaminateLayers
            // later opens by the same name.
            IStgGroupCpp storageRoot = root.CreateSubgroup("LaminateLayers");

            try
            {
                foreach (LaminateLayer laminateLayer in laminateLayers)
                {
                    string groupName = string.Empty;
                    var guidStr = laminateLayer.Id.ToString();
                    // The dataset name is the Guid's default text inside parentheses, so every
                    // dataset name is unique as long as the Ids are.
                    var name = groupName + "(" + guidStr + ")";

                    IStgDatasetCpp dataSet;
                    // The datatype object is needed only to create the dataset, so it is closed in
                    // the finally below as soon as the dataset exists or creation fails.
                    IStgDatatypeCpp datatype = new StgDatatypeCppImpl();

                    try
                    {
                        datatype.SetTypeClass(_ANSSTGDT.kDTBstr);

                        // A rank-1 extent of one element is the room for the single laminate key.
                        UInt64[] dims = new UInt64[] { 1 };
                        // The extent array is pinned so its address stays fixed while native
                        // storage reads it, and it is freed right after CreateDataset.
                        GCHandle handleDims = GCHandle.Alloc(dims, GCHandleType.Pinned);
                        IntPtr ptrDims = handleDims.AddrOfPinnedObject();

                        try
                        {
                            dataSet = storageRoot.CreateDataset(name, datatype, 1, ptrDims, false);
                        }
                        finally
                        {
                            handleDims.Free();
                        }

                        // A layer without a Material gets no key written, and its dataset keeps
                        // only its attributes.
                        if (laminateLayer.Material != null)
                        {
                            // laminatesMap contains every pooled laminate because SaveLaminates
                            // ran first. A laminate outside the pool would throw
                            // KeyNotFoundException here.
                            UInt64 key = laminatesMap[laminateLayer.Material];

                            // GCHandle.Alloc boxes the UInt64, and the pinned box supplies a
                            // stable address for Write.
                            GCHandle handleData = GCHandle.Alloc(key, GCHandleType.Pinned);
                            IntPtr ptrData = handleData.AddrOfPinnedObject();

                            try
                            {
                                dataSet.Write(ptrData);
                            }
                            finally
                            {
                                handleData.Free();
                            }
                        }
                    }
                    finally
                    {
                        datatype.Close();
                    }

                    // Separate datatype handles for the double and Int32 attributes. They are
                    // closed together with the dataset in the finally below.
                    IStgDatatypeCpp typeDouble = new StgDatatypeCppImpl();
                    typeDouble.SetTypeClass(_ANSSTGDT.kDTDouble);

                    IStgDatatypeCpp typeInt32 = new StgDatatypeCppImpl();
                    typeInt32.SetTypeClass(_ANSSTGDT.kDTInt32);

                    try
                    {
                        AddStringAttribute(dataSet, "ID", guidStr);
                        AddAttribute(dataSet, "AngleValue", typeDouble, new double[] { laminateLayer.Angle.Value });
                        AddStringAttribute(dataSet, "AngleUnit", laminateLayer.Angle.Unit);

                        // Version is always written as 0. Load reads it back on every record.
                        AddAttribute(dataSet, "Version", typeInt32, new Int32[] { 0 });
                        // The address is read while the dataset is still open, before the finally
                        // closes it. Later steps rely on this value to refer to the layer.
                        laminateLayersMap.Add(laminateLayer, dataSet.GetAddress());
                    }
                    finally
                    {
                        typeDouble.Close();
                        typeInt32.Close();

                        dataSet.Close();
                    }
                }
            }
            finally
            {
                storageRoot.Close();
            }
            return laminateLayersMap;
        }

        /// <summary>
        /// Writes each fabric as a dataset named by its Id in parentheses. The dataset carries no
        /// data, only the ID, MaterialID, ThicknessValue, ThicknessUnit and Version attributes.
        /// Returns each fabric mapped to its dataset address for SaveFabricLayers.
        /// </summary>
        private Dictionary<Fabric, UInt64> SaveFabrics(IStgGroupCpp root)
        {
            Dictionary<Fabric, UInt64> fabricsMap = new Dictionary<Fabric, UInt64>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            // One Fabrics subgroup holds all fabric datasets. LoadFabrics opens it by this name.
            IStgGroupCpp storageRoot = root.CreateSubgroup("Fabrics");

            try
            {
                foreach (Fabric fabric in fabrics)
                {
                    string groupName = string.Empty;
                    var guidStr = fabric.Id.ToString();
                    var name = groupName + "(" + guidStr + ")";

                    IStgDatasetCpp dataSet;
                    IStgDatatypeCpp datatype = new StgDatatypeCppImpl();

                    try
                    {
                        datatype.SetTypeClass(_ANSSTGDT.kDTBstr);

                        UInt64[] dims = new UInt64[] { 1 };
                        GCHandle handleDims = GCHandle.Alloc(dims, GCHandleType.Pinned);
                        IntPtr ptrDims = handleDims.AddrOfPinnedObject();

                        try
                        {
                            // A one-element extent is declared, but no fabric data is written into
                            // the dataset. All fabric content lives in attributes.
                            dataSet = storageRoot.CreateDataset(name, datatype, 1, ptrDims, false);
                        }
                        finally
                        {
                            handleDims.Free();
                        }
                    }
                    finally
                    {
                        datatype.Close();
                    }

                    IStgDatatypeCpp typeDouble = new StgDatatypeCppImpl();
                    typeDouble.SetTypeClass(_ANSSTGDT.kDTDouble);

                    IStgDatatypeCpp typeInt32 = new StgDatatypeCppImpl();
                    typeInt32.SetTypeClass(_ANSSTGDT.kDTInt32);

                    try
                    {
                        AddStringAttribute(dataSet, "ID", guidStr);
                        // The material id is stored as Guid text, and ReadFabricDelegate parses it
                        // back only when the text is non-empty.
                        AddStringAttribute(dataSet, "MaterialID", fabric.MaterialId.ToString());
                        // Thickness is split into a number and a unit string, and Load rebuilds it
                        // as a DatumClass from these two attributes.
                        AddAttribute(dataSet, "ThicknessValue", typeDouble, new double[] { fabric.Thickness.Value });
                        AddStringAttribute(dataSet, "ThicknessUnit", fabric.Thickness.Unit);

                        AddAttribute(dataSet, "Version", typeInt32, new Int32[] { 0 });
                        // This address is the key that fabric layers store in order to refer to
                        // this fabric.
                        fabricsMap.Add(fabric, dataSet.GetAddress());
                    }
                    finally
                    {
                        typeDouble.Close();
                        typeInt32.Close();

                        dataSet.Close();
                    }
                }
            }
            finally
            {
                storageRoot.Close();
            }
            return fabricsMap;
        }

        /// <summary>
        /// Writes each fabric layer as a one-element dataset that holds its fabric's address from
        /// fabricsMap, when a fabric is set. The ID, AngleValue, AngleUnit and Version attributes
        /// are added, and the layer-to-address map is returned for the stackup and laminate steps.
        /// </summary>
        private Dictionary<FabricLayer, UInt64> SaveFabricLayers(IStgGroupCpp root, Dictionary<Fabric, UInt64> fabricsMap)
        {
            Dictionary<FabricLayer, UInt64> fabricLayersMap = new Dictionary<FabricLayer, UInt64>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            IStgGroupCpp storageRoot = root.CreateSubgroup("FabricLayers");

            try
            {
                foreach (FabricLayer fabricLayer in fabricLayers)
                {
                    string groupName = string.Empty;
                    var guidStr = fabricLayer.Id.ToString();
                    var name = groupName + "(" + guidStr + ")";

                    IStgDatasetCpp dataSet;
                    IStgDatatypeCpp datatype = new StgDatatypeCppImpl();

                    try
                    {
                        datatype.SetTypeClass(_ANSSTGDT.kDTBstr);

                        UInt64[] dims = new UInt64[] { 1 };
                        GCHandle handleDims = GCHandle.Alloc(dims, GCHandleType.Pinned);
                        IntPtr ptrDims = handleDims.AddrOfPinnedObject();

                        try
                        {
                            dataSet = storageRoot.CreateDataset(name, datatype, 1, ptrDims, false);
                        }
                        finally
                        {
                            handleDims.Free();
                        }

                        if (fabricLayer.Material != null)
                        {
                            // fabricsMap covers every pooled fabric, because SaveFabrics ran first
                            // over the whole pool.
                            UInt64 key = fabricsMap[fabricLayer.Material];

                            GCHandle handleData = GCHandle.Alloc(key, GCHandleType.Pinned);
                            IntPtr ptrData = handleData.AddrOfPinnedObject();

                            try
                            {
                                dataSet.Write(ptrData);
                            }
                            finally
                            {
                                handleData.Free();
                            }
                        }
                    }
                    finally
                    {
                        datatype.Close();
                    }

                    IStgDatatypeCpp typeDouble = new StgDatatypeCppImpl();
                    typeDouble.SetTypeClass(_ANSSTGDT.kDTDouble);

                    IStgDatatypeCpp typeInt32 = new StgDatatypeCppImpl();
                    typeInt32.SetTypeClass(_ANSSTGDT.kDTInt32);

                    try
                    {
                        AddStringAttribute(dataSet, "ID", guidStr);
                        AddAttribute(dataSet, "AngleValue", typeDouble, new double[] { fabricLayer.Angle.Value });
                        AddStringAttribute(dataSet, "AngleUnit", fabricLayer.Angle.Unit);

                        AddAttribute(dataSet, "Version", typeInt32, new Int32[] { 0 });
                        // Stackups and, through the merged map, laminates look up this address to
                        // refer to the layer.
                        fabricLayersMap.Add(fabricLayer, dataSet.GetAddress());
                    }
                    finally
                    {
                        typeDouble.Close();
                        typeInt32.Close();

                        dataSet.Close();
                    }
                }
            }
            finally
            {
                storageRoot.Close();
            }
            return fabricLayersMap;
        }

        /// <summary>
        /// Writes each laminate as a dataset holding one key per layer slot, in slot order. Each
        /// key is that layer's address from the merged fabric-layer and stackup-layer map.
        /// LayupSequence and LayupSymmetry are stored as Int32 attributes, together with ID and
        /// Version. Returns each laminate mapped to its address for the laminate-layer step.
        /// </summary>
        private Dictionary<Laminate, UInt64> SaveLaminates(IStgGroupCpp root, Dictionary<IStackupLayer, UInt64> iStackupLayersMap)
        {
            Dictionary<Laminate, UInt64> laminatesMap = new Dictionary<Laminate, UInt64>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            IStgGroupCpp storageRoot = root.CreateSubgroup("Laminates");

            try
            {
                foreach (Laminate laminate in laminates)
                {
                    string groupName = string.Empty;
                    var guidStr = laminate.Id.ToString();
                    var name = groupName + "(" + guidStr + ")";

                    #region Write key datasets
                    // One key per slot keeps duplicates. For example, a laminate [x, y, x] writes
                    // three keys, the first and last of which are the same address.
                    UInt64[] keys = new UInt64[laminate.Count];
                    for (int jj = 0; jj < laminate.Count; jj++)
                    {
                        // A slot whose layer is not in either layer pool throws
                        // KeyNotFoundException here, before any dataset is created for this
                        // laminate.
                        keys[jj] = iStackupLayersMap[laminate[jj]];
                    }
                    #endregion

                    IStgDatasetCpp dataSet;
                    IStgDatatypeCpp datatype = new StgDatatypeCppImpl();

                    try
                    {
                        datatype.SetTypeClass(_ANSSTGDT.kDTBstr);

                        // The extent equals the number of keys. For example, 4 layers give {4}. A
                        // laminate without layers still gets an extent of 1, because a dataset
                        // cannot be created with an extent of 0.
                        UInt64[] dims = keys.Length > 0 ? new UInt64[] { (UInt64)keys.Length } : new UInt64[] { 1 };
                        GCHandle handleDims = GCHandle.Alloc(dims, GCHandleType.Pinned);
                        IntPtr ptrDims = handleDims.AddrOfPinnedObject();

                        try
                        {
                            dataSet = storageRoot.CreateDataset(name, datatype, 1, ptrDims, false);
                        }
                        finally
                        {
                            handleDims.Free();
                        }

                        // An empty laminate has nothing to write, so its dataset stays without
                        // data.
                        if (keys.Length > 0)
                        {
                            GCHandle handleData = GCHandle.Alloc(keys, GCHandleType.Pinned);
                            IntPtr ptrData = handleData.AddrOfPinnedObject();

                            try
                            {
                                dataSet.Write(ptrData);
                            }
                            finally
                            {
                                handleData.Free();
                            }
                        }
                    }
                    finally
                    {
                        datatype.Close();
                    }

                    IStgDatatypeCpp typeDouble = new StgDatatypeCppImpl();
                    typeDouble.SetTypeClass(_ANSSTGDT.kDTDouble);

                    IStgDatatypeCpp typeInt32 = new StgDatatypeCppImpl();
                    typeInt32.SetTypeClass(_ANSSTGDT.kDTInt32);

                    try
                    {
                        AddStringAttribute(dataSet, "ID", guidStr);
                        // The enums are stored as their Int32 values, and ReadLaminateDelegate
                        // casts them back to Layup and Symmetry.
                        AddAttribute(dataSet, "LayupSequence", typeInt32, new Int32[] { (Int32)laminate.LayupSequence });
                        AddAttribute(dataSet, "LayupSymmetry", typeInt32, new Int32[] { (Int32)laminate.LayupSymmetry });

                        AddAttribute(dataSet, "Version", typeInt32, new Int32[] { 0 });
                        laminatesMap.Add(laminate, dataSet.GetAddress());
                    }
                    finally
                    {
                        typeDouble.Close();
                        typeInt32.Close();

                        dataSet.Close();
                    }
                }
            }
            finally
            {
                storageRoot.Close();
            }
            return laminatesMap;
        }

        /// <summary>
        /// Stackup counterpart of SaveLaminates. Each slot key comes from the fabric layer map, and
        /// the stackup's layup attributes are stored the same way. Returns each stackup mapped to
        /// its address for SaveStackupLayers.
        /// </summary>
        private Dictionary<Stackup, UInt64> SaveStackups(IStgGroupCpp root, IDictionary<FabricLayer, UInt64> fabricLayersDictionary)
        {
            Dictionary<Stackup, UInt64> stackupsMap = new Dictionary<Stackup, UInt64>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            IStgGroupCpp storageRoot = root.CreateSubgroup("Stackups");

            try
            {
                foreach (Stackup stackup in stackups)
                {
                    string groupName = string.Empty;
                    var guidStr = stackup.Id.ToString();
                    var name = groupName + "(" + guidStr + ")";

                    #region Write key datasets
                    UInt64[] keys = new UInt64[stackup.Count];
                    for (int jj = 0; jj < stackup.Count; jj++)
                    {
                        // Each slot is cast to FabricLayer for the lookup, so a slot holding any
                        // other IFabricLayer type throws InvalidCastException.
                        keys[jj] = fabricLayersDictionary[(FabricLayer)stackup[jj]];
                    }
                    #endregion

                    IStgDatasetCpp dataSet;
                    IStgDatatypeCpp datatype = new StgDatatypeCppImpl();

                    try
                    {
                        datatype.SetTypeClass(_ANSSTGDT.kDTBstr);

                        // Same rule as for laminates: the extent equals the slot count, with 1
                        // used when the stackup has no layers.
                        UInt64[] dims = keys.Length > 0 ? new UInt64[] { (UInt64)keys.Length } : new UInt64[] { 1 };
                        GCHandle handleDims = GCHandle.Alloc(dims, GCHandleType.Pinned);
                        IntPtr ptrDims = handleDims.AddrOfPinnedObject();

                        try
                        {
                            dataSet = storageRoot.CreateDataset(name, datatype, 1, ptrDims, false);
                        }
                        finally
                        {
                            handleDims.Free();
                        }

                        if (keys.Length > 0)
                        {
                            GCHandle handleData = GCHandle.Alloc(keys, GCHandleType.Pinned);
                            IntPtr ptrData = handleData.AddrOfPinnedObject();

                            try
                            {
                                dataSet.Write(ptrData);
                            }
                            finally
                            {
                                handleData.Free();
                            }
                        }
                    }
                    finally
                    {
                        datatype.Close();
                    }

                    IStgDatatypeCpp typeDouble = new StgDatatypeCppImpl();
                    typeDouble.SetTypeClass(_ANSSTGDT.kDTDouble);

                    IStgDatatypeCpp typeInt32 = new StgDatatypeCppImpl();
                    typeInt32.SetTypeClass(_ANSSTGDT.kDTInt32);

                    try
                    {
                        AddStringAttribute(dataSet, "ID", guidStr);
                        AddAttribute(dataSet, "LayupSequence", typeInt32, new Int32[] { (Int32)stackup.LayupSequence });
                        AddAttribute(dataSet, "LayupSymmetry", typeInt32, new Int32[] { (Int32)stackup.LayupSymmetry });

                        AddAttribute(dataSet, "Version", typeInt32, new Int32[] { 0 });
                        stackupsMap.Add(stackup, dataSet.GetAddress());
                    }
                    finally
                    {
                        typeDouble.Close();
                        typeInt32.Close();

                        dataSet.Close();
                    }
                }
            }
            finally
            {
                storageRoot.Close();
            }
            return stackupsMap;
        }

        /// <summary>
        /// Writes each stackup layer as a one-element dataset holding its stackup's address, when
        /// one is set. The angle, ID and Version are stored as attributes, and the layer-to-address
        /// map is returned for merging into the laminate step.
        /// </summary>
        private Dictionary<StackupLayer, UInt64> SaveStackupLayers(IStgGroupCpp root, IDictionary<Stackup, UInt64> stackupsMap)
        {
            Dictionary<StackupLayer, UInt64> stackupLayersMap = new Dictionary<StackupLayer, UInt64>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            IStgGroupCpp storageRoot = root.CreateSubgroup("StackupLayers");

            try
            {
                foreach (StackupLayer stackupLayer in stackupLayers)
                {
                    string groupName = string.Empty;
                    var guidStr = stackupLayer.Id.ToString();
                    var name = groupName + "(" + guidStr + ")";

                    IStgDatasetCpp dataSet;
                    IStgDatatypeCpp datatype = new StgDatatypeCppImpl();

                    try
                    {
                        datatype.SetTypeClass(_ANSSTGDT.kDTBstr);

                        UInt64[] dims = new UInt64[] { 1 };
                        GCHandle handleDims = GCHandle.Alloc(dims, GCHandleType.Pinned);
                        IntPtr ptrDims = handleDims.AddrOfPinnedObject();

                        try
                        {
                            dataSet = storageRoot.CreateDataset(name, datatype, 1, ptrDims, false);
                        }
                        finally
                        {
                            handleDims.Free();
                        }

                        if (stackupLayer.Material != null)
                        {
                            // stackupsMap is complete, because SaveStackups ran before this step.
                            UInt64 key = stackupsMap[stackupLayer.Material];

                            GCHandle handleData = GCHandle.Alloc(key, GCHandleType.Pinned);
                            IntPtr ptrData = handleData.AddrOfPinnedObject();

                            try
                            {
                                dataSet.Write(ptrData);
                            }
                            finally
                            {
                                handleData.Free();
                            }
                        }
                    }
                    finally
                    {
                        datatype.Close();
                    }

                    IStgDatatypeCpp typeDouble = new StgDatatypeCppImpl();
                    typeDouble.SetTypeClass(_ANSSTGDT.kDTDouble);

                    IStgDatatypeCpp typeInt32 = new StgDatatypeCppImpl();
                    typeInt32.SetTypeClass(_ANSSTGDT.kDTInt32);

                    try
                    {
                        AddStringAttribute(dataSet, "ID", guidStr);
                        AddAttribute(dataSet, "AngleValue", typeDouble, new double[] { stackupLayer.Angle.Value });
                        AddStringAttribute(dataSet, "AngleUnit", stackupLayer.Angle.Unit);

                        AddAttribute(dataSet, "Version", typeInt32, new Int32[] { 0 });
                        stackupLayersMap.Add(stackupLayer, dataSet.GetAddress());
                    }
                    finally
                    {
                        typeDouble.Close();
                        typeInt32.Close();

                        dataSet.Close();
                    }
                }
            }
            finally
            {
                storageRoot.Close();
            }
            return stackupLayersMap;
        }

        /// <summary>
        /// Reads the LayeredSectionData subgroup back into the pools, appending to whatever they
        /// already hold. Objects are created directly rather than through UpdateList, so equal
        /// stored objects stay separate. Each count starts at 0 and is raised once for every stored
        /// reference to the object. Both the subgroup and the caller's root are closed on exit.
        /// </summary>
        public void Load(IStgGroupCpp root)
        {
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            IStgGroupCpp storageRoot = root.GetGroup("LayeredSectionData");
            try
            {
                // The same order as Save: every map must exist before the step that turns its
                // stored addresses back into objects.
                var fabricsMap = LoadFabrics(storageRoot);
                var fabricLayersMap = LoadFabricLayers(storageRoot, fabricsMap);
                var stackupsMap = LoadStackups(storageRoot, fabricLayersMap);
                var stackupLayersMap = LoadStackupLayers(storageRoot, stackupsMap);

                // Laminate slots may refer to fabric layers or stackup layers, so both address
                // maps are merged for ReadLaminateDelegate. Addresses are distinct datasets, so
                // the merge is expected to find no duplicate keys.
                Dictionary<UInt64, IStackupLayer> iStackupLayersMap = new Dictionary<UInt64, IStackupLayer>(fabricLayersMap.Count + stackupLayersMap.Count);
                foreach (var pair in fabricLayersMap)
                {
                    iStackupLayersMap.Add(pair.Key, (IStackupLayer)pair.Value);
                }
                foreach (var pair in stackupLayersMap)
                {
                    iStackupLayersMap.Add(pair.Key, (IStackupLayer)pair.Value);
                }

                var laminatesMap = LoadLaminates(storageRoot, iStackupLayersMap);
                var laminateLayersMap = LoadLaminateLayers(storageRoot, laminatesMap);

                // Laminate counts come only from laminate layers pointing at them. When there are
                // no laminate layers, the first laminate, the one GetRoot returns, is raised to 1.
                if (laminateLayersMap.Count == 0 && laminates.Count > 0)
                {
                    laminates[0].InstanceCount++;
                }
            }
            finally
            {
                storageRoot.Close();
                root.Close();
            }
        }

        /// <summary>
        /// Reads the LaminateLayers subgroup and returns a map from dataset address to the rebuilt
        /// layer. Each layer's laminate is resolved through laminatesMap.
        /// </summary>
        private Dictionary<UInt64, LaminateLayer> LoadLaminateLayers(IStgGroupCpp root, IDictionary<UInt64, Laminate> laminatesMap)
        {
            Dictionary<UInt64, LaminateLayer> laminateLayersMap = new Dictionary<UInt64, LaminateLayer>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            // IterateGroup takes the position by ref and advances it, and here it always starts at
            // the first dataset.
            var startIndex = 0;
            IterateGroup(root, "LaminateLayers", ReadLaminateLayerDelegate(laminatesMap), laminateLayersMap, ref startIndex);
            return laminateLayersMap;
        }

        /// <summary>
        /// Returns a closure over laminatesMap that matches IterateDelegate. The output dictionary
        /// reaches the closure through the untyped parameter and is cast back inside.
        /// </summary>
        private IterateDelegate ReadLaminateLayerDelegate(IDictionary<UInt64, Laminate> laminatesMap)
        {
            IterateDelegate iterateDelegate = (IStgDatasetCpp dataSet, object parameter) =>
            {
                var guidStr = ReadStringAttribute(dataSet, "ID");
                var angleValue = ReadAttribute<double>(dataSet, "AngleValue")[0];
                var angleUnit = ReadStringAttribute(dataSet, "AngleUnit");

                var version = ReadAttribute<Int32>(dataSet, "Version")[0];

                // The count starts at 0. Only references from elsewhere raise it, and no stored
                // object refers to laminate layers.
                LaminateLayer layer = new LaminateLayer(new Guid(guidStr))
                {
                    Angle = new DatumClass(angleValue, angleUnit),
                    InstanceCount = 0
                };

                // The first key is the saved address of the layer's laminate, which turns into the
                // object through laminatesMap.
                var keys = ReadDataSet<UInt64>(dataSet);
                if (keys != null && keys.Length > 0)
                {
                    var key = keys[0];

                    Laminate stackupLaminate = laminatesMap[key];
                    layer.Material = stackupLaminate;
                    // Each laminate layer that points at a laminate adds one to that laminate's
                    // count. For example, two such layers leave the laminate at 2.
                    stackupLaminate.InstanceCount++;
                }

                // The layer joins the pool, and its own dataset address becomes its key in the
                // output map.
                laminateLayers.Add(layer);
                ((Dictionary<UInt64, LaminateLayer>)parameter).Add(dataSet.GetAddress(), layer);
                return 0;
            };
            return iterateDelegate;
        }

        /// <summary>
        /// Reads the Laminates subgroup, rebuilding each laminate's slots from the merged
        /// layer-address map. Returns a map from address to laminate for LoadLaminateLayers.
        /// </summary>
        private Dictionary<UInt64, Laminate> LoadLaminates(IStgGroupCpp root, Dictionary<UInt64, IStackupLayer> iStackupLayersMap)
        {
            Dictionary<UInt64, Laminate> laminatesMap = new Dictionary<UInt64, Laminate>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            var startIndex = 0;
            IterateGroup(root, "Laminates", ReadLaminateDelegate(iStackupLayersMap), laminatesMap, ref startIndex);
            return laminatesMap;
        }

        /// <summary>
        /// Builds the laminate reader closure. Stored keys turn into layers in slot order, and each
        /// slot raises its layer's count by one.
        /// </summary>
        private IterateDelegate ReadLaminateDelegate(IDictionary<UInt64, IStackupLayer> iStackupLayersMap)
        {
            IterateDelegate iterateDelegate = (IStgDatasetCpp dataSet, object parameter) =>
            {
                var guidStr = ReadStringAttribute(dataSet, "ID");
                var layupSeq = (Layup)ReadAttribute<Int32>(dataSet, "LayupSequence")[0];
                var layupSym = (Symmetry)ReadAttribute<Int32>(dataSet, "LayupSymmetry")[0];

                var version = ReadAttribute<Int32>(dataSet, "Version")[0];

                // Sequence and symmetry come back from the stored Int32 values, and the count
                // starts at 0 until laminate layers refer to this laminate.
                Laminate laminate = new Laminate(new Guid(guidStr))
                {
                    InstanceCount = 0,
                    LayupSequence = layupSeq,
                    LayupSymmetry = layupSym
                };

                var keys = ReadDataSet<UInt64>(dataSet);
                if (keys != null && keys.Length > 0)
                {
                    // Keys are processed in stored order, so slot order is preserved. A repeated
                    // key adds the same layer twice and raises its count twice.
                    foreach (var key in keys)
                    {
                        // An address absent from both layer maps throws KeyNotFoundException, and
                        // the load stops at this laminate.
                        IStackupLayer stackupLayer = iStackupLayersMap[key];
                        laminate.AddLayer(stackupLayer);
                        ((LayeredSectionObject)stackupLayer).InstanceCount++;
                    }
                }

                // The laminate joins the pool in dataset order, which decides which laminate
                // GetRoot returns.
                laminates.Add(laminate);
                ((Dictionary<UInt64, Laminate>)parameter).Add(dataSet.GetAddress(), laminate);
                return 0;
            };
            return iterateDelegate;
        }

        /// <summary>
        /// Reads the StackupLayers subgroup and returns a map from address to stackup layer, with
        /// each stackup resolved through stackupsMap.
        /// </summary>
        private Dictionary<UInt64, StackupLayer> LoadStackupLayers(IStgGroupCpp root, Dictionary<UInt64, Stackup> stackupsMap)
        {
            Dictionary<UInt64, StackupLayer> stackupLayersMap = new Dictionary<UInt64, StackupLayer>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            var startIndex = 0;
            IterateGroup(root, "StackupLayers", ReadStackupLayerDelegate(stackupsMap), stackupLayersMap, ref startIndex);
            return stackupLayersMap;
        }

        /// <summary>
        /// Builds the stackup layer reader closure. The first stored key selects the stackup, and
        /// that stackup gains one reference.
        /// </summary>
        private IterateDelegate ReadStackupLayerDelegate(IDictionary<UInt64, Stackup> stackupsMap)
        {
            IterateDelegate iterateDelegate = (IStgDatasetCpp dataSet, object parameter) =>
            {
                var guidStr = ReadStringAttribute(dataSet, "ID");
                var angleValue = ReadAttribute<double>(dataSet, "AngleValue")[0];
                var angleUnit = ReadStringAttribute(dataSet, "AngleUnit");

                var version = ReadAttribute<Int32>(dataSet, "Version")[0];

                StackupLayer layer = new StackupLayer(new Guid(guidStr))
                {
                    Angle = new DatumClass(angleValue, angleUnit),
                    InstanceCount = 0
                };

                var keys = ReadDataSet<UInt64>(dataSet);
                if (keys != null && keys.Length > 0)
                {
                    var key = keys[0];

                    // stackupsMap was filled by LoadStackups, so the address must belong to one of
                    // the stackups read before this step.
                    Stackup stackup = stackupsMap[key];
                    layer.Material = stackup;
                    stackup.InstanceCount++;
                }

                stackupLayers.Add(layer);
                ((Dictionary<UInt64, StackupLayer>)parameter).Add(dataSet.GetAddress(), layer);
                return 0;
            };
            return iterateDelegate;
        }

        /// <summary>
        /// Reads the Stackups subgroup, rebuilding each stackup's fabric layer slots, and returns a
        /// map from address to stackup.
        /// </summary>
        private Dictionary<UInt64, Stackup> LoadStackups(IStgGroupCpp root, IDictionary<UInt64, FabricLayer> fabricLayersMap)
        {
            Dictionary<UInt64, Stackup> stackupsMap = new Dictionary<UInt64, Stackup>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            var startIndex = 0;
            IterateGroup(root, "Stackups", ReadStackupDelegate(fabricLayersMap), stackupsMap, ref startIndex);
            return stackupsMap;
        }

        /// <summary>
        /// Builds the stackup reader closure. Each stored key becomes a fabric layer slot in order,
        /// and every slot raises that fabric layer's count.
        /// </summary>
        private IterateDelegate ReadStackupDelegate(IDictionary<UInt64, FabricLayer> fabricLayersMap)
        {
            IterateDelegate iterateDelegate = (IStgDatasetCpp dataSet, object parameter) =>
            {
                var guidStr = ReadStringAttribute(dataSet, "ID");
                var layupSeq = (Layup)ReadAttribute<Int32>(dataSet, "LayupSequence")[0];
                var layupSym = (Symmetry)ReadAttribute<Int32>(dataSet, "LayupSymmetry")[0];

                var version = ReadAttribute<Int32>(dataSet, "Version")[0];

                Stackup stackup = new Stackup(new Guid(guidStr))
                {
                    InstanceCount = 0,
                    LayupSequence = layupSeq,
                    LayupSymmetry = layupSym
                };

                var keys = ReadDataSet<UInt64>(dataSet);
                if (keys != null && keys.Length > 0)
                {
                    foreach (var key in keys)
                    {
                        FabricLayer fabricLayer = fabricLayersMap[key];
                        stackup.AddLayer(fabricLayer);
                        // A fabric layer's count ends up as its number of stackup slots plus its
                        // number of laminate slots, because ReadLaminateDelegate adds to the same
                        // counter.
                        fabricLayer.InstanceCount++;
                    }
                }

                stackups.Add(stackup);
                ((Dictionary<UInt64, Stackup>)parameter).Add(dataSet.GetAddress(), stackup);
                return 0;
            };
            return iterateDelegate;
        }

        /// <summary>
        /// Reads the FabricLayers subgroup and returns a map from address to fabric layer, with
        /// each fabric resolved through fabricsMap.
        /// </summary>
        private Dictionary<UInt64, FabricLayer> LoadFabricLayers(IStgGroupCpp root, IDictionary<ulong, Fabric> fabricsMap)
        {
            Dictionary<UInt64, FabricLayer> fabricLayersMap = new Dictionary<UInt64, FabricLayer>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            var startIndex = 0;
            IterateGroup(root, "FabricLayers", ReadFabricLayerDelegate(fabricsMap), fabricLayersMap, ref startIndex);
            return fabricLayersMap;
        }

        /// <summary>
        /// Builds the fabric layer reader closure. The first key selects the fabric, and that
        /// fabric gains one reference per layer pointing at it.
        /// </summary>
        private IterateDelegate ReadFabricLayerDelegate(IDictionary<UInt64, Fabric> fabricsMap)
        {
            IterateDelegate iterateDelegate = (IStgDatasetCpp dataSet, object parameter) =>
            {
                var guidStr = ReadStringAttribute(dataSet, "ID");
                var angleValue = ReadAttribute<double>(dataSet, "AngleValue")[0];
                var angleUnit = ReadStringAttribute(dataSet, "AngleUnit");

                var version = ReadAttribute<Int32>(dataSet, "Version")[0];

                FabricLayer layer = new FabricLayer(new Guid(guidStr))
                {
                    Angle = new DatumClass(angleValue, angleUnit),
                    InstanceCount = 0
                };

                var keys = ReadDataSet<UInt64>(dataSet);
                if (keys != null && keys.Length > 0)
                {
                    var key = keys[0];

                    // fabricsMap holds every fabric read by LoadFabrics, keyed by dataset address.
                    Fabric fabric = fabricsMap[key];
                    layer.Material = fabric;
                    fabric.InstanceCount++;
                }

                fabricLayers.Add(layer);
                ((Dictionary<UInt64, FabricLayer>)parameter).Add(dataSet.GetAddress(), layer);
                return 0;
            };
            return iterateDelegate;
        }

        /// <summary>
        /// Reads the Fabrics subgroup and returns a map from address to fabric for
        /// LoadFabricLayers. Fabrics refer to nothing else, so no earlier map is needed.
        /// </summary>
        private Dictionary<UInt64, Fabric> LoadFabrics(IStgGroupCpp root)
        {
            Dictionary<UInt64, Fabric> fabricsMap = new Dictionary<UInt64, Fabric>();

            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            var startIndex = 0;
            // The method group converts directly to IterateDelegate, because no map needs to be
            // captured.
            IterateGroup(root, "Fabrics", ReadFabricDelegate, fabricsMap, ref startIndex);
            return fabricsMap;
        }

        /// <summary>
        /// Rebuilds one fabric from its attributes and adds it to the pool and to the address map
        /// passed in as parameter. Its count starts at 0 until fabric layers refer to it.
        /// </summary>
        private int ReadFabricDelegate(IStgDatasetCpp dataSet, object parameter)
        {
            var guidStr = ReadStringAttribute(dataSet, "ID");
            var materialKey = ReadStringAttribute(dataSet, "MaterialID");
            var thicknessVal = ReadAttribute<double>(dataSet, "ThicknessValue")[0];
            var thicknessUnit = ReadStringAttribute(dataSet, "ThicknessUnit");

            var version = ReadAttribute<Int32>(dataSet, "Version")[0];

            Fabric fabric = new Fabric(new Guid(guidStr))
            {
                InstanceCount = 0,
                Thickness = new DatumClass(thicknessVal, thicknessUnit)
            };
            // Empty or missing material text leaves MaterialId at whatever the Fabric constructor
            // set. Any other text must parse as a Guid, or the constructor throws FormatException.
            if (!String.IsNullOrEmpty(materialKey))
            {
                fabric.MaterialId = new Guid(materialKey);
            }
            fabrics.Add(fabric);
            ((Dictionary<UInt64, Fabric>)parameter).Add(dataSet.GetAddress(), fabric);
            return 0;
        }

        /// <summary>
        /// Writes a rank-1 attribute whose extent is the array length. For example, new double[] {
        /// 2.5 } gives an extent of {1}. The extent array and the data array are pinned for the
        /// native calls and unpinned in the finally, even if AddAttribute or Write throws.
        /// </summary>
        static void AddAttribute<T>(IStgAttributesCpp node, string name, IStgDatatypeCpp type, T[] data)
        {
            // A null array becomes an empty one, so the extent is {0} and the pin below still has
            // an object to pin.
            if (data == null) data = new T[0];
            UInt64[] dims = new UInt64[] { (UInt64)data.Length };

            GCHandle handleDims = GCHandle.Alloc(dims, GCHandleType.Pinned);
            IntPtr ptrDims = handleDims.AddrOfPinnedObject();

            GCHandle handleData = GCHandle.Alloc(data, GCHandleType.Pinned);
            IntPtr ptrData = handleData.AddrOfPinnedObject();

            try
            {
                // The attribute handle is closed right after writing. Only the node keeps the
                // attribute.
                IStgAttrCpp attribute = node.AddAttribute(name, type, 1, ptrDims);
                try
                {
                    attribute.Write(ptrData);
                }
                finally
                {
                    attribute.Close();
                }
            }
            finally
            {
                handleData.Free();
                handleDims.Free();
            }
        }

        /// <summary>
        /// Stores a string attribute: the text is copied to unmanaged ANSI memory, and the
        /// attribute is written from a pinned cell that holds the pointer to that copy. All three
        /// allocations are released in the finally.
        /// </summary>
        static void AddStringAttribute(IStgAttributesCpp node, string name, string data)
        {
            // A null string is stored as an empty one.
            if (data == null) data = string.Empty;
            UInt64[] dims = new UInt64[] { 1 };

            GCHandle handleDims = GCHandle.Alloc(dims, GCHandleType.Pinned);
            IntPtr ptrDims = handleDims.AddrOfPinnedObject();

            // StringToCoTaskMemAnsi converts the text to a null-terminated single-byte string in
            // co-task memory, which must be released with FreeCoTaskMem.
            IntPtr stringData = Marshal.StringToCoTaskMemAnsi(data);
            // Pinning the boxed IntPtr gives ptrData the address of a cell that holds the string
            // pointer, so Write receives a pointer to a pointer, as the string type expects.
            GCHandle handleData = GCHandle.Alloc(stringData, GCHandleType.Pinned);
            IntPtr ptrData = handleData.AddrOfPinnedObject();

            try
            {
                IStgDatatypeCpp stringType = new StgDatatypeCppImpl();
                stringType.SetTypeClass(_ANSSTGDT.kDTString);
                try
                {
                    IStgAttrCpp attribute = node.AddAttribute(name, stringType, 1, ptrDims);
                    try
                    {
                        attribute.Write(ptrData);
                    }
                    finally
                    {
                        attribute.Close();
                    }
                }
                finally
                {
                    stringType.Close();
                }
            }
            finally
            {
                // Handles are freed before the string memory, and the attribute is already closed
                // at this point, so nothing still refers to the copy.
                handleData.Free();
                handleDims.Free();
                Marshal.FreeCoTaskMem(stringData);
            }
        }

        /// <summary>
        /// Reads a dataset into a new array sized by the first extent value. For example, a stackup
        /// saved with 3 keys reads back as a 3-element array. An extent of 0 returns an empty array
        /// without calling Read.
        /// </summary>
        static T[] ReadDataSet<T>(IStgDatasetCpp dataSet)
        {
            // The dimensions pointer is read as raw bytes, and the first 8 bytes become a UInt64
            // in machine byte order through BitConverter.
            IntPtr ptrDims = dataSet.GetDimensions();
            byte[] dims = new byte[8];
            Marshal.Copy(ptrDims, dims, 0, dims.Length);
            UInt64 numDims = BitConverter.ToUInt64(dims, 0);

            // The element type T must match the stored element size, because Read fills the pinned
            // array in place.
            T[] data = new T[numDims];
            if (numDims > 0)
            {
                GCHandle handleData = GCHandle.Alloc(data, GCHandleType.Pinned);
                IntPtr ptrData = handleData.AddrOfPinnedObject();

                try
                {
                    dataSet.Read(ptrData);
                }
                finally
                {
                    handleData.Free();
                }
            }

            return data;
        }

        /// <summary>
        /// Reads an attribute into a new array sized by its first extent value, and closes the
        /// attribute even if reading throws. Every caller takes element [0], so a stored attribute
        /// with extent 0 makes those callers throw IndexOutOfRangeException.
        /// </summary>
        static T[] ReadAttribute<T>(IStgAttributesCpp node, string name)
        {
            IStgAttrCpp attr = node.GetAttribute(name);

            try
            {
                // Same extent decoding as ReadDataSet: the first 8 bytes of the dimensions block
                // are read as a UInt64.
                IntPtr ptrDims = attr.GetDimensions();
                byte[] dims = new byte[8];
                Marshal.Copy(ptrDims, dims, 0, 8);
                UInt64 numDims = BitConverter.ToUInt64(dims, 0);

                T[] data = new T[numDims];
                if (numDims > 0)
                {
                    GCHandle handleData = GCHandle.Alloc(data, GCHandleType.Pinned);
                    IntPtr ptrData = handleData.AddrOfPinnedObject();

                    try
                    {
                        attr.Read(ptrData);
                    }
                    finally
                    {
                        handleData.Free();
                    }
                }
                return data;
            }
            finally
            {
                attr.Close();
            }
        }

        /// <summary>
        /// Reads a string attribute by letting native code write a string pointer into an 8-byte
        /// co-task buffer, then converting the ANSI text at that pointer into a managed string.
        /// </summary>
        static string ReadStringAttribute(IStgAttributesCpp node, string name)
        {
            // Marshal.SizeOf of UInt64 is 8 bytes, enough to hold a pointer on both 32-bit and
            // 64-bit processes.
            IntPtr stringData = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(UInt64)));
            string result;
            try
            {
                IStgAttrCpp attribute = node.GetAttribute(name);
                try
                {
                    attribute.Read(stringData);
                }
                finally
                {
                    attribute.Close();
                }
                // The buffer now holds a pointer to the text. A zero pointer makes PtrToStringAnsi
                // return null, which ReadFabricDelegate treats like empty material text.
                IntPtr value = Marshal.ReadIntPtr(stringData);
                result = Marshal.PtrToStringAnsi(value);
            }
            finally
            {
                // Only the 8-byte pointer cell is released here.
                Marshal.FreeCoTaskMem(stringData);
            }
            return result;
        }

        /// <summary>
        /// Sums the lengths of the given strings. For example, "ab" and "cde" give 5, an empty
        /// sequence gives 0, and a null entry throws NullReferenceException.
        /// </summary>
        static UInt64 NamesLength(IEnumerable<String> names)
        {
            UInt64 result = 0;
            foreach (var name in names)
            {
                result += (UInt64)name.Length;
            }
            return result;
        }

        /// <summary>
        /// Pools a fabric by value. Every entry that Fabric.Equals matches is collected. With no
        /// match, the argument is appended and returned. With matches that the argument is not
        /// among, the first match gains one reference and is returned. With the argument among
        /// several matches, the argument loses one reference and the first remaining match gains
        /// one. With the argument as the only match, its count is raised from 0 to 1 when needed.
        /// </summary>
        private Fabric UpdateList(Fabric modifiedFabric)
        {
            if (modifiedFabric == null)
                throw new ArgumentNullException();

            Predicate<Fabric> match = (Fabric fabric) =>
            {
                return Fabric.Equals(modifiedFabric, fabric);
            };

            // FindAll returns a new list, so removing from it below does not change the pool. The
            // pool itself is changed only through RemoveFabric.
            List<Fabric> foundFabrics = fabrics.FindAll(match);

            if (foundFabrics.Count > 0)
            {
                if (foundFabrics.Contains(modifiedFabric))
                {
                    // Merge case. For example, the edited fabric B (count 1) matches pooled A
                    // (count 2): RemoveFabric takes B to 0 and out of the pool, and A goes to 3
                    // and is returned.
                    if (foundFabrics.Count > 1)
                    {
                        RemoveFabric(modifiedFabric);
                        foundFabrics.Remove(modifiedFabric);
                        foundFabrics[0].InstanceCount += 1;
                    }
                    else if (foundFabrics[0].InstanceCount == 0)
                        foundFabrics[0].InstanceCount += 1;
                }
                else
                {
                    // Covers a newly built fabric that equals a pooled one, such as from
                    // AddFabric: the pooled fabric takes the new reference and the new object is
                    // not added.
                    foundFabrics[0].InstanceCount += 1;
                }
                return foundFabrics[0];
            }

            // Reached only when nothing matched. The argument keeps the count it already had.
            fabrics.Add(modifiedFabric);
            return modifiedFabric;
        }

        /// <summary>
        /// Same decision rule as the fabric overload, applied to the stackup pool, with
        /// LayerCollection.Equals deciding which stackups match.
        /// </summary>
        private Stackup UpdateList(Stackup modifiedStackup)
        {
            if (modifiedStackup == null)
                throw new ArgumentNullException();

            Predicate<Stackup> match = (Stackup stackup) =>
            {
                return LayerCollection.Equals(modifiedStackup, stackup);
            };

            List<Stackup> foundStackups = stackups.FindAll(match);

            if (foundStackups.Count > 0)
            {
                if (foundStackups.Contains(modifiedStackup))
                {
                    if (foundStackups.Count > 1)
                    {
                        RemoveStackup(modifiedStackup);
                        foundStackups.Remove(modifiedStackup);
                        foundStackups[0].InstanceCount += 1;
                    }
                    else if (foundStackups[0].InstanceCount == 0)
                        foundStackups[0].InstanceCount += 1;
                }
                else
                {
                    foundStackups[0].InstanceCount += 1;
                }
                return foundStackups[0];
            }

            stackups.Add(modifiedStackup);
            return modifiedStackup;
        }

        /// <summary>
        /// Same decision rule applied to the laminate pool, with LayerCollection.Equals deciding
        /// which laminates match. A merge releases the edited laminate through RemoveLaminate.
        /// </summary>
        private Laminate UpdateList(Laminate modifiedLaminate)
        {
            if (modifiedLaminate == null)
                throw new ArgumentNullException();

            Predicate<Laminate> match = (Laminate laminate) =>
            {
                return LayerCollection.Equals(modifiedLaminate, laminate);
            };

            List<Laminate> foundLaminates = laminates.FindAll(match);

            if (foundLaminates.Count > 0)
            {
                if (foundLaminates.Contains(modifiedLaminate))
                {
                    if (foundLaminates.Count > 1)
                    {
                        RemoveLaminate(modifiedLaminate);
                        foundLaminates.Remove(modifiedLaminate);
                        foundLaminates[0].InstanceCount += 1;
                    }
                    else if (foundLaminates[0].InstanceCount == 0)
                        foundLaminates[0].InstanceCount += 1;
                }
                else
                {
                    foundLaminates[0].InstanceCount += 1;
                }
                return foundLaminates[0];
            }

            laminates.Add(modifiedLaminate);
            return modifiedLaminate;
        }

        /// <summary>
        /// Same decision rule applied to the fabric layer pool, using FabricLayer.Equals. A merge
        /// releases the edited layer through RemoveLayer(FabricLayer).
        /// </summary>
        private FabricLayer UpdateList(FabricLayer modifiedFabricLayer)
        {
            if (modifiedFabricLayer == null)
                throw new ArgumentNullException();

            Predicate<FabricLayer> match = (FabricLayer fabricLayer) =>
            {
                return FabricLayer.Equals(modifiedFabricLayer, fabricLayer);
            };

            List<FabricLayer> foundFabricLayers = fabricLayers.FindAll(match);

            if (foundFabricLayers.Count > 0)
            {
                if (foundFabricLayers.Contains(modifiedFabricLayer))
                {
                    if (foundFabricLayers.Count > 1)
                    {
                        RemoveLayer(modifiedFabricLayer);
                        foundFabricLayers.Remove(modifiedFabricLayer);
                        foundFabricLayers[0].InstanceCount += 1;
                    }
                    else if (foundFabricLayers[0].InstanceCount == 0)
                        foundFabricLayers[0].InstanceCount += 1;
                }
                else
                {
                    foundFabricLayers[0].InstanceCount += 1;
                }
                return foundFabricLayers[0];
            }

            fabricLayers.Add(modifiedFabricLayer);
            return modifiedFabricLayer;
        }

        /// <summary>
        /// Same decision rule applied to the stackup layer pool, using LayeredSectionObject.Equals
        /// to find matches.
        /// </summary>
        private StackupLayer UpdateList(StackupLayer modifiedStackupLayer)
        {
            if (modifiedStackupLayer == null)
                throw new ArgumentNullException();

            Predicate<StackupLayer> match = (StackupLayer stackupLayer) =>
            {
                return LayeredSectionObject.Equals(modifiedStackupLayer, stackupLayer);
            };

            List<StackupLayer> foundStackupLayers = stackupLayers.FindAll(match);

            if (foundStackupLayers.Count > 0)
            {
                if (foundStackupLayers.Contains(modifiedStackupLayer))
                {
                    if (foundStackupLayers.Count > 1)
                    {
                        // The edited layer is released through RemoveStackupLayer, which follows
                        // the same rule as RemoveLayer(StackupLayer).
                        RemoveStackupLayer(modifiedStackupLayer);
                        foundStackupLayers.Remove(modifiedStackupLayer);
                        foundStackupLayers[0].InstanceCount += 1;
                    }
                    else if (foundStackupLayers[0].InstanceCount == 0)
                        foundStackupLayers[0].InstanceCount += 1;
                }
                else
                {
                    foundStackupLayers[0].InstanceCount += 1;
                }
                return foundStackupLayers[0];
            }

            stackupLayers.Add(modifiedStackupLayer);
            return modifiedStackupLayer;
        }

        /// <summary>
        /// Same decision rule applied to the laminate layer pool, using
        /// LayeredSectionObject.Equals. A merge releases the edited layer through
        /// RemoveLayer(LaminateLayer).
        /// </summary>
        private LaminateLayer UpdateList(LaminateLayer modifiedLaminateLayer)
        {
            if (modifiedLaminateLayer == null)
                throw new ArgumentNullException();

            Predicate<LaminateLayer> match = (LaminateLayer laminateLayer) =>
            {
                return LayeredSectionObject.Equals(modifiedLaminateLayer, laminateLayer);
            };

            List<LaminateLayer> foundLaminateLayers = laminateLayers.FindAll(match);

            if (foundLaminateLayers.Count > 0)
            {
                if (foundLaminateLayers.Contains(modifiedLaminateLayer))
                {
                    if (foundLaminateLayers.Count > 1)
                    {
                        RemoveLayer(modifiedLaminateLayer);
                        foundLaminateLayers.Remove(modifiedLaminateLayer);
                        foundLaminateLayers[0].InstanceCount += 1;
                    }
                    else if (foundLaminateLayers[0].InstanceCount == 0)
                        foundLaminateLayers[0].InstanceCount += 1;
                }
                else
                {
                    foundLaminateLayers[0].InstanceCount += 1;
                }
                return foundLaminateLayers[0];
            }

            laminateLayers.Add(modifiedLaminateLayer);
            return modifiedLaminateLayer;
        }

        /// <summary>
        /// Accepts indexes from 0 through Count, both inclusive, because Count is a valid insert
        /// position. For example, with Count 3, index 3 passes, while 4 and -1 throw
        /// IndexOutOfRangeException.
        /// </summary>
        private static void ValidateIndex(LayerCollection collection, int index)
        {
            if (index < 0 || index > collection.Count)
            {
                var message = string.Format("Index {0} is out of the range : {1} - {2}", index, 0, collection.Count);
                throw new IndexOutOfRangeException(message);
            }
        }

        /// <summary>
        /// Opens the named subgroup and passes each dataset, from startIndex to the end, to the
        /// delegate together with the shared parameter. The delegate's return value is ignored.
        /// startIndex is a ref, so the caller sees how far the walk got. After an exception it
        /// still holds the index of the failing dataset.
        /// </summary>
        private static void IterateGroup(IStgGroupCpp root, string name, IterateDelegate iterateDelegate, object parameter, ref int startIndex)
        {
            IStgGroupCpp storageRoot = root.GetGroup(name);

            try
            {
                IStgDatasetListCpp dataSetList = storageRoot.GetDatasetList();
                // The list length is converted to ulong and then to Int64, so the loop compares
                // against it as a signed 64-bit value.
                while (startIndex < (Int64)(ulong)dataSetList.Length)
                {
                    // The index is narrowed to uint for GetItem. It stays below the list length
                    // checked in the loop condition.
                    IStgDatasetCpp dataSet = dataSetList.GetItem((uint)startIndex);
                    try
                    {
                        iterateDelegate(dataSet, parameter);
                    }
                    finally
                    {
                        // Each dataset is closed after its delegate runs, even when the delegate
                        // throws. Delegates therefore must read everything they need, including
                        // GetAddress, before returning.
                        dataSet.Close();
                    }
                    // The position advances only after a dataset has been handled, so a failure
                    // leaves startIndex on that dataset.
                    ++startIndex;
                }
            }
            finally
            {
                storageRoot.Close();
            }
        }

        /// <summary>
        /// The per-dataset callback used by IterateGroup. parameter carries the output dictionary
        /// for the kind being loaded, and every reader shown here returns 0.
        /// </summary>
        private delegate int IterateDelegate(IStgDatasetCpp dataSet, object parameter);
    }
}
