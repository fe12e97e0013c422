/*
 * Holds image file names as string constants, one member per picture, so other code names an image
 * by member instead of repeating a literal. Utils, for example, passes CameraButtonImage to
 * ImageSource.FromFile as the placeholder when it has no picture bytes. Each value is a bare .png
 * file name with no folder part.
 */
namespace DorveRio.Common
{
    /// <summary>
    /// Only const fields are declared. A C# const string is copied into every compiled caller, so a
    /// changed value takes effect only where the calling code is rebuilt. The image resource must
    /// carry exactly the new file name.
    /// </summary>
    public sealed class Images
    {
        /// <summary>
        /// These first values have no control_ or menu_ prefix, unlike most of the list. The value,
        /// not the member name, decides which resource is loaded.
        /// </summary>
        public const string TELRIRIXBackgroundImage = "telririx_background.png";
        public const string TELRIRIXLogo = "telririx_logo.png";
        /// <summary>
        /// TELRIRIXUser points to user_silhouette.png, and the member name shares no part of that
        /// file name.
        /// </summary>
        public const string TELRIRIXUser = "user_silhouette.png";
        public const string TELRIRIXHomeImage = "control_home_page.png";
        public const string SyncHelpImage = "sync_help.png";
        public const string SyncHelpInfoImage = "sync_help_info.png";
        /// <summary>
        /// GPSHistorieImage carries a size suffix in its file name (control_gps_24.png).
        /// GPSColorImage uses the _color suffix found on the other colored variants.
        /// </summary>
        public const string GPSHistorieImage = "control_gps_24.png";
        public const string GPSColorImage = "control_gps_color.png";
        public const string AddressBookImage = "address_book.png";
        public const string BackButtonImage = "control_back.png";
        public const string BackColorButtonImage = "control_back_color.png";
        public const string NewButtonImage = "control_new.png";
        public const string NextButtonImage = "control_next.png";
        public const string NextColorButtonImage = "control_next_color.png";
        /// <summary>
        /// NextColorButtonImage2 is a separate file, control_next_color2.png, not another name for
        /// the value on the line above.
        /// </summary>
        public const string NextColorButtonImage2 = "control_next_color2.png";
        /// <summary>
        /// Despite its name, PreviousColorButton maps to control_previous.png, with no _color
        /// suffix, and the member lacks the usual Image ending.
        /// </summary>
        public const string PreviousColorButton = "control_previous.png";
        public const string DownColorButtonImage = "control_down_color.png";
        public const string BookButtonImage = "control_book.png";
        public const string UnBookButtonImage = "control_unbook.png";
        public const string InfoButtonImage = "control_information.png";
        public const string AddButtonImage = "control_add.png";
        public const string CopyButtonImage = "control_copy.png";
        public const string AddToolbarImage = "control_toolbar_add.png";
        public const string CloseButtonImage = "control_close.png";
        public const string ColorEditButtonImage = "control_edit_color.png";
        public const string DeleteButtonImage = "control_delete.png";
        /// <summary>
        /// ColorDeleteButtonImage uses a _red suffix where the other colored variants use _color.
        /// </summary>
        public const string ColorDeleteButtonImage = "control_delete_red.png";
        public const string DeleteBasketImage = "control_deletebasket.png";
        public const string SearchButtonImage = "control_search.png";
        public const string SignatureButtonImage = "control_signature.png";
        public const string SaveButtonImage = "control_save.png";
        public const string ShareButtonImage = "control_share.png";
        public const string CorrectButtonImage = "control_correct.png";
        public const string ReportButtonImage = "control_report.png";
        public const string CheckButtonImage = "control_check.png";
        public const string CheckColorButtonImage = "control_check_color.png";
        public const string UnCheckButtonImage = "control_uncheck.png";
        public const string CheckListButtonImage = "control_checklist.png";
        public const string ExpandButtonImage = "control_expand.png";
        public const string CompanyButtonImage = "control_company.png";
        /// <summary>
        /// AboutButtonPage ends in Page but holds an image file name like the rest, and it uses the
        /// menu_ prefix.
        /// </summary>
        public const string AboutButtonPage = "menu_about.png";
        public const string WorkTagButtonImage = "control_worktag.png";
        public const string EmployeeButtonImage = "control_employee.png";
        public const string ClockButtonImage = "control_clock.png";
        public const string FilterButtonImage = "control_filter.png";
        /// <summary>
        /// The spelling galery occurs in both the member names and the file names here, so a search
        /// for gallery finds neither.
        /// </summary>
        public const string GaleryButtonImage = "control_galery.png";
        public const string GaleryButtonSmallImage = "control_galery_small.png";
        public const string PdfButtonSmallImage = "control_pdf_small.png";
        public const string CameraButtonImage = "control_camera.png";
        public const string CameraButtonSmallImage = "control_camera_small.png";
        public const string CollapseButtonImage = "control_collapse.png";
        public const string PhoneButtonImage = "control_telephone_handset.png";
        public const string MobileButtonImage = "control_mobile_phone.png";
        public const string MailButtonImage = "control_mail.png";
        public const string FaxButtonImage = "control_telephone_fax.png";
        public const string BrowserButtonImage = "control_application_browser.png";
        public const string ViewsButtonImage = "control_views.png";
        /// <summary>
        /// The member name spells Calender while its value spells calendar_day.png.
        /// </summary>
        public const string CalenderDayButtonImage = "calendar_day.png";
        public const string RubberButtonImage = "control_rubber.png";
        public const string BaggageCartImage = "control_baggage_cart.png";
        public const string BaggageCartArrowImage = "control_baggage_cart_arrow.png";
        public const string BarQRSanButtonImage = "control_barqrcode.png";
        public const string WorkresClockImage = "control_workers_clock.png";
        /// <summary>
        /// SOrderImage maps to control_document_red_out.png. The file name shares nothing with the
        /// member name, so search by value when tracing the resource.
        /// </summary>
        public const string SOrderImage = "control_document_red_out.png";
        public const string CustomerImage = "control_users.png";
        public const string CIncidentImage = "control_cincident.png";
        public const string TimeFlowImage = "control_clipboard_task.png";
        public const string ArticleAcountTransferImage = "control_article_account_transfer.png";
        public const string BoqPosArticleImage = "control_boq_pos_article.png";
        public const string TimeFlowRecordStart = "control_stopwatch_start.png";
        public const string TimeFlowRecordPause = "control_stopwatch_pause.png";
        public const string TimeFlowRecordStop = "control_stopwatch_stop.png";
        public const string SetupAssistantQR = "control_qrsettings.png";
        public const string SetupAssistantManual = "control_manualsettings.png";
        public const string LockImage = "control_lock.png";
        public const string SettingsImage = "menu_settings.png";
        public const string Satisfaction = "control_satisfaction.png";
        /// <summary>
        /// These three members write SatisFaction with a capital F, unlike Satisfaction on the line
        /// above. Their values all begin with satisfaction_, and the middle one keeps the spelling
        /// avarage in both member and file.
        /// </summary>
        public const string SatisFactionExcellent = "satisfaction_excellent.png";
        public const string SatisFactionAvarage = "satisfaction_avarage.png";
        public const string SatisFactionPoor = "satisfaction_poor.png";
        /// <summary>
        /// The MainMenu group mixes prefixes: Error, History, Open and ReSync point to control_
        /// files, while the others point to menu_ files.
        /// </summary>
        public const string MainMenuSync = "menu_sync.png";
        /// <summary>
        /// MainMenuRecord maps to menu_clock.png and MainMenuCars to menu_shipping.png, so member
        /// and file names differ here.
        /// </summary>
        public const string MainMenuRecord = "menu_clock.png";
        public const string MainMenuCars = "menu_shipping.png";
        public const string MainMenuNotes = "menu_notes.png";
        public const string MainMenuError = "control_error.png";
        public const string MainMenuHistory = "control_history.png";
        public const string MainMenuLogout = "menu_logout.png";
        public const string MainMenuQR = "menu_qr.png";
        public const string MainMenuBarCode = "menu_barcode.png";
        public const string MainMenuOpen = "control_open.png";
        public const string MainMenuReSync = "control_sync.png";
        public const string LoginPageUsername = "control_username.png";
        public const string RecordButtonImage = "control_pencil.png";
        public const string RecordColorButtonImage = "control_pencil_color.png";
        /// <summary>
        /// TimeFlowTime maps to control_articletime.png and TimeFlowArticleCharge to
        /// control_poscost.png, so the member names do not match their files.
        /// </summary>
        public const string TimeFlowTime = "control_articletime.png";
        public const string TimeFlowArticle = "control_article.png";
        public const string TimeFlowArticleSet = "control_articleset.png";
        public const string TimeFlowFreeArticle = "control_freearticle.png";
        public const string TimeFlowArticleCharge = "control_poscost.png";
        public const string TimeFlowOsm = "control_osm.png";
        public const string PosFreeArticleSet = "control_freearticleset.png";
        public const string PosFreeArticleTime = "control_freearticletime.png";
        public const string PosFreeCost = "control_freecost.png";
        public const string PosCollection = "control_pos_collection.png";
        public const string PosGroup = "control_pos_group_pos.png";
        public const string PosLos = "control_pos_los.png";
        /// <summary>
        /// The file name spells titel while the member spells Title.
        /// </summary>
        public const string PosTitle = "control_pos_titel.png";
    }
}
