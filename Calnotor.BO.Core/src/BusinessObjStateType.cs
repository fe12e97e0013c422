namespace Calnotor.BO.Core
{
    /// <summary>
    /// Not a bit set: Unfilled=3 is not Loading|Ready combined.
    /// </summary>
    public enum BusinessObjStateType
    {
        /// <summary>
        /// Zero, so a state field never assigned reads as Unknown.
        /// </summary>
        Unknown = 0,

        Loading = 1,

        /// <summary>
        /// 1. Da erstmals Daten aus Datenbank geladen wurden
        /// 2. Da z. B. Zustand geändert wird
        /// 3. Zuweisen des Status bnach loading (=initial gesetzt) oder etnity-create/-set
        /// </summary>
        Ready = 2,

        /// <summary>
        /// nur, falls Loading-Verhalten das erfordert
        /// </summary>
        Unfilled = 3,

        /// <summary>
        /// betrifft nur Objekte, die mit EnityFrameworl hergestellt wurden
        /// </summary>
        New = 4,

        /// <summary>
        /// wird i. d. R. nur vor dem Löschen gesetzt, im Idatenbankinformationsfall 
        /// ist dieser Status danach aber unverträglich.
        /// </summary>
        Deleted = 5,

        /// <summary>
        /// Transfer states of a DTO: changed since the last sync, only referenced (the id is all
        /// that counts), or to be deleted (sent without members).
        /// </summary>
        Modified = 6,

        Unchanged = 7,

        Deleting = 8,
    }
}
