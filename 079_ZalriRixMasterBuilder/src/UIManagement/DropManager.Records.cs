namespace ZalriRix.MasterBuilder.UIManagement
{
    using NorveTor.SQL;
    using ZalriRix.BusinessLogic;
    using ZalriRix.DataAccess;

    internal partial class DropManager
    {
        /// <summary>
        /// Deletes every attachment of one record, in a transaction of its own; used where a
        /// record is removed without its window open (job and record removal).
        /// </summary>
        internal void DeleteAttachments(string ownerTable, decimal ownerRecord)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            using (Transaction transaction = connection.BeginTransaction())
            {
                AttachmentsManager.DeleteAttachments(transaction, ownerTable, ownerRecord);
                transaction.Commit();
            }
        }

        /// <summary>As above; removeAll is handed to the attachments manager as it is.</summary>
        internal void DeleteAttachments(string ownerTable, decimal ownerRecord, bool removeAll)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            using (Transaction transaction = connection.BeginTransaction())
            {
                AttachmentsManager.DeleteAttachments(transaction, ownerTable, ownerRecord, removeAll);
                transaction.Commit();
            }
        }
    }
}
