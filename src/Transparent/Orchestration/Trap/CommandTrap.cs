/*
 * Runs a specification's action only when its validity check passes. Each Execute re-runs the
 * check and so adds new constraint records.
 */
namespace Transparent.Orchestration.Trap
{
	public class CommandTrap<T> where T : Specification
	{
		private T _specification;

		public CommandTrap(T specification)
		{
			_specification = specification;
		}

		public T Specification
		{
			get { return _specification; }
		}

		public void Execute()
		{
			if(_specification.IsValid())
			{
				_specification.Invoke();
			}
		}
	}
}
