namespace ZalriRix.LicensingHelper
{
    /// <summary>
    /// Class to define the different Modules that have been entitled to a user by Sage.
    /// SMB is what is licensing SBD so source of licensing
    /// SBD is what we expose as our modules to other areas of Sage
    /// SMB3 is the next generation of SMB
    /// </summary>
    public class ModuleEntitlement
    {
        //Properties should have same names as SMB modules
        public bool Estimating { get; set; }
        /// <summary>
        /// Every flag defaults to false, so a new ModuleEntitlement means no modules are licensed;
        /// the manager returns one on every failure path.
        /// </summary>
        public bool Service { get; set; }
        public bool Inventory { get; set; }
        public bool DocumentControl { get; set; }
        public bool Equipment { get; set; }
        public bool PluginForAct { get; set; }
        public bool Mobility { get; set; }
    }
}
