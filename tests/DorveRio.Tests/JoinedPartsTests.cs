using System;
using System.IO;
using Xunit;

namespace DorveRio.Tests
{
    /// <summary>
    /// Parts that nothing started before, joined where the code points to them.
    /// </summary>
    public class JoinedPartsTests
    {
        const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC";

        [Fact]
        public void IncidentPhotosTakenFromTheIncidentSubmenuAreStoredWithTheIncident()
        {
            var photo = Path.Combine(AppProcess.NewHome(), "site.png");
            File.WriteAllBytes(photo, Convert.FromBase64String(Png));
            using (var app = new AppProcess())
            {
                app.LoginDemo();
                app.Tap("Tickets");
                app.Tap("Show_all_cincidents");
                app.Tap("V-2017/08/03");
                app.Tap("Fotos");
                Assert.Contains("(CameraProvider)", app.Screen);
                app.Tap("Kamera");
                // the camera asks for the picture's file; the incident's photo count follows
                Assert.Contains("label: 1", app.Send(photo));
                app.Send("back");
                Assert.Contains("row: Foto-V-2017_08_03-1.png", app.Tap("CIncidentAnnex"));
            }
        }

        /// <summary>Opens the chats of incident V-2024/001, starts one with the other user and sends text.</summary>
        static string StartChat(AppProcess app, string other, string text)
        {
            app.Tap("Tickets");
            app.Tap("Show_all_cincidents");
            app.Tap("V-2024/001");
            app.Tap("Chats");
            app.Tap("DorveRio_GLOBAL_NEW");
            app.Tap(other);
            app.Tap("SecSave");
            app.Tap(other);
            app.Type("Nachricht", text);
            return app.Tap("control_chat_send.png");
        }

        [Fact]
        public void IncidentChatMessagesReachTheOtherUser()
        {
            using (var jonas = new AppProcess())
            {
                jonas.RegisterAndLogin("1234");
                var screen = StartChat(jonas, "Lukas Brandt", "Bitte Material mitbringen");
                // sent and synchronized: shown once, as the user's own message
                Assert.Single(screen.Split('\n'), l => l.Contains("row: Bitte Material mitbringen | Herr Jonas Weber"));
                // an empty editor sends nothing
                Assert.Single(jonas.Tap("control_chat_send.png").Split('\n'), l => l.Contains("row: "));
            }
            using (var lukas = new AppProcess())
            {
                lukas.RegisterAndLogin("5678");
                StartChat(lukas, "Jonas Weber", "Kommt morgen");
                lukas.Send("back");
                lukas.Send("back");
                // Jonas's chat came with the sync, its message counted as new
                Assert.Matches(@"row: Herr Lukas Brandt \| .* \| 1\n", lukas.Tap("Chats"));
                Assert.Contains("row: Bitte Material mitbringen | Herr Jonas Weber", lukas.Tap("Herr Lukas Brandt"));
            }
        }
    }
}
