using Core.Model;
using Xunit;

namespace Client.Tests
{
    public class StepTests
    {
        [Fact]
        public void EngineNameParsesToItsMember()
        {
            Assert.Equal(TranslateEngineType.Google, "Google".ToTranslateEngineType());
        }
    }
}
