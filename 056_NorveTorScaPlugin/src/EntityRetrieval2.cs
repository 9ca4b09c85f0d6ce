/*
 * Serves the plugin's V2 entity retrieval. GetEmployeesV2 initializes the plugin, resolves
 * connectionInfo to a data path, validates the credentials, loads the employees and hashes them.
 * If the caller's hash matches, it returns an empty set. Every exit path calls DeInitializePlugin.
 * GetUnions touches no data and always returns an empty union container.
 */
namespace NorveTor.ScaPlugin
{
    using System;
    using System.Collections.Generic;
    using System.Security;

    using PelraRo.CloudConnector.Integration.Interfaces;
    using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
    using NorveTor.ScaPlugin.Entities;
    using NorveTor.ScaPlugin.Internal;
    using NorveTor.ScaPlugin.Shared;

    public class EntityRetrieval2 : IEntityRetrievalV2
    {
        public EntityContainer<EmployeeV2> GetEmployeesV2(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            // Create Default Company. When called by UI, InitializeCompanyContext is not called creating the default company.
            // Hence code will fail if default company is not created at this stage
            Initialization.InitializePlugin();

            var errors = new List<string>();
            var informationalMessages = new List<ErrorInformation>();
            TimeSpan? throttleSpecification;

            // A null or empty result means the connection info could not be mapped to a data path,
            // and execution skips to the UNC mapping error below.
            var resolvedConnectionString = Shared.Utilities.GetDataPathFromConnectionInfo(connectionInfo);
            if (!string.IsNullOrEmpty(resolvedConnectionString))
            {
                // On failed validation, the errors and messages filled by reference and the
                // throttle value from the out parameter are returned to the caller as they are.
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, resolvedConnectionString, ref errors, ref informationalMessages, out throttleSpecification))
                {
                    Initialization.DeInitializePlugin();
                    return new EntityContainer<EmployeeV2>(informationalMessages, throttleSpecification, errors);
                }

                try
                {
                    var employees = Employees.GetEmployeesV2(resolvedConnectionString);
                    // The caller sends back the hash it got last time. Equal hashes mean the
                    // employee data is unchanged since then.
                    var hashedUpdateValue = HashCode.GenerateHashCode(employees).ToString();

                    if (hashedUpdateValue == hashValue)
                    {
                        // Unchanged data is replaced by an empty array, so nothing is sent again,
                        // while the hash is still returned.
                        employees = new List<EmployeeV2>().ToArray();
                    }

                    return new EntityContainer<EmployeeV2>(errors, hashedUpdateValue, hashedUpdateValue == hashValue, employees);
                }
                catch (Exception ex)
                {
                    var message = string.Empty;
                    Shared.Utilities.FormatExceptionText(ex, message, ref informationalMessages);
                    // A failure while loading or hashing returns a fixed five-minute throttle,
                    // unlike the validation path, which passes through the throttle it got.
                    return new EntityContainer<EmployeeV2>(informationalMessages, new TimeSpan(0, 5, 0), errors);
                }
                finally
                {
                    Initialization.DeInitializePlugin();
                }
            }

            // The same text is used for both arguments. The throttle is null here, since no
            // validation ran.
            informationalMessages.Add(new ErrorInformation(Internal.Strings.UNCMapping_Error + ": " + connectionInfo, Internal.Strings.UNCMapping_Error + ": " + connectionInfo));
            Initialization.DeInitializePlugin();
            return new EntityContainer<EmployeeV2>(informationalMessages, null, errors);
        }

        public EntityContainer<Union> GetUnions(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            var errors = new List<string>();
            var updateValue = string.Empty;
            var noData = true;
            var unions = new List<Union>().ToArray();

            // The flag is true and the array is empty regardless of the arguments, so this reports
            // no union data.
            return new EntityContainer<Union>(errors, updateValue, noData, unions);
        }
    }
}
