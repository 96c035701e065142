// Stand-in for Enterprise Library's Data block, which is not served: only what the site calls, on MariaDB.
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
            string[] parameterNames = new string[parameterValues.Length];
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = connection.CreateCommand())
            {
                for (int index = 0; index < parameterValues.Length; index++)
                {
                    parameterNames[index] = "@p" + index;
                    command.Parameters.AddWithValue(parameterNames[index], parameterValues[index]);
                }
                // Binds by position as @p0, @p1; Enterprise Library discovers the procedure's
                // parameters instead.
                command.CommandText = "CALL " + storedProcedureName + "(" + string.Join(", ", parameterNames) + ")";
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }
    }
}
