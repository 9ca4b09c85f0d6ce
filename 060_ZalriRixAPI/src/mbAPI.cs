/*
 * Declares public enumerations used across the API for handler kinds, read buffering, input and
 * edit state, line types and modules.
 */
namespace ZalriRix.API
{
    public enum enumMBHandlerType
    {
        eMBDataHandler = 1,
        eMBQryHandler = 2,
        eMBListHandler = 3,
        eMBGLHandler = 4

    }
    public enum enumReadBufferFlags
    {
        eNoBuffering,
        eRecordsOnly,
        eRecordsMemos
    }



    public enum enumInputProcessStatus
    {
        enumInputNotPrecessed = 1,
        enumInputProcessed = 2
    }

    public enum enumCRLineTpe
    {
        eMBServiceInvoice = 1,
        eMBContract = 2
    }

    // usr level access.. set/cleared, initialized to 0
    public enum enumUsrEditState
    {
        eReadWrite = 0,
        eReadOnly = 1,
        eAddOnly = 2
    }

    /// <summary>
    /// Same three values as enumReadBufferFlags, whose members also run 0, 1 and 2 by position.
    /// </summary>
    public enum ReadBufferFlags
    {
        NoBuffering = 0,
        RecordsOnly = 1,
        RecordsMemos = 2
    }

    public enum SetBuffer
    {
        NoChange = 0,
        StartBuffer = 1,
        EndBuffer = 2
    }

    /// <summary>
    /// Identify MB Supported Modules
    /// </summary>
    public enum enumModules
    {
        /// <summary>
        /// Each later member counts up by one from this 1, so eEquipment is 5.
        /// </summary>
        eEstimating = 1,
        eService,
        eInventory,
        eDocumentControl,
        eEquipment
    }
}
