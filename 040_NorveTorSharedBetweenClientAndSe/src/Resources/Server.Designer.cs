namespace NorveTor.SharedBetweenClientAndServer_v1.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Server
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Server()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorveTor.SharedBetweenClientAndServer_v1.Resources.Server", typeof(Server).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string _0000_Success {
            get {
                return ResourceManager.GetString("0000-Success", resourceCulture);
            }
        }

        internal static string _0001_NameResolutionFailure {
            get {
                return ResourceManager.GetString("0001-NameResolutionFailure", resourceCulture);
            }
        }

        internal static string _0002_ConnectFailure {
            get {
                return ResourceManager.GetString("0002-ConnectFailure", resourceCulture);
            }
        }

        internal static string _0003_ReceiveFailure {
            get {
                return ResourceManager.GetString("0003-ReceiveFailure", resourceCulture);
            }
        }

        internal static string _0004_SendFailure {
            get {
                return ResourceManager.GetString("0004-SendFailure", resourceCulture);
            }
        }

        internal static string _0005_PipelineFailure {
            get {
                return ResourceManager.GetString("0005-PipelineFailure", resourceCulture);
            }
        }

        internal static string _0006_RequestCanceled {
            get {
                return ResourceManager.GetString("0006-RequestCanceled", resourceCulture);
            }
        }

        internal static string _0007_ProtocolError {
            get {
                return ResourceManager.GetString("0007-ProtocolError", resourceCulture);
            }
        }

        internal static string _0008_ConnectionClosed {
            get {
                return ResourceManager.GetString("0008-ConnectionClosed", resourceCulture);
            }
        }

        internal static string _0009_TrustFailure {
            get {
                return ResourceManager.GetString("0009-TrustFailure", resourceCulture);
            }
        }

        internal static string _0010_SecureChannelFailure {
            get {
                return ResourceManager.GetString("0010-SecureChannelFailure", resourceCulture);
            }
        }

        internal static string _0011_ServerProtocolViolation {
            get {
                return ResourceManager.GetString("0011-ServerProtocolViolation", resourceCulture);
            }
        }

        internal static string _0012_KeepAliveFailure {
            get {
                return ResourceManager.GetString("0012-KeepAliveFailure", resourceCulture);
            }
        }

        internal static string _0013_Pending {
            get {
                return ResourceManager.GetString("0013-Pending", resourceCulture);
            }
        }

        internal static string _0014_Timeout {
            get {
                return ResourceManager.GetString("0014-Timeout", resourceCulture);
            }
        }

        internal static string _0015_ProxyNameResolutionFailure {
            get {
                return ResourceManager.GetString("0015-ProxyNameResolutionFailure", resourceCulture);
            }
        }

        internal static string _0016_UnknownError {
            get {
                return ResourceManager.GetString("0016-UnknownError", resourceCulture);
            }
        }

        internal static string _0017_MessageLengthLimitExceeded {
            get {
                return ResourceManager.GetString("0017-MessageLengthLimitExceeded", resourceCulture);
            }
        }

        internal static string _0018_CacheEntryNotFound {
            get {
                return ResourceManager.GetString("0018-CacheEntryNotFound", resourceCulture);
            }
        }

        internal static string _0019_RequestProhibitedByCachePolicy {
            get {
                return ResourceManager.GetString("0019-RequestProhibitedByCachePolicy", resourceCulture);
            }
        }

        internal static string _0020_RequestProhibitedByProxy {
            get {
                return ResourceManager.GetString("0020-RequestProhibitedByProxy", resourceCulture);
            }
        }

        internal static string _0100_Continue {
            get {
                return ResourceManager.GetString("0100-Continue", resourceCulture);
            }
        }

        internal static string _0101_SwitchingProtocols {
            get {
                return ResourceManager.GetString("0101-SwitchingProtocols", resourceCulture);
            }
        }

        internal static string _0200_OK {
            get {
                return ResourceManager.GetString("0200-OK", resourceCulture);
            }
        }

        internal static string _0201_Created {
            get {
                return ResourceManager.GetString("0201-Created", resourceCulture);
            }
        }

        internal static string _0202_Accepted {
            get {
                return ResourceManager.GetString("0202-Accepted", resourceCulture);
            }
        }

        internal static string _0203_NonAuthoritativeInformation {
            get {
                return ResourceManager.GetString("0203-NonAuthoritativeInformation", resourceCulture);
            }
        }

        internal static string _0204_NoContent {
            get {
                return ResourceManager.GetString("0204-NoContent", resourceCulture);
            }
        }

        internal static string _0205_ResetContent {
            get {
                return ResourceManager.GetString("0205-ResetContent", resourceCulture);
            }
        }

        internal static string _0206_PartialContent {
            get {
                return ResourceManager.GetString("0206-PartialContent", resourceCulture);
            }
        }

        internal static string _0300_Ambiguous {
            get {
                return ResourceManager.GetString("0300-Ambiguous", resourceCulture);
            }
        }

        internal static string _0301_Moved {
            get {
                return ResourceManager.GetString("0301-Moved", resourceCulture);
            }
        }

        internal static string _0302_Redirect {
            get {
                return ResourceManager.GetString("0302-Redirect", resourceCulture);
            }
        }

        internal static string _0303_RedirectMethod {
            get {
                return ResourceManager.GetString("0303-RedirectMethod", resourceCulture);
            }
        }

        internal static string _0304_NotModified {
            get {
                return ResourceManager.GetString("0304-NotModified", resourceCulture);
            }
        }

        internal static string _0305_UseProxy {
            get {
                return ResourceManager.GetString("0305-UseProxy", resourceCulture);
            }
        }

        internal static string _0307_TemporaryRedirect {
            get {
                return ResourceManager.GetString("0307-TemporaryRedirect", resourceCulture);
            }
        }

        internal static string _0400_BadRequest {
            get {
                return ResourceManager.GetString("0400-BadRequest", resourceCulture);
            }
        }

        internal static string _0401_Unauthorized {
            get {
                return ResourceManager.GetString("0401-Unauthorized", resourceCulture);
            }
        }

        internal static string _0402_PaymentRequired {
            get {
                return ResourceManager.GetString("0402-PaymentRequired", resourceCulture);
            }
        }

        internal static string _0403_Forbidden {
            get {
                return ResourceManager.GetString("0403-Forbidden", resourceCulture);
            }
        }

        internal static string _0404_NotFound {
            get {
                return ResourceManager.GetString("0404-NotFound", resourceCulture);
            }
        }

        internal static string _0405_MethodNotAllowed {
            get {
                return ResourceManager.GetString("0405-MethodNotAllowed", resourceCulture);
            }
        }

        internal static string _0406_NotAcceptable {
            get {
                return ResourceManager.GetString("0406-NotAcceptable", resourceCulture);
            }
        }

        internal static string _0407_ProxyAuthenticationRequired {
            get {
                return ResourceManager.GetString("0407-ProxyAuthenticationRequired", resourceCulture);
            }
        }

        internal static string _0408_RequestTimeout {
            get {
                return ResourceManager.GetString("0408-RequestTimeout", resourceCulture);
            }
        }

        internal static string _0409_Conflict {
            get {
                return ResourceManager.GetString("0409-Conflict", resourceCulture);
            }
        }

        internal static string _0410_Gone {
            get {
                return ResourceManager.GetString("0410-Gone", resourceCulture);
            }
        }

        internal static string _0411_LengthRequired {
            get {
                return ResourceManager.GetString("0411-LengthRequired", resourceCulture);
            }
        }

        internal static string _0412_PreconditionFailed {
            get {
                return ResourceManager.GetString("0412-PreconditionFailed", resourceCulture);
            }
        }

        internal static string _0413_RequestEntityTooLarge {
            get {
                return ResourceManager.GetString("0413-RequestEntityTooLarge", resourceCulture);
            }
        }

        internal static string _0414_RequestUriTooLong {
            get {
                return ResourceManager.GetString("0414-RequestUriTooLong", resourceCulture);
            }
        }

        internal static string _0415_UnsupportedMediaType {
            get {
                return ResourceManager.GetString("0415-UnsupportedMediaType", resourceCulture);
            }
        }

        internal static string _0416_RequestedRangeNotSatisfiable {
            get {
                return ResourceManager.GetString("0416-RequestedRangeNotSatisfiable", resourceCulture);
            }
        }

        internal static string _0417_ExpectationFailed {
            get {
                return ResourceManager.GetString("0417-ExpectationFailed", resourceCulture);
            }
        }

        internal static string _0426_UpgradeRequired {
            get {
                return ResourceManager.GetString("0426-UpgradeRequired", resourceCulture);
            }
        }

        internal static string _0500_InternalServerError {
            get {
                return ResourceManager.GetString("0500-InternalServerError", resourceCulture);
            }
        }

        internal static string _0501_NotImplemented {
            get {
                return ResourceManager.GetString("0501-NotImplemented", resourceCulture);
            }
        }

        internal static string _0502_BadGateway {
            get {
                return ResourceManager.GetString("0502-BadGateway", resourceCulture);
            }
        }

        internal static string _0503_ServiceUnavailable {
            get {
                return ResourceManager.GetString("0503-ServiceUnavailable", resourceCulture);
            }
        }

        internal static string _0504_GatewayTimeout {
            get {
                return ResourceManager.GetString("0504-GatewayTimeout", resourceCulture);
            }
        }

        internal static string _0505_HttpVersionNotSupported {
            get {
                return ResourceManager.GetString("0505-HttpVersionNotSupported", resourceCulture);
            }
        }

        internal static string _0900_HttpError {
            get {
                return ResourceManager.GetString("0900-HttpError", resourceCulture);
            }
        }

        internal static string _0901_AADAPStopped {
            get {
                return ResourceManager.GetString("0901-AADAPStopped", resourceCulture);
            }
        }

        internal static string _0902_WebsiteStopped {
            get {
                return ResourceManager.GetString("0902-WebsiteStopped", resourceCulture);
            }
        }

        internal static string _0990_InvitationDeclined {
            get {
                return ResourceManager.GetString("0990-InvitationDeclined", resourceCulture);
            }
        }

        internal static string _0991_AccountDisabled {
            get {
                return ResourceManager.GetString("0991-AccountDisabled", resourceCulture);
            }
        }

        internal static string _0998_MissingProtocolVersion {
            get {
                return ResourceManager.GetString("0998-MissingProtocolVersion", resourceCulture);
            }
        }

        internal static string _0999_IncompatibleProtocolVersion {
            get {
                return ResourceManager.GetString("0999-IncompatibleProtocolVersion", resourceCulture);
            }
        }

        internal static string _1000_CheckConstraintViolation {
            get {
                return ResourceManager.GetString("1000-CheckConstraintViolation", resourceCulture);
            }
        }

        internal static string _1001_CheckConstraintViolationWithRule {
            get {
                return ResourceManager.GetString("1001-CheckConstraintViolationWithRule", resourceCulture);
            }
        }

        internal static string _1002_DuplicatePrimaryKey {
            get {
                return ResourceManager.GetString("1002-DuplicatePrimaryKey", resourceCulture);
            }
        }

        internal static string _1003_ForeignKeyViolation {
            get {
                return ResourceManager.GetString("1003-ForeignKeyViolation", resourceCulture);
            }
        }

        internal static string _1004_InvalidUser {
            get {
                return ResourceManager.GetString("1004-InvalidUser", resourceCulture);
            }
        }

        internal static string _1005_StringTooLong {
            get {
                return ResourceManager.GetString("1005-StringTooLong", resourceCulture);
            }
        }

        internal static string _1006_StringTooLongWithLimit {
            get {
                return ResourceManager.GetString("1006-StringTooLongWithLimit", resourceCulture);
            }
        }

        internal static string _1007_StringTooLongWithLimitAndValue {
            get {
                return ResourceManager.GetString("1007-StringTooLongWithLimitAndValue", resourceCulture);
            }
        }

        internal static string _1008_ConnectionDenied {
            get {
                return ResourceManager.GetString("1008-ConnectionDenied", resourceCulture);
            }
        }

        internal static string _1100_ZeroTake {
            get {
                return ResourceManager.GetString("1100-ZeroTake", resourceCulture);
            }
        }

        internal static string _1101_InvalidTake {
            get {
                return ResourceManager.GetString("1101-InvalidTake", resourceCulture);
            }
        }

        internal static string _1102_InvalidSkip {
            get {
                return ResourceManager.GetString("1102-InvalidSkip", resourceCulture);
            }
        }

        internal static string _1103_InvalidSortField {
            get {
                return ResourceManager.GetString("1103-InvalidSortField", resourceCulture);
            }
        }

        internal static string _1104_InvalidCompanyName {
            get {
                return ResourceManager.GetString("1104-InvalidCompanyName", resourceCulture);
            }
        }

        internal static string _1200_DatesNotInOrder {
            get {
                return ResourceManager.GetString("1200-DatesNotInOrder", resourceCulture);
            }
        }

        internal static string _1201_InvalidDate {
            get {
                return ResourceManager.GetString("1201-InvalidDate", resourceCulture);
            }
        }

        internal static string _1202_InvalidGuid {
            get {
                return ResourceManager.GetString("1202-InvalidGuid", resourceCulture);
            }
        }

        internal static string _1203_InvalidId {
            get {
                return ResourceManager.GetString("1203-InvalidId", resourceCulture);
            }
        }

        internal static string _1204_InvalidNumericRange {
            get {
                return ResourceManager.GetString("1204-InvalidNumericRange", resourceCulture);
            }
        }

        internal static string _1205_MissingParameter {
            get {
                return ResourceManager.GetString("1205-MissingParameter", resourceCulture);
            }
        }

        internal static string _1206_MutuallyExclusiveFields {
            get {
                return ResourceManager.GetString("1206-MutuallyExclusiveFields", resourceCulture);
            }
        }

        internal static string _2000_InsertFailed {
            get {
                return ResourceManager.GetString("2000-InsertFailed", resourceCulture);
            }
        }

        internal static string _2001_ItemNotFound {
            get {
                return ResourceManager.GetString("2001-ItemNotFound", resourceCulture);
            }
        }

        internal static string _2002_NoApiLicense {
            get {
                return ResourceManager.GetString("2002-NoApiLicense", resourceCulture);
            }
        }

        internal static string _2003_InvalidKey {
            get {
                return ResourceManager.GetString("2003-InvalidKey", resourceCulture);
            }
        }

        internal static string _2004_NoKey {
            get {
                return ResourceManager.GetString("2004-NoKey", resourceCulture);
            }
        }

        internal static string _2005_NotAuthorized {
            get {
                return ResourceManager.GetString("2005-NotAuthorized", resourceCulture);
            }
        }

        internal static string _2006_ForbiddenMissingToken {
            get {
                return ResourceManager.GetString("2006-ForbiddenMissingToken", resourceCulture);
            }
        }

        internal static string _2007_ForbiddenMissingUser {
            get {
                return ResourceManager.GetString("2007-ForbiddenMissingUser", resourceCulture);
            }
        }

        internal static string _2008_ForbiddenClientCredentialsNotSupported {
            get {
                return ResourceManager.GetString("2008-ForbiddenClientCredentialsNotSupported", resourceCulture);
            }
        }

        internal static string _2010_ForbiddenDatabaseConnectionError {
            get {
                return ResourceManager.GetString("2010-ForbiddenDatabaseConnectionError", resourceCulture);
            }
        }

        internal static string _2011_ForbiddenTestAPI {
            get {
                return ResourceManager.GetString("2011-ForbiddenTestAPI", resourceCulture);
            }
        }

        internal static string _2012_MaintenanceInProgress {
            get {
                return ResourceManager.GetString("2012-MaintenanceInProgress", resourceCulture);
            }
        }

        internal static string _2013_DatabaseMaintenanceInProgress {
            get {
                return ResourceManager.GetString("2013-DatabaseMaintenanceInProgress", resourceCulture);
            }
        }

        internal static string _2014_ForbiddenDatabaseDoesNotExist {
            get {
                return ResourceManager.GetString("2014-ForbiddenDatabaseDoesNotExist", resourceCulture);
            }
        }

        internal static string _4000_InvalidPhaseId {
            get {
                return ResourceManager.GetString("4000-InvalidPhaseId", resourceCulture);
            }
        }

        internal static string _4001_JobRequiredForPhase {
            get {
                return ResourceManager.GetString("4001-JobRequiredForPhase", resourceCulture);
            }
        }

        internal static string _4002_InvalidJob {
            get {
                return ResourceManager.GetString("4002-InvalidJob", resourceCulture);
            }
        }

        internal static string _4003_InvalidJobPhaseCombination {
            get {
                return ResourceManager.GetString("4003-InvalidJobPhaseCombination", resourceCulture);
            }
        }

        internal static string _4004_InvalidEmployee {
            get {
                return ResourceManager.GetString("4004-InvalidEmployee", resourceCulture);
            }
        }

        internal static string _4005_InvalidCostCode {
            get {
                return ResourceManager.GetString("4005-InvalidCostCode", resourceCulture);
            }
        }

        internal static string _4006_CostCodeRequiredForJobOrEquipment {
            get {
                return ResourceManager.GetString("4006-CostCodeRequiredForJobOrEquipment", resourceCulture);
            }
        }

        internal static string _4007_InvalidEquipment {
            get {
                return ResourceManager.GetString("4007-InvalidEquipment", resourceCulture);
            }
        }

        internal static string _4008_InvalidTotalHours {
            get {
                return ResourceManager.GetString("4008-InvalidTotalHours", resourceCulture);
            }
        }

        internal static string _4009_JobRequiredForEquipment {
            get {
                return ResourceManager.GetString("4009-JobRequiredForEquipment", resourceCulture);
            }
        }

        internal static string _4010_TimeCardNotOwnedByEmployee {
            get {
                return ResourceManager.GetString("4010-TimeCardNotOwnedByEmployee", resourceCulture);
            }
        }

        internal static string _4011_InvalidTimeCardStatusForDelete {
            get {
                return ResourceManager.GetString("4011-InvalidTimeCardStatusForDelete", resourceCulture);
            }
        }

        internal static string _4012_InvalidPayrollSetup {
            get {
                return ResourceManager.GetString("4012-InvalidPayrollSetup", resourceCulture);
            }
        }
    }
}
