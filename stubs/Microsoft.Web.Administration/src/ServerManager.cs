// Stand-in for IIS's configuration API (Microsoft.Web.Administration), which exists only on Windows
// with IIS and is not served here. Only the members Database Administration (019) calls: sites with
// their binding, physical path, applications and start/stop state, and application pools with their
// runtime, pipeline, identity and attributes. The configuration is kept in an XML file
// (IIS_STANDIN_CONFIG, default [CommonApplicationData]/IISStandIn/applicationHost.xml): a
// ServerManager reads it when made and writes it on CommitChanges; Site.Start/Stop write at once.
// No web server runs; a started site is only marked Started.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public enum ObjectState { Starting = 0, Started = 1, Stopping = 2, Stopped = 3, Unknown = 4 }

    public enum ManagedPipelineMode { Integrated = 0, Classic = 1 }

    public enum StartMode { OnDemand = 0, AlwaysRunning = 1 }

    public enum ProcessModelIdentityType { LocalSystem = 0, LocalService = 1, NetworkService = 2, SpecificUser = 3, ApplicationPoolIdentity = 4 }

    public sealed class ServerManager : IDisposable
    {
        internal static string ConfigFile =>
            Environment.GetEnvironmentVariable("IIS_STANDIN_CONFIG") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "IISStandIn", "applicationHost.xml");

        public SiteCollection Sites { get; } = new SiteCollection();
        public ApplicationPoolCollection ApplicationPools { get; } = new ApplicationPoolCollection();

        public ServerManager()
        {
            Sites.Manager = this;
            // With no file there are no pools or sites at all, not even the DefaultAppPool a
            // standard IIS install has, though Sites.Add still assigns each new site to that pool
            // name.
            if (!File.Exists(ConfigFile))
                return;

            XElement root = XDocument.Load(ConfigFile).Root;
            foreach (XElement p in root.Elements("applicationPool"))
            {
                var pool = ApplicationPools.Add((string)p.Attribute("name"));
                pool.ManagedRuntimeVersion = (string)p.Attribute("managedRuntimeVersion") ?? "v4.0";
                pool.Enable32BitAppOnWin64 = (bool?)p.Attribute("enable32BitAppOnWin64") ?? false;
                pool.ManagedPipelineMode = (ManagedPipelineMode)Enum.Parse(typeof(ManagedPipelineMode), (string)p.Attribute("managedPipelineMode") ?? "Integrated");
                pool.ProcessModel.IdentityType = (ProcessModelIdentityType)Enum.Parse(typeof(ProcessModelIdentityType), (string)p.Attribute("identityType") ?? "ApplicationPoolIdentity");
                pool.ProcessModel.IdleTimeout = TimeSpan.Parse((string)p.Attribute("idleTimeout") ?? "00:20:00");
                foreach (XElement a in p.Elements("attribute"))
                    pool.SetAttributeValue((string)a.Attribute("name"), (string)a.Attribute("value"));
            }
            foreach (XElement s in root.Elements("site"))
            {
                var site = Sites.Add((string)s.Attribute("name"), (string)s.Attribute("protocol"), (string)s.Attribute("bindingInformation"), (string)s.Attribute("physicalPath"));
                site.StateValue = (ObjectState)Enum.Parse(typeof(ObjectState), (string)s.Attribute("state") ?? "Started");
                site.ApplicationDefaults.ApplicationPoolName = (string)s.Attribute("defaultApplicationPool") ?? "DefaultAppPool";
                site.Applications.Clear();
                foreach (XElement a in s.Elements("application"))
                    site.Applications.Add(new Application((string)a.Attribute("path")) { ApplicationPoolName = (string)a.Attribute("applicationPool") });
            }
        }

        public void CommitChanges()
        {
            var root = new XElement("configuration",
                ApplicationPools.Select(p => new XElement("applicationPool",
                    new XAttribute("name", p.Name),
                    new XAttribute("managedRuntimeVersion", p.ManagedRuntimeVersion ?? string.Empty),
                    new XAttribute("enable32BitAppOnWin64", p.Enable32BitAppOnWin64),
                    new XAttribute("managedPipelineMode", p.ManagedPipelineMode),
                    new XAttribute("identityType", p.ProcessModel.IdentityType),
                    new XAttribute("idleTimeout", p.ProcessModel.IdleTimeout),
                    p.Attributes.Select(a => new XElement("attribute", new XAttribute("name", a.Key), new XAttribute("value", a.Value?.ToString() ?? string.Empty))))),
                Sites.Select(s => new XElement("site",
                    new XAttribute("name", s.Name),
                    new XAttribute("protocol", s.Protocol),
                    new XAttribute("bindingInformation", s.BindingInformation),
                    new XAttribute("physicalPath", s.PhysicalPath ?? string.Empty),
                    new XAttribute("state", s.State),
                    new XAttribute("defaultApplicationPool", s.ApplicationDefaults.ApplicationPoolName ?? string.Empty),
                    s.Applications.Select(a => new XElement("application", new XAttribute("path", a.Path), new XAttribute("applicationPool", a.ApplicationPoolName ?? string.Empty))))));
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            new XDocument(root).Save(ConfigFile);
        }

        public void Dispose() { }
    }

    public sealed class ApplicationDefaults
    {
        public string ApplicationPoolName { get; set; }
    }

    public sealed class Application
    {
        internal Application(string path) { Path = path; }
        public string Path { get; }
        public string ApplicationPoolName { get; set; }
    }

    public sealed class Site
    {
        internal ServerManager Manager;
        internal ObjectState StateValue = ObjectState.Started;

        internal Site(string name) { Name = name; }

        public string Name { get; }
        public string Protocol { get; internal set; }
        public string BindingInformation { get; internal set; }
        public string PhysicalPath { get; internal set; }
        public ApplicationDefaults ApplicationDefaults { get; } = new ApplicationDefaults();
        public List<Application> Applications { get; } = new List<Application>();
        public ObjectState State => StateValue;

        /// <summary>Marks the site started and saves the configuration.</summary>
        public ObjectState Start()
        {
            // Only the state value changes, and the whole configuration is written, which also
            // saves any other uncommitted edits made through the same ServerManager; the real
            // Site.Start starts the site and commits nothing.
            StateValue = ObjectState.Started;
            Manager?.CommitChanges();
            return StateValue;
        }

        /// <summary>Marks the site stopped and saves the configuration.</summary>
        public ObjectState Stop()
        {
            StateValue = ObjectState.Stopped;
            Manager?.CommitChanges();
            return StateValue;
        }
    }

    public sealed class SiteCollection : IEnumerable<Site>
    {
        private readonly List<Site> sites = new List<Site>();
        internal ServerManager Manager;

        public Site this[string name] => sites.FirstOrDefault(s => s.Name == name);

        /// <summary>
        /// A new site with one binding and its root application ("/"), in the default pool.
        /// </summary>
        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            if (this[name] != null)
                throw new InvalidOperationException("A site named '" + name + "' already exists.");
            var site = new Site(name) { Manager = Manager, Protocol = bindingProtocol, BindingInformation = bindingInformation, PhysicalPath = physicalPath };
            site.ApplicationDefaults.ApplicationPoolName = "DefaultAppPool";
            site.Applications.Add(new Application("/") { ApplicationPoolName = "DefaultAppPool" });
            sites.Add(site);
            return site;
        }

        public void Remove(Site site) => sites.Remove(site);

        public IEnumerator<Site> GetEnumerator() => sites.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class ProcessModel
    {
        public ProcessModelIdentityType IdentityType { get; set; } = ProcessModelIdentityType.ApplicationPoolIdentity;
        public TimeSpan IdleTimeout { get; set; } = TimeSpan.FromMinutes(20);
    }

    public sealed class ApplicationPool
    {
        internal readonly Dictionary<string, object> Attributes = new Dictionary<string, object>();

        internal ApplicationPool(string name) { Name = name; }

        public string Name { get; }
        public string ManagedRuntimeVersion { get; set; } = "v4.0";
        public bool Enable32BitAppOnWin64 { get; set; }
        public ManagedPipelineMode ManagedPipelineMode { get; set; }
        public ProcessModel ProcessModel { get; } = new ProcessModel();

        /// <summary>
        /// Any name is accepted with no schema check, unlike IIS, which rejects an attribute its
        /// schema does not define; after a save and reload, the value comes back as a string.
        /// </summary>
        public void SetAttributeValue(string attributeName, object value) => Attributes[attributeName] = value;
    }

    public sealed class ApplicationPoolCollection : IEnumerable<ApplicationPool>
    {
        private readonly List<ApplicationPool> pools = new List<ApplicationPool>();

        public ApplicationPool this[string name] => pools.FirstOrDefault(p => p.Name == name);

        public ApplicationPool Add(string name)
        {
            if (this[name] != null)
                throw new InvalidOperationException("An application pool named '" + name + "' already exists.");
            var pool = new ApplicationPool(name);
            pools.Add(pool);
            return pool;
        }

        public void Remove(ApplicationPool pool) => pools.Remove(pool);

        public IEnumerator<ApplicationPool> GetEnumerator() => pools.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
