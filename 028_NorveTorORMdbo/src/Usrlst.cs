/*
 * Maps one database row to an object whose property setters check each column's null and length or
 * range rules, stamp a UTC modification time and raise change events. The static helpers move rows
 * between objects and stored procedures. Reads run a procedure and pass each result row to Read,
 * which assigns columns in a fixed order through those same setters. Writes bind either one
 * object's fields as named parameters or all dirty members of a container as a single table
 * parameter. PrimaryKeyContainer keys objects by their Guid id and keeps a dirty flag of its own
 * next to each member's _Dirty. The column order in Read, ReadMore, the table columns and the
 * parameter list must match the procedures' result and parameter shapes.
 */
using System.Linq;

namespace NorveTor.ORM.dbo
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Thoth", "1.0.0.0")]
	public class Usrlst : global::NorveTor.SQL.GuidRecord, global::System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// The string fields start as null by language default, and the length checks run only in
		/// setters, so a newly constructed object holds nulls until each property is assigned.
		/// </summary>
		private string _usrnme;
		private string _intsec;
		private string _usrpsw;
		private byte? _group1;
		private byte? _group2;
		private byte? _group3;
		private byte? _group4;
		private byte? _group5;
		private string _cmpadm;
		private string _jobscr;
		private string _broken;
	
		/// <summary>
		/// The setter compares first, so assigning the current value throws nothing, leaves
		/// _Modified alone and raises no events. A new value must be non-null and 1 to 128
		/// characters long: an empty string throws ArgumentOutOfRangeException, and so does a
		/// 129-character one. Checks run before the field is written, so a rejected value leaves
		/// the old one in place.
		/// </summary>
		public string usrnme
		{
			get { return this._usrnme; }
			set
			{
				if (this._usrnme != value)
				{
					if (value == null)
					{
						throw new global::System.ArgumentNullException("usrnme", "Sage.dbo.Usrlst.usrnme cannot be null.");
					}
	
					if (value.Length < 1)
					{
						throw new global::System.ArgumentOutOfRangeException("usrnme", "Sage.dbo.Usrlst.usrnme.Length cannot be less than 1.");
					}
	
					if (value.Length > 128)
					{
						throw new global::System.ArgumentOutOfRangeException("usrnme", "Sage.dbo.Usrlst.usrnme.Length cannot be greater than 128.");
					}
	
					this._usrnme = value;
					// _Modified is stamped after the field changes and before the events fire, so
					// handlers already see the new timestamp.
					this._Modified = global::System.DateTime.UtcNow;
					this.usrnme_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// Accepts an empty string or a single character; null throws. It uses the same compare,
		/// validate, assign, stamp, notify order as usrnme.
		/// </summary>
		public string intsec
		{
			get { return this._intsec; }
			set
			{
				if (this._intsec != value)
				{
					if (value == null)
					{
						throw new global::System.ArgumentNullException("intsec", "Sage.dbo.Usrlst.intsec cannot be null.");
					}
	
					if (value.Length > 1)
					{
						throw new global::System.ArgumentOutOfRangeException("intsec", "Sage.dbo.Usrlst.intsec.Length cannot be greater than 1.");
					}
	
					this._intsec = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.intsec_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// May be empty and up to 64 characters long; null is rejected, and a 65-character value
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public string usrpsw
		{
			get { return this._usrpsw; }
			set
			{
				if (this._usrpsw != value)
				{
					if (value == null)
					{
						throw new global::System.ArgumentNullException("usrpsw", "Sage.dbo.Usrlst.usrpsw cannot be null.");
					}
	
					if (value.Length > 64)
					{
						throw new global::System.ArgumentOutOfRangeException("usrpsw", "Sage.dbo.Usrlst.usrpsw.Length cannot be greater than 64.");
					}
	
					this._usrpsw = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.usrpsw_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// Null passes without checks and clears the value. A non-null value above 99 throws, so 99
		/// is accepted and 100 is not.
		/// </summary>
		public byte? group1
		{
			get { return this._group1; }
			set
			{
				if (this._group1 != value)
				{
					if (value != null)
					{
						if (value < (byte?)0)
						{
							throw new global::System.ArgumentOutOfRangeException("group1", "dbo.Usrlst.group1 cannot be less than 0.");
						}
	
						if (value > (byte?)99)
						{
							throw new global::System.ArgumentOutOfRangeException("group1", "dbo.Usrlst.group1 cannot be greater than 99.");
						}
					}
	
					this._group1 = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.group1_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// Same rule as group1: null, or a value no greater than 99.
		/// </summary>
		public byte? group2
		{
			get { return this._group2; }
			set
			{
				if (this._group2 != value)
				{
					if (value != null)
					{
						if (value < (byte?)0)
						{
							throw new global::System.ArgumentOutOfRangeException("group2", "dbo.Usrlst.group2 cannot be less than 0.");
						}
	
						if (value > (byte?)99)
						{
							throw new global::System.ArgumentOutOfRangeException("group2", "dbo.Usrlst.group2 cannot be greater than 99.");
						}
					}
	
					this._group2 = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.group2_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// Same rule as group1; this column is also bound as DBNull.Value when empty.
		/// </summary>
		public byte? group3
		{
			get { return this._group3; }
			set
			{
				if (this._group3 != value)
				{
					if (value != null)
					{
						if (value < (byte?)0)
						{
							throw new global::System.ArgumentOutOfRangeException("group3", "dbo.Usrlst.group3 cannot be less than 0.");
						}
	
						if (value > (byte?)99)
						{
							throw new global::System.ArgumentOutOfRangeException("group3", "dbo.Usrlst.group3 cannot be greater than 99.");
						}
					}
	
					this._group3 = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.group3_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// Same rule as group1.
		/// </summary>
		public byte? group4
		{
			get { return this._group4; }
			set
			{
				if (this._group4 != value)
				{
					if (value != null)
					{
						if (value < (byte?)0)
						{
							throw new global::System.ArgumentOutOfRangeException("group4", "dbo.Usrlst.group4 cannot be less than 0.");
						}
	
						if (value > (byte?)99)
						{
							throw new global::System.ArgumentOutOfRangeException("group4", "dbo.Usrlst.group4 cannot be greater than 99.");
						}
					}
	
					this._group4 = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.group4_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// Same rule as group1, the last of the five nullable group columns that Read tests for
		/// DBNull one by one.
		/// </summary>
		public byte? group5
		{
			get { return this._group5; }
			set
			{
				if (this._group5 != value)
				{
					if (value != null)
					{
						if (value < (byte?)0)
						{
							throw new global::System.ArgumentOutOfRangeException("group5", "dbo.Usrlst.group5 cannot be less than 0.");
						}
	
						if (value > (byte?)99)
						{
							throw new global::System.ArgumentOutOfRangeException("group5", "dbo.Usrlst.group5 cannot be greater than 99.");
						}
					}
	
					this._group5 = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.group5_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// Like intsec: an empty string or one character, never null.
		/// </summary>
		public string cmpadm
		{
			get { return this._cmpadm; }
			set
			{
				if (this._cmpadm != value)
				{
					if (value == null)
					{
						throw new global::System.ArgumentNullException("cmpadm", "Sage.dbo.Usrlst.cmpadm cannot be null.");
					}
	
					if (value.Length > 1)
					{
						throw new global::System.ArgumentOutOfRangeException("cmpadm", "Sage.dbo.Usrlst.cmpadm.Length cannot be greater than 1.");
					}
	
					this._cmpadm = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.cmpadm_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// Like intsec: an empty string or one character, never null.
		/// </summary>
		public string jobscr
		{
			get { return this._jobscr; }
			set
			{
				if (this._jobscr != value)
				{
					if (value == null)
					{
						throw new global::System.ArgumentNullException("jobscr", "Sage.dbo.Usrlst.jobscr cannot be null.");
					}
	
					if (value.Length > 1)
					{
						throw new global::System.ArgumentOutOfRangeException("jobscr", "Sage.dbo.Usrlst.jobscr.Length cannot be greater than 1.");
					}
	
					this._jobscr = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.jobscr_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// Like intsec: an empty string or one character, never null; it is also the last column
		/// Read and ReadMore consume.
		/// </summary>
		public string broken
		{
			get { return this._broken; }
			set
			{
				if (this._broken != value)
				{
					if (value == null)
					{
						throw new global::System.ArgumentNullException("broken", "Sage.dbo.Usrlst.broken cannot be null.");
					}
	
					if (value.Length > 1)
					{
						throw new global::System.ArgumentOutOfRangeException("broken", "Sage.dbo.Usrlst.broken.Length cannot be greater than 1.");
					}
	
					this._broken = value;
					this._Modified = global::System.DateTime.UtcNow;
					this.broken_NotifyPropertyChanged();
				}
			}
		}
	
		/// <summary>
		/// PropertyChanged fires for every property change. Each per-property event fires only for
		/// its own property, and it fires after the general one.
		/// </summary>
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler usrnme_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler intsec_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler usrpsw_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler group1_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler group2_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler group3_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler group4_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler group5_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler cmpadm_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler jobscr_PropertyChanged;
		public event global::System.ComponentModel.PropertyChangedEventHandler broken_PropertyChanged;
	
		/// <summary>
		/// The delegate is copied to a local before the null check, so a handler removed on another
		/// thread between the check and the call cannot cause a null invocation.
		/// </summary>
		private void NotifyPropertyChanged(string propertyName)
		{
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	
		/// <summary>
		/// Raises the shared event first and then usrnme_PropertyChanged, both with the name
		/// "usrnme". Every other *_NotifyPropertyChanged method follows the same order with its own
		/// name.
		/// </summary>
		private void usrnme_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("usrnme");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.usrnme_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("usrnme"));
			}
		}
	
		private void intsec_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("intsec");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.intsec_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("intsec"));
			}
		}
	
		private void usrpsw_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("usrpsw");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.usrpsw_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("usrpsw"));
			}
		}
	
		private void group1_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("group1");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.group1_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("group1"));
			}
		}
	
		private void group2_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("group2");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.group2_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("group2"));
			}
		}
	
		private void group3_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("group3");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.group3_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("group3"));
			}
		}
	
		private void group4_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("group4");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.group4_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("group4"));
			}
		}
	
		private void group5_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("group5");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.group5_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("group5"));
			}
		}
	
		private void cmpadm_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("cmpadm");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.cmpadm_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("cmpadm"));
			}
		}
	
		private void jobscr_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("jobscr");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.jobscr_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("jobscr"));
			}
		}
	
		private void broken_NotifyPropertyChanged()
		{
			this.NotifyPropertyChanged("broken");
	
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.broken_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("broken"));
			}
		}
	
		/// <summary>
		/// Runs [dbo].[Usrlst_SELECT] and returns a container keyed by each row's _Id; an empty
		/// result gives an empty container. Each row gets a new object and a column cursor reset to
		/// 0, because Read moves the cursor past all twelve columns. Every Add also sets the
		/// container's own dirty flag.
		/// </summary>
		public static global::NorveTor.ORM.dbo.Usrlst.PrimaryKeyContainer Select_SortedDictionary(global::NorveTor.SQL.Transaction transaction)
		{
			global::NorveTor.ORM.dbo.Usrlst.PrimaryKeyContainer items = new global::NorveTor.ORM.dbo.Usrlst.PrimaryKeyContainer();
	
			using (global::NorveTor.SQL.Command command = transaction.CreateCommand())
			using (global::NorveTor.SQL.Reader reader = command.ExecuteStoredProcedure("[dbo].[Usrlst_SELECT]"))
			{
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						int database = 0;
						global::NorveTor.ORM.dbo.Usrlst item = new global::NorveTor.ORM.dbo.Usrlst();
						Usrlst.Read(reader, ref item, ref database);
						items.Add(item._Id, item);
					}
				}
			}
	
			return items;
		}
	
		/// <summary>
		/// Returns without touching the database when the object is not dirty. Otherwise it binds
		/// every column as a named parameter and runs [dbo].[Usrlst_UPSERT]. If a row comes back,
		/// its values are read into the same object, overwriting the local ones.
		/// </summary>
		public static void Upsert(global::NorveTor.SQL.Transaction transaction, global::NorveTor.ORM.dbo.Usrlst item)
		{
			if (!item._Dirty) { return; }
	
			using (global::NorveTor.SQL.Command command = transaction.CreateCommand())
			{
				Usrlst.BindParametersForUpsert(command, item);
	
				using (global::NorveTor.SQL.Reader reader = command.ExecuteStoredProcedure("[dbo].[Usrlst_UPSERT]"))
				{
					if (reader.HasRows && reader.Read())
					{
						int database = 0;
						Usrlst.Read(reader, ref item, ref database);
					}
				}
			}
		}
	
		/// <summary>
		/// Skips the call when neither the container's own flag nor any member is dirty. Only dirty
		/// members are sent, as one table parameter. Each returned row is matched to an existing
		/// object by its Guid, so a returned id that is not in the container makes the indexer
		/// throw KeyNotFoundException.
		/// </summary>
		public static void Upsert(global::NorveTor.SQL.Transaction transaction, global::NorveTor.ORM.dbo.Usrlst.PrimaryKeyContainer items)
		{
			if (!items._Dirty) { return; }
	
			using (global::NorveTor.SQL.Command command = transaction.CreateCommand())
			{
				Usrlst.BindParametersForUpsert(command, items);
	
				using (global::NorveTor.SQL.Reader reader = command.ExecuteStoredProcedure("[dbo].[Usrlst_UPSERT_TABLE]"))
				{
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							int database = 0;
							Usrlst.Read(reader, items, ref database);
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Same flow and table shape as the container Upsert, but runs [dbo].[Usrlst_INSERT_TABLE]
		/// and reads the returned rows back into the matching members.
		/// </summary>
		public static void Insert(global::NorveTor.SQL.Transaction transaction, global::NorveTor.ORM.dbo.Usrlst.PrimaryKeyContainer items)
		{
			if (!items._Dirty) { return; }
	
			using (global::NorveTor.SQL.Command command = transaction.CreateCommand())
			{
				Usrlst.BindParametersForUpsert(command, items);
	
				using (global::NorveTor.SQL.Reader reader = command.ExecuteStoredProcedure("[dbo].[Usrlst_INSERT_TABLE]"))
				{
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							int database = 0;
							Usrlst.Read(reader, items, ref database);
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Binds only the id and runs [dbo].[Usrlst_DELETE]. The reader is disposed at once because
		/// nothing is read back. The method does not check _Dirty and does not remove the object
		/// from any container.
		/// </summary>
		public static void Delete(global::NorveTor.SQL.Transaction transaction, global::NorveTor.ORM.dbo.Usrlst item)
		{
			using (global::NorveTor.SQL.Command command = transaction.CreateCommand())
			{
				Usrlst.BindParametersForDelete(command, item);
				command.ExecuteStoredProcedure("[dbo].[Usrlst_DELETE]").Dispose();
			}
		}
	
		/// <summary>
		/// Empty group values are sent as DBNull.Value so the procedure receives SQL NULL rather
		/// than a missing value. String columns are bound as they are; their setters keep them
		/// non-null once they have been assigned.
		/// </summary>
		private static void BindParametersForUpsert(global::NorveTor.SQL.Command command, global::NorveTor.ORM.dbo.Usrlst item)
		{
			command.SetParameter("@_idnum", item._idnum);
			command.SetParameter("@usrnme", item.usrnme);
			command.SetParameter("@intsec", item.intsec);
			command.SetParameter("@usrpsw", item.usrpsw);
			if (item.group1 == null) { command.SetParameter("@group1", global::System.DBNull.Value); } else { command.SetParameter("@group1", item.group1); }
			if (item.group2 == null) { command.SetParameter("@group2", global::System.DBNull.Value); } else { command.SetParameter("@group2", item.group2); }
			if (item.group3 == null) { command.SetParameter("@group3", global::System.DBNull.Value); } else { command.SetParameter("@group3", item.group3); }
			if (item.group4 == null) { command.SetParameter("@group4", global::System.DBNull.Value); } else { command.SetParameter("@group4", item.group4); }
			if (item.group5 == null) { command.SetParameter("@group5", global::System.DBNull.Value); } else { command.SetParameter("@group5", item.group5); }
			command.SetParameter("@cmpadm", item.cmpadm);
			command.SetParameter("@jobscr", item.jobscr);
			command.SetParameter("@broken", item.broken);
		}
	
		private static void BindParametersForDelete(global::NorveTor.SQL.Command command, global::NorveTor.ORM.dbo.Usrlst item)
		{
			command.SetParameter("@_idnum", item._Id);
		}
	
		/// <summary>
		/// Builds an in-memory table whose columns are named and ordered like dbo.Usrlst_TABLE. It
		/// adds one row per dirty member, binds the table as "items" and returns the number of rows
		/// added. For example, a container of five objects with two dirty yields a two-row table
		/// and returns 2.
		/// </summary>
		private static int BindParametersForUpsert(global::NorveTor.SQL.Command command, global::NorveTor.ORM.dbo.Usrlst.PrimaryKeyContainer items)
		{
			int database = 0;
	
			using (global::System.Data.DataTable table = new global::System.Data.DataTable("dbo.Usrlst_TABLE"))
			{
				table.Columns.Add("_idnum", typeof(global::System.Guid));
				table.Columns.Add("usrnme", typeof(string));
				table.Columns.Add("intsec", typeof(string));
				table.Columns.Add("usrpsw", typeof(string));
				table.Columns.Add("group1", typeof(byte));
				table.Columns.Add("group2", typeof(byte));
				table.Columns.Add("group3", typeof(byte));
				table.Columns.Add("group4", typeof(byte));
				table.Columns.Add("group5", typeof(byte));
				table.Columns.Add("cmpadm", typeof(string));
				table.Columns.Add("jobscr", typeof(string));
				table.Columns.Add("broken", typeof(string));
	
				// OrderBy runs before Where, so the whole set is sorted first and the filter keeps
				// that order; rows therefore reach the procedure in ascending id order.
				foreach (global::NorveTor.ORM.dbo.Usrlst item in items.Values.OrderBy(item => item._Id).Where(item => item._Dirty))
				{
					table.Rows.Add(item._idnum, item.usrnme, item.intsec, item.usrpsw, item.group1, item.group2, item.group3, item.group4, item.group5, item.cmpadm, item.jobscr, item.broken);
					++database;
				}
	
				command.SetParameter("items", table);
			}
	
			return database;
		}
	
		/// <summary>
		/// Reads twelve columns from columnIndex onward in this order: id, usrnme, intsec, usrpsw,
		/// group1 to group5, cmpadm, jobscr, broken. It leaves columnIndex just past the last
		/// column, so a caller can read further columns from the same row. Values go through the
		/// property setters, so a row value that breaks a setter rule, such as an empty usrnme,
		/// throws here.
		/// </summary>
		public static void Read(global::NorveTor.SQL.Reader reader, ref global::NorveTor.ORM.dbo.Usrlst item, ref int columnIndex)
		{
			item._idnum = reader.GetGuid(columnIndex++);
			item.usrnme = reader.GetString(columnIndex++);
			item.intsec = reader.GetString(columnIndex++);
			item.usrpsw = reader.GetString(columnIndex++);
			// Each group column is tested for DBNull before GetByte. The index is advanced outside
			// the if, so it moves by one on either branch.
			if (!reader.IsDBNull(columnIndex)) { item.group1 = reader.GetByte(columnIndex); } else { item.group1 = (byte?)null; }; ++columnIndex;
			if (!reader.IsDBNull(columnIndex)) { item.group2 = reader.GetByte(columnIndex); } else { item.group2 = (byte?)null; }; ++columnIndex;
			if (!reader.IsDBNull(columnIndex)) { item.group3 = reader.GetByte(columnIndex); } else { item.group3 = (byte?)null; }; ++columnIndex;
			if (!reader.IsDBNull(columnIndex)) { item.group4 = reader.GetByte(columnIndex); } else { item.group4 = (byte?)null; }; ++columnIndex;
			if (!reader.IsDBNull(columnIndex)) { item.group5 = reader.GetByte(columnIndex); } else { item.group5 = (byte?)null; }; ++columnIndex;
			item.cmpadm = reader.GetString(columnIndex++);
			item.jobscr = reader.GetString(columnIndex++);
			item.broken = reader.GetString(columnIndex++);
		}
	
		/// <summary>
		/// Same as Read without the id column. It expects columnIndex to point at usrnme, which is
		/// where the container overload of Read leaves it after taking the id.
		/// </summary>
		public static void ReadMore(global::NorveTor.SQL.Reader reader, ref global::NorveTor.ORM.dbo.Usrlst item, ref int columnIndex)
		{
			item.usrnme = reader.GetString(columnIndex++);
			item.intsec = reader.GetString(columnIndex++);
			item.usrpsw = reader.GetString(columnIndex++);
			if (!reader.IsDBNull(columnIndex)) { item.group1 = reader.GetByte(columnIndex); } else { item.group1 = (byte?)null; }; ++columnIndex;
			if (!reader.IsDBNull(columnIndex)) { item.group2 = reader.GetByte(columnIndex); } else { item.group2 = (byte?)null; }; ++columnIndex;
			if (!reader.IsDBNull(columnIndex)) { item.group3 = reader.GetByte(columnIndex); } else { item.group3 = (byte?)null; }; ++columnIndex;
			if (!reader.IsDBNull(columnIndex)) { item.group4 = reader.GetByte(columnIndex); } else { item.group4 = (byte?)null; }; ++columnIndex;
			if (!reader.IsDBNull(columnIndex)) { item.group5 = reader.GetByte(columnIndex); } else { item.group5 = (byte?)null; }; ++columnIndex;
			item.cmpadm = reader.GetString(columnIndex++);
			item.jobscr = reader.GetString(columnIndex++);
			item.broken = reader.GetString(columnIndex++);
		}
	
		/// <summary>
		/// Takes the id from the row, finds the existing object with that id and fills the rest of
		/// the row into it; it never adds objects. The bare Guid indexes the container through
		/// PrimaryKey's implicit conversion.
		/// </summary>
		public static void Read(global::NorveTor.SQL.Reader reader, global::NorveTor.ORM.dbo.Usrlst.PrimaryKeyContainer items, ref int columnIndex)
		{
			global::System.Guid _idnum = reader.GetGuid(columnIndex++);
	
			global::NorveTor.ORM.dbo.Usrlst item = items[_idnum];
			Usrlst.ReadMore(reader, ref item, ref columnIndex);
		}
	
		/// <summary>
		/// Wraps a row's Guid id. The two implicit operators let a Guid stand wherever a key is
		/// expected and turn a key back into its Guid.
		/// </summary>
		public class PrimaryKey : global::NorveTor.SQL.GuidRecord.PrimaryKey
		{
			public PrimaryKey(global::NorveTor.ORM.dbo.Usrlst.PrimaryKey other) : base((global::NorveTor.SQL.GuidRecord.PrimaryKey)other) { }
			public PrimaryKey(global::NorveTor.ORM.dbo.Usrlst item) : base(item) {}
			public PrimaryKey(global::System.Guid id) : base(id) { }
			public static implicit operator global::NorveTor.ORM.dbo.Usrlst.PrimaryKey(global::System.Guid id) { return new global::NorveTor.ORM.dbo.Usrlst.PrimaryKey(id); }
			public static implicit operator global::System.Guid(global::NorveTor.ORM.dbo.Usrlst.PrimaryKey key) { return key.Id; }
		}
	
		/// <summary>
		/// A sorted map from key to object. The private _dirty flag records membership changes made
		/// through Add, Clear and Remove. _Dirty also reports true when any member object is dirty,
		/// so either kind of change makes the bulk Upsert and Insert send data.
		/// </summary>
		public class PrimaryKeyContainer : global::System.Collections.Generic.SortedDictionary<global::NorveTor.ORM.dbo.Usrlst.PrimaryKey, global::NorveTor.ORM.dbo.Usrlst>
		{
			private bool _dirty;
			public bool _Dirty
			{
				get
				{
					foreach (global::NorveTor.ORM.dbo.Usrlst value in this.Values)
					{
						if (value._Dirty) { return true; }
					}
	
					return this._dirty;
				}
			}
			/// <summary>
			/// Collects objects dropped through Clear or Remove.
			/// </summary>
			private global::System.Collections.Generic.List<global::NorveTor.ORM.dbo.Usrlst> _deleted = new global::System.Collections.Generic.List<global::NorveTor.ORM.dbo.Usrlst>();
	
			/// <summary>
			/// The container is marked dirty only after the base Add succeeds; if the base call
			/// throws, the flag keeps its old value.
			/// </summary>
			public void Add(global::NorveTor.ORM.dbo.Usrlst.PrimaryKey key, global::NorveTor.ORM.dbo.Usrlst item)
			{
				base.Add(key, item);
				this._dirty = true;
			}
	
			/// <summary>
			/// Values are copied into _deleted before the base call empties the map. Because this
			/// Clear is declared with new, a caller holding the object typed as SortedDictionary
			/// reaches the base Clear and skips this tracking.
			/// </summary>
			public new void Clear()
			{
				this._deleted.AddRange(this.Values);
				base.Clear();
				this._dirty = true;
			}
	
			/// <summary>
			/// Looks up the object before removing it, so a missing key throws KeyNotFoundException
			/// from the indexer instead of returning false as the base Remove would. In that case
			/// nothing is recorded and the flag is not set.
			/// </summary>
			public new bool Remove(global::NorveTor.ORM.dbo.Usrlst.PrimaryKey key)
			{
				this._deleted.Add(this[key]);
				this._dirty = true;
				return base.Remove(key);
			}
		}
	}
}
