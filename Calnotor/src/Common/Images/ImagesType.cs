/*
 * Names each icon the program can show as a member of one enum, and ties each member to a bare
 * image file name through the ImageFile attribute. That attribute is the member's only link to its
 * file. Member names and file names follow different schemes and often describe different things.
 * Several members share one file, so going from a member to its file gives one answer, while going
 * from a file back to a member can give two. The list ends with lowercase members whose names
 * repeat their file names, including a second set of flag icons.
 */
using System.Diagnostics.CodeAnalysis;
using Calnotor.Common.Images;

namespace Calnotor.Common.Images
{
    /// <summary>
    /// Every member maps to one image file through its ImageFile attribute, so screens and menus
    /// can pick an icon by enum value instead of repeating file name strings. The numbers are
    /// implicit and follow declaration order. Inserting, removing or reordering a member shifts the
    /// number of every member after it. Any integer value that was stored or sent elsewhere would
    /// then resolve to a different icon, so new members belong at the end.
    /// </summary>
    public enum ImagesType
    {
        /// <summary>
        /// None is the only member without an ImageFile attribute, and it takes the default value
        /// 0. An uninitialised ImagesType field therefore means "no icon" rather than Add16. Code
        /// that reads the attribute has to allow for it being absent here.
        /// </summary>
        None,
        /// <summary>
        /// The attribute holds a bare file name with no extension or folder. Many names carry the
        /// size as a suffix and many do not, so the member name's 16 or 32 suffix, not the file
        /// name, is what tells the intended size.
        /// </summary>
        [ImageFile("AddItem_16x16")]
        Add16,        
        /// <summary>
        /// No member sets a value explicitly, so each one is its predecessor plus one. With None at
        /// 0 and Add16 at 1, Remove16 is 2, Refresh16 is 3 and New16 is 4.
        /// </summary>
        [ImageFile("RemoveItem_16x16")]
        Remove16,
        [ImageFile("Refresh_16x16")]
        Refresh16,
        /// <summary>
        /// Two file naming styles sit side by side: PascalCase names ending in "_16x16", and
        /// lowercase hyphenated names with no size, like this one. The attribute string has to be
        /// copied exactly as it stands, because it is the only place the file name appears.
        /// </summary>
        [ImageFile("document--plus")]
        New16,
        [ImageFile("new-document-stack")]
        MultiNew16,
        [ImageFile("Delete_16x16")]
        Delete16,
        /// <summary>
        /// Documents16 points to "Attachment_16x16", so the member name describes the action while
        /// the file name describes the picture. To find which members use a given image file,
        /// search the attribute strings, not the member names.
        /// </summary>
        [ImageFile("Attachment_16x16")]
        Documents16,
        [ImageFile("Find_16x16")]
        Find16,
        [ImageFile("Clear_16x16")]
        Clear16,
        [ImageFile("Grid_16x16")]
        Grid16,
        [ImageFile("Redo_16x16")]
        Redo16,
        [ImageFile("Undo_16x16")]
        Undo16,
        [ImageFile("Save_16x16")]
        Save16,
        [ImageFile("SaveAs_16x16")]
        SaveAs16,
        /// <summary>
        /// Detail16 uses "Zoom_16x16". Magnifier16, MagnifierArrow16 and the other magnifier
        /// members use separate lowercase files, so changing the zoom image affects only Detail16.
        /// </summary>
        [ImageFile("Zoom_16x16")]
        Detail16,
        [ImageFile("sticky-note-pin")]
        Note16,
        [ImageFile("Edit_16x16")]
        Edit16,
        /// <summary>
        /// Link16 and Unlink16 use "Add_16x16" and "Remove_16x16". These are different files from
        /// "AddItem_16x16" and "RemoveItem_16x16" used by Add16 and Remove16. Replacing "Add_16x16"
        /// therefore changes the link icon and leaves Add16 as it was.
        /// </summary>
        [ImageFile("Add_16x16")]
        Link16,
        [ImageFile("Remove_16x16")]        
        Unlink16,
        [ImageFile("Copy_16x16")]
        Copy16,
        [ImageFile("HistoryItem_16x16")]
        UndoAll16,
        [ImageFile("CheckBox_16x16")]
        CheckBox16,
        [ImageFile("Apply_16x16")]
        Apply16,
        /// <summary>
        /// Generate16 maps to "compile", one more case where member and file name share no word.
        /// </summary>
        [ImageFile("compile")]
        Generate16,
        [ImageFile("CADImport_16x16")]
        CADImport16,
        [ImageFile("magnifier")]
        Magnifier16,
        [ImageFile("tick")]
        Tick16,
        /// <summary>
        /// The tick family builds its file names from a base plus modifiers joined by double
        /// hyphens. UndoTick16 is "tick" with "--arrow-curve-180-left--red" appended. UndoTickRed16
        /// appends the same text to "tick-red". Each combination is its own file.
        /// </summary>
        [ImageFile("tick--arrow-curve-180-left--red")]
        UndoTick16,
        [ImageFile("tick-red")]
        TickRed16,
        [ImageFile("tick-red--arrow-curve-180-left--red")]
        UndoTickRed16,
        [ImageFile("lightning-red")]
        LightningRed16,
        /// <summary>
        /// ListView16's file "views16" carries the size digits inside the name with no separator,
        /// unlike the "_16" and "_16x16" endings used elsewhere.
        /// </summary>
        [ImageFile("views16")]
        ListView16,
        [ImageFile("tick-button")]
        Ok16,
        [ImageFile("cross-button")]
        Cancel16,
        /// <summary>
        /// The Pos members mostly use files ending in "_16". Several of them carry a different word
        /// in the file than in the member, for example PosTime16 with "PosLohn_16", PosLot16 with
        /// "PosLos_16" and PosGroup16 with "PosTitel_16".
        /// </summary>
        [ImageFile("PosArticle_16")]
        PosArticle16,
        [ImageFile("PosFreeArticle_16")]
        PosFreeArticle16,
        [ImageFile("PosText_16")]
        PosText16,
        [ImageFile("PosLohn_16")]
        PosTime16,
        [ImageFile("PosFreeLohn_16")]
        PosFreeTime16,
        /// <summary>
        /// PosSet16 and ArticleSet16 share the file "clock--light-bulb3". Looking up a member from
        /// a file name is therefore not unique, and changing this file changes both icons.
        /// </summary>
        [ImageFile("clock--light-bulb3")]
        PosSet16,
        [ImageFile("PosCost_16")]
        PosCost16,
        [ImageFile("PosFreeCost_16")]
        PosFreeCost16,
        /// <summary>
        /// PosFreeSet16's file is the shared "clock--light-bulb3" name with "--question-small"
        /// appended. That makes it a separate file, so replacing the image shared by PosSet16 and
        /// ArticleSet16 leaves this icon unchanged.
        /// </summary>
        [ImageFile("clock--light-bulb3--question-small")]
        PosFreeSet16,
        [ImageFile("PosLos_16")]
        PosLot16,
        [ImageFile("PosTitel_16")]
        PosGroup16,
        [ImageFile("PosCommission_16")]
        PosCommission16,
        [ImageFile("PosGroupPos_16")]
        PosGroupPos16,
        [ImageFile("PosCollection_16")]
        PosCollection16,
        [ImageFile("PosRoot_16")]
        PosRoot16,
        [ImageFile("NotPosRoot_16")]
        NotPosRoot16,
        /// <summary>
        /// EmployeeGroupTime16 and EmployeeGroup16 differ only by the "-clock" suffix in their file
        /// names. Each is a separate file, so the two icons can be changed independently.
        /// </summary>
        [ImageFile("user-workers-clock")]
        EmployeeGroupTime16,
        [ImageFile("user-workers")]
        EmployeeGroup16,
        [ImageFile("Question_16x16")]
        Question16,
        [ImageFile("Feature_16x16")]
        Feature16,
        [ImageFile("PageSetup_16x16")]
        PageSetup16,
        [ImageFile("Properties_16x16")]
        Properties16,
        [ImageFile("LoadFrom_16x16")]
        LoadFrom16,
        /// <summary>
        /// GenderMale16 uses the plain "gender" file and GenderFemale16 adds "-female", so the
        /// unsuffixed file is the male one.
        /// </summary>
        [ImageFile("gender")]
        GenderMale16,
        [ImageFile("gender-female")]
        GenderFemale16,
        [ImageFile("address-book-open")]
        Address16,
        [ImageFile("cards-address")]
        AddressRel16,
        /// <summary>
        /// Customer16 uses "users", the same file as the lowercase users member near the end of the
        /// enum. Replacing that image changes both icons.
        /// </summary>
        [ImageFile("users")]
        Customer16,
        /// <summary>
        /// The employee kinds below Employee16 use "user_" files with colour or role words, while
        /// Employee16 itself uses "user-worker" with a hyphen. Two separator styles are mixed
        /// within one group.
        /// </summary>
        [ImageFile("user-worker")]
        Employee16,
        [ImageFile("user_gray")]
        EmployeeSalary16,
        [ImageFile("user_student")]
        EmployeeApprentice16,
        [ImageFile("user_orange")]
        EmployeeAgencyWorker16,
        [ImageFile("user_green")]
        EmployeeFreelancer16,

