/*
 * Telemetry contract with four TrackEvent overloads. Each records an event name and correlation
 * id, optionally with one named value, a metrics dictionary, or a message returned by a delegate.
 */
using System;
using System.Collections.Generic;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ITelemetryClient
    {
        void TrackEvent(string name, string correlationId);
        void TrackEvent(string name, string correlationId, string paramName, string value);
        void TrackEvent(string name, string correlationId, IDictionary<string, string> metrics);
        void TrackEvent(string name, string correlationId, Func<string> message);
    }
}
