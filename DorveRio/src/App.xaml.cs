/*
 * Chooses the app's first page: it opens the device-settings store, gives the device a new ID on
 * first launch, then shows WelcomePage when there is no registration date, no stored user or demo
 * mode is on, and LoginPage otherwise. On UWP the constructor runs OnStart itself. OnResume may
 * replace the page to ask for login again.
 */
using System;
using DorveRio.BaseObjects;
using DorveRio.Common;
using DorveRio.Repositories;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorveRio
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            // On UWP, OnStart runs from the constructor, so MainPage is set before construction
            // ends.
            if (CommonSettings.IsUWP)
            {
                OnStart();
            }
        }

        protected override void OnStart()
        {
            try
            {
                //dbaccess for storing device settings in all cases
                DeviceConfig.GetDummyDbAccess();
            }
            catch (Exception e)
            {
                //wpf surface pro 4 may have problems with virtual drives
                UserDialogs.Error(e);
                // Returning here leaves MainPage unset when the settings store cannot be opened.
                return;
            }

            //register first launch
            if (string.IsNullOrEmpty(DeviceConfig.DeviceUID))
            {
                // A new ID comes with a cleared registration date, so the check below always takes
                // the welcome path on first launch.
                DeviceConfig.DeviceUID = System.Guid.NewGuid().ToString();
                DeviceConfig.RegistrationDate = null;
            }

            //check for a first installation
            if (DeviceConfig.RegistrationDate == null || RepositoryItem.UserItem.IsEmpty() || DeviceConfig.IsDemoModeActive)
            {
                MainPage = new TELRIRIXNavigationPage(new WelcomePage())
                {
                    BarBackgroundColor = Stylesheet.HeaderBackColor
                };
            }
            else
            {
                MainPage = new TELRIRIXNavigationPage(new LoginPage(false, null))
                {
                    BarBackgroundColor = Stylesheet.HeaderBackColor
                };
            }
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
            // Asks again only for a registered device with a user and the login-required setting;
            // otherwise the current page stays.
            if (DeviceConfig.RegistrationDate != null && !RepositoryItem.UserItem.IsEmpty() && DeviceConfig.LoginAfterAppResume == LoginAfterAppResumeConfigurationType.Enabled)
            {
                // Demo mode goes back to the welcome page instead of a login.
                if (DeviceConfig.IsDemoModeActive)
                {
                    MainPage = new TELRIRIXNavigationPage(new WelcomePage())
                    {
                        BarBackgroundColor = Stylesheet.HeaderBackColor
                    };
                }
                else
                {
                    // The current MainPage is read and handed to LoginPage before the assignment
                    // replaces it.
                    MainPage = new TELRIRIXNavigationPage(new LoginPage(true, MainPage))
                    {
                        BarBackgroundColor = Stylesheet.HeaderBackColor
                    };
                }
            }
        }
    }
}