        /// <summary>
        /// Employee32 is one of the few 32-pixel entries, beside FolderClosed32, FolderOpen32,
        /// Permission32 and Document32. Most other members are 16-pixel images, so a member cannot
        /// be swapped for its 16 counterpart without also changing the size shown.
        /// </summary>
        [ImageFile("Employee_32x32")]
        Employee32,

        /// <summary>
        /// Supplier16 uses "truck". The later TruckCoins16 uses "lorry-coins", and the lowercase
        /// lorry members use "lorry", so no shared base name ties these icons together.
        /// </summary>
        [ImageFile("truck")]
        Supplier16,
        /// <summary>
        /// Company16 uses "building", the same file as the lowercase building member.
        /// ChangeCompany16 uses the separate "building--circle".
        /// </summary>
        [ImageFile("building")]
        Company16,
        [ImageFile("home")]
        Home16,
        /// <summary>
        /// Article16's "light-bulb" is the base for most article icons, such as ArticleGroup16,
        /// ArticleLink16, SaveToArticle16, ArticleInfo16, ArticleTick16 and the barcode members.
        /// Each adds a double-hyphen modifier and so names its own file.
        /// </summary>
        [ImageFile("light-bulb")]
        Article16,
        [ImageFile("clock--light-bulb3")]
        ArticleSet16,
        [ImageFile("light-bulb--group")]
        ArticleGroup16,
        [ImageFile("light-bulb--group--percent")]
        ArticleDiscountGroup16,
        [ImageFile("wrench-screwdriver")]
        ArticleWorkTag16,
        /// <summary>
        /// ArticleUnitRate16 and DocumentConvert16 both point to "document-convert", so the two
        /// members always show the same image.
        /// </summary>
        [ImageFile("document-convert")]
        ArticleUnitRate16,
        [ImageFile("folders")]
        Project16,
        [ImageFile("documents--green-in")]
        CIncident16,        
        [ImageFile("baggage-cart-box")]
        Stock16,
        [ImageFile("baggage-cart-box--arrow-left")]
        StockReturn16,
        [ImageFile("baggage-cart-box--magnifier-small")]
        Stocktake16,
        /// <summary>
        /// In the document pairs from CRequest16 to SInvoice16, each C member uses a green file and
        /// each S member a red one. Whether the file says "-in" or "-out" changes from pair to
        /// pair: CRequest16 is green-in, while COffer16 is green-out.
        /// </summary>
        [ImageFile("document--question-small--green-in")]
        CRequest16,
        [ImageFile("document--question-small--red-out")]
        SRequest16,
        [ImageFile("document--edit-percent--green-out")]
        COffer16,
        [ImageFile("document--edit-percent--red-in")]
        SOffer16,
        [ImageFile("document--tick--green-in")]
        COrder16,
        [ImageFile("document--tick--red-out")]
        SOrder16,
        [ImageFile("document--box--green-out")]
        CDeliveryNote16,
        [ImageFile("document--box--red-in")]
        SDeliveryNote16,
        [ImageFile("document--coins--green-out")]
        CInvoice16,
        [ImageFile("document--coins--red-in")]
        SInvoice16,
        /// <summary>
        /// ArticleLink16 sits after the document pairs rather than with the other article members,
        /// which shows that related icons are not kept together in declaration order.
        /// </summary>
        [ImageFile("light-bulb--chain")]
        ArticleLink16,
        /// <summary>
        /// Not every member ends in a size suffix, for example ShowObjectDetail,
        /// PageBreakBeforePos, DataExport and the Scheduler and GroupType members. Code that
        /// derives a size from the member name cannot rely on a suffix being there.
        /// </summary>
        [ImageFile("eye--arrow")]
        ShowObjectDetail,
        [ImageFile("telephone-handset")]
        Telephone16,
        [ImageFile("mobile-phone")]
        MobilePhone16,
        [ImageFile("mail")]
        Mail16,
        [ImageFile("telephone-fax")]
        Fax16,
        [ImageFile("application-browser")]
        WebBrowser16,
        [ImageFile("email")]
        Email16,
        [ImageFile("email_accounts")]
        EmailAccounts16,
        [ImageFile("email_calendar")]
        EmailCalendar16,
        [ImageFile("calendar--user")]
        CalendarUser16,
        [ImageFile("calendar--color")]
        CalendarColor16,
        [ImageFile("star")]
        Star16,
        [ImageFile("pencil")]
        Pencil16,
        [ImageFile("Datev_16x16")]
        Datev16,
        [ImageFile("RemoveFromDatev_16x16")]
        RemoveFromDatev16,
        [ImageFile("DatevMagnifier_16x16")]
        DatevMagnifier16,
        [ImageFile("DatevAccept_16x16")]
        DatevAccept16,
        [ImageFile("DatevExport_16x16")]
        DatevExport16,
        [ImageFile("SepaExport_16x16")]
        SepaExport16,
        [ImageFile("SepaAccept_16x16")]
        SepaAccept16,        
        [ImageFile("reports")]
        Reports16,
        [ImageFile("brick")]
        Brick16,
        [ImageFile("book_keeping")]
        BookKeeping16,
        [ImageFile("mails")]
        Mails16,
        [ImageFile("calendar-day")]
        CalendarDay16,
        [ImageFile("book-question")]
        BookQuestion16,
        [ImageFile("documents-stack")]
        DocumentsStack16,
        [ImageFile("document--arrow-left")]
        DocumentArrowLeft16,
        [ImageFile("sitemap-application-blue")]
        Sitemap16,
        [ImageFile("toolbox")]
        Toolbox16,
        [ImageFile("accordion")]
        Accordion16,
        [ImageFile("folder")]
        FolderClosed16,
        /// <summary>
        /// FolderClosed16 uses plain "folder" and FolderClosed32 uses "folder-closed_32", so the
        /// two sizes of one icon come from unrelated file names. The members are not grouped by
        /// size either: Closed16, Closed32, Open32, Open16.
        /// </summary>
        [ImageFile("folder-closed_32")]
        FolderClosed32,
        [ImageFile("folder-open_32")]
        FolderOpen32,
        [ImageFile("folder-horizontal-open")]
        FolderOpen16,
        [ImageFile("folder-rename")]
        FolderRename16,
        [ImageFile("folder--minus")]
        FolderRemove16,
        [ImageFile("folder--arrow")]
        FolderMoveInto16,
        [ImageFile("folder--plus")]
        FolderNew16,
        /// <summary>
        /// DocumentOpen16 uses "document--arrow" and DocumentArrowLeft16 uses
        /// "document--arrow-left". These are separate files despite the shared prefix.
        /// </summary>
        [ImageFile("document--arrow")]
        DocumentOpen16,
        [ImageFile("item")]
        MainItem16,
        [ImageFile("item--plus")]
        MainItemNew16,
        [ImageFile("arrow-045")]
        JumpToTargets16,
        /// <summary>
        /// The flag members run in one contiguous block. Their numeric order is fixed by
        /// declaration order, not by country name, so a sorted list must sort them explicitly.
        /// </summary>
        [ImageFile("flag_austria")]
        FlagAustria16,             
        [ImageFile("flag_belgium")]
        FlagBelgium16,             
        [ImageFile("flag_bulgaria")]
        FlagBulgaria16,             
        [ImageFile("flag_switzerland")]
        FlagSwitzerland16,             
        [ImageFile("flag_czech_republic")]
        FlagCzechRepublic16,             
        [ImageFile("flag_germany")]
        FlagGermany16,             
        [ImageFile("flag_denmark")]
        FlagDenmark16,             
        [ImageFile("flag_spain")]
        FlagSpain16,             
        [ImageFile("flag_france")]
        FlagFrance16,             
        [ImageFile("flag_great_britain")]
        FlagGreatBritain16,             
        [ImageFile("flag_ukraine")]
        FlagUkraine16,             
        [ImageFile("flag_croatia")]
        FlagCroatia16,             
        [ImageFile("flag_greece")]
        FlagGreece16,             
        [ImageFile("flag_hungary")]
        FlagHungary16,             
        [ImageFile("flag_ireland")]
        FlagIreland16,             
        [ImageFile("flag_iceland")]
        FlagIceland16,             
        [ImageFile("flag_italy")]
        FlagItaly16,             
        [ImageFile("flag_liechtenstein")]
        FlagLiechtenstein16,             
        [ImageFile("flag_lithuania")]
        FlagLithuania16,             
        [ImageFile("flag_luxembourg")]
        FlagLuxembourg16,             
        [ImageFile("flag_latvia")]
        FlagLatvia16,             
        [ImageFile("flag_netherlands")]
        FlagNetherlands16,             
        [ImageFile("flag_norway")]
        FlagNorway16,             
        [ImageFile("flag_poland")]
        FlagPoland16,             
        [ImageFile("flag_portugal")]
        FlagPortugal16,             
        [ImageFile("flag_romania")]
        FlagRomania16,             
        [ImageFile("flag_russia")]
        FlagRussia16,             
        [ImageFile("flag_sweden")]
        FlagSweden16,             
        [ImageFile("flag_slovenia")]
        FlagSlovenia16,             
        [ImageFile("flag_slovakia")]
        FlagSlovakia16,             
        [ImageFile("flag_turkey")]
        FlagTurkey16,             
        [ImageFile("flag_usa")]
        FlagUsa16,             
        [ImageFile("flag_united_arab_emirates")]
        FlagUnitedArabEmirates16,             
        /// <summary>
        /// PrintPreview16 and Print16 use "_16x16" files, while PrintList16 and PrintTable16 just
        /// below use "_16" at the end of a lowercase name. Neighbouring print icons follow
        /// different conventions.
        /// </summary>
        [ImageFile("Preview_16x16")]
        PrintPreview16,
        [ImageFile("Print_16x16")]
        Print16,    
        [ImageFile("SortDialog_16x16")]
        SortDialog16, 

