// Stand-in for the NuGet package Xam.Plugin.TabBadge (namespace Plugin.Badge.Abstractions, not
// served here).
// TabBadge holds the attached properties a tab's page carries for its badge (the screen reads them
// for the tab title); Badge is a small frame showing a text.
using Xamarin.Forms;

namespace Plugin.Badge.Abstractions
{
    public static class TabBadge
    {
        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(TabBadge), default(string));

        public static readonly BindableProperty BadgeColorProperty =
            BindableProperty.CreateAttached("BadgeColor", typeof(Color), typeof(TabBadge), Color.Default);

        public static string GetBadgeText(BindableObject view) => (string)view.GetValue(BadgeTextProperty);
        public static Color GetBadgeColor(BindableObject view) => (Color)view.GetValue(BadgeColorProperty);
    }

    public class Badge : Frame
    {
        readonly Label m_Label = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };

        public Badge()
        {
            Padding = new Thickness(4, 1);
            CornerRadius = 8;
            Content = m_Label;
        }

        public string BadgeText
        {
            get => m_Label.Text;
            set => m_Label.Text = value;
        }

        public Color BadgeTextColor
        {
            get => m_Label.TextColor;
            set => m_Label.TextColor = value;
        }
    }
}
