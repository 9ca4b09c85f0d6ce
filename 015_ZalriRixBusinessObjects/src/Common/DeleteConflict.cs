/*
 * Describes one reason a record cannot be deleted: the table and item being deleted, the table and
 * key of the record that still refers to it, and up to four extra name and value pairs for
 * describing it.
 */
namespace ZalriRix.BusinessObjects.Common
{
    public class DeleteConflict
    {
        public string DeleteItemTableName { get; set; }
        public string DeleteItem { get; set; }
        public string DeleteItemDescription { get; set; }
        public string ConflictTableName { get; set; }
        public string ReadeableConflictTableName { get; set; }
        public string ConflictKeyValue { get; set; }
        public string ConflictDescription { get; set; }
        public string ConflictLine { get; set; }
        /// <summary>
        /// The extra detail slots are four fixed name and value pairs, so a fifth field needs new
        /// properties.
        /// </summary>
        public string AdditionalDescriptionFieldName1 { get; set; }
        public string AdditionalDescriptionFieldValue1 { get; set; }
        public string AdditionalDescriptionFieldName2 { get; set; }
        public string AdditionalDescriptionFieldValue2 { get; set; }
        public string AdditionalDescriptionFieldName3 { get; set; }
        public string AdditionalDescriptionFieldValue3 { get; set; }
        public string AdditionalDescriptionFieldName4 { get; set; }
        public string AdditionalDescriptionFieldValue4 { get; set; }
    }
}
