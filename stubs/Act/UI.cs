// Stand-in for the CRM host's UI SDK that 054 ActPlugin is built against. ActApplication plays the
// host program's part: it creates and loads the plug-ins of an assembly, logs a framework on and
// off, shows views and layouts, keeps the current company and opportunity, holds the menu bars and
// runs the command registered for a menu entry when it is clicked. It draws no main window.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Opportunities;
using Act.UI.Core;
using Act.UI.LayoutDesigner;

namespace Act.UI
{
    /// <summary>What a plug-in implements; the host creates it and calls OnLoad, then OnUnLoad at exit.</summary>
    public interface IPlugin
    {
        void OnLoad(ActApplication application);
        void OnUnLoad();
    }

    public delegate void CommandHandler(string command);

    public interface ICompanyDetailView
    {
    }

    public interface IOpportunityDetailView
    {
    }

    public class ViewEventArgs : EventArgs
    {
        public ViewEventArgs(object view)
        {
            View = view;
        }

        public object View { get; }
    }

    /// <summary>The current records and the layout events.</summary>
    public class ApplicationState
    {
        private readonly ActApplication _application;
        private Company _currentCompany;
        private Opportunity _currentOpportunity;

        internal ApplicationState(ActApplication application)
        {
            _application = application;
        }

        public event LayoutLoadedHandler LayoutLoaded;

        public Company CurrentCompany
        {
            get { return _currentCompany; }
            set
            {
                _currentCompany = value;
                _application.OnCurrentCompanyChanged();
            }
        }

        public Opportunity CurrentOpportunity
        {
            get { return _currentOpportunity; }
            set
            {
                _currentOpportunity = value;
                _application.OnCurrentOpportunityChanged();
            }
        }

        internal void OnLayoutLoaded(LayoutFileInfo layout)
        {
            LayoutLoaded?.Invoke(layout);
        }
    }

    /// <summary>The main window's menu bars.</summary>
    public class Explorer
    {
        public CommandBarCollection CommandBarCollection { get; } = new CommandBarCollection();
    }

    /// <summary>The tabs of the detail view's current layout.</summary>
    public class UILayoutDesignerManager
    {
        public TabControl CurrentLayout { get; } = new TabControl();

        public void AddTabToCurrentLayout(TabPage page)
        {
            CurrentLayout.TabPages.Add(page);
        }
    }

    /// <summary>The host program.</summary>
    public class ActApplication
    {
        private readonly List<IPlugin> _plugins = new List<IPlugin>();
        private readonly Dictionary<string, CommandHandler> _commands = new Dictionary<string, CommandHandler>(StringComparer.OrdinalIgnoreCase);

        public ActApplication()
        {
            ApplicationState = new ApplicationState(this);
        }

        public event EventHandler AfterLogon;
        public event EventHandler BeforeLogoff;
        public event EventHandler<ViewEventArgs> ViewLoaded;
        public event EventHandler CurrentCompanyChanged;
        public event EventHandler CurrentOpportunityChanged;

        public ActFramework ActFramework { get; private set; }
        public ApplicationState ApplicationState { get; }
        public Explorer Explorer { get; } = new Explorer();
        public UILayoutDesignerManager UILayoutDesignerManager { get; } = new UILayoutDesignerManager();
        public object CurrentView { get; private set; }

