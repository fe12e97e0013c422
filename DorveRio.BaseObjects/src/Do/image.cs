using Realms;
using System;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    /// <summary>
    /// A picture taken for an incident; the content is kept in imagedata. Has no id.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class image : RealmObject, ITableObject
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        public company company_id { get; set; }

        public c_incident c_incident_id { get; set; }

        public string name { get; set; }

        public byte[] imagedata { get; set; }

        public string description { get; set; }

        public DateTimeOffset datetime { get; set; }
    }
}
