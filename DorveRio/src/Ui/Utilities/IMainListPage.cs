/*
 * Contract for list pages: settable permission, title key and debug mode, an ItemCountChanged
 * callback taking an int, and GetItemCount and Load methods.
 */
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Utilities
{
    using DorveRio.BaseObjects.Translation;
    using DorveRio.Common;
    using System;
    using Calnotor.ERP.Shared;

    public interface IMainListPage
    {
        DeviceUserPermissions PagePermission { get; set; }

        TranslationType PageTitel { get; set; }

        DebugModeConfigurationType DebugMode { get; set; }

        Action<int> ItemCountChanged { get; set; }

        int GetItemCount();

        void Load();
    }
}
