using System.Threading;
using Minotec.BenchmarkUtility;
using Xunit;

namespace Tests
{
    public class TimerTests
    {
        [Fact]
        public void MeasuresTheIntervalBetweenStartAndStop()
        {
            ITimer timer = BenchmarkUtilityFactory.CreateTimer();
            timer.Start();
            Thread.Sleep(200);
            timer.Stop();
            Assert.InRange(timer.Elapsed(), 190, 1000);
        }
    }
}
