// Stand-in for the CRM host's data framework (the part of its SDK that 054 ActPlugin calls): the
// logged-on framework with its companies, contacts, opportunities, custom sub-entity tables,
// field definitions, feature rights and database lock. Everything is kept in memory for the life
// of the framework object; the CRM's own database is not here.
using System;
using System.Collections.Generic;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Features;
using Act.Framework.Opportunities;

namespace Act.Framework
{
    /// <summary>A logged-on CRM database and its managers.</summary>
    public class ActFramework
    {
        /// <summary>
        /// Here the framework counts as logged on as soon as it is built from a user name, unlike
        /// the CRM's own framework, which is created empty and then logged on to a database with
        /// LogOn.
        /// </summary>
        public ActFramework(string userName)
        {
            CurrentUser = new User(userName);
            Database = new DatabaseManager();
            CustomEntities = new CustomEntityManager(Database);
            Fields = new FieldDescriptorManager(Database);
        }

        public User CurrentUser { get; }
        public CompanyManager Companies { get; } = new CompanyManager();
        public OpportunityManager Opportunities { get; } = new OpportunityManager();
        public CustomEntityManager CustomEntities { get; }
        public FieldDescriptorManager Fields { get; }
        public FeatureManager Features { get; } = new FeatureManager();
        public ActDatabase ActDatabase { get; } = new ActDatabase();
        public DatabaseManager Database { get; }
    }

    public class User
    {
        public User(string name)
        {
            Name = name;
        }

        public Guid ID { get; } = Guid.NewGuid();
        public string Name { get; }
    }

    /// <summary>What the open database is: a subscriber database takes its schema from its publisher.</summary>
    public class ActDatabase
    {
        public bool IsSubscriber { get; set; }
    }

    public enum DatabaseLockReason
    {
        TransactionImport,
        SchemaChange
    }

    /// <summary>The database lock a schema change is made under; one holder at a time.</summary>
    public class DatabaseManager
    {
        public DatabaseLockReason? LockReason { get; private set; }

        public void LockDatabase(DatabaseLockReason reason)
        {
            if (LockReason != null)
                throw new InvalidOperationException("The database is already locked for " + LockReason + ".");
            LockReason = reason;
        }

        public void UnlockDatabase()
        {
            LockReason = null;
        }

        internal void RequireLock(string what)
        {
            if (LockReason == null)
                throw new InvalidOperationException(what + " needs the database to be locked.");
        }
    }
}

namespace Act.Framework.Entities
{
    /// <summary>A record with its own identity.</summary>
    public abstract class Entity : Act.Shared.Collections.IData
    {
        public Guid ID { get; } = Guid.NewGuid();
    }
}

namespace Act.Framework.MutableEntities
{
    public enum FieldNameType
    {
        DatabaseName
    }

    /// <summary>A record's field values, by database field name; a field never set reads null.</summary>
    public class EntityFields
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Action<string, object> _check;

        internal EntityFields(Action<string, object> check = null)
        {
            _check = check;
        }

        public object this[string name]
        {
            get { return _values.TryGetValue(name, out object value) ? value : null; }
            set
            {
                _check?.Invoke(name, value);
                _values[name] = value;
            }
        }

        public object this[string name, FieldNameType nameType]
        {
            get { return this[name]; }
            set { this[name] = value; }
        }
    }

    /// <summary>A record that can be edited; Update saves it into its table.</summary>
    public abstract class MutableEntity : Act.Framework.Entities.Entity
    {
        public EntityFields Fields { get; } = new EntityFields();

        public bool IsSaved { get; private set; }

        public void Update()
        {
            Save();
            IsSaved = true;
        }

        protected abstract void Save();
    }

    /// <summary>A field of a standard table as the field list shows it.</summary>
    public class MutableEntityFieldDescriptor
    {
        public MutableEntityFieldDescriptor(string name, string alias)
        {
            Name = name;
            Alias = alias;
        }

        public string Name { get; }
        public string Alias { get; }
    }
}

namespace Act.Framework.Contacts
{
    public class Contact : Act.Framework.MutableEntities.MutableEntity
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ValidEmailAddress { get; set; }

