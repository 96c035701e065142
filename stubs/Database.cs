// Stand-in for Enterprise Library's Data block, which is not served: only what the site calls, on MariaDB.
using System.Linq;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string connectionString, bool isConnectionString)
        {
            return new Database(connectionString);
        }
    }

    public class Database
    {
        private readonly string connectionString;

        public Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public int ExecuteNonQuery(string storedProcedureName, params object[] parameterValues)
        {
            string strParameters = string.Join(", ", parameterValues.Select((value, index) => "@p" + index));
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = new MySqlCommand("CALL " + storedProcedureName + "(" + strParameters + ")", connection))
            {
                for (int index = 0; index < parameterValues.Length; index++)
                {
                    command.Parameters.AddWithValue("@p" + index, parameterValues[index]);
                }
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }
    }
}
