/*
 * Base for checks that record each named constraint result, in evaluation order, into
 * ConstraintActivity. Subclasses call Evaluate inside IsValid and supply Invoke.
 */
using System.Collections.Generic;

namespace Transparent.Orchestration.Trap
{
	public abstract class Specification
	{
		private List<KeyValuePair<string, bool>> _constraintActivity = new List<KeyValuePair<string, bool>>();

		/// <summary>
		/// Returns the live list, so callers see records added later and can change the list.
		/// </summary>
		public IList<KeyValuePair<string, bool>> ConstraintActivity
		{
			get { return _constraintActivity; }
		}

		protected bool Evaluate(string constraint, bool satisfied)
		{
			_constraintActivity.Add(new KeyValuePair<string, bool>(constraint, satisfied));

			return satisfied;
		}

		public abstract bool IsValid();

		public abstract void Invoke();
	}
}
