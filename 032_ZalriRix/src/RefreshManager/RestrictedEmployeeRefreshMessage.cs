/*
 * Holds one restricted-employee refresh notification: database, sending machine, date-time text,
 * employee and cause. Every property has a public getter and setter, so XmlSerializer round-trips
 * all five through RestrictedEmployeeRefreshMessageManager.
 */
using System;

namespace ZalriRix.RefreshManager
{
    [Serializable]
    public class RestrictedEmployeeRefreshMessage
    {
        private string _databaseName;
        private string _machineName;
        private string _dateTime;
        private string _employee;
        private RestrictedEmployeeNotificationCause _cause;

        public RestrictedEmployeeRefreshMessage() { }

        /// <summary>
        /// Neither constructor sets MachineName; the manager's serialize step fills it in. The two
        /// constructors differ only in whether DateTime is set.
        /// </summary>
        public RestrictedEmployeeRefreshMessage(string databaseName, string employee, RestrictedEmployeeNotificationCause cause)
        {
            DatabaseName = databaseName;
            Employee = employee;
            Cause = cause;
        }
        public RestrictedEmployeeRefreshMessage(string databaseName, string employee, string dateTime, RestrictedEmployeeNotificationCause cause)
        {
            DatabaseName = databaseName;
            Employee = employee;
            DateTime = dateTime;
            Cause = cause;
        }

        public string Employee
        {
            get { return _employee; }
            // The value is stored as given; unlike the work order number on RefreshMessage,
            // nothing is derived from it.
            set
            {
                _employee = value;
            }
        }

        public string DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }      

        public RestrictedEmployeeNotificationCause Cause
        {
            get { return _cause; }
            set { _cause = value; }
        }

        public string MachineName
        {
            get { return _machineName; }
            set { _machineName = value; }
        }

        public string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value; }
        }

    }
}
