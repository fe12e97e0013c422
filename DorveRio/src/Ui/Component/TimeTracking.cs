/*
 * Records working time for one incident and employee as time_flow_pos rows, one per time type in a
 * row. Start closes the open position, saves a new one and starts a one-second timer that calls
 * the UI callback. SwitchToPause is Start with the pause time type. Stop closes the open position
 * and then either deletes the collected items or attaches them to the incident's time flow. A
 * position that runs past midnight is split into two rows when it is closed.
 */
using System;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using Calnotor.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TimeTracking
    {
        public Action OnSaveClose;

        public c_incident CIncidentObj;
        public readonly employee EmployeeObj;
        readonly Action<TimeTracking> UpdateUIAction;

        readonly time_type m_PauseTimeType;

        time_flow_pos m_CurrentTimeFlowPos;
        /// <summary>
        /// Null means not running; it is reset on every switch, so Duration measures only the
        /// current position, and switching to pause starts the displayed time again at zero.
        /// </summary>
        DateTime? m_StartTime;
        bool m_TimerActive;

        public time_type CurrentTimeType => m_CurrentTimeFlowPos?.time_type_id;

        public TimeSpan Duration => m_StartTime.HasValue ? DateTime.Now - m_StartTime.Value : TimeSpan.Zero;

        public bool IsRunning => m_StartTime.HasValue;

        public bool IsPauseRunning => Equals(CurrentTimeType, m_PauseTimeType) && m_PauseTimeType != null;

        public TimeTracking(c_incident cIncidentObj, employee employeeObj, Action<TimeTracking> updateUIAction)
        {
            CIncidentObj = cIncidentObj ?? throw new ArgumentNullException(nameof(cIncidentObj));
            EmployeeObj = employeeObj ?? throw new ArgumentNullException(nameof(employeeObj));
            UpdateUIAction = updateUIAction;

            // A tracker cannot exist without a pause time type, so SetCIncident will throw here
            // rather than create a tracker that cannot pause.
            if ((m_PauseTimeType = RepositoryItem.TimeType.GetTimeTypeObject(Calnotor.ERP.Shared.HandledAsTimeType.Pause)) == null)
                throw new InvalidOperationException("No time_type for Pause found!");
        }

        public void SetChangedCIncident(c_incident cIncidentObject)
        {
            if (CIncidentObj.Equals(cIncidentObject)) return;

            CIncidentObj = cIncidentObject;
        }

        public void Start(time_type timeType)
        {
            if (timeType == null) throw new ArgumentNullException(nameof(timeType));
            // Starting the type that is already current keeps the open position and its start time
            // unchanged.
            if (Equals(CurrentTimeType, timeType)) return;

            var now = DateTime.Now;

            // Closes and saves the previous position before m_StartTime is overwritten, since
            // closing it clears m_StartTime.
            UpdateCurrentTimeFlowPos(now);

            m_StartTime = now;

            m_CurrentTimeFlowPos = new time_flow_pos
            {
                time_flow_id = null,
                company_id = CIncidentObj.company_id,
                c_incident_id = CIncidentObj,
                employee_id = EmployeeObj,
                time_type_id = timeType,
                work_date = now.Date,
                work_start_time = (int)now.TimeOfDay.TrimSeconds().FullSeconds(),
                duration = 0
            };

            // The new position is saved right away with duration 0; its end time and duration are
            // filled in when it is closed.
            TimeFlowPosRepository.SaveTimeFlowPos(m_CurrentTimeFlowPos);
            GPS.GPSTracking.SaveLocationAsync(Calnotor.ERP.Shared.GpsEventType.TimeTrackingStart);

            StartTimerIfRequired();
        }

        public void SwitchToPause()
        {
            if (CurrentTimeType != null && CurrentTimeType.Equals(m_PauseTimeType))
                return;

            Start(m_PauseTimeType);
        }

        public void Stop(bool dismissTracking, article_work_tag workTimeTagObj = null)
        {
            // Only clears the timer flag; the timer stops on its next tick, after one more UI
            // update.
            StopTimer();

            UpdateCurrentTimeFlowPos(DateTime.Now);
            GPS.GPSTracking.SaveLocationAsync(Calnotor.ERP.Shared.GpsEventType.TimeTrackingEnd);

            if (dismissTracking)
                TimeFlowPosRepository.DeleteTimeFlowItems();
            else
            {
                // Saving attaches the collected positions to the incident's time flow, found or
                // created, along with the optional work tag, and then OnSaveClose is raised.
                TimeFlowPosRepository.UpdateTimeFlowPos(TimeFlowRepository.FindOrCreateObject(CIncidentObj), CIncidentObj, workTimeTagObj);
                GPS.GPSTracking.SaveLocationAsync(Calnotor.ERP.Shared.GpsEventType.TimeTrackingRecord);
                OnSaveClose?.Invoke();
            }
        }

        private void UpdateCurrentTimeFlowPos(DateTime end)
        {
            if (m_CurrentTimeFlowPos != null)
            {
                time_flow_pos addition = null;

                // Start and end values are seconds of the day, so a position started on an earlier
                // date cannot be closed with one simple subtraction.
                int endSeconds = (int)DateTime.Now.TimeOfDay.TrimSeconds().FullSeconds();

                const int lastSecondOfDay = 86_400;

                // Buchung ist über Mitternacht gelaufen?
                if (m_CurrentTimeFlowPos.work_date != DateTime.Today)
                {
                    // Rest des Tages bis Mitternacht als neue Timeflow-Position
                    addition = new time_flow_pos
                    {
                        time_flow_id = null,
                        company_id = CIncidentObj.company_id,
                        c_incident_id = CIncidentObj,
                        employee_id = EmployeeObj,
                        time_type_id = m_CurrentTimeFlowPos.time_type_id,
                        work_date = m_CurrentTimeFlowPos.work_date,
                        work_start_time = m_CurrentTimeFlowPos.work_start_time,
                        work_end_time = lastSecondOfDay,
                        duration = lastSecondOfDay - m_CurrentTimeFlowPos.work_start_time
                    };
                }

                // The split-off row and the closed position are written in one transaction and
                // committed together.
                using (var tx = CommonSettings.DbRepository.BeginWrite())
                {
                    if (addition != null)
                    {
                        // The date moves forward by exactly one day from the position's own
                        // work_date.
                        m_CurrentTimeFlowPos.work_date = m_CurrentTimeFlowPos.work_date.AddDays(1);
                        m_CurrentTimeFlowPos.work_start_time = 0;
                        m_CurrentTimeFlowPos.work_end_time = endSeconds;
                        m_CurrentTimeFlowPos.duration = endSeconds;

                        CommonSettings.DbRepository.SaveObj(addition);
                    }
                    else
                    {
                        m_CurrentTimeFlowPos.work_end_time = endSeconds;
                        m_CurrentTimeFlowPos.duration = endSeconds - m_CurrentTimeFlowPos.work_start_time;
                    }

                    CommonSettings.DbRepository.SaveObj(m_CurrentTimeFlowPos);
                    
                    tx.Commit();
                }

                // Clearing both fields marks the tracker idle; a second call finds no open
                // position and changes nothing.
                m_CurrentTimeFlowPos = null;
                m_StartTime = null;
            }
        }

        private void StartTimerIfRequired()
        {
            // The flag keeps a switch between time types from starting a second timer while one is
            // already running.
            if (m_TimerActive) return;

            m_TimerActive = true;

            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                UpdateUIAction?.Invoke(this);
                // Returning false ends the Device timer, which happens on the first tick after
                // StopTimer has cleared the flag.
                return m_TimerActive;
            });
        }

        private void StopTimer()
        {
            if (!m_TimerActive) return;

            m_TimerActive = false;
        }
    }
}
