/*
 * Declares int-backed enums for message direction, location, serialization format and proxy use,
 * where some members are aliases of others.
 */
namespace Calnotor.BO.Core.Messages
{
    public enum DirectionType:int
    {
        None=0,
        ToServer=1,
        ToClient=2,
        /// <summary>
        /// Value 3 equals the ToServer and ToClient bits combined (1|2).
        /// </summary>
        Bidirectional=3,
        /// <summary>
        /// Request equals ToServer (1) and Response equals ToClient (2).
        /// </summary>
        Request=ToServer,
        Response=ToClient
    }

    public enum LocationType:int
    {
        /// <summary>
        /// An unassigned LocationType reads as AtServer.
        /// </summary>
        AtServer=0,
        AtClient=1,
        Client=AtClient
    }

    public enum SerializationContentType:int
    {
        Xml=0,
        Json=1
    }

    public enum ProxyType:int
    {
        None=0,
        Default=1
    }
}
