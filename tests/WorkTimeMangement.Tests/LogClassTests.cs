/*
 * Checks that LogClass measures the time between StartTimer and EndTimer, and that Write adds a
 * line, read back through FormTests.Log.
 */
using System;
using System.Threading;
using Xunit;

public class LogClassTests
{
	[Fact]
	public void WriteAppendsToTheLogFileAndTheTimerMeasuresADuration()
	{
		LogClass.StartTimer();
		Thread.Sleep(50);
		LogClass.EndTimer();
		Assert.InRange(TimeSpan.Parse(LogClass.LogDurationStr), TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(10));
		LogClass.Write("a line of the log test");
		Assert.Contains(": a line of the log test", FormTests.Log());
	}
}
