/*
 * Renders a specification's recorded constraints as XML. The root element is named after the
 * specification's runtime type, and each record becomes one self-closing Constraint element with
 * satisfied written as True or False.
 */
using System.Text;
using System.Collections.Generic;

namespace Transparent.Orchestration.Trap
{
	public class SpecificationReporter
	{
		private Specification _specification;

		public SpecificationReporter(Specification specification)
		{
			_specification = specification;
		}

		public string ConstraintActivityAsXml()
		{
			StringBuilder xml = new StringBuilder();

			xml.AppendFormat("<ConstraintActivity specification='{0}'>", _specification.GetType());

			foreach(KeyValuePair<string, bool> constraint in _specification.ConstraintActivity)
			{
				xml.AppendFormat("<Constraint name='{0}' satisfied='{1}' />", constraint.Key, constraint.Value);
			}

			xml.Append("</ConstraintActivity>");

			return xml.ToString();
		}
	}
}
