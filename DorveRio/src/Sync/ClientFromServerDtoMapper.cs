/*
 * Maps DTOs received from the server onto local Realm table objects during a fetch. The static
 * constructor fills one mapping table that every instance shares through Mappings. Each DTO type
 * registered for DataTransferObject goes through MapRealmObject, which finds or creates the local
 * row with the same id and copies members only when the DTO is not Unchanged. File and file
 * reference DTOs use wrappers that also write or delete local annex files. Value converters turn
 * Guid, decimal, TimeSpan and DateTime into the string, double, whole-second int and
 * DateTimeOffset forms the local objects hold.
 */
using Realms;
using Xamarin.Forms;
using ERP = Calnotor.ERP;
using TO = Calnotor.TableObjects;
using Z = Calnotor;
using BO = Calnotor.BO.Core;
using MB = DorveRio;
using System;
using System.Linq;
using Calnotor.ERP;
using Calnotor.Common;
using DorveRio.Objects;

namespace DorveRio.Sync
{
	public class ClientFromServerDtoMapper : Z.BO.Core.DTO.Mapper
	{
		/// <summary>
		/// Built once in the static constructor and returned by Mappings for every instance.
		/// </summary>
		private static Z.BO.Core.DTO.TypeMappings s_Mappings;
		static ClientFromServerDtoMapper()
		{
			s_Mappings = new Z.BO.Core.DTO.TypeMappings();
			// Called before the type pairs are read on the next line; keep this order when moving
			// registrations.
			DtoTypeMappings.RegisterTypeMappings();
			BO.DTO.DataTransferObject.GetMappingsOfType(typeof(BO.DTO.DataTransferObject)).ForEach(mapping =>
				s_Mappings.RegisterMapping(mapping.Key, mapping.Value, MapRealmObject));
			//Files und Referenzen werden an anderen Stellen verwaltet
			s_Mappings.RegisterMapping(typeof(ERP.Shared.DTO.FileDto), typeof(MB.Do.file), MapFile);
			s_Mappings.RegisterMapping(typeof(ERP.Shared.DTO.FileRefDto), typeof(MB.Do.file_ref), MapFileRef);

			// Guid and Guid? become their ToString form; a null Guid? maps to null.
			s_Mappings.RegisterMapping<Guid, string>(MapGuid);
			s_Mappings.RegisterMapping<Guid?, string>(MapGuid);
			s_Mappings.RegisterMapping<decimal, double>(MapDecimal);
			// TimeSpan values are stored as whole seconds in int members.
			s_Mappings.RegisterMapping<TimeSpan, int>(MapTimeSpan);
			s_Mappings.RegisterMapping<TimeSpan?, int>(MapTimeSpan);
			s_Mappings.RegisterMapping<DateTime, DateTimeOffset>(MapDateTime);
			s_Mappings.RegisterMapping<DateTime?, DateTimeOffset>(MapDateTime);
		}

		/// <summary>
		/// The annex write happens only after the row exists, and only when the DTO carries both a
		/// filename and image bytes; a DTO without image_data just updates the row.
		/// </summary>
		public static object MapFile(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			var ret = MapRealmObject(mapper, typeMapping, srcObj, targetObj, memberArgs);
			if (ret != null)
			{
				ERP.Shared.DTO.FileDto src = (ERP.Shared.DTO.FileDto)srcObj;
				if (!string.IsNullOrEmpty(src.filename) && src.image_data != null)
					MB.Common.Utils.SaveByteArrayToAnnex(src.filename, src.image_data);
			}
			return ret;
		}

		/// <summary>
		/// Only references with export type Default and an attached file are checked; any other
		/// reference leaves annex storage untouched.
		/// </summary>
		public static object MapFileRef(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			var ret = MapRealmObject(mapper, typeMapping, srcObj, targetObj, memberArgs);
			if (ret != null)
			{
				ERP.Shared.DTO.FileRefDto src = (ERP.Shared.DTO.FileRefDto)srcObj;
				if (src.file_id != null && src.export_type == ERP.Shared.FileExportType.Default)
				{
					ERP.Shared.DTO.FileDto file = src.file_id;
					//Löschen -> Lokales Bild löschen.
					if (string.IsNullOrEmpty(file.filename) && file.id > 0)
						MB.Common.Utils.DeleteAnnexBySync(file.id);
				}
			}
			return ret;
		}

		/// <summary>
		/// Ignores the incoming targetObj and resolves the local row by id instead. A missing row
		/// is created with its parameterless constructor, given the DTO id and saved at once, so
		/// the row exists even when no members are copied. For example, an Unchanged DTO with id 42
		/// returns row 42 as already stored, or a new empty row 42 if none existed.
		/// </summary>
		public static object MapRealmObject(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			// A null reference stays null instead of creating a row.
			if (srcObj == null) return null;
			var src_dto = (BO.DTO.DataTransferObject)srcObj;
			MB.BaseObjects.Base.ITableWithID trgObj = MB.Common.CommonSettings.DbRepository.AllWithId(typeMapping.TargetType).FirstOrDefault(o => o.id == src_dto.id);
			if (trgObj == null)
			{
				trgObj = (MB.BaseObjects.Base.ITableWithID)Activator.CreateInstance(typeMapping.TargetType);
				trgObj.id = src_dto.id;
				MB.Common.CommonSettings.DbRepository.SaveObj(trgObj, false);
			}
			targetObj = trgObj;
			if (src_dto.State != Z.BO.Core.BusinessObjStateType.Unchanged)
				typeMapping.MapMembers(mapper, srcObj, targetObj);
			return targetObj;
		}

		public static object MapGuid(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			if (srcObj == null) return null;
			return srcObj.ToString();
		}
		public static object MapDecimal(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			return Convert.ToDouble((decimal)srcObj);
		}
		public static object MapTimeSpan(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			// Throws unless called for a member whose target type is int, so a bare TimeSpan value
			// cannot be mapped without member context.
			if (memberArgs == null || memberArgs.MemberMapping.TargetMemberType != typeof(int)) 
				throw new Exception();
			if (srcObj == null) return null;
			// The cast truncates fractional seconds: 90.7 seconds becomes 90.
			return (int)((TimeSpan)srcObj).TotalSeconds;
		}
		public static object MapDateTime(Z.BO.Core.DTO.Mapper mapper, Z.BO.Core.DTO.TypeMapping typeMapping, object srcObj, object targetObj, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			// A null source returns the incoming targetObj, so the target keeps its value; the
			// DateTimeOffset offset follows the DateTime Kind, zero for Utc and the local offset
			// otherwise.
			if (srcObj != null)
				targetObj = new DateTimeOffset((DateTime)srcObj);
			return targetObj;
		}

		public override Z.BO.Core.DTO.TypeMappings Mappings => s_Mappings;

		public override object OnMissingTypeMapping(object srcObj, object targetObj, Type srcType, Type targetType, Z.BO.Core.DTO.MemberMappingArgs memberArgs)
		{
			return base.OnMissingTypeMapping(srcObj, targetObj, srcType, targetType, memberArgs);
		}
	}
}
