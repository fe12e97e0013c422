/*
 * A padded block holding a small caption above a multi-line text editor, with helpers to read,
 * write, resize, hide and disable the editor.
 */
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component {
   public class TELRIRIXEditorLayout : StackLayout {
        TELRIRIXEditor m_Editor;

        public TELRIRIXEditorLayout(string description, int layoutHeightRequest = 120) {
            // A positive height fixes the block size, 120 by default; zero or a negative value
            // lets the block grow vertically instead.
            if (layoutHeightRequest > 0) {
                HeightRequest = layoutHeightRequest;
            } else {
                VerticalOptions = LayoutOptions.FillAndExpand;
            }

            var internLayout = new StackLayout() {
                Spacing = 1,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    new TELRIRIXLabel(description, false, false){
                        HeightRequest = 22
                    },
                    (m_Editor = new TELRIRIXEditor() {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Keyboard = Keyboard.Text
                    })
                }
            };

            // Only iOS gets the shared component background colour here; other platforms keep the
            // default.
            if (CommonSettings.IsIOS) {
                BackgroundColor = Stylesheet.IOSComponentBGColor;
            }

            Spacing = 0;
            Padding = new Thickness(15, 5, 12, 8);
            Children.Add(internLayout);
        }

        public void SetEditorHeight(int height) {
            m_Editor.HeightRequest = height;
        }

        public void SetEditorText(string txt) {
            m_Editor.Text = txt;
        }

        public string GetEditorText() {
            return m_Editor.Text;
        }

        public void SetLayoutInVisible() {
            this.IsVisible = false;
        }

        /// <summary>
        /// With no argument this disables both the editor and the block; pass true to re-enable
        /// them.
        /// </summary>
        public void SetToUnEnabled(bool isEnable = false) {
            m_Editor.IsEnabled = isEnable;
            this.IsEnabled = isEnable;
        }
    }
}
