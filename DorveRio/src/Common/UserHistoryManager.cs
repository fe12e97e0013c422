/*
 * Appends user_history rows, each in its own committed write transaction and stamped with the last
 * logged user and the current time. LogAction records an action with free text or with an object's
 * ToString. LogJob records a job start under the Job action.
 */
using System;
using Calnotor.TableObjects;
using DorveRio.Do;
using Realms;

namespace DorveRio.Common
{
    public static class UserHistoryManager
    {
        public static void LogAction(UserHistoryAction type, RealmObject table)
        {
            // The object's ToString becomes the description, and a null table throws a
            // NullReferenceException here.
            LogAction(type, table.ToString());
        }
        public static void LogAction(UserHistoryAction type, string txt)
        {
            using (ITableTransaction tr = CommonSettings.DbRepository.BeginWrite())
            {
                var userhistory = new user_history()
                {
                    action = type.ToString(),
                    current_user = DeviceConfig.LastLoggedUser,
                    current_datetime = DateTimeOffset.Now,
                    description = txt
                };

                CommonSettings.DbRepository.SaveObj(userhistory);
                tr.Commit();
            }
        }
        public static void LogJob(UserHistoryJobs job,string jobname ="")
        {
            string description;
            // Example: job X with jobname "Daily" gives "X started (Daily)", while a null or empty
            // jobname gives "X started".
            if (string.IsNullOrEmpty(jobname))
                description = job.ToString() + " started";
            else
                description = job.ToString() + " started (" + jobname + ")";
            using (ITableTransaction tr = CommonSettings.DbRepository.BeginWrite())
            {
                var userhistory = new user_history()
                {
                    action = UserHistoryAction.Job.ToString(),
                    current_user = DeviceConfig.LastLoggedUser,
                    current_datetime = DateTimeOffset.Now,
                    description = description
                };

                CommonSettings.DbRepository.SaveObj(userhistory);
                tr.Commit();
            }

        }
    }
}
