using Calnotor.Common;
using DorveRio.Do;
using DorveRio.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using Calnotor.ERP.Shared;
using Calnotor.ERP.Shared.Messages;

namespace DorveRio.Common
{
    /// <summary>
    /// Holds licensed mobile features with optional expiry dates, cached in memory from
    /// device_feature rows.
    /// </summary>
    public class FeatureManager
    {
        /// <summary>
        /// Shared instance; the public constructor still allows separate caches.
        /// </summary>
        public static FeatureManager Instance { get; } = new FeatureManager();
        private readonly Dictionary<MobileFeatures, DateTimeOffset?> m_Features = new Dictionary<MobileFeatures, DateTimeOffset?>();

        public FeatureManager()
        {
        }

        public void Load(RealmTableRepository repository)
        {
            var fromDb = repository.All<device_feature>();
            // The cache is rebuilt from the database, so removed rows disappear here too.
            m_Features.Clear();
            foreach (var item in fromDb)
            {
                // Names are parsed case-insensitively; rows with unknown names are skipped; a
                // later duplicate overwrites an earlier one.
                if (Types.TryEnumParseName<MobileFeatures>(item.name, true, out var feature))
                {
                    m_Features[feature] = item.expires;
                }
            }
        }

        /// <summary>
        /// Ändert die aktuelle Fatures
        /// </summary>
        public void ChangeAndLoad(MobileFeatures feature)
        {
            // Only the first edition row found is changed; other edition rows remain.
            var item = CommonSettings.DbRepository.All<device_feature>().Where(f => f.name == "Enterprise" || f.name == "Profi" || f.name == "Standard").FirstOrDefault();
            if (item == null)
            {
                item = new device_feature();
            }
            using var txn = CommonSettings.DbRepository.BeginWrite();
            item.name = feature.ToString();
            item.expires = null;
            CommonSettings.DbRepository.SaveObj(item);
            txn.Commit();

            // Reload so HasFeature reflects the change immediately.
            Load(CommonSettings.DbRepository);
        }

        /// <summary>
        /// Übernimmt die Features und speichert sie lokal.
        /// </summary>
        /// <param name="newFeatures"></param>
        public void Save(List<MobileLicenseFeature> newFeatures)
        {
            var database = CommonSettings.DbRepository;
            var itemsToDelete = database.All<device_feature>().ToList();

            using (var txn = database.BeginWrite())
            {
                if (newFeatures != null)
                {
                    foreach (var feature in newFeatures)
                    {
                        var existing = itemsToDelete.FirstOrDefault(dbf => string.Equals(dbf.name, feature.Name, StringComparison.OrdinalIgnoreCase));
                        // This parse is case-sensitive while Load parses case-insensitively, so a
                        // name differing only in case is not stored and its existing row is
                        // deleted.
                        if (Enum.TryParse<MobileFeatures>(feature.Name, out _))
                        {
                            if (existing == null)
                            {
                                existing = new device_feature { name = feature.Name };
                            }
                            else
                            {
                                // Kept rows leave the delete list; anything still in it after the
                                // loop is removed.
                                itemsToDelete.Remove(existing);
                            }
                            existing.expires = feature.Expires;
                            database.SaveObj(existing);
                        }
                    }
                }

                foreach (var itemToDelete in itemsToDelete)
                {
                    database.Remove(itemToDelete);
                }

                txn.Commit();
                // Reloaded after commit so the cache matches the saved rows.
                Load(database);
            }
        }

        /// <summary>
        /// Demo mode grants every feature; otherwise a feature counts when present and unexpired,
        /// and a null expiry never expires.
        /// </summary>
        public bool HasFeature(MobileFeatures feature)
        {
            if (DeviceConfig.IsDemoModeActive)
            {
                return true;
            }
            else if (m_Features.TryGetValue(feature, out var expires))
            {
                // The expiry instant itself still counts as valid.
                if (!expires.HasValue || expires >= DateTimeOffset.Now)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsProfiOrEnterprise()
        {
            return HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);
        }

        public bool IsInternalSalesEdition => HasFeature(MobileFeatures.Vertriebsbulle);

        /// <summary>
        /// The internal sales edition also grants stock taking.
        /// </summary>
        public bool HasStockTake => HasFeature(MobileFeatures.StockTake) || IsInternalSalesEdition;

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> can scan.
        /// </summary>
        public bool CanScan => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> can autotime.
        /// </summary>
        public bool CanAutoTime => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> can access annexes.
        /// </summary>
        public bool CanAnnex => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> hat Zugriff auf das JobJournal.
        /// </summary>
        public bool CanJobJounal => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> hat Zugriff auf ArticleSets.
        /// </summary>
        public bool CanArticleSet => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> hat Zugriff auf Osm.
        /// </summary>
        public bool CanOsm => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> hat Zugriff auf Termin.
        /// </summary>
        public bool CanNewAppointment => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> hat Zugriff auf Aufgabe.
        /// </summary>
        public bool CanNewTask => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> hat Zugriff auf new Cincident.
        /// </summary>
        public bool CanNewCIncident => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> hat Zugriff auf new SOrder.
        /// </summary>
        public bool CanNewSOrder => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> hat Zugriff auf die Kundenhistorie.
        /// </summary>
        public bool CanCustomerHistory => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> hat Zugriff auf Benutzernotizen.
        /// </summary>
        public bool CanUserNotice => HasFeature(MobileFeatures.Profi) || HasFeature(MobileFeatures.Enterprise);

        /// <summary>
        /// Gets a value indicating whether this <see cref="FeatureManager"/> is a developer.
        /// </summary>
        public bool IsDeveloper => DeviceConfig.DeviceUID == "DEVELOPER-DEVICE-UID" && Xamarin.Essentials.DeviceInfo.Model == "iPad";
    }
}
