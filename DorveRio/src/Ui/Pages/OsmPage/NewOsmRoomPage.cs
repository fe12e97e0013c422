/*
 * Shows and edits the list of measurement rooms (osm_room) that belong to one incident. The
 * ListView is filled from the repository, and adding, renaming and deleting all go through a
 * TextInputDialog popup whose callbacks write to the database inside a write transaction.
 * m_OrderNr starts at the repository's room count for the incident and moves with each add and
 * delete. It is used both as the order number of the next room and as the item count shown in the
 * frame header. Rooms with id 0 can be renamed or deleted; rooms with a positive id only get an
 * error alert.
 */
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Common;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using DorveRio.Ui.Dialog;
using System.Linq;

namespace DorveRio.Ui.Pages.OsmPage
{
    public class NewOsmRoomPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Header frame that holds the list and the add button; RenderPage fills it and DisposePage
        /// drops the reference.
        /// </summary>
        TELRIRIXHeaderControlFrame m_OsmRoomListFrame;
        c_incident m_CIncidentObject;
        ListView m_ListView;
        /// <summary>
        /// Running room counter: it sets the order_nr of new rooms and, through SetItemCount, the
        /// count shown in the header.
        /// </summary>
        int m_OrderNr;

        public NewOsmRoomPage(c_incident cincidentObj)
        {
            m_CIncidentObject = cincidentObj;

            m_ListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                ItemTemplate = OsmRoomTemplate.GetOsmRoomListTemplate,
                SeparatorColor = Stylesheet.SeperatorColor,
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true,
                InputTransparent = false,
                IsGroupingEnabled = false
            };

            m_ListView.ItemTapped += ListViewItemTapped;

            // Seeds the counter from the stored room count. With 3 existing rooms, the next added
            // room gets order_nr 4.
            m_OrderNr = RepositoryItem.OsmRoom.GetOsmRoomCount(m_CIncidentObject);

