// Stand-in for Android.Net.Uri (Mono.Android): an immutable URI reference.
namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string m_Text;

        Uri(string text)
        {
            m_Text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        /// <summary>
        /// A file: URI for the file's absolute path.
        /// </summary>
        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