        /// <summary>
        /// Creates every class of the assembly that implements IPlugin and loads it, as the host does
        /// with the assemblies in its plug-in folder.
        /// </summary>
        public IList<IPlugin> LoadPlugins(Assembly assembly)
        {
            var loaded = new List<IPlugin>();
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsClass && !type.IsAbstract && typeof(IPlugin).IsAssignableFrom(type))
                {
                    var plugin = (IPlugin)Activator.CreateInstance(type, true);
                    plugin.OnLoad(this);
                    _plugins.Add(plugin);
                    loaded.Add(plugin);
                }
            }
            return loaded;
        }

        public void UnloadPlugins()
        {
            foreach (IPlugin plugin in _plugins)
                plugin.OnUnLoad();
            _plugins.Clear();
        }

        public void LogOn(ActFramework framework)
        {
            ActFramework = framework;
            AfterLogon?.Invoke(this, EventArgs.Empty);
        }

        public void LogOff()
        {
            BeforeLogoff?.Invoke(this, EventArgs.Empty);
            ApplicationState.CurrentCompany = null;
            ApplicationState.CurrentOpportunity = null;
            ActFramework = null;
        }

        /// <summary>Opens a view (a company's or an opportunity's detail view).</summary>
        public void ShowView(object view)
        {
            CurrentView = view;
            ViewLoaded?.Invoke(this, new ViewEventArgs(view));
        }

        /// <summary>Loads a layout into the current view: the tabs added to the last one are gone.</summary>
        public void LoadLayout(LayoutFileInfo layout)
        {
            UILayoutDesignerManager.CurrentLayout.TabPages.Clear();
            ApplicationState.OnLayoutLoaded(layout);
        }

        public void RegisterCommand(string command, CommandHandler handler)
        {
            _commands[command] = handler;
        }

        public void RevokeCommand(string command)
        {
            _commands.Remove(command);
        }

        /// <summary>Runs the command of a clicked menu entry; false when none is registered.</summary>
        public bool RunCommand(string command)
        {
            if (!_commands.TryGetValue(command, out CommandHandler handler))
                return false;
            handler(command);
            return true;
        }

        internal void OnCurrentCompanyChanged()
        {
            CurrentCompanyChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnCurrentOpportunityChanged()
        {
            CurrentOpportunityChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Act.UI.Core
{
    /// <summary>A menu bar entry; it may hold sub-entries.</summary>
    public class CommandBarControl
    {
        public enum ItemDisplayStyle
        {
            TextOnly,
            ImageOnly,
            ImageAndText
        }

        public CommandBarControl(string text, string urn)
        {
            Text = text;
            Urn = urn;
        }

        public string Text { get; }
        public string Urn { get; }
        public ItemDisplayStyle DisplayStyle { get; set; } = ItemDisplayStyle.ImageAndText;
        public List<CommandBarControl> SubItems { get; } = new List<CommandBarControl>();

        public void AddSubItem(CommandBarControl control)
        {
            SubItems.Add(control);
        }

        public void RemoveSubItem(CommandBarControl control)
        {
            SubItems.Remove(control);
        }

        internal CommandBarControl Find(string urn)
        {
            if (string.Equals(Urn, urn, StringComparison.OrdinalIgnoreCase))
                return this;
            foreach (CommandBarControl item in SubItems)
            {
                CommandBarControl found = item.Find(urn);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    /// <summary>A menu entry that runs the command registered under its URN.</summary>
    public class CommandBarButton : CommandBarControl
    {
        public CommandBarButton(string text, string toolTipText, System.Drawing.Image image, string urn, string shortcutText, string helpText)
            : base(text, urn)
        {
            ToolTipText = toolTipText;
            Image = image;
            ShortcutText = shortcutText;
            HelpText = helpText;
        }

        public string ToolTipText { get; }
        public System.Drawing.Image Image { get; }
        public string ShortcutText { get; }
        public string HelpText { get; }
    }

    /// <summary>The entries of one menu bar, found by URN at any depth; null for an unknown URN.</summary>
    public class CommandBarControlCollection
    {
        public List<CommandBarControl> Items { get; } = new List<CommandBarControl>();

        public CommandBarControl this[string urn]
        {
            get
            {
                foreach (CommandBarControl item in Items)
                {
                    CommandBarControl found = item.Find(urn);
                    if (found != null)
                        return found;
                }
                return null;
            }
        }
    }

    public class CommandBar
    {
        public CommandBar(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public CommandBarControlCollection ControlCollection { get; } = new CommandBarControlCollection();
    }

    /// <summary>The main window's menu bars by name; asking for a missing one adds it.</summary>
    public class CommandBarCollection
    {
        private readonly Dictionary<string, CommandBar> _bars = new Dictionary<string, CommandBar>(StringComparer.OrdinalIgnoreCase);

        public CommandBar this[string name]
        {
            get
            {
                if (!_bars.TryGetValue(name, out CommandBar bar))
                    _bars[name] = bar = new CommandBar(name);
                return bar;
            }
        }
    }
}

namespace Act.UI.LayoutDesigner
{
    public enum LayoutType
    {
        ContactDetails,
        CompanyDetails,
        GroupDetails,
        OpportunityDetails
    }

    public class LayoutFileInfo
    {
        public LayoutFileInfo(string fileName, LayoutType layoutType)
        {
            this.fileName = fileName;
            this.layoutType = layoutType;
        }

        public string fileName;
        public LayoutType layoutType;
    }

    public delegate void LayoutLoadedHandler(LayoutFileInfo layoutFileInfo);
}
