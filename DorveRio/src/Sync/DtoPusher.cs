/*
 * Base class for push operations; subclasses fill WSPushDto.Objects through the two abstract
 * hooks. Push sends the list, writes the server ids back onto local rows matched by uid, and
 * records per-type last push dates in local write transactions. The push date is taken before
 * mapping, so a row modified after that moment is newer than the recorded date and is sent again
 * on the next push. PushConversation does the same for conversation objects but skips the second
 * date pass.
 */
using ERP = Calnotor.ERP;
using System;
using System.Collections.Generic;
using Calnotor.BO.Core.Messages;
using DorveRio.BaseObjects.Base;
using System.Linq;
using MB = DorveRio;
using DorveRio.Do;
using BO = Calnotor.BO.Core;
using Z = Calnotor;
using Realms;
using Calnotor.BO.Core.DTO;
using MobileCommon = DorveRio.Common;

namespace DorveRio.Sync
{
	public abstract class DtoPusher
	{
		public virtual void Push(out string errorMsg)
		{
			errorMsg = string.Empty;
			WSMessageList list = new WSMessageList();
			var msg = new WSPushDto(list)
			{
				Objects = new List<DataTransferObject>()
			};

			DateTimeOffset pushDate = DateTimeOffset.Now;
			LoadAndMapObjects(msg);

			// When nothing was loaded no request is sent and no push dates change.
			if (msg.Objects.Count > 0)
			{
				try { list.SendRequest(); }
				catch (Exception ex)
				{
					errorMsg = "Push: " + ex.Message;
					MobileCommon.SaveErrorJournal.SaveError(errorMsg);
					// errorMsg is set before rethrowing so the caller can keep this text.
					throw;
				}
				// A server error text does not stop the write-back of objects the server reports
				// as saved.
				if (!string.IsNullOrEmpty(msg.ErrorText))
				{
					errorMsg = msg.ErrorText;
				}
				if (msg.SavedObjects != null)
				{
					using (var transaction = MobileCommon.CommonSettings.DbRepository.BeginWrite())
					{
						foreach (var dto in msg.SavedObjects)
						{
							Type type = DataTransferObject.GetTypeMapping(dto.GetType());
							// Matched by uid string. Storing the server id makes the next push map
							// this row as existing rather than New.
							MB.BaseObjects.Base.ITableWithNew tbl = MB.Common.CommonSettings.DbRepository.AllWithNew(type)
							.FirstOrDefault(o => o.uid != null && o.uid == dto.uid.ToString());
							// while sending, application can be registered and all tables will be purged
							if (tbl != null)
							{
								tbl.id = dto.id;
								// Here the push date is saved only for ITableWithCreatorId tables,
								// once per saved object.
								if (tbl is MB.BaseObjects.Base.ITableWithCreatorId)
									MB.Repositories.SyncDataRepository.SaveLastPushDate(type, pushDate, false);
							}
						}
						transaction.Commit();
					}
				}
				// Runs when the server returned no saved list or fewer objects than were sent.
				if (msg.SavedObjects == null || msg.Objects.Count > msg.SavedObjects.Count)
				{
					using (var transaction = MobileCommon.CommonSettings.DbRepository.BeginWrite())
					{
						string lastTypeName = string.Empty;
						foreach (var dto in msg.Objects)
						{
							Type type = DataTransferObject.GetTypeMapping(dto.GetType());
							// lastTypeName remembers only the previous type, so sent types A, A,
							// B, A save dates for A, B, A.
							if (MB.Common.CommonSettings.DbRepository.AllWithId(type).FirstOrDefault(o => o.id == dto.id) is MB.BaseObjects.Base.IEditableTable
								&& dto.id > 0 && lastTypeName != type.Name)
							{
								lastTypeName = type.Name;
								MB.Repositories.SyncDataRepository.SaveLastPushDate(type, pushDate, false);
							}
						}
						transaction.Commit();
					}
				}
			}
		}

		/// <summary>
		/// Same as Push for conversation objects, without the second pass over sent objects.
		/// </summary>
		public virtual void PushConversation(out string errorMsg)
		{
			errorMsg = string.Empty;
			WSMessageList list = new WSMessageList();
			var msg = new WSPushDto(list)
			{
				Objects = new List<DataTransferObject>()
			};

			DateTimeOffset pushDate = DateTimeOffset.Now;
			LoadAndMapConversationObjects(msg);

			if (msg.Objects.Count > 0)
			{
				try { list.SendRequest(); }
				catch (Exception ex)
				{
					errorMsg = "Push: " + ex.Message;
					MobileCommon.SaveErrorJournal.SaveError(errorMsg);
					throw;
				}
				if (!string.IsNullOrEmpty(msg.ErrorText))
				{
					errorMsg = msg.ErrorText;
				}
				if (msg.SavedObjects != null)
				{
					using (var transaction = MobileCommon.CommonSettings.DbRepository.BeginWrite())
					{
						foreach (var dto in msg.SavedObjects)
						{
							Type type = DataTransferObject.GetTypeMapping(dto.GetType());
							MB.BaseObjects.Base.ITableWithNew tbl = MB.Common.CommonSettings.DbRepository.AllWithNew(type)
							.FirstOrDefault(o => o.uid != null && o.uid == dto.uid.ToString());
							// while sending, application can be registered and all tables will be purged
							if (tbl != null)
							{
								tbl.id = dto.id;
								if (tbl is MB.BaseObjects.Base.ITableWithCreatorId)
									MB.Repositories.SyncDataRepository.SaveLastPushDate(type, pushDate, false);
							}
						}
						transaction.Commit();
					}
				}
			}
		}

		/// <summary>
		/// Must add the DTOs to msg.Objects; an empty list means Push sends nothing.
		/// </summary>
		protected abstract void LoadAndMapObjects(WSPushDto msg);

		protected abstract void LoadAndMapConversationObjects(WSPushDto msg);
	}
}
