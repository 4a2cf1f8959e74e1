/*
 * Specification that checks that an event handler, a sender and event arguments are all non-null.
 * When invoked, it calls the handler with the sender and arguments. Its context records the type
 * CommandTrap<SpecificationTrap<T>>.
 */
using System;

namespace Transparent.Orchestration.Trap
{
	public class SpecificationTrap<T> : Specification where T : EventArgs
	{
		private EventHandler<T> _entryAction;
		private object _sender;
		private T _eventArgs;
		private SpecificationContext _context;

		public SpecificationTrap(EventHandler<T> entryAction, object sender, T eventArgs)
		{
			_entryAction = entryAction;
			_sender = sender;
			_eventArgs = eventArgs;
			// For T = EventArgs, this type prints as
			// CommandTrap`1[SpecificationTrap`1[System.EventArgs]], with namespaces.
			_context = new SpecificationContext(new SpecificationDescriptor(typeof(CommandTrap<SpecificationTrap<T>>)));
		}

		#region .. Properties
		public object Sender
		{
			get { return _sender; }
		}

		public T EventArgs
		{
			get { return _eventArgs; }
		}

		public SpecificationContext Context
		{
			get { return _context; }
		}
		#endregion

		public override bool IsValid()
		{
			bool valid = Evaluate("EntryAction", _entryAction != null);

			// Evaluate runs before the &&, so every constraint is recorded even after one fails. A
			// null sender gives EntryAction True, Sender False, EventArgs True, and IsValid
			// returns false.
			valid = Evaluate("Sender", _sender != null) && valid;
			valid = Evaluate("EventArgs", _eventArgs != null) && valid;

			return valid;
		}

		public override void Invoke()
		{
			_entryAction(_sender, _eventArgs);
		}
	}

	public class SpecificationContext
	{
		private SpecificationDescriptor _descriptor;

		public SpecificationContext(SpecificationDescriptor descriptor)
		{
			_descriptor = descriptor;
		}

		public SpecificationDescriptor Descriptor
		{
			get { return _descriptor; }
		}
	}

	public class SpecificationDescriptor
	{
		private Type _type;

		public SpecificationDescriptor(Type type)
		{
			_type = type;
		}

		public Type Type
		{
			get { return _type; }
		}
	}
}
