/*
 * Checks that GroupM stores groups of one store and register in the database and gives them back
 * unchanged: insert, read all, update one, read one, delete. It runs against the test folder's
 * database, which InitDatabase creates first. The descriptions hold apostrophes, so every step
 * also shows that quotes survive the SQL round trip. Status values are checked as well.
 */
using Common.EcrData;
using Common.EcrData.Program;
using Main.Initialization;
using Main.Program;
using Xunit;

namespace Tests
{
    public class DatabaseTests
    {
        // a store and register of their own in the test folder's database
        private const int StoreId = 90;
        private const int RegId = 3;

        /// <summary>
        /// Builds a group with only a description and its SEND_TO_KP status set, the two fields the
        /// test compares after reading back.
        /// </summary>
        private static Group NewGroup(string description, int sendToKp)
        {
            Group group = new Group();
            group.Description = description;
            group.SetStatus(Group.Status.SEND_TO_KP, sendToKp);
            return group;
        }

        [Fact]
        public void GroupsAreInsertedReadUpdatedAndDeletedWithQuotesKept()
        {
            InitDatabase.CreateDefaultTable();
            // Clears rows left by an earlier run, so the read-back count is two and not more.
            GroupM.DeleteData(StoreId, RegId);

            EcrData<Group> groups = new EcrData<Group>();
            groups.AddUnit(NewGroup("Joe's drinks", 1));
            groups.AddUnit(NewGroup("FOOD", 0));
            GroupM.InsertData(groups, StoreId, RegId);

            EcrData<Group> read = GroupM.GetAllData(StoreId, RegId);
            Assert.Equal(2, read.UnitCount);
            Assert.Equal("Joe's drinks", read.DataUnit[0].Description);
            Assert.Equal(1, read.DataUnit[0].GetStatus(Group.Status.SEND_TO_KP));
            Assert.Equal("FOOD", read.DataUnit[1].Description);

            // Overwrites the group at index 1 only; reading index 0 afterwards shows that its
            // neighbour was left as it was.
            GroupM.UpdateData(NewGroup("It's 'hot'", 1), StoreId, RegId, 1);
            Group updated = GroupM.GetOneData(StoreId, RegId, 1);
            Assert.Equal("It's 'hot'", updated.Description);
            Assert.Equal(1, updated.GetStatus(Group.Status.SEND_TO_KP));
            Assert.Equal("Joe's drinks", GroupM.GetOneData(StoreId, RegId, 0).Description);

            GroupM.DeleteData(StoreId, RegId);
            // After the delete, the raw table for this store and register must have no rows at
            // all.
            Assert.Equal(0, GroupM.SelectTable(StoreId, RegId).Rows.Count);
        }
    }
}
