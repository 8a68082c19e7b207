/*
 * Runs two demos, each inserting two rows into the jobs table over two separately opened
 * SqlConnections that join one TransactionScope. In the first, the second connection targets
 * another server; in the second, the same server through a different connection string.
 */
using System.Transactions;
using System.Data.SqlClient;

namespace PromoteTx
{
    class Program
    {
        static void Main(string[] args)
        {
            Promotable();
            DoesDistributed();
        }

        static void Promotable()
        {
            // Connections opened inside this block enlist in the ambient transaction, so if
            // anything throws before Complete, disposing the scope rolls both inserts back.
            using (TransactionScope ts = new TransactionScope())
            {
                SqlConnection conn = new SqlConnection("server=.;integrated security=sspi;database=pubs");
                conn.Open();
                SqlCommand comm = new SqlCommand("INSERT jobs VALUES('job1', 10, 10)", conn);
                comm.ExecuteNonQuery();

                SqlConnection conn2 = new SqlConnection("server=other;integrated security=sspi;database=pubs");
                conn2.Open(); //still in transaction promotable
                SqlCommand comm2 = new SqlCommand("INSERT jobs VALUES('job2', 10, 10)", conn2);
                comm2.ExecuteNonQuery();
                // Complete only marks the work as done; the commit happens when the using block
                // disposes the scope.
                ts.Complete();
            }
        }

        static void DoesDistributed()
        {
            using (TransactionScope ts = new TransactionScope())
            {
                SqlConnection conn = new SqlConnection("server=.;integrated security=sspi;database=pubs");
                conn.Open();
                SqlCommand comm = new SqlCommand("INSERT jobs VALUES('job1', 10, 10)", conn);
                comm.ExecuteNonQuery();

                SqlConnection conn2 = new SqlConnection("server=.;integrated security=sspi;database=pubs "); //whitespace, to different connection string
                conn2.Open(); //still in transaction *distributed promotes*
                SqlCommand comm2 = new SqlCommand("INSERT jobs VALUES('job2', 10, 10)", conn2);
                comm2.ExecuteNonQuery();

                ts.Complete();
            }
        }

    }
}
