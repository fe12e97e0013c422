/*
 * Shows one conversation's messages and lets the user add text or photo messages to it. Messages
 * are loaded from the repository into an observable collection that feeds a ListView, which picks
 * incoming or outgoing cells through a template selector. Sending saves the message, appends it to
 * the collection, clears the editor, then syncs. The sync reloads messages into a new collection
 * and re-points the list at it. Tapping a row either opens its photo, offers to delete a message
 * whose id is not positive, or just clears the selection. The page also sets the shared spacer
 * width used by the cells whenever it is resized.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages
{
    public class MainConversationPage : TELRIRIXContentPage
    {
        ListView m_MessagesListView;
        TELRIRIXButton m_Button;
        TELRIRIXEditor m_Editor;
        TELRIRIXFrame m_EditFrame;
        conversation m_conversationObject;
        c_incident m_cIncidentObject;
        ObservableCollection<conversation_message> m_Messages;
        /// <summary>
        /// Raised from OnAppearing when the constructor's last-message-date update reported a
        /// change.
        /// </summary>
        public Action HasUpdateDate;
        /// <summary>
        /// Holds the result of UpdateConversationLastMessageDate; it stays false when the current
        /// user created the conversation.
        /// </summary>
        bool IsUpdate;

        public MainConversationPage(conversation conversationObj, c_incident cIncidentObj = null)
        {
            m_cIncidentObject = cIncidentObj;
            m_conversationObject = conversationObj;
            // The last-message date is updated only for conversations the logged-in user did not
            // create.
            if(conversationObj.creator_user_id != DeviceConfig.LastLoggedUser)
                IsUpdate = ConversationRepository.UpdateConversationLastMessageDate(conversationObj);
            // Messages must be loaded before the ListView is built so that ItemsSource and the
            // CollectionChanged hookup refer to a real collection.
            InitializeMessageObjects();
            m_MessagesListView = new ListView() 
            { 
                ItemTemplate = new ConversationMessageTemplateSelector(), 
                HasUnevenRows = true, 
                SeparatorVisibility = SeparatorVisibility.None, 
                ItemsSource = m_Messages
            };
            m_MessagesListView.ItemSelected += MessagesListView_OnItemSelected;
            m_MessagesListView.ItemTapped += MessagesListView_OnItemTapped;
            // The handler is attached to the collection created just above;
            // InitializeMessageObjects later replaces m_Messages with a new object.
            m_Messages.CollectionChanged += MessagesCollectionChanged;

            if(m_Messages != null && m_Messages.Count() > 0)
            {
                // The initial scroll is posted to the main thread, so it runs after the
                // constructor finishes rather than during it.
                Device.BeginInvokeOnMainThread(() =>
                {
                    m_MessagesListView.ScrollTo(m_Messages.Last(), ScrollToPosition.End, true);
                });
            }

            m_Editor = new TELRIRIXEditor
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Placeholder = "Nachricht",
                Keyboard = Keyboard.Chat,
                AutoSize = EditorAutoSizeOption.TextChanges
            };
            m_Editor.SetBinding(Entry.TextProperty, "OutGoingText");

            m_EditFrame = new TELRIRIXFrame()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 15
            };
            m_EditFrame.Content = m_Editor;

            m_Button = new TELRIRIXButton()
            {
                VerticalOptions = LayoutOptions.End,
                Text = "send"
            };
            m_Button.Clicked += SendNewMessage;

            // With no incident, the null-conditional gives null and the concatenation yields just
            // "Chats - ".
            RenderTitle("Chats - " + cIncidentObj?.number_name);
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
        }

        public override void RenderPage()
        {
            var cameraImg = new Image()
            {
                Source = "control_camera_color.png",
                VerticalOptions = LayoutOptions.End,
                HeightRequest = Fontsheet.DefaultImgHeight + 10,
                WidthRequest = Fontsheet.DefaultImgWidth + 10
            };
            // Tapping the camera icon starts the photo flow in TakeImage.
            cameraImg.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => {
                                                TakeImage();  
                                            })
            });

            var sendImg= new Image()
            {
                Source = "control_chat_send.png",
                VerticalOptions = LayoutOptions.End,
                HeightRequest = Fontsheet.DefaultImgHeight + 10,
                WidthRequest = Fontsheet.DefaultImgWidth + 10
            };
            // The send icon goes through the parameterless overload, which forwards to the
            // event-handler version with null arguments.
            sendImg.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => {
                                                SendNewMessage();
                                            })
            });

            var editLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = 10.0d,
                Spacing = 15.0d,
                Children =
                {
                    m_EditFrame,
                    cameraImg,
                    sendImg
                }
            };

            // The message list takes all remaining height (star row), while the input row sizes to
            // the editor, which grows with its text.
            var main = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,

                RowDefinitions = new RowDefinitionCollection()
                    {
                        new RowDefinition{Height = new GridLength(1,GridUnitType.Star)},
                        new RowDefinition{Height = new GridLength(1,GridUnitType.Auto)},
                    },
                Children =
                    {
                        {m_MessagesListView,0,0 },
                        {editLayout,0,1 },
                    },
            };

            // The footer is placed below the grid in an outer stack.
            var stackLayoutMain = new StackLayout()
            {
                Children = {
                    main,
                    PageFooter.GetHomePageFooter()
                }
            };
            Content = stackLayoutMain;
        }

        public override void RenderToolbar()
        {
        }

        /// <summary>
        /// This runs on every size allocation, so the shared width tracks rotation and resizing;
        /// only cells created afterwards pick up the new value.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (Device.Idiom == TargetIdiom.Phone || Device.Idiom == TargetIdiom.TV)
            {
                ContentDimension.OneThreeWidth = 40;
            }
            else
            {
                // On tablets and desktops the spacer is a third of the page; for example, a width
                // of 1200 gives 400.
                ContentDimension.OneThreeWidth = width / 3;
            }
        }

        async void ShowRightPopPage()
        {
            TELRIRIXRightPopupPage popuPage = new TELRIRIXRightPopupPage();
            // The popup is pushed through the popup plugin's navigation extension.
            await Navigation.PushPopupAsync(popuPage);
        }

        /// <summary>
        /// Any add or remove scrolls to the newest message; the early return avoids indexing
        /// position -1 when the list becomes empty.
        /// </summary>
        void MessagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (m_Messages.Count == 0)
                return;
            var last = m_Messages[m_Messages.Count - 1];
            m_MessagesListView.ScrollTo(last, ScrollToPosition.End, true);
        }

        void MessagesListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection stops the row from staying highlighted, so tapping the same
            // row again still raises ItemTapped.
            m_MessagesListView.SelectedItem = null;
        }

        /// <summary>
        /// There are three cases: an attachment whose file exists opens the photo viewer, a message
        /// with a non-positive id can be deleted after confirmation, and anything else just clears
        /// the selection.
        /// </summary>
        async void MessagesListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var msg = (conversation_message)e.Item;
            if (msg != null && msg.has_attachement && DependencyService.Get<INativeFunctions>().FileExists(msg.full_file_name))
            {
                var photoCarousel_page = new PhotoCarouselViewPage(msg.file_ref_id);
                PushPage(photoCarousel_page);
                // OnDelete runs later, when the viewer deletes the photo. It removes the file from
                // disk first, then drops the file record, the file reference and, where needed,
                // the message, all in one write transaction.
                photoCarousel_page.OnDelete = (fileRefObj) => {
                    string dorveRioPath = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, fileRefObj.file_id.filename);
                    DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(dorveRioPath, true);
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        //file image
                        CommonSettings.DbRepository.Remove(fileRefObj.file_id);
                        //file ref
                        CommonSettings.DbRepository.Remove(fileRefObj);
                        // A single space is the placeholder TakeImage stores for photo-only
                        // messages. Such a message has nothing left once its photo goes, so it is
                        // removed; otherwise only the link to the file is cleared.
                        if (msg.message_text == " ")
                        {
                            m_Messages.Remove(msg);
                            CommonSettings.DbRepository.Remove(msg);
                        }
                        else
                        {
                            msg.file_ref_id = null;
                        }
                        transaction.Commit();
                    }
                };
                return;
            }            
            else if (msg.id <= 0)
            {
                // The message is deleted only when the user answers yes; the collection removal
                // also triggers the scroll handler.
                if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.InfMessage), TranslationManager.GetTranslation(TranslationType.WarnMessageCancel),TranslationManager.GetTranslation(TranslationType.Yes),TranslationManager.GetTranslation(TranslationType.No)))
                {
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        m_Messages.Remove(msg);
                        CommonSettings.DbRepository.Remove(msg);
                        transaction.Commit();
                    }

                }
            }
            else
            {
                m_MessagesListView.SelectedItem = null;
            }
        }

        /// <summary>
        /// Takes a photo, then stores a message linked to the file reference that the repository
        /// finds for the photo's GuId.
        /// </summary>
        async void TakeImage()
        {
            var nowDate = DateTime.Now;
            string suffix = ".png";
            // Android photos get .jpg and every other platform .png.
            if (CommonSettings.IsAndroid)
                suffix = ".jpg";
            // The name uses the local time, day_month_year-hourminute; hh is the 12-hour hour.
            var filename = nowDate.ToLocalTime().ToString("dd'_'MM'_'yyyy'-'hhmm");
            FileRefObject fileRefObj = await TakePhotoProvider.TakePhoto(this, filename, suffix);
            // A null result from TakePhoto ends the flow without creating a message.
            if (fileRefObj == null) return;
            string msgText = m_Editor.Text;
            // An empty editor is replaced by a single space, which marks the message as photo-only
            // for the delete logic in OnItemTapped.
            if (string.IsNullOrEmpty(msgText))
                msgText = " ";
            conversation_message msg = new conversation_message()
            {
                message_text = msgText,
                create_date = DateTime.Now,
                conversation_id = m_conversationObject
            };

            var existgFileRef = FileRefRepository.FindFileRefByFileName(fileRefObj.GuId);
            // If no file reference is found for the GuId, nothing is saved and the editor text is
            // kept.
            if (existgFileRef != null)
            {
                msg.file_ref_id = existgFileRef;
                var repo = CommonSettings.DbRepository;
                using (var transaction = repo.BeginWrite())
                {
                    repo.SaveObj(msg);
                    transaction.Commit();
                }
                m_Messages.Add(msg);
                m_Editor.Text = "";
                SyncConversationMsg();
            }
        }

        void SendNewMessage()
        {
            SendNewMessage(null, null);
        }

        void SendNewMessage(object sender, EventArgs arg)
        {
            var text = m_Editor.Text;
            // Only null or empty text is ignored; whitespace-only text is still sent.
            if (string.IsNullOrEmpty(text)) return;

            // Create the message
            conversation_message msg = new conversation_message()
            {
                message_text = text,
                create_date = DateTime.Now,
                conversation_id = m_conversationObject
            };
            // The message is stored through the repository before being shown, and the Add then
            // scrolls the list to it.
            ConversationMessageRepository.SaveObject(m_conversationObject, msg);
            m_Messages.Add(msg);

            m_Editor.Text = "";
            SyncConversationMsg();
        }

        /// <summary>
        /// Runs the data sync, then reloads messages from the repository. Any exception is only
        /// written to the error journal, and the error string from SyncConversation is not
        /// inspected.
        /// </summary>
        void SyncConversationMsg()
        {
            var dataSyn = new Sync.DataSynchronizer();
            try
            {
                string Err = null;
                dataSyn.SyncConversation(out Err);
                InitializeMessageObjects();
                // Reassignment is needed because InitializeMessageObjects builds a new collection,
                // not a refill of the old one.
                m_MessagesListView.ItemsSource = m_Messages;
            }
            catch (Exception exp)
            {
                SaveErrorJournal.SaveError(exp.Message);
            }
        }

        void InitializeMessageObjects()
        {
            var messages = ConversationMessageRepository.GetConversationMessage(m_conversationObject);
            // Each call replaces m_Messages with a fresh observable collection built from the
            // repository query.
            m_Messages = Utils.GetObservableCollection<conversation_message>(messages);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The event is posted to the main thread and fires on every appearance while IsUpdate
            // is true.
            Device.BeginInvokeOnMainThread(new Action (() => {
                          if(IsUpdate)
                              HasUpdateDate?.Invoke();}));
        }
    }
}
