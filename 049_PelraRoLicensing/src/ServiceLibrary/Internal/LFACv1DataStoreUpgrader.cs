/*
 * Converts licensing records from the source interface types into the matching PelraRo.Licensing
 * types, building a new target object for every source object visited. TransformSiteInfo walks the
 * deepest tree, reaching licenses and products, client request contexts, and profile and CPU data
 * through the sibling converters, which the server status, server profile and feature converters
 * reuse. Enumerations map by numeric value, and the two profile types are copied through
 * reflection on private field names, so both sides must keep those names. The class holds no
 * state, so converters can be called in any order.
 */
using System;
using System.Linq;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Each converter maps one source type to its target counterpart and hands every nested member
    /// to the converter for that member's type, so a change to a nested type is made in that type's
    /// own converter.
    /// </summary>
    internal static class LFACv1DataStoreUpgrader
    {
        /// <summary>
        /// A null siteInfo throws NullReferenceException on the first property read, and a null
        /// LicenseInfo or UseInfo sequence makes Enumerable.Select throw ArgumentNullException;
        /// empty sequences give empty lists.
        /// </summary>
        public static PelraRo.Licensing.Interfaces.SiteInfo
            TransformSiteInfo(Sage.LS2.LFAC.Interfaces.SiteInfo siteInfo)
        {
            // Arguments run left to right, so the registration and licenses are converted before
            // the use entries; an exception in any use entry, for example from the reflection copy
            // of its profile data, ends the call and no SiteInfo is returned.
            PelraRo.Licensing.Interfaces.SiteInfo info =
                new PelraRo.Licensing.Interfaces.SiteInfo(
                    TransformRegistrationInfo(siteInfo.RegistrationInfo),
                    siteInfo.LicenseInfo.Select(x => TransformLicenseInfo(x)).ToList(),
                    siteInfo.UseInfo.Select(x => TransformUseInfo(x)).ToList());
            // The source siteInfo is only read; every nested record in the returned tree was newly
            // built by a converter here.
            return info;
        }

        public static PelraRo.Licensing.Interfaces.RegistrationInfo
            TransformRegistrationInfo(Sage.LS2.LFAC.Interfaces.RegistrationInfo registrationInfo)
        {
            // Only ClientId and RegistrationName reach the target constructor; a null
            // registrationInfo throws NullReferenceException here.
            return new PelraRo.Licensing.Interfaces.RegistrationInfo(registrationInfo.ClientId, registrationInfo.RegistrationName);
        }

        public static PelraRo.Licensing.Interfaces.LicenseInfo
            TransformLicenseInfo(Sage.LS2.LFAC.Interfaces.LicenseInfo licenseInfo)
        {
            // The counters and the Enabled flag pass through unchanged; the last argument is
            // always a null Uri, so no converted entry carries a value there.
            return new PelraRo.Licensing.Interfaces.LicenseInfo(TransformLicense(licenseInfo.License),
                licenseInfo.TotalUseCount, licenseInfo.AllocatedToOtherServersUseCount,
                licenseInfo.RequestedUseCountAllocation, licenseInfo.Enabled, (Uri)null);
        }

        public static PelraRo.Licensing.Interfaces.License
            TransformLicense(Sage.LS2.LFAC.Interfaces.License license)
        {
            // The product is converted first and LicenseId, ExpirationDate and UseCount are copied
            // as they are; each call yields a new License, so one source license reached from both
            // a license entry and a use entry becomes two distinct target objects.
            return new PelraRo.Licensing.Interfaces.License(TransformProduct(license.Product),
                license.LicenseId, license.ExpirationDate, license.UseCount);
        }

        public static PelraRo.Licensing.Interfaces.Product
            TransformProduct(Sage.LS2.LFAC.Interfaces.Product product)
        {
            // Only ProductId and Version are copied.
            return new PelraRo.Licensing.Interfaces.Product(product.ProductId, product.Version);
        }

        public static PelraRo.Licensing.Interfaces.UseInfo
            TransformUseInfo(Sage.LS2.LFAC.Interfaces.UseInfo useInfo)
        {
            // The license goes through TransformLicense and the request context through
            // TransformClientRequestContext, which includes the reflection-based profile copy;
            // RequestId and LastRenewal pass through, and the last argument is always null.
            return new PelraRo.Licensing.Interfaces.UseInfo(TransformLicense(useInfo.License),
                TransformClientRequestContext(useInfo.ClientRequestContext), useInfo.RequestId,
                useInfo.LastRenewal, null);
        }

        public static PelraRo.Licensing.Interfaces.ClientRequestContext
            TransformClientRequestContext(Sage.LS2.LFAC.Interfaces.ClientRequestContext clientRequestContext)
        {
            // The two parts are converted independently: the client type by numeric cast and the
            // profile data by reflection.
            return new PelraRo.Licensing.Interfaces.ClientRequestContext(
                TransformClientType(clientRequestContext.ClientType),
                TransformProfileData(clientRequestContext.ProfileData));
        }

        public static PelraRo.Licensing.Interfaces.ClientType
            TransformClientType(Sage.LS2.LFAC.Interfaces.ClientType clientType)
        {
            // Maps by underlying number through int, not by member name: a source member with
            // value 1 becomes whichever target member has value 1, and a value the target doesn't
            // define still converts without error to an unnamed enum value.
            return (PelraRo.Licensing.Interfaces.ClientType) ((int) clientType);
        }

        public static PelraRo.Licensing.Interfaces.ProfileData
            TransformProfileData(Sage.LS2.LFAC.Interfaces.ProfileData profileData)
        {
            // Created through the parameterless constructor, then its private fields are
            // overwritten one by one; any target field not named below keeps the value that
            // constructor gave it.
            PelraRo.Licensing.Interfaces.ProfileData result =
                new PelraRo.Licensing.Interfaces.ProfileData();

            // GetType gives the runtime type, and GetField with NonPublic and Instance does not
            // return private fields declared on a base class, so the source object must be of the
            // type that declares these fields itself.
            var pdType = profileData.GetType();
            // The target type is fixed because result was built just above as exactly that type.
            var resultType = typeof (PelraRo.Licensing.Interfaces.ProfileData);

            // Private values are not modifiable so we have to use reflection
            var dateTime =
                resultType.GetField("_dateTime", System.Reflection.BindingFlags.Instance |
                                                 System.Reflection.BindingFlags.NonPublic);
            // Pattern for each reflected field: if either side lacks a field of this exact name,
            // GetField returns null and the chained call throws NullReferenceException; if the
            // value doesn't fit the target field's type, SetValue throws ArgumentException.
            dateTime.SetValue(result,
                pdType.GetField("_dateTime",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var machineName =
                resultType.GetField("_machineName", System.Reflection.BindingFlags.Instance |
                                                    System.Reflection.BindingFlags.NonPublic);
            // Machine name, OS version and OS version string come from the source's public
            // properties rather than its private fields, so they carry whatever those getters
            // return.
            machineName.SetValue(result, profileData.MachineName);

            var osVersion =
                resultType.GetField("_osVersion", System.Reflection.BindingFlags.Instance |
                                                  System.Reflection.BindingFlags.NonPublic);
            osVersion.SetValue(result, profileData.OSVersion);

            var osVersionString =
                resultType.GetField("_osVersionString", System.Reflection.BindingFlags.Instance |
                                                        System.Reflection.BindingFlags.NonPublic);
            osVersionString.SetValue(result, profileData.OSVersionString);

            var upTime =
                resultType.GetField("_upTime", System.Reflection.BindingFlags.Instance |
                                               System.Reflection.BindingFlags.NonPublic);
            // From uptime onward, every value except the CPU list is again read from the source's
            // private field of the same name.
            upTime.SetValue(result,
                pdType.GetField("_upTime", System.Reflection.BindingFlags.Instance |
                                           System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var terminalServerSession =
                resultType.GetField("_terminalServerSession", System.Reflection.BindingFlags.Instance |
                                                              System.Reflection.BindingFlags.NonPublic);
            terminalServerSession.SetValue(result,
                pdType.GetField("_terminalServerSession", System.Reflection.BindingFlags.Instance |
                                                          System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var monitorCount =
                resultType.GetField("_monitorCount", System.Reflection.BindingFlags.Instance |
                                                     System.Reflection.BindingFlags.NonPublic);
            monitorCount.SetValue(result,
                pdType.GetField("_monitorCount", System.Reflection.BindingFlags.Instance |
                                                 System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var monitorSize =
                resultType.GetField("_primaryMonitorSize", System.Reflection.BindingFlags.Instance |
                                                           System.Reflection.BindingFlags.NonPublic);
            monitorSize.SetValue(result,
                pdType.GetField("_primaryMonitorSize", System.Reflection.BindingFlags.Instance |
                                                       System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var virtualScreen =
                resultType.GetField("_virtualScreen", System.Reflection.BindingFlags.Instance |
                                                      System.Reflection.BindingFlags.NonPublic);
            virtualScreen.SetValue(result,
                pdType.GetField("_virtualScreen", System.Reflection.BindingFlags.Instance |
                                                  System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));


            var memoryLoadInPercent =
                resultType.GetField("_memoryLoadInPercent", System.Reflection.BindingFlags.Instance |
                                                            System.Reflection.BindingFlags.NonPublic);
            memoryLoadInPercent.SetValue(result,
                pdType.GetField("_memoryLoadInPercent", System.Reflection.BindingFlags.Instance |
                                                        System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            // GetField matches names case-sensitively, so the MB suffix in these field strings
            // must keep its exact case on both sides.
            var totalPhysMemoryInMb =
                resultType.GetField("_totalPhysMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                            System.Reflection.BindingFlags.NonPublic);
            totalPhysMemoryInMb.SetValue(result,
                pdType.GetField("_totalPhysMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                        System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var availPhysMemoryInMb =
                resultType.GetField("_availPhysMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                            System.Reflection.BindingFlags.NonPublic);
            availPhysMemoryInMb.SetValue(result,
                pdType.GetField("_availPhysMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                        System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var totalPageFileMemoryInMb =
                resultType.GetField("_totalPageFileMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                                System.Reflection.BindingFlags.NonPublic);
            totalPageFileMemoryInMb.SetValue(result,
                pdType.GetField("_totalPageFileMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                            System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var availPageFileMemoryInMb =
                resultType.GetField("_availPageFileMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                                System.Reflection.BindingFlags.NonPublic);
            availPageFileMemoryInMb.SetValue(result,
                pdType.GetField("_availPageFileMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                            System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var totalVirtualMemoryInMb =
                resultType.GetField("_totalVirtualMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                               System.Reflection.BindingFlags.NonPublic);
            totalVirtualMemoryInMb.SetValue(result,
                pdType.GetField("_totalVirtualMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                           System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var availVirtualMemoryInMb =
                resultType.GetField("_availVirtualMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                               System.Reflection.BindingFlags.NonPublic);
            availVirtualMemoryInMb.SetValue(result,
                pdType.GetField("_availVirtualMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                           System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var availExVirtualMemoryInMb =
                resultType.GetField("_availExtendedVirtualMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                                       System.Reflection.BindingFlags.NonPublic);
            availExVirtualMemoryInMb.SetValue(result,
                pdType.GetField("_availExtendedVirtualMemoryInMB", System.Reflection.BindingFlags.Instance |
                                                                   System.Reflection.BindingFlags.NonPublic)
                    .GetValue(profileData));

            var cpuProfileData =
                resultType.GetField("_cpuProfileData", System.Reflection.BindingFlags.Instance |
                                                       System.Reflection.BindingFlags.NonPublic);
            // The CPU list is read through the public CpuProfileData property, each item converted
            // by TransformCpuProfileData and stored as a new List in source order; a null list
            // makes Select throw ArgumentNullException, and the target field must accept a List of
            // the target CPU type or SetValue throws ArgumentException.
            cpuProfileData.SetValue(result,
                profileData.CpuProfileData.Select(x => TransformCpuProfileData(x)).ToList());

            // At this point all eighteen target fields named above are set: fourteen by
            // reflection, three from public properties and the CPU list by conversion.
            return result;
        }

        /// <summary>
        /// Unlike the profile converter, all fourteen fields here are read from the source's
        /// private fields by reflection, so the same name, case, type and runtime-type rules apply
        /// to each one.
        /// </summary>
        public static PelraRo.Licensing.Interfaces.CpuProfileData TransformCpuProfileData(
            Sage.LS2.LFAC.Interfaces.CpuProfileData cpuProfileData)
        {
            // Starts from the parameterless constructor; fields not copied below keep its
            // defaults.
            PelraRo.Licensing.Interfaces.CpuProfileData result =
                new PelraRo.Licensing.Interfaces.CpuProfileData();
            var pdType = cpuProfileData.GetType();
            var resultType = typeof (PelraRo.Licensing.Interfaces.CpuProfileData);

            // Only the string passed to GetField decides which field is copied; the local variable
            // names play no part in reflection.
            var addresWith =
                resultType.GetField("_addressWidth", System.Reflection.BindingFlags.Instance |
                                                     System.Reflection.BindingFlags.NonPublic);
            addresWith.SetValue(result,
                pdType.GetField("_addressWidth", System.Reflection.BindingFlags.Instance |
                                                 System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var architecture =
                resultType.GetField("_architecture", System.Reflection.BindingFlags.Instance |
                                                     System.Reflection.BindingFlags.NonPublic);
            architecture.SetValue(result,
                pdType.GetField("_architecture", System.Reflection.BindingFlags.Instance |
                                                 System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var caption =
                resultType.GetField("_caption", System.Reflection.BindingFlags.Instance |
                                                System.Reflection.BindingFlags.NonPublic);
            caption.SetValue(result,
                pdType.GetField("_caption", System.Reflection.BindingFlags.Instance |
                                            System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var currentClockSpeed =
                resultType.GetField("_currentClockSpeed", System.Reflection.BindingFlags.Instance |
                                                          System.Reflection.BindingFlags.NonPublic);
            currentClockSpeed.SetValue(result,
                pdType.GetField("_currentClockSpeed", System.Reflection.BindingFlags.Instance |
                                                      System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var dataWidth =
                resultType.GetField("_dataWidth", System.Reflection.BindingFlags.Instance |
                                                  System.Reflection.BindingFlags.NonPublic);
            dataWidth.SetValue(result,
                pdType.GetField("_dataWidth", System.Reflection.BindingFlags.Instance |
                                              System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var extClock =
                resultType.GetField("_extClock", System.Reflection.BindingFlags.Instance |
                                                 System.Reflection.BindingFlags.NonPublic);
            extClock.SetValue(result,
                pdType.GetField("_extClock", System.Reflection.BindingFlags.Instance |
                                             System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var family =
                resultType.GetField("_family", System.Reflection.BindingFlags.Instance |
                                               System.Reflection.BindingFlags.NonPublic);
            family.SetValue(result,
                pdType.GetField("_family", System.Reflection.BindingFlags.Instance |
                                           System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var level =
                resultType.GetField("_level", System.Reflection.BindingFlags.Instance |
                                              System.Reflection.BindingFlags.NonPublic);
            level.SetValue(result,
                pdType.GetField("_level", System.Reflection.BindingFlags.Instance |
                                          System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var loadPercentage =
                resultType.GetField("_loadPercentage", System.Reflection.BindingFlags.Instance |
                                                       System.Reflection.BindingFlags.NonPublic);
            loadPercentage.SetValue(result,
                pdType.GetField("_loadPercentage", System.Reflection.BindingFlags.Instance |
                                                   System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var manufacturer =
                resultType.GetField("_manufacturer", System.Reflection.BindingFlags.Instance |
                                                     System.Reflection.BindingFlags.NonPublic);
            manufacturer.SetValue(result,
                pdType.GetField("_manufacturer", System.Reflection.BindingFlags.Instance |
                                                 System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var maxClockSpeed =
                resultType.GetField("_maxClockSpeed", System.Reflection.BindingFlags.Instance |
                                                      System.Reflection.BindingFlags.NonPublic);
            maxClockSpeed.SetValue(result,
                pdType.GetField("_maxClockSpeed", System.Reflection.BindingFlags.Instance |
                                                  System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var name =
                resultType.GetField("_name", System.Reflection.BindingFlags.Instance |
                                             System.Reflection.BindingFlags.NonPublic);
            name.SetValue(result,
                pdType.GetField("_name", System.Reflection.BindingFlags.Instance |
                                         System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            // Core and logical processor counts are copied as separate fields; nothing here
            // derives or checks one from the other.
            var numOfCores =
                resultType.GetField("_numberOfCores", System.Reflection.BindingFlags.Instance |
                                                      System.Reflection.BindingFlags.NonPublic);
            numOfCores.SetValue(result,
                pdType.GetField("_numberOfCores", System.Reflection.BindingFlags.Instance |
                                                  System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            var numOfLogicalProcessors =
                resultType.GetField("_numberOfLogicalProcessors", System.Reflection.BindingFlags.Instance |
                                                                  System.Reflection.BindingFlags.NonPublic);
            numOfLogicalProcessors.SetValue(result,
                pdType.GetField("_numberOfLogicalProcessors", System.Reflection.BindingFlags.Instance |
                                                              System.Reflection.BindingFlags.NonPublic)
                    .GetValue(cpuProfileData));

            return result;
        }

        /// <summary>
        /// The timestamp passes through, the message maps by number, and Data is cast to object[]:
        /// a null Data stays null, while a non-null value that is not an object array throws
        /// InvalidCastException.
        /// </summary>
        public static PelraRo.Licensing.Interfaces.EventLogEntry
            TransformEventLogEntry(Sage.LS2.LFAC.Interfaces.EventLogEntry eventLogEntry)
        {
            return new PelraRo.Licensing.Interfaces.EventLogEntry(eventLogEntry.TimeStamp,
                TransformEventLogEntryMessage(eventLogEntry.Message), (object[]) eventLogEntry.Data);
        }

        public static PelraRo.Licensing.Interfaces.EventLogEntryMessage TransformEventLogEntryMessage(
            Sage.LS2.LFAC.Interfaces.EventLogEntryMessage eventLogEntryMessage)
        {
            // Same numeric mapping as the client type: the source value's integer is reinterpreted
            // as the target enum, with no check that the target defines it.
            return (PelraRo.Licensing.Interfaces.EventLogEntryMessage) ((int) eventLogEntryMessage);
        }

        public static PelraRo.Licensing.Interfaces.ServerStatusInfo
            TransformServerStatusInfo(Sage.LS2.LFAC.Interfaces.ServerStatusInfo serverStatusInfo)
        {
            // The product is converted while ServerGuid, the update dates and the support plan
            // expiration pass through; UseCountExceededOccurrences is copied into a new List, so a
            // null sequence makes ToList throw ArgumentNullException.
            PelraRo.Licensing.Interfaces.ServerStatusInfo result = new
                PelraRo.Licensing.Interfaces.ServerStatusInfo(TransformProduct(serverStatusInfo.Product),
                serverStatusInfo.ServerGuid,
                TransformLicenseAllocationMode(serverStatusInfo.LicenseAllocationMode),
                serverStatusInfo.LastUpdate,
                serverStatusInfo.NextScheduledUpdate, serverStatusInfo.SupportPlanExpiration,
                serverStatusInfo.UseCountExceededOccurrences.ToList());
            // This is the only converter that calls a method on its result after construction, and
            // it does so before returning, so callers always receive the object with
            // SetServerTimeInternal already applied.
            result.SetServerTimeInternal();
            return result;
        }

        public static PelraRo.Licensing.Interfaces.LicenseAllocationMode
            TransformLicenseAllocationMode(Sage.LS2.LFAC.Interfaces.LicenseAllocationMode licenseAllcationMode)
        {
            // Direct enum-to-enum cast, which C# performs on the underlying value just like the
            // int casts in the other enum converters; for example a source value 2 becomes target
            // value 2.
            return (PelraRo.Licensing.Interfaces.LicenseAllocationMode) licenseAllcationMode;
        }

        public static PelraRo.Licensing.ServiceLibrary.Internal.ServerProfileData
            TransformServerProfileData(Sage.LS2.LFAC.ServiceLibrary.Internal.ServerProfileData serverProfileData)
        {
            // Each profile entry goes through the reflection-based TransformProfileData, so the
            // cost grows with the entry count and an exception in any entry stops the whole
            // conversion.
            return new ServerProfileData(TransformProduct(serverProfileData.Product),
                serverProfileData.ProfileData.Select(x => TransformProfileData(x)).ToList());
        }

        public static PelraRo.Licensing.ServiceLibrary.Internal.LicenseDescriptor
            TransformLicenseDescriptor(Sage.LS2.LFAC.ServiceLibrary.Internal.LicenseDescriptor licenseDescriptor)
        {
            // Copies the domain identity and puts the dependency identities into a new List; a
            // null dependency sequence makes ToList throw ArgumentNullException.
            return new LicenseDescriptor(licenseDescriptor.LicenseDomainIdentity,
                licenseDescriptor.DependencyDomainIdentities.ToList());
        }

        public static FeatureWithLicenses
            TransformFeatureWithLicenses(Sage.LS2.LFAC.ServiceLibrary.Internal.FeatureWithLicenses featureWithLicenses)
        {
            // The feature id passes through and every license is converted separately via
            // TransformLicense, keeping source order.
            return new FeatureWithLicenses(featureWithLicenses.FeatureId,
                featureWithLicenses.Licenses.Select(x => TransformLicense(x)).ToList());
        }

        public static LicenseWithFeatures
            TransformLicenseWithFeatures(Sage.LS2.LFAC.ServiceLibrary.Internal.LicenseWithFeatures licenseWithFeatures)
        {
            // Mirrors the feature converter: the single license is converted and the feature ids
            // are copied into a new List without conversion.
            return new LicenseWithFeatures(TransformLicense(licenseWithFeatures.License),
                licenseWithFeatures.FeatureIds.ToList());
        }
    }
}
