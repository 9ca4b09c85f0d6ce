using System;

namespace NorveTor.Database.Common
{
    /// <summary>
    /// Instance extensions on the database to interact with the Settings collections.
    /// </summary>
    /// <remarks>
    /// This class is static.
    /// </remarks>
    public static class Setting_Extensions
    {
        /// <summary>
        /// Returns the boolean value of the setting for named setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="scope">The scope of the settings.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static bool GetSetting(this NorveTor.SQL.Database database, string name, bool defaultValue, Scope scope)
        {
            // These initial values are overwritten, because SetScope assigns all three out
            // parameters.
            string product = null;
            string user = null;
            string machine = null;

            // Product, user and machine are resolved on the client before the lookup. Each flag in
            // scope adds a call to GetProduct, GetUser or GetMachine before the query runs.
            SetScope(scope, database, out product, out user, out machine);

            // This forwards to the overload that takes explicit product, user and machine values.
            // Calling that overload directly allows any combination of values, including ones that
            // differ from the current context.
            return database.GetSetting(name, defaultValue, product, user, machine);
        }

        /// <summary>
        /// Returns the integer value of the setting for named setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="scope">The scope of the settings.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static long GetSetting(this NorveTor.SQL.Database database, string name, long defaultValue, Scope scope)
        {
            string product = null;
            string user = null;
            string machine = null;

            SetScope(scope, database, out product, out user, out machine);

            return database.GetSetting(name, defaultValue, product, user, machine);
        }

        /// <summary>
        /// Returns the decimal value of the setting for named setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="scope">The scope of the settings.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static decimal GetSetting(this NorveTor.SQL.Database database, string name, decimal defaultValue, Scope scope)
        {
            string product = null;
            string user = null;
            string machine = null;

            SetScope(scope, database, out product, out user, out machine);

            return database.GetSetting(name, defaultValue, product, user, machine);
        }

        /// <summary>
        /// Returns the date and time value of the setting for named setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="scope">The scope of the settings.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static DateTime GetSetting(this NorveTor.SQL.Database database, string name, DateTime defaultValue, Scope scope)
        {
            string product = null;
            string user = null;
            string machine = null;

            SetScope(scope, database, out product, out user, out machine);

            return database.GetSetting(name, defaultValue, product, user, machine);
        }

        /// <summary>
        /// Returns the guid value of the setting for named setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="scope">The scope of the settings.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static Guid GetSetting(this NorveTor.SQL.Database database, string name, Guid defaultValue, Scope scope)
        {
            string product = null;
            string user = null;
            string machine = null;

            SetScope(scope, database, out product, out user, out machine);

            return database.GetSetting(name, defaultValue, product, user, machine);
        }

        /// <summary>
        /// Returns the text value of the setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default when the setting is not found.</param>
        /// <param name="scope">The scope of the settings.</param>
        /// <returns>The value of the setting or default when the setting is not found.</returns>
        public static string GetSetting(this NorveTor.SQL.Database database, string name, string defaultValue, Scope scope)
        {
            string product = null;
            string user = null;
            string machine = null;

            SetScope(scope, database, out product, out user, out machine);

            return database.GetSetting(name, defaultValue, product, user, machine);
        }


        /// <summary>
        /// Returns the boolean value of the setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="product">The product.</param>
        /// <param name="user">The User.</param>
        /// <param name="machine">The machine.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static bool GetSetting(this NorveTor.SQL.Database database, string name, bool defaultValue, string product, string user, string machine)
        {
            // A new connection is created and disposed on every call, so reading several settings
            // costs one connection per setting. The using blocks close the reader, command and
            // connection even when the read throws.
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("@Name", name);
                // The fallback is sent to the database with the lookup, so one round trip returns
                // either the stored value or this default.
                command.SetParameter("@DefaultValue", defaultValue);
                // Product, user and machine are always sent, even when null. Which setting matches
                // when a value is null is decided by the stored procedure.
                command.SetParameter("@Product", product);
                command.SetParameter("@User", user);
                command.SetParameter("@Machine", machine);

                using (var reader = command.ExecuteStoredProcedure("[Common].[Setting_GetBoolean]"))
                {
                    // The result of Read is ignored, so the procedure is expected to always return
                    // one row, holding the stored value or the default. If no row comes back,
                    // GetBoolean throws instead of returning the default.
                    reader.Read();

                    // Only the first column of the first row is read. A NULL there makes
                    // GetBoolean throw, so the default has to be resolved inside the procedure,
                    // not here.
                    return reader.GetBoolean(0);
                }
            }
        }

