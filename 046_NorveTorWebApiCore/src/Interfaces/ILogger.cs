/*
 * Logging contract with one method per category, such as information, security, SQL, web API
 * traffic, exceptions and debug. Most methods take the message, route and user as string-returning
 * delegates. SetThreadName labels the thread. ClientLog records entries sent by a client as plain
 * strings.
 */
using System;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ILogger
    {
        void SetThreadName(string name);

        /// <summary>
        /// Returns whether first-chance exception logging is on, so callers can test it before
        /// calling FirstChanceException.
        /// </summary>
        bool FirstChanceExpectionHandlingEnabled();
        /// <summary>
        /// Because these are Func&lt;string&gt; delegates, a string is built only if the
        /// implementation invokes the delegate. A category that is ignored therefore costs no
        /// formatting.
        /// </summary>
        void Information(Func<string> data, Func<string> route, Func<string> user);
        void Environment(Func<string> data, Func<string> route, Func<string> user);
        void Configuration(Func<string> data, Func<string> route, Func<string> user);
        void Detail(Func<string> data, Func<string> route, Func<string> user);
        void SecurityAudit(Func<string> data, Func<string> route, Func<string> user);
        void SecurityViolation(Func<string> data, Func<string> route, Func<string> user);
        void Warning(Func<string> data, Func<string> route, Func<string> user);
        void Error(Func<string> data, Func<string> route, Func<string> user);
        /// <summary>
        /// Only this method defaults route and user to null, so implementations must accept missing
        /// delegates here.
        /// </summary>
        void Exception(Exception x, Func<string> route = null, Func<string> user = null);
        void UnHandledException(Exception x, Func<string> route, Func<string> user);
        void FirstChanceException(Exception x, Func<string> route, Func<string> user);
        void Diagnostic(Func<string> data, Func<string> route, Func<string> user);
        void Debug(Func<string> data, Func<string> route, Func<string> user);
        void SQL(Func<string> data, Func<string> route, Func<string> user);
        void SQLError(Func<string> data, Func<string> route, Func<string> user);
        void SQLWarning(Func<string> data, Func<string> route, Func<string> user);
        void WebAPIRequest(Func<string> data, Func<string> route, Func<string> user);
        void WebAPIResponse(Func<string> data, Func<string> route, Func<string> user);
        void WebAPIError(Func<string> data, Func<string> route, Func<string> user);
        void WebAPIValidationFailure(Func<string> data, Func<string> route, Func<string> user);
        void WebAPIRequestPayload(Func<string> data, Func<string> route, Func<string> user);
        void WebAPIResponsePayload(Func<string> data, Func<string> route, Func<string> user);
        /// <summary>
        /// Unlike every other logging method, this takes plain strings, and when defaults to zero
        /// if the caller gives no time.
        /// </summary>
        void ClientLog(string type, string data, string route, string user, long when = 0);
    }
}
