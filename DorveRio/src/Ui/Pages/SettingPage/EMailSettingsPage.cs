/*
 * Shows the four stored e-mail sending settings (sender address, SMTP server, user name and
 * password) in titled frames, and edits each one through a text-input popup. The constructor
 * creates the views, then RenderPage fills them from DeviceConfig and wires a tap on each frame to
 * OnTapEntryObject, passing the inner view rather than the frame. OnTapEntryObject picks the field
 * by comparing that view with the four fields. The popup's callback writes the new text to the
 * view and straight back to DeviceConfig, so there is no separate save step.
 */
using System;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.SettingPage
{
    public class EMAilSettingsPage : TELRIRIXContentPage
    {


        /// <summary>
        /// The three text settings are labels rather than entries, so they can't be typed into; a
        /// tap on their frame, which opens the popup, is the only way to change them.
        /// </summary>
        TELRIRIXLabel m_SenderEntry;
        TELRIRIXLabel m_SMTPServerEntry;
        TELRIRIXLabel m_UserNameEntry;
        TELRIRIXEntry m_PasswordEntry;

        public EMAilSettingsPage()
        {
          

            m_SenderEntry = new TELRIRIXLabel("",false,false);
            m_SMTPServerEntry = new TELRIRIXLabel("",false,false);
            m_UserNameEntry = new TELRIRIXLabel("",false,false);
            // IsEnabled=false stops direct typing into the entry, so the value changes only
            // through the popup; IsPassword masks the text loaded from DeviceConfig.
            m_PasswordEntry = new TELRIRIXEntry { IsPassword = true,HorizontalOptions = LayoutOptions.FillAndExpand,IsEnabled=false};
      
            // The fields must exist before RenderPage runs, because it sets their Text and adds
            // them to frames.
            RenderTitle("E-Mail Versandeinstellungen");
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
           
        }

        public override void RenderPage()
        {
            
            // Values are read from DeviceConfig once, when the page is built; later edits update
            // these same view objects, so the new value shows without rebuilding.
            m_SenderEntry.Text = DeviceConfig.EMailSenderAddress;
            var senderFrame = new TELRIRIXTitleFrame("Absender-Adresse", TranslationManager.GetTranslation(TranslationType.Edit), "");
            senderFrame.AddView(m_SenderEntry);
            senderFrame.AddEmptyLine();
            // The lambda captures the field, not the frame, so OnTapEntryObject receives the view
            // whose type and identity select the branch.
            senderFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
            
                Command = new Command(() => OnTapEntryObject(m_SenderEntry))
            });
            
            
            m_SMTPServerEntry.Text = DeviceConfig.EMailSMTPServer;
            var serverFrame = new TELRIRIXTitleFrame("SMTP-Server", TranslationManager.GetTranslation(TranslationType.Edit), "");
            serverFrame.AddView(m_SMTPServerEntry);
            serverFrame.AddEmptyLine();
            serverFrame.GestureRecognizers.Add(new TapGestureRecognizer
            
            {
                
                Command = new Command(() => OnTapEntryObject(m_SMTPServerEntry))
            });
            
            m_UserNameEntry.Text = DeviceConfig.EMailUserName;
            var nameFrame = new TELRIRIXTitleFrame("Benutzername", TranslationManager.GetTranslation(TranslationType.Edit), "");
            nameFrame.AddView(m_UserNameEntry);
            nameFrame.AddEmptyLine();
            nameFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
           
                Command = new Command(() => OnTapEntryObject(m_UserNameEntry))
            });




            m_PasswordEntry.Text = DeviceConfig.EMailSenderPassword;
            var passwordFrame = new TELRIRIXTitleFrame("Passwort", TranslationManager.GetTranslation(TranslationType.Edit), "") ;
            passwordFrame.AddView(m_PasswordEntry);
            passwordFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
            
                Command = new Command(() => OnTapEntryObject(m_PasswordEntry))
            });

            StackLayout stckMargin = new StackLayout
            {
                Spacing = 10,
                Children = { senderFrame,serverFrame,nameFrame,passwordFrame}
                
            };


            Content = new ScrollView
            {


                Content = stckMargin,
            };
        }

        public override void RenderToolbar()
        {
         
        }



        /// <summary>
        /// Edits one field through a popup. The sender is the view itself, not the frame, and its
        /// runtime type picks the branch: any TELRIRIXLabel is treated as one of the three text fields,
        /// and an TELRIRIXEntry is treated as the password.
        /// </summary>
        async void OnTapEntryObject(Object sender)
        {
            
            TELRIRIXLabel label_obj = sender as TELRIRIXLabel;
            if (label_obj != null)
            {
                var strValue = label_obj.Text;
                // The base title gets a suffix chosen by field identity. For example, tapping the
                // server frame gives "E-Mail Einstellung - SMTP-Server", while a label that is
                // none of the three keeps the bare title.
                var dialogTitle = "E-Mail Einstellung";

                if(label_obj == m_SenderEntry)
                {
                    dialogTitle += " - Absender-Adresse";
                }
                else if(label_obj == m_SMTPServerEntry)
                {
                    dialogTitle += " - SMTP-Server";
                }
                else if(label_obj == m_UserNameEntry)
                {
                    dialogTitle += " - Benutzername";
                }
                var dialog = new TextInputDialog(strValue, Keyboard.Text);
                dialog.SetInfoText(dialogTitle);
                await Navigation.PushPopupAsync(dialog);
                // The callback sets the text on the view, then stores it in the DeviceConfig
                // property for the same field; nothing checks the text, so an empty string is
                // stored as it is.
                dialog.DoGetText = new Action<string>( _text => {


                    label_obj.Text = _text;

                    if(label_obj == m_SenderEntry)
                    {
                        DeviceConfig.EMailSenderAddress = _text;
                    }
                    else if(label_obj == m_SMTPServerEntry)
                    {
                        DeviceConfig.EMailSMTPServer = _text;
                    }
                    else if(label_obj == m_UserNameEntry)
                    {
                        DeviceConfig.EMailUserName = _text;
                    }

                });


            }

            else
            {

                TELRIRIXEntry entry_obj = sender as TELRIRIXEntry;
                if (entry_obj != null)
                {

                    var strValue = entry_obj.Text;


                    var dialog = new TextInputDialog(strValue, Keyboard.Text);
                    dialog.SetInfoText("E-Mail Einstellung - Passwort");
                    await Navigation.PushPopupAsync(dialog);
                    // Only the password can reach this branch, so the callback writes straight to
                    // EMailSenderPassword without an identity check.
                    dialog.DoGetText = new Action<string>(_text => {


                        entry_obj.Text = _text;
                        DeviceConfig.EMailSenderPassword = _text;
                    });

                }
            }


        }
    }
}
