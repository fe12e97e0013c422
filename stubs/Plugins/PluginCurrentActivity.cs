// Stand-in for the NuGet package Plugin.CurrentActivity (not served here).
// Keeps the activity that MainActivity hands over at start-up.
namespace Plugin.CurrentActivity
{
    public class CurrentActivityImplementation
    {
        public object Activity { get; set; }

        public void Init(object activity, object bundle)
        {
            Activity = activity;
        }
    }

    public static class CrossCurrentActivity
    {
        public static CurrentActivityImplementation Current { get; } = new CurrentActivityImplementation();
    }
}
