/*
 * Address records and the rows that hang off them. An AddressDto holds up to three contact
 * references (phone, mobile, email), and each AddressContactDto points back to its address. An
 * AddressRelDto links a parent address to a sub-address with a relation type and a primary flag.
 * Fields ending in _id hold the related DTO object itself, not a raw key. All five types derive
 * from PublicDataTransferObject and none implements ICompanyDataTransferObject.
 */
using System;

namespace Calnotor.ERP.Shared.DTO
{
	public class AddressTitleDto : PublicDataTransferObject
	{
		public string title;
		public DeleteJournalDto delete_journal_id;
		public AddressTitleDto() { }
	}

	public class AddressDto : PublicDataTransferObject
	{
		public AddressType? type;
		public string title;
		public string forename;
		public string name;
		public string name2;
		public string name3;
		public string street;
		public string zipcode;
		public string city;
		public CountryType? country;
		public string searchkey;
		public AddressContactDto phone_address_contact_id;
		public AddressContactDto mobile_address_contact_id;
		public AddressContactDto email_address_contact_id;
		public DeleteJournalDto delete_journal_id;
	    public DateTime create_date;
		public AddressDto() { }
	}


	public class AddressContactDto : PublicDataTransferObject
	{
		public AddressDto address_id;
		public AddressContactType type;
		public string data;
		public string note;
		public DeleteJournalDto delete_journal_id;

		public AddressContactDto() { }
	}

	public class AddressRelDto : PublicDataTransferObject
	{
		public string parent_ref_db;
		public string parent_ref_table;
		public AddressDto parent_ref_id;
		public AddressDto sub_address_id;
		public AddressRelationType? rel_type;
		public bool is_primary;
		public DeleteJournalDto delete_journal_id;

		public AddressRelDto() { }
	}

	/// <summary>
	/// Has no fields of its own. Other DTOs attach it only as a reference through their
	/// delete_journal_id field.
	/// </summary>
	public class DeleteJournalDto : PublicDataTransferObject
	{
        public DeleteJournalDto() { }
	}
}
