namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Passed to the DLL by value in RegisterUser and by ref in RegisterUserEx, so member order
    /// defines the native layout.
    /// </summary>
    public struct UserInfo
    {
        public string Ein { get; set; }
        public string CompanyName { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyCity { get; set; }
        public string CompanyState { get; set; }
        public string CompanyZip { get; set; }
        public string CompanyPhone { get; set; }
        public string ContactFirstName { get; set; }
        public string ContactLastName { get; set; }
        public string ContactEmail { get; set; }
        /// <summary>This is an internal-use only field that the ERS uses to track users</summary>
        public string CustomerIdentifier { get; set; }
    }
}
