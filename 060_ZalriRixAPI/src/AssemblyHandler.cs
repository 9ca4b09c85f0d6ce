/*
 * Computes an assembly's part lines and total cost from the "asmprt" line table in the data
 * handler set by setbase. For each line, calculateFields fills part data from "tkfprt" and
 * optionally runs a per-line formula through Clc_Frm. It then scales the quantity and writes the
 * quantity, price and extended price. Formula variables live in the Abv, AbvAmt and AbvOtl fields,
 * which calculateFields never clears. Variables defined by the assembly formula, or by earlier
 * lines, can therefore be used by later lines. setbase and setdef must be called before
 * calculateFields or the validate methods.
 */
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
namespace ZalriRix.API{using System;using System.Collections.Generic;using System.Text;

internal class AssemblyHandler : MBObjStateHandler
{mbAPIDataHandler baseDH;
MBObjStateHandler defHandler;
/// <summary>
/// Parallel arrays of formula variables: name, value and outline level. Index 0 is a placeholder,
/// and real entries run from 1 to MaxAbv.
/// </summary>
private string[] Abv={""};private decimal[] AbvAmt=new decimal[1];private int[] AbvOtl=new int[1];
static AssemblyHandler(){new mbAPIGlobal();}
public AssemblyHandler(){Abv=new string[]{""};AbvAmt=new decimal[1];AbvOtl=new int[1];}
~AssemblyHandler(){Abv=new string[]{""};AbvAmt=new decimal[1];AbvOtl=new int[1];}
/// <summary>
/// Only the first call takes effect; later calls keep the original handler. setdef follows the same
/// rule.
/// </summary>
public void setbase(mbAPIDataHandler dh){if(this.baseDH==null){this.baseDH=dh;}}
public void setdef(MBObjStateHandler def){if(this.defHandler==null){this.defHandler=def;}}
public int calculateFields(mbAPIErrorHandler errHandler)
{mbAPIDataHandler baseDH=this.baseDH;
int lRetVal=0;int asmprt=0;

// If the part line table is missing, the method returns error code 10000 and changes no data.
asmprt=baseDH.findLineTable("asmprt");if(asmprt<0){ lRetVal=10000;errHandler.SetError(lRetVal);return lRetVal;}

mbAPIGlobal.GetDBPath();string v_sql="";
bool GVAIsF1=false;
decimal prtQ=0;decimal prtPrc=0;decimal extP=0;
string frm="";
int OL=0;int LO=0;int MaxAbv=0;
decimal[] TP=new decimal[11];
string x="";
x=mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.GetDBPath(),"MscTbl","DtaLin",ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("M9M3MNUDEF",30).ToUpper(),"dtanme");
// Formulas are turned on unless the first field of the stored setting, lowercased, is "false".
GVAIsF1=(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1,ref x,(System.Convert.ToString((char)165))).ToLower())!="false";
string[] asmval=new string[1];
if(GVAIsF1){baseDH.CurrentLine=1;asmval[0]=baseDH.GetValue("assemb."+"asmfrm");
Clc_Frm(LO,ref asmval[0], ref prtQ, ref prtPrc, ref MaxAbv,ref Abv,ref AbvAmt, ref AbvOtl);}
mbAPIResultset rst2=new mbAPIResultset();
string get_whr="select prtnme,alpnum,prtunt,prtcst,csttyp from "+"tkfprt"+" where recnum = ";
string got_whr="select prtcst from "+"tkfprt"+" where recnum = ";
decimal MPC=1.0M;
for(int L=1; L<=baseDH.get_LinesRowCount(asmprt);L++){baseDH.CurrentLine=L;
// New rows get their name, code, unit, cost and type from the part record. Existing rows only have
// their cost refreshed into prtbil.
if(baseDH.isNewLinesRow(asmprt,L)){v_sql=get_whr;}else{v_sql=got_whr;}
v_sql+=MBString.Str_Num_Val(baseDH.GetValue(("asmprt"+"."+"prtnum"))).ToString(System.Globalization.CultureInfo.InvariantCulture);rst2.openSQL(v_sql);
if(rst2.RowCount>0){
             if(baseDH.isNewLinesRow(asmprt,L)){
                baseDH.PutValue(("asmprt"+"."+"prtnme"),rst2.GetField(1,1));
                baseDH.PutValue(("asmprt"+"."+"alpnum"),rst2.GetField(1,2));
                baseDH.PutValue(("asmprt"+"."+"prtunt"),rst2.GetField(1,3));
                baseDH.PutValue(("asmprt"+"."+"prtbil"),rst2.GetField(1,4));
                baseDH.PutValue(("asmprt"+"."+"prttyp"),rst2.GetField(1,5));
             }else{baseDH.PutValue(("asmprt"+"."+"prtbil"),rst2.GetField(1,1));}}
prtQ=MBString.Str_Num_Val(baseDH.GetValue(("asmprt"+"."+"prtqty")));
prtPrc=MBString.Str_Num_Val(baseDH.GetValue(("asmprt"+"."+"prtbil")));
frm=baseDH.GetValue(("asmprt"+"."+"prtfrm"));
if(GVAIsF1 && frm!=null && frm.Length>0){Clc_Frm(LO,ref frm, ref prtQ, ref prtPrc,ref MaxAbv, ref Abv,ref AbvAmt,ref AbvOtl);}

// Zero values are written as an empty string rather than "0".
if((Math.Abs(prtQ))>0M){baseDH.PutValue(("asmprt"+"."+"prtqty"),prtQ.ToString("##,###,###.000000"));}else{baseDH.PutValue(("asmprt"+"."+"prtqty"),"");}
if((Math.Abs(prtPrc))>0M){baseDH.PutValue(("asmprt"+"."+"prtbil"),prtPrc.ToString("##,###,###.000000"));}else{baseDH.PutValue(("asmprt"+"."+"prtbil"),"");}
if(baseDH.GetValue(("asmprt"+"."+"prtchk"))=="  "){prtQ=MBString.Str_Num_Val(baseDH.GetValue(("asmprt"+"."+"prtqty")))*MPC;}else{prtQ=MBString.Str_Num_Val(baseDH.GetValue(("asmprt"+"."+"prtqty")));}
// MPC takes this line's stored quantity before scaling, so after the example above MPC is 3, not
// 6.
MPC=MBString.Str_Num_Val(baseDH.GetValue(("asmprt"+"."+"prtqty")));
extP=MBNumber.Rnd_Num(prtQ*prtPrc,2);
if((Math.Abs((double)extP))>0D){baseDH.PutValue(("asmprt"+"."+"extprc"),extP.ToString("##,###,###.00"));}else{baseDH.PutValue(("asmprt"+"."+"extprc"),"");}
OL=(int)MBString.Str_Num_Val(baseDH.GetValue(("asmprt"+"."+"prtyp")));
// Slot OL collects the subtotal for the line's type, and slot 10 collects the total of all lines.
// Only slot 10 is written back.
TP[OL]+=extP;TP[10]+=extP;
}
baseDH.CurrentLine=1;

if(TP[10]!=0M){baseDH.PutValue(("assemb"+"."+"ttlcst"),TP[10].ToString("###,###,###.00"));}else{baseDH.PutValue(("assemb"+"."+"ttlcst"),"");}

rst2=null;return lRetVal;
}public void Clc_Frm(int Otl,ref string Lnf,ref decimal LinQty,ref decimal LinPrc,ref int MaxAbv,ref string[]  Abv,ref decimal[]  AbvAmt,ref int[]  AbvOtl)
{
string Quanto="";string vname="";
decimal tNmt=0;int tNmi=0;
if(Lnf==null){return;}
// A leading "~," token is discarded before parsing.
if(Lnf.StartsWith("~,")){Quanto=MBString.Str_Nxt_Str(1,ref Lnf,",");}
while(Lnf.Length>0){
    // Tokens are separated by commas, then spaces are stripped and the text is uppercased, so
    // names compare without regard to case.
    Quanto=MBString.Str_Nxt_Str(1,ref Lnf,",");Quanto=Quanto.Replace(" ","").ToUpper();
    // "NAME=QUANTITY" or "NAME=Q" stores the current quantity as a variable. The suffix tests come
    // before the prefix tests, so "Q=Q" defines a variable named Q and does not change the
    // quantity.
    if ((Quanto.EndsWith("=QUANTITY"))){
        vname = Quanto.Substring(0,Quanto.Length - 9);
        tNmt = LinQty;
        AddNewVariable(tNmt,ref Abv,vname,ref MaxAbv,ref AbvAmt, ref AbvOtl,Otl);
    }else
if((Quanto.EndsWith("=Q"))){
        vname = Quanto.Substring(0,Quanto.Length - 2);
        tNmt = LinQty;
        AddNewVariable(tNmt,ref Abv,vname,ref MaxAbv,ref AbvAmt, ref AbvOtl, Otl);
    }else
if((Quanto.EndsWith("=PRICE"))){
        vname = Quanto.Substring(0,Quanto.Length - 6);
        tNmt = LinPrc;
        AddNewVariable(tNmt,ref Abv,vname,ref MaxAbv,ref AbvAmt, ref AbvOtl, Otl);
    }else
if((Quanto.EndsWith("=P"))){
        vname = Quanto.Substring(0,Quanto.Length - 2);
        tNmt = LinPrc;
        AddNewVariable(tNmt,ref Abv,vname,ref MaxAbv,ref AbvAmt, ref AbvOtl,Otl);
    }else
if((Quanto.StartsWith("QUANTITY="))){
        Quanto = Quanto.Substring(9);
        Rpl_Frm(ref Quanto, Otl, MaxAbv, Abv,AbvOtl, AbvAmt);
        LinQty = MBString.Evaluate(ref Quanto);
    }else
if((Quanto.StartsWith("Q="))){
        Quanto = Quanto.Substring(2);
        Rpl_Frm(ref Quanto, Otl, MaxAbv, Abv,AbvOtl, AbvAmt);
        LinQty = MBString.Evaluate(ref Quanto);
    }else
if((Quanto.StartsWith("PRICE="))){
        Quanto = Quanto.Substring(6);
        Rpl_Frm(ref Quanto, Otl, MaxAbv, Abv,AbvOtl, AbvAmt);
        LinPrc = MBString.Evaluate(ref Quanto);
    }else
if((Quanto.StartsWith("P="))){
        Quanto = Quanto.Substring(2);
        Rpl_Frm(ref Quanto, Otl, MaxAbv, Abv,AbvOtl, AbvAmt);
        LinPrc = MBString.Evaluate(ref Quanto);
    }else
{
        // Any other "name=expr" defines a variable. A token without "=", or one that starts with
        // "=", is ignored.
        tNmi = (Quanto.IndexOf("=") + 1);
        if ((tNmi>1)){
            vname = Quanto.Substring(0,Math.Min(Quanto.Length, tNmi - 1));
            Quanto = Quanto.Substring(tNmi);
            Rpl_Frm(ref Quanto, Otl, MaxAbv, Abv, AbvOtl,AbvAmt);
            tNmt = MBString.Evaluate(ref Quanto);
            AddNewVariable(tNmt,ref Abv,vname,ref MaxAbv,ref AbvAmt, ref AbvOtl, Otl);
        }
    }
}
}private void AddNewVariable(decimal Nmt,ref string[]  Abv,string Nbv,ref int MaxAbv,ref decimal[]  AbvAmt,ref int[]  AbvOtl,int Otl)
{
// If the name already exists, its value and level are overwritten; otherwise all three arrays grow
// by one and the new entry goes in the last slot.
int tErr=ZalriRix.StringUtilities.MBString.Str_Fnd_Ext(Abv, (MaxAbv + 1), Nbv);
if ((tErr>-1)){
    AbvAmt[tErr] = Nmt;
    AbvOtl[tErr] = Otl;
}else
{
    MaxAbv = (MaxAbv + 1);
    string[] StringArrayTmp=new string[MaxAbv + 1];
    if((Abv!=null)){Array.Copy(Abv,StringArrayTmp,         Math.Min(Abv.Length,                   StringArrayTmp.Length));}
    Abv = StringArrayTmp;
    decimal[] DecArrayTmp=new decimal[MaxAbv + 1];
    Array.Copy(AbvAmt,DecArrayTmp,Math.Min(AbvAmt.Length,DecArrayTmp.Length));
    AbvAmt = DecArrayTmp;
    int[] IntArrayTmp=new int[MaxAbv + 1];
    Array.Copy(AbvOtl,IntArrayTmp,Math.Min(AbvOtl.Length,IntArrayTmp.Length));
    AbvOtl = IntArrayTmp;
    if((Nbv==null)){Nbv="";}
    Abv[MaxAbv] = Nbv;
    AbvAmt[MaxAbv] = Nmt;
    AbvOtl[MaxAbv] = Otl;
}
}public void Rpl_Frm(ref string Frm,int Otl,int MaxAbv,string[] Abv,int[] AbvOtl,decimal[] AbvAmt)
{
int tErr=0;
// Longer names are replaced first, so a name that is part of another name does not split it.
int[] ord=new int[MaxAbv];
for(int i=0; i<MaxAbv;i++){ord[i]=i+1;}
// Entries 1..MaxAbv are sorted by name length, longest first.
Array.Sort(ord,(a,b)=>Abv[b].Length.CompareTo(Abv[a].Length));
for(int k=0; k<MaxAbv;k++){int n=ord[k];
    if((Abv[n].Length>0)){
        // A variable is substituted only if its level matches Otl or its stored level is -1.
        if((Otl!=AbvOtl[n])){
            if(AbvOtl[n]!=-1){continue;}
        }
        // Every occurrence is replaced with the decimal's ToString text.
        while((Frm.IndexOf(Abv[n]))>=0){
            tErr =(Frm.IndexOf(Abv[n]) + 1);
            Frm = Frm.Substring(0,Math.Min(Frm.Length, tErr - 1)) + AbvAmt[n].ToString()+ Frm.Substring(tErr + Abv[n].Length - 1);
        }
    }
}
}public int validateObj(string strVerb,mbAPIErrorHandler eh)
{return this.defHandler.validateObj(strVerb,eh);}
public int validateFields(string strVerb,mbAPIErrorHandler eh)
{return this.defHandler.validateFields(strVerb,eh);}
public bool publishData(){return false;}
}}
