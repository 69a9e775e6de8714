using System.IO;
using Xunit;

namespace Melmedex.Tests.P096
{
    public class InputFileTests
    {
        [Fact]
        public void BeforeTheSolveTheDeckOfTheModelIsWritten()
        {
            using (var model = new LSDynaModel())
            {
                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                Assert.Equal("*KEYWORD", deck[1]);
                Assert.Equal("*END", deck[deck.Length - 1]);
                // The end time of the solver's step controls.
                int termination = System.Array.IndexOf(deck, "*CONTROL_TERMINATION");
                Assert.StartsWith("     0.001", deck[termination + 2]);
                // The body is a part; its nodes and its element are written.
                int nodes = System.Array.IndexOf(deck, "*NODE");
                Assert.Equal("       3      0.00000000      1.00000000      0.00000000", deck[nodes + 3].TrimEnd());
                int elements = System.Array.IndexOf(deck, "*ELEMENT_SOLID");
                Assert.Equal("       1       1", deck[elements + 1]);
                Assert.Equal("       1       2       3       4       5       6       7       9      10       8", deck[elements + 2]);
                Assert.True(File.Exists(Path.Combine(model.WorkingDir, "part.definition")));
            }
        }
    }
}
