/*
 * Contract holding a work order ID and a file ID that can be copied, cleared and checked for
 * emptiness.
 */
namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IConnectInfo
    {
        void Copyfrom(IConnectInfo value);

        void Empty();

        string WorkOrderRemoteId { get; set; }

        string FileId { get; set; }

        bool IsEmpty { get; }
    }
}
