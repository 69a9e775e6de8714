/*
 * Tests build layered-section objects through a manager that shares equal objects, then round-trip
 * them through structured storage. Fabrics become layers at an angle, and layers form a stackup
 * with a symmetry and a layup order. A stackup can itself be a laminate layer beside a plain
 * fabric layer. After a save and a load into a fresh manager, the root is the laminate, and one
 * fabric layer object is reached both directly and through the stackup. The second test checks
 * that an equal fabric added twice is one instance counted twice, and that SetThickness copies a
 * shared fabric but edits one with a single user in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.LayeredSection;
using Melmedex.EngineeringData.LayeredSection.Base;
using Melmedex.EngineeringData.LayeredSection.Interfaces;
using Melviren.StructuredStorage;
using Xunit;

namespace Melmedex.Tests.P033
{
    /// <summary>Job (f): fabrics, layers, stackups and laminates built, saved to storage and loaded back.</summary>
    public class LayeredSectionTests
    {
        /// <summary>
        /// The material ids are random and fixed for the class, so only their identity is compared.
        /// </summary>
        private static readonly Guid Carbon = Guid.NewGuid();
        private static readonly Guid Glass = Guid.NewGuid();

        [Fact]
        public void SavesAndLoadsLaminateOfFabricAndStackupLayers()
        {
            var manager = new LayeredSectionObjectsManager();
            Fabric carbon = manager.AddFabric(Carbon, new DatumClass(0.25, "mm"));
            Fabric glass = manager.AddFabric(Glass, new DatumClass(0.1, "mm"));
            FabricLayer at0 = manager.AddLayer(carbon, new DatumClass(0, "degree"));
            FabricLayer at45 = manager.AddLayer(glass, new DatumClass(45, "degree"));
            Stackup stackup = manager.AddStackup(new List<IFabricLayer> { at0, at45 }, Symmetry.Even, Layup.TopDown);
            StackupLayer stackupLayer = manager.AddLayer(stackup, new DatumClass(90, "degree"));
            // The laminate is added last and becomes the object GetRoot returns after loading.
            manager.AddLaminate(new List<IStackupLayer> { at0, stackupLayer }, Symmetry.None, Layup.BottomUp);

            // Save and Load use the same storage object, so no file is involved.
            IStgGroupCpp storage = new StgGroupCppImpl();
            manager.Save(storage);
            var loaded = new LayeredSectionObjectsManager();
            loaded.Load(storage);

            Laminate laminate = (Laminate)loaded.GetRoot();
            Assert.Equal(Layup.BottomUp, laminate.LayupSequence);
            List<IStackupLayer> layers = laminate.Layers.ToList();
            Assert.Equal(2, layers.Count);
            FabricLayer first = (FabricLayer)layers[0];
            Assert.Equal(Carbon, first.Material.MaterialId);
            Assert.Equal(0.25, first.Material.Thickness.Value);
            Assert.Equal("mm", first.Material.Thickness.Unit);
            StackupLayer second = (StackupLayer)layers[1];
            Assert.Equal(90, second.Angle.Value);
            Assert.Equal(Symmetry.Even, second.Material.LayupSymmetry);
            List<IFabricLayer> plies = second.Material.Layers.ToList();
            // Assert.Same shows that the fabric layer used both in the laminate and in the stackup
            // is still one shared object after loading.
            Assert.Same(first, plies[0]);
            Assert.Equal(Glass, plies[1].Material.MaterialId);
            Assert.Equal(45, plies[1].Angle.Value);
        }

        [Fact]
        public void EqualObjectsAreSharedAndChangedOnlyAsCopies()
        {
            var manager = new LayeredSectionObjectsManager();
            Fabric first = manager.AddFabric(Carbon, new DatumClass(0.25, "mm"));
            Fabric second = manager.AddFabric(Carbon, new DatumClass(0.25, "mm"));
            Assert.Same(first, second);
            // InstanceCount is 2 because both AddFabric calls had the same id and thickness.
            Assert.Equal(2, first.InstanceCount);

            // A shared fabric is not changed in place: the caller gets a new one.
            Fabric changed = second;
            // The ref parameter lets SetThickness swap in a new fabric for the caller, and it
            // returns true because the thickness changed.
            Assert.True(manager.SetThickness(ref changed, new DatumClass(0.5, "mm")));
            Assert.NotSame(first, changed);
            Assert.Equal(0.25, first.Thickness.Value);
            Assert.Equal(0.5, changed.Thickness.Value);

            // A fabric with one user is changed in place; back to an equal one, it merges with it.
            Assert.True(manager.SetThickness(ref changed, new DatumClass(0.25, "mm")));
            // Set back to 0.25 mm, the copy equals the first fabric again and is merged into it,
            // so the reference now points at that fabric.
            Assert.Same(first, changed);
        }
    }
}
