/*
 * Starts the Android app and hosts the Xamarin.Forms application. OnCreate sets the document and
 * log paths in CommonSettings first, because LogHelper and ReadHtmlFromAsset build their file
 * names from them. It then checks the repository, switches theme, initializes each plugin and
 * loads App. Startup failures are logged and rethrown. Unhandled exceptions and permission results
 * are forwarded to the logging code and to the libraries that need them.
 */
using System;
using System.IO;
using System.Resources;
using Acr.UserDialogs;
using AndroidX.Core.Content;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Plugin.CurrentActivity;
using Rg.Plugins.Popup;
using DorveRio.Common;
using DorveRio.Repository;
using XamForms.Controls.Droid;
using ZXing.Net.Mobile.Forms.Android;
using ZXing.Mobile;
using LogHelper = DorveRio.Droid.LogHelper;

namespace DorveRio.Droid
{
    /// <summary>
    /// With ScreenSize and Orientation listed, rotating the device does not recreate the activity,
    /// so OnCreate and its initialization do not rerun.
    /// </summary>
    [Activity(Label = "DorveRio 4.1", Icon = "@drawable/icon", Theme = "@style/CalnotorTheme.Splash", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]

    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The handler is attached before anything else, so a crash later in startup is still
            // logged.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

            // Must come before any LogHelper call, since the log path and log file name are empty
            // until InitPath assigns them.
            InitPath(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));

            try
            {
                // The value is unused. Reading the property surfaces any exception it throws at
                // startup, where it is logged, reported and rethrown so the activity does not
                // start.
                var repo = CommonSettings.DbRepository;
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                UserDialogs.Error(e);
                throw;
            }


            // Replaces the splash theme named in the Activity attribute; it has to happen before
            // base.OnCreate builds the views.
            SetTheme(Resource.Style.MainTheme);

            TabLayoutResource = Resource.Layout.Tabbar;

            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            Rg.Plugins.Popup.Popup.Init(this, savedInstanceState);

            LogHelper.WriteStep("Rg.Plugins.Popup.Popup.Init");

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            LogHelper.WriteStep("global::Xamarin.Forms.Forms.Init");

            Platform.Init();

            MobileBarcodeScanner.Initialize(Application);

            // Depends on TELRIRIXMobilDocPath, which InitPath set above.
            ReadHtmlFromAsset();

            LogHelper.WriteStep("ReadHtmlFromAsset()");

            Calendar.Init();

            LogHelper.WriteStep("XamForms.Controls.Droid.Calendar.Init");

            Acr.UserDialogs.UserDialogs.Init(this);

            CrossCurrentActivity.Current.Init(this, savedInstanceState);

            Forms9Patch.Droid.Settings.Initialize(this);

            Xamarin.Essentials.DeviceDisplay.KeepScreenOn = true;

            try
            {
                LoadApplication(new App());
            }
            catch (Exception e)
            {
                // A native AlertDialog is shown alongside UserDialogs.Error. The exception is then
                // rethrown, so startup still fails.
                LogHelper.Error(e);

                var builder = new AlertDialog.Builder(Xamarin.Forms.Forms.Context);
                builder.SetTitle("Error");
                builder.SetMessage(e.Message);
                builder.SetCancelable(false);

                builder.SetPositiveButton("Ok", delegate (object sender, DialogClickEventArgs arg)
                {

                    ((Dialog)sender).Hide();
                });

                builder.Show();

                UserDialogs.Error(e);

                throw;
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Each library that may have asked for a permission gets the result, because Android
            // delivers it only to the activity.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            ZXing.Net.Mobile.Android.PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// The exception is written both to the log file and to SaveErrorJournal.
        /// </summary>
        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            var ex = (Exception)args.ExceptionObject;

            LogHelper.Error(ex);

            DorveRio.Common.SaveErrorJournal.SaveError(ex.Message + "\n\n" + ex.StackTrace);
        }

        /// <summary>
        /// Builds the document and log directories under appPath, creating each if missing, and
        /// then the log file path inside the log directory. For example, the log file becomes
        /// appPath/TELRIRIXMobilLogPathName/TELRIRIXMobilLogFileName.
        /// </summary>
        void InitPath(string appPath)
        {
            try
            {
                //AppPath
                CommonSettings.TELRIRIXMobilDocPath = Path.Combine(appPath, CommonSettings.TELRIRIXMobilDocPathName);
                if (!Directory.Exists(CommonSettings.TELRIRIXMobilDocPath))
                {
                    Directory.CreateDirectory(CommonSettings.TELRIRIXMobilDocPath);
                }

                CommonSettings.TELRIRIXMobilLogPath = Path.Combine(appPath, CommonSettings.TELRIRIXMobilLogPathName);
                if (!Directory.Exists(CommonSettings.TELRIRIXMobilLogPath))
                {
                    Directory.CreateDirectory(CommonSettings.TELRIRIXMobilLogPath);
                }

                CommonSettings.TELRIRIXMobilLogFile = Path.Combine(CommonSettings.TELRIRIXMobilLogPath, CommonSettings.TELRIRIXMobilLogFileName);
            }
            catch (Exception e)
            {
                UserDialogs.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Copies the bundled template.html into the document directory on every launch,
        /// overwriting the previous copy. GetHtmlTemplate reads that copy by default.
        /// </summary>
        void ReadHtmlFromAsset()
        {
            var outputFile = System.IO.Path.Combine(CommonSettings.TELRIRIXMobilDocPath, "template.html");

            using (var sr = new StreamReader(Assets.Open("template.html")))
            {
                var content = sr.ReadToEnd();

                File.WriteAllText(outputFile, content);
            }
        }
    }
}
