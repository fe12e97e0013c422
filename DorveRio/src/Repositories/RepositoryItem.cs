/*
 * Holds one shared instance of each repository class as a static read-only field, so callers reach
 * them through RepositoryItem instead of constructing their own. The static initializers run in
 * the order written, and all of them complete before any field is first read. After that, no field
 * can be reassigned, so every part of the program that reads, for example,
 * RepositoryItem.AddressRel gets the same object for the life of the process.
 */
using DorveRio.Do;

namespace DorveRio.Repositories
{
    /// <summary>
    /// Static, so the class cannot be instantiated; the fields below are the only copies.
    /// </summary>
    public static class RepositoryItem
    {
        
        /// <summary>
        /// Readonly fixes only the reference; any state inside a repository object is still shared
        /// by every caller.
        /// </summary>
        public static readonly CompanyRepository Company = new CompanyRepository();
        /// <summary>
        /// AddressRelRepository has no fields, so this single shared instance carries nothing from
        /// one call to the next; each of its queries reads CommonSettings.DbRepository anew.
        /// </summary>
        public static readonly AddressRelRepository AddressRel = new AddressRelRepository();
        public static readonly AddressRepository Address = new AddressRepository();
        public static readonly ArticleRepository Article = new ArticleRepository();
        public static readonly ArticleIdentRepository ArticleIdent = new ArticleIdentRepository();
        public static readonly ArticleIdentRelRepository ArticleIdentRel = new ArticleIdentRelRepository();
        
        public static readonly ArticleSetRepository ArticleSet = new ArticleSetRepository();
        public static readonly ArticleChargeRepository ArticleCharge = new ArticleChargeRepository();
        public static readonly ArticleUnitRepository ArticleUnit = new ArticleUnitRepository();
        public static readonly ArticleWorkTagRepository ArticleWorkTag = new ArticleWorkTagRepository();
        public static readonly ArticleBookingRepository ArticleBooking = new ArticleBookingRepository();
        public static readonly ArticleBookingPosRepository ArticleBookingPos = new ArticleBookingPosRepository();
        public static readonly ArticleAccountTransferRepository ArticleAccountTransfer =
            new ArticleAccountTransferRepository();

        public static readonly BoqPosRepository BoqPos = new BoqPosRepository();
        public static readonly CIncidentRepository CIncident = new CIncidentRepository();
        public static readonly CIncidentBoqArticleRepository CIncidentBoqArticle =
            new CIncidentBoqArticleRepository();

        public static readonly CatalogRepository Catalog = new CatalogRepository();
        public static readonly BoqPosArticleRepository BoqPosArticle = new BoqPosArticleRepository();
        public static readonly CustomerRepository Customer = new CustomerRepository();
        public static readonly EmployeeRepository Employee = new EmployeeRepository();
        public static readonly OsmRoomRepository OsmRoom = new OsmRoomRepository();
        public static readonly OvertimeTypeRepository OvertimeType = new OvertimeTypeRepository();
        public static readonly RichTextTemplateRepository RichTextTemp = new RichTextTemplateRepository();
        public static readonly SchedulerAppointmentRepository SchedulerAppointment =
            new SchedulerAppointmentRepository();
        public static readonly SchedulerResourceRepository SchedulerResource = new SchedulerResourceRepository();

        public static readonly SchedulerResourceUserRepository SchedulerResourceUser =
            new SchedulerResourceUserRepository();

        public static readonly SchedulerCategoryRepository SchedulerCategory = new SchedulerCategoryRepository();

        public static readonly SchedulerTaskRepository SchedulerTask = new SchedulerTaskRepository();

        public static readonly StockPlaceRepository StockPlace = new StockPlaceRepository();
        public static readonly StockRepository Stock = new StockRepository();
        public static readonly StockPosRepository StockPos = new StockPosRepository();
        public static readonly StocktakePosRepository StocktakePos = new StocktakePosRepository();
        public static readonly SupplierRepository Supplier = new SupplierRepository();
        public static readonly TimeTypeRepository TimeType = new TimeTypeRepository();
        public static readonly UserRepository UserItem = new UserRepository();
        public static readonly ServiceObjectRepository ServiceObject = new ServiceObjectRepository();
        public static readonly ServiceObjectDeviceRepository ServiceObjectDevice = new ServiceObjectDeviceRepository();

        public static readonly SignatureFailureReasonRepository SignatureFailureReason = new SignatureFailureReasonRepository();

    }
}