            m_OsmRoomListFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.OsmRoomTitle), null, true);
            m_OsmRoomListFrame.SetShowHideButton();

            RenderTitle(TranslationManager.GetTranslation(TranslationType.OsmRoomTitle));
            RenderToolbar();
            RenderPage();
        }

        #region Methods override Page
        public override void DisposePage()
        {
            m_OsmRoomListFrame = null;
        }
        
        public override void RenderPage()
        {
            // The incident is passed as AdditionalObj, so the search returns only that incident's
            // rooms.
            var osmRooms = RepositoryItem.OsmRoom.Search(new SearchContext
            {
                AdditionalObj = m_CIncidentObject
            });

            m_ListView.ItemsSource = osmRooms;

            //add ListView to Frame with Rowcount and Height
            m_OsmRoomListFrame.AddView(m_ListView, osmRooms.Count());

            //show Frame Component if not clear
            m_OsmRoomListFrame.ShowFrameContent();

            //add HeaderImageGesture
            StackLayout headerImage = m_OsmRoomListFrame.AddHeaderImage("control_add.png", TranslationManager.GetTranslation(TranslationType.New));
            // Tapping the header's add image opens the dialog for a new room.
            headerImage.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => { ShowAddOsmRoom(); })
            });


            Content = new ScrollView { Content = m_OsmRoomListFrame };

        }

        public override void RenderToolbar() { }

        public override void RenderTitle(string title)
        {
            this.Title = title;
        }

        #endregion

        /// <summary>
        /// Uses the ListView's SelectedItem rather than the tapped item from the event args, and
        /// skips the tap when nothing is selected.
        /// </summary>
        async void ListViewItemTapped(object sender, ItemTappedEventArgs e)
        {
            osm_room room_obj = (osm_room)((ListView)sender).SelectedItem;

            if (room_obj != null)
            {
                // Only rooms with id 0 can be edited here; positive ids lead to the error alert
                // below.
                if (room_obj.id == 0)
                {
                    TextInputDialog textInputDialog = new TextInputDialog(room_obj.name, Keyboard.Text, false);
                    textInputDialog.SetTextMaxLength(40);
                    textInputDialog.SetShowDeleteButton();

                    // The popup is pushed before its callbacks are assigned; they run only when
                    // the dialog later calls DoGetText or DoDeleteText.
                    await this.Navigation.PushPopupAsync(textInputDialog);

                    textInputDialog.DoGetText = new System.Action<string>((text) =>
                    {
                        // Text that is unchanged needs no write. Empty text falls through to the
                        // delete branch below.
                        if (!string.IsNullOrEmpty(text) && text != room_obj.name)
                        {
                            // A null result means no clashing room exists for this incident, so
                            // the rename is saved. A match with a positive id shows an alert, and
                            // any other match is ignored.
                            osm_room objOsmRoom = RepositoryItem.OsmRoom.CheckNewOsmRoom(m_CIncidentObject, text);

                            if (objOsmRoom == null)
                            {
                                using (var t = CommonSettings.DbRepository.BeginWrite())
                                {
                                    // The name is changed inside the write transaction, so it is
                                    // persisted when Commit runs.
                                    room_obj.name = text;
                                    t.Commit();
                                }
                            }
                            else if (objOsmRoom.id > 0)
                            {
                                DisplayAlert("Fehler", "Aufmaßort '" + objOsmRoom.name + "' ist schon vorhanden", "Ok");
                            }
                        }
                        else if (string.IsNullOrEmpty(text) && room_obj != null && room_obj.id == 0)
                        {
                            // Clearing the name of an unsaved room is treated as a request to
                            // delete it.
                            DeleteOsmRoom(room_obj);
                        }
                    });

                    textInputDialog.DoDeleteText = new System.Action(() =>
                    {
                        if (room_obj != null)
                        {
                            DeleteOsmRoom(room_obj);
                        }
                    });
                }
                else if (room_obj.id > 0)
                {
                    await DisplayAlert("Fehler", "Aufmaßort wurde synchronisiert und kann nicht geändert werden.", "Ok");
                }
            }
        }

        /// <summary>
        /// Opens an empty dialog, limited to 40 characters, for a new room name. Nothing is saved
        /// if the trimmed text is empty or the name is already taken.
        /// </summary>
        async void ShowAddOsmRoom()
        {
            TextInputDialog textInputDialog = new TextInputDialog(string.Empty, Keyboard.Text, false);
            textInputDialog.SetTextMaxLength(40);

            await this.Navigation.PushPopupAsync(textInputDialog);

            textInputDialog.DoGetText = new System.Action<string>( (text) =>
            {
                // Trimming first means whitespace-only input counts as empty and is not saved.
                text = text.Trim(); //Leerzeichen entfernen

                if (!string.IsNullOrEmpty(text))
                {
                    osm_room objOsmRoom = RepositoryItem.OsmRoom.CheckNewOsmRoom(m_CIncidentObject, text);

                    if (objOsmRoom == null)
                    {
                        using (var t = CommonSettings.DbRepository.BeginWrite())
                        {
                            // The counter goes up before the room is saved, so the new room's
                            // order_nr is one higher than the previous count. The value is cast to
                            // short to fit order_nr.
                            m_OrderNr++;
                            CommonSettings.DbRepository.SaveObj(new osm_room { company_id = m_CIncidentObject.company_id, c_incident_id = m_CIncidentObject, order_nr = (short)m_OrderNr, name = text });
                            t.Commit();
                        }

                        // Updates the header count to the new counter value.
                        m_OsmRoomListFrame.SetItemCount(m_OrderNr);
                    }
                    else if (objOsmRoom.id > 0)
                    {
                        DisplayAlert("Fehler", "Aufmassort '" + objOsmRoom.name + "' ist schon vorhanden", "Ok");
                    }
                }
            });
        }

        /// <summary>
        /// Deletes a room only when no osm_pos entry exists for it; otherwise it shows an error
        /// alert and leaves the room in place.
        /// </summary>
        void DeleteOsmRoom(osm_room room)
        {
            if (OsmPosRepository.GetOsmPos(room) == null)
            {
                using (var t = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.Remove(room);
                    t.Commit();
                }

                // The counter goes down after a delete, so the header count follows the remaining
                // rooms.
                m_OrderNr--;
                m_OsmRoomListFrame.SetItemCount(m_OrderNr);
            }
            else
            {
                DisplayAlert("Fehler", "Aufmaßort kann nicht gelöscht werden.\nFür diesen Aufmaßort wurde bereits Aufmaß erfasst.\nLöschen Sie zuerst die Aufmaß-Erfassung danach können Sie den Aufmaßort löschen.", "Ok");
            }
        }
    }
}