        /// <summary>
        /// Returns the integer value of the setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="product">The product.</param>
        /// <param name="user">The user.</param>
        /// <param name="machine">The machine.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static long GetSetting(this NorveTor.SQL.Database database, string name, long defaultValue, string product, string user, string machine)
        {
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("@Name", name);
                command.SetParameter("@DefaultValue", defaultValue);
                command.SetParameter("@Product", product);
                command.SetParameter("@User", user);
                command.SetParameter("@Machine", machine);

                // The integer procedure is read with GetInt64, so the first column has to come
                // back as a 64-bit integer. A narrower integer column makes the typed getter throw
                // instead of converting.
                using (var reader = command.ExecuteStoredProcedure("[Common].[Setting_GetInteger]"))
                {
                    reader.Read();

                    return reader.GetInt64(0);
                }
            }
        }

        /// <summary>
        /// Returns the decimal value of the setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="product">The product.</param>
        /// <param name="user">The user.</param>
        /// <param name="machine">The machine.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static decimal GetSetting(this NorveTor.SQL.Database database, string name, decimal defaultValue, string product, string user, string machine)
        {
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("@Name", name);
                command.SetParameter("@DefaultValue", defaultValue);
                command.SetParameter("@Product", product);
                command.SetParameter("@User", user);
                command.SetParameter("@Machine", machine);

                // GetDecimal expects a decimal column. A float result throws rather than being
                // converted.
                using (var reader = command.ExecuteStoredProcedure("[Common].[Setting_GetNumber]"))
                {
                    reader.Read();

                    return reader.GetDecimal(0);
                }
            }
        }

        /// <summary>
        /// Returns the date and time value of the setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="product">The product.</param>
        /// <param name="user">The User.</param>
        /// <param name="machine">The machine.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static DateTime GetSetting(this NorveTor.SQL.Database database, string name, DateTime defaultValue, string product, string user, string machine)
        {
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("@Name", name);
                command.SetParameter("@DefaultValue", defaultValue);
                command.SetParameter("@Product", product);
                command.SetParameter("@User", user);
                command.SetParameter("@Machine", machine);

                // The date is read as it is stored. No time zone conversion is applied here.
                using (var reader = command.ExecuteStoredProcedure("[Common].[Setting_GetDateTime]"))
                {
                    reader.Read();

                    return reader.GetDateTime(0);
                }
            }
        }

        /// <summary>
        /// Returns the guid value of the setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default value when the setting is not found.</param>
        /// <param name="product">The product.</param>
        /// <param name="user">The User.</param>
        /// <param name="machine">The machine.</param>
        /// <returns>The value of the setting or the default value when the setting is not found.</returns>
        public static Guid GetSetting(this NorveTor.SQL.Database database, string name, Guid defaultValue, string product, string user, string machine)
        {
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("@Name", name);
                command.SetParameter("@DefaultValue", defaultValue);
                command.SetParameter("@Product", product);
                command.SetParameter("@User", user);
                command.SetParameter("@Machine", machine);

                using (var reader = command.ExecuteStoredProcedure("[Common].[Setting_GetGuid]"))
                {
                    reader.Read();

                    return reader.GetGuid(0);
                }
            }
        }

        /// <summary>
        /// Returns the text value of the setting.
        /// </summary>
        /// <param name="name">The setting name.</param>
        /// <param name="defaultValue">The default when the setting is not found.</param>
        /// <param name="product">The product.</param>
        /// <param name="user">The user.</param>
        /// <param name="machine">The machine.</param>
        /// <returns>The value of the setting or default when the setting is not found.</returns>
        public static string GetSetting(this NorveTor.SQL.Database database, string name, string defaultValue, string product, string user, string machine)
        {
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("@Name", name);
                command.SetParameter("@DefaultValue", defaultValue);
                command.SetParameter("@Product", product);
                command.SetParameter("@User", user);
                command.SetParameter("@Machine", machine);

                // GetString throws on NULL, so a null defaultValue only returns cleanly if the
                // procedure never passes a NULL back as its result.
                using (var reader = command.ExecuteStoredProcedure("[Common].[Setting_GetText]"))
                {
                    reader.Read();

                    return reader.GetString(0);
                }
            }
        }

        /// <summary>
        /// Resolves the scope flags into the product, user and machine values passed to the stored
        /// procedures. The out parameters are reset to null first, so a scope with no flags set
        /// yields three nulls.
        /// </summary>
        private static void SetScope(Scope scope, NorveTor.SQL.Database database, out string product, out string user, out string machine)
        {
            // An out parameter must be assigned on every path, and these nulls are also the result
            // for any dimension not asked for.
            product = null;
            user = null;
            machine = null;

            // Scope is treated as a set of flags, so each test is independent and a combined scope
            // fills several values. Any flag left clear keeps its value null, and null is what
            // reaches the stored procedure for that dimension.
            if ((scope & Scope.Product) == Scope.Product)
            {
                product = database.GetProduct();
            }

            if ((scope & Scope.User) == Scope.User)
            {
                user = database.GetUser();
            }

            if ((scope & Scope.Machine) == Scope.Machine)
            {
                machine = database.GetMachine();
            }
        }
    }
}
