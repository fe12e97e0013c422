/*
 * Slides popup content in from the right and back out over 300 ms each way, running alongside the
 * base move animation. Preparing hides the page and records the content's current X and Y
 * translation. Appearing shows the page and translates the content back to those recorded values.
 * Disappearing moves the content to the left offset computed by the base class while keeping the
 * recorded Y. Disposing makes the page visible again. Preparing has to run before Appearing, since
 * only Preparing fills the stored offsets.
 */
using System;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;

namespace DorveRio.Ui.Extensions
{
    class UserAnimation : MoveAnimation
    {
        double _defaultTranslationY;
        double _defaultTranslationX;

        public UserAnimation()
        {
            // Both directions use the same 300 ms duration.
            DurationIn = DurationOut = 300;

            EasingIn = Easing.SinOut;
            EasingOut = Easing.SinIn;

            this.PositionIn = MoveAnimationOptions.Right;
            this.PositionOut = MoveAnimationOptions.Right;
        }

        public override void Preparing(View content, PopupPage page)
        {
            base.Preparing(content, page);

            // The page stays hidden until Appearing sets it visible again.
            page.IsVisible = false;

            if (content == null)
                return;

            // Remembers the offsets; Appearing slides back to them and Disposing puts the
            // vertical one back.
            _defaultTranslationY = content.TranslationY;            
            _defaultTranslationX = content.TranslationX;
        }

        public override void Disposing(View content, PopupPage page)
        {
            base.Disposing(content, page);

            // Undoes the hiding done in Preparing once the popup is gone.
            page.IsVisible = true;

            if (content == null)
                return;

            content.TranslationY = _defaultTranslationY;

        }

        public override async System.Threading.Tasks.Task Appearing(View content, PopupPage page)
        {
            var tasks = new System.Collections.Generic.List<System.Threading.Tasks.Task>();

            tasks.Add(base.Appearing(content, page));

            if (content != null)
            {
                base.GetTopOffset(content, page);
                base.GetLeftOffset(content, page);

                // Slides the content back to the offsets recorded in Preparing, running at the
                // same time as the base animation.
                tasks.Add(content.TranslateTo(_defaultTranslationX, _defaultTranslationY, DurationIn, EasingIn));
            }

            //set page visible
            page.IsVisible = true;

            // Completes only after both the base animation and the slide have finished.
            await System.Threading.Tasks.Task.WhenAll(tasks);
        }

        public override async System.Threading.Tasks.Task Disappearing(View content, PopupPage page)
        {
            var tasks = new System.Collections.Generic.List<System.Threading.Tasks.Task>();

            tasks.Add(base.Disappearing(content, page));

            if (content != null)
            {
                // The stored vertical value is kept and used as the Y target.
                base.GetTopOffset(content, page);
                // The X target for the slide-out comes from the base class, computed from the
                // current content and page.
                var leftOffset = base.GetLeftOffset(content, page);

                tasks.Add(content.TranslateTo(leftOffset, _defaultTranslationY, DurationOut, EasingOut));
            }

            await System.Threading.Tasks.Task.WhenAll(tasks);
        }
    }
}
