namespace DorveRio.Ui.Pages
{
	using DorveRio.Do;

	using Xamarin.Forms;

	/// <summary>
	/// Chooses the cell layout per chat message by direction. Templates are built once and reused
	/// for every item.
	/// </summary>
	public class ConversationMessageTemplateSelector : DataTemplateSelector
	{
		private readonly DataTemplate InComingDataTemplate;
		private readonly DataTemplate OutGoingDataTemplate;
		public ConversationMessageTemplateSelector()
		{
			InComingDataTemplate = new DataTemplate(typeof(IncomingViewCell));
			OutGoingDataTemplate = new DataTemplate(typeof(OutgoingViewCell));
		}
		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			var obj = item as conversation_message;
			// Items that are not conversation messages get no template.
			if (obj == null)
			{
				return null;
			}
			if (!obj.is_incoming)
			{
				return OutGoingDataTemplate;
			}
			return InComingDataTemplate;
		}
	}

}
