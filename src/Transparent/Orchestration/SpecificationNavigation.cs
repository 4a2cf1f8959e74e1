/*
 * Wraps the list of items an Exploder walks; the reference is kept, so changes to the list show
 * through Content.
 */
using System.Collections;

namespace Transparent.Orchestration
{
	public class SpecificationNavigation
	{
		private IList _content;

		public SpecificationNavigation(IList content)
		{
			_content = content;
		}

		public IList Content
		{
			get { return _content; }
		}
	}
}
