/*
 * Tests for Exploder: the order of its events, and how handler replacements reach writable and
 * read-only lists.
 */
using System.Collections;
using System.Collections.Generic;

using Xunit;

using Transparent.Orchestration;
using Transparent.Test.Orchestration;

namespace Transparent.Tests
{
	public class ExploderTests
	{
		[Fact]
		public void EventsRunInOrderWithTheModelOnTheChain()
		{
			MappedCustomerModel model = new MappedCustomerModel();
			List<string> events = new List<string>();
			Exploder exploder = new Exploder(model, "test", new SpecificationNavigation(new string[] { "a", "b" }));

			// The chain handlers log whether the sender is the model itself; the per-item handlers
			// log the item.
			exploder.BeforeNavigateContentChain += delegate(IContentNavigator n, object s, ControlFlowEventArgs e) { events.Add("chain " + (s == model)); };
			exploder.BeforeNavigateContent += delegate(IContentNavigator n, object s) { events.Add("before " + s); };
			exploder.OnNavigateReadOnlyContent += delegate(IContentNavigator n, object s) { events.Add("read " + s); };
			exploder.OnNavigateContent += delegate(IContentNavigator n, ref object s) { events.Add("write " + s); };
			exploder.AfterNavigateContent += delegate(IContentNavigator n, object s) { events.Add("after " + s); };
			exploder.AfterNavigateContentChain += delegate(IContentNavigator n, object s) { events.Add("end " + (s == model)); };

			exploder.Execute();

			// Expected order for two items: chain start, then before, read, write and after for a,
			// the same for b, then chain end.
			Assert.Equal(new string[] { "chain True", "before a", "read a", "write a", "after a", "before b", "read b", "write b", "after b", "end True" }, events.ToArray());
		}

		[Fact]
		public void WritableContentTakesTheHandlersValueAndReadOnlyContentStays()
		{
			string[] items = new string[] { "a", "b" };
			// The ArrayList wrapper reports IsReadOnly, so Exploder skips the write-back for it,
			// while the array takes each handler's value.
			IList readOnly = ArrayList.ReadOnly(new ArrayList(new string[] { "a", "b" }));

			foreach(IList list in new IList[] { items, readOnly })
			{
				Exploder exploder = new Exploder(new MappedCustomerModel(), "test", new SpecificationNavigation(list));

				// Appends an exclamation mark through the ref parameter, so "a" becomes "a!" where
				// the list is writable.
				exploder.OnNavigateContent += delegate(IContentNavigator n, ref object s) { s = s + "!"; };
				exploder.Execute();
			}

			Assert.Equal(new string[] { "a!", "b!" }, items);
			Assert.Equal(new object[] { "a", "b" }, new ArrayList(readOnly).ToArray());
		}
	}
}