        [ImageFile("print_list_16")]
        PrintList16,    
        [ImageFile("print_table_16")]
        PrintTable16,    

        [ImageFile("document-pdf")]
        Pdf16,
        [ImageFile("document-word")]
        Word16,
        [ImageFile("document-excel")]
        Excel16,

        /// <summary>
        /// The move members are declared Down, Up, First, Last, so their numeric order does not
        /// follow the direction on screen.
        /// </summary>
        [ImageFile("MoveDown_16x16")]
        MoveDown16,
        [ImageFile("MoveUp_16x16")]
        MoveUp16,    
        [ImageFile("MoveFirst_16x16")]
        MoveFirst16,    
        [ImageFile("MoveLast_16x16")]
        MoveLast16,    

        [ImageFile("User_16x16")]
        UserPermission16,
        [ImageFile("Role_16x16")]        
        RolePermission16,
        [ImageFile("Permission_16x16")]
        Permission16,
        /// <summary>
        /// Permission32 is the 32-pixel form of Permission16 and uses the matching
        /// "Permission_32x32" name. Folder and employee icons do not follow this pattern.
        /// </summary>
        [ImageFile("Permission_32x32")]
        Permission32,

        /// <summary>
        /// Lock16 reuses "Permission_16x16", the same file as Permission16. Replacing that image
        /// changes both the permission and the lock icon.
        /// </summary>
        [ImageFile("Permission_16x16")]
        Lock16,
        /// <summary>
        /// Unlock16 has its own "lock-unlock" file, while Lock16 borrows the permission image, so
        /// the two members of this pair come from unrelated files.
        /// </summary>
        [ImageFile("lock-unlock")]        
        Unlock16,
        [ImageFile("Windows_16x16")]
        View16,
        /// <summary>
        /// Required16's file "Required" starts with a capital letter and has no size part. The
        /// string is kept exactly as written.
        /// </summary>
        [ImageFile("Required")]        
        Required16,

