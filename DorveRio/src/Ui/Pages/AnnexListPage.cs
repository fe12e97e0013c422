/*
 * Shows the attachments of one incident in a searchable list that can be pulled to refresh, and
 * lets the user add more from the camera, the image gallery or a PDF picker. The constructor
 * builds the controls and wires the list and search events, then renders the title, toolbar and
 * page. Every later change reassigns the list's ItemsSource from FileRefRepository. Tapping an
 * entry goes through OpenAnnexFile, which handles a missing local file, opens images in a photo
 * carousel and opens other files through the native open call. After an add or a delete, the list
 * is reloaded through OnRefreshing.
 */
using Plugin.FilePicker;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages
{
    public class AnnexListPage : TELRIRIXContentPage
    {
        /// <summary>
        /// The incident whose attachments are listed; every repository query on this page is scoped
        /// to it.
        /// </summary>
        c_incident m_CIncidentObject;
        readonly TELRIRIXSearchBar m_SearchBar;
        readonly TELRIRIXTitleFrame m_ContentFrame;
        readonly ListView m_ListView;

        public AnnexListPage(c_incident incidentObj)
        {
            m_CIncidentObject = incidentObj;

            m_SearchBar = new TELRIRIXSearchBar(true);
            m_ContentFrame = new TELRIRIXTitleFrame(
                TranslationManager.GetTranslation(TranslationType.Description), 
                TranslationManager.GetTranslation(TranslationType.Added), 
                TranslationManager.GetTranslation(TranslationType.Type));

            m_ListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                ItemTemplate = FileRefTemplate.GetFileRefTemplate,
                SeparatorColor = Stylesheet.SeperatorColor,
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true,
                InputTransparent = false,
                IsGroupingEnabled = false,
            };
            m_ListView.ItemTapped += OnListViewItemTapped;
            m_ListView.Refreshing += OnRefreshing;
            // Each text the search bar passes on replaces the list contents with the repository's
            // search result for this incident.
            m_SearchBar.DoFilterItemSource = (text) => { Search(text); };

            // These calls come last because RenderPage uses m_ListView and m_ContentFrame, which
            // must already be built.
            RenderTitle(TranslationManager.GetTranslation(TranslationType.Attachment));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
        }

        public override void RenderPage()
        {
            // The first load shows all attachments of the incident, unfiltered.
            m_ListView.ItemsSource = FileRefRepository.GetAllIncidentFile(m_CIncidentObject);
            m_ContentFrame.AddViews(m_ListView);

            var view = new StackLayout
            {
                Spacing = 5,
                Children = {
                    m_SearchBar,
                    m_ContentFrame
                }
            };

            // The search bar and the framed list are stacked and wrapped in a ScrollView so that
            // the whole page scrolls.
            Content = new ScrollView
            {
                Content = view,
            };
        }
        public override void RenderToolbar()
        {
            // Priorities 0, 1 and 2 order the three add actions: camera, gallery, PDF.
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.GoTo_CameraPage), "control_camera_small.png", OnCameraFrameClicked, ToolbarItemOrder.Primary, 0));
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.GoTo_GaleryPage), "control_galery_small.png", OnGaleryFrameClicked, ToolbarItemOrder.Primary, 1));
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.GoTo_GaleryPage), "control_pdf_small.png", OnPdfFrameClicked, ToolbarItemOrder.Primary, 2));
        }
        public override void RenderTitle(string title)
        {
            Title = title;
        }

        void OnListViewItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item is read from the list's SelectedItem, and an entry that is not a
            // file_ref is ignored.
            var selectedItem = ((ListView)sender).SelectedItem;
            if (selectedItem != null)
            {
                var fileRefObject = selectedItem as file_ref;
                if (fileRefObject != null)
                    OpenAnnexFile(fileRefObject, null);
            }
        }
        /// <summary>
        /// Passing no query falls back to all attachments of the incident.
        /// </summary>
        void SetFrameData(IQueryable<file_ref> items = null)
        {
            if (items == null)
                items = FileRefRepository.GetAllIncidentFile(m_CIncidentObject);
            m_ListView.ItemsSource = items;
        }

        void OnRefreshing(object sender, EventArgs e)
        {
            // EndRefresh stops the pull-to-refresh indicator. The method is also called directly
            // with null arguments after adds and deletes, where it just reloads the list.
            m_ListView.ItemsSource = FileRefRepository.GetAllIncidentFile(m_CIncidentObject);
            m_ListView.EndRefresh();
        }

        void Search(string text)
        {
            m_ListView.ItemsSource = FileRefRepository.Search(m_CIncidentObject, text);
        }
        /// <summary>
        /// The tapped file_ref arrives as the sender, and its local file is looked up at
        /// TELRIRIXMobilDocPath combined with file_id.filename.
        /// </summary>
        async void OpenAnnexFile(object sender, EventArgs arg)
        {
            var fileRefObject = (file_ref)sender;
            if (DependencyService.Get<INativeFunctions>().FileExists(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, fileRefObject.file_id.filename)) == false)
            {
                // When the local file is missing, an id of 0 lets the user remove the record after
                // confirming; any other id only shows an error and keeps the record.
                if (fileRefObject.id == 0)
                {
                    if (await DisplayAlert(
                        TranslationManager.GetTranslation(TranslationType.Error),
                        TranslationManager.GetTranslation(TranslationType.FileCouldNotDelete) + "\n" + TranslationManager.GetTranslation(TranslationType.DeleteQuestion),
                        TranslationManager.GetTranslation(TranslationType.Yes),
                        TranslationManager.GetTranslation(TranslationType.No)))
                    {
                        // The file_id record and the file_ref are removed in one write transaction
                        // so they are committed together, and the list is reloaded afterwards.
                        using (var trans = CommonSettings.DbRepository.BeginWrite())
                        {
                            CommonSettings.DbRepository.Remove(fileRefObject.file_id);
                            CommonSettings.DbRepository.Remove(fileRefObject);
                            trans.Commit();
                        }
                        OnRefreshing(null, null);
                    }
                    return;
                }
                else
                {
                    await DisplayAlert(
                        TranslationManager.GetTranslation(TranslationType.Error),
                        TranslationManager.GetTranslation(TranslationType.FileCouldNotDelete),
                        TranslationManager.GetTranslation(TranslationType.Ok));
                }
                return;
            }
            // Images open in a carousel page, and its OnDelete callback deletes the file and both
            // records through FileRefHelper, then reloads this list.
            if (FileRefRepository.IsImage(fileRefObject))
            {
                var photoPage = new PhotoCarouselViewPage(fileRefObject);
                PushPage(photoPage);
                photoPage.OnDelete = (fileRefObj) =>
                {
                    FileRefHelper.DeleteAnnexData(fileRefObj);
                    OnRefreshing(null, null);
                };

                photoPage.DoRefresh = () =>
                {
                };
            }

            else
            {
                // For a non-image with id 0, the user is first asked whether to delete it.
                // Confirming deletes the file from disk and both records, then returns without
                // opening anything; declining falls through to opening the file.
                if (fileRefObject.id == 0)
                {
                    if (await DisplayAlert(
                        TranslationManager.GetTranslation(TranslationType.Question),
                        TranslationManager.GetTranslation(TranslationType.DeleteQuestion) + ": " + fileRefObject.file_id.name,
                        TranslationManager.GetTranslation(TranslationType.Yes),
                        TranslationManager.GetTranslation(TranslationType.No)))
                    {
                        DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, fileRefObject.file_id.filename), true);
                        using (var trans = CommonSettings.DbRepository.BeginWrite())
                        {
                            CommonSettings.DbRepository.Remove(fileRefObject.file_id);
                            CommonSettings.DbRepository.Remove(fileRefObject);
                            trans.Commit();
                        }
                        return;
                    }
                }

                var fileName = fileRefObject.file_id.filename;
                // An empty stored filename leaves nothing to open.
                if (string.IsNullOrEmpty(fileName))
                    return;
                // While the loading dialog is shown, the native call opens the file by its path,
                // with file_id.name passed alongside as the display name.
                using (UserDialogs.Loading(TranslationType.SyncToLocal))
                {
                    DependencyService.Get<INativeFunctions>().TELRIRIXOpenDataPathUri(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, fileName), fileRefObject.file_id.name);
                    return;
                }
            }
        }
        async void OnCameraFrameClicked()
        {
            // A non-null result means a photo was added. Its caption is the From translation, a
            // dash and the incident number.
            if (await TakePhotoProvider.TakePhoto(this, m_CIncidentObject, TranslationManager.GetTranslation(TranslationType.From) + "-" + m_CIncidentObject.number, true) != null)
            {
                using (UserDialogs.Loading())
                {
                    // The 50 ms delay yields to the UI loop once before the list is reloaded
                    // inside the loading dialog.
                    await Task.Delay(50);
                    OnRefreshing(null, null);
                }
            }
        }
        async void OnGaleryFrameClicked()
        {
            if (await TakePhotoProvider.PickGaleryImage(this, m_CIncidentObject, TranslationManager.GetTranslation(TranslationType.From) + "-" + m_CIncidentObject.number, true) != null)
            {
                using (UserDialogs.Loading())
                {
                    await Task.Delay(50);
                    OnRefreshing(null, null);
                }
            }
        }
        async void OnPdfFrameClicked()
        {
            // The PDF picker gets the bare incident number, without the From prefix that the photo
            // actions use.
            if (await TakePhotoProvider.PickGaleryPdf(m_CIncidentObject, m_CIncidentObject.number) != null)
            {
                using (UserDialogs.Loading())
                {
                    await Task.Delay(50);
                    OnRefreshing(null, null);
                }
            }
        }
    }
}
