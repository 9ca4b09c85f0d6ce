using NorveTor.SQL;
using System;

namespace NorveTor.Database
{
	/// <summary>
	/// This class is responsible for reading the information
	/// for the ralvizo database, and the database that
	/// the application is associated with.
	/// </summary>
	public class DatabaseInfo
	{
		/// <summary>
		/// True if this is an archive, false otherwise
		/// </summary>
		public bool IsArchive = false;

		/// <summary>
		/// Provides access to the DatabaseName
		/// </summary>
		public string DatabaseName = string.Empty;

		/// <summary>
		/// True if the current user is a member of a role/admin
		/// </summary>
		public bool IsCurrentUserAdmin = false;

		/// <summary>
		/// Provides access to the Edition of the database
		/// </summary>
		public LocalizedVersion Edition = LocalizedVersion.UnitedStates;

		/// <summary>
		/// provides access to the version
		/// </summary>
		public NorveTor.SQL.Database.Version Version = NorveTor.SQL.Database.Version.Empty;

        /// <summary>
        /// the last backup performed on this database
        /// </summary>
        public DateTime? LastBackup;

		/// <summary>
		/// The last database maintenance performed on this database
		/// </summary>
		public DateTime? LastMaintenance;
	}

	/// <summary>
	/// This class is responsible for reading the information
	/// for the ralvizo database, and the database that
	/// the application is associated with.
	/// </summary>
	public class DatabaseInfo_Extended : DatabaseInfo
    {
        /// <summary>
		/// True if this is an archive, false otherwise
		/// </summary>
		public new bool IsArchive { get { return base.IsArchive; } set { base.IsArchive = value; } }

        /// <summary>
        /// Provides access to the DatabaseName
        /// </summary>
        public new string DatabaseName { get { return base.DatabaseName; } set { base.DatabaseName = value; } }

        /// <summary>
		/// True if the current user is a member of a role/admin
		/// </summary>
		public new bool IsCurrentUserAdmin { get { return base.IsCurrentUserAdmin; } set { base.IsCurrentUserAdmin = value; } }

		/// <summary>
		/// If true, the current user has exclusive access to the database
		/// </summary>
		public bool IsCurrentUserPermittedExclusiveAccess = false;

		/// <summary>
		/// Provides access to the Edition of the database
		/// </summary>
		public new LocalizedVersion Edition { get { return base.Edition; } set { base.Edition = value; } }

        /// <summary>
		/// provides access to the version
		/// </summary>
		public new NorveTor.SQL.Database.Version Version { get { return base.Version; } set { base.Version = value; } }

        /// <summary>
        /// the last backup performed on this database
        /// </summary>
        public new DateTime? LastBackup { get { return base.LastBackup; } set { base.LastBackup = value; } }

        /// <summary>
        /// The last database maintenance performed on this database
        /// </summary>
        public new DateTime? LastMaintenance { get { return base.LastMaintenance; } set { base.LastMaintenance = value; } }
    }
}
