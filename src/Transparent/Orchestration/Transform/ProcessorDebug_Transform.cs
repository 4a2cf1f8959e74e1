/*
 * Processor in debug mode that writes into the model's current Logger and uses the model's trace
 * level.
 */
namespace Transparent.Orchestration.Transform
{
	public class ProcessorDebug_Transform : Processor
	{
		public ProcessorDebug_Transform(ITransparentModel model)
			: base(model, model.Logger, true, model.TraceLevel)
		{
		}
	}
}
