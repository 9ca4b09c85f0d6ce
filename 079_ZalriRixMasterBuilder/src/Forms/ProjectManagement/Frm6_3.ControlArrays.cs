/*
 * Fills the form's indexed control collections with its separately declared control fields, so
 * other code can reach each control by number. Each index matches the numeric suffix of the field
 * stored there.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement;	

internal partial class Frm6_3 : VbxForm
{
  #region VBx Controls

  /// <summary>
  /// The 33 indexes are not contiguous: 0 through 27 are filled, then 29, 36, 38, 39 and 99, while
  /// 28, 30 to 35 and 37 are skipped. Listing order does not affect which control lands in which
  /// slot.
  /// </summary>
  private void InitializeText1()
  {
    Text1[25] = _Text1_25;
    Text1[24] = _Text1_24;
    Text1[12] = _Text1_12;
    Text1[10] = _Text1_10;
    Text1[16] = _Text1_16;
    Text1[9] = _Text1_9;
    Text1[26] = _Text1_26;
    Text1[23] = _Text1_23;
    Text1[22] = _Text1_22;
    Text1[21] = _Text1_21;
    Text1[14] = _Text1_14;
    Text1[11] = _Text1_11;
    Text1[6] = _Text1_6;
    Text1[7] = _Text1_7;
    Text1[39] = _Text1_39;
    Text1[38] = _Text1_38;
    Text1[99] = _Text1_99;
    Text1[36] = _Text1_36;
    Text1[20] = _Text1_20;
    Text1[19] = _Text1_19;
    Text1[18] = _Text1_18;
    Text1[17] = _Text1_17;
    Text1[15] = _Text1_15;
    Text1[13] = _Text1_13;
    Text1[8] = _Text1_8;
    Text1[2] = _Text1_2;
    Text1[3] = _Text1_3;
    Text1[1] = _Text1_1;
    Text1[4] = _Text1_4;
    Text1[5] = _Text1_5;
    Text1[27] = _Text1_27;
    Text1[29] = _Text1_29;
    Text1[0] = _Text1_0;
  }	

  /// <summary>
  /// Each button group here holds a single control at index 0.
  /// </summary>
  private void InitializeBtn_Find()
  {
    Btn_Find[0] = _Btn_Find_0;
  }	

  private void InitializeBtn_View()
  {
    Btn_View[0] = _Btn_View_0;
  }	

  private void InitializeBtn_Sht()
  {
    Btn_Sht[0] = _Btn_Sht_0;
  }	

  private void InitializeBtn_Wnd()
  {
    Btn_Wnd[0] = _Btn_Wnd_0;
  }	

  /// <summary>
  /// Only index 1 is assigned, so this method does not fill index 0.
  /// </summary>
  private void InitializeBllStatus()
  {
    BllStatus[1] = _BllStatus_1;
  }	

  /// <summary>
  /// Check1 gets indexes 1 and 2, and this method leaves index 0 unassigned.
  /// </summary>
  private void InitializeCheck1()
  {
    Check1[1] = _Check1_1;
    Check1[2] = _Check1_2;
  }	
  #endregion VBx Controls
}
