/*
 * Static UI helpers that turn enum values and dates into translated display text through
 * TranslationManager. For contact type, shipment mode and task importance they also turn that text
 * back into enum values by comparing it with the current translations. GetEnumAttributeValue reads
 * a TranslationAttribute off an enum member by reflection. GetCompany and GetEmployee use
 * CommonSettings.AllowedCompany when it is set. Otherwise they ask the user through an action
 * sheet, and GetCompany records the pick in DeviceConfig.LastUsedCompany.
 */
using System;
using System.Linq;
using System.Reflection;
using DorveRio.BaseObjects.Translation;
using Calnotor.ERP.Shared;
using Calnotor.BO.Core;
using DorveRio.Do;
using DorveRio.Common;
using DorveRio.Ui.Extensions;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using System.Collections.Generic;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System.Threading.Tasks;

namespace DorveRio.Ui.Utilities.HelpClass
{
    public static class HelperClass
    {
        /// <summary>
        /// Splits the word on a splitter set from Constants, drops empty pieces and keeps one copy
        /// of each repeated piece with Distinct. If the splitters include a space, "a  b a" gives
        /// the pieces a, "", b, a, then a, b, a, then a and b. A null word throws.
        /// </summary>
        public static string[] GetSplitWord(string word, bool withPointSepartor = true)
        {
            // With withPointSepartor false the WithoutPointSplitters set is used instead of
            // Splitters.
            if(!withPointSepartor)
            {
                return word.Split(Constants.WithoutPointSplitters, StringSplitOptions.RemoveEmptyEntries).Distinct().ToArray();
            }
            return word.Split(Constants.Splitters, StringSplitOptions.RemoveEmptyEntries).Distinct().ToArray();
        }

        /// <summary>
        /// Returns the short translated weekday name followed by one trailing space.
        /// </summary>
        public static string GetDayOfDate(DateTimeOffset offsetDate)
        {
            // Monday is only a starting value; the switch below covers all seven DayOfWeek values
            // and overwrites it.
            string dOfWeek = TranslationManager.GetTranslation(TranslationType.MondayShort) + " ";

            // The weekday is taken after converting to the device's local time zone, so a value
            // late in the day at a distant offset can land on the neighbouring weekday.
            switch (offsetDate.ToLocalTime().DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    dOfWeek = TranslationManager.GetTranslation(TranslationType.SundayShort) + " ";
                    break;
                case DayOfWeek.Monday:
                    dOfWeek = TranslationManager.GetTranslation(TranslationType.MondayShort) + " ";
                    break;
                case DayOfWeek.Tuesday:
                    dOfWeek = TranslationManager.GetTranslation(TranslationType.TuesdayShort) + " ";
                    break;
                case DayOfWeek.Wednesday:
                    dOfWeek = TranslationManager.GetTranslation(TranslationType.WednesdayShort) + " ";
                    break;
                case DayOfWeek.Thursday:
                    dOfWeek = TranslationManager.GetTranslation(TranslationType.ThursdayShort) + " ";
                    break;
                case DayOfWeek.Friday:
                    dOfWeek = TranslationManager.GetTranslation(TranslationType.FridayShort) + " ";
                    break;
                case DayOfWeek.Saturday:
                    dOfWeek = TranslationManager.GetTranslation(TranslationType.SaturdayShort) + " ";
                    break;
                default:
                    break;
            }

            return dOfWeek;
        }

