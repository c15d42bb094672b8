using System.Linq;
using Xunit;

namespace TelvoTix.Tests
{
    public class StudioTests
    {
        [Fact]
        public void StartWithProjectPathShowsItsPrograms()
        {
            Assert.NotNull(Studio.Form);
            Assert.Contains("Sample/Ladder Programs/Main", Studio.StartupTree);
        }
    }
}
