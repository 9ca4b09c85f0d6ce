namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Values for UserRegCode.FileOptPrint and FileOptCalvitro, as UserRegCode documents them:
    /// -1 = has the filing option.
    /// </summary>
    public enum RegCode_FileOpt
    {
        chAllForms = -1
    }

    /// <summary>
    /// Values for the UserRegCode Cat* fields. They follow the same convention as the file options
    /// and plain paper fields beside them: -1 = registered for the category's forms.
    /// </summary>
    public enum RegCode_Cat
    {
        chAllForms = -1
    }
}
