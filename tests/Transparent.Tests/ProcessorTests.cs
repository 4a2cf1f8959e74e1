/*
 * Checks the Processor filter: level against threshold, Off blocking everything, debug letting
 * everything through, and escaping of messages.
 */
using System.Text;
using System.Diagnostics;

using Xunit;

using Transparent.Orchestration;
using Transparent.Test.Orchestration;

namespace Transparent.Tests
{
	public class ProcessorTests
	{
		[Fact]
		public void WarningReachesTheLogAtWarningNotAtOffAndAlwaysWhenDebug()
		{
			MappedCustomerModel model = new MappedCustomerModel();
			Processor warning = new Processor(model, new StringBuilder(), false, TraceLevel.Warning);
			Processor off = new Processor(model, new StringBuilder(), false, TraceLevel.Off);
			// Debug with a threshold of Off still logs the Warning message.
			Processor debug = new Processor(model, new StringBuilder(), true, TraceLevel.Off);

			warning.Trace(TraceLevel.Warning, "a < b");
			// Info is above the Warning threshold, so only the first call writes, and "a < b" is
			// logged as a &lt; b.
			warning.Trace(TraceLevel.Info, "not at Warning");
			off.Trace(TraceLevel.Warning, "a < b");
			debug.Trace(TraceLevel.Warning, "a < b");

			Assert.Equal("<Trace level='Warning'>a &lt; b</Trace>", warning.Log);
			Assert.Equal("", off.Log);
			Assert.Equal("<Trace level='Warning'>a &lt; b</Trace>", debug.Log);
		}
	}
}
