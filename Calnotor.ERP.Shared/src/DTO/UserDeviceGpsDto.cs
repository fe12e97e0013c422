/*
 * One GPS reading from a user device. Latitude, longitude and altitude are decimals, while
 * accuracy, heading and speed are doubles; a creation date and creator address come with each
 * reading.
 */
using Calnotor.ERP.Shared.DTO;
using System;

namespace Calnotor.ERP.Shared.DTO
{
	public class UserDeviceGpsDto : PublicDataTransferObject
	{
		public GpsEventType? event_type;
		public DateTime gps_timestamp;
		public decimal latitude;
		public decimal longitude;
		public decimal altitude;
		public double accuracy;
		public double altitude_accuracy;
		public double heading;
		public double speed;
		public DateTime create_date;
		public AddressDto creator_address_id;
		public UserDeviceGpsDto()
		{
		}
	}
}
