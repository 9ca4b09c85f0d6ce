using System.Collections;

using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Core.Primitives;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    // used for the i label.Add attribute so we can make sure that 
    // marker get the right value
    public class DeptIncomeGraphLabel : IRenderLabel
    {

        #region IRenderLabel Members

        public string ToString(Hashtable context)
        {
            
            double dValue = (double) context["DATA_VALUE"];

           // get the break in 1000
            double result = dValue;
            result /= 1000;
            return result.ToString();
        }

        #endregion
    }

    public class IncomeGraphLabel : IRenderLabel
    {

        #region IRenderLabel Members

        public string ToString(Hashtable context)
        {
            double dValue = (double)context["DATA_VALUE"];

            // get the break in 1000
            double result = dValue;
            result /= 1000;
            return result.ToString();
        }

        #endregion
    }
  }