        [ImageFile("module")]
        Module16,

        [ImageFile("key")]
        Key16,

        [ImageFile("image")]
        Image16,

        [ImageFile("clipboard--plus")]
        ClipboardPlus16,
        [ImageFile("light-bulb--disk-small")]
        SaveToArticle16,

        [ImageFile("Filter_16x16")]
        Filter16,

        /// <summary>
        /// PageBreakBeforePos and PageBreakAfterPos differ only by the "-footer" ending on the
        /// second file name.
        /// </summary>
        [ImageFile("document-hf-insert")]
        PageBreakBeforePos,
        [ImageFile("document-hf-insert-footer")]
        PageBreakAfterPos,

        [ImageFile("calculator")]
        Calculator16,
        [ImageFile("document-text")]
        DocumentText16,

        /// <summary>
        /// The status members are named by colour, but their files are named by state: "status",
        /// "status-away", "status-busy" and "status-offline". Matching a colour word against the
        /// file names finds nothing.
        /// </summary>
        [ImageFile("status")]
        StatusGreen16,
        [ImageFile("status-away")]
        StatusYellow16,
        [ImageFile("status-busy")]
        StatusRed16,
        [ImageFile("status-offline")]
        StatusGrey16,
        /// <summary>
        /// Smiley16 and SmileySad16 put the colour into the file name ("--green", "--red"), while
        /// SmileyNeutral16's file has none.
        /// </summary>
        [ImageFile("smiley--green")]
        Smiley16,
        [ImageFile("smiley-neutral")]
        SmileyNeutral16,
        [ImageFile("smiley-grumpy--red")]
        SmileySad16,

        [ImageFile("nodes-tree--collapse")]
        Collapse16,
        [ImageFile("nodes-tree--expand")]
        Expand16,

        [ImageFile("calendar-task")]
        CalendarTask16,
        [ImageFile("clipboard-task")]
        ClipboardTask16,
        [ImageFile("clock--coins")]
        ClockCoins16,
        [ImageFile("clock--question")]
        ClockQuestion16,

        /// <summary>
        /// ArrowLeft16 and ArrowRight16 use the "Prev" and "Next" files, and the double variants
        /// add "Double" in front. The member names speak of direction, the files of navigation.
        /// </summary>
        [ImageFile("Prev_16x16")]
        ArrowLeft16,
        [ImageFile("Next_16x16")]
        ArrowRight16,
        [ImageFile("DoublePrev_16x16")]
        DoubleArrowLeft16,
        [ImageFile("DoubleNext_16x16")]
        DoubleArrowRight16,

        [ImageFile("ruler--pencil")]
        OnSiteMeasurement16,

        [ImageFile("document-export")]
        DataExport,
        [ImageFile("document-import")]
        DataImport,

        [ImageFile("PosMarkup_16")]
        PosMarkup16,
        [ImageFile("arrow-percent")]
        EditCIncidentSurcharge16,

        [ImageFile("EditPage_16x16")]
        EditPage16,
        [ImageFile("EditTask_16x16")]
        EditTask16,

        [ImageFile("block")]
        Placeholder16,
        [ImageFile("clipboard-paste-document-text")]
        ClipboardPastePos16,

        [ImageFile("document-convert")]
        DocumentConvert16,

        [ImageFile("clipboard-paste")]
        ClipboardPasteDoc16,
        /// <summary>
        /// The four shield members map question, allow, allow-overwrite and deny onto "question",
        /// "tick", "plus" and "cross" shield files, in that order.
        /// </summary>
        [ImageFile("question-shield")]
        QuestionShield16,
        [ImageFile("tick-shield")]
        AllowShield16,
        [ImageFile("plus-shield")]
        AllowOverwriteShield16,
        [ImageFile("cross-shield")]
        DenyShield16,

        [ImageFile("balance")]
        Balance16,
        [ImageFile("chart-down-color")]
        ChartDown16,
        [ImageFile("chart-up-color")]
        ChartUp16,
        [ImageFile("chart-pie")]
        ChartPie16,
        [ImageFile("chart_bar")]
        ChartBar16,
        /// <summary>
        /// User16 uses "user", the same file as the lowercase user member at the end of the enum.
        /// </summary>
        [ImageFile("user")]
        User16,

