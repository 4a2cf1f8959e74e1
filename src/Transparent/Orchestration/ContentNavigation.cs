/*
 * Delegate and interface types for content navigation. The chain delegate carries control-flow
 * arguments, the read-only delegate gets the item by value, and the ref delegate may replace the
 * item.
 */
using System;

namespace Transparent.Orchestration
{
	public delegate void ContentNavigationChainDelegate(IContentNavigator navigator, object sender, ControlFlowEventArgs e);

	public delegate void ContentNavigationReadOnlyDelegate(IContentNavigator navigator, object sender);

	public delegate void ContentNavigationDelegate(IContentNavigator navigator, ref object sender);

	public class ControlFlowEventArgs : EventArgs
	{
	}

	public interface IContentNavigator
	{
		void Execute();
	}
}
