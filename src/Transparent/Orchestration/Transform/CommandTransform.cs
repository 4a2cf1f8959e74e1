/*
 * Abstract base for commands that act on a model and a view. Logger and Log forward to the model,
 * so a command's log is the model's log. Tag is null by default, and the Property2Property
 * subclass uses it to pick which mappings run.
 */
using System.Text;

namespace Transparent.Orchestration.Transform
{
	public abstract class CommandTransform
	{
		private ITransparentModel _model;
		private object _view;
		private string _tag = null;

		protected CommandTransform(ITransparentModel model, object view)
		{
			_model = model;
			_view = view;
		}

		#region .. Properties
		public ITransparentModel Model
		{
			get { return _model; }
			set { _model = value; }
		}

		public object View
		{
			get { return _view; }
			set { _view = value; }
		}

		public string Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		public StringBuilder Logger
		{
			get { return _model.Logger; }
			set { _model.Logger = value; }
		}

		public string Log
		{
			get { return _model.Log; }
		}
		#endregion

		public abstract void Execute();
	}
}
