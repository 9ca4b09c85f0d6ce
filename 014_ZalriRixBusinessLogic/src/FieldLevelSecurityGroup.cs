/*
 * Pairs one table-and-field name with one security group number; both values come from the
 * constructor and stay writable afterwards.
 */
namespace ZalriRix.BusinessLogic
{
    public class FieldLevelSecurityGroup
    {
        #region Public Constructors

        public FieldLevelSecurityGroup(string tableDotField, int securityGroup)
        {
            TableDotField = tableDotField;
            SecurityGroup = securityGroup;
        }

        #endregion Public Constructors

        #region Public Properties

        public string TableDotField { get; set; }

        public int SecurityGroup { get; set; }

        #endregion Public Properties

    }

}
