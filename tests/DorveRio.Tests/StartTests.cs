using Xunit;

namespace DorveRio.Tests
{
    public class StartTests
    {
        [Fact]
        public void FreshDeviceStartsOnTheWelcomePage()
        {
            using (var app = new AppProcess())
            {
                Assert.Contains("(WelcomePage)", app.Screen);
                Assert.Contains("button: SetupAssistant_Start", app.Screen);
                Assert.Contains("button: SetupAssistant_Demo", app.Screen);
            }
        }

        [Fact]
        public void RegisteredDeviceWithUsersStartsOnTheLoginPage()
        {
            string home;
            using (var app = new AppProcess())
            {
                Assert.Contains("(SyncPage)", app.Register());
                home = app.Home;
            }
            using (var app = new AppProcess(home))
                Assert.Contains("(LoginPage)", app.Screen);
        }
    }
}
