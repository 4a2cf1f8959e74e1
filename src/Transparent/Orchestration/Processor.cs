/*
 * Writes escaped trace messages as <Trace level='...'> elements into a StringBuilder. Messages are
 * filtered by a trace level unless debug mode is on.
 */
using System.Text;
using System.Diagnostics;
using System.Security;

namespace Transparent.Orchestration
{
	public class Processor
	{
		private ITransparentModel _model;
		private StringBuilder _logger;
		private bool _debug;
		private TraceLevel _traceLevel;

		public Processor(ITransparentModel model, StringBuilder logger, bool debug, TraceLevel traceLevel)
		{
			_model = model;
			_logger = logger;
			_debug = debug;
			_traceLevel = traceLevel;
		}

		#region .. Properties
		public ITransparentModel Model
		{
			get { return _model; }
		}

		public StringBuilder Logger
		{
			get { return _logger; }
			set { _logger = value; }
		}

		public string Log
		{
			get { return _logger.ToString(); }
		}

		public TraceLevel TraceLevel
		{
			get { return _traceLevel; }
			set { _traceLevel = value; }
		}
		#endregion

		public void Trace(TraceLevel level, string message)
		{
			// TraceLevel runs from Off=0 to Verbose=4. With a threshold of Warning, Error and
			// Warning pass and Info is dropped. Off messages never pass unless debug is true, and
			// debug lets every level through.
			if(_debug || (level != TraceLevel.Off && level <= _traceLevel))
			{
				_logger.AppendFormat("<Trace level='{0}'>{1}</Trace>", level, SecurityElement.Escape(message));
			}
		}
	}
}
