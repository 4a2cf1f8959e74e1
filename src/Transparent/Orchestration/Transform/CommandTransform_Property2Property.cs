/*
 * Runs every MappingStringAttribute found on the model's type and on its public properties,
 * copying each model/view member pair through the mapping's transform type. Results and failures
 * go to the optional decorator. throwOnError decides whether a failing pair stops the run.
 */
using System;
using System.Collections;
using System.Reflection;

using Transparent.Orchestration.Mappings;
using Transparent.Orchestration.Decorator;

namespace Transparent.Orchestration.Transform
{
	public class CommandTransform_Property2Property : CommandTransform
	{
		private bool _inherit;
		private bool _throwOnError;
		private DecoratorTransform_Property2Property _decorator;

		public CommandTransform_Property2Property(ITransparentModel model, object view, bool inherit, bool throwOnError, DecoratorTransform_Property2Property decorator)
			: base(model, view)
		{
			_inherit = inherit;
			_throwOnError = throwOnError;
			_decorator = decorator;
		}

		public override void Execute()
		{
			Type modelType = Model.GetType();
			// Class-level mappings come first, then each property's mappings in the order
			// GetProperties returns the properties.
			ArrayList mappings = new ArrayList(modelType.GetCustomAttributes(typeof(MappingStringAttribute), _inherit));

			foreach(PropertyInfo property in modelType.GetProperties())
			{
				mappings.AddRange(property.GetCustomAttributes(typeof(MappingStringAttribute), _inherit));
			}

			foreach(MappingStringAttribute mapping in mappings)
			{
				// A null Tag runs all mappings; otherwise only mappings with an equal tag run.
				if(Tag != null && Tag != mapping.Tag)
				{
					continue;
				}

				// Created once per mapping and outside the try, so a transform type that cannot be
				// created or cast always throws, whatever throwOnError says.
				Transform_ObjectProperty2ObjectProperty transform =
					(Transform_ObjectProperty2ObjectProperty) Activator.CreateInstance(mapping.TransformType);

				for(int i = 0; i < mapping.ModelMembers.Length; i++)
				{
					string modelMember = mapping.ModelMembers[i];
					string viewMember = null;

					try
					{
						// Fetched inside the try, so a view list shorter than the model list fails
						// only that pair; viewMember then stays null in the warning text.
						viewMember = mapping.ViewMembers[i];

						object value = transform.Transform(Model, modelMember, View, viewMember, mapping.IgnoreCase);

						if(_decorator != null)
						{
							_decorator.Transformed(modelMember, viewMember, value);
						}
					}
					catch(Exception exc)
					{
						if(_throwOnError)
						{
							throw;
						}

						// Without a decorator the failure is dropped and the loop moves on to the
						// next pair.
						if(_decorator != null)
						{
							_decorator.Warning(string.Format("{0} -> {1}: {2}", modelMember, viewMember, exc.Message));
						}
					}
				}
			}
		}
	}
}
