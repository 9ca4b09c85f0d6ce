/*
 * Converts a mouse Y position into a slot number among the sections, stored as text in Level.
 * SetSections replaces the list and clears Level, and ResetLevel sets it to the empty string.
 */
using System;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    internal class DispatchPriority
    {
        internal String Level
        {
            get;
            set;
        }

        List<UnassignedList> sections = new List<UnassignedList>();

        internal void SetSections(List<UnassignedList> sects)
        {
            sections = sects;
            ResetLevel();
        }

        /// <summary>
        /// Picks the first section in list order whose Top is below mouseY. With tops 10 and 50,
        /// mouseY 30 gives "1" and mouseY 60 gives "2". An empty list gives "0".
        /// </summary>
        internal void CalcLevel(int mouseY)
        {
            for (int i = 0; i < sections.Count; i++)
            {
                if (sections[i].Top > mouseY)
                {
                    Level = i.ToString();
                    return;   
                }
            }
            Level = sections.Count.ToString();
        }
        internal void ResetLevel()
        {
            Level = String.Empty;
        }
    }
}
