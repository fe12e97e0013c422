/*
 * Fills the local database with a fixed sample set of master data, documents and scheduler
 * entries. Create first stores a default device number when none is set. It then opens one write
 * on the shared repository, runs one Any() check per table and commits once after the last block.
 * Rows are linked in two ways: some saves pass in-memory instances that were built before their
 * own table's check, and others read rows back with First, Last or ElementAt. Because of the
 * second way, the save order inside the block decides which rows end up linked. A second run over
 * a fully seeded database saves no rows.
 */
using System;
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Repository
{
    /// <summary>
    /// Seeds sample data into the local database. Each table is filled only when it has no rows, so
    /// a partially filled database only receives the missing tables.
    /// </summary>
    public static class DefaultData
    {
        /// <summary>
        /// One instance is created when the class is initialized and kept in a static readonly
        /// field, so it is shared rather than recreated on every call into this class.
        /// </summary>
        private static readonly Random m_RandomRnd = new Random();

        /// <summary>
        /// Sets a device number if none is stored, then seeds all tables in one write. Later blocks
        /// read rows seeded by earlier blocks (company, customer, article, unit, stock, resource),
        /// so the block order must be kept.
        /// </summary>
        public static void Create()
        {
            // DeviceTest DeviceConfig
            if (string.IsNullOrEmpty(DeviceConfig.DeviceNumber))
            {
                // This is written outside the database write block, and only when the number is
                // null or empty. An existing device number is never overwritten.
                DeviceConfig.DeviceNumber = "001";
            }

            // All reads and saves below go through this one repository instance, and the write
            // opened on it spans every table. Rows saved in an early block are therefore read back
            // by later blocks before anything has been committed.
            var repo = CommonSettings.DbRepository;

            // Every table below is seeded inside this single write block, and nothing is committed
            // until the Commit call at the end. If a step throws before that point, the commit is
            // never reached.
            using (var wrt = repo.BeginWrite())
            {
                // The title ids are fixed at 1 to 3, so anything that looks titles up by id
                // depends on these exact values.
                if (!repo.All<address_title>().Any())
                {
                    // Titles set explicit ids, unlike most later tables, whose rows leave id
                    // unset. Only titles, the company, users, scheduler resources, resource links,
                    // categories and the zero-id templates and task give an id at all.
                    repo.SaveObj(new address_title() { id = 1, title = "Firma" });
                    repo.SaveObj(new address_title() { id = 2, title = "Herr" });
                    repo.SaveObj(new address_title() { id = 3, title = "Frau" });
                }

                // address
                var address0 = new address()
                {
                    title = "Herrn",
                    forename = "Maximilian",
                    name = "Mustermann",
                    street = "Hauptstraße 12c",
                    zipcode = "83435",
                    city = "Bad Reichenhall",
                    country = Calnotor.ERP.Shared.CountryType.DE,
                    branche = "Elektro",
                    searchkey = "max mustermann",
                    type = AddressType.privat_person,
                    vatid = "DE884554758",
                };
                // The address instances are created before any emptiness check. Users, suppliers,
                // customers, the company, the catalog, stocks, employees and scheduler links can
                // then hand the same objects to SaveObj, whether or not the address block below
                // saves them in this run.
                var address1 = new address()
                {
                    title = "Frau",
                    forename = "Maria",
                    name = "Müller",
                    street = "Bahnhofstraße 8",
                    zipcode = "83451",
                    city = "Piding",
                    country = Calnotor.ERP.Shared.CountryType.DE,
                    branche = string.Empty,
                    searchkey = "maria müller",
                    type = AddressType.privat_person,
                    vatid = "DE4558754",
                };
                // address3 and address4 are the only addresses with a note. The note holds the
                // initials that reappear as usernames and scheduler resource names. Neither of
                // them sets vatid, so that field keeps its default.
                var address3 = new address()
                {
                    title = "Herrn",
                    forename = "Jonas",
                    name = "Weber",
                    street = "Industriestraße 7",
                    zipcode = "12345",
                    city = "Musterstadt",
                    country = Calnotor.ERP.Shared.CountryType.DE,
                    branche = "Mitarbeiter",
                    searchkey = "jonas weber",
                    note = "jw",
                    type = AddressType.privat_person,
                };
                // address4 is referenced as the manager address of c_incident0, as the address of
                // user 2 and employee1, and in two of the four scheduler link rows. Replacing this
                // instance therefore changes all of those rows at once.
                var address4 = new address()
                {
                    title = "Herrn",
                    forename = "Lukas",
                    name = "Brandt",
                    street = "Industriestraße 7",
                    zipcode = "12345",
                    city = "Musterstadt",
                    country = Calnotor.ERP.Shared.CountryType.DE,
                    branche = "Mitarbeiter",
                    searchkey = "lukas brandt",
                    note = "lb",
                    type = AddressType.privat_person,
                };

                // address6 is the company's own address. The company row and all four stocks point
                // at it, and so does supplier L-002, which gets it through the title lookup rather
                // than by variable.
                var address6 = new address()
                {
                    title = "Firma",
                    name = "CALNOTOR GmbH",
                    street = "Industriestraße 7",
                    zipcode = "12345",
                    city = "Musterstadt",
                    country = Calnotor.ERP.Shared.CountryType.DE,
                    branche = "Software",
                    searchkey = "calnotor",
                    type = AddressType.company,
                    vatid = "DE4554054",
                };
                // address7 plays four roles in the seed: supplier L-001, customer 10266, the owner
                // of the article catalog and employee2. It is also the second address titled
                // "Firma", which is why the title lookup for L-002 passes it over.
                var address7 = new address()
                {
                    title = "Firma",
                    name = "Meier GmbH & Co. Kg",
                    street = "Hauptstraße 45",
                    zipcode = "96149",
                    city = "Breitengüßbach",
                    country = Calnotor.ERP.Shared.CountryType.DE,
                    branche = "Großhändler",
                    searchkey = "meier",
                    type = AddressType.company,
                    vatid = "DE54487056",
                };

                // The addresses are saved in this order: address0, address1, address4, address3,
                // address6, address7. Queries further down that use First, Last or
                // Where(...).First() rely on this insertion order. For example, the supplier
                // lookup for the first address titled "Firma" gets address6, because address6 is
                // saved before address7.
                if (!repo.All<address>().Any())
                {
                    // When the address table already has rows, this block is skipped, but later
                    // blocks still pass these same instances as references. What a reference to an
                    // instance that was not saved in this run turns into is decided inside
                    // SaveObj.
                    repo.SaveObj(address0);
                    repo.SaveObj(address1);
                    repo.SaveObj(address4);
                    repo.SaveObj(address3);
                    repo.SaveObj(address6);
                    repo.SaveObj(address7);
                }

               

                // user
                if (!repo.All<user>().Any())
                {
                    // Users reference address3 and address4, whose note fields ("jw", "lb") match
                    // the usernames. The user ids 1 and 2 determine the First/Last order used for
                    // the scheduler resources.
                    repo.SaveObj(new user() { id = 1, username = "jw", pin = "1234", savepin = true, address_id = address3 });
                    // At the scheduler block, Last() on the user table returns this row, so
                    // address4 becomes the owner address of resource 2. First() returns user 1,
                    // and address3 backs resource 1.
                    repo.SaveObj(new user() { id = 2, username = "lb", pin = "123", savepin = true, address_id = address4 });
                }

                // signature_fail_reasons
                if (!repo.All<signature_failure_reason>().Any())
                {
                    // The eight reasons carry only a description and no id. No later block reads
                    // this table back, so moving this block does not change any other seeded row.
                    repo.SaveObj(new signature_failure_reason() { description = "Keine Unterschrift da Kunde nicht im Hause" });
                    repo.SaveObj(new signature_failure_reason() { description = "Keine Unterschrift da Mieter nicht im Hause" });
                    repo.SaveObj(new signature_failure_reason() { description = "Keine Unterschrift da Hausmeister nicht anwesend" });
                    repo.SaveObj(new signature_failure_reason() { description = "Unterschriftberechtigter nicht anwesend" });
                    repo.SaveObj(new signature_failure_reason() { description = "Arbeitszeit wurde nicht anerkannt" });
                    repo.SaveObj(new signature_failure_reason() { description = "Material wurde nicht anerkannt" });
                    repo.SaveObj(new signature_failure_reason() { description = "Unterschrift erfolgt später" });
                    repo.SaveObj(new signature_failure_reason() { description = "Probleme mit der EDV" });
                }

                // company
                if(!repo.All<company>().Any())
                {
                    // Most later rows take their company from repo.All<company>().First(), so this
                    // block must run before them. First throws if the company table is empty.
                    repo.SaveObj(new company()
                    {
                        id = 1,
                        address_id = address6,
                    });
                }

                // supplier
                if (!repo.All<supplier>().Any())
                {
                    // Suppliers, customers, catalogs, projects, incidents and employees all read
                    // the company back from the table rather than using a local variable.
                    repo.SaveObj(new supplier() { address_id = address7, company_id = repo.All<company>().First(), number = "L-001" });
                    // This takes the first stored address whose title is "Firma". With the
                    // insertion order above, that is address6, not the address7 used for supplier
                    // L-001.
                    repo.SaveObj(new supplier()
                    {
                        address_id = repo.All<address>().Where(a => a.title == "Firma").First(),
                        company_id = repo.All<company>().First(),
                        number = "L-002"
                    });
                }

                // customer
                if (!repo.All<customer>().Any())
                {
                    // The customer order here (52014, 52078, 10266) is what the First, Last and
                    // ElementAt picks in the incident and scheduler blocks rely on.
                    repo.SaveObj(new customer() { address_id = address0, company_id = repo.All<company>().First(), number = "52014", customer_state = CustomerStateType.active, is_private = false, note = "Der Kunde möchte die Rechnungen per Post" });
                    // Customer 52078 is saved as inactive. ElementAt(1) on the customer table
                    // returns it for the fourth and fifth incidents.
                    repo.SaveObj(new customer() { address_id = address1, company_id = repo.All<company>().First(), number = "52078", customer_state = CustomerStateType.inactive, is_private = false, note = "Wohnung im 3. Stock / Parkplatz hinter dem Haus" });
                    // This customer, 10266, is the row that Last() and ElementAt(2) return later.
                    // The second and third incidents and both customer-linked appointments are
                    // tied to it, while project0 and c_incident0 take 52014 through First().
                    repo.SaveObj(new customer() { address_id = address7, company_id = repo.All<company>().First(), number = "10266", customer_state = CustomerStateType.active, is_private = true, note = "Lieferant mit Onlineshop" });
                }

                // article_unit
                if(!repo.All<article_unit>().Any())
                {
                    // The first and last entries ("Stk." and "Std.") are picked by position in the
                    // article block. Keep them at the ends if units are added.
                    repo.SaveObj(new article_unit() { unit_text = "Stk." });
                    // Between the first and last units, no later block in this method picks the
                    // middle entries ("m", "l", "kg"). They only matter as filler that keeps
                    // "Stk." first and "Std." last.
                    repo.SaveObj(new article_unit() { unit_text = "m" });
                    repo.SaveObj(new article_unit() { unit_text = "l" });
                    repo.SaveObj(new article_unit() { unit_text = "kg" });
                    repo.SaveObj(new article_unit() { unit_text = "Std." });
                }

                // catalog
                if(!repo.All<catalog>().Any())
                {
                    // The company id list is wrapped in leading and trailing semicolons, so a lookup
                    // can match ";1;" exactly. Without the delimiters, a search for 1 would also
                    // hit 12.
                    repo.SaveObj(new catalog() {  address_id = address7, kind = CatalogKindType.ArticleCatalog, company_ids = string.Format(";{0};", repo.All<company>().First().id) });
                }

                // article
                if (!repo.All<article>().Any())
                {
                    // The catalog, unit and article blocks depend on each other's insertion order.
                    // The catalog comes from the single row seeded above. unit_stk is the first
                    // unit saved ("Stk."), and unit_std is the last unit saved ("Std.").
                    // Reordering the article_unit saves changes which unit each article gets.
                    var catalog = repo.All<catalog>().Last();
                    var unit_stk = repo.All<article_unit>().First();
                    var unit_std = repo.All<article_unit>().Last();

                    // Prices are doubles and are stored with price_unit 1, so the price applies to
                    // one unit.
                    repo.SaveObj(new article()
                    {
                        catalog_id = catalog,
                        article_unit_id = unit_stk,
                        searchkey = "NYM",
                        number = "QIL110R10",
                        ean = "72",
                        rich_text_id1 = "Installationsleitung NYM-J 1x10 qmm 10m",
                        rich_text_id2 = "Langtext - Installationsleitung NYM-J 1x10 qmm 10m",
                        type = ArticleType.article,
                        buy_price = 15.46,
                        sale_price = 25.35,
                        price_unit = 1,
                        is_favourite = true
                    });
                    // The second material article has a margin of 955.45 − 834.0 = 121.45 per
                    // unit, compared with 25.35 − 15.46 = 9.89 for the first. Only the first
                    // article sets is_favourite, so this one and all later ones keep that field's
                    // default.
                    repo.SaveObj(new article()
                    {
                        catalog_id = catalog,
                        article_unit_id = unit_stk,
                        searchkey = "Miele",
                        number = "55703426",
                        ean = "4002515771266",
                        rich_text_id1 = "Miele TWE 620 WP Kondentrockner",
                        rich_text_id2 = "Langtext - Miele TWE 620 WP Kondentrockner",
                        type = ArticleType.article,
                        buy_price = 834.0,
                        sale_price = 955.45,
                        price_unit = 1
                    });
                    // This material article uses the "Stk." unit, with 35.55 − 15.66 = 19.89 per
                    // unit between sale and buy price. Like every material article here it has an
                    // ean value, which the service and travel cost articles leave unset.
                    repo.SaveObj(new article()
                    {
                        catalog_id = catalog,
                        article_unit_id = unit_stk,
                        searchkey = "Gleitscheine",
                        number = "10727190",
                        ean = "4042203581623",
                        rich_text_id1 = "effeff ASSA BLOY DCG-21-22N-9016 Gleitscheine",
                        rich_text_id2 = "Langtext - effeff ASSA BLOY DCG-21-22N-9016 Gleitscheine",
                        type = ArticleType.article,
                        buy_price = 15.66,
                        sale_price = 35.55,
                        price_unit = 1
                    });
                    // The fourth material article has a margin of 9.85 − 5.66 = 4.19 per unit. It
                    // is the last article of type article in save order. The unfiltered Last()
                    // used by the third boq position does not stop here; it goes on to the final
                    // travel cost article.
                    repo.SaveObj(new article()
                    {
                        catalog_id = catalog,
                        article_unit_id = unit_stk,
                        searchkey = "NYIFJ5X15",
                        number = "8554505",
                        ean = "69558458",
                        rich_text_id1 = "NYIF-J 5x1,5 Ri. 50 Stegleitung",
                        rich_text_id2 = "Langtext - NYIF-J 5x1,5 Ri. 50 Stegleitung",
                        type = ArticleType.article,
                        buy_price = 5.66,
                        sale_price = 9.85,
                        price_unit = 1
                    });
                    // Service articles carry only a sale price and use the hour unit taken from
                    // the last unit row.
                    repo.SaveObj(new article()
                    {
                        catalog_id = catalog,
                        article_unit_id = unit_std,
                        searchkey = "DT 4312",
                        number = "4312",
                        rich_text_id1 = "4 DA bis zu 50 DA an Hvt schalten",
                        rich_text_id2 = "Langtext - 4 DA bis zu 50 DA an Hvt schalten",
                        type = ArticleType.service,
                        sale_price = 22.93,
                        price_unit = 1
                    });
                    // This second hour-based service is priced at 3.58 per hour. Its number
                    // repeats its searchkey, while the first service uses a short numeric code.
                    // Neither service sets buy_price, so that field keeps its default.
                    repo.SaveObj(new article()
                    {
                        catalog_id = catalog,
                        article_unit_id = unit_std,
                        searchkey = "vb muffe 8/8 A",
                        number = "vb muffe 8/8 A",
                        rich_text_id1 = "Verbindungsmuffe für 2 Rundleiter 8/8 liefern und montieren",
                        rich_text_id2 = "Langtext - Verbindungsmuffe für 2 Rundleiter 8/8 liefern und montieren",
                        type = ArticleType.service,
                        sale_price = 3.58,
                        price_unit = 1
                    });

                    // The travel cost articles use the number field for the descriptive text, as
                    // written here.
                    repo.SaveObj(new article()
                    {
                        catalog_id = catalog,
                        article_unit_id = unit_std,
                        searchkey = "NYIFJ3X15 - 1",
                        number = "Fahrkostengeld pro km",
                        rich_text_id1 = "Muster",
                        rich_text_id2 = string.Empty,
                        type = ArticleType.travelcost,
                        sale_price = 3.58,
                        price_unit = 1
                    });

                    // This flat travel cost article is the last article saved.
                    // repo.All<article>().Last() in the boq block returns it, so adding an article
                    // after it would change what the third boq position links to.
                    repo.SaveObj(new article()
                    {
                        catalog_id = catalog,
                        article_unit_id = unit_std,
                        searchkey = "NYMJ5X10 - 2",
                        number = "Fahrkostenpauschale Zone 1 bis 10km",
                        rich_text_id1 = "Musterdaten.",
                        rich_text_id2 = string.Empty,
                        type = ArticleType.travelcost,
                        sale_price = 13.98,
                        price_unit = 1
                    });
                }

                // time_type
                if (!repo.All<time_type>().Any())
                {
                    // Each time type is identified by its builtin_type. The name is only a display
                    // text.
                    repo.SaveObj(new time_type()
                    {
                        name = "Projekt (Aufmass/Leistung)",
                        incidentable = IncidentTimeType.forbidden,
                        invoicable = InvoicableTimeType.yes,
                        customer_signature = CustomerSignatureTimeType.forbidden,
                        settlement_by_expense = false,
                        handled_as = HandledAsTimeType.lump_sum,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = false,
                        overtime_available = true,
                        builtin_type = TimeTypeBuiltinType.project_silver,
                    });
                    // This row differs from the project row above in four flags: invoicable is no,
                    // the customer signature is required, it is settled by expense, and it is
                    // handled as regular hours. The incident, wage, time sheet, all-day and
                    // overtime flags are the same.
                    repo.SaveObj(new time_type()
                    {
                        name = "Projekt (Regie Std./Material)",
                        incidentable = IncidentTimeType.forbidden,
                        invoicable = Calnotor.ERP.Shared.InvoicableTimeType.no,
                        customer_signature = CustomerSignatureTimeType.required,
                        settlement_by_expense = true,
                        handled_as = HandledAsTimeType.regular_hour,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = false,
                        overtime_available = true,
                        builtin_type = TimeTypeBuiltinType.project_cash,
                    });

                    // This row and the next two share every flag with each other; only name and
                    // builtin_type tell them apart. Code that must tell general, customer service
                    // and emergency work apart therefore has to read builtin_type.
                    repo.SaveObj(new time_type()
                    {
                        name = "Regiearbeit (Allgemein)",
                        incidentable = IncidentTimeType.forbidden,
                        invoicable = InvoicableTimeType.no,
                        customer_signature = CustomerSignatureTimeType.required,
                        settlement_by_expense = true,
                        handled_as = HandledAsTimeType.regular_hour,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = false,
                        overtime_available = true,
                        builtin_type = TimeTypeBuiltinType.workforce,
                    });
                    // This customer service variant has exactly the same flags as the general row
                    // above. Changing a flag here without changing it on the other two rows makes
                    // the three behave differently.
                    repo.SaveObj(new time_type()
                    {
                        name = "Regiearbeit (Kundendienst)",
                        incidentable = IncidentTimeType.forbidden,
                        invoicable = InvoicableTimeType.no,
                        customer_signature = CustomerSignatureTimeType.required,
                        settlement_by_expense = true,
                        handled_as = HandledAsTimeType.regular_hour,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = false,
                        overtime_available = true,
                        builtin_type = TimeTypeBuiltinType.customer_service,
                    });
                    // This emergency service variant also has exactly the same flags as the two
                    // rows before it. The name string is stored exactly as it is written here.
                    repo.SaveObj(new time_type()
                    {
                        name = "Regierarbeit (Notdienst)",
                        incidentable = IncidentTimeType.forbidden,
                        invoicable = InvoicableTimeType.no,
                        customer_signature = CustomerSignatureTimeType.required,
                        settlement_by_expense = true,
                        handled_as = HandledAsTimeType.regular_hour,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = false,
                        overtime_available = true,
                        builtin_type = TimeTypeBuiltinType.emergency_service,
                    });

                    // Administration is one of two types whose incidentable value is required; the
                    // other is the break. Every project and general work type forbids an incident
                    // link, and the absence types make it optional.
                    repo.SaveObj(new time_type()
                    {
                        name = "Verwaltung",
                        incidentable = IncidentTimeType.required,
                        invoicable = InvoicableTimeType.yes,
                        customer_signature = CustomerSignatureTimeType.forbidden,
                        settlement_by_expense = true,
                        handled_as = HandledAsTimeType.regular_hour,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = false,
                        overtime_available = true,
                        builtin_type = TimeTypeBuiltinType.administration,
                    });

                    // The travel time row matches the administration row in every flag except
                    // incidentable, which is forbidden here instead of required.
                    repo.SaveObj(new time_type()
                    {
                        name = "Fahrzeit",
                        incidentable = IncidentTimeType.forbidden,
                        invoicable = InvoicableTimeType.yes,
                        customer_signature = CustomerSignatureTimeType.forbidden,
                        settlement_by_expense = true,
                        handled_as = HandledAsTimeType.regular_hour,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = false,
                        overtime_available = true,
                        builtin_type = TimeTypeBuiltinType.travel,
                    });

                    // Illness is one of four types that allow whole-day entries, together with
                    // training, public holiday and annual leave. It also sets overtime_available
                    // to false explicitly, unlike those three.
                    repo.SaveObj(new time_type()
                    {
                        name = "Krankheit",
                        incidentable = IncidentTimeType.optional,
                        invoicable = InvoicableTimeType.yes,
                        customer_signature = CustomerSignatureTimeType.forbidden,
                        settlement_by_expense = false,
                        handled_as = HandledAsTimeType.illness,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = true,
                        overtime_available = false,
                        builtin_type = TimeTypeBuiltinType.illness,
                    });

                    // Training is handled as regular hours but can still be booked for a whole
                    // day. Unlike illness, it keeps overtime available.
                    repo.SaveObj(new time_type()
                    {
                        name = "Schulung",
                        incidentable = IncidentTimeType.optional,
                        invoicable = InvoicableTimeType.yes,
                        customer_signature = CustomerSignatureTimeType.forbidden,
                        settlement_by_expense = false,
                        handled_as = HandledAsTimeType.regular_hour,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = true,
                        overtime_available = true,
                        builtin_type = TimeTypeBuiltinType.training,
                    });

                    // overtime_available is not set here or for "Urlaub", so it keeps its default
                    // value.
                    repo.SaveObj(new time_type()
                    {
                        name = "Feiertag",
                        incidentable = IncidentTimeType.optional,
                        invoicable = InvoicableTimeType.yes,
                        customer_signature = CustomerSignatureTimeType.forbidden,
                        settlement_by_expense = false,
                        handled_as = HandledAsTimeType.holiday,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = true,
                        builtin_type = TimeTypeBuiltinType.public_holiday
                    });

                    // Annual leave differs from the public holiday row only in name, handled_as
                    // and builtin_type. All of its other flags are identical.
                    repo.SaveObj(new time_type()
                    {
                        name = "Urlaub",
                        incidentable = IncidentTimeType.optional,
                        invoicable = InvoicableTimeType.yes,
                        customer_signature = CustomerSignatureTimeType.forbidden,
                        settlement_by_expense = false,
                        handled_as = HandledAsTimeType.vacation,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = true,
                        builtin_type = TimeTypeBuiltinType.annual_leave,
                    });

                    // This is the only time type excluded from wage and time sheet (both false).
                    repo.SaveObj(new time_type()
                    {
                        name = "Pause",
                        incidentable = IncidentTimeType.required,
                        invoicable = InvoicableTimeType.yes,
                        customer_signature = CustomerSignatureTimeType.forbidden,
                        settlement_by_expense = true,
                        handled_as = HandledAsTimeType.break_time,
                        is_for_wage = false,
                        is_time_sheet = false,
                        can_all_day = false,
                        builtin_type = TimeTypeBuiltinType.refreshments,
                    });

                    // Own requirements has the same flags as training except can_all_day, which is
                    // false here. The row closes the list with thirteen time types, each with its
                    // own builtin_type value.
                    repo.SaveObj(new time_type()
                    {
                        name = "Eigenbedarf",
                        incidentable = IncidentTimeType.optional,
                        invoicable = InvoicableTimeType.yes,
                        customer_signature = CustomerSignatureTimeType.forbidden,
                        settlement_by_expense = false,
                        handled_as = HandledAsTimeType.regular_hour,
                        is_for_wage = true,
                        is_time_sheet = true,
                        can_all_day = false,
                        overtime_available = true,
                        builtin_type = TimeTypeBuiltinType.own_requirements
                    });
                }

                // Work tags are saved in this order. The first ("701") and last ("222") are picked
                // by position for the BOQ positions below.
                if (!repo.All<article_work_tag>().Any())
                {
                    // First() on the work tag table returns this "701" row for the first two boq
                    // positions. The tag numbers are not sorted, so position in save order decides
                    // the pick, not the number value.
                    repo.SaveObj(new article_work_tag() { number = "701", name = "Besprechung/Planung/Projektierung" });
                    repo.SaveObj(new article_work_tag() { number = "203", name = "Betonverlegearbeiten (02/03)" });
                    repo.SaveObj(new article_work_tag() { number = "216", name = "Zähler-/Verteileinbauten (05)" });
                    repo.SaveObj(new article_work_tag() { number = "225", name = "Projektübergabe/Einweis. (13)" });
                    repo.SaveObj(new article_work_tag() { number = "223", name = "KNX/LCN/FUNK programmieren (30)" });
                    repo.SaveObj(new article_work_tag() { number = "227", name = "Erneuerbare Energien (33)" });
                    repo.SaveObj(new article_work_tag() { number = "706", name = "An- / Abfahrtszeiten Projekt" });
                    repo.SaveObj(new article_work_tag() { number = "214", name = "AP Montage Schalter-/Steckd. (04)" });
                    // This "222" row is what Last() returns for the third boq position. Appending
                    // another tag after it would change that pick without any edit to the boq
                    // block.
                    repo.SaveObj(new article_work_tag() { number = "222", name = "Mont./Anschl. KNX/LCN/FUNK (30)" });
                }

                // Unlike most blocks, this one keeps the two group instances in local variables,
                // because the children need those exact group objects as parents rather than a
                // positional read.
                if (!repo.All<rich_text_template>().Any())
                {
                    // Group templates have no parent. They are saved before the child templates so
                    // that the children can reference them.
                    var parent0 = new rich_text_template() { is_group = true, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_line, parent_template_id = null, rich_text_id = "Raumbezeichungen", name = "Raumbezeichungen" };
                    // In every template row saved here, rich_text_id carries the same text as
                    // name, so the stored text and the display name start out identical.
                    var parent1 = new rich_text_template() { is_group = true, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_workdone, parent_template_id = null, rich_text_id = "Ausgeführte Arbeiten", name = "Ausgeführte Arbeiten" };

                    repo.SaveObj(parent0);
                    repo.SaveObj(parent1);

                    // Children point at parent1 (work done) or parent0 (room names). Each child
                    // must use the same template_type as its group.
                    repo.SaveObj(new rich_text_template()  { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_workdone, parent_template_id = parent1, rich_text_id = "Demontage", name = "Demontage" });
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_workdone, parent_template_id = parent1, rich_text_id = "Entsorgung", name = "Entsorgung" });
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_workdone, parent_template_id = parent1, rich_text_id = "Erdarbeiten für Kabelverlegung", name = "Erdarbeiten für Kabelverlegung" });
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_workdone, parent_template_id = parent1, rich_text_id = "Montage Kabel", name = "Montage Kabel" });
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_workdone, parent_template_id = parent1, rich_text_id = "Montage Schalter", name = "Montage Schalter" });
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_workdone, parent_template_id = parent1, rich_text_id = "Montage Steckdose", name = "Montage Steckdose" });
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_workdone, parent_template_id = parent1, rich_text_id = "Kehren", name = "Kehren" });
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_workdone, parent_template_id = parent1, rich_text_id = "Stemmen", name = "Stemmen" });


                    // Three room-name children hang below parent0 and share its c_incident_line
                    // type. With the eight work-done children above, eleven child rows and two
                    // group rows are saved, thirteen in total.
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_line, parent_template_id = parent0, rich_text_id = "Bad", name = "Bad" });
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_line, parent_template_id = parent0, rich_text_id = "Küche", name = "Küche" });
                    repo.SaveObj(new rich_text_template() { id = 0, template_type = Calnotor.ERP.Shared.TextTemplateType.c_incident_line, parent_template_id = parent0, rich_text_id = "Wohnzimmer", name = "Wohnzimmer" });
                }
                
              
                // overtime_type
                if(!repo.All<overtime_type>().Any())
                {
                    // Surcharge percentages are whole numbers, so 25.0 means 25 %, as the name
                    // "Zuschlag 25%" shows. Internal types set only the employee surcharge, and
                    // external types set only the customer surcharge.
                    repo.SaveObj(new overtime_type
                    {
                        name = "Überstunden",
                        compensation = OvertimeCompensationType.monetary,
                        applicable = OvertimeApplicableType.internal_only,
                        employee_surcharge_percent = 0.0,
                        customer_surcharge_percent = 0.0,
                        builtin_type = OvertimeTypeBuiltinType.overtime,                      
                    });
                    // The three numbered internal rows differ only in name, employee percentage
                    // and builtin_type. The row above them keeps both percentages at 0.0 and
                    // carries the plain overtime builtin type.
                    repo.SaveObj(new overtime_type
                    {
                        name = "Überstunde Aufschlag 1",
                        compensation = OvertimeCompensationType.monetary,
                        applicable = OvertimeApplicableType.internal_only,
                        employee_surcharge_percent = 25.0,
                        customer_surcharge_percent = 0.0,
                        builtin_type = OvertimeTypeBuiltinType.overtime_surcharge_1
                    });
                    // The second internal step uses 40.0, fifteen points above the first step's
                    // 25.0. The customer percentage stays at 0.0, as on every internal row.
                    repo.SaveObj(new overtime_type
                    {
                        name = "Überstunde Aufschlag 2",
                        compensation = OvertimeCompensationType.monetary,
                        applicable = OvertimeApplicableType.internal_only,
                        employee_surcharge_percent = 40.0,
                        customer_surcharge_percent = 0.0,
                        builtin_type = OvertimeTypeBuiltinType.overtime_surcharge_2
                    });
                    // The third and highest internal step uses 60.0. The internal steps therefore
                    // rise 25.0, 40.0 and 60.0 across builtin types overtime_surcharge_1 to
                    // overtime_surcharge_3.
                    repo.SaveObj(new overtime_type
                    {
                        name = "Überstunde Aufschlag 3",
                        compensation = OvertimeCompensationType.monetary,
                        applicable = OvertimeApplicableType.internal_only,
                        employee_surcharge_percent = 60.0,
                        customer_surcharge_percent = 0.0,
                        builtin_type = OvertimeTypeBuiltinType.overtime_surcharge_3
                    });

                    // External surcharges apply to the customer side only, with 25, 50 and 100 %
                    // matching their names.
                    repo.SaveObj(new overtime_type
                    {
                        name = "Zuschlag 25%",
                        compensation = OvertimeCompensationType.monetary,
                        applicable = OvertimeApplicableType.external_only,
                        employee_surcharge_percent = 0.0,
                        customer_surcharge_percent = 25.0,
                        builtin_type = OvertimeTypeBuiltinType.surcharge_25
                    });
                    // Every row in this block uses OvertimeCompensationType.monetary, and no row
                    // here uses another compensation value.
                    repo.SaveObj(new overtime_type
                    {
                        name = "Zuschlag 50%",
                        compensation = OvertimeCompensationType.monetary,
                        applicable = OvertimeApplicableType.external_only,
                        employee_surcharge_percent = 0.0,
                        customer_surcharge_percent = 50.0,
                        builtin_type = OvertimeTypeBuiltinType.surcharge_50
                    });
                    // 100.0 is the largest surcharge seeded in this block. The three external rows
                    // keep the employee percentage at 0.0, which mirrors how the internal rows
                    // keep the customer percentage at 0.0.
                    repo.SaveObj(new overtime_type
                    {
                        name = "Zuschlag 100%",
                        compensation = OvertimeCompensationType.monetary,
                        applicable = OvertimeApplicableType.external_only,
                        employee_surcharge_percent = 0.0,
                        customer_surcharge_percent = 100.0,
                        builtin_type = OvertimeTypeBuiltinType.surcharge_100
                    });
                }


                // stock
                if (!repo.All<stock>().Any())
                {
                    // All stocks use the company address.
                    repo.SaveObj(new stock() { name = "Hauptlager", address_id = address6, company_id = repo.All<company>().First() });
                    // "Lager - 1" and "Lager - 2" sit between the first and last stock. No stock
                    // position below refers to them, because that block only reads First() and
                    // Last().
                    repo.SaveObj(new stock() { name = "Lager - 1", address_id = address6, company_id = repo.All<company>().First() });
                    repo.SaveObj(new stock() { name = "Lager - 2", address_id = address6, company_id = repo.All<company>().First() });
                    // "Fahrzeug" is saved last, so Last() on the stock table in the stock_pos
                    // block returns it. "Hauptlager" is saved first and is returned by First().
                    repo.SaveObj(new stock() { name = "Fahrzeug", address_id = address6, company_id = repo.All<company>().First() });
                }

                // stock_pos
                if (!repo.All<stock_pos>().Any())
                {
                    // Stock positions pick articles by the stored type_helper string. First and
                    // Last return the first and last matching article in insertion order. Each
                    // stock (first and last) gets both of those articles, which gives four rows in
                    // total.
                    repo.SaveObj(new stock_pos()
                    {
                        stock_id = repo.All<stock>().First(),
                        article_id = repo.All<article>().Where(a => a.type_helper == "Article").First(),
                        article_unit_id = repo.All<article_unit>().First()
                    });
                    // This row has the same stock as the row above but takes the last matching
                    // article, so the main stock ends up holding two different articles.
                    repo.SaveObj(new stock_pos()
                    {
                        stock_id = repo.All<stock>().First(),
                        article_id = repo.All<article>().Where(a => a.type_helper == "Article").Last(),
                        article_unit_id = repo.All<article_unit>().First()
                    });
                    // Last() on the stock table returns the "Fahrzeug" stock saved last above.
                    // That stock receives the same pair of articles as the main stock.
                    repo.SaveObj(new stock_pos()
                    {
                        stock_id = repo.All<stock>().Last(),
                        article_id = repo.All<article>().Where(a => a.type_helper == "Article").First(),
                        article_unit_id = repo.All<article_unit>().First()
                    });

                    // Every stock position, including this one, takes the first unit ("Stk.")
                    // through a positional read. It does not take the unit that is stored on the
                    // article.
                    repo.SaveObj(new stock_pos()
                    {
                        stock_id = repo.All<stock>().Last(),
                        article_id = repo.All<article>().Where(a => a.type_helper == "Article").Last(),
                        article_unit_id = repo.All<article_unit>().First()
                    });
                }

                // boq_pos; the two positions of the first order hang below the root of its boq
                var boq0 = new boq { company_id = repo.All<company>().First(), number = "LV-2017/08/01" };
                // The root carries pos_number "1", which is the prefix of both child numbers
                // below. boq0 and boq_root are never passed to SaveObj directly; they appear only
                // as references inside the positions and c_order0.
                var boq_root = new boq_pos { boq_id = boq0, pos_number = "1", pos_type = Calnotor.ERP.Shared.BoqPosType.Root };
                // This position is built before the table check because an order position of
                // c_order0 references this instance. This position and the next both take the
                // first article and the first work tag through positional reads.
                var boq_pos0 = new boq_pos
                {
                    boq_id = boq0,
                    parent_boq_pos_id = boq_root,
                    pos_number = "1.1.001",
                    short_rich_text_id = "Muster1 - Freiartikel\nTest",
                    long_rich_text_id = "Muster1 Langtext - Freiartikel\nTest",
                    article_id = repo.All<article>().First(),
                    pos_type = Calnotor.ERP.Shared.BoqPosType.normal,
                    is_sub_pos = false,
                    article_work_tag_id = repo.All<article_work_tag>().First()
                };

                // This position is identical to boq_pos0 except for its number and texts.
                // "1.1.002" follows "1.1.001" under the same root and the same boq0.
                var boq_pos1 = new boq_pos
                {
                    boq_id = boq0,
                    parent_boq_pos_id = boq_root,
                    pos_number = "1.1.002",
                    short_rich_text_id = "Muster2 - Freiartikel\nTest",
                    long_rich_text_id = "Muster2 Langtext - Freiartikel\nTest",
                    article_id = repo.All<article>().First(),
                    pos_type = Calnotor.ERP.Shared.BoqPosType.normal,
                    is_sub_pos = false,
                    article_work_tag_id = repo.All<article_work_tag>().First()
                };


                // The check comes after the instances are built, so boq_pos0 and boq_pos1 exist
                // even when this block is skipped. The order positions still reference them in
                // that case.
                if (!repo.All<boq_pos>().Any())
                {
                    repo.SaveObj(boq_pos0);
                    // The third position below differs from these two: it sets neither boq_id nor
                    // parent_boq_pos_id, and it links to the last article and last work tag
                    // instead of the first.
                    repo.SaveObj(boq_pos1);
                    // This position uses the last article and the last work tag, unlike the two
                    // above.
                    repo.SaveObj(new boq_pos()
                    {
                        pos_number = "2.1.001",
                        short_rich_text_id = "Muster - Freiartikel\nTest",
                        long_rich_text_id = "Test",
                        pos_type = Calnotor.ERP.Shared.BoqPosType.normal,
                        article_id = repo.All<article>().Last(),
                        article_work_tag_id = repo.All<article_work_tag>().Last()
                    });
                }

                // doc_pos
                var c_order0 = new c_order()
                {
                    number = "A-2017/08/01",
                    boq_id = boq0,
                    subject = "Steckdosen im Keller montieren",
                    note = "Im Keller gibt es kein Licht"
                };

                // This uses the same order number as c_order0. Only subject and note differ.
                var c_order1 = new c_order()
                {
                    number = "A-2017/08/01",
                    subject = "Anschluss für Elektroauto montieren",
                    note = "Der Kunde hat eine PV-Anlage"
                };

                // This order and the next two set neither boq_id nor any order positions. Only
                // c_order0 links to a boq.
                var c_order2 = new c_order()
                {
                    number = "A-2015/11/11",
                    subject = "PV Anlage überprüfen",
                    note = "Die PV-Anlage müsste auf schäden überprüft werden"
                };
                var c_order3 = new c_order()
                {
                    number = "A-2013/07/01",
                    subject = "Lichtschalter reparieren",
                    note = "Der Lichtschalter im Wohnzimmer funktioniert nicht mehr"
                };
                // c_order4 is the last order built. It is linked only to the fifth incident.
                var c_order4 = new c_order()
                {
                    number = "A-2009/09/09",
                    subject = "Kellerlicht defekt",
                    note = "Das Licht im Keller funktioniert nicht mehr"
                };

                // Orders are built outside the check because the order positions and incidents
                // reference these instances.
                if (!repo.All<c_order>().Any())
                {
                    // The five orders are saved from c_order0 to c_order4. Each incident below
                    // takes its order directly by variable, not by position, so reordering these
                    // saves does not change those links.
                    repo.SaveObj(c_order0);
                    repo.SaveObj(c_order1);
                    repo.SaveObj(c_order2);
                    repo.SaveObj(c_order3);
                    repo.SaveObj(c_order4);
                }

                // Only c_order0 and c_order1 receive positions; orders 2 to 4 get none. Every
                // position reads the company through First().
                if (!repo.All<c_order_pos>().Any())
                {
                    // c_order0 gets two positions, one for each boq position under the root: 100.0
                    // on boq_pos0 here and 10.0 on boq_pos1 next.
                    repo.SaveObj(new c_order_pos()
                    {
                        company_id = repo.All<company>().First(),
                        c_order_id = c_order0,
                        boq_pos_id = boq_pos0,
                        quantity = 100.0
                    });
                    // This second position of c_order0 points at boq_pos1. boq_pos1 has the same
                    // article and work tag as boq_pos0, so the two positions differ only in the
                    // boq position they use and in quantity.
                    repo.SaveObj(new c_order_pos()
                    {
                        company_id = repo.All<company>().First(),
                        c_order_id = c_order0,
                        boq_pos_id = boq_pos1,
                        quantity = 10.0
                    });

                    // This position has no BOQ position, so order positions without one are
                    // represented.
                    repo.SaveObj(new c_order_pos()
                    {
                        company_id = repo.All<company>().First(),
                        c_order_id = c_order1,
                        boq_pos_id = null,
                        quantity = 120.0
                    });
                }

                // This project is built outside the check because c_incident0 references it.
                var project0 = new project()
                {
                    company_id = repo.All<company>().First(),
                    customer_id = repo.All<customer>().First(),
                    subject = "Test-Projekt",
                    number = "P-2017/08/03",
                };

                // project0 takes customer 52014 through First(). c_incident0 uses the same
                // customer, and the scheduler task inherits it from that incident.
                if (!repo.All<project>().Any())
                {
                    repo.SaveObj(project0);
                }

                // doc
                var c_incident0 = new c_incident()
                {
                    company_id = repo.All<company>().First(),
                    customer_id = repo.All<customer>().First(),
                    c_order_id = c_order0,
                    number = "V-2017/08/03",
                    work_done = false,
                    finish_state_helper = Calnotor.ERP.Shared.FinishStateType.repeat.ToString(),
                    project_id = project0,
                    subject = "Materialbestellung für Umbau",
                    manager_address_id = address4,
                    accept_state_helper = Calnotor.ERP.Shared.AcceptanceType.accepted.ToString()
                };

                // Incidents are saved in this order, so repo.All<c_incident>().First() in the
                // appointment block returns c_incident0. It is the only incident with a project, a
                // manager address and an acceptance state.
                if (!repo.All<c_incident>().Any())
                {
                    // The state fields hold enum member names produced by ToString(). Renaming
                    // FinishStateType.repeat or AcceptanceType.accepted therefore changes the text
                    // that is written, and any comparison against that text.
                    repo.SaveObj(c_incident0);

                    // The second incident takes its customer from Last(), which is 10266, and
                    // links to c_order1. Like c_incident0 it is still open (work_done false) and
                    // carries the repeat finish state.
                    repo.SaveObj(new c_incident()
                    {
                        company_id = repo.All<company>().First(),
                        customer_id = repo.All<customer>().Last(),
                        c_order_id = c_order1,
                        number = "V-2017/08/01",
                        work_done = false,
                        finish_state_helper = Calnotor.ERP.Shared.FinishStateType.repeat.ToString(),
                        subject = "Markisenbeleuchtung ohne Funktion"
                    });

                    // Incidents marked work_done carry no finish state.
                    repo.SaveObj(new c_incident()
                    {
                        company_id = repo.All<company>().First(),
                        customer_id = repo.All<customer>().ElementAt(2),
                        c_order_id = c_order2,
                        number = "V-2014/03/05",
                        work_done = true,
                        subject = "Produktion neue Zuleitung Klimagerät"
                    });
                    // The fourth incident uses ElementAt(1), which returns customer 52078, the
                    // inactive one. The fifth incident below uses the same customer.
                    repo.SaveObj(new c_incident()
                    {
                        company_id = repo.All<company>().First(),
                        customer_id = repo.All<customer>().ElementAt(1),
                        c_order_id = c_order3,
                        number = "V-2015/04/12",
                        work_done = true,
                        subject = "TEST TELRIRIX Mobil"
                    });
                    // The fifth incident is linked to c_order4 and is marked as done. Incidents
                    // three to five are all finished, and incidents one and two are open.
                    repo.SaveObj(new c_incident()
                    {
                        company_id = repo.All<company>().First(),
                        customer_id = repo.All<customer>().ElementAt(1),
                        c_order_id = c_order4,
                        number = "V-2011/01/01",
                        work_done = true,
                        subject = "Materialbestellung"
                    });
                }

                // osm_rooms
                if (!repo.All<osm_room>().Any())
                {
                    // All rooms belong to the first incident.
                    repo.SaveObj(new osm_room() { name = "Küche", c_incident_id = c_incident0 });
                    // Five rooms are saved, and each one references the c_incident0 instance. That
                    // instance exists in memory whether or not the incident block above ran.
                    repo.SaveObj(new osm_room() { name = "Wohnzimmer", c_incident_id = c_incident0 });
                    repo.SaveObj(new osm_room() { name = "WC", c_incident_id = c_incident0 });
                    repo.SaveObj(new osm_room() { name = "Keller", c_incident_id = c_incident0 });
                    repo.SaveObj(new osm_room() { name = "Dachboden", c_incident_id = c_incident0 });
                }

                // Employee
                var employee0 = new employee()
                {
                    address_id = address3,
                    company_id = repo.All<company>().First(),
                    number = "P-001",
                    image = null
                };

                // employee0 and employee1 reuse address3 and address4, the same addresses that
                // back users 1 and 2 and the scheduler links.
                var employee1 = new employee()
                {
                    address_id = address4,
                    company_id = repo.All<company>().First(),
                    number = "P-002",
                    image = null
                };

                // The third employee uses the supplier company address (address7).
                var employee2 = new employee()
                {
                    address_id = address7,
                    company_id = repo.All<company>().First(),
                    number = "P-003",
                    image = null
                };

                // The employees are built before this check because the employee_cost rows
                // reference these instances directly rather than reading them back by position.
                if (!repo.All<employee>().Any())
                {
                    repo.SaveObj(employee0);
                    repo.SaveObj(employee1);
                    repo.SaveObj(employee2);
                }

                // employee_cost
                if (!repo.All<employee_cost>().Any())
                {
                    // Working times are in seconds: 28800 s = 8 h and 14400 s = 4 h. The first two
                    // employees get 4 × 8 h + 4 h = 36 h per week. The third gets 5 × 4 h = 20 h.
                    // Days 6 and 7 are 0.
                    repo.SaveObj(new employee_cost() { employee_id = employee0, working_time_day1 = 28800, working_time_day2 = 28800, working_time_day3 = 28800, working_time_day4 = 28800, working_time_day5 = 14400, working_time_day6 = 0, working_time_day7 = 0 });
                    // This row has the same weekly pattern as employee0: days 1 to 4 at 28800 s
                    // and day 5 at 14400 s, which is 129600 s in total.
                    repo.SaveObj(new employee_cost() { employee_id = employee1, working_time_day1 = 28800, working_time_day2 = 28800, working_time_day3 = 28800, working_time_day4 = 28800, working_time_day5 = 14400, working_time_day6 = 0, working_time_day7 = 0 });
                    // At 14400 s on each of days 1 to 5, the total is 72000 s per week.
                    repo.SaveObj(new employee_cost() { employee_id = employee2, working_time_day1 = 14400, working_time_day2 = 14400, working_time_day3 = 14400, working_time_day4 = 14400, working_time_day5 = 14400, working_time_day6 = 0, working_time_day7 = 0  });
                }


                // scheduler.scheduler_resource 
                var user0 = repo.All<user>().First(); // jw
                // First() and Last() throw if the user table is empty, so these two lines need the
                // user block or earlier data. With only the two seeded users, they return ids 1
                // and 2.
                var user1 = repo.All<user>().Last(); // lb

                // This resource is built outside the emptiness check because the scheduler task
                // below uses it as the owner, even when resources were already present.
                var scheduler_resource1 = new scheduler_resource
                {
                    id = 2,
                    owner_address_id = user1.address_id,
                    name = "lb",
                    user_address_ids = "," + user1?.ToString() + ",",
                    company_id = repo.All<company>().First(),
                };

                // scheduler_resource1 is built before this check, while scheduler_resource0 is
                // built only inside it. Only resource 2 is needed outside the block, as owner of
                // the task.
                if (!repo.All<scheduler_resource>().Any())
                {
                    // The resource ids are fixed at 1 and 2, matching users 1 and 2. The
                    // appointment resource_ids read these ids back.
                    var scheduler_resource0 = new scheduler_resource
                    {
                        id = 1,
                        owner_address_id = user0.address_id,
                        name = "jw",
                        user_address_ids = "," + user0?.ToString() + ",",
                        company_id = repo.All<company>().First(),
                    };

                    // scheduler_resource0 is saved first, so in the blocks that follow First() on
                    // the resource table returns id 1 and Last() returns id 2.
                    repo.SaveObj(scheduler_resource0);
                    repo.SaveObj(scheduler_resource1);
                }


                // scheduler.scheduler_resource_user
                if(!repo.All<scheduler_resource_user>().Any())
                {
                    // Each user is attached to both resources with can_edit false. That gives four
                    // link rows with ids 1 to 4.
                    repo.SaveObj(new scheduler_resource_user()
                    {
                        id = 1,
                        scheduler_resource_id = repo.All<scheduler_resource>().First(),
                        user_address_id = address3,
                        can_edit = false

                    });
                    // Link 2 joins the last resource, id 2, with address4, which is also that
                    // resource's owner address through user 2.
                    repo.SaveObj(new scheduler_resource_user()
                    {
                        id = 2,
                        scheduler_resource_id = repo.All<scheduler_resource>().Last(),
                        user_address_id = address4,
                        can_edit = false

                    });
                    // Link 3 adds address3 to resource 2, so the user of resource 1 is also
                    // attached to the other user's resource.
                    repo.SaveObj(new scheduler_resource_user()
                    {
                        id = 3,
                        scheduler_resource_id = repo.All<scheduler_resource>().Last(),
                        user_address_id = address3,
                        can_edit = false

                    });
                    // With this row, resource 1 holds links 1 and 4 and resource 2 holds links 2
                    // and 3. Since these ids are fixed, a second seeding into an empty table
                    // reuses ids 1 to 4.
                    repo.SaveObj(new scheduler_resource_user()
                    {
                        id = 4,
                        scheduler_resource_id = repo.All<scheduler_resource>().First(),
                        user_address_id = address4,
                        can_edit = false

                    });

                }

                // scheduler
                if (!repo.All<scheduler_category>().Any())
                {
                    // Category ids are fixed at 1 to 4.
                    repo.SaveObj(new scheduler_category { id = 1, name = "A Anruf allgemein" });
                    repo.SaveObj(new scheduler_category { id = 2, name = "A I-CHECK" });
                    repo.SaveObj(new scheduler_category { id = 3, name = "Elektro Kundendienst" });
                    repo.SaveObj(new scheduler_category { id = 4, name = "Besprechung" });
                }
                // The appointments come in two sets of three. The first set is assigned to the
                // first scheduler resource and the second set to the last one, so each user's
                // calendar shows a task-linked, a customer-linked and an unlinked appointment.
                if (!repo.All<scheduler_appointment>().Any())
                {
                    // resource_ids wraps the id in commas, giving ",1," for resource 1, so a text
                    // search for ",1," cannot match an id such as 11. Each DateTime.Now call reads
                    // the clock again, so create_date and start_date may differ slightly. This
                    // appointment runs one calendar month from now.
                    repo.SaveObj(new scheduler_appointment()
                    {
                        c_incident_id = repo.All<c_incident>().First(),
                        create_date = DateTime.Now,
                        description = "Steckdosen im Kellerraum montieren",
                        start_date = DateTime.Now,
                        end_date = DateTime.Now.AddMonths(1),
                        location = "Kellertüre 5",
                        subject = "Steckdosen - Keller",
                        resource_ids = "," + repo.All<scheduler_resource>().First().id.ToString() + ",",
                        ref_table = "c_incident",
                        completion_status = Calnotor.ERP.Shared.SchedulerCompletionStatusType.not_started
                    });
                    // This appointment is linked to the customer returned by Last(), which is
                    // 10266. It starts five days and two hours from now and lasts six hours.
                    // ref_table matches the linked field: "customer" here and "c_incident" above.
                    repo.SaveObj(new scheduler_appointment()
                    {
                        customer_id = repo.All<customer>().Last(),
                        create_date = DateTime.Now.AddDays(5),
                        description = "Der Kunde möchte eine Besichtigung des Wohnzimmers",
                        start_date = DateTime.Now.AddDays(5).AddHours(2),
                        end_date = DateTime.Now.AddDays(5).AddHours(8),
                        location = "Wohnung 4",
                        subject = "Besichtigung - Wohnzimmer",
                        resource_ids = "," + repo.All<scheduler_resource>().First().id.ToString() + ",",
                        ref_table = "customer",
                        completion_status = Calnotor.ERP.Shared.SchedulerCompletionStatusType.not_started
                    });
                    // This appointment has no c_incident_id, customer_id or ref_table. It lies
                    // three days in the past, from two to eight hours after that day's base time,
                    // and is marked completed.
                    repo.SaveObj(new scheduler_appointment()
                    {
                        create_date = DateTime.Now.AddDays(-3),
                        description = "Das ist ein Termin ohne verknüpfung",
                        start_date = DateTime.Now.AddDays(-3).AddHours(2),
                        end_date = DateTime.Now.AddDays(-3).AddHours(8),
                        location = "Fuhrpark",
                        subject = "Fahrzeuge waschen",
                        resource_ids = "," + repo.All<scheduler_resource>().First().id.ToString() + ",",
                        completion_status = Calnotor.ERP.Shared.SchedulerCompletionStatusType.completed
                    });

                    // The second set starts here. It has the same content as the first
                    // appointment, but resource_ids is built from Last(), which gives ",2,".
                    repo.SaveObj(new scheduler_appointment()
                    {
                        c_incident_id = repo.All<c_incident>().First(),
                        create_date = DateTime.Now,
                        description = "Steckdosen im Kellerraum montieren",
                        start_date = DateTime.Now,
                        end_date = DateTime.Now.AddMonths(1),
                        location = "Kellertüre 5",
                        subject = "Steckdosen - Keller",
                        resource_ids = "," + repo.All<scheduler_resource>().Last().id.ToString() + ",",
                        ref_table = "c_incident",
                        completion_status = Calnotor.ERP.Shared.SchedulerCompletionStatusType.not_started
                    });
                    // Unlike its counterpart in the first set, this appointment runs from 15
                    // minutes to 3 hours after the same base time. That makes it 2 h 45 min long
                    // instead of 6 h.
                    repo.SaveObj(new scheduler_appointment()
                    {
                        customer_id = repo.All<customer>().Last(),
                        create_date = DateTime.Now.AddDays(5),
                        description = "Der Kunde möchte eine Besichtigung des Wohnzimmers",
                        start_date = DateTime.Now.AddDays(5).AddMinutes(15),
                        end_date = DateTime.Now.AddDays(5).AddHours(3),
                        location = "Wohnung 4",
                        subject = "Besichtigung - Wohnzimmer",
                        resource_ids = "," + repo.All<scheduler_resource>().Last().id.ToString() + ",",
                        ref_table = "customer",
                        completion_status = Calnotor.ERP.Shared.SchedulerCompletionStatusType.not_started
                    });
                    // The past appointment of the second set uses completion status own rather
                    // than completed, so the two unlinked appointments differ in status.
                    repo.SaveObj(new scheduler_appointment()
                    {
                        create_date = DateTime.Now.AddDays(-3),
                        description = "Das ist ein Termin ohne verknüpfung",
                        start_date = DateTime.Now.AddDays(-3).AddHours(2),
                        end_date = DateTime.Now.AddDays(-3).AddHours(8),
                        location = "Fuhrpark",
                        subject = "Fahrzeuge waschen",
                        resource_ids = "," + repo.All<scheduler_resource>().Last().id.ToString() + ",",
                        completion_status = Calnotor.ERP.Shared.SchedulerCompletionStatusType.own
                    });
                }

                // The task check runs last, after the resources exist, and it uses the
                // scheduler_resource1 instance built earlier as owner rather than reading resource
                // 2 back.
                if (!repo.All<scheduler_task>().Any())
                {
                    // start_date and due_date use DateTime.Today, which is midnight of the current
                    // day, so the task spans from today to three days later whatever the current
                    // time. customer_id and subject are copied from c_incident0, so they follow
                    // its customer 52014 and its subject.
                    repo.SaveObj(new scheduler_task
                    {
                        id = 0,
                        c_incident_id = c_incident0,
                        customer_id = c_incident0.customer_id,
                        ref_table = "c_incident",
                        completion_status = SchedulerCompletionStatusType.not_started,
                        start_date = DateTime.Today,
                        due_date = DateTime.Today.AddDays(3),
                        importance_helper = SchedulerTaskImportanceType.low.ToString(),
                        subject = c_incident0.subject,
                        description = "",
                        owner_scheduler_resource_id = scheduler_resource1
                    });
                }


                // Everything above is persisted only when this line is reached.
                wrt.Commit();
            }
        }
    }
}
