using System.Data.Common;

namespace App.Data
{
    /// <summary>
    /// Makes the commands the loaders run. The loaders name it Database or CommandFactory2; both
    /// are this one class.
    /// </summary>
    internal class Database
    {
        /// <summary>
        /// Gives a command on the connection with the given text, enlisted in the transaction
        /// (null for none).
        /// </summary>
        internal DbCommand CreateCommand(string sql, DbConnection connection, DbTransaction transaction)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = transaction;
            return command;
        }
    }

    /// <summary>
    /// The name some loaders use for the command factory; the work is done by Database.
    /// </summary>
    internal class CommandFactory2 : Database
    {
    }
}
