/*
 * Two checks of the test utilities. The first checks that CoreAddinUnitTestInitializer gives a
 * current session that holds the schematic and parameter add-ins and an empty project. The second
 * checks that a World runs its Given, When and Then steps in the order they are called, and that
 * when it is disposed it undoes the Whens and then the Givens, newest first. The step classes
 * record what they do in the shared static Steps list, which the second test clears first and
 * compares whole at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.UnitTestUtilities;
using Melmedex.Addins.Infrastructure.UnitTestUtilities.BehaviorDrivenDesign;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Framework;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;
using Xunit;

namespace Melmedex.Tests.P002
{
    public class UnitTestUtilitiesTests
    {
        [Fact]
        public void TheInitializerLoadsTheSchematicAndParameterAddinsIntoAResetProject()
        {
            using (CoreAddinUnitTestInitializer initializer = new CoreAddinUnitTestInitializer())
            {
                Session session = Session.Current;
                Assert.Contains(session.Addins, a => a is ProjectSchematicAddin);
                Assert.Contains(session.Addins, a => a is ParameterManagerAddin);
                // A reset project holds no containers, so any container found here would have come
                // from an earlier test.
                Assert.Empty(session.Project.GetContainers());
                // The schematic's commands are registered, so its model types are usable.
                Assert.NotNull(session.CommandManager.FindCommandType("Schematic.CreateSystemFromTemplate"));
            }
        }

        /// <summary>
        /// Static because the step objects are created and held by the World, not by the test; the
        /// list outlives each test, so a test that reads it must clear it first.
        /// </summary>
        private static readonly List<string> Steps = new List<string>();

        public class GivenA : Given
        {
            public override void Setup(World world) { Steps.Add("given A"); }
            protected override void Dispose(bool disposing) { Steps.Add("undo given A"); }
        }

        public class GivenB : Given
        {
            public override void Setup(World world) { Steps.Add("given B"); }
            protected override void Dispose(bool disposing) { Steps.Add("undo given B"); }
        }

        public class WhenC : When
        {
            public override void Occurs(World world) { Steps.Add("when C"); }
            protected override void Dispose(bool disposing) { Steps.Add("undo when C"); }
        }

        public class ThenD : Then
        {
            /// <summary>
            /// Records "no B" when the world cannot hand back the GivenB it set up, so the expected
            /// "then D" shows that Givens stay reachable from later steps.
            /// </summary>
            public override void VerifyThat(World world) { Steps.Add(world.GetGiven<GivenB>() != null ? "then D" : "no B"); }
        }

        [Fact]
        public void AWorldRunsItsStepsAndUndoesWhensThenGivensNewestFirst()
        {
            Steps.Clear();
            using (World world = new World())
            {
                world.Given<GivenA>();
                world.Given<GivenB>();
                world.When<WhenC>();
                world.Then<ThenD>();
                // Giving the same Given twice throws, and the expected list holds only one "given
                // A", so the refused step is never set up.
                Assert.Throws<System.InvalidOperationException>(() => world.Given<GivenA>());
            }

            // ThenD overrides no Dispose, so it adds no undo entry; the When is undone before
            // either Given, and B before A.
            Assert.Equal(new[] { "given A", "given B", "when C", "then D", "undo when C", "undo given B", "undo given A" }, Steps);
        }
    }
}
