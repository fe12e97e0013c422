// Stand-in for Android.App.Application (Mono.Android): the one application object of the
// process and its context.
namespace Android.App
{
    public class Application : Android.Content.Context
    {
        internal static readonly Application Instance = new Application();

        Application()
        {
        }

        public static Android.Content.Context Context => Instance;
    }
}
