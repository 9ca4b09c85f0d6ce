/*
 * Turns a record type plus a map of field values into one tab-separated line. Each record type has
 * a definition array: its first entry is the text that starts the line, and each later entry names
 * a field. GenerateRecordFile gets that array for the type and then asks the AssemblerMap for each
 * named field in order. Fields the map lacks come out empty, so every line for a given type has
 * the same number of columns.
 */
using System.Text;

namespace ZalriRix.IxteDex
{
    public class Assembler
    {
        /// <summary>
        /// Each member is routed in GetRecordDefiniton to the Definition() of the Assemblers class
        /// with the same name. The integer values follow the order of declaration, so reordering
        /// members changes them.
        /// </summary>
        public enum eRecordType
        {
            CMP,           
            GTO,
            CSI,          
            CSP,
            CJI,
            CFB,
            CLI,
            CLP,
            EMP,
            GEN,
            EJW,
            EFB,
            ESI,
            ELI,
            FFD,
            PYR,
            RCP,
            RIG,
            RMG,
            RMS,
            RNG,
            T50,
            ROE,
            ALE,
            ECV,
            ECI,
            RDG,
            EFF
        }

        /// <summary>
        /// Example: a definition {"CMP","A","B"} with only A="x" in the map builds "CMP\tx\t\t",
        /// and removing the last tab gives "CMP\tx\t".
        /// </summary>
        public string GenerateRecordFile( eRecordType recordType, AssemblerMap dataMap )
        {
            string[] recordDefinition = GetRecordDefiniton( recordType );

            StringBuilder sb = new StringBuilder();
            sb.Append( recordDefinition[ 0 ] + "\t" );
            
            // Starts at 1 because entry 0 is the record text already written, not a field name.
            for ( int i = 1; i < recordDefinition.Length; i++ )
            {
                sb.Append( dataMap.GetData( recordDefinition[ i ] ) + "\t" );
            }

            string result = sb.ToString();
            // Every field is followed by a tab, so the last one is cut off here. A definition with
            // only its first entry yields just that text with no tab.
            return result.Substring( 0, result.Length - 1 );
        }

        private string[] GetRecordDefiniton( eRecordType recordType )
        {
            switch( recordType )
            {
                case eRecordType.CMP: return Assemblers.CMP.Definition();
                case eRecordType.GTO: return Assemblers.GTO.Definition();
                case eRecordType.CSI: return Assemblers.CSI.Definition();
                case eRecordType.CSP: return Assemblers.CSP.Definition();
                case eRecordType.CJI: return Assemblers.CJI.Definition();
                case eRecordType.CFB: return Assemblers.CFB.Definition();
                case eRecordType.CLI: return Assemblers.CLI.Definition();
                case eRecordType.CLP: return Assemblers.CLP.Definition();
                case eRecordType.EMP: return Assemblers.EMP.Definition();
                case eRecordType.GEN: return Assemblers.GEN.Definition();
                case eRecordType.ALE: return Assemblers.ALE.Definition();
                case eRecordType.ECI: return Assemblers.ECI.Definition();
                case eRecordType.ECV: return Assemblers.ECV.Definition();
                case eRecordType.EJW: return Assemblers.EJW.Definition();
                case eRecordType.EFB: return Assemblers.EFB.Definition();
                case eRecordType.EFF: return Assemblers.EFF.Definition();
                case eRecordType.ESI: return Assemblers.ESI.Definition();
                case eRecordType.ELI: return Assemblers.ELI.Definition();
                case eRecordType.FFD: return Assemblers.FFD.Definition();
                case eRecordType.PYR: return Assemblers.PYR.Definition();
                case eRecordType.RCP: return Assemblers.RCP.Definition();
                case eRecordType.RIG: return Assemblers.RIG.Definition();
                case eRecordType.RDG: return Assemblers.RDG.Definition();
                case eRecordType.RMG: return Assemblers.RMG.Definition();
                case eRecordType.RMS: return Assemblers.RMS.Definition();
                case eRecordType.RNG: return Assemblers.RNG.Definition();
                case eRecordType.T50: return Assemblers.T50.Definition();
                case eRecordType.ROE: return Assemblers.ROE.Definition();
                default: return null;
            }
        }
    }
}
