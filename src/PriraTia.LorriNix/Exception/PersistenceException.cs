/*
 * Persistence-layer wrapper; the BOs catch it and rethrow it as BusinessException.
 */
namespace PriraTia.LorriNix.Exception
{
    public class PersistenceException : System.Exception
    {
        public PersistenceException(System.Exception inner)
            : base(inner.Message, inner)
        {
        }
    }
}
