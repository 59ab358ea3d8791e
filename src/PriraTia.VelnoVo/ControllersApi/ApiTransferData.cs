/*
 * Envelope for API replies: a status, its message and the typed payload.
 */
namespace PriraTia.VelnoVo.ControllersApi
{
    public class ApiTransferData<T>
    {
        public string ResultStatus { get; set; }

        public string ResultStatusMessage { get; set; }

        public T ReturnData { get; set; }
    }
}