        /// <summary>
        /// Saving a contact stores nothing in this stub, so a contact is found only through the
        /// companies and opportunities it was added to, unlike the CRM, where Update writes the
        /// contact to the database.
        /// </summary>
        protected override void Save()
        {
        }
    }

    public class ContactList : List<Contact>
    {
        internal ContactList(IEnumerable<Contact> contacts, IComparer<Contact> sortCriteria)
            : base(contacts)
        {
            if (sortCriteria != null)
                Sort(sortCriteria);
        }
    }
}

namespace Act.Framework.Companies
{
    using Act.Framework.Contacts;

    public class Company : Act.Framework.MutableEntities.MutableEntity
    {
        private readonly CompanyManager _manager;
        private readonly List<Contact> _contacts = new List<Contact>();

        internal Company(CompanyManager manager)
        {
            _manager = manager;
        }

        public string Name { get; set; }

        public void AddContact(Contact contact)
        {
            _contacts.Add(contact);
        }

        public ContactList GetContacts(IComparer<Contact> sortCriteria)
        {
            return new ContactList(_contacts, sortCriteria);
        }

        protected override void Save()
        {
            _manager.Store(this);
        }
    }

    public class CompanyList : List<Company>
    {
        internal CompanyList(IEnumerable<Company> companies, IComparer<Company> sortCriteria)
            : base(companies)
        {
            if (sortCriteria != null)
                Sort(sortCriteria);
        }
    }

    /// <summary>The database's companies; a new company is listed once it is saved.</summary>
    public class CompanyManager
    {
        private readonly List<Company> _companies = new List<Company>();

        public Company CreateCompany()
        {
            return new Company(this);
        }

        public CompanyList GetCompanies(IComparer<Company> sortCriteria)
        {
            return new CompanyList(_companies, sortCriteria);
        }

        public CompanyList GetCompanyAsCompanyList(Company company)
        {
            return new CompanyList(new[] { company }, null);
        }

        internal void Store(Company company)
        {
            if (!_companies.Contains(company))
                _companies.Add(company);
        }
    }
}

namespace Act.Framework.Opportunities
{
    using Act.Framework.Companies;
    using Act.Framework.Contacts;
    using Act.Framework.MutableEntities;

    public enum OpportunityStatus
    {
        Open,
        ClosedWon,
        ClosedLost,
        Inactive
    }

    public class Opportunity : MutableEntity
    {
        private readonly OpportunityManager _manager;
        private readonly List<Company> _companies = new List<Company>();
        private readonly List<Contact> _contacts = new List<Contact>();

        internal Opportunity(OpportunityManager manager)
        {
            _manager = manager;
        }

        public string Name { get; set; }
        public OpportunityStatus Status { get; set; }

        public void AddCompany(Company company)
        {
            _companies.Add(company);
        }

        public void AddContact(Contact contact)
        {
            _contacts.Add(contact);
        }

        public CompanyList GetCompanies(IComparer<Company> sortCriteria)
        {
            return new CompanyList(_companies, sortCriteria);
        }

        public ContactList GetContacts(IComparer<Contact> sortCriteria)
        {
            return new ContactList(_contacts, sortCriteria);
        }

        protected override void Save()
        {
            _manager.Store(this);
        }
    }

    public class OpportunityList : List<Opportunity>
    {
        internal OpportunityList(IEnumerable<Opportunity> opportunities, IComparer<Opportunity> sortCriteria)
            : base(opportunities)
        {
            if (sortCriteria != null)
                Sort(sortCriteria);
        }
    }

    /// <summary>The database's opportunities and the fields of the opportunity table.</summary>
    public class OpportunityManager
    {
        private readonly List<Opportunity> _opportunities = new List<Opportunity>();

        public List<MutableEntityFieldDescriptor> FieldDescriptors { get; } = new List<MutableEntityFieldDescriptor>();

        public Opportunity CreateOpportunity()
        {
            return new Opportunity(this);
        }

        public OpportunityList GetOpportunities(IComparer<Opportunity> sortCriteria)
        {
            return new OpportunityList(_opportunities, sortCriteria);
        }

        public OpportunityList GetOpportunityAsOpportunityList(Opportunity opportunity)
        {
            return new OpportunityList(new[] { opportunity }, null);
        }

        public MutableEntityFieldDescriptor[] GetMutableEntityFieldDescriptors()
        {
            return FieldDescriptors.ToArray();
        }

        internal void Store(Opportunity opportunity)
        {
            if (!_opportunities.Contains(opportunity))
                _opportunities.Add(opportunity);
        }
    }
}

