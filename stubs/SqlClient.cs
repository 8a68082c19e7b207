// Stand-in for System.Data.SqlClient: hands on to MySqlConnector and the MariaDB of stubs/servers.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public class SqlConnection
    {
        internal MySqlConnection Connection;

        public SqlConnection(string connectionString)
        {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object server = given["server"];
            // Unlike SqlClient, credentials are ignored; each server name maps to a local socket,
            // connecting as the OS user.
            Connection = new MySqlConnection("server=/run/mysqld/" + (server.Equals(".") ? "mysqld" : server) + ".sock;user id=" + Environment.UserName + ";database=" + given["database"]);
        }

        public void Open()
        {
            Connection.Open();
        }
    }

    public class SqlCommand
    {
        MySqlCommand command;

        public SqlCommand(string commandText, SqlConnection connection)
        {
            command = new MySqlCommand(commandText, connection.Connection);
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }
    }
}
