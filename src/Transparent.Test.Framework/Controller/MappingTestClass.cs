/*
 * A test model whose property P1 carries a mapping attribute tagged APPLY_DEFAULT that names P1
 * and Text, with its log and trace settings forwarded to a Processor built over the instance
 * itself. ToString prints the three values in order, so a caller can compare the state before and
 * after a mapping run.
 */
namespace Transparent.Test.Controller
{
	using System.Text;
	using System.Diagnostics;

	
	using Transparent.Orchestration;
	using Transparent.Orchestration.Mappings;

	public class MappingTestClass : ITransparentModel
	{
		/// <summary>
		/// Holds the log builder and trace level; the ITransparentModel members below only pass
		/// through to it.
		/// </summary>
		private Processor _processor;

		private string _p1 = null;
		private string _text = null;
		private string _p3 = null;

		public MappingTestClass()
		{
			_processor = new Processor(
				this, 
				new StringBuilder(), 
				false, 
				TraceLevel.Off);
		}

		public override string ToString()
		{
			string p1 = null;
			string text = null;
			string p3 = null;

			// A null field prints as EMPTY, so with only Text set to "a" the result is "EMPTY a
			// EMPTY".
			p1 = (this._p1 == null ? "EMPTY" : _p1);
			text = (this._text == null ? "EMPTY" : _text);
			p3 = (this._p3 == null ? "EMPTY" : _p3);

			return string.Format("{0} {1} {2}", p1, text, p3);
		}

		#region .. CustomerModel Properties
		[MappingString("APPLY_DEFAULT", null, "P1", "Text",
			typeof(Transparent.Orchestration.Mappings.Transform_ObjectProperty2ObjectProperty), false)]
		public string P1
		{
			get { return _p1; }
			set { _p1 = value; }
		}
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}
		public string P3
		{
			get { return _p3; }
			set { _p3 = value; }
		}
		#endregion

		#region .. Property ITransparentModel Members
		public StringBuilder Logger
		{
			get
			{
				return _processor.Logger;
			}
			set
			{
				_processor.Logger = value;
			}
		}

		public string Log
		{
			get { return _processor.Log; }
		}

		public TraceLevel TraceLevel
		{
			get
			{
				return _processor.TraceLevel;
			}
			set
			{
				_processor.TraceLevel = value;
			}
		}
		#endregion
	}
}