namespace Act.Framework.Features
{
    /// <summary>The rights of the logged-on user; a feature is allowed once granted.</summary>
    public class FeatureManager
    {
        public const string Companies_CreateEdit = "Companies_CreateEdit";
        public const string Contact_CreateEdit = "Contact_CreateEdit";
        public const string Opportunities_CreateEdit = "Opportunities_CreateEdit";
        public const string Database_DefineFields = "Database_DefineFields";

        private readonly HashSet<string> _granted = new HashSet<string>();

        public void Grant(params string[] features)
        {
            _granted.UnionWith(features);
        }

        public bool IsAllowed(string feature)
        {
            return _granted.Contains(feature);
        }
    }
}

namespace Act.Framework.Database
{
    using Act.Framework.CustomEntities;

    public enum FieldDataType
    {
        String,
        Int32,
        Long
    }

    public enum FieldProperty
    {
        Length
    }

    public class LengthAttribute
    {
        public LengthAttribute(int length)
        {
            Length = length;
        }

        public int Length { get; }
    }

    /// <summary>A field of a custom table: its name, type and properties (a string's length).</summary>
    public class FieldDescriptor
    {
        public FieldDescriptor(string displayName, string name, CustomEntityDescriptor table, FieldDataType dataType)
        {
            DisplayName = displayName;
            Name = name;
            Table = table;
            DataType = dataType;
        }

        public string DisplayName { get; }
        public string Name { get; }
        public CustomEntityDescriptor Table { get; }
        public FieldDataType DataType { get; }
        public bool AllowEmpty { get; set; } = true;
        public Dictionary<FieldProperty, object> Attributes { get; } = new Dictionary<FieldProperty, object>();

        /// <summary>Throws when the value does not fit the field.</summary>
        internal void Check(object value)
        {
            if (value == null || (value is string text && text.Length == 0))
            {
                if (!AllowEmpty)
                    throw new ArgumentException("The field " + Name + " may not be empty.");
                return;
            }
            if (DataType == FieldDataType.String)
            {
                if (!(value is string text2))
                    throw new ArgumentException("The field " + Name + " holds text.");
                if (Attributes.TryGetValue(FieldProperty.Length, out object length) && text2.Length > ((LengthAttribute)length).Length)
                    throw new ArgumentException("The field " + Name + " holds at most " + ((LengthAttribute)length).Length + " characters.");
            }
            else if (!(value is int))
                throw new ArgumentException("The field " + Name + " holds a whole number.");
        }
    }

    /// <summary>Adds fields to their tables; a schema change, made under the database lock.</summary>
    public class FieldDescriptorManager
    {
        private readonly Act.Framework.DatabaseManager _database;

        internal FieldDescriptorManager(Act.Framework.DatabaseManager database)
        {
            _database = database;
        }

        public void Save(FieldDescriptor field)
        {
            _database.RequireLock("Defining a field");
            field.Table.Fields.RemoveAll(f => string.Equals(f.Name, field.Name, StringComparison.OrdinalIgnoreCase));
            field.Table.Fields.Add(field);
        }
    }
}

namespace Act.Framework.CustomEntities
{
    using Act.Framework.Companies;
    using Act.Framework.Database;
    using Act.Framework.MutableEntities;
    using Act.Framework.Opportunities;

    /// <summary>The kind of record a custom sub-entity table hangs under.</summary>
    public enum ParentEntity
    {
        Company,
        CompanyAssociated,
        OPP,
        Opportunity
    }

    /// <summary>A custom table: its names, its parent kind, its fields and its saved rows.</summary>
    public class CustomEntityDescriptor
    {
        internal CustomEntityDescriptor(string name, string displayName, ParentEntity parentEntity, bool manyPerParent, string description)
        {
            Name = name;
            DisplayName = displayName;
            ParentEntity = parentEntity;
            ManyPerParent = manyPerParent;
            Description = description;
        }

        public string Name { get; }
        public string DisplayName { get; }
        public ParentEntity ParentEntity { get; }
        public bool ManyPerParent { get; }
        public string Description { get; }
        public List<FieldDescriptor> Fields { get; } = new List<FieldDescriptor>();
        internal List<CustomSubEntity> Rows { get; } = new List<CustomSubEntity>();

