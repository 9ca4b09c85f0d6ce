/*
 * Describes one ledger source code with its name, description and three menu level numbers.
 */
namespace ZalriRix.BusinessObjects.GL
{
    public class LedgerSource
    {
        public int Source { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int MenuLevel1 { get; set; }
        public int MenuLevel2 { get; set; }
        public int MenuLevel3 { get; set; }

        /// <summary>
        /// Leaves Name and Description null and every number 0.
        /// </summary>
        public LedgerSource()
        {

        }

        /// <summary>
        /// The decription parameter is the value stored in Description.
        /// </summary>
        public LedgerSource(int source, string name, string decription, int menuLevel1, int menuLevel2, int menuLevel3)
        {
            this.Source = source;
            this.Name = name;
            this.Description = decription;
            this.MenuLevel1 = menuLevel1;
            this.MenuLevel2 = menuLevel2;
            this.MenuLevel3 = menuLevel3;
        }
    }
}
