/*
 * Holds one dispatch board refresh notification: database, sending machine, date-time text, work
 * order number, area and cause. RefreshMessageManager turns it into XML with XmlSerializer, so the
 * public parameterless constructor and the properties that have both a getter and a setter decide
 * what a receiver gets back.
 */
using System;

namespace ZalriRix.RefreshManager
{
    [Serializable]
    public class RefreshMessage
    {
        private string _databaseName;
        private string _machineName;
        private string _workOrderDispatchNumber;
        private string _dateTime;
        private string _technician;
        private string _workOrderNumber;
        private DispatchBoardRefreshArea _area;
        private NotificationCause _cause;

        public RefreshMessage() { }

        public RefreshMessage(string databaseName, DispatchBoardRefreshArea area, NotificationCause cause)
        {
            DatabaseName = databaseName;
            Area = area;
            Cause = cause;
        }

        public RefreshMessage(string databaseName, string workOrderDispatchNumber, string dateTime, DispatchBoardRefreshArea area, NotificationCause cause)
        {
            DatabaseName = databaseName;
            WorkOrderDispatchNumber = workOrderDispatchNumber;
            DateTime = dateTime;
            Area = area;
            Cause = cause;
        }

        /// <summary>
        /// With no getter, XmlSerializer leaves this property out, so only the derived
        /// WorkOrderNumber reaches the receiver.
        /// </summary>
        public string WorkOrderDispatchNumber
        {
            // Setting this also derives WorkOrderNumber from the text after the last hyphen. For
            // "123-0045" the last '-' is at index 3 of 8 characters, so WorkOrderNumber becomes
            // "0045". Null or empty clears WorkOrderNumber. A value with no hyphen, or with a
            // trailing hyphen as in "123-", leaves WorkOrderNumber at its previous value.
            set
            {
                _workOrderDispatchNumber = value;
                if (string.IsNullOrEmpty(_workOrderDispatchNumber))
                {
                    WorkOrderNumber = string.Empty;
                    return;
                }
                //search backwards for - and take the rest of the string
                int index = _workOrderDispatchNumber.LastIndexOf('-');
                if ((index >= 0) && (index < (_workOrderDispatchNumber.Length - 1)))
                {
                    string workOrderNumber = _workOrderDispatchNumber.Substring(index + 1, _workOrderDispatchNumber.Length - (index + 1));
                    WorkOrderNumber = workOrderNumber;

                }
            }
        }

        public string WorkOrderNumber
        {
            get { return _workOrderNumber; }
            set { _workOrderNumber = value; }
        }
        public string DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        public DispatchBoardRefreshArea Area
        {
            get { return _area; }
            set { _area = value; }
        }

        public NotificationCause Cause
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

        public string Technician
        {
            set { _technician = value; }
        }
    }
}
