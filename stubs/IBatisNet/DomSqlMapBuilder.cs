// Stand-in for iBATIS.NET's DomSqlMapBuilder: reads a SqlMap.config (database dataSource with a
// connectionString, where ${Name} is the connection string of that name in the application's config,
// and sqlMap entries embedded="Resource, Assembly") and the statements of those sqlMap files
// (select, insert, update, delete, statement; sql fragments pulled in by include refid).
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace IBatisNet.DataMapper.Configuration
{
    public class DomSqlMapBuilder
    {
        private static readonly string[] StatementKinds = { "select", "insert", "update", "delete", "statement" };

        public ISqlMapper Configure(Stream stream)
        {
            XDocument config = XDocument.Load(stream);
            XElement dataSource = config.Descendants().First(e => e.Name.LocalName == "dataSource");
            // ${Name} is filled from the application's connection strings here, whereas iBATIS.NET
            // fills ${...} from the properties its config declares.
            string connectionString = Regex.Replace((string)dataSource.Attribute("connectionString"), @"\$\{(\w+)\}",
                m => ConfigurationManager.ConnectionStrings[m.Groups[1].Value].ConnectionString);

            var statements = new Dictionary<string, string>();
            foreach (XElement sqlMap in config.Descendants().Where(e => e.Name.LocalName == "sqlMap"))
            {
                string[] embedded = ((string)sqlMap.Attribute("embedded")).Split(',');
                Assembly assembly = Assembly.Load(embedded[1].Trim());
                using (Stream mapStream = assembly.GetManifestResourceStream(embedded[0].Trim()))
                {
                    Load(XDocument.Load(mapStream).Root, statements);
                }
            }

            return new SqlMapper((string)dataSource.Attribute("name"), connectionString, statements);
        }

        private static void Load(XElement sqlMap, IDictionary<string, string> statements)
        {
            string mapNamespace = (string)sqlMap.Attribute("namespace");
            Dictionary<string, XElement> fragments = sqlMap.Descendants()
                .Where(e => e.Name.LocalName == "sql")
                .ToDictionary(e => (string)e.Attribute("id"));

            foreach (XElement statement in sqlMap.Descendants().Where(e => StatementKinds.Contains(e.Name.LocalName)))
            {
                statements[mapNamespace + "." + (string)statement.Attribute("id")] = Text(statement, fragments);
            }
        }

        private static string Text(XElement element, IDictionary<string, XElement> fragments)
        {
            var text = new StringBuilder();
            foreach (XNode node in element.Nodes())
            {
                var part = node as XText;
                var include = node as XElement;
                // Any child element other than include, such as iBATIS.NET's dynamic tags, is
                // dropped along with its text rather than evaluated.
                if (part != null) text.Append(part.Value);
                else if (include != null && include.Name.LocalName == "include") text.Append(Text(fragments[(string)include.Attribute("refid")], fragments));
            }
            return text.ToString();
        }
    }
}
