using System;
using System.Collections.Generic;
using NorveTor.SharedBetweenClientAndServer_v1;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// What every endpoint answers: whether the call passed validation, the messages and feedback codes
    /// raised when it did not, and the response itself (given even then).
    /// </summary>
    public class ResultModel<T>
    {
        public bool Success { get; set; } = true;
        public List<string> Errors { get; set; } = new List<string>();
        public List<FeedbackCode> FeedbackCodes { get; set; } = new List<FeedbackCode>();
        public T Response { get; set; }
    }
}
