// Stand-in for iBATIS.NET's session stores: the mapper keeps no session of its own (each statement
// opens its connection), so the store only carries the mapper id it was made for.
namespace IBatisNet.DataMapper.SessionStore
{
    public interface ISessionStore
    {
        string SqlMapperId { get; }
    }

    public class HybridWebThreadSessionStore : ISessionStore
    {
        public HybridWebThreadSessionStore(string sqlMapperId)
        {
            SqlMapperId = sqlMapperId;
        }

        public string SqlMapperId { get; private set; }
    }
}
