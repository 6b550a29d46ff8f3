/*
 * Serializes database access by having each call take the same per-instance lock before forwarding
 * to an abstract Internal method that a derived class supplies. As a result, at most one query,
 * reader, scalar or transaction runs through a given instance at a time. Derived classes hold the
 * connection details in ConnectionString.
 */
using System.Data;

namespace Dorverix.CafeMessenger.Biz
{
    public abstract class AbDbSyncher
    {
        #region Instance Variables...
        protected string ConnectionString;

        #endregion

        #region Abstract Methods...

        protected abstract int InternalExecuteNonQuery(string sql);

        protected abstract bool InternalExecuteTransactionNonQuerySync(string[] sql);

        protected abstract DataTable InternalExecuteReader(string sql);

        protected abstract object InternalExecuteScalar(string sql);

        #endregion

        /// <summary>
        /// Private per-instance lock object, so separate syncher instances never block each other.
        /// </summary>
        private object _locker = new object();
        protected AbDbSyncher() { }

        internal int ExecuteNonQuerySync(string sql)
        {
            lock (_locker)
            {
                return InternalExecuteNonQuery(sql);
            }
        }

        internal bool ExecuteTransactionNonQuerySync(string[] sqls)
        {
            lock (_locker)
            {
                return InternalExecuteTransactionNonQuerySync(sqls);
            }
        }

        internal DataTable ExecuteReaderSync(string sql)
        {
            lock (_locker)
            {
                return InternalExecuteReader(sql);
            }
        }

        internal object ExecuteScalarSync(string sql)
        {
            lock (_locker)
            {
                return InternalExecuteScalar(sql);
            }
        }
    }
}
