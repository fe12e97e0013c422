namespace Calnotor.ERP.Shared
{
    /// <summary>
    /// Repräsentiert das Programm / Modul, in welchen der Nutzer angemeldtet ist
    /// </summary>
    public enum ClientAppID
    {
        /// <summary>
        /// 0 is Server, so an unset value reads as the server.
        /// </summary>
        Server = 0,
        Desktop = 1,
        Scheduler = 2,
        CashDesk = 3,
        Mobile = 4,
    }
}
