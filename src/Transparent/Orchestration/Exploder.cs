/*
 * Walks a specification's content list and raises events around the whole walk and around each
 * item. The chain events at the start and end receive the model as sender. For each item the
 * handlers fire in the order before, read-only, ref, after. The ref handler's replacement is
 * written back into the list unless the list is read-only.
 */
using System.Collections;

namespace Transparent.Orchestration
{
	public class Exploder : IContentNavigator
	{
		private ITransparentModel _model;
		private SpecificationNavigation _specification;

		public event ContentNavigationChainDelegate BeforeNavigateContentChain;
		public event ContentNavigationReadOnlyDelegate BeforeNavigateContent;
		public event ContentNavigationReadOnlyDelegate OnNavigateReadOnlyContent;
		public event ContentNavigationDelegate OnNavigateContent;
		public event ContentNavigationReadOnlyDelegate AfterNavigateContent;
		public event ContentNavigationReadOnlyDelegate AfterNavigateContentChain;

		public Exploder(ITransparentModel model, string name, SpecificationNavigation specification)
		{
			_model = model;
			_specification = specification;
		}

		public void Execute()
		{
			IList content = _specification.Content;

			if(BeforeNavigateContentChain != null)
			{
				BeforeNavigateContentChain(this, _model, new ControlFlowEventArgs());
			}

			// Count is re-read on every pass, so handlers that add or remove list entries change
			// how many items are visited.
			for(int i = 0; i < content.Count; i++)
			{
				object item = content[i];

				if(BeforeNavigateContent != null)
				{
					BeforeNavigateContent(this, item);
				}

				if(OnNavigateReadOnlyContent != null)
				{
					OnNavigateReadOnlyContent(this, item);
				}

				if(OnNavigateContent != null)
				{
					OnNavigateContent(this, ref item);

					if(!content.IsReadOnly)
					{
						content[i] = item;
					}
				}

				// Receives the item as the ref handlers left it, even when a read-only list kept
				// its old entry.
				if(AfterNavigateContent != null)
				{
					AfterNavigateContent(this, item);
				}
			}

			if(AfterNavigateContentChain != null)
			{
				AfterNavigateContentChain(this, _model);
			}
		}
	}
}
