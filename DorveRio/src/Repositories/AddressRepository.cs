/*
 * Reads and writes address records in the shared Realm database held by
 * CommonSettings.DbRepository. Every query starts from All(), which hides rows that have a delete
 * journal id, so search, lookup and sync results leave out soft-deleted addresses. Saving writes a
 * detached address and its contact list in one write transaction. Deleting removes an address and
 * its contacts together, but only when the address id is 0.
 */
using System;
using System.Linq;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repository;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Repositories
{
	public class AddressRepository : IPageRepository<address>
	{
		#region Interface Methoden
		public IQueryable<address> All()
		{
			return CommonSettings.DbRepository.All<address>()
					.Where(a => a.delete_journal_id == null);
		}

		/// <summary>
		/// Liefert alle geänderte Objekte (z.B. neu angelegt)
		/// </summary>
		/// <returns></returns>
		public IQueryable<address> ObjectsToPushSync()
		{
			// Records with id 0 count as changed locally and due for push sync; rows that already
			// carry an id are left out.
			return All().Where(a => a.id == 0);
		}

		public IQueryable<address> Search(SearchContext context)
		{
			var query = All();

			//************
			// Filter function
			//************
			if (string.IsNullOrEmpty(context?.SearchText) == false)
			{
				var separatedWords = HelperClass.GetSplitWord(context.SearchText, true);

				foreach (var word in separatedWords)
				{
					// Each word adds another Where, so every word must appear, ignoring case, in
					// at least one of name, street, zipcode or city. For example, "Main Berlin"
					// matches only addresses that contain both words.
					query = query.Where(o =>
						(o.name != null && o.name.Contains(word, StringComparison.OrdinalIgnoreCase))
						|| (o.street != null && o.street.Contains(word, StringComparison.OrdinalIgnoreCase))
						|| (o.zipcode != null && o.zipcode.Contains(word, StringComparison.OrdinalIgnoreCase))
						|| (o.city != null && o.city.Contains(word, StringComparison.OrdinalIgnoreCase)));
				}
			}

			return query;
		}

		public string GetObjectValue(object objectInfo)
		{
			return ((address)objectInfo).name;
		}

		#endregion

		#region SQL Queries

		/// <summary>
		/// Liefert die Adresse anhand der id
		/// </summary>
		/// <param name="addressId">ID der Adresse</param>
		/// <returns></returns>
		public address FindById(long addressId)
		{
			// Ids of zero or below are rejected here; SingleOrDefault below throws if two
			// undeleted addresses share the id and returns null if none has it.
			if (addressId <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(addressId));
			}

			return All().SingleOrDefault(a => a.id == addressId);
		}

		/// <summary>
		/// Liefert die Adresse anhand der Name, Straße, Plz, Ort
		/// </summary>
		/// <param name="addressId">Adresse mit den gesuchten Werten</param>
		/// <returns></returns>
		public address FindByObject(address addressId)
		{
			// The parameter is an address used as a template, not an id; all four fields must be
			// exactly equal, nulls included, and the first hit or null is returned.
			return All().Where(a => a.name == addressId.name && a.street == addressId.street && a.zipcode == addressId.zipcode && a.city == addressId.city).FirstOrDefault();
		}

		public address SaveObject(address newAddress)
		{
			// An object that is already managed is returned as it is, with no write.
			if (newAddress.IsManaged == false)
			{
				RealmTableRepository table = CommonSettings.DbRepository;
				var childContacts = newAddress.address_contact_list;

				using (var tran = table.BeginWrite())
				{

					if (childContacts != null && childContacts.Count > 0)
					{
						foreach (var contact in childContacts)
						{
							// Each contact is pointed back at the new address before it is saved,
							// in the same transaction, so the address and its contacts are
							// committed together.
							contact.address_id = newAddress;
							table.SaveObj(contact);
						}
					}

					table.SaveObj(newAddress);

					tran.Commit();
				}
			}
			return newAddress;
		}

		public void DeleteAddress(address addr)
		{
			// Any address whose id is not 0 returns here without touching the database.
			if (addr.id != 0)
			{
				return;
			}

			var childContacts = addr.address_contact_list;
			RealmTableRepository table = CommonSettings.DbRepository;

			using (var tran = table.BeginWrite())
			{
				// Contacts are removed before their address, in the same transaction as the
				// address.
				foreach (var contact in childContacts)
				{
					table.Remove(contact);
				}
			
				table.Remove(addr);

				tran.Commit();
			}
		}

		#endregion
	}
}
