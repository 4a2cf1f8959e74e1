/*
 * Checks that a trap with a null sender fails validation and that its CommandTrap never calls the
 * handler. It also checks that the report still lists all three constraints.
 */
using System;

using Xunit;

using Transparent.Orchestration.Trap;

namespace Transparent.Tests
{
	public class TrapTests
	{
		[Fact]
		public void TrapWithoutSenderIsInvalidAndItsCommandDoesNotCallTheHandler()
		{
			int calls = 0;
			EventHandler<EventArgs> handler = delegate(object sender, EventArgs e) { calls++; };
			SpecificationTrap<EventArgs> spec = new SpecificationTrap<EventArgs>(handler, null, new EventArgs());

			Assert.False(spec.IsValid());

			// Execute re-runs IsValid and adds a second set of records; Contains still finds the
			// first set.
			new CommandTrap<SpecificationTrap<EventArgs>>(spec).Execute();

			Assert.Equal(0, calls);
			Assert.Contains("<Constraint name='EntryAction' satisfied='True' /><Constraint name='Sender' satisfied='False' /><Constraint name='EventArgs' satisfied='True' />",
				new SpecificationReporter(spec).ConstraintActivityAsXml());
		}
	}
}
