/*
 * Wraps ZXing scanning in three forms. GetScannerPage only builds a page for the caller to show
 * and handle. ScanAsync and ScanQRBarcodeAsync run the platform scanner, await one result and
 * return its text, or null when cancelled. They can keep the torch on through a one-second timer.
 * ScanUWPAsync instead shows a scanner page in the detail area and delivers the text later through
 * the static UWPScan callback.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace DorveRio.Ui.Utilities
{
    /// <summary>
    /// QRcode/Barcode scanner provider
    /// </summary>
    public class ScannerProvider
    {
        /// <summary>
        /// Reads 1D barcodes and QR codes without auto-rotation; the caller must push the page and
        /// subscribe to its OnScanResult.
        /// </summary>
        public ZXingScannerPage GetScannerPage(string title)
        {
            // Initialize ZXing
            var scanner = new ZXingScannerPage(new MobileBarcodeScanningOptions
            {
                AutoRotate = false,
                TryInverted = false,
                TryHarder = false,
                PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.All_1D, BarcodeFormat.QR_CODE }
            })
            {
                Title = title
            };
            return scanner;
        }

        public static async Task<string> ScanAsync()
        {
            var scanner = new MobileBarcodeScanner();

            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions
            {
                AutoRotate = false,
                TryInverted = false,
                TryHarder = false,
                DisableAutofocus = false,
                PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.All_1D, BarcodeFormat.QR_CODE },
            };

            // Cancel button uses the End translation, matching the popup close button.
            scanner.CancelButtonText = TranslationManager.GetTranslation(TranslationType.End);
            Result result = null;
            bool scanEnded = false;
            // The timer checks scanEnded once a second and turns the torch on each time until the
            // scan ends; returning false stops the timer.
            if(DeviceConfig.ScanningTorchMode == ScanningTorchType.Enabled)
            {
                //While scanning, the camera LED will turn on 1s later
                Device.StartTimer(TimeSpan.FromSeconds(1), () => 
                {
                    // scanEnded is captured by the closure and is only set after Scan returns, so the
                    // torch stays on during the whole scan.
                    if(!scanEnded)
                    {
                        scanner.Torch(true);
                        return true;
                    }
                    return false;
                 });
            }
      
            // Awaits until a code is read or the user cancels; a cancel gives a null result, so
            // the method then returns null.
            result = await scanner.Scan(options);
            // Set only after Scan completes, so the next timer tick sees it, returns false and
            // stops the timer; that tick can come up to a second later.
            scanEnded = true;
            return result?.Text;
        }

        /// <summary>
        /// Static and shared by all callers; it must be assigned before ScanUWPAsync, since the
        /// scanned text is only passed here.
        /// </summary>
        public static Action<string> UWPScan;

        public static async Task ScanUWPAsync()
        {
            // Unlike the other scans, this one allows auto-rotation and reads only 1D barcodes,
            // not QR codes.
            var intOptions = new MobileBarcodeScanningOptions
            {
                AutoRotate = true,
                TryInverted = false,
                TryHarder = false,
                DisableAutofocus = false,
                PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.All_1D }
            };

            var scanner = new ZXingScannerPage(intOptions)
            {
                DefaultOverlayTopText = TranslationManager.GetTranslation(TranslationType.ScanBarcode),
                Title = TranslationManager.GetTranslation(TranslationType.ScanBarcode),
                DefaultOverlayBottomText = string.Empty,
                DefaultOverlayShowFlashButton = false,
            };

            // The result handler may run off the UI thread, so it first stops scanning, which
            // keeps further hits from firing it again. It then moves the callback and page close
            // onto the main thread.
            scanner.OnScanResult += (result) =>
            {
                scanner.IsScanning = false;

                Device.BeginInvokeOnMainThread(() =>
                {
                    var content = result.Text;
                    UWPScan?.Invoke(content);
                    // Closes the scanner page after the callback has received the text.
                    CommonSettings.MasterDetailPage.HideDetailPage();
                });
            };
            // The returned task carries no result, and its completion does not mean a code was
            // scanned.
            await CommonSettings.MasterDetailPage.ShowDetailPage(scanner);

        }

        public static async Task<string> ScanQRBarcodeAsync(bool isQRcode)
        {
            var scanner = new MobileBarcodeScanner();

            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions
            {
                AutoRotate = false,
                TryInverted = false,
                TryHarder = false,
                DisableAutofocus = false,
            };
            // Chooses one family only: true reads just QR codes, false reads any 1D barcode, so a
            // QR code is ignored in 1D mode.
            if (isQRcode)
            {
                options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE };
            }
            else
            {
                options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.All_1D };
            }
            scanner.CancelButtonText = TranslationManager.GetTranslation(TranslationType.End);
            Result result = null;
            bool scanEnded = false;
            // Same torch timer as ScanAsync: it keeps turning the torch on until the scan
            // ends with a result or cancel.
            if (DeviceConfig.ScanningTorchMode == ScanningTorchType.Enabled)
            {
                //While scanning, the camera LED will turn on 1s later
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    if (!scanEnded)
                    {
                        scanner.Torch(true);
                        return true;
                    }
                    return false;
                });
            }

            result = await scanner.Scan(options);
            scanEnded = true;
            // Null when the user cancelled.
            return result?.Text;
        }
    }
}
