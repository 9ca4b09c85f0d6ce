namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	// Column numbers of the 10-3 grids, as the grids are filled (Frm10_3.ScheduleDisplay.cs, Frm10_3.GanttMouseEvents.cs).

	/// <summary>Columns of the task grid (Grid1).</summary>
	internal enum clmTask { Task_Number = 1, Name = 2, Start = 8, Finish = 9 }

	/// <summary>Columns of the predecessor grid (Grid2[3]).</summary>
	internal enum clmPredecessors { Job_Number = 1, Phase = 2, Task_Number = 3, Relation = 4, Leadlag = 5, Note = 6 }

	/// <summary>Columns of the employee grid (Grid2[0]).</summary>
	internal enum clmEmployee { Employee_Number = 1, Start = 2, Finish = 3, Note = 4 }

	/// <summary>Columns of the equipment grid (Grid2[1]).</summary>
	internal enum clmEquipment { Equipment_Number = 1, Start = 2, Finish = 3, Note = 4 }

	/// <summary>Columns of the subcontractor grid (Grid2[2]).</summary>
	internal enum clmSubcontractor { Subcontractor_Number = 1, Start = 2, Finish = 3, Note = 4 }

	// Message box style and answer numbers (as in MBMessageBox) under the names 10-3 uses.
	internal enum MsgBoxTypes { vbOKOnly = 0, vbYesNo = 4 }
	internal static class IconConstants { public const int vbOKOnly = 0, vbYesNo = 4, vbYes = 6, vbNo = 7; }
	internal static class MsgBoxConstants { public const int vbYesNo = 4; }

	/// <summary>Show style of FormManager.Frm_Shw_Frm.</summary>
	internal enum FormShowEnum { Modeless = 0, Modal = 1 }

	/// <summary>Flags of the Windows mouse_event call.</summary>
	internal static class MouseEventFlags { public const uint LEFTDOWN = 0x0002, LEFTUP = 0x0004; }
}
