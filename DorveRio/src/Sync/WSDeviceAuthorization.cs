/*
 * Handles the server's device authorization reply. It records or clears the registration date
 * according to the authorization state. When the reply carries a user list, the list is mirrored
 * into the local user table. Each listed user is found or created and saved in its own write
 * transaction, followed by its permissions. Local users missing from the reply are then deleted in
 * one transaction, and the feature set is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calnotor.BO.Core.Messages;
using Calnotor.ERP.Shared;

namespace DorveRio.Sync
{
    public class WSDeviceAuthorization : Calnotor.ERP.Shared.Messages.WSDeviceAuthorization
    {
        public WSDeviceAuthorization(WSMessageList list) : base(list)
        {
        }

        public override void Execute()
        {
            // Any state other than Authorized or Blocked leaves RegistrationDate unchanged.
            switch (this.AuthState)
            {
                case DeviceAuthorizationState.Authorized:
                    Common.DeviceConfig.RegistrationDate = DateTimeOffset.Now;
                    break;

                case DeviceAuthorizationState.Blocked:
                    Common.DeviceConfig.RegistrationDate = null;
                    break;
            }

            var repository = Common.CommonSettings.DbRepository;

            if (Users != null)
            {
                Common.DeviceConfig.DeviceNumber = DeviceNumber;

                // Starts with all local users. Each one matched below is removed from the list, so
                // afterwards it holds only users the server no longer lists.
                IList<Do.user> userList = repository.All<Do.user>().ToList();

                foreach (var userLogin in Users)
                {
                    var user = Repositories.RepositoryItem.UserItem.FindUserById(userLogin.id);
                    Do.address address = null;
                    using (var tx = repository.BeginWrite())
                    {
                        if (user == null)
                        {
                            user = new Do.user();
                            user.id = userLogin.id;
                        }
                        else
                        {
                            userList.Remove(user);
                        }
                        // An address_id of zero or less leaves address null, which clears the
                        // user's address link. A missing address is created with only its id so
                        // that the user can reference it.
                        if (userLogin.address_id > 0)
                        {
                            address = Repositories.RepositoryItem.Address.FindById(userLogin.address_id);
                            if (address == null)
                            {
                                address = new Do.address();
                                address.id = userLogin.address_id;
                                repository.SaveObj(address);
                            }
                        }
                        user.username = userLogin.username;
                        user.pin = userLogin.pin;
                        user.address_id = address;
                        if (address != null)
                            user.delete_journal_id = address.delete_journal_id;

                        repository.SaveObj(user);
                        tx.Commit();
                    }
                    // Runs after the commit, outside the user's transaction.
                    Repositories.UserPermissionRepository.SaveUserPermissions(user, userLogin.permissions);
                }
                using (var tx = repository.BeginWrite())
                {
                    foreach (var user in userList)
                    {
                        repository.Remove(user);
                    }

                    tx.Commit();
                }
                Common.FeatureManager.Instance.Save(Features);
            }
        }
    }
}
