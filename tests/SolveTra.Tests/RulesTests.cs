using SolveTra.Common;
using Xunit;

namespace SolveTra.Tests
{
    public class RulesTests
    {
        [Fact]
        public void FormatSecondsGivesHoursMinutesSeconds()
        {
            Assert.Equal("01:02:03", AppConfig.FormatSeconds(3723));
        }
    }
}
