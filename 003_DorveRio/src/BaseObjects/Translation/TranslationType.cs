namespace DorveRio.BaseObjects.Translation
{
    /// <summary>
    /// Keys for every translated user-interface text. No member has an explicit value, so C#
    /// numbers them from 0 in the order written, each one higher than the one before. That number
    /// is what gets stored. Add new keys only at the end, and never delete, move or reorder a key.
    /// Any of those changes shifts the number of every key after it, so stored numbers would then
    /// point to different texts. Renaming a key in place keeps its number.
    /// </summary>
    public enum TranslationType
    {
        #region MessageBox

        /// <summary>
        /// First member, so it has the value 0. This group of six takes the values 0 to 5.
        /// </summary>
        MessageBox_Notification_Title,
        MessageBox_Tip_Title,
        MessageBox_Warning_Title,
        MessageBox_Failure_Title,
        MessageBox_Delete_Title,
        MessageBox_Restart_Title,

        #endregion MessageBox

        #region PageController

        /// <summary>
        /// The page controller keys follow the six message box keys, so PageController_Home is 6
        /// and this group covers 6 to 11.
        /// </summary>
        PageController_Home,
        PageController_Tab_Customer,
        PageController_Tab_CIncident,
        PageController_Tab_Scheduler,
        PageController_Tab_Article,
        PageController_Tab_ArticleSet,

        #endregion PageController

        #region Control Output

        /// <summary>
        /// Control_Output_Yes is 12. The 37 keys from here through Control_Stat_Accept take 12 to
        /// 48.
        /// </summary>
        Control_Output_Yes,
        Control_Output_No,
        Control_Output_Ok,
        Control_Output_Now,
        Control_Output_Today,
        Control_Output_TimeInput,
        Control_Output_Information,
        Control_Output_State,
        Control_Output_Searching,
        Control_Output_Quantity,
        Control_Output_Confirm,
        Control_Output_Actual,
        Control_Output_Date,
        Control_Output_CreateDate,
        Control_Output_Free,
        Control_Output_ChooseValue,
        Control_Output_Wait,
        Control_Output_Input,
        Control_Output_Planed,
        Control_Output_Picture,
        Control_Output_Clock,
        Control_Output_From,
        Control_Output_Till,
        Control_Output_Duration,
        Control_Output_Customer,
        Control_Output_Interested,
        Control_Output_Favourite,
        Control_Output_Selected,
        Control_Output_Never,
        Control_Output_Time,
        Control_Output_Accept,
        Control_Output_COrder,
        Control_Output_COffer,
        Control_Output_Price,
        /// <summary>
        /// These state keys sit inside the Control Output region and are numbered where they stand:
        /// Control_State_Open is 46. Moving them to another region would renumber every key between
        /// the old and new place.
        /// </summary>
        Control_State_Open,
        Control_State_Closed,
        Control_Stat_Accept,

        #endregion Control Output

        #region Work Days

        /// <summary>
        /// Full weekday names run Monday to Sunday, WorkDayMo at 49 through WorkDaySu at 55. The
        /// short names follow in the same order, 56 to 62. This order starts the week on Monday,
        /// while System.DayOfWeek starts at Sunday = 0, so a DayOfWeek value does not map to these
        /// keys by a fixed offset without adjusting for Sunday.
        /// </summary>
        WorkDayMo,
        WorkDayTu,
        WorkDayWe,
        WorkDayTh,
        WorkDayFr,
        WorkDaySa,
        WorkDaySu,
        WorkDayShortMo,
        WorkDayShortTu,
        WorkDayShortWe,
        WorkDayShortTh,
        WorkDayShortFr,
        WorkDayShortSa,
        WorkDayShortSu,

        #endregion Work Days

        #region Months

        /// <summary>
        /// The twelve months are consecutive in calendar order, MonthJanuary at 63 through
        /// MonthDecember at 74. Month n therefore lines up with MonthJanuary + (n - 1) only while
        /// nothing is inserted inside this block.
        /// </summary>
        MonthJanuary,
        MonthFebruary,
        MonthMarch,
        MonthApril,
        MonthMay,
        MonthJune,
        MonthJuly,
        MonthAugust,
        MonthSeptember,
        MonthOctober,
        MonthNovember,
        MonthDecember,

        #endregion Months

        #region Control Action

        /// <summary>
        /// The Control Action region also holds the error, question, info and warning keys at its
        /// end. They are numbered in sequence with the action keys.
        /// </summary>
        Control_Action_Change,
        Control_Action_Open,
        Control_Action_Close,
        Control_Action_View,
        Control_Action_Back,
        Control_Action_Search,
        Control_Action_Filter,
        Control_Action_Add,
        Control_Action_Delete,
        Control_Action_Remove,
        Control_Action_Edit,
        Control_Action_Cancel,
        Control_Action_Save,
        Control_Action_Book,
        Control_Action_UnBook,
        Control_Action_Select,
        Control_Action_Select_List,
        Control_Action_SelectAll,
        Control_Action_DeSelect,
        Control_Action_DeSelectAll,
        Control_Action_Share,
        Control_Action_Collapse,
        Control_Action_ShareDescription,
        Control_Action_Enabled,
        Control_Action_Disabled,
        Control_Action_EnabledAuto,
        Control_Action_EnabledSection,
        Control_Error_ValueIsNotSet,
        Control_Question_Delete,
        Control_Question_DeleteAll,
        Control_Action_Save_Info,
        Control_Warning_Delete,

        #endregion Control Action

        #region Common

        /// <summary>
        /// Salutation, address, contact and short unit labels shared by several pages.
        /// </summary>
        Common_Label_Mister,
        Common_Label_Miss,
        Common_Label_AddressUsageType,
        Common_Label_AddressType,
        Common_Label_Street,
        Common_Label_ZipCode,
        Common_Label_City,
        Common_Label_Country,
        Common_Label_PrefixTitle,
        Common_Label_Forename,
        Common_Label_Name,
        Common_Label_Name2,
        Common_Label_Name3,
        Common_Label_Branche,
        Common_Label_UstId,
        Common_Label_Phone,
        Common_Label_MobilPhone,
        Common_Label_Mail,
        Common_Label_Url,
        Common_Label_Fax,
        Common_Label_Misc,
        Common_Label_Link,
        Common_Label_Notice,
        Common_Label_NoResults,
        Common_Label_TimeSpan,
        Common_Label_Time,
        Common_Label_Copy,
        Common_Title_Type_Person,
        Common_Title_Type_Company,
        Common_Title_Label_Company,
        Common_Label_Catalog,
        Common_Label_Project,
        Common_Label_For,
        Common_Label_Number,
        Common_Label_Importance,
        Common_Label_Settlement,
        Common_Label_AppCalendar,
        Common_Label_Difference,
        Common_Label_Description,
        /// <summary>
        /// The five address relation kinds are adjacent, Delivery first and ServiceObject last.
        /// </summary>
        Common_AddressRelationType_Delivery,
        Common_AddressRelationType_Contact,
        Common_AddressRelationType_Project,
        Common_AddressRelationType_Billing,
        Common_AddressRelationType_ServiceObject,
        /// <summary>
        /// Short unit labels in the order hours, minutes, seconds, then unit.
        /// </summary>
        Common_Short_Hours,
        Common_Short_Minutes,
        Common_Short_Seconds,
        Common_Short_Unit,
        Common_Title_Record,

        #endregion Common

        #region Configuration Types

        /// <summary>
        /// Display texts for the settings choices. Each setting's options are adjacent and start
        /// with the setting's name prefix. The two-state settings list Enabled before Disabled. The
        /// trash deletion and future appointment settings list their options from shortest to
        /// longest period.
        /// </summary>
        LanguageConfigurationType_German,
        LanguageConfigurationType_English,
        FontSizeConfigurationType_Small,
        FontSizeConfigurationType_Middle,
        FontSizeConfigurationType_Big,
        FontSizeConfigurationType_Extreme,
        FontFamilyConfigurationType_Arial,
        FontFamilyConfigurationType_ArialBlack,
        FontFamilyConfigurationType_ComicSansMs,
        BackColorConfigurationType_TelririxBlue,
        BackColorConfigurationType_TelririxGreen,
        BackColorConfigurationType_TelririxRed,
        BackColorConfigurationType_TelririxOrange,
        PublicServerConfigurationType_None,
        PublicServerConfigurationType_DirectProxy,
        PublicServerConfigurationType_CalnotorProxy,
        DebugModeConfigurationType_Enabled,
        DebugModeConfigurationType_Disabled,
        SavePicturesInGaleryConfigurationType_Enabled,
        SavePicturesInGaleryConfigurationType_Disabled,
        LoginAfterAppResumeConfigurationType_Enabled,
        LoginAfterAppResumeConfigurationType_Disabled,
        ShowArticlesInReportConfigurationType_Enabled,
        ShowArticlesInReportConfigurationType_Disabled,
        DeleteDatabaseTrashConfigurationType_Never,
        DeleteDatabaseTrashConfigurationType_OneMonth,
        DeleteDatabaseTrashConfigurationType_SixMonth,
        DeleteDatabaseTrashConfigurationType_TwelveMonth,
        FutureAppointmentConfigurationType_OneWeek,
        FutureAppointmentConfigurationType_TwoWeek,

        #endregion Configuration Types

        #region About Page

        AboutPage_Page_Title,
        AboutPage_Frame_Header,
        /// <summary>
        /// Key names are used exactly as written. Correcting the spelling of a name keeps its
        /// number but breaks every reference to the old name.
        /// </summary>
        AvoutPage_Frame_Resource,
        AboutPage_Frame_Database,
        AboutPage_Frame_Version,
        AboutPage_Label_Address,
        AboutPage_Label_Disclaimer,
        AboutPage_Label_SchemaVersion,
        AboutPage_Label_SchemaCount,
        AboutPage_Label_SchemaState,
        AboutPage_Label_Version,
        AboutPage_Label_VersionDate,

        #endregion About Page

        #region Article Booking Page

        ArticleBookingPage_Message_InvalidArticle,
        ArticleBookingPage_Message_InvalidStockArticle,

        #endregion Article Booking Page

        #region Editor Page

        EditorPage_Label_Description,
        EditorPage_Label_Room,
        EditorPage_Label_Text,

        #endregion Editor Page

        #region Article Page

        ArticlePage_Page_Title,
        ArticlePage_Frame_Data,
        ArticlePage_Frame_Pricedata,
        ArticlePage_Frame_ShortText,
        ArticlePage_Frame_LongText,
        ArticlePage_Frame_Info,
        ArticlePage_Label_Number,
        ArticlePage_Label_Disabled,
        ArticlePage_Label_CustomNumber,
        ArticlePage_Label_CustomSearchkey,
        ArticlePage_Label_Ean,
        ArticlePage_Label_Searchkey,
        ArticlePage_Label_SalePrice,
        ArticlePage_Label_SalePriceUnit,
        ArticlePage_Label_SaleListPrice,
        ArticlePage_Label_Priceunit,
        ArticlePage_Label_ArticleUnit,
        /// <summary>
        /// This list provider key sits in the Article Page region and takes its number from that
        /// position.
        /// </summary>
        ListProvider_Error_NothingFound,

        #endregion Article Page

        #region Free Article Page

        FreeArticlePage_Page_Title,
        FreeArticlePage_Label_Article,
        FreeArticlePage_Label_Scan,
        FreeArticlePage_Label_Description,
        FreeArticlePage_Label_ArticleUnit,
        FreeArticlePage_Label_ArticleNrSearchKey,
        FreeArticlePage_Question_SaveScannedArticle,
        FreeArticlePage_Error_ValueNotFound,
        FreeArticlePage_Error_PriceNotZero,
        FreeArticlePage_Error_PriceUnitNotZero,
        FreeArticlePage_Error_QuantityNotZero,
        FreeArticlePage_Info_Article_Found,

        #endregion Free Article Page

        #region Filter Item Dialog

        FilterItemDialog_CIncident_ShowOwn,
        FilterItemDialog_CIncident_ShowOpened,
        FilterItemDialog_CIncident_ShowClosed,
        FilterItemDialog_Scheduler_ShowOwn,
        FilterItemDialog_Customer_ShowCustomers,
        FilterItemDialog_Customer_ShowInteresents,
        FilterItemDialog_Article_ShowFavorites,
        /// <summary>
        /// The Filter_ keys follow the FilterItemDialog_ keys in the same region and continue the
        /// same numbering.
        /// </summary>
        Filter_All,
        Filter_Appointment_Date,
        Filter_Appointment_DeleteDate,
        Filter_Appointment_MineOnly,
        Filter_Appointment_CIncidentOnly,
        Filter_Appointment_UndoneOnly,
        Filter_CIncident_NewCIncidentOnly,
        Filter_CIncident_Accepted,
        Filter_CIncident_ActivCIncident,
        Filter_CIncident_Closed,
        Filter_Customer_Interessent,
        Filter_Customer,
        Filter_Article_Favorite,
        Filter_Article_InStock,
        Filter_Article_InStockPlace,
        Filter_Article_Catalog_Select,
        Filter_Company_Select,
        Filter_Warning_Company_Select_Text,

        #endregion Filter Item Dialog

        #region Customer Satisfaction Dialog

        CustomerSatisfactionDialog_Page_Title,
        /// <summary>
        /// The employee title sits between the customer satisfaction title and the rating types.
        /// The rating types run Excellent, Avarage, Poor.
        /// </summary>
        EmployeeSatisfactionDialog_Page_Title,
        CustomerSatisfactionDialog_Type_Excellent,
        CustomerSatisfactionDialog_Type_Avarage,
        CustomerSatisfactionDialog_Type_Poor,
        CustomerSatisfactionDialog_WorkDone,
        CustomerSatisfactionDialog_Error_NoSatisfactionSelect,

        #endregion Customer Satisfaction Dialog

        #region ImageCapture Provider

        ScannerProvider_Label_DefaultOverlayTopText,
        ScannerProvider_Label_TorchOn,

        #endregion ImageCapture Provider

        #region FlowRecord

        TimeFlowRecordPage_Page_Title,
        TimeFlowRecordPage_Frame_Employee,
        TimeFlowRecordPage_Frame_TimeType,
        TimeFlowRecordPage_Frame_CIncident,
        TimeFlowRecordPage_Frame_WorkTime,
        TimeFlowRecordPage_Frame_PauseTime,
        TimeFlowRecordPage_Question_Book,
        TimeFlowRecordPage_Question_Delete,
        TimeFlowRecordPage_Error_NoEmployee,
        TimeFlowRecordPage_Error_NoTimeType,
        TimeFlowRecordPage_Error_NoCIncident,
        TimeFlowRecordPage_Output_SuccessBooked,
        TimeFlowRecordPage_Output_HistoryStart,
        TimeFlowRecordPage_Output_HistoryEnd,
        TimeFlowRecordPage_Output_RowAdded,
        TimeFlowRecordPage_Notification_Started,
        /// <summary>
        /// This notification key belongs to the FlowRecord region by position, so its number
        /// follows TimeFlowRecordPage_Notification_Started.
        /// </summary>
        AutoTimeFrame_Notification_Started,

        #endregion FlowRecord

        #region TimeFlow

        TimeFlowEmployeePage_Page_Title,
        TimeFlowEmployeePage_Label_Employee,
        TimeFlowEmployeePage_Label_TimeType,
        TimeFlowEmployeePage_Label_Date,
        TimeFlowEmployeePage_Label_DateFrom,
        TimeFlowEmployeePage_Label_DateTo,
        TimeFlowEmployeePage_Title_FailTime,
        TimeFlowEmployeePage_Question_BookCorrection,
        TimeFlowEmployeePage_Question_BookEmployeeTime,
        TimeFlowEmployeePage_Warning_LastLoggedUserEmployee,
        TimeFlowEmployeeListPage_Page_Title,
        TimeFlowEmployeeListPage_Label_FailTime,
        TimeFlowEmployeeListPage_Label_Employee,

        #endregion TimeFlow

        #region TimeFlowInLog

        TimeFlowChargePage_Page_Title,
        TimeFlowChargePage_Label_ArticleCharge,
        TimeFlowChargePage_Error_TimeChargeNotNull,

        #endregion TimeFlowInLog

        #region TimeFlowTimeFlowInLog

        TimeFlowTimePage_Page_NoTimeFlowPos,
        TimeFlowTimePage_Label_TimeFrom,
        TimeFlowTimePage_Label_TimeTo,
        TimeFlowTimePage_Label_AllDay,
        TimeFlowTimePage_Error_StartTimeSmallerThenEndTime,

        #endregion TimeFlowTimeFlowInLog

        #region TimeFlowIncident

        TimeFlowIncidentPage_Page_Title,
        TimeFlowIncidentPage_Label_TimeType,
        TimeFlowIncidentPage_Label_Employee,
        TimeFlowIncidentPage_Label_TimeFrom,
        TimeFlowIncidentPage_Label_TimeTo,
        TimeFlowIncidentPage_Label_TaxEmployee,
        TimeFlowIncidentPage_Label_TaxCustomer,
        TimeFlowIncidentPage_Label_MoreEmployee,
        TimeFlowIncidentPage_Label_TimeWorkTag,
        TimeFlowIncidentPage_Label_OneTimeWorkTag,
        TimeFlowIncidentPage_Label_Output_Today,
        TimeFlowIncidentPage_Label_UseWorkValue,
        TimeFlowIncidentPage_Error_TimeOverflow,
        TimeFlowIncidentPage_Error_EmployeeNotNull,
        TimeFlowIncidentPage_Error_TimeTypeNotNull,
        TimeFlowIncidentPage_Error_WorkTimeToShort,
        TimeFlowIncidentPage_Error_TimeWorkTagSum,

        #endregion TimeFlowIncident

        #region Customer

        CustomerPage_Page_Title,
        CustomerPage_Blocked_Notification,
        CustomerPage_Frame_Data,
        CustomerPage_Frame_Address,
        CustomerPage_Frame_Notes,
        CustomerPage_Frame_Info,
        CustomerPage_Frame_MoreAddress,
        CustomerPage_Frame_ContactData,
        CustomerPage_Frame_OtherData,
        CustomerPage_Label_Number,
        CustomerPage_Label_Companyname,
        CustomerPage_Label_Givenname,
        CustomerPage_Label_Surname,
        CustomerPage_Label_IsInterested,
        CustomerPage_Label_IsPrivate,
        CustomerPage_Label_CustomerManager,
        CustomerPage_Label_CustomerCounterpart,
        CustomerPage_Menu_Scheduler,
        CustomerPage_Menu_History,
        CustomerPage_Menu_NewCIncident,
        CustomerSchedulerPage_Page_Title,
        CustomerSchedulerPage_Frame_Scheduler,
        CustomerHistoryPage_Page_Title,
        CustomerHistoryPage_Frame_Cincident,

        #endregion Customer

        #region Quantity Input Dialog

        QuantityInputDialog_Error_WrongValue,
        QuantityInputDialog_Button_Details,
        QuantityInputDialog_Label_NoDetailsFound,
        QuantityInputDialog_Message_StockArticle_NoFound,
        QuantityInputDialog_Message_StockArticleQuantity_Exceeded,

        #endregion Quantity Input Dialog

        #region CIncident

        CIncidentPage_Page_Title,
        CIncidentPage_State_Notification,
        CIncidentPage_Frame_Data,
        CIncidentPage_Frame_Subject,
        CIncidentPage_Frame_Notes,
        CIncidentPage_Frame_Info,
        CIncidentPage_Frame_Address,
        CIncidentPage_Frame_WorkAddress,
        CIncidentPage_Frame_ContactInfo,
        CIncidentPage_Frame_AppointmentInfo,
        CIncidentPage_Frame_SOrder,
        CIncidentPage_Frame_OsmWithoutTimeFlow,
        CIncidentPage_Menu_TimeFlow,
        CIncidentPage_Menu_FollowCIncident,
        CIncidentPage_Menu_SOrder,
        CIncidentPage_Menu_StockBooking,
        CIncidentPage_Menu_Scheduler,
        CIncidentPage_Menu_TakePhoto,
        CIncidentPage_Menu_Annex,
        CIncidentPage_Label_Number,
        CIncidentPage_Label_CustomerNumber,
        CIncidentPage_Label_ImageImportFromGalery,
        CIncidentPage_Label_ImageImportFromCamera,
        CIncidentPage_Message_Unconfirmed,
        CIncidentPage_Message_ChangeDeliveryAddressRel,
        CIncidentPage_Message_NoDeliveryAddressRel,
        CIncidentPage_Message_ChangeDeliveryAddressRelQuestion,
        CIncidentPage_Label_RefNumber,
        CIncidentPage_Label_Commission,
        CIncidentPage_Annex_Filename,
        CIncidentPage_Annex_File_Available,
        CIncidentPage_Annex_ChangeDate,
        CIncidentSchedulerPage_Page_Title,
        CIncidentSchedulerPage_Frame_Scheduler,
        CIncidentHistoryPage_Page_Title,

        #endregion CIncident

        #region CreateTimeFlowPositionPage

        CIncidentBookingDetailPage_Page_Title,
        CIncidentBookingDetailPage_Label_ExecuteWorkText,
        CIncidentBookingDetailPage_Label_Time,
        CIncidentBookingDetailPage_Label_Article,
        CIncidentBookingDetailPage_Label_CIncident,
        CIncidentBookingDetailPage_Label_ArticleSet,
        CIncidentBookingDetailPage_Label_TimeCharge,
        CIncidentBookingDetailPage_Label_TimeOSM,
        CIncidentBookingDetailPage_Label_SignatureError,
        CIncidentBookingDetailPage_Menu_BookedArticles,
        CIncidentBookingDetailPage_Menu_BoqPositions,
        CIncidentBookingDetailPage_Label_Collapse,
        CIncidentBookingDetailPage_Label_ArticleCharge,
        CIncidentBookingDetailPage_Label_SignatureStateInfo,
        CIncidentBookingDetailPage_Message_NoPositions,
        CIncidentBookingDetailPage_Message_ChangeSignature,
        CIncidentBookingDetailPage_Message_DeleteSignature,
        CIncidentBookingDetailPage_Error_DeleteTimeFlow,
        CIncidentBookingDetailPage_Message_DeleteTimeFlow,

        #endregion CreateTimeFlowPositionPage

        #region MainMenu

        MainMenuPage_Page_Title,
        MainMenuPage_Label_Cars,
        MainMenuPage_Label_NoCars,
        MainMenuPage_Label_Logout,
        MainMenuPage_Label_BarCode,
        MainMenuPage_Label_QRCode,
        MainMenuPage_Category_Tools,
        MainMenuPage_Category_App,
        MainMenuPage_Frame_OpenRecord,
        MainMenuPage_SyncHelpInfo,

        #endregion MainMenu

        #region SyncPage

        SyncPage_Page_Title,
        SyncPage_Button_Sync,
        SyncPage_Label_Connecting,
        SyncPage_Label_Article_Set,
        SyncPage_Label_ConnectionRefused,
        SyncPage_Message_CannotResolveHost,
        SyncPage_Output_SuccessSync,
        SyncPage_Label_Repeat,
        SyncPage_Label_FetchingData,
        SyncPage_Message_NoSyncInDemoMode,
        SyncPage_Message_DeviceNotRegistered,
        SyncPage_Message_Check_OpenData,

        #endregion SyncPage

        #region OpenSyncListPage

        OpenSyncListPage_Page_Title,
        OpenSyncListPage_Label_OpenSync,

        #endregion OpenSyncListPage

        #region OrderPage

        SOrderPage_Page_Title,
        SOrderPage_Label_Article,
        SOrderPage_Label_Supplier,
        SOrderPage_ShipmentType_DeliveryType,
        SOrderPage_ShipmentType_Delivery,
        SOrderPage_ShipmentType_Collection,
        SOrderPage_ShipmentType_Way,
        SOrderPage_ShipmentType_IsCallOrder,
        SOrderPage_Label_BoqPosNr,
        SOrderPage_Error_SupplierNotNull,
        SOrderPage_Error_ArticleNotFound,
        SOrderPage_Question_BookOrder,
        SOrderPage_Question_BookCorrection,

        #endregion OrderPage

        #region SaveErrorJournalPage

        SaveErrorJournal_Page_Title,

        #endregion SaveErrorJournalPage

        #region RegisterPage

        RegisterPage_Page_Title,
        RegisterPage_Label_RegisterDevice,
        RegisterPage_Label_Connecting,
        RegisterPage_Label_ConnectionRefused,
        RegisterPage_Message_CannotResolveHost,
        RegisterPage_Output_SuccessRegistered,
        RegisterPage_Output_DeviceBlocked,
        RegisterPage_Output_EmptyUsersResult,
        RegisterPage_Label_Repeat,

        #endregion RegisterPage

        #region SetupAssistentPage

        SetupAssistentPage_Page_Title,
        SetupAssistentPage_Frame_ManuelSetup,
        SetupAssistentPage_Frame_AutomaticSetup,
        SetupAssistentPage_Desc_Manual,
        SetupAssistentPage_Desc_Automatic,
        SetupAssistentPage_Label_Start,

        #endregion SetupAssistentPage

        #region TimeFlowDocReportPage

        TimeFlowDocReportPage_Page_Title,
        TimeFlowDocReportPage_Page_EMailSubject,
        TimeFlowDocReportPage_Page_EMailText,
        TimeFlowDocReportPage_Page_NewEMailText,

        #endregion TimeFlowDocReportPage

        #region ReportPage

        TimeFlowReportPage_Page_Title,
        TimeFlowReportPage_Label_ExecuteWorkText,
        TimeFlowReportPage_Label_Article,
        TimeFlowReportPage_Label_ArticleSet,
        TimeFlowReportPage_Label_TimeCost,
        TimeFlowReportPage_Label_TimeOSM,
        TimeFlowReportPage_AppointmentDone,
        TimeFlowReportPage_WorkDone,

        #endregion ReportPage

        #region ExpensePage

        UserNotesPage_Page_Title,

        #endregion ExpensePage

        #region StockBooking

        StockBookingPage_Page_Title,
        StockBookingPage_Button_Scan,
        StockBookingPage_Label_ArticleList,
        StockBookingPage_Label_StockArticleList,
        StockBookingPage_Label_ArticleImage,
        StockBookingPage_Label_ArticleScan,
        StockBookingPage_Label_CIncident,
        StockBookingPage_Label_StockName,
        StockBookingPage_Error_CIncidentNotNull,
        StockBookingPage_Error_StockNotNull,
        StockBookingPage_Error_ArticlesNotNull,
        StockBookingPage_Question_BookStockBooking,
        StockBookingPage_Question_BookCorrection,

        #endregion StockBooking

        #region Stocktake

        StocktakePage_Title,
        StocktakePage_Button_Scan,
        StocktakePage_Label_List,
        StocktakePage_Label_StartDate,
        StocktakePosPage_Label_StocktakeQuantity,
        StocktakePosPage_Label_StockPlace,
        StocktakePosPage_FilterHidePos,
        StocktakePosPage_FilterShowPos,
        StocktakePosPage_Label_ExpectedQuantity,
        StocktakePosPage_Question_BookStocktakePos,
        StocktakePosPage_BookNegativStocktakePos,
        StocktakePage_Question_BookStocktake,
        StocktakePage_Question_BookCorrection,
        StocktakePage_Question_AddInvalidArticleInStocktakePos,

        #endregion Stocktake

        #region Bqp Pos Template

        BoqPosPage_PosType,
        BoqPosPage_Article,
        BoqPosPage_FreeArticle,
        BoqPosPage_Set,
        BoqPosPage_FreeSet,
        BoqPosPage_Time,
        BoqPosPage_FreeTime,
        BoqPosPage_Article_Number,
        BoqPosPage_Pos_Number,

        #endregion Bqp Pos Template

        #region BoqPos

        BoqPos_Article,
        BoqPos_NoBoqPos,

        #endregion BoqPos

        #region Service Object Overview

        ServiceObjectPage_TargetValue,
        ServiceObjectPage_Value,
        ServiceObjectPage_Unit,
        ServiceObjectPage_Note,
        ServiceObjectPage_Device,
        ServiceObjectPage_Service,
        ServiceObjectPage_ServiceObject,
        ServiceObjectPage_MeasureValue,
        ServiceObjectPage_Description,
        ServiceObjectPage_Info,

        #endregion Service Object Overview

        #region Signature Pad Provider

        SignaturePadProvider_EmployeePage_Title,
        SignaturePadProvider_CustomerPage_Title,
        SignaturePadProvider_Page_Title,
        SignaturePadProvider_Label_SignFrom,
        SignaturePadProvider_Frame_SignatureFailureReason,
        SignaturePadProvider_Frame_Disclaimer,
        SignaturePadProvider_Label_Delete,
        SignaturePadProvider_Label_Customer,
        SignaturePadProvider_Label_Employee,
        SignaturePadProvider_Button_Skip,
        SignaturePadProvider_Message_CustomerDisclaimer,
        SignaturePadProvider_Message_EmployeeDisclaimer,
        SignaturePadProvider_Error_SignNotNull,
        SignaturePadProvider_Error_SignCannotSaved,

        #endregion Signature Pad Provider

        #region CameraProvider

        CameraProvider_Page_Title,
        CameraProvider_Frame_Camera,
        CameraProvider_Frame_Galery,
        CameraProvider_Frame_SavedImages,
        CameraProvider_Frame_PhotoName,
        CameraProvider_Desc_OpenCamera,
        CameraProvider_Desc_OpenGalery,
        CameraProvider_Desc_OpenSavedImage,
        CameraProvider_Error_CannotAccessGalery,
        CameraProvider_Error_CannotAccessCamera,

        #endregion CameraProvider

        #region PhotoView

        PhotoViewProvider_Page_Title,
        PhotoViewProvider_Frame_Thumbnail,

        #endregion PhotoView

        #region Settings

        SettingsPage_Page_Title,
        SettingsPage_Frame_Common,
        SettingsPage_Frame_Connection,
        SettingsPage_Frame_Permission,
        SettingsPage_Frame_Others,
        SettingsPage_Desc_Common,
        SettingsPage_Desc_Connection,
        SettingsPage_Desc_Permission,
        SettingsPage_Desc_Others,
        SettingsPage_Notification_Text,
        SettingsPage_DeleteAllData,
        SettingsPage_DeleteAllData_Text,
        SettingsPage_DeleteAllData_Question_Text,
        SettingsPage_DeleteAllData_Warning_Text,

        #endregion Settings

        #region History

        UserHistoryPage_Page_Title,
        UserHistoryPage_Frame_InfoHeader,
        UserHistoryPage_Grid_Date,
        UserHistoryPage_Grid_User,
        UserHistoryPage_Grid_Action,
        UserHistoryPage_Grid_Description,
        UserHistoryOverviewSettingsPage_Page_Title,
        UserHistoryOverviewSettingsPage_Label_AllUsers,
        UserHistoryOverviewSettingsPage_Frame_Date,
        UserHistoryOverviewSettingsPage_Frame_User,

        #endregion History

        #region Common Settings Page - Section

        CommonSettingsPage_Frame_Language,
        CommonSettingsPage_Frame_FontSize,
        CommonSettingsPage_Frame_FontFamily,
        CommonSettingsPage_Frame_BackColor,
        CommonSettingsPage_Message_SetupDone,

        #endregion Common Settings Page - Section

        #region Connection Settings Page - Section

        ConnectionSettingsPage_Frame_PublicHost,
        ConnectionSettingsPage_Frame_PrivateHost,
        ConnectionSettingsPage_Frame_PrivateHost_Text,
        ConnectionSettingsPage_Frame_PrivateHostName,
        ConnectionSettingsPage_Frame_PrivateHostName_Text,

        #endregion Connection Settings Page - Section

        #region Permission Settings Page - Section

        PermissionSettingsPage_Frame_SaveToGalery,

        #endregion Permission Settings Page - Section

        #region Other Settings Page - Section

        OtherSettingsPage_LoginInfo,
        OtherSettingsPage_Frame_DebugMode,
        OtherSettingsPage_Frame_TaskMode,
        OtherSettingsPage_Frame_LoginAfterResume,
        OtherSettingsPage_Frame_ShowArticlesInTimeFlowReport,
        OtherSettingsPage_Frame_TimeFlowPrintPdfReport,
        OtherSettingsPage_Frame_DatabaseDeleteScheduler,
        OtherSettingsPage_Frame_FutureAppointment,
        OtherSettingsPage_Frame_AppCalendar_Show,
        OtherSettingsPage_Frame_TimeFlowOverlap_Show,
        OtherSettingsPage_Frame_TimeFlowOverlapText_Show,
        OtherSettingsPage_Frame_RoundedTime,

        #endregion Other Settings Page - Section

        #region AutoTime Page Sections

        AutoTimePage_Frame_ShowActiv,
        AutoTimePage_Frame_Timetype,

        #endregion AutoTime Page Sections

        #region WorkTimeOverview

        WorkTimeOverviewPage_Page_Title,
        WorkTimeOverviewPage_Frame_InfoHeader,
        WorkTimeOverviewPage_Label_TimeSpan,
        WorkTimeOverviewPage_Label_Employee,
        WorkTimeOverviewPage_Label_WorkTime,
        WorkTimeOverviewPage_Label_PauseTime,
        WorkTimeOverviewPage_Label_Timetype,
        WorkTimeOverviewPage_Label_NoTimeFlow,
        WorkTimeOverviewPage_Grid_Date,
        WorkTimeOverviewPage_Grid_Employeecost,
        WorkTimeOverviewPage_Grid_Employee,
        WorkTimeOverviewPage_Grid_Time,
        WorkTimeOverviewPage_Grid_Timetype,

        #endregion WorkTimeOverview

        #region WorkTimeOverviewSettings

        WorkTimeOverviewSettingsPage_Page_Title,
        WorkTimeOverviewSettingsPage_Frame_StartDate,
        WorkTimeOverviewSettingsPage_Frame_EndDate,
        WorkTimeOverviewSettingsPage_Frame_Employee,
        WorkTimeOverviewSettingsPage_Frame_TimeType,
        WorkTimeOverviewSettingsPage_Label_AllEmployees,
        WorkTimeOverviewSettingsPage_Label_AllTimetypes,
        WorkTimeOverviewSettingsPage_Error_WrongTimeSpan,

        #endregion WorkTimeOverviewSettings

        #region Appointment Page

        SchedulerPage_Page_Title,
        SchedulerPage_ResouceUsers_Title,
        SchedulerPage_Frame_Data,
        /// <summary>
        /// This name differs from the other SchedulerPage_ keys and must be referenced exactly as
        /// written.
        /// </summary>
        ScheudlerPage_Frame_Subject,
        SchedulerPage_Frame_Time,
        SchedulerPage_Frame_Employee,
        SchedulerPage_Frame_Description,
        SchedulerPage_Label_Location,
        SchedulerPage_Label_IsPrivate,
        SchedulerPage_Label_IsDone,
        SchedulerPage_Label_IsAllDay,
        SchedulerPage_Label_StartDate,
        SchedulerPage_Label_EndDate,
        SchedulerPage_Label_StartTime,
        SchedulerPage_Label_EndTime,
        SchedulerPage_Label_Category,
        SchedulerPage_Label_Link,
        SchedulerPage_Label_Panned_For,
        SchedulerPage_Question_CloseScheduler,
        SchedulerPage_Question_OpenScheduler,
        SchedulerPage_State_Notification,
        SchedulerPage_StartTime_EndTime_Error,

        #endregion Appointment Page

        #region Task Page

        SchedulerTaskPage_Page_Title,
        SchedulerTaskPage_Page_Label_StartDate,
        SchedulerTaskPage_Page_Label_EndDate,
        SchedulerTaskPage_Page_Label_Owner,
        SchedulerTaskPage_Page_Label_DelegatedTo,
        /// <summary>
        /// The importance types are listed High, Low, Normal, not in rising order. Code that
        /// compares these keys by number would not get importance order.
        /// </summary>
        SchedulerTaskPage_ImportanceTypeHigh,
        SchedulerTaskPage_ImportanceTypeLow,
        SchedulerTaskPage_ImportanceTypeNormal,
        /// <summary>
        /// The appointment state keys are numbered as part of the Task Page region.
        /// </summary>
        SchedulerAppointment_Done,
        SchedulerAppointment_Undone,
        SchedulerAppointment_Canceled,

        #endregion Task Page

        #region TabContentViewerSettings Page View

        TabContentViewerSettings_Page_Title,
        TabContentViewerSettings_Frame_Class,

        #endregion TabContentViewerSettings Page View

        #region NewIncidentPage

        NewIncidentPage_Page_Title,
        NewIncidentPage_Label_ActualBookings,
        NewIncidentPage_Label_Subject,
        NewIncidentPage_Label_ReachablePhone,
        NewIncidentPage_Label_ReachableWhen,
        NewIncidentPage_Error_ValueNotNull,
        NewIncidentPage_Question_ValueNotSetSaveNow,
        /// <summary>
        /// Referenced by this exact name. Its number follows
        /// NewIncidentPage_Question_ValueNotSetSaveNow.
        /// </summary>
        NewIOncidentPage_Question_SuccessSave,

        #endregion NewIncidentPage

        #region NewContactPage

        NewContactPage_Page_Title,
        NewContactPage_Label_ContactType,
        NewContactPage_Error_ValueNotNull,
        NewContactPage_Error_MainAddressNotSet,

        #endregion NewContactPage

        #region NewAddress

        NewAddressPage_Page_Title,
        NewAddressPage_Page_NewAddress,
        NewAddressPage_Page_NewAddressDescription,
        NewAddressPage_Page_OldAddress,
        NewAddressPage_Page_OldAddressDescription,
        NewAddressPage_Label_SelectAddress,
        NewAddressPage_Label_ContactData,
        NewAddressPage_Error_ValueNotNull,
        NewAddressPage_Error_CustomerExist,

        #endregion NewAddress

        #region New Customer

        NewCustomerPage_Page_Title,
        NewCustomerPage_Page_TitleDescription,
        NewCustomerPage_Label_Company,
        NewCustomerPage_Label_PrivateCustomer,
        NewCustomerPage_Label_IsInterested,
        NewCustomerPage_Label_Notes,
        NewCustomerPage_Frame_MainAddress,

        #endregion New Customer

        #region OSM

        OsmPosPage_Page_Title,
        OsmPosPage_Label_OsmRoom,
        OsmPosPage_Label_BoqPosNr,
        OsmPosPage_Label_BoqPosOldQuantity,
        OsmPosPage_Label_BoqCalculationFormula,
        OsmPosPage_Label_ArticleSet,
        OsmPosPage_Error_OsmRoomNotNull,
        OsmPosPage_Error_OsmNotNull,
        OsmPosPage_Error_ChooseLVPos,
        OsmPosPage_Error_QuantityNotZero,
        OsmPosPage_Error_OsmPositionNull,

        /// <summary>
        /// The OsmPage_ keys continue straight after the OsmPosPage_ keys. The blank line above
        /// does not break the numbering.
        /// </summary>
        OsmPage_Label_CIncident,
        OsmPage_Label_ExecuteDate,
        OsmPage_Error_ArticlesNotNull,
        OsmPage_Question_OsmBooking,
        /// <summary>
        /// Referenced with this exact casing, since C# member names are case-sensitive.
        /// </summary>
        OSMPage_Question_BookCorrection,

        #endregion OSM

        #region Login

        LoginPage_Frame_LoginData,
        LoginPage_Label_Username,
        LoginPage_Label_Company,
        LoginPage_Label_Pin,
        LoginPage_Label_SavePin,
        LoginPage_Button_Login,
        LoginPage_Menu_ReSyncUsers,
        LoginPage_Menu_Support,
        LoginPage_Menu_DeleteDefault,
        LoginPage_Message_NoCompanys,
        LoginPage_Message_NoUsers,
        LoginPage_Message_InvalidPin,
        LoginPage_Message_ReSyncUsers,

        #endregion Login

        #region Welcome Page

        WelcomePage_Page_Title,
        WelcomePage_Frame_Description,
        WelcomePage_Button_Start,
        WelcomePage_Button_Demo,

        #endregion Welcome Page

        #region GPS

        GPS_Title,
        GPS_Setting,

        #endregion GPS

        #region GPS History

        GPSHistory_Title,

        #endregion GPS History

        #region GPSPage

        GPSPage_Title,
        GPSPage_Label_List,
        GPSPage_EventType,
        GPSPage_Latitude,
        GPSPage_Longitude,
        GPSPage_Timestamp,
        GPSPage_CustomerSignature,
        GPSPage_Delete_Signature,
        GPSPage_Time_Collection_Start,
        GPSPage_Time_Collection_End,
        GPSPage_Time_Collection_Save,

        #endregion GPSPage

        #region ReportPDF

        TimeFlowArticleTemplate_Label_Number,
        TimeFlowArticleTemplate_Label_Price,
        TimeFlowArticleTemplate_Label_MwSt,
        StockPosTemplate_Label_UseableQuantity,
        PdfDocument_IncidentNr,
        /// <summary>
        /// Referenced by these exact names. Their numbers follow PdfDocument_IncidentNr.
        /// </summary>
        Html_von,
        Html_bis,

        #endregion ReportPDF

        #region Article Ident Finder

        /// <summary>
        /// Last keys in the list. New keys go after ArticleIdent_Page_Select so that all existing
        /// numbers stay the same.
        /// </summary>
        ArticleIdent_Page_Title,
        ArticleIdent_Page_Select,

        #endregion Article Ident Finder
    }
}
