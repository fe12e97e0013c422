/*
 * Shows one photo of an incident at a time, with previous and next buttons and toolbar items that
 * step through the incident's image file list. m_ImageIndex is the cursor shared by all of them:
 * SetSliderImage moves it, and only when the new index is in range. Delete removes the current
 * photo's file and both database records, drops it from the list, and then shows a neighbouring
 * photo or hides the image if none are left. Photos with an id above 0 are refused with an error
 * alert.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;

namespace DorveRio.Ui.Utilities
{
    public class PhotoViewProvider : TELRIRIXContentPage
    {
        private List<file_ref> m_ImageList;
        private Stepper m_Stepper;
        private Image m_Image;
        private TELRIRIXLabel m_ImageName;
        private TELRIRIXLabel m_ImageDescription;
        private StackLayout m_ImageLayout;

        /// <summary>
        /// Position in m_ImageList of the photo shown. It changes only after the item at the new
        /// index has been displayed.
        /// </summary>
        private int m_ImageIndex;

        public PhotoViewProvider(List<image> list)
        {
            m_Stepper = new Stepper
            {
                Increment = 1,
                Minimum = 0,
                Value = 0
            };

            if (m_ImageList.Count == 1)
            {
                m_Stepper.IsEnabled = false;
            }
            else
            {
                m_Stepper.Maximum = m_ImageList.Count - 1;
            }

            m_Image = new Image() { WidthRequest = 250, HeightRequest = 250 };

            m_ImageName = new TELRIRIXLabel("", false)
            {
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label)
            };

            m_ImageDescription = new TELRIRIXLabel("", false)
            {
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic,
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label)
            };

            RenderTitle(TranslationManager.GetTranslation(TranslationType.PHOTOS));
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Loads the incident's image files and starts on the given item. Setup finishes before
        /// RenderPage, which reads the list and index.
        /// </summary>
        public PhotoViewProvider(c_incident cincidentObj, file_ref item)
        {
            m_ImageList = new List<file_ref>();
            m_Stepper = new Stepper
            {
                Increment = 1,
                Minimum = 0,
                Value = 0,
                HorizontalOptions = LayoutOptions.Center
            };

            m_Image = new Image() { VerticalOptions = LayoutOptions.CenterAndExpand };
            m_ImageName = new TELRIRIXLabel(string.Empty, true)
            {
                HorizontalOptions = LayoutOptions.Center
            };
            m_ImageLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            m_ImageList = FileRefRepository.GetIncidentImageFile(cincidentObj);
            // If item is not found in the list, IndexOf gives -1, so the first SetSliderImage call
            // returns and no photo shows until next is pressed.
            m_ImageIndex = m_ImageList.IndexOf(item);

            // Maximum is set only for more than one photo, since it must stay above Minimum.
            if (m_ImageList.Count > 1)
            {
                m_Stepper.Maximum = m_ImageList.Count - 1;
            }

            RenderTitle(TranslationManager.GetTranslation(TranslationType.PHOTOS));
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Drops the page's references to the list and controls.
        /// </summary>
        public override void DisposePage()
        {
            m_ImageList = null;
            m_Stepper = null;
            m_Image = null;
            m_ImageName = null;
            m_ImageDescription = null;
        }

        /// <summary>
        /// Builds the image, the name label and the two buttons, then shows the photo at
        /// m_ImageIndex. With exactly one photo, stepping is disabled.
        /// </summary>
        public override void RenderPage()
        {
            if (m_ImageList.Count == 1)
            {
                m_Stepper.IsEnabled = false;
            }

            var previousButton = new TELRIRIXButton()
            {
                ImageSource = "control_previous.png",
                ClassId = "previous",
                HeightRequest = 50,
                WidthRequest = 70,
                HorizontalOptions = LayoutOptions.Center
            };
            var nextButton = new TELRIRIXButton()
            {
                ImageSource = "control_next_color.png",
                ClassId = "next",
                HeightRequest = 50,
                WidthRequest = 70,
                HorizontalOptions = LayoutOptions.Center
            };

            // Both buttons share one handler, which tells them apart by ClassId.
            previousButton.Clicked += SetSliderImage;
            nextButton.Clicked += SetSliderImage;

            if (m_ImageList.Count == 1)
            {
                previousButton.IsEnabled = false;
                nextButton.IsEnabled = false;
            }

            // A null sender shows the current index without moving it.
            SetSliderImage(null, null);

            StackLayout buttonLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 10, 10, 10),
                Children =
                {
                    m_Image,
                    DataLayoutProvider.GetLineSeperator(),
                    new BoxView { HeightRequest = 10 },
                    m_ImageName,
                    new BoxView { HeightRequest = 10 },
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.Center,
                        Spacing = 10,
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            previousButton,
                            nextButton,
                        }
                    },
                    new BoxView { HeightRequest = 10 }
                }
            };

            Content = new ScrollView { Content = buttonLayout };
        }

        /// <summary>
        /// The step items create throwaway buttons only to carry a ClassId, so they reuse the same
        /// stepping logic as the page buttons.
        /// </summary>
        public override void RenderToolbar()
        {
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.PREVIOUS),
                "control_back.png", () => { SetSliderImage(new TELRIRIXButton { ClassId = "previous" }, null); }, ToolbarItemOrder.Primary, 0));
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.DELETE),
                "control_next.png", () => { SetSliderImage(new TELRIRIXButton { ClassId = "next" }, null); }, ToolbarItemOrder.Primary, 1));
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.DELETE),
                "control_deletebasket.png", OnDeleteClicked, ToolbarItemOrder.Primary, 2));
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// The ClassId "next" adds one, and any other TELRIRIXButton subtracts one. An out-of-range
        /// result returns before anything changes. With 3 photos at index 2, next gives 3, which is
        /// over 2, so the press does nothing.
        /// </summary>
        private void SetSliderImage(object sender, System.EventArgs args)
        {
            var index = m_ImageIndex;

            if (sender is TELRIRIXButton button)
            {
                if (button.ClassId == "next")
                {
                    index++;
                }
                else
                {
                    index--;
                }
            }

            if (index < 0 || index > m_ImageList.Count - 1)
            {
                return;
            }

            var item = m_ImageList[index];
            if (item != null)
            {
                m_Image.Source = ImageSource.FromFile(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, item.file_id.filename));
                m_ImageName.Text = item.file_id.name;
                m_ImageIndex = index;
            }
        }

        private void SetSliderImage2(int index)
        {
            if (index < 0 || index > m_ImageList.Count - 1)
            {
                return;
            }

            m_ImageLayout.Children.Clear();

            var item = m_ImageList[index];
            if (item != null)
            {
                var img = new Image
                {
                    Source = ImageSource.FromFile(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, item.file_id.filename)),
                    Aspect = Aspect.AspectFit
                };
                m_ImageLayout.Children.Add(img);

                m_ImageName.Text = item.file_id.name;
                m_ImageIndex = index;
            }
        }

        /// <summary>
        /// Acts on the photo at m_ImageIndex and returns if the index is out of range. Photos with
        /// an id above 0 get an error alert and are kept.
        /// </summary>
        private async void OnDeleteClicked()
        {
            var m_ImgCount = m_ImageList.Count;
            if (m_ImageIndex < 0 || m_ImageIndex > m_ImgCount - 1)
            {
                return;
            }

            var item = m_ImageList.ElementAt(m_ImageIndex);
            if (item != null)
            {
                if (item.id > 0)
                {
                    await DisplayAlert("Fehler", "Das Foto wurde bereits synchronisiert und kann nicht gelöscht werden", "Ok");
                    return;
                }

                // YES is the accept button, so true means the user confirmed.
                if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.DELETE), TranslationManager.GetTranslation(TranslationType.DELETE_PHOTO_CONFIRM),
                    TranslationManager.GetTranslation(TranslationType.YES),
                    TranslationManager.GetTranslation(TranslationType.NO)))

                {
                    // The document file is deleted first. Then the file record and its file_ref
                    // are removed together in one write transaction.
                    DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, item.file_id.filename), true);
                    using (var trans = CommonSettings.DbRepository.BeginWrite())
                    {
                        CommonSettings.DbRepository.Remove(item.file_id);
                        CommonSettings.DbRepository.Remove(item);
                        trans.Commit();
                    }

                    m_ImageList.Remove(item);

                    if (m_ImageList.Count > 0)
                    {
                        // The cursor moves back one and is held at 0. Deleting index 2 of 3 shows
                        // index 1, and deleting index 0 shows the new first photo.
                        m_ImageIndex--;
                        if (m_ImageIndex < 0)
                        {
                            m_ImageIndex = 0;
                        }
                        SetSliderImage(null, null);
                    }
                    else
                    {
                        // With no photos left, the image is hidden and the name cleared, since
                        // SetSliderImage would return without changing anything.
                        m_ImageIndex = 0;
                        m_Image.IsVisible = false;
                        m_ImageName.Text = "";
                    }
                }
            }
        }
    }
}
