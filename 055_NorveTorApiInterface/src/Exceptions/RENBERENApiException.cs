namespace NorveTor.ApiInterface.Exceptions
{
    using System;

    /// <summary>
    /// An exception that is thrown when RENBEREN does not allow <see cref="NorveTor_Interface"/> to 
    /// access the current entity. This is due to a limitation in RENBEREN's UI.
    /// </summary>
    public class ApiAccessNotAllowedForEntityException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiAccessNotAllowedForEntityException"/>.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        public ApiAccessNotAllowedForEntityException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// An exception that is thrown when there are two or more entities within the 
    /// current <see cref="RENBERENSupportedEntityType "/> (Vendor, Client, or Job) matching the 
    /// same reference expected.
    /// <para>
    /// For example, if a client is added to RENBEREN with the same client number for a different
    /// client, this exception will be thrown when <see cref="NorveTor_Interface "/> attempts
    /// to perform an action on an entity with the client number it expected.
    /// </para>
    /// </summary>
    public class ApiDuplicateEntityException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiDuplicateEntityException"/>.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        public ApiDuplicateEntityException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// An exception that is thrown when RENBEREN API has not initialized properly, or is unable
    /// to interface with the current RENBEREN company. This usually occurs if RENBEREN is not
    /// open with a company, or an error occurred in RENBEREN while attempting to initialize.
    /// </summary>
    public class ApiInitializationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiInitializationException"/>.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        public ApiInitializationException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// An exception that is thrown when data was not able to be updated successfully for
    /// any reason.
    /// <para>
    /// One of the most common causes of this is if a user has a job record opened
    /// or another activity is taking place involving the current entity record while
    /// <see cref="NorveTor_Interface"/> is attempting to update its information.
    /// </para>
    /// </summary>
    public class ApiUpdateException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiUpdateException"/>.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        public ApiUpdateException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// An exception that is thrown when validation of a data structure failed for any reason.
    /// For example, if five addresses are recieved, but only four fit, an exception will be thrown
    /// to let the user know that this data structure cannot be handled.
    /// </summary>
    public class ApiValidationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiValidationException"/>.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        public ApiValidationException(string message) : base(message)
        {
        }
    }
}
