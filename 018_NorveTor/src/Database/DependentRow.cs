/*
 * Finds the rows that depend on one row of a table, by calling database objects named after that
 * table, so callers can tell whether the row may be deleted. CanDelete only checks that
 * GetDependentRowCount returns zero. Both lookups run inside the caller's transaction and give
 * zero or an empty list when the table has no matching object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorveTor.SQL;

namespace NorveTor.Database
{
  /// <summary>
  /// 2014-06-06
  /// </summary>
  public class DependentRow
  {
    /// <summary>
    /// 2014-06-06
    /// </summary>
    public static bool CanDelete(Transaction transaction, string tableName, Guid idNum)
    {
      return (GetDependentRowCount(transaction, tableName, idNum) == 0);
    }

    /// <summary>
    /// 2014-06-06
    /// </summary>
    public static int GetDependentRowCount(Transaction transaction, string tableName, Guid idNum)
    {
      int returnValue = 0;
      // A table with no count function counts as having no dependents, so CanDelete returns true
      // for it.
      if (transaction.Connection.Database.ObjectExists("dbo", string.Format("{0}_GetDependentRowCount", tableName)))
      {
        using (var command = transaction.CreateCommand())
        {
          command.SetParameter("idnum", idNum);
          // The unboxing cast needs the function to return an int value.
          returnValue = ((int)command.ExecuteScalar(string.Format("SELECT [dbo].[{0}_GetDependentRowCount](@idnum)", tableName.EscapeBrackets())));
        }
      }
      return returnValue;
    }

    public static List<DependentRow> GetDepenedentRows(Transaction transaction, string tableName, Guid idNum)
    {
      List<DependentRow> returnValue = new List<DependentRow>();

      if (transaction.Connection.Database.ObjectExists("dbo", string.Format("{0}_GetDependentRows", tableName)))
      {
        using (var command = transaction.CreateCommand())
        {
          command.SetParameter("idnum", idNum);
          using (var reader = command.ExecuteStoredProcedure(string.Format("[dbo].[{0}_GetDependentRows]", tableName.EscapeBrackets())))
          {
            if (reader.HasRows)
            {
              while (reader.Read())
              {
                // Column 0 of each result row holds the dependent table name and column 1 holds
                // its Guid.
                returnValue.Add(new DependentRow(reader.GetString(0), reader.GetGuid(1)));
              }
            }
          }
        }
      }
      return returnValue;
    }

    public DependentRow(string tableName, Guid idNum)
    {
      this.TableName = tableName;
      this.IdNum = idNum;
    }

    public string TableName { get; set; }

    public Guid IdNum { get; set; }
  }
}
