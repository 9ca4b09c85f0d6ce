// Stand-in (see Interfaces.cs): the answers a plug-in gives its host. A failed call carries errors and,
// when the host should try again, after how long; a good one carries its messages and its data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelraRo.CloudConnector.Integration.Interfaces.DataContracts
{
    public class ErrorInformation
    {
        public ErrorInformation(string message, string userMessage)
        {
            Message = message;
            UserMessage = userMessage;
        }

        public string Message { get; }
        public string UserMessage { get; }
    }

    public class EntityErrorInformation<T>
    {
        public EntityErrorInformation(ErrorInformation error, T entity)
        {
            Error = error;
            Entity = entity;
        }

        public ErrorInformation Error { get; }
        public T Entity { get; }
    }

    public abstract class ResponseBase
    {
        protected ResponseBase(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages)
        {
            Errors = (errors ?? Enumerable.Empty<ErrorInformation>()).ToList();
            RetryAfter = retryAfter;
            Messages = (messages ?? Enumerable.Empty<string>()).ToList();
        }

        protected ResponseBase(IEnumerable<string> messages)
            : this(null, null, messages)
        {
        }

        public List<ErrorInformation> Errors { get; }
        public TimeSpan? RetryAfter { get; }
        public List<string> Messages { get; }
        public bool Succeeded => Errors.Count == 0;
    }

    /// <summary>A list of entities with the hash the host keeps to ask next time whether it changed.</summary>
    public class EntityContainer<T> : ResponseBase
    {
        public EntityContainer(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages)
            : base(errors, retryAfter, messages)
        {
            Entities = new T[0];
        }

        public EntityContainer(IEnumerable<string> messages, string hashValue, bool unchanged, T[] entities)
            : base(messages)
        {
            HashValue = hashValue;
            Unchanged = unchanged;
            Entities = entities ?? new T[0];
        }

        public string HashValue { get; }
        public bool Unchanged { get; }
        public T[] Entities { get; }
    }

    public class GetJobsResponse : EntityContainer<Job>
    {
        public GetJobsResponse(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages) : base(errors, retryAfter, messages) { }
        public GetJobsResponse(IEnumerable<string> messages, string hashValue, bool unchanged, Job[] jobs) : base(messages, hashValue, unchanged, jobs) { }
    }

    public class GetVendorsResponse : EntityContainer<Vendor>
    {
        public GetVendorsResponse(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages) : base(errors, retryAfter, messages) { }
        public GetVendorsResponse(IEnumerable<string> messages, string hashValue, bool unchanged, Vendor[] vendors) : base(messages, hashValue, unchanged, vendors) { }
    }

    public class GetContactsResponse : EntityContainer<CompanyContact>
    {
        public GetContactsResponse(IEnumerable<string> messages, string hashValue, bool unchanged, CompanyContact[] companyContacts, PersonContact[] personContacts)
            : base(messages, hashValue, unchanged, companyContacts)
        {
            PersonContacts = personContacts ?? new PersonContact[0];
        }

        public PersonContact[] PersonContacts { get; }
    }

    public class PostEntryResponse<T> : ResponseBase
    {
        public PostEntryResponse(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages) : base(errors, retryAfter, messages) { }
        public PostEntryResponse(IEnumerable<string> messages) : base(messages) { }

        public IEnumerable<T> AcceptedPostings { get; set; } = new List<T>();
        public IEnumerable<EntityErrorInformation<T>> RejectedPostings { get; set; } = new List<EntityErrorInformation<T>>();
    }

    public class VersionResponse : ResponseBase
    {
        public VersionResponse(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages) : base(errors, retryAfter, messages) { }
        public VersionResponse(IEnumerable<string> messages, string version) : base(messages) { Version = version; }
        public string Version { get; }
    }

    public class GetInterfaceVersionResponse : VersionResponse
    {
        public GetInterfaceVersionResponse(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages) : base(errors, retryAfter, messages) { }
        public GetInterfaceVersionResponse(IEnumerable<string> messages, string version) : base(messages, version) { }
    }

    public class GetProductVersionResponse : VersionResponse
    {
        public GetProductVersionResponse(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages) : base(errors, retryAfter, messages) { }
        public GetProductVersionResponse(IEnumerable<string> messages, string version) : base(messages, version) { }
    }

    public class AnswerResponse : ResponseBase
    {
        public AnswerResponse(IEnumerable<string> messages, bool answer) : base(messages) { Answer = answer; }
        public bool Answer { get; }
    }

    public class ValidCredentialsResponse : AnswerResponse { public ValidCredentialsResponse(IEnumerable<string> messages, bool valid) : base(messages, valid) { } public bool IsValid => Answer; }
    public class ValidApplicationAdministratorResponse : AnswerResponse { public ValidApplicationAdministratorResponse(IEnumerable<string> messages, bool valid) : base(messages, valid) { } }
    public class ApplicationAdministratorCredentialsRequiredResponse : AnswerResponse { public ApplicationAdministratorCredentialsRequiredResponse(IEnumerable<string> messages, bool required) : base(messages, required) { } }

    public class ValidateConnectionResponse : ResponseBase
    {
        public ValidateConnectionResponse(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages) : base(errors, retryAfter, messages) { }
        public ValidateConnectionResponse(IEnumerable<string> messages, bool valid, IEnumerable<string> warnings) : base(messages) { IsValidConnection = valid; Warnings = (warnings ?? Enumerable.Empty<string>()).ToList(); }
        public bool IsValidConnection { get; }
        public List<string> Warnings { get; } = new List<string>();
    }

    public class ValidConnectionsForCredentialsResponse : ResponseBase
    {
        public ValidConnectionsForCredentialsResponse(IEnumerable<string> messages, IEnumerable<Connection> connections) : base(messages) { Connections = (connections ?? Enumerable.Empty<Connection>()).ToList(); }
        public List<Connection> Connections { get; }
    }

    public class ReportListResponse : EntityContainer<ReportDescriptor>
    {
        public ReportListResponse(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> messages) : base(errors, retryAfter, messages) { }
        public ReportListResponse(IEnumerable<string> messages, string hashValue, bool unchanged, ReportDescriptor[] reports) : base(messages, hashValue, unchanged, reports) { }
    }

    public class RequestReportResponse : ResponseBase
    {
        public RequestReportResponse(IEnumerable<ErrorInformation> errors, TimeSpan? retryAfter, IEnumerable<string> fileLocations) : base(errors, retryAfter, null) { FileLocations = (fileLocations ?? Enumerable.Empty<string>()).ToList(); }
        public RequestReportResponse(IEnumerable<string> fileLocations, string responseFilePath) : base(null) { FileLocations = (fileLocations ?? Enumerable.Empty<string>()).ToList(); ResponseFilePath = responseFilePath; }
        public List<string> FileLocations { get; }
        public string ResponseFilePath { get; }
    }
}
