using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Data.SqlClient;

using NorveTor.Database;
using NorveTor.SQL;
using NorveTor.SQL.Parameters;

namespace NorveTor.Database.Common
{
    #region Table
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Thoth", "1.0.0.0")]
    public class Setting : GuidRecord, INotifyPropertyChanged
    {
        #region Fields

        private string _Name;

        private string _Product;

        private string _User;

        private string _Machine;

        private string _Desktop;

        private bool? _Boolean;

        private long? _Integer;

        private decimal? _Number;

        private DateTime? _Date;

        private TimeSpan? _Time;

        private DateTime? _DateTime;

        private Guid? _Guid;

        private string _Text;

        #endregion Fields

        #region Properties

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    if (value == null)
                        throw new ArgumentNullException("Name", "DLT.Common.Setting.Name cannot be null.");

                    if (value.Length < 1)
                        throw new ArgumentOutOfRangeException("Name", "DLT.Common.Setting.Name.Length cannot be less than 1.");
                    
                    if (value.Length > 194)
                        throw new ArgumentOutOfRangeException("Name", "DLT.Common.Setting.Name.Length cannot be greater than 194.");
                    
                    _Name = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Name_NotifyPropertyChanged();
                }
            }
        }
        
        public string Product
        {
            get
            {
                return _Product;
            }
            set
            {
                if (_Product != value)
                {
                    if (value != null)
                    {
                        
                        if (value.Length < 1)
                            throw new ArgumentOutOfRangeException("Product", "DLT.Common.Setting.Product.Length cannot be less than 1.");
                        
                        if (value.Length > 64)
                            throw new ArgumentOutOfRangeException("Product", "DLT.Common.Setting.Product.Length cannot be greater than 64.");
                    }
                    
                    _Product = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Product_NotifyPropertyChanged();
                }
            }
        }
        
        public string User
        {
            get
            {
                return _User;
            }
            set
            {
                if (_User != value)
                {
                    if (value != null)
                    {
                        
                        if (value.Length < 1)
                            throw new ArgumentOutOfRangeException("User", "DLT.Common.Setting.User.Length cannot be less than 1.");
                        
                        if (value.Length > 64)
                            throw new ArgumentOutOfRangeException("User", "DLT.Common.Setting.User.Length cannot be greater than 64.");
                    }
                    
                    _User = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    User_NotifyPropertyChanged();
                }
            }
        }
        
        public string Machine
        {
            get
            {
                return _Machine;
            }
            set
            {
                if (_Machine != value)
                {
                    if (value != null)
                    {
                        
                        if (value.Length < 1)
                            throw new ArgumentOutOfRangeException("Machine", "DLT.Common.Setting.Machine.Length cannot be less than 1.");
                        
                        if (value.Length > 64)
                            throw new ArgumentOutOfRangeException("Machine", "DLT.Common.Setting.Machine.Length cannot be greater than 64.");
                    }
                    
                    _Machine = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Machine_NotifyPropertyChanged();
                }
            }
        }
        
        public string Desktop
        {
            get
            {
                return _Desktop;
            }
            set
            {
                if (_Desktop != value)
                {
                    if (value != null)
                    {
                        
                        if (value.Length < 1)
                            throw new ArgumentOutOfRangeException("Desktop", "DLT.Common.Setting.Desktop.Length cannot be less than 1.");
                        
                        if (value.Length > 64)
                            throw new ArgumentOutOfRangeException("Desktop", "DLT.Common.Setting.Desktop.Length cannot be greater than 64.");
                    }
                    
                    _Desktop = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Desktop_NotifyPropertyChanged();
                }
            }
        }
        
        public bool? Boolean
        {
            get
            {
                return _Boolean;
            }
            set
            {
                if (_Boolean != value)
                {
                    _Boolean = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Boolean_NotifyPropertyChanged();
                }
            }
        }
        
        public long? Integer
        {
            get
            {
                return _Integer;
            }
            set
            {
                if (_Integer != value)
                {
                    _Integer = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Integer_NotifyPropertyChanged();
                }
            }
        }
        
        public decimal? Number
        {
            get
            {
                return _Number;
            }
            set
            {
                if (_Number != value)
                {
                    _Number = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Number_NotifyPropertyChanged();
                }
            }
        }
        
        public DateTime? Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    _Date = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Date_NotifyPropertyChanged();
                }
            }
        }
        
        public TimeSpan? Time
        {
            get
            {
                return _Time;
            }
            set
            {
                if (_Time != value)
                {
                    _Time = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Time_NotifyPropertyChanged();
                }
            }
        }
        
        public DateTime? DateTime
        {
            get
            {
                return _DateTime;
            }
            set
            {
                if (_DateTime != value)
                {
                    _DateTime = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    DateTime_NotifyPropertyChanged();
                }
            }
        }
        
        public Guid? Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    _Guid = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Guid_NotifyPropertyChanged();
                }
            }
        }
        
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                if (_Text != value)
                {
                    _Text = value;
                    
                    _Modified = System.DateTime.UtcNow;
                    
                    Text_NotifyPropertyChanged();
                }
            }
        }
        
        #endregion Properties

        #region Events
        
        public new event PropertyChangedEventHandler PropertyChanged;
        
        public event PropertyChangedEventHandler Name_PropertyChanged;
        
        public event PropertyChangedEventHandler Product_PropertyChanged;
        
        public event PropertyChangedEventHandler User_PropertyChanged;
        
        public event PropertyChangedEventHandler Machine_PropertyChanged;
        
        public event PropertyChangedEventHandler Desktop_PropertyChanged;
        
        public event PropertyChangedEventHandler Boolean_PropertyChanged;
        
        public event PropertyChangedEventHandler Integer_PropertyChanged;
        
        public event PropertyChangedEventHandler Number_PropertyChanged;
        
        public event PropertyChangedEventHandler Date_PropertyChanged;
        
        public event PropertyChangedEventHandler Time_PropertyChanged;
        
        public event PropertyChangedEventHandler DateTime_PropertyChanged;
        
        public event PropertyChangedEventHandler Guid_PropertyChanged;
        
        public event PropertyChangedEventHandler Text_PropertyChanged;
        
        private void NotifyPropertyChanged(string propertyName)
        {
            var hevent = PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs(propertyName));
        }
        
        private void Name_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Name");
            
            var hevent = Name_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Name"));
        }
        
        private void Product_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Product");
            
            var hevent = Product_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Product"));
        }
        
        private void User_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("User");
            
            var hevent = User_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("User"));
        }
        
        private void Machine_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Machine");
            
            var hevent = Machine_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Machine"));
        }
        
        private void Desktop_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Desktop");
            
            var hevent = Desktop_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Desktop"));
        }
        
        private void Boolean_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Boolean");
            
            var hevent = Boolean_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Boolean"));
        }
        
        private void Integer_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Integer");
            
            var hevent = Integer_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Integer"));
        }
        
        private void Number_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Number");
            
            var hevent = Number_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Number"));
        }
        
        private void Date_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Date");
            
            var hevent = Date_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Date"));
        }
        
        private void Time_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Time");
            
            var hevent = Time_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Time"));
        }
        
        private void DateTime_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("DateTime");
            
            var hevent = DateTime_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("DateTime"));
        }
        
        private void Guid_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Guid");
            
            var hevent = Guid_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Guid"));
        }
        
        private void Text_NotifyPropertyChanged()
        {
            // notify that the property as a whole has changed
            NotifyPropertyChanged("Text");
            
            var hevent = Text_PropertyChanged;
            
            if (hevent != null)
                hevent(this, new PropertyChangedEventArgs("Text"));
        }
        
        #endregion Events

        #region SQL

        #region PrimaryKey Class

        public class PrimaryKey : NorveTor.SQL.GuidRecord.PrimaryKey
        {
            #region Constructors

            public PrimaryKey(PrimaryKey other)
                : base((NorveTor.SQL.GuidRecord.PrimaryKey)other)
            {
            }

            public PrimaryKey(Setting item)
                : base(item)
            {
            }

            public PrimaryKey(Guid id)
                : base(id)
            {
            }

            #endregion Constructors

            #region Conversions

            public static implicit operator PrimaryKey(Guid id)
            {
                return new PrimaryKey(id);
            }

            public static implicit operator Guid(PrimaryKey key)
            {
                return key.Id;
            }

            #endregion Conversions
        }
        
        #endregion PrimaryKey Class

        #region PrimaryKeyContainer Class

        public class PrimaryKeyContainer : SortedDictionary<PrimaryKey, Setting>
        {
            #region Fields

            private bool _dirty = false;

            internal List<Setting> _deleted = new List<Setting>();

            #endregion Fields

            #region Properties

            public bool _Dirty
            {
                get
                {
                    if (_dirty)
                        return true;

                    foreach (var item in Values)
                    {
                        if (item._Dirty)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }

            #endregion Properties
        
            #region MultiRow Methods

            public new void Add(PrimaryKey key, Setting item)
            {
                base.Add(key, item);

                _dirty = true;
            }

            public new void Clear()
            {
                _deleted.AddRange(Values);

                base.Clear();

                _dirty = true;
            }

            public new bool Remove(PrimaryKey key)
            {
                _deleted.Add(base[key]);

                _dirty = true;

                return base.Remove(key);
            }

            #endregion MultiRow Methods
        }

        #endregion PrimaryKeyContainer Class
        #region SqlCommand Methods
        
        /// <summary>
        /// Selects a collection of Setting for the specified transaction.
        /// </summary>
        /// <param name="transaction">The SerializableTransaction to dispatch the SqlCommand queries on the SqlDataBase.</param>
        /// <returns>PrimaryKeyContainer</returns>
        public static PrimaryKeyContainer Select_SortedDictionary(Transaction transaction)
        {
            var items = new PrimaryKeyContainer();

            using (var command = transaction.CreateCommand())
            {
                using(var reader = command.ExecuteStoredProcedure("[Common].[Setting_SELECT]"))
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var columnIndex = 0;

                            var item = new Setting();

                            Read(reader, ref item, ref columnIndex);

                            items.Add(item._Id, item);
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Upserts a Setting for the specified transaction.
        /// </summary>
        /// <param name="transaction">The SerializableTransaction to dispatch the SqlCommand queries on the SqlDataBase.</param>
        /// <param name="item">The Setting to upsert.</param>
        public static void Upsert(Transaction transaction, Setting item)
        {
            if (!item._Dirty)
                return;

            using (var command = transaction.CreateCommand())
            {
                BindParametersForUpsert(command, item);

                using (var reader = command.ExecuteStoredProcedure("[Common].[Setting_UPSERT]"))
                {
                    if (reader.HasRows && reader.Read())
                    {
                        int columnIndex = 0;

                        Read(reader, ref item, ref columnIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Upserts a PrimaryKeyContainer of Settings for the specified transaction.
        /// </summary>
        /// <param name="transaction">The SerializableTransaction to dispatch the SqlCommand queries on the SqlDataBase.</param>
        /// <param name="items">The PrimaryKeyContainer of Settings to upsert.</param>
        public static void Upsert(Transaction transaction, PrimaryKeyContainer items)
        {
            if (!items._Dirty)
                return;

            foreach (var item in items._deleted)
            {
                using (var command = transaction.CreateCommand())
                {
                    BindParametersForDelete(command, item);

                    command.ExecuteStoredProcedure("[Common].[Setting_DELETE]").Dispose();
                }
            }

            using (var command = transaction.CreateCommand())
            {
                BindParametersForUpsert(command, items);

                using (var reader = command.ExecuteStoredProcedure("[Common].[Setting_UPSERT_TABLE]"))
                {
                    while (reader.Read())
                    {
                        int columnIndex = 0;

                        Read(reader, items, ref columnIndex);
                    }
                }
            }

            items._deleted.Clear();
        }

        #endregion SqlCommand Methods

        #region Parameter Methods
        
        private static void BindParametersForUpsert(Command command, Setting item)
        {
            command.SetParameter("@_idnum", item._idnum);
            command.SetParameter("@_RowVersion", item._RowVersion);
            command.SetParameter("@Name", item.Name);
            
            if (item.Product == null)
                command.SetParameter("@Product", DBNull.Value);
            else
                command.SetParameter("@Product", item.Product);
            
            if (item.User == null)
                command.SetParameter("@User", DBNull.Value);
            else
                command.SetParameter("@User", item.User);
            
            if (item.Machine == null)
                command.SetParameter("@Machine", DBNull.Value);
            else
                command.SetParameter("@Machine", item.Machine);
            
            if (item.Desktop == null)
                command.SetParameter("@Desktop", DBNull.Value);
            else
                command.SetParameter("@Desktop", item.Desktop);
            
            if (!item.Boolean.HasValue)
                command.SetParameter("@Boolean", DBNull.Value);
            else
                command.SetParameter("@Boolean", item.Boolean);
            
            if (!item.Integer.HasValue)
                command.SetParameter("@Integer", DBNull.Value);
            else
                command.SetParameter("@Integer", item.Integer);
            
            if (!item.Number.HasValue)
                command.SetParameter("@Number", DBNull.Value);
            else
                command.SetParameter("@Number", item.Number);
            
            if (!item.Date.HasValue)
                command.SetParameter("@Date", DBNull.Value);
            else
                command.SetParameter("@Date", item.Date);
            
            if (!item.Time.HasValue)
                command.SetParameter("@Time", DBNull.Value);
            else
                command.SetParameter("@Time", item.Time);
            
            if (!item.DateTime.HasValue)
                command.SetParameter("@DateTime", DBNull.Value);
            else
                command.SetParameter("@DateTime", item.DateTime);
            
            if (!item.Guid.HasValue)
                command.SetParameter("@Guid", DBNull.Value);
            else
                command.SetParameter("@Guid", item.Guid);
            
            if (item.Text == null)
                command.SetParameter("@Text", DBNull.Value);
            else
                command.SetParameter("@Text", item.Text);
        }
        
        private static void BindParametersForDelete(Command command, Setting item)
        {
            command.SetParameter("@_idnum", item._Id);
            command.SetParameter("@_RowVersion", item._RowVersion);
        }

        private static int BindParametersForUpsert(Command command, PrimaryKeyContainer items)
        {
            int count = 0;

            using (var table = new System.Data.DataTable("Common.Setting"))
            {
                table.Columns.Add("_idnum", typeof(Guid));
                table.Columns.Add("_RowVersion", typeof(byte[]));
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Product", typeof(string));
                table.Columns.Add("User", typeof(string));
                table.Columns.Add("Machine", typeof(string));
                table.Columns.Add("Desktop", typeof(string));
                table.Columns.Add("Boolean", typeof(bool));
                table.Columns.Add("Integer", typeof(long));
                table.Columns.Add("Number", typeof(decimal));
                table.Columns.Add("Date", typeof(DateTime));
                table.Columns.Add("Time", typeof(TimeSpan));
                table.Columns.Add("DateTime", typeof(DateTime));
                table.Columns.Add("Guid", typeof(Guid));
                table.Columns.Add("Text", typeof(string));

                foreach (var item in from item in items.Values
                                     orderby item._Id
                                     where item._Dirty
                                     select item)
                {
                    table.Rows.Add(new object[]
                    {
                        item._idnum, item._RowVersion, item.Name, item.Product, item.User, item.Machine, item.Desktop, item.Boolean, item.Integer, item.Number, item.Date, item.Time, item.DateTime, item.Guid, item.Text
                    });
                        
                    count++;
                }

                command.SetParameter("items", table);
            }

            return count;
        }
        #endregion Parameter Methods

        #region Read Methods

        public static void Read(Reader reader, ref Setting item, ref int columnIndex)
        {
            item._idnum = reader.GetGuid(columnIndex++);
            
            item._RowVersion = reader.GetByteArray(columnIndex++, 8);
            
            item.Name = reader.GetString(columnIndex++);
            
            if (!reader.IsDBNull(columnIndex))
                item.Product = reader.GetString(columnIndex);
            else item.Product = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.User = reader.GetString(columnIndex);
            else item.User = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.Machine = reader.GetString(columnIndex);
            else item.Machine = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.Desktop = reader.GetString(columnIndex);
            else item.Desktop = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.Boolean = reader.GetBoolean(columnIndex);
            else item.Boolean = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.Integer = reader.GetInt64(columnIndex);
            else item.Integer = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.Number = reader.GetDecimal(columnIndex);
            else item.Number = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.Date = reader.GetDateTime(columnIndex);
            else item.Date = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.Time = reader.GetTimespan(columnIndex);
            else item.Time = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.DateTime = reader.GetDateTime(columnIndex);
            else item.DateTime = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.Guid = reader.GetGuid(columnIndex);
            else item.Guid = null;
            
            columnIndex++;
            
            if (!reader.IsDBNull(columnIndex))
                item.Text = reader.GetString(columnIndex);
            else item.Text = null;
            
            columnIndex++;
        }

        public static void Read(Reader reader, PrimaryKeyContainer items, ref int columnIndex)
        {
            var id = (Guid)reader.GetGuid(columnIndex);
            var item = items[(PrimaryKey)id];
            Setting.Read(reader, ref item, ref columnIndex);
        }
        #endregion Read Methods
        #endregion SQL
    }
    #endregion Setting
}
