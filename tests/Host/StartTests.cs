using Xunit;

namespace Melmedex.Tests.Host
{
    public class StartTests
    {
        [Fact]
        public void StartRunsWithoutJournal()
        {
            Assert.Equal(0, Melmedex.Host.Program.Main(new string[0]));
        }
    }
}