        /// <summary>
        /// Builds a long date from the full weekday, the literal ", der ", the two-digit day, a
        /// period and space, the month name with its trailing space, and the four-digit year. Day 5
        /// of month 3 gives the weekday, then ", der 05. ", the March translation, a space and the
        /// year.
        /// </summary>
        public static string GetFullDayOfDate(DateTimeOffset offsetDate)
        {
            string fullDayOfWeek = TranslationManager.GetTranslation(TranslationType.Monday);

            // The starting January value has no trailing space, but every month 1 to 12 is handled
            // in the switch below, which adds one.
            string monthString = TranslationManager.GetTranslation(TranslationType.January);

            // As in GetDayOfDate, the weekday comes from local time.
            switch (offsetDate.ToLocalTime().DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    fullDayOfWeek = TranslationManager.GetTranslation(TranslationType.Sunday);
                    break;
                case DayOfWeek.Monday:
                    fullDayOfWeek = TranslationManager.GetTranslation(TranslationType.Monday);
                    break;
                case DayOfWeek.Tuesday:
                    fullDayOfWeek = TranslationManager.GetTranslation(TranslationType.Tuesday);
                    break;
                case DayOfWeek.Wednesday:
                    fullDayOfWeek = TranslationManager.GetTranslation(TranslationType.Wednesday);
                    break;
                case DayOfWeek.Thursday:
                    fullDayOfWeek = TranslationManager.GetTranslation(TranslationType.Thursday);
                    break;
                case DayOfWeek.Friday:
                    fullDayOfWeek = TranslationManager.GetTranslation(TranslationType.Friday);
                    break;
                case DayOfWeek.Saturday:
                    fullDayOfWeek = TranslationManager.GetTranslation(TranslationType.Saturday);
                    break;
                default:
                    break;
            }

            // Month, day and year are read from offsetDate as given, without the local-time
            // conversion used for the weekday.
            switch (offsetDate.Month)
            {
                case 1:
                    monthString = TranslationManager.GetTranslation(TranslationType.January) + " ";
                    break;

                case 2:
                    monthString = TranslationManager.GetTranslation(TranslationType.February) + " ";
                    break;

                case 3:
                    monthString = TranslationManager.GetTranslation(TranslationType.March) + " ";
                    break;

                case 4:
                    monthString = TranslationManager.GetTranslation(TranslationType.April) + " ";
                    break;

                case 5:
                    monthString = TranslationManager.GetTranslation(TranslationType.Mai) + " ";
                    break;

                case 6:
                    monthString = TranslationManager.GetTranslation(TranslationType.Juni) + " ";
                    break;

                case 7:
                    monthString = TranslationManager.GetTranslation(TranslationType.July) + " ";
                    break;

                case 8:
                    monthString = TranslationManager.GetTranslation(TranslationType.August) + " ";
                    break;

                case 9:
                    monthString = TranslationManager.GetTranslation(TranslationType.September) + " ";
                    break;

                case 10:
                    monthString = TranslationManager.GetTranslation(TranslationType.October) + " ";
                    break;

                case 11:
                    monthString = TranslationManager.GetTranslation(TranslationType.November) + " ";
                    break;

                case 12:
                    monthString = TranslationManager.GetTranslation(TranslationType.December) + " ";
                    break;

                default:
                    break;
            }

            return fullDayOfWeek + ", der " + offsetDate.Date.ToString("dd") + ". " + monthString + offsetDate.Date.ToString("yyyy");
        }

        /// <summary>
        /// Only a non-null Normal value maps to the address label; null and every other value give
        /// the contact label.
        /// </summary>
        public static string GetStringAddressType(AddressType? type)
        {
            if (type != null && type == AddressType.Normal)
            {
                return TranslationManager.GetTranslation(TranslationType.AddressAddressType);
            }

            return TranslationManager.GetTranslation(TranslationType.ContactAddressType);
        }

        /// <summary>
        /// Enum-to-text mapping: TelefonOffice and any value not tested below keep the
        /// office-telephone translation set first. GetContactType(string) is its inverse.
        /// </summary>
        public static string GetContactType(AddressContactType contactType)
        {
            string translatedType = TranslationManager.GetTranslation(TranslationType.TelefonOfficeADressContact);
            if (contactType == AddressContactType.EmailHome)
            {
                translatedType = TranslationManager.GetTranslation(TranslationType.EmailHomeADressContact);
            }
            else if (contactType == AddressContactType.HomePage)
            {
                translatedType = TranslationManager.GetTranslation(TranslationType.HomePageADressContact);
            }
            else if (contactType == AddressContactType.Fax)
            {
                translatedType = TranslationManager.GetTranslation(TranslationType.FaxADressContact);
            }
            else if(contactType == AddressContactType.TelefonHome)
            {
                translatedType = TranslationManager.GetTranslation(TranslationType.TelefonHomeADressContact); ;
            }
            if (contactType == AddressContactType.Mobile)
            {
                translatedType = TranslationManager.GetTranslation(TranslationType.MobileADressContact);
            }

            return translatedType;
        }

        /// <summary>
        /// Inverse of the method above. The text is compared with the translations of the active
        /// language, so text made under another language, or any unmatched string including null,
        /// falls back to TelefonOffice.
        /// </summary>
        public static AddressContactType GetContactType(string sContactType)
        {
            AddressContactType contactType = AddressContactType.TelefonOffice;
            if (sContactType == TranslationManager.GetTranslation(TranslationType.EmailHomeADressContact))
            {
                contactType = AddressContactType.EmailHome;
            }
            else if (sContactType == TranslationManager.GetTranslation(TranslationType.HomePageADressContact))
            {
                contactType = AddressContactType.HomePage;
            }
            else if (sContactType == TranslationManager.GetTranslation(TranslationType.FaxADressContact))
            {
                contactType = AddressContactType.Fax;
            }
            else if (sContactType == TranslationManager.GetTranslation(TranslationType.TelefonHomeADressContact))
            {
                contactType = AddressContactType.TelefonHome;
            }
            else if (sContactType == TranslationManager.GetTranslation(TranslationType.MobileADressContact))
            {
                contactType = AddressContactType.Mobile;
            }

            return contactType;
        }

