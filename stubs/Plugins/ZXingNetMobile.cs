// Stand-in for the NuGet packages ZXing.Net.Mobile and ZXing.Net.Mobile.Forms (not served here;
// ZXing.Net itself is served and brings Result and BarcodeFormat).
// There is no camera: a scan asks the user for the code's text through the Forms main page's
// prompt, as if the camera had read it. An empty answer or cancel ends the scan without a result.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using ZXing;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool AutoRotate { get; set; }
        public bool TryInverted { get; set; }
        public bool TryHarder { get; set; }
        public bool DisableAutofocus { get; set; }
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }

    static class ScanPrompt
    {
        /// <summary>
        /// The text the user gives for a code (as the first of the wanted formats), or null when
        /// the scan was cancelled.
        /// </summary>
        internal static async Task<Result> AskAsync(MobileBarcodeScanningOptions options, string title, string message, string cancelText)
        {
            var text = await Application.Current.MainPage.DisplayPromptAsync(title, message, "OK", cancelText ?? "Cancel");
            if (string.IsNullOrEmpty(text))
                return null;
            var format = options.PossibleFormats != null && options.PossibleFormats.Count > 0 ? options.PossibleFormats[0] : BarcodeFormat.QR_CODE;
            return new Result(text, Encoding.UTF8.GetBytes(text), null, format);
        }
    }

    public class MobileBarcodeScanner
    {
        /// <summary>
        /// Nothing to set up without a camera.
        /// </summary>
        public static void Initialize(object application)
        {
        }

        bool m_Scanning;
        bool m_TorchOn;

        public string CancelButtonText { get; set; }

        /// <summary>
        /// The camera light works only while a scan is running; it goes off when the scan ends.
        /// </summary>
        public void Torch(bool on)
        {
            if (!m_Scanning || on == m_TorchOn)
                return;
            m_TorchOn = on;
            Console.WriteLine("[Torch] " + (on ? "on" : "off"));
        }

        public async Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            m_Scanning = true;
            var formats = options.PossibleFormats == null ? "" : string.Join(", ", options.PossibleFormats);
            var result = await ScanPrompt.AskAsync(options, "Scanner", "Scanned code (" + formats + ")", CancelButtonText);
            Torch(false);
            m_Scanning = false;
            return result;
        }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(Result result);

    /// <summary>
    /// A page that scans while it is shown and raises OnScanResult for each code read.
    /// </summary>
    public class ZXingScannerPage : ContentPage
    {
        readonly ZXing.Mobile.MobileBarcodeScanningOptions m_Options;
        readonly Label m_TopText = new Label();
        readonly Label m_BottomText = new Label();

        public ZXingScannerPage(ZXing.Mobile.MobileBarcodeScanningOptions options = null)
        {
            m_Options = options ?? new ZXing.Mobile.MobileBarcodeScanningOptions();
            Content = new StackLayout { Children = { m_TopText, m_BottomText } };
        }

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning { get; set; }
        public bool DefaultOverlayShowFlashButton { get; set; }

        public string DefaultOverlayTopText
        {
            get => m_TopText.Text;
            set => m_TopText.Text = value;
        }

        public string DefaultOverlayBottomText
        {
            get => m_BottomText.Text;
            set => m_BottomText.Text = value;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
            while (IsScanning)
            {
                var result = await ZXing.Mobile.ScanPrompt.AskAsync(m_Options, Title, DefaultOverlayTopText, null);
                if (result == null)
                {
                    IsScanning = false;
                    break;
                }
                if (IsScanning)
                    OnScanResult?.Invoke(result);
            }
        }

        protected override void OnDisappearing()
        {
            IsScanning = false;
            base.OnDisappearing();
        }
    }
}

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        /// <summary>
        /// The scanner page is a plain Forms page; there is no renderer to register.
        /// </summary>
        public static void Init()
        {
        }
    }
}

namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
        /// <summary>
        /// The scanner asks for no camera permission, so no request waits for this.
        /// </summary>
        public static void OnRequestPermissionsResult<T>(int requestCode, string[] permissions, T[] grantResults)
        {
        }
    }
}
