/*
 * Captures or picks incident photos and other files, copies each one into the app's document
 * folder under a new GUID name, and records it as a `file` row plus a `file_ref` row that links it
 * to a `c_incident`. CameraProvider is a page with camera and gallery toolbar buttons. In save
 * mode it stores each photo and redraws a two-column thumbnail grid built by ImageGalleryGrid.
 * When a photo count is passed in, it hands the image stream to DoGetImageSource instead.
 * TakePhotoProvider offers the same capture, gallery and file-picker flows as static methods for
 * any page, and its SaveFileInTable writes both rows inside one write transaction. The thumbnail
 * grid is only built once OnSizeAllocated knows the page width, because the column width comes
 * from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorveRio.BaseObjects.Translation;
using System.Threading.Tasks;
using Plugin.Media;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Xamarin.Forms;
using DorveRio.Common;
using Calnotor.ERP.Shared;
using DorveRio.Do;
using Rg.Plugins.Popup.Extensions;
using Plugin.Media.Abstractions;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Component;
using DorveRio.Repositories;

namespace DorveRio.Ui.Utilities
{
    public class CameraProvider : TELRIRIXContentPage
    {
        /// <summary>
        /// Base for every generated photo name: the translated photo label, a hyphen and the
        /// incident number. GetFotoValidFileName turns it into the final display name.
        /// </summary>
        string m_BaseName;
        /// <summary>
        /// Number shown in the gallery frame header. In save mode it is recounted from the
        /// repository and the grid. Otherwise it starts at the constructor value and only grows
        /// with each captured or picked photo.
        /// </summary>
        int m_PhotoCount;

        /// <summary>
        /// Receives the photo stream when the page is not in save mode. It is invoked before the
        /// MediaFile is disposed.
        /// </summary>
        public Action<Stream> DoGetImageSource;

        c_incident m_CIncidentObject;
        /// <summary>
        /// Set to false when the constructor gets a photoCount of 0 or more. The page then stops
        /// writing photos to disk and database and only passes streams on.
        /// </summary>
        bool m_WithSaveImage = true;
        /// <summary>
        /// Half of the allocated page width. It stays 0 until the first layout pass and sizes both
        /// grid columns.
        /// </summary>
        double ColWidth;

        /// <summary>
        /// Order matters here: m_BaseName needs the incident number before any capture, and
        /// RenderPage loads the stored count. The visible content is not built here; RenderImage
        /// first runs from OnSizeAllocated.
        /// </summary>
        public CameraProvider(c_incident cincidentObject, int photoCount = -1)
        {
            m_CIncidentObject = cincidentObject;

            m_BaseName = TranslationManager.GetTranslation(TranslationType.Foto) + "-" + m_CIncidentObject.number;
            // For example, photoCount 3 switches to pass-through mode with a header count of 3,
            // while the default -1 keeps save mode and takes the count from RenderPage.
            if (photoCount > -1)
            {
                m_PhotoCount = photoCount;
                m_WithSaveImage = false;
            }
            RenderTitle(TranslationManager.GetTranslation(TranslationType.Foto));
            RenderToolbar();
            RenderPage();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Rebuilds only when the half-width changes. A repeated allocation at 720 wide
            // (ColWidth 360) skips the redraw, while a rotation to a new width rebuilds the grid
            // with the new column widths.
            if (width / 2 != ColWidth)
            {
                ColWidth = width / 2;
                RenderImage();
            }
        }

        public override void DisposePage()
        {
        }

        /// <summary>
        /// Only save mode asks the repository for the incident's file count. In pass-through mode
        /// the caller's count is kept.
        /// </summary>
        public override void RenderPage()
        {
            if (m_WithSaveImage)
                m_PhotoCount = FileRefRepository.GetIncidentFileCount(m_CIncidentObject);
        }

        public override void RenderToolbar()
        {
            // The camera button comes first (priority 0) and the gallery button second (priority
            // 1). Both are primary items.
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Kamera), "control_camera_small.png", OnCameraFrameClicked, ToolbarItemOrder.Primary, 0));
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Galerie), "control_galery_small.png", OnGaleryFrameClicked, ToolbarItemOrder.Primary, 1));
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Runs as async void from layout, capture and delete paths. It clears the content, builds
        /// the header frame with the current count, and in save mode loads the incident's images
        /// behind a loading dialog. If the list is empty, the frame keeps the previous count and
        /// has no grid. The frame is then wrapped in a ScrollView.
        /// </summary>
        public async void RenderImage()
        {
            Content = null;
            TELRIRIXTitleFrame img_frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Fotos), m_PhotoCount.ToString(), "");
            if (m_WithSaveImage)
            {
                using (UserDialogs.Loading(TranslationType.Lade_Daten))
                {
                    // A short yield so the loading dialog can show before the synchronous
                    // repository query runs.
                    await Task.Delay(10);
                    List<file_ref> objList = FileRefRepository.GetIncidentImageFile(m_CIncidentObject);
                    // anzahl der Bilder ermitteln
                    if (objList.Any())
                    {
                        m_PhotoCount = 0;
                        ImageGalleryGrid imgGrid = new ImageGalleryGrid(2, ColWidth, objList, OnImageFrameClicked);
                        img_frame.AddViews(new[] { new BoxView { HeightRequest = 10 } });
                        img_frame.AddViews(new[] { imgGrid.DataGrid });
                        img_frame.AddViews(new[] { new BoxView { HeightRequest = 5 } });
                        // The count becomes the number of images whose files actually exist on
                        // disk. For example, five file_refs with one missing file give 4.
                        m_PhotoCount = imgGrid.ImageCount;
                        img_frame.SetFrameActionText(m_PhotoCount.ToString());
                    }
                }
            }
            Content = new ScrollView { Content = img_frame };
        }

        /// <summary>
        /// Same two-column thumbnail layout as ImageGalleryGrid, but it wires taps straight to
        /// OnImageFrameClicked and resets m_PhotoCount to the number of images placed.
        /// </summary>
        private Grid GetGridDataView(List<file_ref> objList)
        {
            var grid_data = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition {Width = new GridLength(ColWidth - 10)},
                    new ColumnDefinition {Width = new GridLength(ColWidth - 10)},
                },
                RowSpacing = 10,
            };
            int rowCount = 0;
            int colCount = 0;
            m_PhotoCount = 0;
            foreach (var itemObj in objList)
            {
                var path = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, itemObj.file_id.filename);
                if (DependencyService.Get<INativeFunctions>().FileExists(path))
                {
                    var img_component = new Image
                    {
                        Source = ImageSource.FromFile(path),
                        HeightRequest = 100,
                        WidthRequest = 100,
                    };
                    grid_data.RowDefinitions.Add(new RowDefinition {Height = 160});
                    img_component.GestureRecognizers.Add(new TapGestureRecognizer {Command = new Command(() => OnImageFrameClicked(itemObj))});
                    grid_data.Children.Add(img_component, colCount, rowCount);
                    // Columns wrap after the second image, so images land at (0,0), (1,0), (0,1),
                    // (1,1) and so on.
                    colCount += 1;
                    if (colCount > 1)
                    {
                        colCount = 0;
                        rowCount += 1;
                    }
                    m_PhotoCount += 1;
                }
            }
            return grid_data;
        }

        /// <summary>
        /// Opens the carousel for the tapped photo. When the carousel reports a delete, the file is
        /// removed from the document folder, then the file row and the file_ref row are removed in
        /// one transaction, and the grid is redrawn.
        /// </summary>
        private void OnImageFrameClicked(file_ref itemObj)
        {
            var vpage = new PhotoCarouselViewPage(itemObj);
            PushPage(vpage);
            vpage.OnDelete = fileRefObj =>
            {
                DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, fileRefObj.file_id.filename), true);
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.Remove(fileRefObj.file_id);
                    CommonSettings.DbRepository.Remove(fileRefObj);
                    trans.Commit();
                }
                RenderImage();
            };
        }

        /// <summary>
        /// A positive id is treated as already synchronized, and the photo is kept. Otherwise, once
        /// the user confirms, the disk file and both rows are removed, and the count is reset
        /// before RenderImage recounts it.
        /// </summary>
        private async void OnDeleteClicked(file_ref item)
        {
            if (item.id > 0)
            {
                await DisplayAlert("Fehler", "Das Foto wurde bereits synchronisiert und kann nicht gelöscht werden", "Ok");
                return;
            }
            if (await DisplayAlert("Warnung", $"Wollen Sie das Foto wirklich löschen?\nBeachten dass die Löschung nicht mehr rückgängig gemacht werden kann", "Ja", "Abbrechen"))
            {
                DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, item.file_id.filename), true);
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.Remove(item.file_id);
                    CommonSettings.DbRepository.Remove(item);
                    trans.Commit();
                }
                m_PhotoCount = 0;
                RenderImage();
            }
        }

        /// <summary>
        /// Stores the display name in `name` and the GUID, which is the on-disk file name, in
        /// `filename`. The file_ref points at the new file row and at this page's incident, and
        /// both rows are committed together. The incident's company is read without null checks.
        /// </summary>
        void SaveImageInTable(string fileName, string guid, long streamSize)
        {
            using (var trans = CommonSettings.DbRepository.BeginWrite())
            {
                var objfile = new file
                {
                    id = 0,
                    name = fileName,
                    filename = guid,
                    type = 0,
                    size = streamSize,
                    last_write_time = DateTimeOffset.Now
                };
                CommonSettings.DbRepository.SaveObj(objfile);
                CommonSettings.DbRepository.SaveObj(new file_ref
                {
                    id = 0,
                    file_id = objfile,
                    ref_db = m_CIncidentObject.company_id.company_name,
                    ref_table = "c_incident",
                    ref_id = m_CIncidentObject,
                    export_type_helper = "Mobile",
                });
                trans.Commit();
            }
        }

        /// <summary>
        /// Shows a warning when picking is unsupported. A picked photo raises the count and is
        /// either copied to the document folder under a GUID name and recorded, or passed to
        /// DoGetImageSource. The grid is redrawn even if the user cancels the picker.
        /// </summary>
        async void OnGaleryFrameClicked()
        {
            if (CrossMedia.Current.IsPickPhotoSupported)
            {
                var photo = await CrossMedia.Current.PickPhotoAsync();
                if (photo != null)
                {
                    m_PhotoCount++;
                    var streamsize = photo.GetStream();
                    if (m_WithSaveImage)
                    {
                        // The display name always gets ".png", whatever format the picked image
                        // has.
                        var fileName = FileRepository.GetFotoValidFileName(m_CIncidentObject, m_BaseName, ".png");
                        var guidName = Guid.NewGuid().ToString();
                        var filePath = photo.Path;
                        var fullPath = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, guidName);
                        DependencyService.Get<INativeFunctions>().SavecFileTodDocPath(filePath, fullPath, true);
                        // The stored size is the length of the picked photo's stream.
                        SaveImageInTable(fileName, guidName, streamsize.Length);
                    }
                    else
                    {
                        DoGetImageSource?.Invoke(streamsize);
                    }
                    photo.Dispose();
                }
                RenderImage();
            }
            else
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning), TranslationManager.GetTranslation(TranslationType.Datenverbindung_im_Offline_Betrieb_nicht_m_glich), TranslationManager.GetTranslation(TranslationType.Ok_OK_));
            }
        }

        async void OnCameraFrameClicked()
        {
            // Initialize must complete before the availability checks, which are read from the
            // media plugin right after it.
            var initfoto = await CrossMedia.Current.Initialize();

            if (CrossMedia.Current.IsCameraAvailable && CrossMedia.Current.IsTakePhotoSupported)
            {
                var save_in_album = false;
                // The photo is copied to the album only for the Enabled setting. Every other value
                // keeps it out of the album.
                if (DeviceConfig.SavePicturesInGalery == SavePicturesInGaleryConfigurationType.Enabled)
                {
                    save_in_album = true;
                }
                // The display name doubles as the camera's file name inside the document
                // directory. The saved copy then lives under file_guid, so the name shown to the
                // user and the name on disk differ.
                var file_name = FileRepository.GetFotoValidFileName(m_CIncidentObject, m_BaseName, ".png");
                var file_guid = Guid.NewGuid().ToString();
                // The camera rotates the image and compresses it at quality 50 before it is
                // stored.
                var options = new StoreCameraMediaOptions
                {
                    Directory = CommonSettings.TELRIRIXMobilDocPathName,
                    Name = file_name,
                    SaveToAlbum = save_in_album,
                    RotateImage = true,
                    CompressionQuality = 50
                };
                var photo = await CrossMedia.Current.TakePhotoAsync(options);
                if (photo != null)
                {
                    m_PhotoCount++;
                    var streamsize = photo.GetStream();
                    if (m_WithSaveImage)
                    {
                        var filePath = photo.Path;
                        var fullPath = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, file_guid);
                        DependencyService.Get<INativeFunctions>().SavecFileTodDocPath(filePath, fullPath, true);
                        SaveImageInTable(file_name, file_guid, streamsize.Length);
                    }
                    else
                    {
                        DoGetImageSource?.Invoke(streamsize);
                    }
                    photo.Dispose();
                    // Unlike the gallery path, this redraw only happens when a photo was actually
                    // taken.
                    RenderImage();
                }
            }
            else
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning), TranslationManager.GetTranslation(TranslationType.Kamera_kann_nicht_aufgerufen_werden), TranslationManager.GetTranslation(TranslationType.Ok_OK_));
            }
        }
    }

    /// <summary>
    /// Builds a grid of 100x100 thumbnails, one per file_ref whose file exists in the document
    /// folder. Each thumbnail sits in a 160-high row and calls objOnClickedAction with its file_ref
    /// when tapped. Two column definitions are always created, each colWidth minus 10 wide;
    /// CameraProvider passes colCount 2.
    /// </summary>
    public class ImageGalleryGrid
    {
        public TELRIRIXGrid DataGrid;
        /// <summary>
        /// Counts only the thumbnails actually placed. Entries whose file is missing on disk are
        /// skipped and not counted.
        /// </summary>
        public int ImageCount;
        public ImageGalleryGrid(int colCount, double colWidth, List<file_ref> objList, Action<file_ref> objOnClickedAction)
        {
            DataGrid = new TELRIRIXGrid()
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition {Width = new GridLength(colWidth - 10)},
                    new ColumnDefinition {Width = new GridLength(colWidth - 10)},
                },
                RowSpacing = 10,
            };
            int rowCount = 0;
            int num_col = 0;
            ImageCount = 0;
            foreach (var itemObj in objList)
            {
                var path = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, itemObj.file_id.filename);
                if (DependencyService.Get<INativeFunctions>().FileExists(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, itemObj.file_id.filename)))
                {
                    var img_component = new Image
                    {
                        Source = ImageSource.FromFile(path),
                        HeightRequest = 100,
                        WidthRequest = 100,
                    };
                    DataGrid.RowDefinitions.Add(new RowDefinition { Height = 160 });
                    img_component.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => objOnClickedAction.Invoke(itemObj)) });
                    DataGrid.Children.Add(img_component, num_col, rowCount);
                    ImageCount += 1;
                    num_col += 1;
                    // Wraps once num_col reaches colCount. With colCount 2, columns go 0, 1, then
                    // back to 0 on the next row.
                    if (num_col > (colCount - 1))
                    {
                        num_col = 0;
                        rowCount += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Static capture and pick helpers for any page. Each stored file is copied into the document
    /// folder under a fresh GUID and recorded through SaveFileInTable.
    /// </summary>
    public static class TakePhotoProvider
    {
        /*
         * CrossMedia Taking the Picture
         */
        public static async Task<MediaFile> PickPhoto(TELRIRIXContentPage contentPage, string fileName)
        {
            // Takes a camera photo despite the method name. It returns null after a warning when
            // no camera is usable, or whatever TakePhotoAsync returns when the user cancels.
            // Unlike the page's camera button, it always saves to the album.
            var initfoto = await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await contentPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning)
                    , TranslationManager.GetTranslation(TranslationType.Kamera_kann_nicht_aufgerufen_werden)
                    , TranslationManager.GetTranslation(TranslationType.Ok_OK_));
                return null;
            }
            StoreCameraMediaOptions options = new StoreCameraMediaOptions
            {
                Directory = CommonSettings.TELRIRIXMobilDocPathName,
                Name = fileName,
                SaveToAlbum = true,
                RotateImage = true,
                CompressionQuality = 50
            };
            return await CrossMedia.Current.TakePhotoAsync(options);
        }

        /*
         * TakePhoto that returnes the FileRefObject
         */
        public static async Task<FileRefObject> TakePhoto(TELRIRIXContentPage contentPage, string fileName, string extension)
        {
            var file_name = FileRepository.GetFotoValidFileName(null, fileName, extension);
            var photo = await PickPhoto(contentPage, file_name);
            FileRefObject fileRefObject = null;
            if (photo != null)
            {
                using (UserDialogs.Loading(TranslationType.Lade_Daten))
                {
                    // Short pause so the loading dialog appears before the copy and the database
                    // write.
                    await Task.Delay(50);
                    fileRefObject = new FileRefObject();
                    fileRefObject.GuId = Guid.NewGuid().ToString();
                    var fullPath = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, fileRefObject.GuId);
                    fileRefObject.FilePath = fullPath;
                    fileRefObject.FileName = file_name;
                    fileRefObject.StreamLength = photo.GetStream().Length;
                    //Save in DocPath
                    var filePath = photo.Path;
                    DependencyService.Get<INativeFunctions>().SavecFileTodDocPath(filePath, fullPath, true);
                    //save in file and fileRef
                    SaveFileInTable(null, fileRefObject.FileName, fileRefObject.GuId, fileRefObject.StreamLength);
                }
                photo.Dispose();
            }
            return fileRefObject;
        }

        /*
         * TakePhoto
         */
        public static async Task<Stream> TakePhoto(TELRIRIXContentPage contentPage, c_incident incidentObj, string baseName, bool withSaveImage)
        {
            var extension = ".png";
            if (CommonSettings.IsAndroid)
            {
                // android only support jpg
                extension = ".jpg";
            }
            var file_name = FileRepository.GetFotoValidFileName(incidentObj, baseName, extension);
            var file_guid = Guid.NewGuid().ToString();
            var photo = await PickPhoto(contentPage, file_name);
            Stream stream = null;
            if (photo != null)
            {
                stream = photo.GetStream();
                if (withSaveImage)
                {
                    using (UserDialogs.Loading(TranslationType.Lade_Daten))
                    {
                        await Task.Delay(50);
                        var filePath = photo.Path;
                        var fullPath = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, file_guid);
                        var streamsize = stream.Length;
                        DependencyService.Get<INativeFunctions>().SavecFileTodDocPath(filePath, fullPath, true);
                        // Renaming only changes the display name stored in `name`. The disk copy
                        // already exists under file_guid and is not touched.
                        file_name = await ShowChangeImgName(contentPage, file_name);
                        SaveFileInTable(incidentObj, file_name, file_guid, streamsize);
                    }
                }
                photo.Dispose();
            }
            return stream;
        }

        /*
         * Select image from gallery
         */
        public static async Task<Stream> PickGaleryImage(TELRIRIXContentPage contentPage
                                                    , c_incident incidentObj
                                                    , string baseName
                                                    , bool withSaveImage)
        {
            if (CrossMedia.Current.IsPickPhotoSupported)
            {
                var photo = await CrossMedia.Current.PickPhotoAsync();
                Stream stream = null;
                if (photo != null)
                {
                    stream = photo.GetStream();
                    if (withSaveImage)
                    {
                        var extension = Path.GetExtension(photo.Path);
                        var file_name = FileRepository.GetFotoValidFileName(incidentObj, baseName, extension);
                        var file_guid = Guid.NewGuid().ToString();
                        var filePath = photo.Path;
                        var fullPath = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, file_guid);
                        var streamsize = stream.Length;
                        DependencyService.Get<INativeFunctions>().SavecFileTodDocPath(filePath, fullPath, true);
                        SaveFileInTable(incidentObj, file_name, file_guid, streamsize);
                    }
                    photo.Dispose();
                }
                return stream;
            }
            else
            {
                await contentPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning)
                    , TranslationManager.GetTranslation(TranslationType.Datenverbindung_im_Offline_Betrieb_nicht_m_glich)
                    , TranslationManager.GetTranslation(TranslationType.Ok_OK_));
            }
            return null;
        }

        /// <summary>
        /// Picks a file of any type allowed by the native layer, not only PDFs. For baseName "B"
        /// and a picked "/x/report.pdf", GetFotoValidFileName gets "B_report" and ".pdf". The bytes
        /// go to the annex store under a GUID and are always recorded. It returns null if the pick
        /// is cancelled or has no file name.
        /// </summary>
        public static async Task<Stream> PickGaleryPdf(c_incident incidentObj, string baseName)
        {
            Stream stream = null;
            FileData fileData;
            var fileTypes = DependencyService.Get<INativeFunctions>().GetAnnexFilePickerAllowedTypes();
            fileData = await CrossFilePicker.Current.PickFile(fileTypes);
            if (fileData != null && !string.IsNullOrEmpty(fileData.FileName))
            {
                stream = fileData.GetStream();
                var extension = Path.GetExtension(fileData.FilePath);
                var original = Path.GetFileNameWithoutExtension(fileData.FilePath);
                var file_name = FileRepository.GetFotoValidFileName(incidentObj, baseName + "_" + original, extension);
                var file_guid = Guid.NewGuid().ToString();
                Utils.SaveByteArrayToAnnex(file_guid, fileData.DataArray);
                SaveFileInTable(incidentObj, file_name, file_guid, stream.Length);
            }
            return stream;
        }

        /*
         * SaveFileInTable()
         */
        public static void SaveFileInTable(c_incident incidentObj, string fileName, string guid, long streamSize)
        {
            using (var trans = CommonSettings.DbRepository.BeginWrite())
            {
                var objfile = new file
                {
                    id = 0,
                    name = fileName,
                    filename = guid,
                    type = 0,
                    size = streamSize,
                    last_write_time = DateTimeOffset.Now
                };
                CommonSettings.DbRepository.SaveObj(objfile);
                CommonSettings.DbRepository.SaveObj(new file_ref
                {
                    id = 0,
                    file_id = objfile,
                    ref_db = incidentObj?.company_id?.company_name,
                    ref_table = "c_incident",
                    ref_id = incidentObj,
                    export_type_helper = "Mobile",
                });
                trans.Commit();
            }
        }

        /*
         * ShowChangeImgName
         */
        public static async Task<string> ShowChangeImgName(TELRIRIXContentPage contentPage, string originalFileName)
        {
            var extension = Path.GetExtension(originalFileName).ToLower();
            var prompt = await Acr.UserDialogs.UserDialogs.Instance.PromptAsync("Aktuelle Dateiname: " + originalFileName, "Dateiname-Anpassung",
                TranslationManager.GetTranslation(TranslationType.Speichern),
                TranslationManager.GetTranslation(TranslationType.Abbrechen),
                originalFileName);
            var result_text = prompt.Text.Trim();
            if (string.IsNullOrEmpty(result_text))
                result_text = originalFileName;
            else if(extension != Path.GetExtension(result_text).ToLower())
                result_text += extension;
            if (result_text.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 || string.IsNullOrEmpty(result_text))
            {
                result_text = originalFileName;
                await contentPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Warning),
                                               "Der Dateiname kann nicht geändert werden.\nDer angegebene Dateiname ist ungültig.",
                                               TranslationManager.GetTranslation(TranslationType.Ok_OK_));
            }
            return result_text;
        }
    }

    /// <summary>
    /// Result of the FileRefObject-returning TakePhoto: FileName is the display name, GuId is the
    /// on-disk name, FilePath is the full document-folder path built from it, and StreamLength is
    /// the size stored in the file row.
    /// </summary>
    public class FileRefObject
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string GuId { get; set; }
        public long StreamLength { get; set; }
    }
}
