using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using Sage.Diagnostics;


namespace NorveTor.Database
{
  /// <summary>
  /// 2015-08-18 Maintains a list of reservations in memory for the running process.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class ReservationHost<T> : IDisposable
  {
    #region Private Data Members

    /// <summary>
    /// 2015-08-18 Our reservations are Independent Mutexes.
    /// </summary>
    SortedDictionary<T, Mutex> _reservations = new SortedDictionary<T, Mutex>();

    private SQL.Database _database;
    private string _instanceName;

    #endregion

    #region Constructors
    /// <summary>
    /// 2015-08-18 This constructor is used when no instances names are needed. 
    /// </summary>
    public ReservationHost()
    {
      this._instanceName = Guid.NewGuid().ToString().Replace("-", "");
    }

    /// <summary>
    /// 2015-08-19 This constructor is used when instance names are needed. 
    /// </summary>
    /// <param name="database"></param>
    /// <param name="instanceName"></param>
    public ReservationHost(SQL.Database database, string instanceName)
    {
      // 2015-08-19 Mutex reservations don't need a connection.
      this._database = database;
      this._instanceName = instanceName;
    }

    #endregion

    #region Public Methods

    public bool Reserve(T item)
    {
      string dummy = string.Empty;
      return this.Reserve(item, ref dummy);
    }

    public bool Reserve(T item, ref string owner)
    {
      // One lock covers both the check and the add, so two threads cannot reserve the same item in
      // this host.
      lock (_reservations)
      {
        // Reserving an item already held by this host succeeds again without taking a second
        // database lock.
        if (_reservations.ContainsKey(item))
        {
          // 2015-08-19 Owner may be the server, but we specifically don't care.
          owner = _database.Server.UserName;
          return true;
        }

        try
        {
          // 2015-08-19 We want a reservation record in the database.
          Mutex mutex = new Mutex(_database, this.ReservationName(item), string.Empty, true, 1);
          _reservations.Add(item, mutex);
          owner = _database.Server.UserName; // 2015-08-19 This is always true though, so this value is kind of useless.
          return true;
        }
        catch (Mutex.AcquisitionFailureException e)
        {
          Log.Exception(e);
          // 2015-08-19 This is the current owner of the lock
          using (Connection connection = _database.CreateConnection())
          using (Command command = connection.CreateCommand())
          {
            command.SetParameter("name", ReservationName(item));
            // NOLOCK reads the holder's name without waiting on the lock row; owner may be null if
            // the row is gone by then.
            owner = (string)command.ExecuteScalar(@"SELECT [User] FROM [Common].[Mutex] WITH (NOLOCK) WHERE [Name] = @name");
            return false;
          }
        }
      }
    }

    public void Release(T item)
    {
      // 2015-08-18 Under normal circumstances the calling code is already within a lock, but it's not guaranteed to be so.
      lock (_reservations)
      {
        if (!_reservations.ContainsKey(item))
        {
          return;
        }

        // Disposing before removing keeps the entry if Dispose throws, so a later Release can try
        // again.
        _reservations[item].Dispose(); // 2015-08-19 We don't want to be partially released upon error.
        _reservations.Remove(item);
      }
    }
    #endregion

    #region Private Methods
    private string ReservationName(T item)
    {
      // The instance name prefix keeps reservations of different hosts apart; the parameterless
      // constructor uses a random Guid without dashes.
      return string.Format("{0}¦{1}", _instanceName, item);
    }

    /// <summary>
    /// This format must match the instance form so that ReservationExists finds locks taken under a
    /// table.field instance name.
    /// </summary>
    private static string ReservationName(T item, string tableDotField)
    {
      // 2014-05-12 O:\Live\Contractor\Release\Install\WebUpdate\Code\Site\js\commitment-view-headeritems.js : getReservationKey()
      return string.Format("{0}¦{1}", tableDotField, item);
    }

    #endregion

    #region Public Methods

    public int ReservationCount()
    {
      return _reservations.Count();
    }

    /// <summary>
    /// 2016-04-21 This is used when we are outside of a reservation host instance, but we need to know if a reservation exists.
    /// </summary>
    /// <param name="database"></param>
    /// <param name="item"></param>
    /// <param name="tableDotField"></param>
    /// <returns></returns>
    public static bool ReservationExists(SQL.Database database, T item, string tableDotField)
    {
      return Mutex.Exists(database, ReservationName(item, tableDotField)) != null;
    }

    public static bool ReservationExists(Transaction transaction, T item, string tableDotField)
    {
      return Mutex.Exists(transaction, ReservationName(item, tableDotField)) != null;
    }

    /// <summary>
    /// Releases every database lock held by this host; the dictionary itself is not cleared.
    /// </summary>
    public void Dispose()
    {
      // 2015-08-19 clean up our stuff.
      foreach (Mutex mutex in _reservations.Values)
      {
        mutex.Dispose();
      }
    }
    #endregion
  }
}
