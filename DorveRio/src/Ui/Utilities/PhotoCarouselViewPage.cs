/*
 * Shows incident photos in three forms: a swipeable carousel over all image files of an incident,
 * one stored photo whose name can be edited, or one image path under a given title; both
 * single-photo forms wrap the image in a PinchToZoomContainer. The carousel form builds PhotoImage
 * items in RenderPage, and its item template binds each page's Image to ImgSource. Delete never
 * removes data here: after the user confirms, it passes a file_ref to the OnDelete callback and
 * closes the page. Rename writes the new name to the database itself and then calls DoRefresh.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;

namespace DorveRio.Ui.Utilities
{
    public class PhotoCarouselViewPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Set only by the carousel constructor, and read by RenderPage to load that incident's
        /// image files.
        /// </summary>
        private readonly c_incident m_CIncidentObject;
        /// <summary>
        /// Null in the image-path constructor. Otherwise it decides whether delete and rename are
        /// offered.
        /// </summary>
        private readonly file_ref m_FileRefObject;
        private TELRIRIXRightButtonLayout m_ImgName;
        /// <summary>
        /// Filled only by the carousel constructor and stays null in the other two. OnDeleteClicked
        /// uses that null to decide between the shown carousel item and m_FileRefObject.
        /// </summary>
        private List<PhotoImage> m_PhotoImages;
        private CarouselView m_PhotoView;
        private TELRIRIXLabel m_ImageName;
        private int m_Pos;

        /// <summary>
        /// Called after a rename has been committed, so the caller can reload what it shows.
        /// </summary>
        public Action DoRefresh;

        /// <summary>
        /// Receives the file_ref the user confirmed for deletion; removing it is left to the
        /// handler.
        /// </summary>
        public Action<file_ref> OnDelete;

        /// <summary>
        /// Fields are set before the Render calls, because RenderToolbar reads m_FileRefObject and
        /// RenderPage fills m_PhotoImages and m_PhotoView.
        /// </summary>
        public PhotoCarouselViewPage(c_incident cincidentObj, file_ref fileRefObj)
        {
            m_CIncidentObject = cincidentObj;
            m_FileRefObject = fileRefObj;
            m_PhotoImages = new List<PhotoImage>();
            m_PhotoView = new CarouselView();
            m_ImageName = new TELRIRIXLabel(string.Empty, true)
            {
                HeightRequest = Fontsheet.DefaultComponentHeaderHeight,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            RenderTitle(TranslationManager.GetTranslation(TranslationType.PHOTOS));
            RenderToolbar();
            RenderPage();
        }
        /// <summary>
        /// Single stored photo. It shows an editable name row only when id is 0, and a delete
        /// toolbar item only when id is 0 or below.
        /// </summary>
        public PhotoCarouselViewPage(file_ref fileRefObj)
        {
            m_FileRefObject = fileRefObj;
            Title = TranslationManager.GetTranslation(TranslationType.PHOTOS);

            if (fileRefObj.id <= 0)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.DELETE),
                    "control_deletebasket.png", OnDeleteClicked, ToolbarItemOrder.Primary, 0));
            }

            m_ImgName = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.IMAGE_NAME),
                 fileRefObj.file_id.name, m_FileRefObject.id==0)
            {
            };
            // Tapping the name row opens the rename dialog, and ShowNewImgName returns at once
            // unless id is 0.
            m_ImgName.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                ShowNewImgName();
            }) });

            var doc_folder = CommonSettings.TELRIRIXMobilDocPath;
            var filename = Path.Combine(doc_folder, fileRefObj.file_id.filename);

            var img = new Image() { Aspect = Aspect.AspectFit , VerticalOptions = LayoutOptions.Start };
            // The file is copied into memory so the FileStream is closed when the using block
            // ends, and the image reads only from the copy.
            MemoryStream m_stream = new MemoryStream();
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                fs.CopyTo(m_stream);
            }
            // CopyTo leaves the stream at its end. Rewinding lets the image reader start from the
            // first byte.
            m_stream.Position = 0;
            // The factory hands back the same MemoryStream on each call instead of opening a new
            // one.
            img.Source = ImageSource.FromStream(() =>
            {
                return m_stream;
            });

            PinchToZoomContainer container = new PinchToZoomContainer
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(10, 10, 10, 10),
                    Children =
                    {
                        m_ImgName,
                        img,
                    },
                    Spacing = 5,
                }
            };

            Content = new ScrollView { Content = container };
        }

        private void PhotoViewPositionSelected(object sender, SelectedPositionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shows one image from a path, titled with showName. With m_FileRefObject null, there is
        /// no delete or rename.
        /// </summary>
        public PhotoCarouselViewPage(string imgName, string showName )
        {
            m_FileRefObject = null;
            Title = showName;

            var img = new Image() { Source = imgName, Aspect = Aspect.AspectFit, VerticalOptions = LayoutOptions.Start };

            // this is for android

            if (CommonSettings.IsAndroid)
            {
                // On Android the path is wrapped explicitly with ImageSource.FromFile, replacing
                // the string source set above.
                img.Source = ImageSource.FromFile(imgName);
            }

            PinchToZoomContainer container = new PinchToZoomContainer
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(10, 10, 10, 10),
                    Children =
                    {
                        img,
                    },
                    Spacing = 0,
                },
            };

            Content = container;

        }

        public override void DisposePage()
        { 
        }

        /// <summary>
        /// Turns each image file_ref of the incident into a PhotoImage holding its display name,
        /// the file_ref, and an image source under the mobile document folder. It then binds the
        /// list to the carousel.
        /// </summary>
        public override void RenderPage()
        {
            int pos = 0;
            var m_ImageList = FileRefRepository.GetIncidentImageFile(m_CIncidentObject); 
            foreach (var item in m_ImageList)
            {
                var photoImage = new PhotoImage
                {
                    ImgName = item.file_id.name,
                    Item = item
                };

                var doc_folder = CommonSettings.TELRIRIXMobilDocPath;
                var filename = Path.Combine(doc_folder, item.file_id.filename);
                // Android gets an explicit file source; elsewhere the path string goes through the
                // implicit string-to-ImageSource conversion.
                if (CommonSettings.IsAndroid)
                {
                    photoImage.ImgSource = ImageSource.FromFile(filename);
                }
                else
                {
                    photoImage.ImgSource = filename;
                }

                m_PhotoImages.Add(photoImage);
            }

            m_Pos = pos;
            // Item order follows the list the repository returns, and carousel Position indexes
            // the same list.
            m_PhotoView.ItemsSource = m_PhotoImages;
            m_PhotoView.ItemTemplate = new DataTemplate(() =>
            {
                // Each carousel page gets its own Image bound to its photo.
                var img = new Image() { Aspect = Aspect.AspectFit, VerticalOptions = LayoutOptions.Start };
                img.SetBinding(Image.SourceProperty, nameof(PhotoImage.ImgSource));
                var page = new StackLayout
                {
                    Padding = new Thickness(15, 5)
                };
                page.Children.Add(img);
                return page;
            });

            StackLayout stack = new StackLayout();
            stack.Children.Add(m_PhotoView);
            Content = stack;
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Delete is offered only when a file_ref was given and its id is 0 or below.
        /// </summary>
        public override void RenderToolbar()
        {
            if (m_FileRefObject != null && m_FileRefObject.id <= 0)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.DELETE),
                    "control_deletebasket.png", OnDeleteClicked, ToolbarItemOrder.Primary, 0));
            }
        }

        private async void OnDeleteClicked()
        {
            // A true result means the user picked YES.
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.DELETE), TranslationManager.GetTranslation(TranslationType.DELETE_PHOTO_CONFIRM),
                TranslationManager.GetTranslation(TranslationType.YES),
                TranslationManager.GetTranslation(TranslationType.NO)))

            {
                // In the carousel the photo shown is deleted, not the one it was opened with.
                OnDelete?.Invoke(m_PhotoImages != null && m_PhotoImages.Count > 0 ? m_PhotoImages[m_PhotoView.Position].Item : m_FileRefObject);
                // The page closes right after the callback returns, whatever the handler did.
                PopPage();
            }
        }

        private async void old_OnDeleteClicked()
        {
            var m_ImgCount = m_PhotoImages.Count;
            if (m_ImgCount <= 0)
            {
                return;
            }

            int pos = m_PhotoView.Position;
            PhotoImage item_obj = null;

            if (item_obj != null)
            {
                if (item_obj.Item.id > 0)
                {
                    await DisplayAlert("Fehler", "Das Foto wurde bereits synchronisiert und kann nicht gelöscht werden", "Ok");
                    return;
                }

                if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.DELETE), TranslationManager.GetTranslation(TranslationType.DELETE_PHOTO_CONFIRM),
                    TranslationManager.GetTranslation(TranslationType.NO),
                    TranslationManager.GetTranslation(TranslationType.YES)))

                {
                    OnDelete?.Invoke(item_obj.Item);
                    PopPage();
                }
            }
        }

        /// <summary>
        /// Reads the trimmed current name from the label and awaits the rename dialog. It then
        /// saves the result on the file_ref's file_id inside a write transaction. DoRefresh runs
        /// after the commit, and the label is updated last.
        /// </summary>
        private async void ShowNewImgName()
        {
            if (m_FileRefObject.id != 0) return;

            var imgName = m_ImgName.GetRightLabelText().Trim();
            var ext = Path.GetExtension(imgName).ToLower();
            imgName = await TakePhotoProvider.ShowChangeImgName(this, imgName);

            using (var trans = CommonSettings.DbRepository.BeginWrite())
            {
                var file_obj = m_FileRefObject.file_id;
                // Whatever the dialog returns is stored unchanged as the new name.
                file_obj.name = imgName;

                CommonSettings.DbRepository.SaveObj(file_obj);
                trans.Commit();
                DoRefresh?.Invoke();

                m_ImgName.SetRightLabelText(imgName);
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }

    /// <summary>
    /// Wraps one view so it can be zoomed with a pinch, panned while zoomed, and reset with a
    /// double tap. Each gesture's translation is stored in xOffset and yOffset when it completes,
    /// so the next gesture starts from there.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        // pinchanimation
        double currentScale = 1;
        double startScale = 1;
        double xOffset = 0;
        double yOffset = 0;
        double MIN_SCALE = 1;

        public PinchToZoomContainer()
        {
            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchGesture);

            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdate;
            GestureRecognizers.Add(panGesture);

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += OnTapped;
            tapGesture.NumberOfTapsRequired = 2;
            GestureRecognizers.Add(tapGesture);
        }

        /// <summary>
        /// Clears translation, anchors and the stored scale and offsets. It leaves Content.Scale as
        /// it is, and OnTapped sets that afterward. The anchors at 0 make scaling grow right and
        /// down from the top-left corner.
        /// </summary>
        void ResetView()
        {
            Content.TranslationY = 0;
            Content.TranslationX = 0;
            Content.AnchorX = 0;
            Content.AnchorY = 0;
            currentScale = 1;
            startScale = 1;
            xOffset = 0;
            yOffset = 0;
        }

        /// <summary>
        /// Each measure pass clears the stored offsets and translation before the base measurement.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            ResetView();
            return base.OnMeasure(widthConstraint, heightConstraint);
        }

        /// <summary>
        /// A double tap resets only when zoomed beyond MIN_SCALE. Content.Scale is then set to the
        /// reset value 1.
        /// </summary>
        void OnTapped(object sender, EventArgs e)
        {
            if (currentScale > MIN_SCALE)
            {
                ResetView();
                Content.Scale = currentScale;
            }
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                // Store the current scale factor applied to the wrapped user interface element,
                // and zero the components for the center point of the translate transform.
                startScale = Content.Scale;
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }
            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied.
                currentScale += (e.Scale - 1) * startScale;
                // Zoom never drops below 1, so the content can't shrink below its laid-out size.
                currentScale = Math.Max(1, currentScale);

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the X pixel coordinate.
                double renderedX = Content.X + xOffset;
                // deltaX is the content's left edge as a fraction of the container width, and
                // deltaWidth rescales the container-relative ScaleOrigin to the content's scaled
                // width.
                double deltaX = renderedX / Width;
                double deltaWidth = Width / (Content.Width * startScale);
                double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the Y pixel coordinate.
                double renderedY = Content.Y + yOffset;
                double deltaY = renderedY / Height;
                double deltaHeight = Height / (Content.Height * startScale);
                double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Calculate the transformed element pixel coordinates.
                double targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                double targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

                // Apply translation based on the change in origin.
                Content.TranslationX = targetX.Clamp(-Content.Width * (currentScale - 1), 0);

                Content.TranslationY = targetY.Clamp(-Content.Height * (currentScale - 1), 0);

                // Apply scale factor
                Content.Scale = currentScale;
            }
            // The final translation is saved so the next pinch or pan builds on it.
            if (e.Status == GestureStatus.Completed)
            {
                // Store the translation delta's of the wrapped user interface element.
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
            }
        }

        /// <summary>
        /// While panning, translation is the saved offset plus the drag total, limited to
        /// [-(size*scale - size), 0]. At scale 1 that range is [0, 0], so nothing moves until
        /// zoomed. At Width 300 and scale 1.5, X stays within [-150, 0].
        /// </summary>
        void OnPanUpdate(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    // Translate and ensure we don't pan beyond the wrapped user interface element bounds.
                    Content.TranslationX =
                        Math.Max(Math.Min(0, xOffset + e.TotalX), -Math.Abs((Content.Width * currentScale) - Content.Width));
                    Content.TranslationY =
                        Math.Max(Math.Min(0, yOffset + e.TotalY), -Math.Abs((Content.Height * currentScale) - Content.Height));
                    break;

                case GestureStatus.Completed:
                    // Store the translation applied during the pan
                    xOffset = Content.TranslationX;
                    yOffset = Content.TranslationY;
                    break;
            }
        }
    }

    public static class DoubleExtensions
    {
        /// <summary>
        /// Returns self limited to [min, max]. For example, 5.Clamp(0, 3) gives 3 and -2.Clamp(0,
        /// 3) gives 0; when min exceeds max the result is max.
        /// </summary>
        public static double Clamp(this double self, double min, double max)
        {
            return Math.Min(max, Math.Max(self, min));
        }
    }

    /// <summary>
    /// One carousel page: ImgSource is bound by the item template, ImgName is the display name, and
    /// Item is the file_ref passed to OnDelete.
    /// </summary>
    public class PhotoImage
    {
        public ImageSource ImgSource { get; set; }
        public string ImgName { get; set; }
        public file_ref Item { get; set; }
    }
}
