/*
 * Route templates and path segments for the web API, plus a mapping from a role segment to a
 * schema name. The full routes are compile-time constants, so they can serve as attribute
 * arguments. The segment constants hold the pieces with leading slashes. RoleToSchema switches on
 * the role segments, so a caller's role string must match one of them exactly.
 */
using System;

namespace NorveTor.WebApi.Core.Helpers {
  public class Endpoint {

    // ACTION EXECUTORS

    public const string Ping_Generic = "api/ping";
    public const string Test_Generic = "api/test";
    public const string Log_TimEntry = "api/log/timeentry";

    /// <summary>
    /// Each singular name ending in {id} pairs with a plural name for the same path without the id.
    /// </summary>
    public const string Job_Generic = "api/job/{id}";
    public const string Jobs_Generic = "api/job";

    public const string Job_TimeEntry = "api/job/timeentry/{id}";
    public const string Jobs_TimeEntry = "api/job/timeentry";

    public const string Job_TimeReview = "api/job/timereview/{id}";
    public const string Jobs_TimeReview = "api/job/timereview";

    public const string Certification_TimeEntry = "api/certification/timeentry";

    public const string CostCodes_Generic = "api/costcode";
    public const string CostCodes_TimeEntry = "api/costcode/timeentry";

    public const string Employee_Generic = "api/employee/{id}";
    public const string Employees_Generic = "api/employee";

    public const string Equipments_Generic = "api/equipment";
    public const string Equipments_TimeEntry = "api/equipment/timeentry";

    public const string EULA_TimeEntry = "api/eula/timeentry";
    public const string Legalese_TimeEntry = "api/legalese/timeentry";
    public const string Settings_TimeEntry = "api/settings/timeentry";

    public const string TimeOffSettings_TimeEntry = "api/timeoffsettings/timeentry";

    public const string ProtocolVersion_Generic = "api/protocolversion";

    public const string TimeCard_TimeEntry = "api/timecard/timeentry/{id}";
    public const string TimeCards_TimeEntry = "api/timecard/timeentry";

    public const string TimeCard_TimeReview = "api/timecard/timereview/{id}";
    public const string TimeCards_TimeReview = "api/timecard/timereview";

    public const string TimeCard_TimeReview_Accept = "api/timecard/timereview/accept/{id}";
    public const string TimeCard_TimeReview_Reject = "api/timecard/timereview/reject/{id}";

    public const string TimeCard_TimeOff = "api/timecard/timeoff/{id}";
    public const string TimeCards_TimeOff = "api/timecard/timeoff";

    public const string RSVP_Generic = "api/rsvp";

    public const string FieldReportHeader_Generic = "api/fieldreport/header/{id}";
    public const string FieldReportHeaders_Generic = "api/fieldreport/header";
    /// <summary>
    /// This route places the field report id in the middle of the path, before the order segment,
    /// rather than at the end like the {id} routes.
    /// </summary>
    public const string FieldReportHeader_Orders_Generic = "api/fieldreport/{fieldReportId}/order";

    //--- Segments for filter path
    public const string Job = "/job";
    public const string Certification = "/certification";
    public const string CostCode = "/costcode";
    public const string Employee = "/employee";
    public const string Equipment = "/equipment";
    public const string EULA = "/eula";
    public const string Legalese = "/legalese";
    public const string Settings = "/settings";
    public const string TimeOffSettings = "/timeoffsettings";
    public const string ProtocolVersion = "/protocolversion";
    public const string TimeCard = "/timecard";
    public const string RSVP = "/rsvp";
    public const string FieldReport = "/fieldreport";
    public const string Header = "/header";
    public const string Order = "/order";

    //--- Segments for role path
    public const string Log = "/log";
    public const string Ping = "/ping";
    public const string Test = "/test";
    public const string Generic = "/generic";
    public const string TimeEntry = "/timeentry";
    public const string TimeReview = "/timereview";
    public const string TimeOff = "/timeoff";

    //--- Segments for entity id
    const string api = "api";
    const string id = "/{id}";
    const string fieldReportId = "/{fieldReportId}";
    const string Accept = "/accept";
    const string Reject = "/reject";

    /// <summary>
    /// Maps a role segment to a schema name: /generic gives WebAPI, /timeentry and /timeoff both
    /// give RTE, and /timereview gives RTR. String switch matching is exact and case-sensitive, so
    /// "/TimeEntry" or "timeentry" throws.
    /// </summary>
    public static string RoleToSchema(string role) {
      // Log, Ping and Test sit with the role segments but have no case here, so passing them also
      // throws.
      switch (role) {
        case Endpoint.Generic: return "WebAPI";
        case Endpoint.TimeEntry:
        case Endpoint.TimeOff: return "RTE";
        case Endpoint.TimeReview: return "RTR";
        default:
          break;
      }

      // Every unmatched role, null included, leaves the switch through default and reaches this
      // throw.
      throw new InvalidOperationException("Argument “role” needs to be “/generic”, “/timeentry”, “/timeoff”, or “/timereview”.");
    }
  }
}
