// Stand-in for the Enterprise Library data package, which NuGet does not serve here: only the
// RefCountingDataReader that the shipping library reads its query results through.
using System;
using System.Data;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Wraps a data reader together with the connection that it reads from; disposing it closes
    /// both.
    /// </summary>
    public class RefCountingDataReader : IDisposable
    {
        private readonly IDbConnection connection;

        public RefCountingDataReader(IDataReader innerReader, IDbConnection connection)
        {
            InnerReader = innerReader;
            this.connection = connection;
        }

        public IDataReader InnerReader { get; private set; }

        public bool Read()
        {
            return InnerReader.Read();
        }

        public void Dispose()
        {
            InnerReader.Dispose();
            connection.Dispose();
        }
    }
}
