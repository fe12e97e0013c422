// Stand-in for the Android platform services of Xamarin.Forms.Platform.Android (the
// IPlatformServices that Forms.Init installs): main-thread dispatch onto the screen's UI loop,
// timers, named font sizes, hashing, web streams and the app's isolated storage.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient s_Http = new HttpClient();

        public bool IsInvokeRequired => !Screen.Loop.IsUiThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            Screen.Loop.Post(_ => action(), null);
        }

        public Ticker CreateTicker()
        {
            return new AndroidTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            var text = new StringBuilder(hash.Length * 2);
            foreach (var b in hash)
                text.Append(b.ToString("x2"));
            return text.ToString();
        }

        /// <summary>
        /// Android's text sizes in sp: Micro 10, Small 14, Medium 17, Large 22; Default (14) is the
        /// size a label gets without a font size.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Default:
                    return 14;
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Header:
                    return 96;
                case NamedSize.Title:
                    return 24;
                case NamedSize.Subtitle:
                    return 16;
                default:
                    throw new ArgumentOutOfRangeException(nameof(size));
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return s_Http.GetStreamAsync(uri, cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new AndroidIsolatedStorage();
        }

        /// <summary>
        /// There is no browser on this device: prints what the phone would open.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            Screen.Print("[Intent] open " + uri);
        }

        /// <summary>
        /// Runs the callback on the UI loop after each interval until it returns false.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Screen.Loop.Post(__ =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }, null), null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication()
        {
            Screen.EndProcess("application quit");
        }

        /// <summary>
        /// Nothing is drawn, so a view's natural size is estimated from its text: about 0.6 em
        /// per character and 1.2 em per line at its font size, 40 dp square for views without
        /// text.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text = null;
            double fontSize = 14;
            if (view is Label label)
            {
                text = label.Text ?? label.FormattedText?.ToString();
                fontSize = label.FontSize;
            }
            else if (view is Button button)
            {
                text = button.Text;
                fontSize = button.FontSize;
            }
            else if (view is Entry entry)
            {
                text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text;
                fontSize = entry.FontSize;
            }

            if (text == null)
                return new SizeRequest(new Size(Math.Min(40, widthConstraint), Math.Min(40, heightConstraint)));

            var lines = text.Split('\n');
            double width = 0;
            foreach (var line in lines)
                width = Math.Max(width, line.Length * fontSize * 0.6);
            int wrapped = lines.Length;
            if (!double.IsInfinity(widthConstraint) && width > widthConstraint && widthConstraint > 0)
            {
                wrapped = (int)Math.Ceiling(width / widthConstraint) + lines.Length - 1;
                width = widthConstraint;
            }

            return new SizeRequest(new Size(width, wrapped * fontSize * 1.2));
        }
    }
}
