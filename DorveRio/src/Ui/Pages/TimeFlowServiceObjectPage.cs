/*
 * Shows one incident's measurement points beside an editor for the time-flow value of whichever
 * point is tapped, and provides a grid that lists saved time-flow measures. Tapping a list row
 * stores that point as the BindingContext of m_NewValue, and every later edit handler reads the
 * current point from there. Edits made through text dialogs or the device picker first make sure
 * the time flow is persisted, then find or create its measure record and write it inside a
 * repository write transaction. m_DictKeysValues caches the measure record found or created for
 * each point. When the page disappears, the possibly replaced time flow is handed back through
 * OnPageClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Objects;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;


namespace DorveRio.Ui.Pages
{
    /// <summary>
    /// Split page: a list of incident measurement points on the left, and on the right the old
    /// value, new value, unit, note and device of the selected point.
    /// </summary>
    public class TimeFlowServiceObjectPage : TELRIRIXContentPage
    {
        // In and Out
        time_flow m_TimeFlowObject;
        /// <summary>
        /// Called from OnDisappearing with the current time flow, which may be a newly created one
        /// rather than the instance passed to the constructor.
        /// </summary>
        public Action<time_flow> OnPageClose;

        /// <summary>
        /// Wraps m_ListView; OnSizeAllocated sets its width request.
        /// </summary>
        ScrollView m_LeftScrollView;
        /// <summary>
        /// Right-hand column holding the old value label, a separator and the four editable rows,
        /// in that order.
        /// </summary>
        StackLayout m_RightLayout;
        ListView m_ListView;

        /// <summary>
        /// Tappable row whose left label text doubles as the marker that routes an edit to the
        /// value field in OnTapGestureRecognizer.
        /// </summary>
        TELRIRIXRightButtonLayout m_NewValue;
        /// <summary>
        /// Shows the point's own value and has no tap handler, so it is display only.
        /// </summary>
        TELRIRIXRightButtonLayout m_OldValue;
        /// <summary>
        /// Tappable row; its left label text selects the unit field when an edit is saved.
        /// </summary>
        TELRIRIXRightButtonLayout m_Unit;
        /// <summary>
        /// Tappable row; its left label text selects the note field when an edit is saved.
        /// </summary>
        TELRIRIXRightButtonLayout m_NoteLabel;
        /// <summary>
        /// Picker for the device; a change goes through OnDeviceLabelChange and is saved
        /// immediately.
        /// </summary>
        TELRIRIXSelectListObjectLayout<service_object_device> m_DeviceLabel;

        /// <summary>
        /// Source for the left list; it is bound to the ListView as is in ListviewOpen.
        /// </summary>
        IQueryable<c_incident_service_object_measure> m_ObjectList;
        /// <summary>
        /// Maps each point to its time-flow measure record, so repeated edits of one point reuse
        /// that record instead of querying or creating it again.
        /// </summary>
        Dictionary<c_incident_service_object_measure, time_flow_service_object_measure> m_DictKeysValues;

        /// <summary>
        /// Builds all child views before RenderPage runs, because RenderPage places
        /// m_LeftScrollView and m_RightLayout into the page content.
        /// </summary>
        public TimeFlowServiceObjectPage(time_flow timeFlowObj, IQueryable<c_incident_service_object_measure> objList)
        {
            m_TimeFlowObject = timeFlowObj;
            m_ObjectList = objList;

            // Left
            m_DictKeysValues = new Dictionary<c_incident_service_object_measure, time_flow_service_object_measure>();
            // Shared label column width for all right-hand rows, kept 60 narrower than the default
            // left width so the rows fit in the reduced right column.
            int leftwidth = Fontsheet.DefaultLeftWidth - 60;

            m_OldValue = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeOldValue), "");
            m_OldValue.SetLeftWidthRequest(leftwidth);
            m_NewValue = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeNewValue), "", true);
            m_NewValue.SetLeftWidthRequest(leftwidth);
            // Each editable row passes itself to OnTapGestureRecognizer, which uses the row's left
            // label to decide which field is written.
            m_NewValue.GestureRecognizers.Add(new TapGestureRecognizer
            {
                // Tap gesture recognizer
                Command = new Command(() =>
                {
                    OnTapGestureRecognizer(m_NewValue);
                })
            });
            m_Unit = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeUnit), "", true);
            m_Unit.SetLeftWidthRequest(leftwidth);
            m_Unit.GestureRecognizers.Add(new TapGestureRecognizer
            {
                // Tap gesture recognizer
                Command = new Command(() =>
                {
                    OnTapGestureRecognizer(m_Unit);
                })
            });
            m_NoteLabel = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeNote), "", true);
            m_NoteLabel.SetLeftWidthRequest(leftwidth);
            m_NoteLabel.GestureRecognizers.Add(new TapGestureRecognizer
            {
                // Tap gesture recognizer
                Command = new Command(() =>
                {
                    OnTapGestureRecognizer(m_NoteLabel);
                })
            });
            // The device row takes no tap gesture; its selection callback is wired through
            // OnRightLabelChanged instead.
            m_DeviceLabel = new TELRIRIXSelectListObjectLayout<service_object_device>(TranslationManager.GetTranslation(TranslationType.ServiceObjectDeviceF), "", "", true);
            m_DeviceLabel.SetLeftWidthRequest(leftwidth);
            m_DeviceLabel.OnRightLabelChanged = OnDeviceLabelChange;
            // Configures the device picker's item list; each entry binds its label to the device
            // name under an "Item." path, and the incident's service object is passed along, or
            // null when the incident is null.
            m_DeviceLabel.SetSelectListPageInfo(RepositoryItem.ServiceObjectDevice, new DataTemplate(() =>
            {
                TELRIRIXLabel labelName = new TELRIRIXLabel("");
                labelName.SetBinding(Label.TextProperty, "Item." + ServiceObjectDevice.Name.FieldName);
                labelName.VerticalOptions = LayoutOptions.CenterAndExpand;
                var viewcell = new ViewCell
                {
                    View = DataLayoutProvider.CreateHorizontalLayout(labelName)
                };
                return viewcell;
            }), m_TimeFlowObject.c_incident_id?.service_object_id);

            m_RightLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 10,
                Spacing = 5,
                Children =
                {
                    m_OldValue,
                    DataLayoutProvider.GetViewLineSeperator(),
                    m_NewValue,
                    m_Unit,
                    m_NoteLabel,
                    m_DeviceLabel
                }
            };

            // RecycleElement reuses cells while scrolling, so each cell takes its text only from
            // its binding to the point's name.
            m_ListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorColor = Stylesheet.SeperatorColor,
                InputTransparent = false,
                HasUnevenRows = true,
                IsGroupingEnabled = false,
                ItemTemplate = new DataTemplate(() =>
                {
                    TELRIRIXLabel labelName = new TELRIRIXLabel("");
                    labelName.SetBinding(Label.TextProperty, ServiceObject.Name.FieldName);
                    labelName.VerticalOptions = LayoutOptions.CenterAndExpand;

                    var viewcell = new ViewCell
                    {
                        View = DataLayoutProvider.CreateHorizontalLayout(labelName)
                    };
                    return viewcell;
                })
            };
            // Row taps load the tapped point into the right-hand column.
            m_ListView.ItemTapped += OnServiceObjectListviewTapped;
            m_LeftScrollView = new ScrollView
            {
                Content = m_ListView
            };

            // Title, toolbar and content are rendered in this order once every field has been
            // assigned.
            RenderTitle(TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimes_Title));
            RenderToolbar();
            RenderPage();
        }

        // Disposal of the page wenn neccessary!
        public override void DisposePage()
        { 
        }

        /// <summary>
        /// Binds the list, then builds a header with the measurement point and its note above the
        /// horizontal list/detail split.
        /// </summary>
        public override void RenderPage()
        {
            ListviewOpen();

            TELRIRIXEditorLayout mEditor = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.AddNote), 100);
            mEditor.SetEditorHeight(90);
            mEditor.SetToUnEnabled(false);
            // Reads the incident's service object directly; the caption stays empty and the editor
            // keeps its default text when the service object is null.
            var tempServObj = m_TimeFlowObject.c_incident_id.service_object_id;
            string tfServiceObj = "";
            if (tempServObj != null)
            {
                // The caption is the number and name joined by a space, for example number "12"
                // and name "Pump" give "12 Pump".
                tfServiceObj = tempServObj.number + " " + tempServObj.name;
                mEditor.SetEditorText(tempServObj.note);
            }

            var content = new StackLayout
            {
                Padding = 10,
                Spacing = 10,
                Children =
                {
                    new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.MeasurePoint), tfServiceObj),
                    mEditor,
                    DataLayoutProvider.GetViewLineSeperator(),
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Padding = 10,
                        Spacing = 5,
                        Children =
                        {
                            m_LeftScrollView,
                            DataLayoutProvider.GetVerticalLineSeperator(),
                            m_RightLayout
                        }
                    }
                }
            };

            Content = content;
        }
        
        /// <summary>
        /// Adds no toolbar items to this page.
        /// </summary>
        public override void RenderToolbar()
        {
        }

        /// <summary>
        /// Resizes the left list on every layout pass so the split follows the orientation.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            var leftWidth = width;
            // Portrait gives the list two fifths of the width and landscape gives it half. For
            // example, 500x800 gives 200 and 800x500 gives 400, and 10 is then subtracted for
            // padding, giving 190 and 390.
            if (height > width)
            {
                leftWidth = 2 * width / 5;
            }
            else
            {
                leftWidth = width / 2;
            }

            m_LeftScrollView.WidthRequest = leftWidth - 10;
        }

        /// <summary>
        /// Assigns the point query as the list source; any exception thrown while binding is
        /// written to the error journal by its message only, and the list is left as it was.
        /// </summary>
        private void ListviewOpen()
        {
            try
            {
                m_ListView.ItemsSource = m_ObjectList;
            }
            catch (Exception ex)
            {
                SaveErrorJournal.SaveError(ex.Message);
            }
        }

        /// <summary>
        /// Looks only in the local cache and never queries the repository; it returns null for a
        /// point that has not been loaded or created yet.
        /// </summary>
        private time_flow_service_object_measure FindTimeFlowServiceObjectMeasure(c_incident_service_object_measure sobjmesure)
        {
            if (m_DictKeysValues.ContainsKey(sobjmesure))
                return m_DictKeysValues[sobjmesure];
            return null;
        }

        /// <summary>
        /// Resolves a measure record in three steps: the cache first, then the repository for this
        /// time flow and point, and finally, only when withNew is true, a new unsaved record. Any
        /// record found or created is cached, and when withNew is false and nothing exists the
        /// result is null.
        /// </summary>
        private time_flow_service_object_measure FindOrCreateTimeFlowServiceObjectMeasure(c_incident_service_object_measure serviceObjMeasure, bool withNew)
        {
            if (m_DictKeysValues.ContainsKey(serviceObjMeasure))
                return m_DictKeysValues[serviceObjMeasure];

            var tfServObjMeasure = TimeFlowServiceObjectMeasureRepository.FindServiceObjectMeasureValue(m_TimeFlowObject, serviceObjMeasure);
            if (tfServObjMeasure != null)
            {
                m_DictKeysValues.Add(serviceObjMeasure, tfServObjMeasure);
            }
            else
            {
                if (withNew)
                {
                    // A new record starts as a copy of the point's device, maintenance link, sort
                    // order, name, value, unit and note, tied to the current time flow; the caller
                    // then overwrites the edited field.
                    tfServObjMeasure = new time_flow_service_object_measure
                    {
                        time_flow_id = m_TimeFlowObject,
                        service_object_device_id = serviceObjMeasure.service_object_device_id,
                        service_object_maintenance_id = serviceObjMeasure.service_object_maintenance_id,
                        sort_order_nr = serviceObjMeasure.sort_order_nr,
                        name = serviceObjMeasure.name,
                        value = serviceObjMeasure.value,
                        unit = serviceObjMeasure.unit,
                        note = serviceObjMeasure.note
                    };
                    m_DictKeysValues.Add(serviceObjMeasure, tfServObjMeasure);
                }
            }

            return tfServObjMeasure;
        }

        /// <summary>
        /// Writes one edited text into the selected point's measure record. An empty text deletes
        /// the whole record and drops it from the cache, whichever of the three fields was edited;
        /// a non-empty text sets exactly one field and saves.
        /// </summary>
        private void SetTimeFlowServiceObjectMeasure(c_incident_service_object_measure IncidentServiceObj, string objValue, bool isValue, bool isUnit, bool isNote)
        {
            // A time flow that is not yet stored is replaced by a newly created one for the same
            // incident before any measure can point at it, and this replacement is what
            // OnPageClose later returns.
            if (!m_TimeFlowObject.IsManaged)
            {
                m_TimeFlowObject = TimeFlowRepository.CreateTimeFlow(m_TimeFlowObject.c_incident_id);
            }

            // New records are only created for non-empty text, so clearing a field of a point that
            // has no record does nothing.
            var tfServiceObjectMeasure = FindOrCreateTimeFlowServiceObjectMeasure(IncidentServiceObj, !string.IsNullOrEmpty(objValue));
            if (tfServiceObjectMeasure != null)
            {
                // Removing or saving happens inside one write transaction, and it is committed
                // once at the end.
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    if (string.IsNullOrEmpty(objValue))
                    {
                        // Remove Connection to TimeFlowsServiceObject
                        m_DictKeysValues.Remove(IncidentServiceObj);
                        CommonSettings.DbRepository.Remove(tfServiceObjectMeasure);
                    }
                    else
                    {
                        // Set Value/Unit/Note
                        if (isValue)
                        {
                            tfServiceObjectMeasure.value = objValue;
                        }
                        else if (isUnit)
                        {
                            tfServiceObjectMeasure.unit = objValue;
                        }
                        else if (isNote)
                        {
                            tfServiceObjectMeasure.note = objValue;
                        }
                        CommonSettings.DbRepository.SaveObj<time_flow_service_object_measure>(tfServiceObjectMeasure);
                    }
                    
                    transaction.Commit();
                }
            }
        }

        // Ui
        private void OnServiceObjectListviewTapped(object sender, ItemTappedEventArgs e)
        {
            // Reads SelectedItem from the ListView rather than the event's Item; a null selection
            // leaves the page unchanged.
            var item = (c_incident_service_object_measure)((ListView)sender).SelectedItem;
            if (item != null)
            {
                m_NewValue.BindingContext = item;
                time_flow_service_object_measure tfServiceObjectMeasure = null;
                // An unstored time flow cannot have saved measures, so the repository is queried
                // only once the time flow is managed.
                if (m_TimeFlowObject.IsManaged)
                    tfServiceObjectMeasure = TimeFlowServiceObjectMeasureRepository.FindServiceObjectMeasureValue(m_TimeFlowObject, item);

                if (tfServiceObjectMeasure != null)
                {
                    m_OldValue.SetRightLabelText(item.value);
                    m_NewValue.SetRightLabelText(tfServiceObjectMeasure.value);
                    m_Unit.SetRightLabelText(tfServiceObjectMeasure.unit);
                    m_NoteLabel.SetRightLabelText(tfServiceObjectMeasure.note);
                    m_DeviceLabel.SetRightLabelText(tfServiceObjectMeasure.service_object_device_id?.name);

                    // The picker's selection is kept in step with the displayed device name so
                    // that a later change compares against the shown device.
                    m_DeviceLabel.SelectedObject = tfServiceObjectMeasure.service_object_device_id;

                    // Caches a record loaded here so that later edits of the same point reuse it.
                    if (!m_DictKeysValues.ContainsKey(item))
                        m_DictKeysValues.Add(item, tfServiceObjectMeasure);
                }
                else
                {
                    m_OldValue.SetRightLabelText(item.value);
                    m_NewValue.SetRightLabelText("");
                    m_Unit.SetRightLabelText(item.unit);
                    m_NoteLabel.SetRightLabelText(item.note);
                    m_DeviceLabel.SetRightLabelText(item.service_object_device_id?.name);

                    m_DeviceLabel.SelectedObject = item.service_object_device_id;
                }
            }
        }
        
        /// <summary>
        /// Opens a text dialog for the new value alone and only updates the label with the result,
        /// without saving anything.
        /// </summary>
        private async void OnNewValueTapGestureRecognizer()
        {
            var measure_obj = (c_incident_service_object_measure)m_NewValue.BindingContext;
            if (measure_obj != null)
            {
                var old_text = m_NewValue.GetRightLabelText();

                var dialog = new Dialog.TextInputDialog(old_text)
                {
                };
                dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.MeasuredPointsNewValue));
                await Navigation.PushPopupAsync(dialog, true);

                // The callback is attached after the popup is awaited; PushPopupAsync completes
                // when the popup is shown, so the handler is set before any text can come back.
                dialog.DoGetText = (string obj_text) =>
                {
                    // The callback returns early only when the returned text is empty and also
                    // equal to the old text; in every other case the label shows the returned
                    // text.
                    if (string.IsNullOrEmpty(obj_text) && obj_text == old_text)
                    {
                        // nothing happens
                        return;
                    }
                    m_NewValue.SetRightLabelText(obj_text);
                };
            }
            else
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Attention),
                    TranslationManager.GetTranslation(TranslationType.MeasuredPointsChooseServiceObjectInfo),
                    TranslationManager.GetTranslation(TranslationType.OK));
            }
        }

        // Add Gestures -> newValue, Unit, Note
        private async void OnTapGestureRecognizer(object sender)
        {
            // Set Optionally to newValue, Unit, Note
            var measure_obj = (c_incident_service_object_measure)m_NewValue.BindingContext;
            if (measure_obj != null)
            {
                TELRIRIXRightButtonLayout obj_layout = (TELRIRIXRightButtonLayout)sender;
                if (obj_layout != null)
                {
                    var old_text = obj_layout.GetRightLabelText();

                    var dialog = new Dialog.TextInputDialog(old_text)
                    {
                    };
                    // The dialog prompt is the row's left label, which is the same text later
                    // compared to tell the fields apart.
                    dialog.SetInfoText(obj_layout.GetLeftLabelText());
                    await Navigation.PushPopupAsync(dialog, true);

                    dialog.DoGetText = (string obj_text) =>
                    {
                        if (string.IsNullOrEmpty(obj_text) && obj_text == old_text)
                        {
                            // nothing happens
                            return;
                        }
                        // The edited field is identified by comparing the row's left label with
                        // the same translations used to build the rows. For example, tapping the
                        // unit row gives isUnit true and the other two flags false.
                        bool isValue = obj_layout.GetLeftLabelText() == TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeNewValue);
                        bool isUnit = obj_layout.GetLeftLabelText() == TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeUnit);
                        bool isNote = obj_layout.GetLeftLabelText() == TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeNote);

                        // Saving comes before updating the label, so the label shows the entered
                        // text even when an empty entry has just deleted the record.
                        SetTimeFlowServiceObjectMeasure(measure_obj, obj_text, isValue, isUnit, isNote);
                        obj_layout.SetRightLabelText(obj_text);
                    };
                }
            }
            else
            {
                // alert
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Attention),
                    TranslationManager.GetTranslation(TranslationType.MeasuredPointsChooseServiceObjectInfo),
                    TranslationManager.GetTranslation(TranslationType.OK));
            }
        }

        /// <summary>
        /// Saves a device picked for the selected point straight away, creating the time flow and
        /// the measure record if needed. Without a selected point it alerts and then clears the
        /// picker text.
        /// </summary>
        private async void OnDeviceLabelChange(service_object_device serviceObjectDevice)
        {
            var measure_obj = (c_incident_service_object_measure)m_NewValue.BindingContext;
            if (measure_obj != null)
            {
                if (!m_TimeFlowObject.IsManaged)
                {
                    m_TimeFlowObject = TimeFlowRepository.CreateTimeFlow(m_TimeFlowObject.c_incident_id);
                }

                // withNew is always true here, so choosing a device creates a measure record even
                // when no value has been entered.
                var tfServiceObjectMeasure = FindOrCreateTimeFlowServiceObjectMeasure(measure_obj, true);
                if (tfServiceObjectMeasure != null)
                {
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        tfServiceObjectMeasure.service_object_device_id = serviceObjectDevice;
                        CommonSettings.DbRepository.SaveObj(tfServiceObjectMeasure);

                        transaction.Commit();
                    }
                }
            }
            else
            {
                // alert
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Attention),
                    TranslationManager.GetTranslation(TranslationType.MeasuredPointsChooseServiceObjectInfo),
                    TranslationManager.GetTranslation(TranslationType.OK));
                m_DeviceLabel.SetText("");
            }
        }

        /// <summary>
        /// Reports the final time flow to the opener each time the page disappears, including one
        /// created during editing.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            OnPageClose?.Invoke(m_TimeFlowObject);
        }
    }


    /// <summary>
    /// Builds a read-only grid of saved time-flow measures, with optional edit taps when
    /// constructed with isOpen set to true.
    /// </summary>
    public class ServiceObjectMeasureGridList
    {
        /// <summary>
        /// Chooses between an open grid, with an edit icon column and tap handlers, and a closed
        /// grid that only displays values.
        /// </summary>
        private bool m_IsOpen;

        /// <summary>
        /// Tap callback for rows of an open grid; it receives the row's value label as sender and
        /// null event arguments, so it must be assigned before an open grid is tapped.
        /// </summary>
        public Action<object, EventArgs> OnRowClicked;
        public ServiceObjectMeasureGridList(bool isOpen)
        {
            m_IsOpen = isOpen;
        }
        /// <summary>
        /// Adds a 60-high header row, then one 60-high row per measure, in list order. An empty
        /// list yields just the header.
        /// </summary>
        public TELRIRIXGrid GetGrid(List<time_flow_service_object_measure> measureList)
        {
            // Column widths: value 120, unit 100 and device 100 absolute; name and note share the
            // rest equally at 2 star each; the edit column is the image width plus 2.
            var col_width = 100.0;

            var grid = new TELRIRIXGrid();
            grid.AddRow(60);
            grid.AddHeaderColValue(0, TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeNewValue), col_width + 20, GridUnitType.Absolute);
            grid.AddHeaderColValue(1, TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeUnit), col_width, GridUnitType.Absolute);
            grid.AddHeaderColValue(2, TranslationManager.GetTranslation(TranslationType.Name), 2, GridUnitType.Star);
            grid.AddHeaderColValue(3, TranslationManager.GetTranslation(TranslationType.MeasuredPointsCReportTimeNote), 2, GridUnitType.Star);
            grid.AddHeaderColValue(4, TranslationManager.GetTranslation(TranslationType.ServiceObjectDeviceF), col_width, GridUnitType.Absolute);
            if(m_IsOpen)
                grid.AddHeaderColValue(5, "", Fontsheet.DefaultImgWidth + 2, GridUnitType.Absolute);

            foreach (var measure_item in measureList)
            {
                grid.AddRow(60);

                // Value
                var value_label = grid.AddRowColValue(0, measure_item.value, "", TextAlignment.Center);
                // The value label carries the measure as its BindingContext, which is how an
                // OnRowClicked handler recovers the record from the sender.
                value_label.BindingContext = measure_item;

                // Unit
                var unit_label = grid.AddRowColValue(1, measure_item.unit, "", TextAlignment.Center);

                // Name
                var name_label = grid.AddRowColValue(2, measure_item.name, "", TextAlignment.Center);

                //Note
                var note_label = grid.AddRowColValue(3, measure_item.note, "", TextAlignment.Center);

                //device
                var device_label = grid.AddRowColValue(4, measure_item.service_object_device_id?.name, "", TextAlignment.Center);
                // Every tap handler passes value_label rather than the tapped view, so any
                // tappable cell in a row resolves to the same measure.
                if (m_IsOpen)
                {
                    value_label.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() =>
                        {
                            OnRowClicked.Invoke(value_label, null);
                        })
                    });
                    unit_label.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() =>
                        {
                            OnRowClicked.Invoke(value_label, null);
                        })
                    });
                    name_label.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() =>
                        {
                            OnRowClicked.Invoke(value_label, null);
                        })
                    });
                    device_label.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() =>
                        {
                            OnRowClicked.Invoke(value_label, null);
                        })
                    });

                    // The edit icon sits in the sixth column, which exists only in the open mode,
                    // matching the header added above.
                    var img_edit_grid = grid.AddImageRowColValue(5, "control_edit_color.png");
                    img_edit_grid.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() =>
                        {
                            OnRowClicked.Invoke(value_label, null);
                        })
                    });
                }
            }
            // The caller receives the finished grid; OnRowClicked is read only when a tap happens,
            // so it may be assigned after this returns.
            return grid;    
        }
    }

}