        [ImageFile("Close_16x16")]
        Close16,

        [ImageFile("plate-cutlery")]
        CateringCosts16,
        [ImageFile("luggage")]
        TourCompensation16,

        [ImageFile("document-block")]
        TextTemplate16,

        [ImageFile("application-resize-full")]
        Maximize16,

        [ImageFile("table")]
        Table16,

        [ImageFile("navigation-270")]
        NavigationDown16,

        [ImageFile("money-coin")]
        MoneyCoin16,
        [ImageFile("money-bag-euro")]
        MoneyBagEuro16,
        [ImageFile("money_euro")]
        MoneyEuro16,

        [ImageFile("PrintArea_16x16")]
        EditReportSettings16,

        /// <summary>
        /// ClockGreen16, ClockYellow16 and ClockRed16 add a colour modifier to "clock".
        /// ClockCoins16, ClockQuestion16 and ClockHistory16 use the same base with other modifiers.
        /// </summary>
        [ImageFile("clock--green")]
        ClockGreen16,
        [ImageFile("clock--yellow")]
        ClockYellow16,
        [ImageFile("clock--red")]
        ClockRed16,

        /// <summary>
        /// DocumentExclamationRed and DocumentCoinsExclamationRed name a colour in the member but
        /// carry no size suffix.
        /// </summary>
        [ImageFile("document--exclamation-red")]
        DocumentExclamationRed,
        [ImageFile("document--coins--exclamation-red")]
        DocumentCoinsExclamationRed,

        [ImageFile("Appointment_16x16")]
        Appointment16,
        /// <summary>
        /// The Scheduler view members use "View_16x16" files, except SchedulerYearView, which uses
        /// "Calendar_16x16". None of them has a size suffix in the member name.
        /// </summary>
        [ImageFile("DayView_16x16")]
        SchedulerDayView,
        [ImageFile("WorkWeekView_16x16")]
        SchedulerWorkWeekView,
        [ImageFile("WeekView_16x16")]
        SchedulerWeekView,
        [ImageFile("FullWeekView_16x16")]
        SchedulerFullWeekView,
        [ImageFile("MonthView_16x16")]
        SchedulerMonthView,
        [ImageFile("TimelineView_16x16")]
        SchedulerTimelineView,
        [ImageFile("Calendar_16x16")]
        SchedulerYearView,

        [ImageFile("drawer-arrow-red-090")]
        DrawerArrowUp,
        [ImageFile("drawer-arrow-red-270")]
        DrawerArrowDown,

        /// <summary>
        /// The Character members take their letter or digit straight from the file name. Character1
        /// ends in a digit that is part of the name, not a size.
        /// </summary>
        [ImageFile("character-a")]
        CharacterA,
        [ImageFile("character-e")]
        CharacterE,
        [ImageFile("character-n")]
        CharacterN,
        [ImageFile("character-1")]
        Character1,
        [ImageFile("character-e_Sum")]
        CharacterESum,

        [ImageFile("paper-clip")]
        PaperClip16,
        [ImageFile("calendar-blue")]
        CalendarBlue16,

        [ImageFile("numeric_stepper")]
        NumericStepper16,

        [ImageFile("building--circle")]
        ChangeCompany16,

        [ImageFile("control-power")]
        PowerOff16,
        [ImageFile("document-share-blue")]
        DocumentBlueCustomer16,
        [ImageFile("document-share-business")]
        DocumentBusinessCustomer16,
        [ImageFile("currency-euro-percent")]
        EuroPercent16,
        [ImageFile("books-stack-bulb")]
        BookStackBulb16,
        [ImageFile("comment")]
        SpeechBubble16,
        [ImageFile("blueprint--pencil")]
        BlueprintPencil16,

        [ImageFile("light-bulb-arrow")]
        LightBulbArrow16,
        [ImageFile("clock--light-bulb3-arrow")]
        ClockLightBulbArrow16,
        [ImageFile("bank-receipt")]
        BankReceipt16,
        [ImageFile("bank--plus")]
        BankDebit16,
        /// <summary>
        /// Insolvency16 uses "paragraph" and DunningAction16 uses "user_judge". The files describe
        /// the picture, not the business meaning of the member.
        /// </summary>
        [ImageFile("paragraph")]
        Insolvency16,
        [ImageFile("user_judge")]
        DunningAction16,
        [ImageFile("alarm-clock-coins-strikeout")]
        DunningBlock16,
        [ImageFile("lorry-coins")]
        TruckCoins16,
        [ImageFile("hand-shake-coins")]
        HandshakeCoins16,
        [ImageFile("clock--light-bulb3--question-arrow")]
        ClockLightBulbQuestionmarkArrow16,
        [ImageFile("globe-green-coins")]
        GlobeCoins16,
        [ImageFile("globe-green-arrow")]
        GlobeArrow16,
        [ImageFile("globe")]
        Globe16,
        [ImageFile("e-book-reader")]
        EBookReader16,
        [ImageFile("alarm-clock-coins")]
        AlarmClockCoins16,
        [ImageFile("money_euro--globe")]
        MoneyEuroGlobe16,
        [ImageFile("information")]
        Information16,
        [ImageFile("exclamation-circle")]
        ExclamationCircle16,
        [ImageFile("exclamation-red")]
        ExclamationRed16,
        [ImageFile("tick--globe")]
        TickGlobe16,
        [ImageFile("bookmark")]
        Bookmark16,
        /// <summary>
        /// NotAvailable16's file is the two-letter name "na"; the string has to stay exactly that
        /// short.
        /// </summary>
        [ImageFile("na")]
        NotAvailable16,
        [ImageFile("shopping_cart_16")]
        ShoppingCart16,
        [ImageFile("inbox_download")]
        InboxDownload16,
        [ImageFile("inbox_upload")]
        InboxUpload16,
        [ImageFile("postage-stamp")]
        PostageStamp16,
        [ImageFile("bin")]
        RecycleBin16,
        [ImageFile("cross-script")]
        CrossScript16,
        [ImageFile("mail-open")]
        MailOpen16,
        [ImageFile("mail-send")]
        MailSend16,
        [ImageFile("mail-reply")]
        MailReply16,
        [ImageFile("mail-reply-all")]
        MailReplyAll16,
        [ImageFile("mail-forward")]
        MailForward16,
        [ImageFile("information-small-white")]
        InformationSmallWhite16,
        [ImageFile("dashboard")]
        Dashboard16,
        /// <summary>
        /// AssignSwitch16 and AssignDivide16 use underscore-separated "green_left" files.
        /// DetachSwitch16 uses the hyphenated "arrow-switch", which is a different file.
        /// </summary>
        [ImageFile("arrow_switch_green_left")]
        AssignSwitch16,
        [ImageFile("arrow_divide_green_left")]
        AssignDivide16,
        [ImageFile("arrow-switch")]
        DetachSwitch16,
        [ImageFile("point_bronze")]
        PointBronze16,
        [ImageFile("abacus")]
        Abacus16,
        [ImageFile("ArticleTimeCalc_16x16")]
        ArticleTimeCalc16,
        [ImageFile("AssignGaebArticle_16x16")]
        AssignGaebArticle16,
        [ImageFile("AssignSOfferPos_16x16")]
        AssignSOfferPos16,
        [ImageFile("PasteDoc_16x16")]
        PasteDoc16,
        [ImageFile("ui-text-field")]
        UiField16,
        [ImageFile("gaeb")]
        Gaeb16,
        [ImageFile("box-coin")]
        RedistributeCost16,
        [ImageFile("cash_stack")]
        CashStack16,
        [ImageFile("prohibition")]
        Prohibition16,

