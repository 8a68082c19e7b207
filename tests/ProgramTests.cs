/*
 * Runs private static methods of Program by reflection and checks which jobs rows land on the
 * local server "." and on "other". xUnit builds a new instance per test, so the constructor
 * empties both tables before each test.
 */
using System.Data.SqlClient;
using System.Reflection;
using MySqlConnector;
using Xunit;

namespace PromoteTx
{
    public class ProgramTests
    {
        const string Jobs = "SELECT GROUP_CONCAT(job_desc) FROM jobs";

        public ProgramTests()
        {
            Query(".", "TRUNCATE jobs");
            Query("other", "TRUNCATE jobs");
        }

        static string Query(string server, string sql)
        {
            using (MySqlConnection connection = new SqlConnection("server=" + server + ";database=pubs").Connection)
            {
                connection.Open();
                // A NULL scalar, as GROUP_CONCAT gives for an empty table, plus "" becomes "",
                // which the rollback test expects.
                return new MySqlCommand(sql, connection).ExecuteScalar() + "";
            }
        }

        static void Run(string job)
        {
            typeof(Program).GetMethod(job, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        [Fact]
        public void PromotableCommitsOnBothServers()
        {
            Run("Promotable");
            Assert.Equal("job1", Query(".", Jobs));
            Assert.Equal("job2", Query("other", Jobs));
        }

        [Fact]
        public void DoesDistributedCommitsBothOnOneServer()
        {
            Run("DoesDistributed");
            Assert.Equal("job1,job2", Query(".", Jobs));
        }

        [Fact]
        public void PromotableRollsBackBothWhenOtherFails()
        {
            Query("other", "RENAME TABLE jobs TO away");
            try
            {
                // With jobs renamed on other, Promotable is expected to fail, and reflection wraps
                // its exception in TargetInvocationException.
                Assert.Throws<TargetInvocationException>(() => Run("Promotable"));
            }
            finally
            {
                // Done in finally so that a failed assertion does not leave later tests without
                // the table.
                Query("other", "RENAME TABLE away TO jobs");
            }
            Assert.Equal("", Query(".", Jobs));
        }
    }
}
