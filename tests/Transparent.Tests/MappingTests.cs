/*
 * Tests for CommandTransform_Property2Property: a property-level mapping, failures handled as
 * warnings or exceptions, and tag filtering.
 */
using System;
using System.Diagnostics;

using Xunit;

using Transparent.Orchestration.Decorator;
using Transparent.Orchestration.Transform;
using Transparent.Test.Controller;
using Transparent.Test.Model;
using Transparent.Test.Orchestration;

namespace Transparent.Tests
{
	public class MappingTests
	{
		/// <summary>
		/// View with only a Name property, so a mapping onto Age cannot be set and that pair fails.
		/// </summary>
		public class CustomerName
		{
			private string _name = null;

			public string Name
			{
				get { return _name; }
				set { _name = value; }
			}
		}

		/// <summary>
		/// Model with a name and an age filled in, at the given trace level.
		/// </summary>
		private static MappedCustomerModel NewModel(TraceLevel traceLevel)
		{
			MappedCustomerModel model = new MappedCustomerModel();

			model.TraceLevel = traceLevel;
			model.Name = "JOHN DOE";
			model.Age = 25;

			return model;
		}

		[Fact]
		public void PropertyLevelMappingCopiesP1IntoText()
		{
			MappingTestClass model = new MappingTestClass();
			MappingTestClass view = new MappingTestClass();

			model.P1 = "VALUE";

			// Inherit and throwOnError are true and there is no decorator, so any failing pair
			// would throw.
			new CommandTransform_Property2Property(model, view, true, true, null).Execute();

			Assert.Equal("EMPTY VALUE EMPTY", view.ToString());
		}

		[Fact]
		public void FailingPairWarnsOrThrowsAndTheOtherPairsStillCopy()
		{
			MappedCustomerModel model = NewModel(TraceLevel.Warning);
			CustomerName view = new CustomerName();
			DecoratorTransform_Property2Property decorator =
				new DecoratorTransform_Property2Property(new ProcessorDebug_Transform(model), true);

			// At Warning with promotion on, the Age failure is both recorded and traced. Name is
			// still copied, and Attempted becomes true.
			new CommandTransform_Property2Property(model, view, true, false, decorator).Execute();

			Assert.Equal("JOHN DOE", view.Name);
			// The arrow appears as -&gt; because warnings and traces are escaped.
			Assert.Contains("<Warning>Age -&gt; Age: ", decorator.Warnings.ToString());
			Assert.Contains("<Trace level='Warning'>Age -&gt; Age: ", model.Log);
			Assert.True(decorator.Attempted);

			MappedCustomerModel quiet = NewModel(TraceLevel.Off);
			DecoratorTransform_Property2Property unpromoted =
				new DecoratorTransform_Property2Property(new ProcessorDebug_Transform(quiet), true);

			// At Off the same failure is only recorded: there is no trace, and Attempted stays
			// false.
			new CommandTransform_Property2Property(quiet, new CustomerName(), true, false, unpromoted).Execute();

			Assert.Contains("<Warning>Age -&gt; Age: ", unpromoted.Warnings.ToString());
			Assert.DoesNotContain("<Trace level='Warning'>", quiet.Log);
			Assert.False(unpromoted.Attempted);

			Assert.ThrowsAny<Exception>(delegate
			{
				// With throwOnError true, the Age failure is rethrown out of Execute.
				new CommandTransform_Property2Property(model, new CustomerName(), true, true, null).Execute();
			});
		}

		[Fact]
		public void TagMatchingNoMappingCopiesNothing()
		{
			MappedCustomerModel model = NewModel(TraceLevel.Warning);
			Customer view = new Customer();
			CommandTransform command = new CommandTransform_Property2Property(model, view, true, true, null);

			// No mapping carries this tag, so every mapping is skipped and the view keeps its
			// defaults.
			command.Tag = "NO_SUCH_TAG";
			command.Execute();

			Assert.Equal("EMPTY EMPTY EMPTY EMPTY DEFAULT EMPTY", view.ToString());
		}
	}
}
