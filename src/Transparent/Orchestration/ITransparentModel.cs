/*
 * Contract for a model that exposes a log builder, the log's text and a trace level.
 */
using System.Text;
using System.Diagnostics;

namespace Transparent.Orchestration
{
	public interface ITransparentModel
	{
		StringBuilder Logger
		{
			get;
			set;
		}

		string Log
		{
			get;
		}

		TraceLevel TraceLevel
		{
			get;
			set;
		}
	}
}