        /// <summary>
        /// Pick-up and delivery get their own labels; any other value gives the translation for an
        /// empty mode.
        /// </summary>
        public static string GetStringModeOfShipmentType(ModeOfShipmentType shipmentType)
        {
            if (shipmentType == ModeOfShipmentType.PickUp)
            {
                return TranslationManager.GetTranslation(TranslationType.ModeOfShipmentPickup);
            }
            if (shipmentType == ModeOfShipmentType.Delivery)
            {
                return TranslationManager.GetTranslation(TranslationType.ModeOfShipmentDelivery);
            }

            return TranslationManager.GetTranslation(TranslationType.ModeOfShipmentEmpty);
        }

        /// <summary>
        /// Reverses GetStringModeOfShipmentType by matching against the current translations;
        /// unmatched text gives Empty.
        /// </summary>
        public static ModeOfShipmentType GetModeOfShipmentType(string shipmentType)
        {
            if (shipmentType == TranslationManager.GetTranslation(TranslationType.ModeOfShipmentPickup))
            {
                return ModeOfShipmentType.PickUp;
            }
            if (shipmentType == TranslationManager.GetTranslation(TranslationType.ModeOfShipmentDelivery))
            {
                return ModeOfShipmentType.Delivery;
            }

            return ModeOfShipmentType.Empty;
        }

        /// <summary>
        /// Extension method on the enum: high and low get their own labels, and every other value,
        /// normal included, gets the normal label.
        /// </summary>
        public static string GetStringSchedulerTaskImportanceType(this SchedulerTaskImportanceType importanceType)
        {
            if (importanceType == SchedulerTaskImportanceType.high)
            {
                return TranslationManager.GetTranslation(TranslationType.SchedulerTaskImportance_High);
            }

            if(importanceType == SchedulerTaskImportanceType.low)
            {
                return TranslationManager.GetTranslation(TranslationType.SchedulerTaskImportance_Low);
            }

            return TranslationManager.GetTranslation(TranslationType.SchedulerTaskImportance_Normal);
        }

        /// <summary>
        /// Inverse of the method above; text matching neither the high nor the low translation maps
        /// to normal.
        /// </summary>
        public static SchedulerTaskImportanceType GetSchedulerTaskImportanceType(string importanceType)
        {
            if (importanceType == TranslationManager.GetTranslation(TranslationType.SchedulerTaskImportance_High))
            {
                return SchedulerTaskImportanceType.high;
            }

            if (importanceType == TranslationManager.GetTranslation(TranslationType.SchedulerTaskImportance_Low))
            {
                return SchedulerTaskImportanceType.low;
            }

            return SchedulerTaskImportanceType.normal;
        }

        /// <summary>
        /// Maps a contact type to the image file shown for it. Any type without a case here, such
        /// as TelefonHome, keeps the default control_next_color.png.
        /// </summary>
        public static string GetContactTypeImageName (AddressContactType type)
        {
            string imageName = "control_next_color.png";
            switch (type)
            {
                case AddressContactType.EmailHome:
                    imageName = "control_mail.png";
                    break;
                case AddressContactType.Fax:
                    imageName = "control_telephone_fax.png";
                    break;
                case AddressContactType.Mobile:
                    imageName = "control_mobile_phone.png";
                    break;
                case AddressContactType.TelefonOffice:
                    imageName = "control_telephone_handset.png";
                    break;
                case AddressContactType.HomePage:
                    imageName = "control_application_browser.png";
                    break;
            }

            return imageName;
        }

        /// <summary>
        /// Returns the Text of the TranslationAttribute on the enum member's field. It returns an
        /// empty string when the member has no such attribute or when the lookup throws.
        /// </summary>
        public static string GetEnumAttributeValue(this Enum enumType)
        {
            Type type = enumType.GetType();
            // Enum.GetName returns null for a value with no named member; GetRuntimeField then
            // throws, and the catch turns that into the empty result.
            string name = Enum.GetName(type, enumType);
            try
            {
                // SingleOrDefault throws if the field carries more than one TranslationAttribute,
                // which also ends in the empty result.
                TranslationAttribute attr = type.GetRuntimeField(name).GetCustomAttributes(false).OfType<TranslationAttribute>().
                    SingleOrDefault();
                if(attr != null)
                {
                    return attr.Text;
                }
            }

            catch(Exception) { }
            return "";
        }

