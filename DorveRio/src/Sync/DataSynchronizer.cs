/*
 * Runs sync sessions with the server over WSMessageList requests. Each public run checks that the
 * device is registered and logs in to get a session guid stored in WSMessageList.SessionGuid. It
 * then pushes and/or fetches through PushObjectsToServer and FetchObjectsFromServer and finally
 * logs out, which clears that guid. The first failing step ends the run and its text comes back
 * through errorMsg; Logout runs only when every earlier step succeeded. The static constructor
 * installs the factory that builds response DTOs from the shared assembly by XML element name.
 * DeviceAuthorization is a separate request sent without a session.
 */
using DorveRio.Common;
using DorveRio.BaseObjects.Base;
using System;
using System.Collections.Generic;
using Calnotor.BO.Core;
using Calnotor.BO.Core.Messages;
using Calnotor.ERP.Shared.Messages;
using Calnotor.ERP.Shared;
using Acr.UserDialogs;
using DtoCore = Calnotor.BO.Core.DTO;
using System.Reflection;
using Calnotor.Common;
using DorveRio.Do;
using Realms;
using Calnotor.TableObjects;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace DorveRio.Sync
{
	public class DataSynchronizer
	{
		//Necessary for property settings in <Save>Response (not SentDtoObjs)
		static DataSynchronizer()
		{
			Assembly sharedAssembly = Assembly.Load(new AssemblyName("Calnotor.ERP.Shared"));
			DtoCore.DataTransferObject.CreateDto = (reader) =>
			{
				// The element name picks the type, so an element FileDto becomes
				// Calnotor.ERP.Shared.DTO.FileDto; a name with no matching type throws.
				var type = sharedAssembly.GetType("Calnotor.ERP.Shared.DTO." + reader.LocalName);
				if (type == null) 
					throw new Exception(reader.LocalName + " nicht behandelt.");
				var retDto = (DtoCore.DataTransferObject)Activator.CreateInstance(type);
				string uidStr = reader.GetAttribute("uid");
				// State is parsed by enum name. A missing id attribute gives
				// Convert.ToInt64(null), which is 0, and a missing or empty uid leaves uid null.
				retDto.State = reader.GetAttribute("state").EnumParseName<BusinessObjStateType>();
				retDto.id = Convert.ToInt64(reader.GetAttribute("id"));
				retDto.uid = !string.IsNullOrEmpty(uidStr) ? (Guid?)Guid.Parse(uidStr) : null;
				return retDto;
			};
		}

		public DataSynchronizer()
		{
		}

		/// <summary>
		/// Handed to each FetchObjectsFromServer this class creates; this class does not invoke it
		/// itself.
		/// </summary>
		public Action<SyncProgressInfo> ProgressChanged { get; set; }

		/// <summary>
		/// Steps run in the fixed order Login, Push, Fetch, Logout; withArticle is passed on to
		/// Fetch only.
		/// </summary>
		public bool Sync(out string errorMsg, bool withArticle)
		{
			errorMsg = string.Empty;
			// An unregistered device fails here, before any network call.
			if (DeviceConfig.RegistrationDate == null)
			{
				errorMsg = "Gerät wurde noch nicht registriert.";
				return false;
			}
			if (!Login(out errorMsg)) return false;
			if (!Push(out errorMsg)) return false;
			if (!Fetch(out errorMsg, withArticle)) return false;
			if (!Logout(out errorMsg)) return false;
			return true;
		}

		private bool Login(out string errorMsg)
		{
			errorMsg = string.Empty;
			var list = new WSMessageList();
			var login = new WSDeviceLogin(list)
			{
				Device = CreateDeviceInfo(),
				MobileVersion = VersionInfo.MobileVersion.ToString()
			};
			// The session guid is stored only after the request returns without an exception.
			try { list.SendRequest(); WSMessageList.SessionGuid = login.SessionGuid; }
			catch (Exception ex) { errorMsg = "Login: " + ex.Message; return false; }
			if (!string.IsNullOrEmpty(login.ErrorText))
			{
				errorMsg = "Login: " + login.ErrorText;
				return false;
			}
			// An empty session guid counts as failure even when the server sent no error text.
			if (login.SessionGuid == Guid.Empty)
			{
				errorMsg = "Login: Server nicht erreichbar!\nÜberprüfen Sie bitte die Gerät-Verbindungseinstellungen.";
				return false;
			}
			return true;
		}

		private bool Logout(out string errorMsg)
		{
			errorMsg = string.Empty;
			var list = new WSMessageList();
			var logout = new WSLogout(list);
			// The session guid is cleared only when the logout request is sent without an
			// exception.
			try { list.SendRequest(); WSMessageList.SessionGuid = Guid.Empty; }
			catch (Exception ex) { errorMsg = "Logout: " + ex.Message; return false; }
			if (!string.IsNullOrEmpty(logout.ErrorText)) { errorMsg = "Logout: " + logout.ErrorText; return false; }
			return true;
		}

		private bool Push(out string errorMsg)
		{
			errorMsg = string.Empty;
			var push = new PushObjectsToServer();
			// An error text from the push without an exception also counts as failure.
			try { push.Push(out errorMsg); }
			catch (Exception ex)
			{
				// Keeps a message the push wrote before throwing, so it is not replaced by the
				// exception text.
				if (string.IsNullOrEmpty(errorMsg))
					errorMsg = "Push: " + ex.Message;
				return false;
			}
			return string.IsNullOrEmpty(errorMsg);
		}

		private bool Fetch(out string errorMsg, bool withArticle)
		{
			errorMsg = string.Empty;
			var fetch = new FetchObjectsFromServer()
			{
				ProgressChanged = ProgressChanged
			};
			try { fetch.Fetch(out errorMsg, withArticle); }
			catch (Exception ex)
			{
				if (string.IsNullOrEmpty(errorMsg))
					errorMsg = "Fetch: " + ex.Message;
				return false;
			}
			// As in Push, a fetch that reports an error text without throwing counts as failure.
			return string.IsNullOrEmpty(errorMsg);
		}

		/// <summary>
		/// Same login and logout frame as Sync, but only fetches the listed table types and pushes
		/// nothing.
		/// </summary>
		public bool FetchList(out string errorMsg, List<Type> tableTypeList)
		{
			errorMsg = string.Empty;
			if (DeviceConfig.RegistrationDate == null)
			{
				errorMsg = "Gerät wurde noch nicht registriert.";
				return false;
			}
			if (!Login(out errorMsg)) return false;
			var fetch = new FetchObjectsFromServer()
			{
				ProgressChanged = ProgressChanged
			};
			try { fetch.Fetch(out errorMsg, tableTypeList, true); }
			catch (Exception ex)
			{
				if (string.IsNullOrEmpty(errorMsg))
					errorMsg = "Fetch: " + ex.Message;
				return false;
			}
			if (!string.IsNullOrEmpty(errorMsg)) return false;
			if (!Logout(out errorMsg)) return false;
			return true;
		}

		/// <summary>
		/// Pushes and then fetches conversation data inside a single session.
		/// </summary>
		public bool SyncConversation(out string errorMsg)
		{
			errorMsg = string.Empty;
			if (DeviceConfig.RegistrationDate == null)
			{
				errorMsg = "Gerät wurde noch nicht registriert.";
				return false;
			}
			if (!Login(out errorMsg)) return false;
			errorMsg = string.Empty;
			var push = new PushObjectsToServer();
			try { push.PushConversation(out errorMsg); }
			catch (Exception ex)
			{
				if (string.IsNullOrEmpty(errorMsg))
					errorMsg = "Push: " + ex.Message;
				return false;
			}
			if (!string.IsNullOrEmpty(errorMsg)) return false;
			var fetch = new FetchObjectsFromServer()
			{
				ProgressChanged = ProgressChanged
			};
			try { fetch.FetchConversation(out errorMsg); }
			catch (Exception ex)
			{
				if (string.IsNullOrEmpty(errorMsg))
					errorMsg = "FetchConversation: " + ex.Message;
				return false;
			}
			if (!string.IsNullOrEmpty(errorMsg)) return false;
			if (!Logout(out errorMsg)) return false;
			return true;
		}

		/// <summary>
		/// A blank DeviceUID throws. In Login and DeviceAuthorization this call runs while the
		/// message is built, before their try blocks, so the exception reaches the caller instead
		/// of errorMsg.
		/// </summary>
		private static Calnotor.ERP.Shared.Messages.DeviceInfo CreateDeviceInfo()
		{
			if(string.IsNullOrWhiteSpace(DeviceConfig.DeviceUID))
				throw new Exception("DeviceUID is empty!");
			return new Calnotor.ERP.Shared.Messages.DeviceInfo
			{
				Name = DependencyService.Get<INativeFunctions>().GetDeviceName(),
				UID = DeviceConfig.DeviceUID,
				Model = Xamarin.Essentials.DeviceInfo.Model,
				OSVersion = Xamarin.Essentials.DeviceInfo.VersionString,
				Idiom = Xamarin.Essentials.DeviceInfo.Idiom.ToString(),
				Platform = Xamarin.Essentials.DeviceInfo.Platform.ToString()
			};
		}

		/// <summary>
		/// Needs no login session. It returns the server's AuthState with its error text, or null
		/// with a message when sending throws.
		/// </summary>
		public static DeviceAuthorizationState? DeviceAuthorization(out string errorMsg)
		{
			var list = new WSMessageList();
			var login = new WSDeviceAuthorization(list)
			{
				Device = CreateDeviceInfo(),
				MobileVersion = VersionInfo.MobileVersion.ToString(),
				AuthToken = DeviceConfig.ServerAuthToken
			};
			try
			{
				list.SendRequest();
				errorMsg = login.ErrorText;
				return login.AuthState;
			}
			catch (Exception ex)
			{
				errorMsg = "Registrierung: " + ex.Message;
			}
			return null;
		}
	}
}
