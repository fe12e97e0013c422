/*
 * Shows a popup that lets the user either search saved addresses or enter a new one by hand. Each
 * choice is a tappable row whose handler first invokes the matching public callback and then pops
 * this popup. Callers assign DoGetObjectSelection and DoGetNewSelection before a row is tapped; if
 * one is null, tapping its row only closes the popup. Because the callback runs before the pop is
 * awaited, any page the callback opens is requested while this popup is still on the stack.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;

using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Dialog
{
    public class AddressSelectDialog : PopupProvider
    {
        // E i g e n s c h a f t e n 
        public Action DoGetNewSelection;
        /// <summary>
        /// Invoked when the address-search row is tapped, just before the popup closes.
        /// </summary>
        public Action DoGetObjectSelection;

		/// <summary>
		/// Constructor for asking user to choose from available Addresses or creating new ...
		/// </summary>
		public AddressSelectDialog() : base(true)
        {
            // Row for entering a new address manually, built as an image cell with a bold message
            // and further-info text.
            var newAddressLayout = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("control_new.png"),
                                                                          TranslationManager.GetTranslation(TranslationType.AddressManuallyMessage),
                                                                          TranslationManager.GetTranslation(TranslationType.AddressManuallyFurtherInfo),
                                                                          ImageSizeType.Normal,
                                                                          FontAttributes.Bold);

			// The tap is attached to the whole row, so a tap on its image or either text counts.
			newAddressLayout.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(() =>
			{
				ShowNewAddressPage();
			})
			});

			// Row for picking an existing address, built the same way as the manual-entry row.
			var searchAddressLayout = DataLayoutProvider.GetImageCellLayout(ImageSource.FromFile("address_book.png"),
             															    TranslationManager.GetTranslation(TranslationType.AddressSearchMessage),
                                                                    		TranslationManager.GetTranslation(TranslationType.AddressSearchFurtherInfo),
                                                                    		ImageSizeType.Normal,
                                                                    		FontAttributes.Bold);

			searchAddressLayout.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(() =>
			{
				ShowOldAddressPage();
			})
			});

			// Titled frame that holds the prompt text, a spacer and the choice list.
			var title = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.AddressNotFound), string.Empty, "");
			title.AddView(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.AddressSelectMessage),false,false));
			title.AddView(new BoxView { HeightRequest = 15 });

			// Search row comes first and manual entry second, split by a separator, then a spacer
			// and the close button inherited from PopupProvider.
			title.AddLayout(
                new StackLayout
                {
                    Spacing = 15,
                    Children =
                    {
                        searchAddressLayout,
						DataLayoutProvider.GetLineSeperator(),
						newAddressLayout,
						new BoxView{HeightRequest = 15},
                        CloseButton
					}
                }
            );

			// The titled frame is passed through GetPopupBase before it becomes the page content.
			this.Content = new ContentView
			{
				Content = GetPopupBase(title),
			};
        }

        /// <summary>
        /// Shows the new address page.
        /// </summary>
        async void ShowNewAddressPage()
        {
            // Runs synchronously before the pop starts.
            DoGetNewSelection?.Invoke();
            await this.Navigation.PopPopupAsync();
        }
        /// <summary>
        /// Shows the existing address selection.
        /// </summary>
        async void ShowOldAddressPage()
        {
            // Runs synchronously before the pop starts.
            DoGetObjectSelection?.Invoke();
            await this.Navigation.PopPopupAsync();
        }

    }
}
