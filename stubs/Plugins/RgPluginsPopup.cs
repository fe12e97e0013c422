// Stand-in for the NuGet package Rg.Plugins.Popup (not served here).
// Popups form one global stack above the current page: a push hangs the popup under the app's
// main page, runs its OnAppearing and returns at once (the popup stays open until it is popped);
// a pop runs OnDisappearing. The screen shows PopupNavigation.Instance.PopupStack on top of the
// page. The animations keep their settings, but nothing is moved on a text screen, so push and
// pop do not play them.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// Popups are shown by the screen, which needs no activity or saved state.
        /// </summary>
        public static void Init(object context, object bundle)
        {
        }
    }
}

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Bottom
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation
    {
        void Preparing(View content, PopupPage page);
        void Disposing(View content, PopupPage page);
        Task Appearing(View content, PopupPage page);
        Task Disappearing(View content, PopupPage page);
    }

    public abstract class BaseAnimation : IPopupAnimation
    {
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;

        public abstract void Preparing(View content, PopupPage page);
        public abstract void Disposing(View content, PopupPage page);
        public abstract Task Appearing(View content, PopupPage page);
        public abstract Task Disappearing(View content, PopupPage page);

        /// <summary>
        /// Distance that moves the content fully below the page.
        /// </summary>
        protected int GetTopOffset(View content, Page page)
        {
            return (int)((content.Height + page.Height) / 2);
        }

        /// <summary>
        /// Distance that moves the content fully beside the page.
        /// </summary>
        protected int GetLeftOffset(View content, Page page)
        {
            return (int)((content.Width + page.Width) / 2);
        }
    }

    public class MoveAnimation : BaseAnimation
    {
        public Enums.MoveAnimationOptions PositionIn { get; set; }
        public Enums.MoveAnimationOptions PositionOut { get; set; }

        public override void Preparing(View content, PopupPage page)
        {
        }

        public override void Disposing(View content, PopupPage page)
        {
        }

        /// <summary>
        /// Slides the content from its PositionIn side to its place.
        /// </summary>
        public override Task Appearing(View content, PopupPage page)
        {
            if (content == null)
                return Task.CompletedTask;
            content.TranslationX = OffsetX(PositionIn, content, page);
            content.TranslationY = OffsetY(PositionIn, content, page);
            return content.TranslateTo(0, 0, DurationIn, EasingIn);
        }

        /// <summary>
        /// Slides the content out to its PositionOut side.
        /// </summary>
        public override Task Disappearing(View content, PopupPage page)
        {
            if (content == null)
                return Task.CompletedTask;
            return content.TranslateTo(OffsetX(PositionOut, content, page), OffsetY(PositionOut, content, page), DurationOut, EasingOut);
        }

        double OffsetX(Enums.MoveAnimationOptions position, View content, Page page)
        {
            switch (position)
            {
                case Enums.MoveAnimationOptions.Left: return -GetLeftOffset(content, page);
                case Enums.MoveAnimationOptions.Right: return GetLeftOffset(content, page);
                default: return 0;
            }
        }

        double OffsetY(Enums.MoveAnimationOptions position, View content, Page page)
        {
            switch (position)
            {
                case Enums.MoveAnimationOptions.Bottom: return GetTopOffset(content, page);
                default: return 0;
            }
        }
    }

    public class ScaleAnimation : MoveAnimation
    {
        public double ScaleIn { get; set; } = 0.8;
        public double ScaleOut { get; set; } = 0.8;

        public override Task Appearing(View content, PopupPage page)
        {
            if (content == null)
                return Task.CompletedTask;
            content.Scale = ScaleIn;
            return Task.WhenAll(base.Appearing(content, page), content.ScaleTo(1, DurationIn, EasingIn));
        }

        public override Task Disappearing(View content, PopupPage page)
        {
            if (content == null)
                return Task.CompletedTask;
            return Task.WhenAll(base.Disappearing(content, page), content.ScaleTo(ScaleOut, DurationOut, EasingOut));
        }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public IPopupAnimation Animation { get; set; } = new ScaleAnimation();
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
        public bool HasSystemPadding { get; set; } = true;

        /// <summary>
        /// Returns whether a tap on the background may close the popup.
        /// </summary>
        protected virtual bool OnBackgroundClicked()
        {
            return CloseWhenBackgroundIsClicked;
        }

        /// <summary>
        /// A tap on the screen outside the popup: the popup closes when it agrees to.
        /// </summary>
        public Task SendBackgroundClick()
        {
            if (OnBackgroundClicked() && CloseWhenBackgroundIsClicked)
                return PopupNavigation.Instance.RemovePageAsync(this);
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> m_Stack = new List<PopupPage>();

        /// <summary>
        /// The open popups, bottom first; the last one is shown on top.
        /// </summary>
        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (m_Stack)
                    return m_Stack.ToArray();
            }
        }

        /// <summary>
        /// Shows the popup and returns without waiting for it to close. A popup that is already
        /// open stays where it is.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (m_Stack)
            {
                if (m_Stack.Contains(page))
                    return Task.CompletedTask;
                m_Stack.Add(page);
            }
            if (Application.Current?.MainPage != null)
                page.Parent = Application.Current.MainPage;
            page.SendAppearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the top popup; with none open nothing happens.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            PopupPage page = null;
            lock (m_Stack)
            {
                if (m_Stack.Count > 0)
                {
                    page = m_Stack[m_Stack.Count - 1];
                    m_Stack.RemoveAt(m_Stack.Count - 1);
                }
            }
            page?.SendDisappearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes every open popup, the top one first.
        /// </summary>
        public Task PopAllAsync(bool animate = true)
        {
            PopupPage[] pages;
            lock (m_Stack)
            {
                pages = m_Stack.ToArray();
                m_Stack.Clear();
            }
            for (int i = pages.Length - 1; i >= 0; i--)
                pages[i].SendDisappearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the given popup wherever it is in the stack; a closed one is left alone.
        /// </summary>
        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            bool removed;
            lock (m_Stack)
                removed = m_Stack.Remove(page);
            if (removed)
                page.SendDisappearing();
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }

        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAsync(animate);
        }

        public static Task PopAllPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAllAsync(animate);
        }
    }
}
