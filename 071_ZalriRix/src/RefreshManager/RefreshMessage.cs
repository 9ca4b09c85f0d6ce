/*
 * Carries one dispatch board change between processes: where the data is, which board area
 * changed, why it changed, and work order details. It is serialized with XmlSerializer, which
 * needs the public parameterless constructor and writes only public properties that can be both
 * read and written. Setting the dispatch number also fills in WorkOrderNumber.
 */
using System;


namespace ZalriRix.RefreshManager
{
    [Serializable()]
    public class RefreshMessage
    {
        private string _dataPath;

        private string _machineName;
        private string _workOrderDispatchNumber;
       
        private string _dateTime;
        private string _technician;
        private string _workOrderNumber;
        private DispatchBoardRefreshArea _area;

        private NotificationCause _cause;

        public RefreshMessage()
        {
        }

        public RefreshMessage(string dataPath, DispatchBoardRefreshArea area, NotificationCause cause)
        {
            DataPath = dataPath;
            Area = area;
            Cause = cause;
        }

        public RefreshMessage(string dataPath, string workOrderDispatchNumber, 
            string dateTime, DispatchBoardRefreshArea area, NotificationCause cause)
        {
            DataPath = dataPath;
            WorkOrderDispatchNumber = workOrderDispatchNumber;
            DateTime = dateTime;
            Area = area;
            Cause = cause;
        }

        /// <summary>
        /// Set-only, so XmlSerializer skips it, and only the WorkOrderNumber it produces appears in
        /// the XML.
        /// </summary>
        public string WorkOrderDispatchNumber
        {
            set 
            {
                _workOrderDispatchNumber = value;

                if (string.IsNullOrEmpty(_workOrderDispatchNumber))
                {

                    WorkOrderNumber = string.Empty;

                }
                else
                {

                    // Takes the text after the last '-', so "WO-1042-7" gives "7". If there is no
                    // dash or the dash is last, as in "1042" or "1042-", WorkOrderNumber keeps its
                    // earlier value.
                    int lastIndex = _workOrderDispatchNumber.LastIndexOf('-');

                    if (lastIndex >= 0 && lastIndex < _workOrderDispatchNumber.Length - 1)
                    {

                        string tempString = _workOrderDispatchNumber.Substring(lastIndex + 1, _workOrderDispatchNumber.Length - (lastIndex + 1));

                        WorkOrderNumber = tempString; 
                    }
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

        /// <summary>
        /// RefreshMessageManager.CreateWorkOrderActionString overwrites this with the local machine
        /// name before serializing.
        /// </summary>
        public string MachineName
        {
            get { return _machineName; }
            set { _machineName = value; }
        }


        public string DataPath
        {
            get { return _dataPath; }
            set { _dataPath = value; }
        }

        /// <summary>
        /// Set-only like WorkOrderDispatchNumber, so its value can never be read back and is left
        /// out of the XML.
        /// </summary>
        public string Technician
        {
            set { _technician = value; }
        }
    }
}
