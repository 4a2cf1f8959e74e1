/*
 * Collects the results of property copies for a transform command. Each copied pair is traced at
 * Verbose through the given processor. Each failure is escaped and appended to Warnings as a
 * <Warning> element, and may also be traced.
 */
using System.Text;
using System.Diagnostics;
using System.Security;

using Transparent.Orchestration.Transform;

namespace Transparent.Orchestration.Decorator
{
	public class DecoratorTransform_Property2Property
	{
		private ProcessorDebug_Transform _processor;
		private bool _promoteWarnings;
		/// <summary>
		/// Set only when a warning has been promoted to the trace log, not when it is merely
		/// recorded in Warnings.
		/// </summary>
		private bool _attempted = false;
		private StringBuilder _warnings = new StringBuilder();

		public DecoratorTransform_Property2Property(ProcessorDebug_Transform processor, bool promoteWarnings)
		{
			_processor = processor;
			_promoteWarnings = promoteWarnings;
		}

		#region .. Properties
		public bool Attempted
		{
			get { return _attempted; }
		}

		public StringBuilder Warnings
		{
			get
			{
				if(_warnings == null)
				{
					_warnings = new StringBuilder();
				}

				return _warnings;
			}
			set { _warnings = value; }
		}
		#endregion

		public void Transformed(string modelMember, string viewMember, object value)
		{
			_processor.Trace(TraceLevel.Verbose, string.Format("{0} -> {1} = {2}", modelMember, viewMember, value));
		}

		public void Warning(string message)
		{
			Warnings.AppendFormat("<Warning>{0}</Warning>", SecurityElement.Escape(message));

			// Promotion needs both the constructor flag and a model trace level of Warning or more
			// verbose (Warning, Info or Verbose). At Off or Error the warning stays only in
			// Warnings.
			if(_promoteWarnings && _processor.Model.TraceLevel >= TraceLevel.Warning)
			{
				_processor.Trace(TraceLevel.Warning, message);
				_attempted = true;
			}
		}
	}
}