        [ImageFile("Osm_16x16")]
        OsmEditPrint16,

        [ImageFile("amazon_16")]
        Amazon16,

        [ImageFile("light-bulb--info")]
        ArticleInfo16,

        [ImageFile("pos_select_all")]
        PosSelectAll16,
        [ImageFile("pos_mass_processing")]
        PosMassProcessing16,
        [ImageFile("clock--letter-K")]
        ClockLetterK16,

        [ImageFile("heart")]
        Heart16,

        [ImageFile("clock--light-bulb3--star")]
        ArticleSetFavourite16,
        /// <summary>
        /// The CInvoiceKind members differ only in the short suffix of their file names. Each kind
        /// needs its own member, because the file name alone cannot be built from a kind at runtime
        /// without this mapping.
        /// </summary>
        [ImageFile("document--coins--AR")]
        CInvoiceKindAR16,
        /// <summary>
        /// The CInvoiceKind files extend "document--coins" with a short code and no colour.
        /// CInvoice16 instead uses "document--coins--green-out", so the plain invoice icon and the
        /// kind icons never share a file.
        /// </summary>
        [ImageFile("document--coins--RR")]
        CInvoiceKindRR16,
        [ImageFile("document--coins--TR")]
        CInvoiceKindTR16,
        [ImageFile("document--coins--SR")]
        CInvoiceKindSR16,
        [ImageFile("document--coins--R")]
        CInvoiceKindR16,
        [ImageFile("document--coins--KR")]
        CInvoiceKindKR16,
        [ImageFile("document--coins--G")]
        CInvoiceKindG16,

        /// <summary>
        /// The plural UiCheckBoxes members come as plain, yellow and green. The singular UiCheckBox
        /// members further down come as red, yellow and green. Each is a separate file.
        /// </summary>
        [ImageFile("ui-check-boxes")]
        UiCheckBoxes16,
        [ImageFile("ui-check-boxes-yellow")]
        UiCheckBoxesYellow16,
        [ImageFile("ui-check-boxes-green")]
        UiCheckBoxesGreen16,

        [ImageFile("Hearts_16x16")]
        TwoHearts16,
        [ImageFile("hard-hat")]
        HardHat16,
        [ImageFile("clipboard-light-bulb")]
        ClipboardLightBulb16,

        /// <summary>
        /// Wrench16 uses "wrench", the same file as the lowercase wrench member at the very end.
        /// ArticleWorkTag16 uses the separate "wrench-screwdriver".
        /// </summary>
        [ImageFile("wrench")]
        Wrench16,
        [ImageFile("supplier--return")]
        SupplierReturn16,

        [ImageFile("document-image")]
        DocumentImage16,
        [ImageFile("image--minus")]
        RemoveImage16,
        [ImageFile("image--plus")]
        AddImage16,
        
        /// <summary>
        /// SwitchUpCurve and SwitchDownCurve have no size suffix, and the up member's file is the
        /// "bottom-up" one.
        /// </summary>
        [ImageFile("double-arrow-curve-bottom-up")]
        SwitchUpCurve,
        [ImageFile("double-arrow-curve-top-down")]
        SwitchDownCurve,
        
        [ImageFile("sticky-note--plus")]
        NoteAdd16,

        [ImageFile("telephone-handset--arrow")]
        TelephoneArrow16,
        [ImageFile("mail--arrow")]
        MailArrow16,

        [ImageFile("clock-history")]
        ClockHistory16,

        [ImageFile("bank")]
        Bank16,

        [ImageFile("document-number-1")]
        Document1Number16,

        [ImageFile("oz_check")]
        OZCheck16,

        [ImageFile("InsertTextBox_16x16")]
        InsertTextFrame16,

        /// <summary>
        /// The GroupType members form a set of five, running first start, start, middle, end and
        /// last end. Their declaration order matches the order a group is drawn in, so any numeric
        /// comparison between them depends on keeping that order.
        /// </summary>
        [ImageFile("Header_16x16")]
        GroupTypeFirstStart,
        /// <summary>
        /// The three middle GroupType members use "group_type_" files. The first and last use the
        /// header and footer images, so replacing those two files also changes GroupTypeFirstStart
        /// and GroupTypeLastEnd.
        /// </summary>
        [ImageFile("group_type_start")]
        GroupTypeStart,
        [ImageFile("group_type_middle")]
        GroupTypeMiddle,
        [ImageFile("group_type_end")]
        GroupTypeEnd,
        [ImageFile("Footer_16x16")]
        GroupTypeLastEnd,

        [ImageFile("image-resize")]
        ImageResize16,

        [ImageFile("ChangeArticle_16")]
        ChangeArticle16,

        [ImageFile("ArticleAccessory_16")]
        ArticleAccessory16,

        [ImageFile("trucks--plus")]
        CreateSOrders16,

        [ImageFile("format_percentage")]
        Percent16,

