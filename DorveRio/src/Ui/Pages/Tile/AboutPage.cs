/*
 * Builds the About page from four titled frames: support contacts, an address-check notification
 * note, database schema details and product and version info. The constructor sets the title, then
 * the toolbar, then the content. RenderPage assembles the frames and places them in one
 * StackLayout as the page content. Tapping a contact label opens the dialer, the mail client or
 * the browser through Xamarin.Essentials. The schema frame reads its values from the repository
 * during rendering and is hidden unless debug mode is on.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace DorveRio.Ui.Pages.Tile
{
    /// <summary>
    /// Static support contact, notification state, schema and product information.
    /// </summary>
    public class AboutPage : TELRIRIXContentPage
    {
        public AboutPage()
        {
            RenderTitle(TranslationManager.GetTranslation(TranslationType.About));
            RenderToolbar();
            // Content is rendered last, after the title and the toolbar are set.
            RenderPage();
        }

        /// <summary>
        /// There is nothing to release, because RenderPage creates all frames as local views.
        /// </summary>
        public override void DisposePage()
        {
           
        }

        public override void RenderPage()
        {
            var frame1 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CustomerSupport), string.Empty);
            frame1.AddLayout(new StackLayout() { Children = { new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.WeAreHappyToHelp)) } });

            // The shown text and the dial URI below are separate literals, so changing the number
            // means updating both.
            var telephoneLabel = new TELRIRIXLabel("Telefon:    01234 / 5678-20");
            // The phone link is not attached on UWP, so the number there is text only.
            if (!CommonSettings.IsUWP)
            {
                telephoneLabel.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        // OpenAsync is not awaited, so a failure to open is not observed here.
                        Launcher.OpenAsync(new Uri("tel:01234567820"));
                    })
                });
            }
            // The telefax line gets no tap action on any platform.
            var telefaxLabel = new TELRIRIXLabel("Telefax:    01234 / 5678-21");
            var emailLabel = new TELRIRIXLabel("E-Mail:      support@vendor.example");
            // Unlike the phone link, the mail link is attached on UWP too.
            emailLabel.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    Launcher.OpenAsync(new Uri("mailto:support@vendor.example"));
                })
            });

            var internetLabel = new TELRIRIXLabel("Internet:    www.vendor.example");
            internetLabel.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    // The shown address and this URI are separate literals, so both must change
                    // together.
                    Browser.OpenAsync(new Uri("http://www.vendor.example/"));
                })
            });


            // The argument order sets the on-screen order of the contact lines.
            frame1.AddViews(telephoneLabel, telefaxLabel, emailLabel, internetLabel);
            frame1.AddSeparator();

            var frame2 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.AddressNofification), string.Empty);

            // This frame shows the fixed translated text for active notifications and does not
            // read any setting.
            frame2.AddLayout(new StackLayout() { Children = { new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.AddresschecksNotificationActive)) } });

            frame2.AddSeparator();


            var frame3 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.AboutDorveRio), string.Empty);
            // The schema frame is built every time, but it is shown only while debug mode is
            // enabled.
            frame3.AddLabelLine(TranslationManager.GetTranslation(TranslationType.SchemaVersion), CommonSettings.DbRepository.GetSchemaVersion(), false, false);
            frame3.AddLabelLine(TranslationManager.GetTranslation(TranslationType.NumberOfTables), CommonSettings.DbRepository.GetSchemaCount(), false, false);

            frame3.AddSeparator();

            var frame4 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.ProductInfo), string.Empty);
            // The product name is the label, and the mobile feature name is shown as its value.
            frame4.AddLabelLine(CommonSettings.DorveRioProductName, CommonSettings.GetMobileFeatureName(true), false, false);
            frame4.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Version), VersionInfo.DisplayVersion, false, false);
            // The version date is formatted through the ToDateFormat extension.
            frame4.AddLabelLine(TranslationManager.GetTranslation(TranslationType.VersionDate), VersionInfo.VersionDate.ToDateFormat(), false, false);
            frame4.AddLabelLine("Copyright", "Example Software GmbH", false, false);
            frame4.AddSeparator();

            // Hiding rather than omitting keeps the frame order fixed.
            if (DeviceConfig.DebugMode == DebugModeConfigurationType.Disabled)
            {
                // Only the Disabled value hides the frame, so any other debug setting shows it.
                frame3.IsVisible = false;
            }
            // No ScrollView here, unlike the other pages, so content taller than the screen is cut
            // off.
            Content = new StackLayout()
            {
                Spacing = 5,
                Children = {
                    frame1,
                    frame2,
                    frame3,
                    frame4
                }
            };
        }

        /// <summary>
        /// The page adds no toolbar items.
        /// </summary>
        public override void RenderToolbar()
        {

        }
    }
}
