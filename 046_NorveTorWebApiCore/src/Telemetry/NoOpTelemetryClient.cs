/*
 * Satisfies ITelemetryClient while discarding every event: all four TrackEvent overloads have
 * empty bodies, and the class is excluded from coverage.
 */
using NorveTor.WebApi.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace NorveTor.WebApi.Core.Telemetry
{
    [ExcludeFromCodeCoverage]
    public class NoOpTelemetryClient : ITelemetryClient
    {
        public void TrackEvent(string name, string correlationId)
        {
        }

        public void TrackEvent(string name, string correlationId, string paramName, string value)
        {
        }

        public void TrackEvent(string name, string correlationId, IDictionary<string, string> metrics)
        {
        }

        /// <summary>
        /// The message delegate is never invoked, so any work it would do is skipped.
        /// </summary>
        public void TrackEvent(string name, string correlationId, Func<string> message)
        {
        }
    }
}