        [ImageFile("magnifier--arrow")]
        MagnifierArrow16,

        [ImageFile("edit_selected_row")]
        EditRow16,
        [ImageFile("magnifier_row")]
        MagnifierRow16,
        [ImageFile("magnifier_document")]
        MagnifierDocument16,

        [ImageFile("categories")]
        Categories16,

        [ImageFile("globe-network-ethernet--cross")]
        PublicNetworkOffline16,

        [ImageFile("ImportDatev_16x16")]
        ImportDatev16,
        [ImageFile("DatevPlus_16x16")]
        DatevPlus16,
        [ImageFile("hand-point")]
        HandPoint16,

        [ImageFile("tick-green-red")]
        TickGreenRed16,

        [ImageFile("folders--light-bulb")]
        ProjectArticle16,

        [ImageFile("clipboard--arrow-curve-down")]
        ClipboardArrowDown16,
        [ImageFile("clipboard--arrow-curve-up--green")]
        ClipboardArrowUpGreen16,

        [ImageFile("RemoveFromSepa_16x16")]
        RemoveFromSepa16,

        [ImageFile("blue-folder-open-table")]
        BlueFolderOpenTable16,

        [ImageFile("barcode-2d")]
        Barcode2D16,

        [ImageFile("ui-check-box-red")]
        UiCheckBoxRed16,
        [ImageFile("ui-check-box-yellow")]
        UiCheckBoxYellow16,
        [ImageFile("ui-check-box-green")]
        UiCheckBoxGreen16,

        [ImageFile("bug")]
        Bug16,

        [ImageFile("database--plus")]
        DatabasePlus16,

        [ImageFile("control-pause")]
        Pause16,

        [ImageFile("clipboard--lohnpos")]
        TimeFlow16,
        [ImageFile("building--costpos")]
        OperatingExpense16,

        [ImageFile("edit-signiture")]
        Signature16,

        [ImageFile("account_functions")]
        EditEmployee16,

        [ImageFile("calendar-relation")]
        CalendarSync16,

        [ImageFile("chart--exclamation")]
        ChartImportant16,

        [ImageFile("stethoscope")]
        Diagnose16,

        [ImageFile("table_row_delete")]
        DeleteHistory16,

        [ImageFile("premium_support")]
        Support16,

        [ImageFile("report_user")]
        UserReport16,

        [ImageFile("licence_key-arrow_circle")]
        LicenceRefresh16,

        [ImageFile("marker")]
        LocationMarker16,
        [ImageFile("marker--arrow")]
        LocationMarkerArrow16,

        [ImageFile("file_workflow_tasks")]
        FileWorkflowTasks16,

        [ImageFile("information-white")]
        About16,

        /// <summary>
        /// Document32 uses "New_32x32". New16 uses "document--plus", so the 16 and 32 forms of a
        /// document icon share neither file nor name root.
        /// </summary>
        [ImageFile("New_32x32")]
        Document32,

        [ImageFile("pos_image_full")]
        PosImage16,

        [ImageFile("document--character-n")]
        DocumentCharacterN16,

        /// <summary>
        /// AssignDivideA16, AssignDivideE16, AssignSwitchA16 and AssignSwitchEuro16 add a suffix to
        /// the AssignDivide16 and AssignSwitch16 files. They are separate images, declared far from
        /// their base members.
        /// </summary>
        [ImageFile("arrow_divide_green_left_a")]
        AssignDivideA16,
        [ImageFile("arrow_divide_green_left_e")]
        AssignDivideE16,
        [ImageFile("arrow_switch_green_left_a")]
        AssignSwitchA16,
        [ImageFile("arrow_switch_green_left_euro")]
        AssignSwitchEuro16,
        [ImageFile("clock--light-bulb-transition")]
        FindLstFromArticle16,

        [ImageFile("ArticleTimeCalc_red_out_16x16")]
        ArticleTimeCalcExport16,
        [ImageFile("ArticleTimeCalc_red_in_16x16")]
        ArticleTimeCalcImport16,

        [ImageFile("light-bulb--tick")]
        ArticleTick16,

        [ImageFile("barcode--arrow-join--red")]
        BarcodeArrowJoinRed16,

        [ImageFile("NoPosText_16")]
        NoPosText16,

        [ImageFile("border-outside")]
        BorderOutside16,

        [ImageFile("document-pdf-magnifier")]
        PdfMagnifier16,

        [ImageFile("Scanner_16x16")]
        SerialScanner16,

        [ImageFile("folders--plus")]
        SubFolderNew16,

        [ImageFile("documents--plus")]
        SubNew16,

        [ImageFile("rename")]
        Rename16,

        [ImageFile("QMPyramid")]
        QMPyramid16,

        [ImageFile("cash_register_left")]
        CashDeskStore16,
        [ImageFile("money_add")]
        InsertMoney16,
        [ImageFile("money_delete")]
        ExtractMoney16,

        [ImageFile("sap_logo")]
        SAPLogo16,

        /// <summary>
        /// PosSubTotal has no size suffix, although its file "SubTotal_16x16" does, unlike the
        /// "_16" files of the other Pos members.
        /// </summary>
        [ImageFile("SubTotal_16x16")]
        PosSubTotal,

        [ImageFile("chat_bubbles_points_16")]
        ChatBubbles16,

        [ImageFile("memoio_16")]
        Memoio16,

        [ImageFile("map-pin")]
        MapWithPin16,

        [ImageFile("shortcut")]
        CreateShortcut16,

        [ImageFile("sticky-note-text")]
        NoteText16,

        [ImageFile("light-bulb--barcode")]
        ArticleBarcode16,
        [ImageFile("light-bulb--barcode--plus")]
        ArticleBarcodePlus16,

        [ImageFile("blue-documents-stack-plus")]
        CollectiveDocuments16,

        /// <summary>
        /// ThumbDown16 uses the plain "thumb" file and ThumbUp16 adds "-up", so the unsuffixed file
        /// is the down image.
        /// </summary>
        [ImageFile("thumb")]
        ThumbDown16,
        [ImageFile("thumb-up")]
        ThumbUp16,

        [ImageFile("minus-white")]
        MinusWhite16,

        [ImageFile("folder-tree")]
        FolderTree16,
        
        [ImageFile("webcam")]
        Webcam16,

        [ImageFile("GaugeStyleHalfCircular_16x16")]
        Speed16,

