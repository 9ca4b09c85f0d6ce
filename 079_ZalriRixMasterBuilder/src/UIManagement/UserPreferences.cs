/*
 * Lazily creates one shared preferences object and answers whether employee lookups should search
 * by last name, taken from the stored lookup-window setting for "employ". Each read opens a new
 * database connection, fetches that setting string and reads its fields in order. Only a setting
 * whose mode is SQL and whose sort index is not NONE can change the default answer of true.
 */
using System.Linq;

namespace ZalriRix.MasterBuilder.UIManagement
{
    public class UserPreferences
    {
        // singleton user preferences class
        private static UserPreferences instance;

        private UserPreferences()
        {
        }

        /// <summary>
        /// Property for constructing this singleton instance
        /// </summary>
        public static UserPreferences Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UserPreferences();
                }

                return instance;
            }
        }

        /// <summary>
        /// Property for user preference to search for employee by last name in lookups 
        /// (true) or by first name (false).
        /// </summary>
        public bool FindEmployeeByLastName
        {
            get
            {
                // Nothing is cached, so every read of this property queries the database again.
                return this.GetUserSettingForEmployeeLookup();
            }
        }

        /// <summary>
        /// Get the user settings from the database and check the value of the user setting.
        /// </summary>
        /// <returns>True/False</returns>
        /// <remarks>Defaults to true</remarks>
        private bool GetUserSettingForEmployeeLookup()
        {
            // Stays true when the setting is empty, its mode is not SQL, or its sort index is
            // NONE.
            bool userSetting = true;

            string lookupWindowSettings = string.Empty;
            using ( NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string systemSettings;
                lookupWindowSettings = FormManager.GetUserSettingsForLookupWindow(
                    connection, "employ", out systemSettings);
            }

            // SQL   9 | 0 |employ.fstnme|scrolllistbox1|lstname,fstnme,empidn,paydsc,rate,otcode|Employee Last Name,Employee First Name,SSN,Pay Code,Pay Rate,Pay Rate #|120,200,100,80,70,90

            if (!string.IsNullOrEmpty(lookupWindowSettings))
            {
                // Str_Nxt_Stx is called repeatedly on the same string by ref, so these reads must
                // follow the field order of the stored setting.
                string mode = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lookupWindowSettings, ZalriRix.StringUtilities.MBString.CHR165);
                if (mode == "SQL")
                {
                    string counter = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lookupWindowSettings, ZalriRix.StringUtilities.MBString.CHR165);
                    string sortIndex = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lookupWindowSettings, ZalriRix.StringUtilities.MBString.CHR165);
                    string infoOn = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lookupWindowSettings, ZalriRix.StringUtilities.MBString.CHR165);
                    // The fifth field holds the column list, separated by '|'.
                    string[] columns = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lookupWindowSettings, ZalriRix.StringUtilities.MBString.CHR165).Split('|');

                    if (sortIndex != "NONE")                    
                    {
                        // Remains -1 when no column starts with employ.fstnme, so any sort index
                        // other than -1 then gives true.
                        int firstNameColumnPosition = -1;                        
                        for(int i=0; i < columns.Count(); i++)
                        {
                            if (columns[i].StartsWith("employ.fstnme"))
                            {
                                firstNameColumnPosition = i;
                                break;
                            }
                        }

                        // False only when the sort index names the first-name column: with columns
                        // a|employ.fstnme|b the position is 1, so a sort index of 1 gives false
                        // and 0 gives true.
                        userSetting = (ZalriRix.StringUtilities.MBString.Str_Num_Val(sortIndex) != firstNameColumnPosition);
                    }
                }
            }

            return userSetting;
        }
    }
}