        internal bool HangsUnderCompanies
        {
            get { return ParentEntity == ParentEntity.Company || ParentEntity == ParentEntity.CompanyAssociated; }
        }

        /// <summary>Once the table has fields, a value must name one of them and fit it.</summary>
        internal void CheckValue(string name, object value)
        {
            if (Fields.Count == 0)
                return;
            FieldDescriptor field = Fields.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            if (field == null)
                throw new ArgumentException("The table " + Name + " has no field " + name + ".");
            field.Check(value);
        }
    }

    /// <summary>The database's custom tables.</summary>
    public class CustomEntityManager
    {
        private readonly Act.Framework.DatabaseManager _database;
        private readonly List<CustomEntityDescriptor> _tables = new List<CustomEntityDescriptor>();

        internal CustomEntityManager(Act.Framework.DatabaseManager database)
        {
            _database = database;
        }

        public CustomEntityDescriptor GetCustomEntityDescriptor(string name)
        {
            return _tables.Find(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public CustomEntityDescriptor CreateCustomSubEntity(string name, string displayName, ParentEntity parentEntity, bool manyPerParent, string description)
        {
            _database.RequireLock("Creating a custom table");
            if (GetCustomEntityDescriptor(name) != null)
                throw new InvalidOperationException("The table " + name + " already exists.");
            var table = new CustomEntityDescriptor(name, displayName, parentEntity, manyPerParent, description);
            _tables.Add(table);
            return table;
        }

        /// <summary>The rows of the named table, or null when there is no such table.</summary>
        public CustomSubEntityManager<T> GetSubEntityManager<T>(string name) where T : CustomSubEntity, new()
        {
            CustomEntityDescriptor table = GetCustomEntityDescriptor(name);
            return table == null ? null : new CustomSubEntityManager<T>(table);
        }
    }

    public class CustomEntityList<T> : List<T>
    {
        internal CustomEntityList(IEnumerable<T> rows, IComparer<T> sortCriteria)
            : base(rows)
        {
            if (sortCriteria != null)
                Sort(sortCriteria);
        }
    }

    /// <summary>Creates rows of one custom table and finds the saved rows linked to a parent record.</summary>
    public class CustomSubEntityManager<T> where T : CustomSubEntity, new()
    {
        private readonly CustomEntityDescriptor _table;

        internal CustomSubEntityManager(CustomEntityDescriptor table)
        {
            _table = table;
        }

        public T CreateCustomEntity()
        {
            var row = new T();
            row.Attach(_table);
            return row;
        }

        public CustomEntityList<T> GetCustomSubEntities(MutableEntity parent, IComparer<T> sortCriteria)
        {
            var rows = new List<T>();
            foreach (CustomSubEntity row in _table.Rows)
                if (row.Parents.Contains(parent) && row is T typed)
                    rows.Add(typed);
            return new CustomEntityList<T>(rows, sortCriteria);
        }
    }

    /// <summary>A row of a custom sub-entity table, linked to its parent records; Update saves it.</summary>
    public class CustomSubEntity : MutableEntity
    {
        private CustomEntityDescriptor _table;
        private EntityFields _fields;

        internal List<MutableEntity> Parents { get; } = new List<MutableEntity>();

        internal void Attach(CustomEntityDescriptor table)
        {
            _table = table;
            _fields = new EntityFields(table.CheckValue);
        }

        /// <summary>The row's values, by field name.</summary>
        public EntityFields CustomEntityFields
        {
            get { return _fields; }
        }

        /// <summary>The same values, as the sub-entity's own fields.</summary>
        public EntityFields CustomSubEntityFields
        {
            get { return _fields; }
        }

        public void SetCompanies(CompanyList companies)
        {
            if (!_table.HangsUnderCompanies)
                throw new InvalidOperationException("Rows of " + _table.Name + " do not hang under companies.");
            SetParents(companies);
        }

        public void SetOpportunities(OpportunityList opportunities)
        {
            if (_table.HangsUnderCompanies)
                throw new InvalidOperationException("Rows of " + _table.Name + " do not hang under opportunities.");
            SetParents(opportunities);
        }

        private void SetParents(IEnumerable<MutableEntity> parents)
        {
            Parents.Clear();
            Parents.AddRange(parents);
        }

        protected override void Save()
        {
            if (!_table.Rows.Contains(this))
                _table.Rows.Add(this);
        }
    }
}
