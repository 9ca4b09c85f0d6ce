/*
 * Totals each budget line in the "bdglin" table by adding nine cost columns into ttlbdg. When both
 * the total and the estimated units are nonzero, it derives a unit cost. When the line has a cost
 * code, it fills the unit description from the "cstcde" table. Validation is delegated to the
 * handler set through setdef.
 */
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
namespace ZalriRix.API{using System;using System.Collections.Generic;using System.Text;

internal class BudgetHandler:MBObjStateHandler{
private mbAPIFieldLibrary mFldLib=mbAPIGlobal.GetFldLib();mbAPIDataHandler baseDH;
MBObjStateHandler defHandler;
static BudgetHandler(){new mbAPIGlobal();}
public void setbase(mbAPIDataHandler dh){if(this.baseDH==null){this.baseDH=dh;}}
public void setdef(MBObjStateHandler def){if(this.defHandler==null){this.defHandler=def;}}
public int calculateFields(mbAPIErrorHandler errHandler)
{mbAPIDataHandler baseDH=this.baseDH;
// Style mbSmart events don't check for errHandler.HasErrors()
int lRetVal=0;int bdglin=0;
// If the budget line table is missing, the method returns error code 10000 and writes nothing.
bdglin=baseDH.findLineTable("bdglin");if(bdglin<0){ lRetVal=10000;errHandler.SetError(lRetVal);return lRetVal;}
string x_path=mbAPIGlobal.GetDBPath();
string strFormat="###,###,###,###,##0.00";
decimal tempDEC=0;
decimal CstT=0;decimal EqpT=0;decimal ContT=0;decimal MatT=0;decimal SubT=0;
decimal OhdT=0;decimal PmtS=0;decimal PmtG=0;decimal OptS=0;decimal OptG=0;
decimal Amt=0;
for(int i=1;i<=baseDH.get_LinesRowCount(bdglin);i++){baseDH.CurrentLine=i;
MatT=MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"matbdg")));
ContT=MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"labbdg")));
EqpT=MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"eqpbdg")));
SubT=MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"subbdg")));
OhdT=MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"othbdg")));
OptS=MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"usrcs6")));
PmtG=MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"usrcs7")));
OptG=MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"usrcs8")));
PmtS=MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"usrcs9")));

// The line total covers material, labor, equipment, subcontract and other budgets plus the four
// user cost columns usrcs6 to usrcs9.
Amt=MatT+ContT+EqpT+SubT+OhdT+OptS+PmtG+OptG+PmtS;
baseDH.PutValue(("bdglin"+"."+"ttlbdg"),Amt.ToString(strFormat).Trim());

// ttlbdg is read back from its formatted text. When the total or the units are zero, untcst is
// left as it was instead of being cleared.
if((MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"estunt"))))!=0 && (MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"ttlbdg"))))!=0){
    // This divides ttlbdg by estunt. Example: ttlbdg 200 with estunt 50 gives 4.0000.
    tempDEC=(MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"ttlbdg"))))/(MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"estunt"))));
    baseDH.PutValue(("bdglin"+"."+"untcst"),tempDEC.ToString("##,###,##0.0000").TrimStart(new char[] {}));}
if(MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"cstcde")))!=0){
    // The description is looked up by the numeric cost code matched against "recnum".
    baseDH.PutValue(("bdglin"+"."+"untdsc"),mbAPIdbs.Dbs_Get_Fld(x_path,"cstcde","untdsc",MBString.Str_Num_Val(baseDH.GetValue(("bdglin"+"."+"cstcde"))).ToString(),"recnum"));
}
}
return lRetVal;
}
public int validateObj(string strVerb,mbAPIErrorHandler eh)
{return this.defHandler.validateObj(strVerb,eh);}
public int validateFields(string strVerb,mbAPIErrorHandler eh)
{return this.defHandler.validateFields(strVerb,eh);}
public bool publishData(){return false;}
}}
