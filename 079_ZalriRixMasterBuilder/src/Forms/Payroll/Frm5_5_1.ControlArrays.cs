/*
 * Part of the Frm5_5_1 form: a private enumeration of numbered field names, and methods that copy
 * individual control fields into fixed slots of indexed control arrays. Each method touches a
 * different array, so their relative order does not matter, but each array and its controls must
 * already exist.
 */
using System.Windows.Forms;

using ZalriRix.BusinessLogic.Validation;
using static ZalriRix.BusinessLogic.Payroll;
using ZalriRix.BusinessLogic.Construction.Services;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.BusinessObjects.Payroll.TimeEntry;
using ZalriRix.BusinessObjects.Construction;
using ZalriRix.BusinessObjects.Core;
using ZalriRix.BusinessObjects.HelperClass;
using ZalriRix.BusinessObjects.Construction.Services;
using ZalriRix.DataAccess;
using ZalriRix.StringUtils;
using ZalriRix.NumberUtils;
using ZalriRix.BusinessObjects.Security;
using ZalriRix.MasterBuilder.CodePort.Controls;
using Clipboard = System.Windows.Forms.Clipboard;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_5_1 : VbxForm
    {
        #region Private Variables

        private enum GridColumns
        {
            /// <summary>
            /// Numbering starts at 1, so each later member is one more than the one before: PayType
            /// is 10, Hours is 13 and IDNum is 31. Inserting or moving a member shifts every value
            /// after it.
            /// </summary>
            EmployeeNumber = 1,
            Description,
            ServiceWorkOrderNumber,
            Job,
            EquipmentReparied,
            Locality,
            Certified,
            Phase,
            CostCode,
            PayType,
            PayGroup,
            PayRate,
            Hours,
            PieceRate,
            Pieces,
            CompCode,
            Department,
            OperatedEquipment,
            CostUnit,
            OperatedHours,
            StandbyHours,
            IdleHours,
            RentalUnit,
            RentalOperatedHours,
            RentalStandbyHours,
            RentalIdleHours,
            Userdefined,
            Notes,
            ReasonForAbsence,
            LineID,
            IDNum
        }
        #endregion

        #region Control Arrays

        private void InitializeMnu_Pop()
        {
            Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeText1()
        {
            Text1[0] = _Text1_0;
        }

        private void InitializeBtn_Gtx()
        {
            // Only slot 1 is set, so slot 0 of Btn_Gtx is left as it was; the same holds for
            // Btn_View below.
            Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeBtn_View()
        {
            Btn_View[1] = _Btn_View_1;
        }

        private void InitializeMnu_RcpPrd()
        {
            // Fills slots 1 through 4, so the array needs a length of at least 5 or the later
            // assignments throw IndexOutOfRangeException.
            Mnu_RcpPrd[1] = _Mnu_RcpPrd_1;
            Mnu_RcpPrd[2] = _Mnu_RcpPrd_2;
            Mnu_RcpPrd[3] = _Mnu_RcpPrd_3;
            Mnu_RcpPrd[4] = _Mnu_RcpPrd_4;
        }

        #endregion
    }
}
