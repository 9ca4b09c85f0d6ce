/*
 * Answers the host's entity requests through IEntityRetrieval, one method per entity kind, each
 * taking a user name, a SecureString password, connection info and the hash the caller last
 * received. Most methods follow the same path: initialize the plugin, turn connectionInfo into a
 * data path, validate the credentials against it, read the entities from that path, hash them and
 * compare with the caller's hash, then deinitialize. Failures go back in the response as the
 * Errors and Warnings lists plus an optional TimeSpan. GetContacts, GetPayPeriods and
 * GetCategories build empty results without touching the plugin, and GetPayTypes hashes a list
 * read without a data path.
 */
using PelraRo.CloudConnector.Integration.Interfaces;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using NorveTor.ScaPlugin.Entities;
using NorveTor.ScaPlugin.Internal;
using NorveTor.ScaPlugin.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace NorveTor.ScaPlugin
{
    /// <summary>
    /// Holds no fields, so calls share no instance state; anything shared between calls lives
    /// behind the static Initialization, Utilities and reader classes.
    /// </summary>
    public class EntityRetrieval : IEntityRetrieval
    {
        /// <summary>
        /// Ignores all four arguments and neither initializes nor validates, so it succeeds even
        /// with a bad connection.
        /// </summary>
        public GetContactsResponse GetContacts(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            List<string> Warnings = new List<string>();          
            string _hashValue = string.Empty;
            bool _hasChanged = true;

            // The response gets empty arrays rather than null. The hash is empty and the flag is
            // true, the opposite of the readers' empty case, where the flag is true only on a hash
            // match.
            CompanyContact[] _companyContacts = new List<CompanyContact>().ToArray();
            PersonContact[] _personContacts = new List<PersonContact>().ToArray();

            return new GetContactsResponse(Warnings, _hashValue, _hasChanged, _companyContacts, _personContacts);
        }

        /// <summary>
        /// The template the other reader methods copy. Only the reader call and the response type
        /// differ between them, so a change to the flow must be repeated in each copy.
        /// </summary>
        public GetJobsResponse GetJobs(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            // Every return shown below first calls DeInitializePlugin: directly on the two early
            // exits, and through the finally block for the try path. A new early return must do
            // the same.
            Initialization.InitializePlugin();

            List<string> Warnings = new List<string>();
            List<ErrorInformation> Errors = new List<ErrorInformation>();
            TimeSpan? waitTime;

            // The connection info is mapped to a data path here. An empty or null result means the
            // mapping failed and leads to the else branch, which never validates.
            string dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInfo);

            if (!string.IsNullOrEmpty(dataPath))
            {
                // Validation adds its messages to the same Warnings and Errors lists through ref
                // and sets waitTime through out. On failure those lists and that TimeSpan form the
                // whole response.
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dataPath, ref Warnings, ref Errors, out waitTime))
                {
                    Initialization.DeInitializePlugin();
                    return new GetJobsResponse(Errors, waitTime, Warnings);
                }

                try
                {
                    // Only this read and the hashing after it sit inside the try. Exceptions from
                    // mapping or validation above are not caught by this method.
                    Job[] _jobs = Jobs.GetJobs(dataPath);

                    // The hash goes back to the caller as a string, so the caller can send it on
                    // its next request as hashValue.
                    string _hashValue = HashCode.GenerateHashCode(_jobs).ToString();
                    // The flag is true when the new hash equals the caller's. For example, caller
                    // sends "12345" and the jobs hash to "12345": the flag is true and the array
                    // is emptied. If they hash to "67890", the flag is false and all jobs are
                    // returned with "67890".
                    bool _hasChanged = _hashValue == hashValue;
                    if (_hasChanged) _jobs = new List<Job>().ToArray();

                    // The success constructor takes Warnings, not Errors. Anything in Errors at
                    // this point is not passed on.
                    return new GetJobsResponse(Warnings, _hashValue, _hasChanged, _jobs);
                }
                catch (Exception ex)
                {
                    var innerMessage = string.Empty;
                    // Turns the exception into entries appended to Errors. The empty innerMessage
                    // is passed by value, so this method never sees it change.
                    Utilities.FormatExceptionText(ex, innerMessage, ref Errors);
                    // A read failure always carries a fixed TimeSpan of five minutes, built as
                    // hours 0, minutes 5, seconds 0. This differs from the validation failure,
                    // which passes on whatever waitTime validation set.
                    return new GetJobsResponse(Errors, new TimeSpan(0, 5, 0), Warnings);
                }
                finally
                {
                    // Runs after either return in the try or the catch, so the plugin is
                    // deinitialized once on both outcomes.
                    Initialization.DeInitializePlugin();
                }
            }
            else
            {
                // The same text, the mapping error string plus the raw connectionInfo, fills both
                // arguments of ErrorInformation.
                Errors.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInfo, Strings.UNCMapping_Error + ": " + connectionInfo));
                Initialization.DeInitializePlugin();
                // An unmapped path returns a null TimeSpan, unlike the five-minute value on a read
                // failure.
                return new GetJobsResponse(Errors, null, Warnings);
            }
        }

        /// <summary>
        /// Same flow as GetJobs, reading vendors from the mapped data path.
        /// </summary>
        public GetVendorsResponse GetVendors(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            Initialization.InitializePlugin();

            List<string> Warnings = new List<string>();
            List<ErrorInformation> Errors = new List<ErrorInformation>();
            TimeSpan? waitTime;

            string dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInfo);

            if (!string.IsNullOrEmpty(dataPath))
            {
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dataPath, ref Warnings, ref Errors, out waitTime))
                {
                    Initialization.DeInitializePlugin();
                    return new GetVendorsResponse(Errors, waitTime, Warnings);
                }

                try
                {
                    var _vendors = Vendors.GetVendors(dataPath);

                    string _hashValue = HashCode.GenerateHashCode(_vendors).ToString();
                    bool _hasChanged = _hashValue == hashValue;
                    // When the caller's hash matches, the vendors are replaced by an empty Vendor
                    // array, and only the hash and flag carry information.
                    if (_hasChanged) _vendors = new List<Vendor>().ToArray();

                    return new GetVendorsResponse(Warnings, _hashValue, _hasChanged, _vendors);
                }
                catch (Exception ex)
                {
                    var innerMessage = string.Empty;
                    Utilities.FormatExceptionText(ex, innerMessage, ref Errors);
                    return new GetVendorsResponse(Errors, new TimeSpan(0, 5, 0), Warnings);
                }
                finally
                {
                    Initialization.DeInitializePlugin();
                }
            }
            else
            {
                Errors.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInfo, Strings.UNCMapping_Error + ": " + connectionInfo));
                Initialization.DeInitializePlugin();
                return new GetVendorsResponse(Errors, null, Warnings);
            }
        }
             
        /// <summary>
        /// Same flow as GetJobs, but the result is the generic EntityContainer. Its failure and
        /// success constructors take the same arguments as GetJobsResponse.
        /// </summary>
        public EntityContainer<Equipment> GetEquipments(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            Initialization.InitializePlugin();

            List<string> Warnings = new List<string>();
            List<ErrorInformation> Errors = new List<ErrorInformation>();
            TimeSpan? waitTime;

            string dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInfo);

            if (!string.IsNullOrEmpty(dataPath))
            {
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dataPath, ref Warnings, ref Errors, out waitTime))
                {
                    Initialization.DeInitializePlugin();
                    return new EntityContainer<Equipment>(Errors, waitTime, Warnings);
                }

                try
                {
                    Equipment[] _equipments = Equipments.GetEquipments(dataPath);

                    string _hashValue = HashCode.GenerateHashCode(_equipments).ToString();
                    bool _hasChanged = _hashValue == hashValue;
                    // A matching hash empties the equipment array before it is wrapped.
                    if (_hasChanged) _equipments = new List<Equipment>().ToArray();

                    return new EntityContainer<Equipment>(Warnings, _hashValue, _hasChanged, _equipments);
                }
                catch (Exception ex)
                {
                    var innerMessage = string.Empty;
                    Utilities.FormatExceptionText(ex, innerMessage, ref Errors);
                    // Five-minute TimeSpan as in the other readers.
                    return new EntityContainer<Equipment>(Errors, new TimeSpan(0, 5, 0), Warnings);
                }
                finally
                {
                    Initialization.DeInitializePlugin();
                }
            }
            else
            {
                Errors.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInfo, Strings.UNCMapping_Error + ": " + connectionInfo));
                Initialization.DeInitializePlugin();
                return new EntityContainer<Equipment>(Errors, null, Warnings);
            }
        }
             
        /// <summary>
        /// Returns an empty PayPeriod container with an empty hash and the flag set, without
        /// initializing the plugin or reading the arguments.
        /// </summary>
        public EntityContainer<PayPeriod> GetPayPeriods(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            List<string> Warnings = new List<string>();
            string _hashValue = string.Empty;
            bool _hasChanged = true;

            PayPeriod[] _payPeriods = new List<PayPeriod>().ToArray();

            return new EntityContainer<PayPeriod>(Warnings, _hashValue, _hasChanged, _payPeriods);
        }
        
        /// <summary>
        /// Same flow as GetJobs for certifications read from the data path.
        /// </summary>
        public EntityContainer<Certification> GetCertifications(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            Initialization.InitializePlugin();

            List<string> Warnings = new List<string>();
            List<ErrorInformation> Errors = new List<ErrorInformation>();
            TimeSpan? waitTime;

            string dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInfo);

            if (!string.IsNullOrEmpty(dataPath))
            {
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dataPath, ref Warnings, ref Errors, out waitTime))
                {
                    Initialization.DeInitializePlugin();
                    return new EntityContainer<Certification>(Errors, waitTime, Warnings);
                }

                try
                {
                    var _certifications = Certifications.GetCertifications(dataPath);

                    string _hashValue = HashCode.GenerateHashCode(_certifications).ToString();
                    bool _hasChanged = _hashValue == hashValue;
                    // Emptied only when the computed hash equals hashValue. A null or stale
                    // hashValue from the caller always yields the full list.
                    if (_hasChanged) _certifications = new List<Certification>().ToArray();

                    return new EntityContainer<Certification>(Warnings, _hashValue, _hasChanged, _certifications);
                }
                catch (Exception ex)
                {
                    var innerMessage = string.Empty;
                    Utilities.FormatExceptionText(ex, innerMessage, ref Errors);
                    return new EntityContainer<Certification>(Errors, new TimeSpan(0, 5, 0), Warnings);
                }
                finally
                {
                    Initialization.DeInitializePlugin();
                }
            }
            else
            {
                Errors.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInfo, Strings.UNCMapping_Error + ": " + connectionInfo));
                Initialization.DeInitializePlugin();
                return new EntityContainer<Certification>(Errors, null, Warnings);
            }
        }

        /// <summary>
        /// Skips initialization, path mapping, validation and the try block. PayTypes.GetPayTypes
        /// takes no data path, so any exception it or the hashing throws reaches the caller.
        /// </summary>
        public EntityContainer<PayType> GetPayTypes(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            List<string> Warnings = new List<string>();
            PayType[] _payTypes = PayTypes.GetPayTypes();

            string _hashValue = HashCode.GenerateHashCode(_payTypes).ToString();
            // Same comparison as the readers. A caller that sends back the last hash gets an empty
            // array while the pay types are unchanged.
            bool _hasChanged = _hashValue == hashValue;
            if (_hasChanged) _payTypes = new List<PayType>().ToArray();

            return new EntityContainer<PayType>(Warnings, _hashValue, _hasChanged, _payTypes);
        }
        
        /// <summary>
        /// Same flow as GetJobs for employees read from the data path.
        /// </summary>
        public EntityContainer<Employee> GetEmployees(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            Initialization.InitializePlugin();

            List<string> Warnings = new List<string>();
            List<ErrorInformation> Errors = new List<ErrorInformation>();
            TimeSpan? waitTime;

            string dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInfo);

            if (!string.IsNullOrEmpty(dataPath))
            {
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dataPath, ref Warnings, ref Errors, out waitTime))
                {
                    Initialization.DeInitializePlugin();
                    return new EntityContainer<Employee>(Errors, waitTime, Warnings);
                }

                try
                {
                    var _employees = Employees.GetEmployees(dataPath);

                    string _hashValue = HashCode.GenerateHashCode(_employees).ToString();
                    bool _hasChanged = _hashValue == hashValue;
                    // Replaces the employees with an empty array on a hash match.
                    if (_hasChanged) _employees = new List<Employee>().ToArray();

                    return new EntityContainer<Employee>(Warnings, _hashValue, _hasChanged, _employees);
                }
                catch (Exception ex)
                {
                    var innerMessage = string.Empty;
                    Utilities.FormatExceptionText(ex, innerMessage, ref Errors);
                    return new EntityContainer<Employee>(Errors, new TimeSpan(0, 5, 0), Warnings);
                }
                finally
                {
                    Initialization.DeInitializePlugin();
                }
            }
            else
            {
                Errors.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInfo, Strings.UNCMapping_Error + ": " + connectionInfo));
                Initialization.DeInitializePlugin();
                return new EntityContainer<Employee>(Errors, null, Warnings);
            }
        }

        /// <summary>
        /// Like GetPayPeriods, returns an empty Category container with an empty hash and the flag
        /// true, touching neither the plugin nor the arguments.
        /// </summary>
        public EntityContainer<Category> GetCategories(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            List<string> Warnings = new List<string>();
            string _hashValue = string.Empty;
            bool _hasChanged = true;

            Category[] _categories = new List<Category>().ToArray();

            return new EntityContainer<Category>(Warnings, _hashValue, _hasChanged, _categories);
        }
             
        /// <summary>
        /// Same flow as GetJobs for cost codes read from the data path.
        /// </summary>
        public EntityContainer<CostCode> GetCostCodes(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            Initialization.InitializePlugin();

            List<string> Warnings = new List<string>();
            List<ErrorInformation> Errors = new List<ErrorInformation>();
            TimeSpan? waitTime;

            string dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInfo);

            if (!string.IsNullOrEmpty(dataPath))
            {
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dataPath, ref Warnings, ref Errors, out waitTime))
                {
                    Initialization.DeInitializePlugin();
                    return new EntityContainer<CostCode>(Errors, waitTime, Warnings);
                }

                try
                {
                    var _costCodes = CostCodes.GetCostCodes(dataPath);

                    string _hashValue = HashCode.GenerateHashCode(_costCodes).ToString();
                    bool _hasChanged = _hashValue == hashValue;
                    // A hash match sends an empty CostCode array together with the unchanged hash.
                    if (_hasChanged) _costCodes = new List<CostCode>().ToArray();

                    return new EntityContainer<CostCode>(Warnings, _hashValue, _hasChanged, _costCodes);
                }
                catch (Exception ex)
                {
                    var innerMessage = string.Empty;
                    Utilities.FormatExceptionText(ex, innerMessage, ref Errors);
                    return new EntityContainer<CostCode>(Errors, new TimeSpan(0, 5, 0), Warnings);
                }
                finally
                {
                    Initialization.DeInitializePlugin();
                }
            }
            else
            {
                // Same unmapped-path error as the other readers, reported with a null TimeSpan.
                Errors.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInfo, Strings.UNCMapping_Error + ": " + connectionInfo));
                Initialization.DeInitializePlugin();
                return new EntityContainer<CostCode>(Errors, null, Warnings);
            }
        }
             
        /// <summary>
        /// Same flow as GetJobs for sub jobs read from the data path.
        /// </summary>
        public EntityContainer<SubJob> GetSubJobs(string userName, SecureString password, string connectionInfo, string hashValue)
        {
            Initialization.InitializePlugin();

            List<string> Warnings = new List<string>();
            List<ErrorInformation> Errors = new List<ErrorInformation>();
            TimeSpan? waitTime;

            string dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInfo);

            if (!string.IsNullOrEmpty(dataPath))
            {
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dataPath, ref Warnings, ref Errors, out waitTime))
                {
                    Initialization.DeInitializePlugin();
                    return new EntityContainer<SubJob>(Errors, waitTime, Warnings);
                }

                try
                {
                    var _subJobs = SubJobs.GetSubJobs(dataPath);

                    string _hashValue = HashCode.GenerateHashCode(_subJobs).ToString();
                    bool _hasChanged = _hashValue == hashValue;
                    // On a hash match the sub jobs are dropped and an empty array is returned.
                    if (_hasChanged) _subJobs = new List<SubJob>().ToArray();

                    return new EntityContainer<SubJob>(Warnings, _hashValue, _hasChanged, _subJobs);
                }
                catch (Exception ex)
                {
                    var innerMessage = string.Empty;
                    Utilities.FormatExceptionText(ex, innerMessage, ref Errors);
                    return new EntityContainer<SubJob>(Errors, new TimeSpan(0, 5, 0), Warnings);
                }
                finally
                {
                    // Deinitializes after success or a caught read failure.
                    Initialization.DeInitializePlugin();
                }
            }
            else
            {
                Errors.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInfo, Strings.UNCMapping_Error + ": " + connectionInfo));
                Initialization.DeInitializePlugin();
                return new EntityContainer<SubJob>(Errors, null, Warnings);
            }
        }
    }
}
