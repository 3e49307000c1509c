using System.Threading;
using MInfraIS2Agents;
using Welvetro.MInfraIS2.Info;
using Xunit;

namespace Project.Tests.Agents
{
    /// <summary>
    /// The agents' database locks: a record lock holds back a second locker of the same record only,
    /// a table lock holds back a second locker of the same table, and disposing releases it.
    /// </summary>
    public class DBLockTests
    {
        private static bool EntersWithin(ThreadStart locker, int milliseconds)
        {
            ManualResetEvent entered = new ManualResetEvent(false);
            Thread thread = new Thread(() => { locker(); entered.Set(); }) { IsBackground = true };
            thread.Start();
            return entered.WaitOne(milliseconds);
        }

        [Fact]
        public void RecordLockBlocksTheSameRecordOnly()
        {
            using (DBCMIOBTransactions2<CMIOB_UPnPDevice>.LockTable("uuid:a", "test"))
            {
                Assert.True(EntersWithin(() => DBCMIOBTransactions2<CMIOB_UPnPDevice>.LockTable("uuid:b", "other").Dispose(), 2000));
                Assert.False(EntersWithin(() => DBCMIOBTransactions2<CMIOB_UPnPDevice>.LockTable("uuid:a", "other").Dispose(), 300));
            }
            Assert.True(EntersWithin(() => DBCMIOBTransactions2<CMIOB_UPnPDevice>.LockTable("uuid:a", "late").Dispose(), 2000));
        }

        [Fact]
        public void TableLockBlocksTheSameTableUntilDisposed()
        {
            DBCMIOBLockObject<CMIOB_ComputerExtended> held = DBCMIOBTransactions<CMIOB_ComputerExtended>.LockTable("test");
            Assert.True(EntersWithin(() => DBCMIOBTransactions<CMIOB_TR64Router>.LockTable("other").Dispose(), 2000));
            ManualResetEvent entered = new ManualResetEvent(false);
            Thread waiter = new Thread(() => { using (DBCMIOBTransactions<CMIOB_ComputerExtended>.LockTable("other")) entered.Set(); }) { IsBackground = true };
            waiter.Start();
            Assert.False(entered.WaitOne(300));
            held.Dispose();
            Assert.True(entered.WaitOne(2000));
        }
    }
}
