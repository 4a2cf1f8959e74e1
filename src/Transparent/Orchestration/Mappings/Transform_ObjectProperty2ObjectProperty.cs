/*
 * Copies one value by reflection. It reads the named public instance property of the model, sets
 * the named property of the view to that value and returns it. IgnoreCase loosens both lookups.
 */
using System.Reflection;

namespace Transparent.Orchestration.Mappings
{
	public class Transform_ObjectProperty2ObjectProperty
	{
		public virtual object Transform(object model, string modelMember, object view, string viewMember, bool ignoreCase)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;

			if(ignoreCase)
			{
				flags |= BindingFlags.IgnoreCase;
			}

			object value = model.GetType().InvokeMember(
				modelMember, flags | BindingFlags.GetProperty, null, model, null);

			view.GetType().InvokeMember(
				viewMember, flags | BindingFlags.SetProperty, null, view, new object[] { value });

			return value;
		}
	}
}
