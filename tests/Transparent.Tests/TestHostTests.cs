/*
 * Tests for TestHost_Orchestration's static entry points, read through the static message builder
 * they write to.
 */
using System.Text;

using Xunit;

using Transparent.Test.Orchestration;

namespace Transparent.Tests
{
	public class TestHostTests
	{
		[Fact]
		public void TestMappingCopiesTheModelOntoTheCustomerAndTheCachedCommandDoesAgain()
		{
			// Static state carries over between tests, so the message builder, cached command and
			// decorator are reset first.
			TestHost_Orchestration.message = new StringBuilder();
			TestHost_Orchestration._cmd = null;
			TestHost_Orchestration._decorator = null;

			TestHost_Orchestration.TestMapping();
			string first = TestHost_Orchestration.message.ToString();

			// Only the message is reset, so the second call reuses the cached command; its output
			// shows the names with " - Round #2".
			TestHost_Orchestration.message = new StringBuilder();
			TestHost_Orchestration.TestMapping();
			string cached = TestHost_Orchestration.message.ToString();

			Assert.Contains("<Trace level='Verbose'>Name -&gt; Description = JOHN DOE</Trace>", first);
			Assert.Contains("<Item id='o2'>EMPTY EMPTY EMPTY EMPTY DEFAULT EMPTY</Item></Initial>", first);
			// [^<]+ matches the date text, which depends on the current culture.
			Assert.Matches("<Item id='o2'>JOHN DOE 25 [^<]+ 1000 DEFAULT JOHN DOE</Item></Final>", first);
			Assert.Matches("<Item id='o2'>JOHN DOE - Round #2 25 [^<]+ 1000 DEFAULT JOHN DOE - Round #2</Item></Final>", cached);
		}

		[Fact]
		public void TestTrapReportsTheConstraintsAndRunsTheCommand()
		{
			TestHost_Orchestration.message = new StringBuilder();

			TestHost_Orchestration.TestTrap();
			string message = TestHost_Orchestration.message.ToString();

			Assert.Contains("<Constraint name='EntryAction' satisfied='True' /><Constraint name='Sender' satisfied='True' /><Constraint name='EventArgs' satisfied='True' /></ConstraintActivity>", message);
			Assert.Contains("<CommandType>Transparent.Orchestration.Trap.CommandTrap`1[Transparent.Orchestration.Trap.SpecificationTrap`1[System.EventArgs]]</CommandType>", message);
			// Splitting on <message> gives one more piece than there are occurrences, so this
			// asserts exactly three.
			Assert.Equal(3, message.Split(new string[] { "<message>" }, System.StringSplitOptions.None).Length - 1);
			Assert.DoesNotContain("Bad!", message);
		}
	}
}
