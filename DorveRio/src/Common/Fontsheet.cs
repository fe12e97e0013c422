/*
 * Holds layout sizes in public static fields that start with fixed values and are overwritten by
 * SetMobilDefauftConfig. That method picks one complete set of sizes from the platform flags in
 * CommonSettings and the font size in DeviceConfig, then sets the header colours on Stylesheet.
 * GetFontSize and GetFontFamily instead work out their answer from the same settings on every call
 * and store nothing. A changed setting therefore reaches them at once, but reaches the size fields
 * only when SetMobilDefauftConfig runs again, so code reading the fields depends on that call
 * coming first.
 */
using Xamarin.Forms;

namespace DorveRio.Common
{
    /// <summary>
    /// Layout sizes that depend on platform and chosen font size; the static fields hold defaults
    /// until SetMobilDefauftConfig runs.
    /// </summary>
    public static class Fontsheet
    {
        /// <summary>
        /// The name spells "Statust"; callers use it as written.
        /// </summary>
        public static double DefaultStatustWidth = 115;
        /// <summary>
        /// Starts at 160 and is replaced by every branch of SetMobilDefauftConfig; across the three
        /// platforms the configured values run from 180 (Small on iOS and UWP) to 400 (Big and
        /// Extreme on UWP).
        /// </summary>
        public static int DefaultLeftWidth = 160;
        /// <summary>
        /// Equals DefaultLeftWidth in most branches; it differs only in the Normal branch on
        /// Android (245 against 220) and on iOS (280 against 220).
        /// </summary>
        public static int DefaultComponentHeaderLeftWidth = 160;
        /// <summary>
        /// Configured values run from 25 (UWP Small) to 75 (Extreme on Android and iOS).
        /// </summary>
        public static int DefaultComponentHeight = 65;
        /// <summary>
        /// On Android and iOS it equals DefaultComponentHeight under Big and Extreme (68 and 75),
        /// but under Small it is 5 larger (40 against 35); on UWP it is larger in every branch, for
        /// example 70 against 65 under Extreme.
        /// </summary>
        public static int DefaultComponentHeaderHeight = 60;
        /// <summary>
        /// DefaultImgWidth and DefaultImgHeight get the same value in every branch, so icons stay
        /// square: 16, 24, 36 and 40 for Small, Normal, Big and Extreme on each of the three
        /// platforms.
        /// </summary>
        public static int DefaultImgWidth = 16;
        public static int DefaultImgHeight = 16;
        /// <summary>
        /// Configured values run from 25 (Android Small) to 70 (Android Extreme).
        /// </summary>
        public static int DefaultGridButtonWidth = 60;

