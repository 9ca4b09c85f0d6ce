/*
 * Records one security group number for a menu position given by three level numbers;
 * GetSecurityGroupsForAllMenus in Security builds one instance for each menu access row it reads.
 */
namespace ZalriRix.BusinessLogic
{
    public class MenuLevelSecurityGroup
    {
        #region Public Constructors

        public MenuLevelSecurityGroup(int menuLevel1, int menuLevel2, int menuLevel3, int securityGroup)
        {
            MenuLevel1 = menuLevel1;
            MenuLevel2 = menuLevel2;
            MenuLevel3 = menuLevel3;
            SecurityGroup = securityGroup;
        }

        #endregion Public Constructors

        #region Public Properties

        public int MenuLevel1 { get; set; }

        public int MenuLevel2 { get; set; }

        public int MenuLevel3 { get; set; }

        public int SecurityGroup { get; set; }

        #endregion Public Properties
    }
}