        /// <summary>
        /// A set AllowedCompany is returned at once; otherwise the user picks from
        /// AllAllowedCompany in an action sheet. Returns null when that list is empty, the user
        /// cancels, or the answer matches no label.
        /// </summary>
        public static async Task<company> GetCompany(TELRIRIXContentPage contentPage)
        {
            if (CommonSettings.AllowedCompany != null)
            {
                return CommonSettings.AllowedCompany;
            }

            if (CommonSettings.AllAllowedCompany.Any())
            {
                // The sequence is materialized once, so an index chosen in the sheet maps back to
                // the same company order used to build the labels.
                List<company> new_company_list = CommonSettings.AllAllowedCompany.ToList();
                var company_list = new List<string>();

                // Labels are added in list order, so an index into company_list is also an index
                // into new_company_list.
                foreach (var item in new_company_list)
                {
                    company_list.Add(item.address_id.full_name + " (" + item.address_id.full_name + ")");
                }
                string action;
                // On UWP the UserDialogs action sheet is used; elsewhere it is the page's own
                // DisplayActionSheet, whose arguments are title, cancel text, destruction text and
                // buttons.
                if (CommonSettings.IsUWP)
                {
                    action = await UserDialogs.DisplayActionSheetAsync(TranslationManager.GetTranslation(TranslationType.ChooseOwnerCompany), company_list, null, TranslationManager.GetTranslation(TranslationType.Cancel));
                }
                else
                {
                    action = await contentPage.DisplayActionSheet(TranslationManager.GetTranslation(TranslationType.ChooseOwnerCompany), TranslationManager.GetTranslation(TranslationType.Cancel), null, company_list.ToArray());
                }
                if (action != TranslationManager.GetTranslation(TranslationType.Cancel))
                {
                    // IndexOf returns the first match, so with two identical labels the earlier
                    // company is chosen. A null or unknown answer gives -1 and falls through to
                    // null.
                    int num = company_list.IndexOf(action);
                    if (num > -1)
                    {
                        // The chosen company is stored in DeviceConfig.LastUsedCompany before it
                        // is returned.
                        DeviceConfig.LastUsedCompany = new_company_list.ElementAt(num);
                        return DeviceConfig.LastUsedCompany;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// With AllowedCompany set, returns the current logged employee for that company. Otherwise
        /// it offers a choice only when FindLastLoggedUser yields more than one person; with zero
        /// or one it returns empObj unchanged.
        /// </summary>
        public static async Task<employee> GetEmployee(TELRIRIXContentPage contentPage, employee empObj)
        {
            if (CommonSettings.AllowedCompany != null)
            {
                return Repositories.RepositoryItem.Employee.CurrentLoggedEmployee(CommonSettings.AllowedCompany);
            }

            var person_list = DorveRio.Repositories.RepositoryItem.Employee.FindLastLoggedUser();

            if (person_list.Any() && person_list.Count() > 1)
            {
                var user_list = new List<string>();

                foreach (var item in person_list)
                {
                    // Through company_id?. a person without a company shows as the name followed
                    // by empty parentheses.
                    user_list.Add(item.address_id.full_name + " (" + item.company_id?.address_id.full_name + ")");
                }

                string action = null;
                if(CommonSettings.IsUWP)
                {
                    action = await UserDialogs.DisplayActionSheetAsync(TranslationManager.GetTranslation(TranslationType.SelectedEmployee), user_list, null, TranslationManager.GetTranslation(TranslationType.Cancel));
                } 
                else
                {
                    action = await contentPage.DisplayActionSheet(TranslationManager.GetTranslation(TranslationType.SelectedEmployee), TranslationManager.GetTranslation(TranslationType.Cancel), null, user_list.ToArray());
                }

                // Cancel returns null, while an answer that matches no label below leaves empObj
                // as the result.
                if (action == TranslationManager.GetTranslation(TranslationType.Cancel))
                {
                    return null;
                }

                // The index into user_list selects the person at the same position, since the
                // labels were built in person_list order.
                int num = user_list.IndexOf(action);
                if (num > -1)
                {
                    empObj = person_list.ElementAt(num);
                }
            }

            return empObj;
        }
    }
}
