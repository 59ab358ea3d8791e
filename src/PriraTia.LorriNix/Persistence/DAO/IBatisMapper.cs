/*
 * Holds the single iBATIS mapper for the process. It is built lazily from an embedded
 * configuration resource on first use, and every DAO reuses it.
 */
using System.IO;
using System.Reflection;

using IBatisNet.DataMapper;
using IBatisNet.DataMapper.Configuration;
using IBatisNet.DataMapper.SessionStore;

namespace PriraTia.LorriNix.Persistence.DAO
{
    class IBatisMapper
    {
        private static ISqlMapper mapperCache = null;

        private static readonly object mapperLock = new object();

        private IBatisMapper() { }

        public static ISqlMapper GetMapper()
        {
            string resource = "PriraTia.LorriNix.Configuration.IBatis.SqlMap.config";

            // The lock covers both the null check and construction, so concurrent first calls
            // build only one mapper. Later calls still take the lock.
            lock (mapperLock)
            {
                if (mapperCache == null)
                {
                    DomSqlMapBuilder builder = new DomSqlMapBuilder();

                    // The resource name must match the embedded file's manifest name. If Configure
                    // throws, mapperCache stays null and the next call tries again.
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
                    {
                        mapperCache = builder.Configure(stream);
                    }
                    // Sessions are kept per web request, or per thread outside one, keyed by this
                    // mapper's id.
                    mapperCache.SessionStore = new HybridWebThreadSessionStore(mapperCache.Id);
                }
            }

            return mapperCache;

        }
    }
}
