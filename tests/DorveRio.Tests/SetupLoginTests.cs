using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DorveRio.Tests
{
    public class SetupLoginTests
    {
        [Fact]
        public void RegisteredDeviceDownloadsEverythingAndLogsIn()
        {
            using (var app = new AppProcess())
            {
                var main = app.RegisterAndLogin();
                Assert.Contains("Steckdosen Keller", main);
                Assert.Contains("Frau Maria Müller", app.Tap("Kunden"));
            }
        }
    }
}
