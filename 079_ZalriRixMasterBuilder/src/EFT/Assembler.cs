using System.Security.Cryptography.X509Certificates;
using ZalriRix.MasterBuilder.EFT.Assemblers;

namespace ZalriRix.MasterBuilder.EFT
{
	public class Assembler
	{
        public enum eRecordType
        {
            FileHeader,
            PaymentDetail,
			FileFooter
        }

        public Assembler()
		{
		}
   
		/// <summary>
		/// Appends the value of each field named in the record definition, in definition order. A
		/// field with no value in the map adds nothing, so the record shrinks rather than failing.
		/// </summary>
		public string GenerateRecordFile(eRecordType recordType, AssemblerMap dataMap)
		{
			string [] recDef = GetRecordDefiniton(recordType);

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
        
			for(int byteCount = 0; byteCount < recDef.Length; byteCount++)
			{
                sb.Append(dataMap.GetData(recDef[byteCount]));
			}

			return sb.ToString();
		}

		/// <summary>
		/// The payment detail takes the program's PaymentDetail definition (ACH.Assemblers), whose
		/// fields a PaymentDetailMap fills; its element zero is the record's name, which no map
		/// holds, so it adds nothing.
		/// </summary>
		private string [] GetRecordDefiniton(eRecordType recordType)
		{
			switch( recordType)
			{
                case eRecordType.FileHeader:
                    return FileHeader.Definition();
                case eRecordType.PaymentDetail:
                    return ACH.Assemblers.PaymentDetail.Definition();
				case eRecordType.FileFooter:
					return FileFooter.Definition();
                default:
					return null;
			}
		}
	}
}
