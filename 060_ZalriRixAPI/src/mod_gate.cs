using ZalriRix.DB;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.API
{
	// Module Mod_gate

	internal class Mod_Gate
	{
		#region "GK_Build_Arrays"

		// GK_Build_Arrays - insert the access criteria of the GK file

		// into arrays for program use

		// Inputs:    GKStr - decryted string containing employee security

		//                    criteria, which comes from the GK# file

		// Outputs:   True or False depending on successful completion

		#endregion

		public const string STICKER_CHANNEL_0 ="Direct Sales";
		public const string STICKER_CHANNEL_1 ="Retail Sales";
		public const string STICKER_CHANNEL_2 ="Not for Resale (NFR)";
		public const string STICKER_CHANNEL_3 ="OEM Sales";
		public const string STICKER_CHANNEL_4 ="Educational";
		public const string STICKER_CHANNEL_5 ="Beta";
		public const string STICKER_CHANNEL_6 ="Engineering";
		public const string STICKER_CHANNEL_7 ="Sage Developer Network";
		public const string STICKER_CHANNEL_12 ="Associate Program";
		public const string STICKER_COUNTRY_0 ="United States of America";
		public const string STICKER_COUNTRY_1 ="Canada (English)";

		public const int NUMPROD = 1;
		public const int NUMMODL = 5;

		private const string VERSION = "14";

		private const int LGTH = 100;
		private const int BTCHLEN = 102;

		private static string[] GKMainMenu = { "" };
		private static string[] GKFormName = { "" };
		private static string[] GKField = { "" };
		private static string[] GKButton = { "" };
		private static string[] GKFormMenu = { "" };
		private static string[] GKTableName = { "" };
		private static string[] GKGridCol = { "" };
		private static string[] GKFrameLabel = { "" };
		private static string[] GKTab = { "" };
		private static string[] GKFieldName = { "" };
		private static int[] intGK_String_ShuffleArray = new int[BTCHLEN];

		private static string Invalid_GK_File = string.Empty;
		private static bool ClientServer_Auth = false;
		public static EntitlementProductInfoType gudtEntitlementInfo = new EntitlementProductInfoType();

		private static ProductEdition _productEdition;

		static Mod_Gate()
		{
			new mbAPIGlobal();
		}

		public static bool isClientServerAuth()
		{
			return ClientServer_Auth;
		}

		/// <summary>
		/// Rebuilds the ten lock lists from scratch on every call. Slot 0 of each list stays an
		/// empty placeholder and entries start at index 1, which is why GK_Lod_Obj loops from 1 to
		/// the upper bound. Modules is read at indexes 1..NUMMODL, so it needs at least NUMMODL + 1
		/// elements.
		/// </summary>
		public static bool GK_Build_Arrays(ref string GKStr, bool[] Modules)
		{
			bool functionReturnValue = false;
			bool bProdEnt = false;
			int iFlag = 0;
			string sAccess = string.Empty;
			string sCriteria = string.Empty;
			string sCriteriaA = string.Empty;
			string sCritLinkA = string.Empty;
			string sCritLinkB = string.Empty;
			string sAcess = string.Empty;

			int iMainCnt2 = 0;
			int iFormCnt2 = 0;
			int iFieldCnt2 = 0;
			int iButtonCnt2 = 0;
			int iFrmMenuCnt2 = 0;
			int iGridCnt2 = 0;
			int iFormFrmeCnt2 = 0;
			int iTabCnt2 = 0;
			int iTableCnt2 = 0;
			int iFieldNmeCnt2 = 0;
			// Reset before parsing so a second call never keeps entries from an earlier key.
			GKMainMenu = new[]{""};
			GKFormName = new[]{""};
			GKField = new[]{""};
			GKButton = new[]{""};
			GKFormMenu = new[]{""};
			GKTableName = new[]{""};
			GKGridCol = new[]{""};
			GKFrameLabel = new[]{""};
			GKTab = new[]{""};
			GKFieldName = new[]{""};
			functionReturnValue = true;

			// An empty string fails at once. A later bad record also returns false, and the lists
			// keep what was added before it.
			if (GKStr.Length == 0) {
				return false;
			}

			// The loop ends only once GKStr is empty, so each Str_Nxt_Str call must shorten it
			// through its ref argument. Because GKStr is ref, the caller's variable is consumed as
			// well.
			while (GKStr.Length>0) {

				sAccess = MBString.Str_Nxt_Str( 1, ref GKStr, MBString.CHR163 );
				// A record holds CHR165-separated fields: the type flag, three criteria, then the
				// access tail. Flags 1 to 10 choose a list; any other flag is parsed but stored
				// nowhere.
				iFlag = (int) MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref sAccess, MBString.CHR165 ) );
				sCriteria = MBString.Str_Nxt_Str( 1, ref sAccess, MBString.CHR165 );
				sCriteriaA = MBString.Str_Nxt_Str( 1, ref sAccess, MBString.CHR165 );
				sCritLinkA = MBString.Str_Nxt_Str( 1, ref sAccess, MBString.CHR165 );
				sAcess = sAccess;
				// Six characters are one lock marker plus one Y/N slot for each of the NUMMODL
				// modules.
				if (sAcess.Length!=6) {
					return false;
				}
				bProdEnt = false;



				// An entry is stored only when the marker is N and no enabled module has Y in its
				// slot. Example: Modules[2] is true and the tail is "NNYNNN", so sAcess[2] is Y
				// and nothing is locked.
				if(sAcess[0].ToString() == "N") {
					for (var ii = 1; ii <= NUMMODL; ii++) {
						if ( Modules[ii] ) {
							if(sAcess[ii+1-1].ToString() == "Y") {
								bProdEnt = true;
								break;
							}
						}
					}
					if (!bProdEnt) {
						// Kept as three tab-separated fields. GK_Lod_Obj reads the first one or
						// two back by splitting on tabs.
						sCritLinkB = sCriteria + "\t" +  sCriteriaA + "\t" +  sCritLinkA;
						switch ( iFlag ) {
							//--Main Menu's array
							case 1:
								// The counter is the last index in use, so each list's Length is
								// always its counter + 1.
								iMainCnt2 ++ ;
								var sMainMenu = new string[iMainCnt2 + 1];
								if (GKMainMenu != null)
								{
									Array.Copy(GKMainMenu, sMainMenu, Math.Min(GKMainMenu.Length, sMainMenu.Length));
								}
								GKMainMenu = sMainMenu;
								GKMainMenu[iMainCnt2] = sCritLinkB;

								break;
							//--Form Name's array
							case 2:
								iFormCnt2 ++ ;
								var sFormName = new string[iFormCnt2 + 1];
								if (GKFormName != null)
								{
									Array.Copy(GKFormName, sFormName, Math.Min(GKFormName.Length, sFormName.Length));
								}
								GKFormName = sFormName;
								GKFormName[iFormCnt2] = sCritLinkB;

								break;
							//--Field's array
							case 3:
								iFieldCnt2 ++ ;
								var sField = new string[iFieldCnt2 + 1];
								if (GKField != null)
								{
									Array.Copy(GKField, sField, Math.Min(GKField.Length, sField.Length));
								}
								GKField = sField;
								GKField[iFieldCnt2] = sCritLinkB;

								break;
							//--Button's array
							case 4:
								iButtonCnt2 ++ ;
								var sButton = new string[iButtonCnt2 + 1];
								if (GKButton != null)
								{
									Array.Copy(GKButton, sButton, Math.Min(GKButton.Length, sButton.Length));
								}
								GKButton = sButton;
								GKButton[iButtonCnt2] = sCritLinkB;

								break;
							//--Form Menu's array
							case 5:
								iFrmMenuCnt2 ++ ;
								var sFormMenu = new string[iFrmMenuCnt2 + 1];
								if (GKFormMenu != null)
								{
									Array.Copy(GKFormMenu, sFormMenu, Math.Min(GKFormMenu.Length, sFormMenu.Length));
								}
								GKFormMenu = sFormMenu;
								GKFormMenu[iFrmMenuCnt2] = sCritLinkB;

								break;
							//--Form Frame's array
							case 6:
								iFormFrmeCnt2 ++ ;
								var sFormFrame = new string[iFormFrmeCnt2 + 1];
								if (GKFrameLabel != null)
								{
									Array.Copy(GKFrameLabel, sFormFrame, Math.Min(GKFrameLabel.Length, sFormFrame.Length));
								}
								GKFrameLabel = sFormFrame;
								GKFrameLabel[iFormFrmeCnt2] = sCritLinkB;

								break;
							//--Tab's array
							case 7:
								iTabCnt2 ++ ;
								var sTabFrame = new string[iTabCnt2 + 1];
								if (GKTab != null)
								{
									Array.Copy(GKTab, sTabFrame, Math.Min(GKTab.Length, sTabFrame.Length));
								}
								GKTab = sTabFrame;
								GKTab[iTabCnt2] = sCritLinkB;

								break;
							//--Grid Column's array
							case 8:
								iGridCnt2 ++ ;
								var sGridCol = new string[iGridCnt2 + 1];
								if (GKGridCol != null)
								{
									Array.Copy(GKGridCol, sGridCol, Math.Min(GKGridCol.Length, sGridCol.Length));
								}
								GKGridCol = sGridCol;
								GKGridCol[iGridCnt2] = sCritLinkB;

								break;
							//--Table Name's array
							case 9:
								iTableCnt2 ++ ;
								var sTableName = new string[iTableCnt2 + 1];
								if (GKTableName != null)
								{
									Array.Copy(GKTableName, sTableName, Math.Min(GKTableName.Length, sTableName.Length));
								}
								GKTableName = sTableName;
								GKTableName[iTableCnt2] = sCritLinkB;

								break;
							//--Field Name's array
							case 10:
								iFieldNmeCnt2 ++ ;
								var sFieldName = new string[iFieldNmeCnt2 + 1];
								if (GKFieldName != null)
								{
									Array.Copy(GKFieldName, sFieldName, Math.Min(GKFieldName.Length, sFieldName.Length));
								}
								GKFieldName = sFieldName;
								GKFieldName[iFieldNmeCnt2] = sCritLinkB;

								break;
						}
					}
				}
			}
			return functionReturnValue;
		}

		// decode the mb2k.gk# file

		// Decryption formula:

		// 1) each encrypted message is 102 character, where the 102 byte is

		//    a 2-digit checksum for the message.

		// 2) messages are unshuffled - this initial encryption step makes the

		//    encrypted string appear garbled

		// 3) each string is then checksummed - the first letter value are added

		//    together for a string sum - the purpose of the checksum is to make

		//    sure the encryption key has not be tampered with

		// 4) each string sum is added to the total sum of all encrypted strings

		//    and when all strings have been decrypted, a file sum is calculated.

		//    The final file sum (1st letter values) are added together as well

		//    and the 2-digit end result is the file checksum, which is stored

		//    in the 102 byte of the last message.

		// 5) as each string is decrypted, the 100 bytes are stored in the decode

		//    array, as this method is quicker than string concatenation.

		// 6) why do it this way?  because a simple mechanical process can be

		//    thrown off by a simple alteration of the encrypted file -

		//    the encrypted mb2k.GK# file can't be changed without breaking the

		//    checksum test!

		// FUNCTION TO DECRYPT mb2k.gk# file
		public static string GK_Decrypt_File()
		{
			// Returns the joined plaintext, or "" on any failure: missing or empty file, wrong
			// version, a length that is not a multiple of BTCHLEN, a bad checksum or an exception.
			string GK_Decrypt_File = string.Empty;
			try
			{
				var Plaint = new StringBuilder();
				Plaint.Append(string.Empty);
				string Ver = string.Empty;
				string EncGk = string.Empty;
				string DecGk = string.Empty;
				string StrCks = string.Empty;
				int TtCksm = 0;
				string StrDem = string.Empty;
				decimal StrTot = 0;
				decimal TotSum = 0;
				int NewPos = 0;

				if ( !GK_Init_Shuffle() ) {
					return "";
				}

				// try to open the mb2k.gk# file

				EncGk = ReadKPR(PathHelper.GatekeeperFile);

				if (!string.IsNullOrEmpty(EncGk)) {
					// The file starts with a version and ":". Only VERSION is accepted.
					Ver = MBString.Str_Nxt_Str( 1, ref EncGk, ":" );
					if (Ver!=VERSION) {
						return "";
					}

					// an normal GK file will be divisible by 102

					// all lines must be a multiple of 102 characters

					if ( (EncGk.Length)%(BTCHLEN) != 0 ) {
						return "";
					}
					// Example: 306 characters after the prefix give three blocks. 307 would
					// already have been rejected.
					TtCksm = EncGk.Length/(BTCHLEN);

					// read values

					for (var ii =1; ii <= TtCksm; ii++) {
						// After unshuffling, the first LGTH (100) characters are payload and the
						// last two are checksum digits.
						DecGk = GK_String_Unshuffle( EncGk.Substring( (ii - 1) * BTCHLEN, BTCHLEN ));
						StrDem = DecGk.Substring( 0, Math.Min(DecGk.Length,(LGTH)));
						StrCks = DecGk.Substring( DecGk.Length - Math.Min(DecGk.Length,2));

						// string validation via checksum - if an attempt is made to

						// modify the message during decoding, the evidence of modification

						// will be notiged in the check sum later

						StrTot = 0;
						// The block sum adds the 100 character codes, and only its last two
						// decimal digits are compared. Example: a sum of 7345 must end in "45".
						for (var jj = 1; jj <= LGTH; jj++) {
							StrTot += StrDem[jj - 1].ToString()[0];
						}

						// build total sum and test for final total -- this checks for alterations to the

						// file after the file has been encrypted - any alteration to the file will lead

						// to the break of the encryption code below.

						TotSum +=  StrTot;
						// The last block is checked against the running total of all block sums,
						// its own included. Example: block sums 7345 and 6120 total 13465, so the
						// last block must carry "65".
						if (ii==TtCksm) {
							if( TotSum.ToString().Substring( TotSum.ToString().Length - Math.Min(TotSum.ToString().Length,2)) != StrCks ) {
								return "";
							}
						}
						else if( StrTot.ToString().Substring( StrTot.ToString().Length - Math.Min(StrTot.ToString().Length,2)) != StrCks ) {
							return "";
						}
						if (ii==TtCksm) {
							// The last payload ends before the first CHR164, and the rest is
							// dropped. Without CHR164, NewPos is 0, Substring(0, -1) throws, and
							// the catch returns "".
							NewPos = (StrDem.IndexOf( MBString.CHR164 ) + 1);
							StrDem = StrDem.Substring( 0, Math.Min(StrDem.Length,NewPos - 1));
						}
						// add all 100 chars to ss
						Plaint.Append(StrDem);
					}
				}
				else {
					return "";
				}
				return Plaint.ToString();
			}
			catch {
				// An exception gives the same "" as any other failed check.
				GK_Decrypt_File = "";
			}
			return GK_Decrypt_File;
		}

		/// <summary>
		/// Reads the encrypted string from  the file in Program File
		/// </summary>
		/// <returns></returns>
		private static string ReadKPR(string kprPath) {

			// Only the first line is read. A failed open gives "", and an empty file gives null;
			// the caller treats both as failure. Encoding.Default is the system ANSI code page, so
			// character codes, and with them the checksums, depend on it.
			string eScline = string.Empty;
			if(!string.IsNullOrEmpty(kprPath)) {
				try
				{
					using (var erStr = new System.IO.StreamReader(kprPath, System.Text.Encoding.Default))
					{
						eScline = erStr.ReadLine();
					}
				}
				catch
				{
				}
			}
			return eScline;
		}

		// DEFINE BASE KEY FOR ENCRYPTION / DECRYPTION OF mb2k.gk#

		// FUNCTION TO INITIALIZE SHUFFLE ARRAY USED TO ENCRYPT/DECRYPT mb2k.gk#

		// DEFINE NUMBER SEQUENCE USED TO SHUFFLE/UNSHUFFLE CHARACTERS IN

		// GK ENCRYPTED PROGRAMMING CODES IN DATA FILE

		// check Shuffle Array size

		// If the key is altered, encryption and decryption will not work

		private static bool GK_Init_Shuffle()
		{
			// placeholder shuffle key: must hold each position 1..BTCHLEN exactly once
			int[] ShftAray = new int[BTCHLEN];
			for (var i = 0; i < BTCHLEN; i++) {
				ShftAray[i] = i + 1;
			}
			intGK_String_ShuffleArray = ShftAray;
			// Compares with a literal 102, so it must change together with BTCHLEN.
			if ( intGK_String_ShuffleArray.GetUpperBound(0)+1!=102 ) {
				return false;
			}
			return true;
		}

		public static int GK_All_Modules()
		{
			// 31 is binary 11111: five bits, matching NUMMODL but not derived from it.
			return (int)Math.Pow(2, 5) - 1;
		}

		// FUNCTION TO UNSHUFFLE STRING ARRAY USED TO DECRYPT mb2k.gk#

		private static string GK_String_Unshuffle(string inUnSsString)
		{
			// Inverse of GK_String_Shuffle. For a full block, output character i is input
			// character j, where key[j] equals i. Both methods skip key values above the input
			// length, so shorter strings round-trip too. Positions above BTCHLEN never match and
			// are dropped.
			var outUnSsString = new StringBuilder();
			outUnSsString.Append(string.Empty);
			int SsIndx = 0;
			outUnSsString = new StringBuilder("");
			int ssLngth = inUnSsString.Length;
			for (var i = 1; i <= ssLngth; i++) {
				SsIndx = 0;
				for (var j = 0; j <= BTCHLEN-1; j++) {
					// original position in string is "flipped"

					// move from original array position to new one

					// if we're at the end of the string, the array

					// size will exceed the string size, so...

					if (intGK_String_ShuffleArray[j] <= ssLngth ) {
						SsIndx++ ;
					}

					// the value of the original position is stored in

					// the array position ... use the value as a pointer to

					// find the 255 character <-- we will

					// tack these characters onto the end of the string, which

					// will eventually unshuffle it

					if (i == intGK_String_ShuffleArray[j] ) {
						outUnSsString.Append( inUnSsString[SsIndx-1] );
						break;
					}
				}
			}

			return outUnSsString.ToString();
		}

		// FUNCTION TO SHUFFLE STRING ARRAY USED TO ENCRYPT mb2k.gk#

		private static string GK_String_Shuffle(string inSsString)
		{
			var outSsString = new StringBuilder();
			outSsString.Append(string.Empty);
			int SsIndx = 0;
			outSsString = new StringBuilder("");
			// Input longer than BTCHLEN returns "".
			if ( inSsString.Length>BTCHLEN ) {
				return outSsString.ToString();
			}
			SsIndx = inSsString.Length;
			for (var i = 0; i <= BTCHLEN-1; i++) {
				if ( SsIndx>=intGK_String_ShuffleArray[i] ) {
					outSsString.Append( inSsString[intGK_String_ShuffleArray[i]-1] );
				}
			}
			return outSsString.ToString();

		}

		public static string GK_Initialize()
		{
			string NewAccess = string.Empty;
			Invalid_GK_File = string.Format("Program aborted: The {0} file is not valid. The program must be reinstalled on this computer.",PathHelper.GatekeeperFileName);
			NewAccess = GK_Decrypt_File();
			return NewAccess;
		}

		public static bool GK_Lod_Obj(int OBType, string OBName, int OBIndx, string OBPrnt)
		{
			// Returns false when the object is locked. It returns true otherwise, also for an
			// OBType outside 1 to 10. OBType uses the same numbers as the record flags, and names
			// are compared without case.
			int UpBnd = 0;
			string StrArray = string.Empty;
			string Mname = string.Empty;
			string Scnm = string.Empty;
			string Indx = string.Empty;
			string Prnt = string.Empty;
			string GKTbl = string.Empty;
			string GKFld = string.Empty;
			string GKObj = string.Empty;
			switch ( OBType ) {
				case 1 :
				case 2 :
					if (OBType==1) {
						UpBnd = GKMainMenu.GetUpperBound(0);
					}
					else UpBnd = GKFormName.GetUpperBound(0);
					for (var MenIndx = 1; MenIndx <= UpBnd; MenIndx++) {
						if (OBType==1) {
							StrArray = GKMainMenu[MenIndx];
						}
						else StrArray = GKFormName[MenIndx];
						// Menus and forms match on the first field only.
						Mname = MBString.Str_Nxt_Str( 1, ref StrArray, "\t" ).ToUpper();
						if (OBName.ToUpper()==Mname) {
							return false;
						}
					}
					break;
				case 3 :
				case 5 :
				case 8 :
					switch ( OBType ) {
						case 3 :
							UpBnd = GKField.GetUpperBound(0);
							break;
						case 5 :
							UpBnd = GKFormMenu.GetUpperBound(0);
							break;
						default:
							UpBnd = GKGridCol.GetUpperBound(0);
							break;
					}
					for (var ObMcnt = 1; ObMcnt <= UpBnd; ObMcnt++) {
						switch ( OBType ) {
							case 3 :
								StrArray = GKField[ObMcnt];
								break;
							case 5 :
								StrArray = GKFormMenu[ObMcnt];
								break;
							default:
								StrArray = GKGridCol[ObMcnt];
								break;
						}
						// The first field is the name and the second the parent. An empty parent
						// locks the name under every parent.
						Scnm = MBString.Str_Nxt_Str( 1, ref StrArray, "\t" ).ToUpper();
						Prnt = MBString.Str_Nxt_Str( 1, ref StrArray, "\t" ).ToUpper();
						if ( OBName.ToUpper() == Scnm ) {
							if (OBPrnt.ToUpper()==Prnt||Prnt=="") {
								return false;
							}
						}
					}
					break;
				case 4 :
				case 6 :
				case 7 :
					switch ( OBType ) {
						case 4 :
							UpBnd = GKButton.GetUpperBound(0);
							break;
						case 6 :
							UpBnd = GKFrameLabel.GetUpperBound(0);
							break;
						default:
							UpBnd = GKTab.GetUpperBound(0);
							break;
					}
					for (var ObBcnt = 1; ObBcnt <= UpBnd; ObBcnt++) {
						switch ( OBType ) {
							case 4 :
								StrArray = GKButton[ObBcnt];
								break;
							case 6 :
								StrArray = GKFrameLabel[ObBcnt];
								break;
							default:
								StrArray = GKTab[ObBcnt];
								break;
						}
						// The first field is split at ">" into name and index. An entry with an
						// empty index matches only OBIndx -1. Otherwise the index must equal
						// OBIndx as a number.
						Indx = MBString.Str_Nxt_Str( 1, ref StrArray, "\t" ).ToUpper();
						Scnm = MBString.Str_Nxt_Str( 1, ref Indx, ">" );
						string sFrmeIndx=Indx;
						Prnt = MBString.Str_Nxt_Str( 1, ref StrArray, "\t" ).ToUpper();
						if ( OBName.ToUpper() == Scnm ) {
							if (OBPrnt.ToUpper()==Prnt||Prnt=="") {
								if (OBIndx==-1&&sFrmeIndx=="") {
									return false;
								}
								if (OBIndx == MBString.Str_Num_Val(sFrmeIndx) ) {
									return false;
								}
							}
						}
					}
					break;
				case 9 :
					for (var tblCnt = 1; tblCnt <= GKTableName.GetUpperBound(0); tblCnt++) {
						StrArray = GKTableName[tblCnt];
						GKTbl = MBString.Str_Nxt_Str( 1, ref StrArray, "\t" );
						// Tables match on the first field only, without case.
						if ( string.Compare( OBName.ToLower(), GKTbl.ToLower() ) == 0 ) {
							return false;
						}
					}
					break;
				case 10 :
					//--Within grid control, allow fields defined in grid cols
					if (OBName.Length!=13)
						return true;
					// Only 13-character names get here; all others are allowed above. A name that
					// matches no field entry is still locked when its last six characters match a
					// grid column's first field.
					UpBnd = GKFieldName.GetUpperBound(0);
					for (var fldNameCnt = 1; fldNameCnt <= UpBnd; fldNameCnt++) {
						StrArray = GKFieldName[fldNameCnt];
						GKFld = MBString.Str_Nxt_Str( 1, ref StrArray, "\t" );
						if ( string.Compare( OBName.ToLower(), GKFld.ToLower() ) == 0 ) {
							return false;
						}
					}
					string GKFld_Del = OBName.Substring(OBName.Length-Math.Min(OBName.Length,6));
					UpBnd = GKGridCol.GetUpperBound(0);
					for (var colCnt = 1; colCnt <= UpBnd; colCnt++) {
						StrArray = GKGridCol[colCnt];
						GKFld = MBString.Str_Nxt_Str( 1, ref StrArray, "\t" );
						if ( string.Compare( GKFld_Del.ToLower(), GKFld.ToLower() ) == 0 ) {
							return false;
						}
					}
					break;
			}
			return true;
		}
		//------------------------------------------------------------------
		//--Initialize Global product entitlement array


		public static void InitEntitlement(){

			// Enables module slots 1 to NUMMODL, the same 1-based indexing GK_Build_Arrays uses.
			try {
				gudtEntitlementInfo.FullProdName = Application.ProductName;
				gudtEntitlementInfo.Initialize();
				for (int i = 1; i <= NUMMODL; i++) {
					gudtEntitlementInfo.Modules[i] = true;
				}
			} catch (Exception ex) {
				// Every error is rethrown as a plain Exception. Only those whose Source is "MBAPI"
				// are logged, and that only writes when a log is open.
				String ErrorDesc = String.Empty;
				ErrorDesc = ex.Source;
				if (ex.Source == "MBAPI") {
					ErrorDesc = "Mod_Gate.InitEntitlement";
					mod_log.logMsg("Error detected in " + ErrorDesc + ": " + ex.Message);
				}
				throw new Exception(ErrorDesc + ", " + ex.Message + ", " + MBString.CHR165 + ", " + MBString.CHR163);
			}
		}

		internal static ProductEdition GetProductEdition()
		{
			return _productEdition;
		}

		internal static void SetProductEdition(ProductEdition productEdition)
		{
			_productEdition = productEdition;
		}
    }
}
