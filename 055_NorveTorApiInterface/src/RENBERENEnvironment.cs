/*
 * Checks the local machine for the program's folder and lists the SQL Server instances visible on
 * the network. TryGetInstallationPath reports success only when the folder given by PathHelper
 * exists, and it logs any exception and returns false. IsRENBERENInstalled is the same check
 * without the path. GetSqlServers turns the enumerator's data table into server or server\instance
 * strings, sorted on request.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.IO;

using Sage.Diagnostics;
using ZalriRix.PathUtilities;

namespace NorveTor.ApiInterface
{
   public class RENBERENEnvironment
   {
      public static bool IsRENBERENInstalled()
      {
         return TryGetInstallationPath(out _);
      }


      public static bool TryGetInstallationPath(out string installationPath)
      {
         installationPath = string.Empty;
         bool successfulInstallPathRetrieval = false;

         try
         {
            string programDataPath = PathHelper.ProgramsFolder;

            // An empty path or a folder that does not exist leaves installationPath empty and the
            // result false.
            if (!string.IsNullOrEmpty(programDataPath) && Directory.Exists(programDataPath))
            {
               installationPath = programDataPath;
               successfulInstallPathRetrieval = true;
            }

         }
         catch (System.Exception ex)
         {
            Log.Exception(ex, "", "");
            successfulInstallPathRetrieval = false;
         }


         return successfulInstallPathRetrieval;
      }

      public static List<string> GetSqlServers(bool shouldSortList)
      {
         List<string> instanceList = new List<string>();
         SqlDataSourceEnumerator instance = SqlDataSourceEnumerator.Instance;
         // The table holds only the servers that answered the network query, so results can vary
         // from call to call.
         DataTable table = instance.GetDataSources();

         foreach (DataRow source in table.Rows)
         {
            // make sure the instance we are going to add to our list is the complete path where necessary
            string instanceName = source["ServerName"].ToString();
            string serverInstanceName = source["InstanceName"].ToString();

            // if the InstanceName is not empty, then we need to append the full "server\instancename" to our dictionary
            if (!serverInstanceName.Equals(string.Empty))  
               instanceName += string.Format("\\{0}", serverInstanceName);

            instanceList.Add(instanceName);
         }

         // check if we need to sort the list of SQL Servers before returning it
         if (shouldSortList)
            instanceList.Sort();

         return instanceList;
      }
   }
}
