namespace GalneVia.Tests
{
	using Xunit;

	public class RefusalTests
	{
		[Fact]
		public void JobStarIsRefusedBeforeAnyCall()
		{
			Host host = Host.Run("*", "x", "http://127.0.0.1:1/");

			Assert.Equal(99, host.ExitCode);
			Assert.Contains("Error: Parent process must be SWOX. Cannot run GalneVia.\tExitCode: 99", host.Results);
		}
	}
}