        [ImageFile("upload-cloud")]
        UploadCloud16,
        [ImageFile("database-cloud")]
        DatabaseCloud16,

        [ImageFile("Print_Code_16x16")]
        PrintBarcode16,

        [ImageFile("auto_bookmark")]
        AutoBookmark16,

        /// <summary>
        /// The icons of the enum values shown by the shared ERP types; appended after the others
        /// keeps the numbers of all existing members unchanged.
        /// </summary>
        [ImageFile("accept")]
        accept,
        /// <summary>
        /// From accept to the end, each member's name is identical to its attribute string,
        /// arrow_divide included. Renaming either side breaks that one-to-one match.
        /// </summary>
        [ImageFile("arrow_divide")]
        arrow_divide,
        [ImageFile("arrow_divide_sum")]
        arrow_divide_sum,
        [ImageFile("arrows_divide")]
        arrows_divide,
        [ImageFile("arrows_divide_single")]
        arrows_divide_single,
        [ImageFile("briefcase")]
        briefcase,
        [ImageFile("building")]
        building,
        [ImageFile("cancel")]
        cancel,
        [ImageFile("check")]
        check,
        [ImageFile("chip1")]
        chip1,
        [ImageFile("contact_email")]
        contact_email,
        [ImageFile("contact_fax")]
        contact_fax,
        [ImageFile("contact_mobile")]
        contact_mobile,
        [ImageFile("contact_phone")]
        contact_phone,
        [ImageFile("contact_url")]
        contact_url,
        [ImageFile("emoticon_grin")]
        emoticon_grin,
        [ImageFile("emoticon_unhappy")]
        emoticon_unhappy,
        [ImageFile("emoticon_wink")]
        emoticon_wink,
        [ImageFile("empty")]
        empty,
        [ImageFile("error")]
        error,
        [ImageFile("exclamation")]
        exclamation,
        /// <summary>
        /// The two-letter flag members form a second flag set of 33 members, the same count as the
        /// FlagAustria16 block. They are ordered alphabetically by code and use "flag_" plus the
        /// code, so they do not share files with the earlier flags.
        /// </summary>
        [ImageFile("flag_AE")]
        flag_AE,
        [ImageFile("flag_AT")]
        flag_AT,
        [ImageFile("flag_BE")]
        flag_BE,
        [ImageFile("flag_BG")]
        flag_BG,
        [ImageFile("flag_CH")]
        flag_CH,
        [ImageFile("flag_CZ")]
        flag_CZ,
        [ImageFile("flag_DE")]
        flag_DE,
        [ImageFile("flag_DK")]
        flag_DK,
        [ImageFile("flag_ES")]
        flag_ES,
        [ImageFile("flag_FR")]
        flag_FR,
        [ImageFile("flag_GB")]
        flag_GB,
        [ImageFile("flag_GR")]
        flag_GR,
        [ImageFile("flag_HR")]
        flag_HR,
        [ImageFile("flag_HU")]
        flag_HU,
        [ImageFile("flag_IE")]
        flag_IE,
        [ImageFile("flag_IS")]
        flag_IS,
        [ImageFile("flag_IT")]
        flag_IT,
        [ImageFile("flag_LI")]
        flag_LI,
        [ImageFile("flag_LT")]
        flag_LT,
        [ImageFile("flag_LU")]
        flag_LU,
        [ImageFile("flag_LV")]
        flag_LV,
        [ImageFile("flag_NL")]
        flag_NL,
        [ImageFile("flag_NO")]
        flag_NO,
        [ImageFile("flag_PL")]
        flag_PL,
        [ImageFile("flag_PT")]
        flag_PT,
        [ImageFile("flag_RO")]
        flag_RO,
        [ImageFile("flag_RU")]
        flag_RU,
        [ImageFile("flag_SE")]
        flag_SE,
        [ImageFile("flag_SI")]
        flag_SI,
        [ImageFile("flag_SK")]
        flag_SK,
        [ImageFile("flag_TR")]
        flag_TR,
        [ImageFile("flag_UA")]
        flag_UA,
        [ImageFile("flag_US")]
        flag_US,
        [ImageFile("funnel")]
        funnel,
        [ImageFile("images_SingleArticle")]
        images_SingleArticle,
        [ImageFile("images_SingleArticleNotOrdered")]
        images_SingleArticleNotOrdered,
        [ImageFile("images_SingleTurnOver")]
        images_SingleTurnOver,
        [ImageFile("images_SingleTurnOverNotOrdered")]
        images_SingleTurnOverNotOrdered,
        /// <summary>
        /// images_album28 to images_album31 and images_albums66 end in digits that belong to the
        /// file name. A rule that took trailing digits as a size would read 28 to 31 and 66 here.
        /// </summary>
        [ImageFile("images_album28")]
        images_album28,
        [ImageFile("images_album29")]
        images_album29,
        [ImageFile("images_album30")]
        images_album30,
        [ImageFile("images_album31")]
        images_album31,
        [ImageFile("images_albums")]
        images_albums,
        [ImageFile("images_albums66")]
        images_albums66,
        [ImageFile("images_cost_note")]
        images_cost_note,
        [ImageFile("images_media_text")]
        images_media_text,
        [ImageFile("images_media_text_note")]
        images_media_text_note,
        [ImageFile("images_root")]
        images_root,
        [ImageFile("lighting_bolt")]
        lighting_bolt,
        [ImageFile("lorry")]
        lorry,
        [ImageFile("lorry_flatbed")]
        lorry_flatbed,
        [ImageFile("money")]
        money,
        [ImageFile("package")]
        package,
        [ImageFile("packages")]
        packages,
        [ImageFile("page_text_image")]
        page_text_image,
        [ImageFile("phone")]
        phone,
        [ImageFile("phone_delete")]
        phone_delete,
        /// <summary>
        /// The lowercase user, users and wrench members repeat file names already used by User16,
        /// Customer16 and Wrench16. Each of these files is shared by two members.
        /// </summary>
        [ImageFile("user")]
        user,
        [ImageFile("user_suit")]
        user_suit,
        [ImageFile("users")]
        users,
        /// <summary>
        /// wrench is the last member and so holds the highest value. A member added after it takes
        /// that value plus one without renumbering any earlier member.
        /// </summary>
        [ImageFile("wrench")]
        wrench,

    }
}
