/*
 * Business-layer wrapper that reuses the inner exception's message and keeps it as InnerException.
 */
namespace PriraTia.LorriNix.Exception
{
    public class BusinessException : System.Exception
    {
        public BusinessException(System.Exception inner)
            : base(inner.Message, inner)
        {
        }
    }
}
