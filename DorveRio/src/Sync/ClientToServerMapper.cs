/*
 * Maps local Realm table objects into DTOs sent to the server in a push, the reverse of the fetch
 * mapper. The static constructor fills one shared mapping table. Each ITableWithID pair goes
 * through MapRealmObj, which copies id and uid and marks the DTO New, Modified or Unchanged,
 * copying members only in the first two cases. File rows additionally carry their image bytes read
 * from the annex. Converters undo the client storage forms: string to Guid, double to decimal,
 * DateTimeOffset to local DateTime and int seconds to TimeSpan; the Guid and TimeSpan converters
 * act only when the target member has that type.
 */
using Realms;
using Xamarin.Forms;
using ERP = Calnotor.ERP;
using TO = Calnotor.TableObjects;
using Z = Calnotor;
using BO = Calnotor.BO.Core;
using MB = DorveRio;
using System;
using Calnotor.ERP;
using Calnotor.Common;
using DorveRio.Objects;

namespace DorveRio.Sync
{
	public class ClientToServerMapper : Z.BO.Core.DTO.Mapper
	{
		/// <summary>
		/// Built once in the static constructor and returned by Mappings for every instance.
		/// </summary>
		private static Z.BO.Core.DTO.TypeMappings s_Mappings;
		static ClientToServerMapper()
		{
			s_Mappings = new Z.BO.Core.DTO.TypeMappings();
			DtoTypeMappings.RegisterTypeMappings();
			// Pairs are read here for ITableWithID, whereas the fetch mapper reads them for
			// DataTransferObject.
			BO.DTO.DataTransferObject.GetMappingsOfType(typeof(MB.BaseObjects.Base.ITableWithID)).ForEach(mapping =>
				s_Mappings.RegisterMapping(mapping.Key, mapping.Value, MapRealmObj));
			//Files werden an anderen Stellen gesynct
			s_Mappings.RegisterMapping(typeof(ERP.Shared.DTO.FileDto), typeof(MB.Do.file), MapFile);

			s_Mappings.RegisterMapping<string, Guid>(MapGuid);
			s_Mappings.RegisterMapping<double, decimal>(MapDecimal);
			s_Mappings.RegisterMapping<double?, decimal?>(MapDecimal);
			s_Mappings.RegisterMapping<DateTimeOffset, DateTime>(MapDateTime);
			s_Mappings.RegisterMapping<DateTimeOffset?, DateTime?>(MapDateTime);
			s_Mappings.RegisterMapping<int, TimeSpan>(MapTimeSpan);
			s_Mappings.RegisterMapping<int?, TimeSpan?>(MapTimeSpan);
		}

		/// <summary>
		/// image_data is taken from the annex by the DTO's filename after the row has been mapped,
		/// so the bytes travel inside the DTO.
		/// </summary>
		public static object MapFile(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			if (srcObj == null) return null;
			ERP.Shared.DTO.FileDto ret = (ERP.Shared.DTO.FileDto)MapRealmObj(mapper, typeMapping, srcObj, targetObj, memberArgs);
			if (ret != null)
				ret.image_data = MB.Common.Utils.MergeAnnexImageToByteArray(ret.filename);
			return ret;
		}

		/// <summary>
		/// Reuses a supplied targetObj or creates one of the target type, and registers the source
		/// and target pair with the mapper before any members are mapped.
		/// </summary>
		public static object MapRealmObj(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			if (srcObj != null)
			{
				if(targetObj == null)
					targetObj = Activator.CreateInstance(typeMapping.TargetType);
				mapper.AddMappedObj(srcObj, targetObj);
				MB.BaseObjects.Base.ITableWithID src = (MB.BaseObjects.Base.ITableWithID)srcObj;
				var dto = (BO.DTO.DataTransferObject)targetObj;
				dto.id = src.id;
				MB.BaseObjects.Base.ITableWithNew src_tblnew = src as MB.BaseObjects.Base.ITableWithNew;
				if (src_tblnew != null)
					dto.uid = string.IsNullOrEmpty(src_tblnew.uid) ? System.Guid.Empty : System.Guid.Parse(src_tblnew.uid);
				// Neues Objekt
				if (src.id == 0)
				{
					// Id 0 means the server has not assigned an id yet, so all members are always
					// sent.
					dto.State = Z.BO.Core.BusinessObjStateType.New;
					typeMapping.MapMembers(mapper, srcObj, targetObj);
				}
				else
				{
					// The comparison below uses this per-type date. If no date is recorded it is
					// null, the lifted comparison yields false, and existing rows go out as
					// Unchanged.
					DateTimeOffset? lastPushDate = MB.Repositories.SyncDataRepository.GetLastPushDate(typeMapping.SourceType);
					MB.BaseObjects.Base.IEditableTable srcEditable = src as MB.BaseObjects.Base.IEditableTable;
					//Updaten, wenne es gültige ModDate gibt und die PushReferenz-Datum älter ist als das des Objekts.
					if (srcEditable != null && srcEditable.app_modified_date > MB.Common.Constants.MinModifyDate &&
						srcEditable.app_modified_date > lastPushDate)
					{
						// Example: a row modified at 10:05 with a last push at 10:00 is Modified;
						// modified at 09:55 it is Unchanged and only id and uid are sent. Tables
						// that are not IEditableTable are always Unchanged once they have an id.
						dto.State = Z.BO.Core.BusinessObjStateType.Modified;
						typeMapping.MapMembers(mapper, srcObj, targetObj);
					}
					else
						dto.State = Z.BO.Core.BusinessObjStateType.Unchanged;
				}
			}
			return targetObj;
		}

		public static object MapGuid(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			// Convert.ToString(null) gives an empty string, so a null or empty source becomes
			// Guid.Empty; other target member types go to OnMissingTypeMapping with the runtime
			// types.
			if(Z.Common.Types.IsEqualCheckNullable(memberArgs?.MemberMapping.TargetMemberType, typeof(Guid)))
			{
				string str = Convert.ToString(srcObj);
				return string.IsNullOrEmpty(str) ? Guid.Empty : Guid.Parse(str);
			}
			return mapper.OnMissingTypeMapping(srcObj, targetObj, srcObj?.GetType(), targetObj?.GetType(), memberArgs);
		}
		public static object MapDecimal(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			if (srcObj == null) return null;
			// For example, 12.5 becomes 12.5m; a double outside the decimal range makes
			// Convert.ToDecimal throw OverflowException.
			return Convert.ToDecimal(srcObj);
		}
		public static object MapDateTime(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			if (srcObj == null) return null;
			// LocalDateTime converts to the device time zone: 10:00+00:00 on a device at +02:00
			// becomes 12:00.
			return ((DateTimeOffset)srcObj).LocalDateTime;
		}
		public static object MapTimeSpan(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			// Applies only to TimeSpan or TimeSpan? members: 90 becomes 00:01:30.
			if (Z.Common.Types.IsEqualCheckNullable(memberArgs?.MemberMapping.TargetMemberType, typeof(TimeSpan)))
			{
				if (srcObj == null) return null;
				return TimeSpan.FromSeconds((int)srcObj);
			}
			return mapper.OnMissingTypeMapping(srcObj, targetObj, srcObj?.GetType(), targetObj?.GetType(), memberArgs);
		}

		public override Z.BO.Core.DTO.TypeMappings Mappings => s_Mappings;

		public override object OnMissingTypeMapping(object srcObj, object targetObj, Type srcType, Type targetType, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			return base.OnMissingTypeMapping(srcObj, targetObj, srcType, targetType, memberArgs);
		}
	}
}
