namespace Calnotor.BO.Core.Messages
{
    public interface IWSMessage
    {
        WSMessageList MessageList { get; }
    }

    /// <summary>
    /// dient zur Kapselung einer Anfrage im Client, die dann auf dem Server ausgeführt wird
    /// </summary>
    public interface IClientExecuteMessage
    {
        void Execute();
    }
}
