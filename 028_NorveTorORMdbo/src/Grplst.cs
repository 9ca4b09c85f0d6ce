using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace NorveTor.ORM.dbo
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Thoth", "1.0.0.0")]
    public partial class Grplst: NorveTor.SQL.GuidRecord, System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields and Properties

        private byte _recnum;
        public byte recnum
        {
            get
            {
                return this._recnum;
            }
            set
            {
                if (this._recnum != value)
                {
                    if (value < 1) throw new System.ArgumentOutOfRangeException("recnum", "dbo.Grplst.recnum cannot be less than 1.");
                    if (value > 99) throw new System.ArgumentOutOfRangeException("recnum", "dbo.Grplst.recnum cannot be greater than 99.");

                    this._recnum = value;
                    this._Modified = System.DateTime.UtcNow;
                    this.recnum_NotifyPropertyChanged();
                }
            }
        }

        private string _grpnme;
        public string grpnme
        {
            get
            {
                return this._grpnme;
            }
            set
            {
                if (this._grpnme != value)
                {
                    if (value == null) throw new System.ArgumentNullException("grpnme", "Sage.dbo.Grplst.grpnme cannot be null.");
                    if (value.Length < 1) throw new System.ArgumentOutOfRangeException("grpnme", "Sage.dbo.Grplst.grpnme.Length cannot be less than 1."); // NOT NULL
                    if (value.Length > 20) throw new System.ArgumentOutOfRangeException("grpnme", "Sage.dbo.Grplst.grpnme.Length cannot be greater than 20.");

                    this._grpnme = value;
                    this._Modified = System.DateTime.UtcNow;
                    this.grpnme_NotifyPropertyChanged();
                }
            }
        }

        private string _pmsave;
        public string pmsave
        {
            get
            {
                return this._pmsave;
            }
            set
            {
                if (this._pmsave != value)
                {
                    if (value == null) throw new System.ArgumentNullException("pmsave", "Sage.dbo.Grplst.pmsave cannot be null.");
                    if (value.Length > 1) throw new System.ArgumentOutOfRangeException("pmsave", "Sage.dbo.Grplst.pmsave.Length cannot be greater than 1.");

                    this._pmsave = value;
                    this._Modified = System.DateTime.UtcNow;
                    this.pmsave_NotifyPropertyChanged();
                }
            }
        }

        private string _pmdlte;
        public string pmdlte
        {
            get
            {
                return this._pmdlte;
            }
            set
            {
                if (this._pmdlte != value)
                {
                    if (value == null) throw new System.ArgumentNullException("pmdlte", "Sage.dbo.Grplst.pmdlte cannot be null.");
                    if (value.Length > 1) throw new System.ArgumentOutOfRangeException("pmdlte", "Sage.dbo.Grplst.pmdlte.Length cannot be greater than 1.");

                    this._pmdlte = value;
                    this._Modified = System.DateTime.UtcNow;
                    this.pmdlte_NotifyPropertyChanged();
                }
            }
        }

        private string _pmvoid;
        public string pmvoid
        {
            get
            {
                return this._pmvoid;
            }
            set
            {
                if (this._pmvoid != value)
                {
                    if (value == null) throw new System.ArgumentNullException("pmvoid", "Sage.dbo.Grplst.pmvoid cannot be null.");
                    if (value.Length > 1) throw new System.ArgumentOutOfRangeException("pmvoid", "Sage.dbo.Grplst.pmvoid.Length cannot be greater than 1.");

                    this._pmvoid = value;
                    this._Modified = System.DateTime.UtcNow;
                    this.pmvoid_NotifyPropertyChanged();
                }
            }
        }

        private string _chgprd;
        public string chgprd
        {
            get
            {
                return this._chgprd;
            }
            set
            {
                if (this._chgprd != value)
                {
                    if (value == null) throw new System.ArgumentNullException("chgprd", "Sage.dbo.Grplst.chgprd cannot be null.");
                    if (value.Length > 1) throw new System.ArgumentOutOfRangeException("chgprd", "Sage.dbo.Grplst.chgprd.Length cannot be greater than 1.");

                    this._chgprd = value;
                    this._Modified = System.DateTime.UtcNow;
                    this.chgprd_NotifyPropertyChanged();
                }
            }
        }

        private string _prtchk;
        public string prtchk
        {
            get
            {
                return this._prtchk;
            }
            set
            {
                if (this._prtchk != value)
                {
                    if (value == null) throw new System.ArgumentNullException("prtchk", "Sage.dbo.Grplst.prtchk cannot be null.");
                    if (value.Length > 1) throw new System.ArgumentOutOfRangeException("prtchk", "Sage.dbo.Grplst.prtchk.Length cannot be greater than 1.");

                    this._prtchk = value;
                    this._Modified = System.DateTime.UtcNow;
                    this.prtchk_NotifyPropertyChanged();
                }
            }
        }

        private string _ntetxt;
        public string ntetxt
        {
            get
            {
                return this._ntetxt;
            }
            set
            {
                if (this._ntetxt != value)
                {
                    if (value == null) throw new System.ArgumentNullException("ntetxt", "Sage.dbo.Grplst.ntetxt cannot be null.");
                    if (value.Length > 1) throw new System.ArgumentOutOfRangeException("ntetxt", "Sage.dbo.Grplst.ntetxt.Length cannot be greater than 1.");

                    this._ntetxt = value;
                    this._Modified = System.DateTime.UtcNow;
                    this.ntetxt_NotifyPropertyChanged();
                }
            }
        }

        #endregion
    }

    public partial class Grplst
    {
        #region PropertyChanged
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler recnum_PropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler grpnme_PropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler pmsave_PropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler pmdlte_PropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler pmvoid_PropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler chgprd_PropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler prtchk_PropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler ntetxt_PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private void recnum_NotifyPropertyChanged()
        {
            this.NotifyPropertyChanged("recnum");

            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.recnum_PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs("recnum"));
            }
        }

        private void grpnme_NotifyPropertyChanged()
        {
            this.NotifyPropertyChanged("grpnme");

            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.grpnme_PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs("grpnme"));
            }
        }

        private void pmsave_NotifyPropertyChanged()
        {
            this.NotifyPropertyChanged("pmsave");

            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.pmsave_PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs("pmsave"));
            }
        }

        private void pmdlte_NotifyPropertyChanged()
        {
            this.NotifyPropertyChanged("pmdlte");

            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.pmdlte_PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs("pmdlte"));
            }
        }

        private void pmvoid_NotifyPropertyChanged()
        {
            this.NotifyPropertyChanged("pmvoid");

            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.pmvoid_PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs("pmvoid"));
            }
        }

        private void chgprd_NotifyPropertyChanged()
        {
            this.NotifyPropertyChanged("chgprd");

            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.chgprd_PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs("chgprd"));
            }
        }

        private void prtchk_NotifyPropertyChanged()
        {
            this.NotifyPropertyChanged("prtchk");

            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.prtchk_PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs("prtchk"));
            }
        }

        private void ntetxt_NotifyPropertyChanged()
        {
            this.NotifyPropertyChanged("ntetxt");

            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.ntetxt_PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs("ntetxt"));
            }
        }
        #endregion
    }

    public partial class Grplst
    {
        public class PrimaryKey: NorveTor.SQL.GuidRecord.PrimaryKey
        {
            public PrimaryKey(Grplst.PrimaryKey other): base((NorveTor.SQL.GuidRecord.PrimaryKey)other)
            {
            }

            public PrimaryKey(Grplst item): base(item)
            {
            }

            public PrimaryKey(System.Guid id): base(id)
            {
            }

            public static implicit operator PrimaryKey(System.Guid id)
            {
                return new PrimaryKey(id);
            }

            public static implicit operator System.Guid(PrimaryKey key)
            {
                return key.Id;
            }
        }

        public class PrimaryKeyContainer: System.Collections.Generic.SortedDictionary<Grplst.PrimaryKey,Grplst>
        {
            private System.Collections.Generic.List<Grplst> _deleted;
            private bool _dirty;

            public PrimaryKeyContainer()
            {
                this._deleted = new System.Collections.Generic.List<Grplst>();
            }

            public bool _Dirty
            {
                get
                {
                    foreach(Grplst item in this.Values)
                    {
                        if(item._Dirty)
                        {
                            return true;
                        }
                    }

                    return this._dirty;
                }
            }

            public new void Add(Grplst.PrimaryKey key, Grplst item)
            {
                base.Add(key, item);
                this._dirty = true;
            }

            public new void Clear()
            {
                this._deleted.AddRange(this.Values);
                base.Clear();
                this._dirty = true;
            }

            public new bool Remove(Grplst.PrimaryKey key)
            {
                _deleted.Add(base[key]);
                _dirty = true;
                return base.Remove(key);
            }
        }

        public static Grplst.PrimaryKeyContainer Select_SortedDictionary(NorveTor.SQL.Transaction transaction)
        {
            Grplst.PrimaryKeyContainer items = new Grplst.PrimaryKeyContainer();

            using(NorveTor.SQL.Command command = transaction.CreateCommand())
            using(NorveTor.SQL.Reader reader = command.ExecuteStoredProcedure("[dbo].[Grplst_SELECT]"))
            {
                if(reader.HasRows)
                {
                    while(reader.Read())
                    {
                        Int32 columnIndex = 0;
                        Grplst item = new Grplst();
                        Read(reader, ref item, ref columnIndex);
                        items.Add(item._Id, item);
                    }
                }
            }

            return items;
        }

        public static void Upsert(NorveTor.SQL.Transaction transaction, Grplst item)
        {
            if(!item._Dirty) return;

            using(NorveTor.SQL.Command command = transaction.CreateCommand())
            {
                BindParametersForUpsert(command, item);

                using(NorveTor.SQL.Reader reader = command.ExecuteStoredProcedure("[dbo].[Grplst_UPSERT]"))
                {
                    if(reader.HasRows && reader.Read())
                    {
                        Int32 columnIndex = 0;
                        Read(reader, ref item, ref columnIndex);
                    }
                }
            }
        }

        public static void Upsert(NorveTor.SQL.Transaction transaction, Grplst.PrimaryKeyContainer items)
        {
            if(!items._Dirty) return;

            using(NorveTor.SQL.Command command = transaction.CreateCommand())
            {
                BindParametersForUpsert(command, items);

                using(NorveTor.SQL.Reader reader = command.ExecuteStoredProcedure("[dbo].[Grplst_UPSERT_TABLE]"))
                {
                    while(reader.HasRows && reader.Read())
                    {
                        Int32 columnIndex = 0;
                        Read(reader, items, ref columnIndex);
                    }
                }
            }
        }

        public static void Insert(NorveTor.SQL.Transaction transaction, Grplst.PrimaryKeyContainer items)
        {
            if(!items._Dirty) return;

            using(NorveTor.SQL.Command command = transaction.CreateCommand())
            {
                BindParametersForUpsert(command, items);

                using(NorveTor.SQL.Reader reader = command.ExecuteStoredProcedure("[dbo].[Grplst_INSERT_TABLE]"))
                {
                    while(reader.HasRows && reader.Read())
                    {
                        Int32 columnIndex = 0;
                        Read(reader, items, ref columnIndex);
                    }
                }
            }
        }

        public static void Delete(NorveTor.SQL.Transaction transaction, Grplst item)
        {
            using(NorveTor.SQL.Command command = transaction.CreateCommand())
            {
                BindParametersForDelete(command, item);

                using(NorveTor.SQL.Reader reader = command.ExecuteStoredProcedure("[dbo].[Grplst_DELETE]"))
                {
                }
            }
        }

        private static void BindParametersForUpsert(NorveTor.SQL.Command command, Grplst item)
        {
            command.SetParameter("@_idnum", item._idnum);
            command.SetParameter("@recnum", item.recnum);
            command.SetParameter("@grpnme", item.grpnme);
            command.SetParameter("@pmsave", item.pmsave);
            command.SetParameter("@pmdlte", item.pmdlte);
            command.SetParameter("@pmvoid", item.pmvoid);
            command.SetParameter("@chgprd", item.chgprd);
            command.SetParameter("@prtchk", item.prtchk);
            command.SetParameter("@ntetxt", item.ntetxt);
        }

        private static void BindParametersForDelete(NorveTor.SQL.Command command, Grplst item)
        {
            command.SetParameter("@_idnum", item._Id);
        }

        private static int BindParametersForUpsert(NorveTor.SQL.Command command, Grplst.PrimaryKeyContainer items)
        {
            int count = 0;

            using(DataTable dataTable = new DataTable("dbo.Grplst_TABLE"))
            {
                dataTable.Columns.Add("_idnum", typeof(System.Guid));
                dataTable.Columns.Add("recnum", typeof(byte));
                dataTable.Columns.Add("grpnme", typeof(string));
                dataTable.Columns.Add("pmsave", typeof(string));
                dataTable.Columns.Add("pmdlte", typeof(string));
                dataTable.Columns.Add("pmvoid", typeof(string));
                dataTable.Columns.Add("chgprd", typeof(string));
                dataTable.Columns.Add("prtchk", typeof(string));
                dataTable.Columns.Add("ntetxt", typeof(string));

                foreach(Grplst i in items.Values.OrderBy(item => item._Id).Where(item => item._Dirty))
                {
                    dataTable.Rows.Add(i._idnum, i.recnum, i.grpnme, i.pmsave, i.pmdlte, i.pmvoid, i.chgprd, i.prtchk, i.ntetxt);
                    ++count;
                }

                command.SetParameter("items", dataTable);
            }

            return count;
        }

        public static void Read(NorveTor.SQL.Reader reader, ref Grplst item, ref Int32 columnIndex)
        {
            item._idnum = reader.GetGuid(columnIndex++);
            item.recnum = reader.GetByte(columnIndex++);
            item.grpnme = reader.GetString(columnIndex++);
            item.pmsave = reader.GetString(columnIndex++);
            item.pmdlte = reader.GetString(columnIndex++);
            item.pmvoid = reader.GetString(columnIndex++);
            item.chgprd = reader.GetString(columnIndex++);
            item.prtchk = reader.GetString(columnIndex++);
            item.ntetxt = reader.GetString(columnIndex++);
        }

        public static void ReadMore(NorveTor.SQL.Reader reader, ref Grplst item, ref Int32 columnIndex)
        {
            item.recnum = reader.GetByte(columnIndex++);
            item.grpnme = reader.GetString(columnIndex++);
            item.pmsave = reader.GetString(columnIndex++);
            item.pmdlte = reader.GetString(columnIndex++);
            item.pmvoid = reader.GetString(columnIndex++);
            item.chgprd = reader.GetString(columnIndex++);
            item.prtchk = reader.GetString(columnIndex++);
            item.ntetxt = reader.GetString(columnIndex++);
        }

        public static void Read(NorveTor.SQL.Reader reader, Grplst.PrimaryKeyContainer items, ref Int32 columnIndex)
        {
            Guid id = reader.GetGuid(columnIndex++);
            Grplst item = items[id];
            ReadMore(reader, ref item, ref columnIndex);
        }
    }
}
