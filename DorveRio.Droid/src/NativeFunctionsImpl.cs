/*
 * Implements INativeFunctions for Android and registers it with the Xamarin.Forms
 * DependencyService, so shared code can reach platform features. It covers opening files in other
 * apps through a FileProvider URI, reading Wi-Fi and IP details, and saving, copying and deleting
 * files. It also renders text to a PNG, exposes the HTML template files and hides the keyboard.
 * Missing files are reported through UserDialogs, and I/O failures are mostly passed to
 * LogHelper.Error.
 */
using System;
using System.Net;
using System.IO;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using AndroidX.Core.Content;
using Java.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using DorveRio.Common;
using System.Collections.Generic;
using LogHelper = DorveRio.Droid.LogHelper;
using Path = System.IO.Path;
using File = System.IO.File;

[assembly: Dependency(typeof(DorveRio.Droid.NativeFunctionsImpl))]
namespace DorveRio.Droid
{
    public class NativeFunctionsImpl : INativeFunctions
    {
        public string GetDeviceName()
        {
            // The device name is the Bluetooth adapter name, or an empty string when the device
            // has no adapter.
            Android.Bluetooth.BluetoothAdapter myDevice = Android.Bluetooth.BluetoothAdapter.DefaultAdapter;
            return myDevice?.Name ?? string.Empty;
        }

        public void TELRIRIXOpenDataPathUri(string fileName, string localFileName)
        {
            if (!File.Exists(fileName))
            {
                Toast.MakeText(Android.App.Application.Context, "No Application Available to View File", ToastLength.Short).Show();
                return;
            }

            // The bytes are read up front so they can be written to external storage if no
            // provider URI can be made.
            byte[] bytes = File.ReadAllBytes(fileName);

            Java.IO.File newFile = new Java.IO.File(fileName);
            newFile.SetReadable(true);
            var fileUri = GetUriFileProvider(newFile);

            Intent intent = new Intent(Intent.ActionView);
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);

            if (fileUri == null)
            {
                string filePath = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, localFileName);
                File.WriteAllBytes(filePath, bytes);

                if ((int)Build.VERSION.SdkInt > 21)
                    fileUri = Android.Net.Uri.Parse(filePath);
                else
                    fileUri = Android.Net.Uri.FromFile(newFile);
            }

            var extension = Path.GetExtension(localFileName);
            // The extension is lowercased before lookup. For example, "report.PDF" gives ".pdf",
            // then "pdf", which maps to "application/pdf".
            string mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(MimeTypeMap.GetFileExtensionFromUrl(extension.ToLower()));

            // Grants read access so the chosen app can open the content URI.
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            intent.SetDataAndType(fileUri, mimeType);