        /// <summary>
        /// Must run before pages are built, because they read these fields when created; on a
        /// platform other than Android, iOS or UWP the sizes keep their previous values.
        /// </summary>
        public static void SetMobilDefauftConfig()
        {
            // The setting is read once, so all eight assignments in one call follow the same font
            // size even if the setting changes during the call.
            FontSizeConfigurationType FontSize = DeviceConfig.FontSize;
            // The platform flags are tested in order, so only the first true flag among Android,
            // iOS and UWP selects a table.
            if (CommonSettings.IsAndroid)
            {
                // Each case assigns all eight size fields, so a second call with another font size
                // fully replaces the values of the first and leaves nothing behind from it.
                switch (FontSize)
                {
                    // Android sizes per font size setting; Normal and unknown values take the
                    // default branch.
                    case FontSizeConfigurationType.Small:

                        DefaultLeftWidth = 185;
                        DefaultComponentHeaderLeftWidth = 185;
                        // Under Small the status width drops below its starting value of 115 while
                        // the left column grows to 185, so the left column takes more of the row.
                        DefaultStatustWidth = 90;
                        DefaultComponentHeight = 35;
                        DefaultGridButtonWidth = 25;
                        DefaultComponentHeaderHeight = 40;
                        DefaultImgWidth = 16;
                        DefaultImgHeight = 16;
                        break;
                    case FontSizeConfigurationType.Big:

                        // Big on Android: 260 wide left columns and 36 pixel images, while
                        // DefaultGridButtonWidth stays at the starting value of 60.
                        DefaultLeftWidth = 260;
                        DefaultComponentHeaderLeftWidth = 260;
                        DefaultStatustWidth = 200;
                        DefaultComponentHeight = 68;
                        DefaultGridButtonWidth = 60;
                        DefaultComponentHeaderHeight = 68;
                        DefaultImgWidth = 36;
                        DefaultImgHeight = 36;
                        break;
                    // Extreme and Big share the same shape, only larger.
                    case FontSizeConfigurationType.Extreme:
                        DefaultLeftWidth = 270;
                        DefaultComponentHeaderLeftWidth = 270;
                        DefaultStatustWidth = 245;
                        DefaultComponentHeight = 75;
                        DefaultGridButtonWidth = 70;
                        DefaultComponentHeaderHeight = 75;
                        DefaultImgWidth = 40;
                        DefaultImgHeight = 40;
                        break;
                    // Here the header column is wider than the left column: 245 against 220.
                    default:

                        DefaultLeftWidth = 220;
                        DefaultComponentHeaderLeftWidth = 245;
                        // Android Normal example: a row has a 220 left column and a 130 status
                        // column, with a 60 high component under a 65 high header.
                        DefaultStatustWidth = 130;
                        DefaultComponentHeight = 60;
                        DefaultGridButtonWidth = 55;
                        DefaultComponentHeaderHeight = 65;
                        DefaultImgWidth = 24;
                        DefaultImgHeight = 24;
                        break;
                }
            }
            else if (CommonSettings.IsIOS)
            {
                // Same structure as the Android switch; the main changes are wider left columns
                // under Big and Extreme (300 and 310 against 260 and 270) and a status width a few
                // points larger.
                switch (FontSize)
                {
                    case FontSizeConfigurationType.Small:

                        DefaultLeftWidth = 180;
                        DefaultComponentHeaderLeftWidth = 180;
                        DefaultStatustWidth = 95;
                        DefaultComponentHeight = 35;
                        DefaultGridButtonWidth = 30;
                        DefaultComponentHeaderHeight = 40;
                        DefaultImgWidth = 16;
                        DefaultImgHeight = 16;
                        break;
                    case FontSizeConfigurationType.Big:


                        // iOS Big is 40 wider in both left columns than Android Big (300 against
                        // 260), with heights and image sizes the same as on Android.
                        DefaultLeftWidth = 300;
                        DefaultComponentHeaderLeftWidth = 300;
                        DefaultStatustWidth = 210;
                        DefaultComponentHeight = 68;
                        DefaultGridButtonWidth = 60;
                        DefaultComponentHeaderHeight = 68;
                        DefaultImgWidth = 36;
                        DefaultImgHeight = 36;
                        break;
                    case FontSizeConfigurationType.Extreme:
                        DefaultLeftWidth = 310;
                        DefaultComponentHeaderLeftWidth = 310;
                        DefaultStatustWidth = 245;
                        DefaultComponentHeight = 75;
                        // On iOS the grid button is narrower under Extreme (37) than under Big
                        // (60).
                        DefaultGridButtonWidth = 37;
                        DefaultComponentHeaderHeight = 75;
                        DefaultImgWidth = 40;
                        DefaultImgHeight = 40;
                        break;
                    default:

                        DefaultLeftWidth = 220;
                        // On iOS Normal the header column is 60 wider than the left column (280
                        // against 220).
                        DefaultComponentHeaderLeftWidth = 280;
                        DefaultStatustWidth = 150;
                        DefaultComponentHeight = 60;
                        DefaultGridButtonWidth = 55;
                        DefaultComponentHeaderHeight = 65;
                        DefaultImgWidth = 24;
                        DefaultImgHeight = 24;
                        break;
                }
            }
            else if (CommonSettings.IsUWP)
            {
                // The UWP table has the smallest component height (25 under Small) and the widest
                // left columns; Big and Extreme share the 400 left width and differ only in the
                // other fields.
                switch (FontSize)
                {
                    case FontSizeConfigurationType.Small:
                        DefaultLeftWidth = 180;
                        DefaultComponentHeaderLeftWidth = 180;
                        DefaultStatustWidth = 95;
                        DefaultComponentHeight = 25;
                        DefaultGridButtonWidth = 30;
                        DefaultComponentHeaderHeight = 35;
                        DefaultImgWidth = 16;
                        DefaultImgHeight = 16;
                        break;
                    case FontSizeConfigurationType.Big:

                        // Big and Extreme on UWP both give 400 for the left columns, so switching
                        // between them changes only the status width, heights, images and grid
                        // button.
                        DefaultLeftWidth = 400;
                        DefaultComponentHeaderLeftWidth = 400;
                        DefaultStatustWidth = 190;
                        DefaultComponentHeight = 58;
                        DefaultGridButtonWidth = 60;
                        DefaultComponentHeaderHeight = 63;
                        DefaultImgWidth = 36;
                        DefaultImgHeight = 36;
                        break;
                    case FontSizeConfigurationType.Extreme:

                        DefaultLeftWidth = 400;
                        DefaultComponentHeaderLeftWidth = 400;
                        DefaultStatustWidth = 245;
                        DefaultComponentHeight = 65;
                        DefaultGridButtonWidth = 37;
                        DefaultComponentHeaderHeight = 70;
                        DefaultImgWidth = 40;
                        DefaultImgHeight = 40;
                        break;
                    default:

                        // Unlike the Normal branch on the other two platforms, UWP Normal makes
                        // the header column equal to the left column (both 300) and the header
                        // height equal to the component height (both 60).
                        DefaultLeftWidth = 300;
                        DefaultComponentHeaderLeftWidth = 300;
                        DefaultStatustWidth = 165;
                        DefaultComponentHeight = 60;
                        DefaultGridButtonWidth = 55;
                        DefaultComponentHeaderHeight = 60;
                        DefaultImgWidth = 24;
                        DefaultImgHeight = 24;
                        break;
                }
            }

            // Any stored colour is forced to blue, so the orange, green and red cases below are
            // never reached.
            var BackColor = DeviceConfig.BackColor;
            if (BackColor != BackColorConfigurationType.TELRIRIXBlue)
                BackColor = BackColorConfigurationType.TELRIRIXBlue;
            // The blue case shares the default label, so even a value outside the four named cases
            // would end in the blue branch.
            switch (BackColor)
            {
                case BackColorConfigurationType.TELRIRIXBlue:
                default:
                    // Blue overrides the Stylesheet start value 2197F7 with 2196F7.
                    Stylesheet.HeaderLineColor = Color.FromHex("4F8CC9");
                    Stylesheet.HeaderBackColor = Color.FromHex("2196F7");
                    break;
                case BackColorConfigurationType.TELRIRIXOrange:
                    Stylesheet.HeaderLineColor = Color.FromHex("ff9933");
                    Stylesheet.HeaderBackColor = Color.FromHex("ff9933");
                    break;
                case BackColorConfigurationType.TELRIRIXGreen:
                    Stylesheet.HeaderLineColor = Color.FromHex("009933");
                    Stylesheet.HeaderBackColor = Color.FromHex("009933");
                    break;
                case BackColorConfigurationType.TELRIRIXRed:
                    Stylesheet.HeaderLineColor = Color.FromHex("FF4D4D");
                    Stylesheet.HeaderBackColor = Color.FromHex("FF3333");
                    break;
            }
        }

