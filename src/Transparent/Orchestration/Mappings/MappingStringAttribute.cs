/*
 * Attribute, repeatable on classes and properties, that declares pairs of model and view member
 * names to copy. It also names the transform type to use, an optional tag for filtering, and
 * whether member lookup ignores case.
 */
using System;

namespace Transparent.Orchestration.Mappings
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
	public class MappingStringAttribute : Attribute
	{
		private string _tag;
		private string[] _modelMembers;
		private string[] _viewMembers;
		private Type _transformType;
		private bool _ignoreCase;

		public MappingStringAttribute(string tag, string delimiter, string modelMembers, string viewMembers, Type transformType, bool ignoreCase)
		{
			// A null delimiter falls back to a pipe. Splitting keeps empty entries, so "Name|Age"
			// gives ["Name", "Age"], which pairs with the view list by index.
			string[] separator = new string[] { delimiter == null ? "|" : delimiter };

			_tag = tag;
			_modelMembers = modelMembers.Split(separator, StringSplitOptions.None);
			_viewMembers = viewMembers.Split(separator, StringSplitOptions.None);
			_transformType = transformType;
			_ignoreCase = ignoreCase;
		}

		#region .. Properties
		public string Tag
		{
			get { return _tag; }
		}

		public string[] ModelMembers
		{
			get { return _modelMembers; }
		}

		public string[] ViewMembers
		{
			get { return _viewMembers; }
		}

		public Type TransformType
		{
			get { return _transformType; }
		}

		public bool IgnoreCase
		{
			get { return _ignoreCase; }
		}
		#endregion
	}
}