            try
            {
                // The chooser always asks the user which app to use. If starting it throws, a
                // toast names the extension in upper case, such as ".PDF".
                Xamarin.Forms.Forms.Context.StartActivity(Intent.CreateChooser(intent, "Select App"));
            }
            catch (System.Exception)
            {
                Toast.MakeText(Android.App.Application.Context, "No Application Available to View " + extension.ToUpper(), ToastLength.Short).Show();
            }
        }

        Android.Net.Uri GetUriFileProvider(Java.IO.File file)
        {
            Android.Net.Uri uri = null;
            if ((int)Build.VERSION.SdkInt < 21)
            {
                try
                {
                    uri = Android.Net.Uri.FromFile(file);
                }
                catch (System.Exception)
                {
                }
            }
            else
            {
                try
                {
                    uri = AndroidX.Core.Content.FileProvider.GetUriForFile(Xamarin.Forms.Forms.Context, Xamarin.Forms.Forms.Context.PackageName + ".fileprovider", file);
                }
                catch (System.Exception)
                {
                }
            }
            return uri;
        }

        public string GetCurrentWifiSSID()
        {
            try
            {
                var wifiManager = (WifiManager)Android.App.Application.Context.GetSystemService(Context.WifiService);

                if (wifiManager != null)
                {
                    // The configured network whose id matches the current connection supplies the
                    // SSID, with its quotes removed, so "\"Office\"" becomes Office. With no
                    // match, GetNetworkName reads the name from the connection info. Any exception
                    // gives an empty string.
                    WifiInfo connectionInfo = wifiManager.ConnectionInfo;

                    int netID = connectionInfo.NetworkId;

                    var flist = wifiManager.ConfiguredNetworks;

                    foreach (var profile in flist)
                    {
                        if (profile.NetworkId == netID)
                        {
                            return profile.Ssid.Replace("\"", "");
                        }
                    }

                    return GetNetworkName();
                }
            }
            catch { }

            return string.Empty;
        }

        public string GetCurrentIPAddress()
        {
            IPAddress[] host = Dns.GetHostAddresses(Dns.GetHostName());

            var ipAdress = "";
            // Only the first address from the host-name lookup is returned, as text.
            if (host != null && host[0] != null)
            {
                ipAdress = host[0].ToString();
            }

            return ipAdress;
        }

        public bool IsOwnNetworkName(string ownNetName)
        {
            var actNetName = GetNetworkName();

            // The names are compared case-insensitively, so "Office" and "OFFICE" match. When no
            // current network name is known, the method returns true.
            if (!string.IsNullOrEmpty(actNetName))
            {
                if (actNetName.ToLower() != ownNetName.ToLower())
                {
                    return false;
                }
            }

            return true;
        }

        public void SaveToCache(string fileName, byte[] byteData, bool isFullPath)
        {
            string filePath = fileName;
            // A name that is not a full path is placed in the cache directory. Any existing file
            // is deleted before the new bytes are written.
            if (!isFullPath)
            {
                filePath = Path.Combine(FileSystem.CacheDirectory, fileName);
            }
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            File.WriteAllBytes(filePath, byteData);
        }

        public void SaveToPdf(string fileName, byte[] byteData)
        {
            // Same delete-then-write as SaveToCache, but fileName is used as the full path.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            File.WriteAllBytes(fileName, byteData);
        }

        public void SaveToXFile(string fileName, string stringData)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            File.WriteAllText(fileName, stringData);
        }

        /// <summary>
        /// The copy overwrites destFile. If the copy fails, the error is logged and the source is
        /// kept even with withDeleteTmp.
        /// </summary>
        public void SavecFileTodDocPath(string srcFile, string destFile, bool withDeleteTmp)
        {
            if (!File.Exists(srcFile))
            {
                UserDialogs.Error("File doesn't exist", "Error", "Ok");
                return;
            }

            try
            {
                File.Copy(srcFile, destFile, true);
            }
            catch (System.Exception e)
            {
                LogHelper.Error(e);
                return;
            }

            if (withDeleteTmp)
            {
                // The source is deleted only after a successful copy.
                DeleteFileFromDoc(srcFile, true);
            }
        }

        public void DeleteFileFromDoc(string fileName, bool withErrorMsg = true)
        {
            if (!File.Exists(fileName))
            {
                // withErrorMsg only controls the dialog for a missing file. A failed delete is
                // logged either way.
                if (withErrorMsg)
                {
                    UserDialogs.Error("File doesn't exist", "Error", "Ok");
                }

                return;
            }

            try
            {
                File.Delete(fileName);
            }
            catch (System.Exception e)
            {
                LogHelper.Error(e);
            }
        }

        public void DeleteFileFromTmp()
        {
            // Delete Tmp-Folder
            var suchDirectory = Path.GetTempPath();
            // Only files directly in the temp and cache directories are removed, not
            // subdirectories. A failed delete is logged and the loop continues with the next file.
            foreach (var fileName in Directory.GetFiles(suchDirectory))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (System.Exception e)
                {
                    LogHelper.Error(e);
                }
            }

            // Delete Cache-Folder
            suchDirectory = Xamarin.Essentials.FileSystem.CacheDirectory;
            foreach (var fileName in Directory.GetFiles(suchDirectory))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (System.Exception e)
                {
                    LogHelper.Error(e);
                }
            }
        }

        public byte[] GetFileDataToByte(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }

        public bool SaveFileDataToAnnex(string fileName, byte[] array)
        {
            // An existing file is left untouched and counts as success. Otherwise the bytes are
            // written and the result is whether the file now exists.
            if (File.Exists(fileName))
            {
                return true;
            }

            using (FileStream f = File.Create(fileName))
            {
                f.Write(array, 0, array.Length);
            }

            return File.Exists(fileName);
        }

        public byte[] DrawTextGraphis(string text)
        {
            // Formatieren des Textes

            var label = new Label { Text = text };

            var gfx = new TextView(Android.App.Application.Context) { Text = label.Text };
            // Unspecified measure specs let the TextView take the natural size of its text before
            // it is laid out at that size.
            gfx.Measure(Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            gfx.Layout(0, 0, gfx.MeasuredWidth, gfx.MeasuredHeight);
            gfx.DrawingCacheEnabled = true;
            // The drawing cache is copied into a new bitmap before the cache is disabled, since
            // disabling it releases the cached bitmap.
            var bitmap = Android.Graphics.Bitmap.CreateBitmap(gfx.GetDrawingCache(false));
            gfx.DrawingCacheEnabled = false;

            // Bitmap in Byte-Array wandeln
            byte[] image = null;
            using (var stream = new MemoryStream())
            {
                // PNG is lossless, so Android ignores the quality value of 0 here.
                bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, stream);
                image = stream.ToArray();
            }
            return image;
        }

        public bool FileExists(string fileName)
        {
            return File.Exists(fileName);
        }

        public string[] GetAnnexFilePickerAllowedTypes()
        {
            // MIME types the annex file picker accepts: images, PDF and Excel formats.
            return new string[] { "image/*",
                "application/pdf",
                "application/excel",
                "application/vnd.ms-excel" ,
                "application/x-msexcel",
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"
            };
        }

        string GetNetworkName()
        {
            try
            {
                var wifiManager = (WifiManager)Android.App.Application.Context.GetSystemService(Context.WifiService);

                if (wifiManager != null)
                {
                    // Without a connection Android reports "<unknown ssid>", which names no network.
                    var ssid = wifiManager.ConnectionInfo.SSID.Replace("\"", "");
                    return ssid == "<unknown ssid>" ? string.Empty : ssid;
                }
            }
            catch { }

            return "";
        }

        public bool GetNetWorkInfoPermission()
        {
            // Always reports that the permission is granted.
            return true;
        }

        public void CloseDorveRio()
        {
            // Kills the app's own process at once, without running activity lifecycle callbacks.
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }

        public string[] GetHtmlTemplate(string fileName = null)
        {
            // By default this reads the template.html that MainActivity copies at startup. A
            // missing file brings up a dialog and returns null. Otherwise the file is returned
            // line by line.
            if (fileName == null)
            {
                fileName = Path.Combine(DorveRio.Common.CommonSettings.TELRIRIXMobilDocPath, "template.html");
            }

            if (!File.Exists(fileName))
            {
                UserDialogs.Error("Html-Schablone nicht gefunden", "Error", "Ok");
                return null;
            }

            var html = File.ReadAllLines(fileName);

            return html;
        }

        public void SetHtmlTemplate(List<string> html, string fileName = null)
        {
            if (fileName == null)
            {
                // By default this writes result.html in the document directory, overwriting any
                // earlier result.
                fileName = Path.Combine(DorveRio.Common.CommonSettings.TELRIRIXMobilDocPath, "result.html");
            }

            File.WriteAllLines(fileName, html);
        }

        public void HideKeyboard()
        {
            var context = Forms.Context;

            // The keyboard is hidden only when Forms.Context is an Activity. If no view has focus,
            // the token passed is null.
            if (context.GetSystemService(Context.InputMethodService) is InputMethodManager inputMethodManager && context is Activity activity)
            {
                IBinder token = activity.CurrentFocus?.WindowToken;
                inputMethodManager.HideSoftInputFromWindow(token, HideSoftInputFlags.None);

                activity.Window.DecorView.ClearFocus();
            }
        }
    }
}