        /// <summary>
        /// Maps the configured font family to a font name; unknown values fall back to Arial.
        /// </summary>
        public static string GetFontFamily()
        {
            // The setting is read on every call, so a changed font family takes effect at the next
            // call without SetMobilDefauftConfig running again.
            switch (DeviceConfig.FontFamily)
            {
                case FontFamilyConfigurationType.Arial:
                    return "Arial";
                // The enum name uses underscores where the returned family name has spaces, so
                // Arial_Black gives "Arial Black".
                case FontFamilyConfigurationType.Arial_Black:
                    return "Arial Black";
                case FontFamilyConfigurationType.Comic_Sans_MS:
                    return "Comic Sans MS";
                default:
                    return "Arial";

            }
        }
        /// <summary>
        /// Returns a font size for the given text role, based on platform and font size setting.
        /// </summary>
        public static double GetFontSize(FontSizeType type)
        {
            // Read once so that every check below compares against the same value.
            FontSizeConfigurationType FontSize = DeviceConfig.FontSize;

            // Platforms are tested in the same order as in SetMobilDefauftConfig, so the sizes
            // returned here follow the same platform as the layout table.
            if (CommonSettings.IsAndroid)
            {
                // Each size setting returns from inside its switch, so only one block applies.
                if (FontSize == FontSizeConfigurationType.Small)
                    switch (type)
                    {
                        // Within one setting the sizes rise from LittleLabel to BigCaption; with
                        // Android Small they are 10, 12, 13 and 14.
                        case FontSizeType.LittleLabel:
                            return 10;
                        case FontSizeType.Label:
                            return 12;
                        case FontSizeType.Caption:
                            return 13;
                        case FontSizeType.BigCaption:
                            return 14;
                        // Every default branch in this method returns the same value as Label, so
                        // a role missing from a switch is sized like a label.
                        default:
                            return 12;
                    }
                // Only reached when the setting is not Small, because the Small switch returns for
                // every role, including its default.
                if (FontSize == FontSizeConfigurationType.Big)
                    switch (type)
                    {
                        case FontSizeType.LittleLabel:
                            return 24;
                        case FontSizeType.Label:
                            return 28;
                        case FontSizeType.Caption:
                            return 29;
                        case FontSizeType.BigCaption:
                            return 30;
                        default:
                            return 28;
                    }
                // The else binds only to this Extreme test, so Normal and any other unknown
                // setting fall through to the switch below; Small and Big have already returned.
                // Example: Android, Big, Caption returns 29 from the Big switch.
                if (FontSize == FontSizeConfigurationType.Extreme)
                    switch (type)
                    {
                        case FontSizeType.LittleLabel:
                            return 28;
                        case FontSizeType.Label:
                            return 32;
                        case FontSizeType.Caption:
                            return 33;
                        case FontSizeType.BigCaption:
                            return 34;
                        default:
                            return 32;
                    }
                else
                    switch (type)
                {
                    case FontSizeType.LittleLabel:
                        // Normal uses the platform's named sizes, so the actual value varies by
                        // device.
                        return Device.GetNamedSize(NamedSize.Small, typeof(Label));
                    case FontSizeType.Label:
                        return Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                    case FontSizeType.Caption:
                        return Device.GetNamedSize(NamedSize.Large, typeof(Label));
                    case FontSizeType.BigCaption:
                        // BigCaption is a fixed 26 while Caption uses the device's Large named
                        // size.
                        return 26;
                    default:
                        return Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                }
            }
            else if (CommonSettings.IsIOS)
            {
                // iOS Small and Big are one to two points below Android (Small 9, 11, 12, 13
                // against 10, 12, 13, 14; Big 22, 26, 27, 28 against 24, 28, 29, 30).
                if (FontSize == FontSizeConfigurationType.Small)
                    switch (type)
                    {
                        case FontSizeType.LittleLabel:
                            return 9;
                        case FontSizeType.Label:
                            return 11;
                        case FontSizeType.Caption:
                            return 12;
                        case FontSizeType.BigCaption:
                            return 13;
                        default:
                            return 11;
                    }
                if (FontSize == FontSizeConfigurationType.Big)
                    switch (type)
                    {
                        case FontSizeType.LittleLabel:
                            return 22;
                        case FontSizeType.Label:
                            return 26;
                        case FontSizeType.Caption:
                            return 27;
                        case FontSizeType.BigCaption:
                            return 28;
                        default:
                            return 26;
                    }
                // Extreme returns 28, 32, 33 and 34 on all three platforms.
                if (FontSize == FontSizeConfigurationType.Extreme)
                    switch (type)
                    {
                        case FontSizeType.LittleLabel:
                            return 28;
                        case FontSizeType.Label:
                            return 32;
                        case FontSizeType.Caption:
                            return 33;
                        case FontSizeType.BigCaption:
                            return 34;
                        default:
                            return 32;
                    }
                else
                    switch (type)
                {
                    case FontSizeType.LittleLabel:
                        // On iOS Normal, LittleLabel is a fixed 20, while on Android Normal it
                        // uses the named Small size.
                        return 20;
                    case FontSizeType.Label:
                        return Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                    case FontSizeType.Caption:
                        return Device.GetNamedSize(NamedSize.Large, typeof(Label));
                    case FontSizeType.BigCaption:
                        return 25;
                    default:
                        return Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                }
            }
            else if (CommonSettings.IsUWP)
            {
                // UWP Small returns the same four values as iOS Small.
                if (FontSize == FontSizeConfigurationType.Small)
                    switch (type)
                    {
                        case FontSizeType.LittleLabel:
                            return 9;
                        case FontSizeType.Label:
                            return 11;
                        case FontSizeType.Caption:
                            return 12;
                        case FontSizeType.BigCaption:
                            return 13;
                        default:
                            return 11;
                    }
                if (FontSize == FontSizeConfigurationType.Big)
                    switch (type)
                    {
                        case FontSizeType.LittleLabel:
                            // Only LittleLabel and BigCaption are fixed under UWP Big (21 and 25);
                            // Label, Caption and unknown roles depend on the device's named sizes.
                            return 21;
                        case FontSizeType.Label:
                            // Big on UWP mixes fixed values with named sizes.
                            return Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                        case FontSizeType.Caption:
                            return Device.GetNamedSize(NamedSize.Large, typeof(Label));
                        case FontSizeType.BigCaption:
                            return 25;
                        default:
                            return Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                    }
                if (FontSize == FontSizeConfigurationType.Extreme)
                    switch (type)
                    {
                        case FontSizeType.LittleLabel:
                            return 28;
                        case FontSizeType.Label:
                            return 32;
                        case FontSizeType.Caption:
                            return 33;
                        case FontSizeType.BigCaption:
                            return 34;
                        default:
                            return 32;
                    }
                else
                    switch (type)
                    {
                        // UWP Normal uses only fixed numbers, 18, 22, 23 and 24, so on this
                        // platform the Normal sizes are the same on every device.
                        case FontSizeType.LittleLabel:
                            return 18;
                        case FontSizeType.Label:
                            return 22;
                        case FontSizeType.Caption:
                            return 23;
                        case FontSizeType.BigCaption:
                            return 24;
                        default:
                            return 22;
                    }
            }
            // On a platform other than Android, iOS or UWP every role gets 10.
            return 10;
        }
    }
}
