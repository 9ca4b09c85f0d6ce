/*
 * Collects and describes the values of an ALE record. ALEMap stores string values in the
 * AssemblerMap base, keyed by the name of an eALE member. ALE.Definition returns the record name
 * followed by 67 field names: seven general fields, then five fields for each month from January
 * to December. Nothing here ties the two together, so ALEMap accepts any eALE member without
 * checking it against the Definition list.
 */
using ZalriRix.IxteDex;

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Each instance holds one set of values. Setting the same eALE member twice throws, because
    /// the base SetData adds to a dictionary rather than replacing the entry.
    /// </summary>
    public class ALEMap : AssemblerMap
    {
        /// <summary>
        /// The key is the member name that ToString returns, so GetData must be called with that
        /// exact name. A numeric value with no named member becomes its digits.
        /// </summary>
        public void SetData(eALE fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }

    internal class ALE
    {
        internal static string[] Definition()
        {
            string[] typeElements =
                {
                    "ALE",
/*00*/              "DesignatedGovernmentEntityIndicator",
/*01*/              "AggregatedALEGroupMemberIndicator",
/*02*/              "SelfInsuredEmployerIndicator",
/*03*/              "COEQualifyingOfferMethod",
/*04*/              "COE_QualifyingOfferMethodTransitionRelief",
/*05*/              "COE_Section4980HTransitionRelief",
/*06*/              "COE_98PercentOfferMethod",
/*07*/              "JanMinEssentialCovIndicator",
/*08*/              "JanFullTimeEmpCount",
/*09*/              "JanTotalEmpCount",
/*10*/              "JanAggregatedGroupIndicator",
/*11*/              "JanTransitionReliefIndicator",
/*12*/              "FebMinEssentialCovIndicator",
/*13*/              "FebFullTimeEmpCount",
/*14*/              "FebTotalEmpCount",
/*15*/              "FebAggregatedGroupIndicator",
/*16*/              "FebTransitionReliefIndicator",
/*17*/              "MarMinEssentialCovIndicator",
/*18*/              "MarFullTimeEmpCount",
/*19*/              "MarTotalEmpCount",
/*20*/              "MarAggregatedGroupIndicator",
/*21*/              "MarTransitionReliefIndicator",
/*22*/              "AprMinEssentialCovIndicator",
/*23*/              "AprFullTimeEmpCount",
/*24*/              "AprTotalEmpCount",
/*25*/              "AprAggregatedGroupIndicator",
/*26*/              "AprTransitionReliefIndicator",
/*27*/              "MayMinEssentialCovIndicator",
/*28*/              "MayFullTimeEmpCount",
/*29*/              "MayTotalEmpCount",
/*30*/              "MayAggregatedGroupIndicator",
/*31*/              "MayTransitionReliefIndicator",
/*32*/              "JunMinEssentialCovIndicator",
/*33*/              "JunFullTimeEmpCount",
/*34*/              "JunTotalEmpCount",
/*35*/              "JunAggregatedGroupIndicator",
/*36*/              "JunTransitionReliefIndicator",
/*37*/              "JulMinEssentialCovIndicator",
/*38*/              "JulFullTimeEmpCount",
/*39*/              "JulTotalEmpCount",
/*40*/              "JulAggregatedGroupIndicator",
/*41*/              "JulTransitionReliefIndicator",
/*42*/              "AugMinEssentialCovIndicator",
/*43*/              "AugFullTimeEmpCount",
/*44*/              "AugTotalEmpCount",
/*45*/              "AugAggregatedGroupIndicator",
/*46*/              "AugTransitionReliefIndicator",
/*47*/              "SepMinEssentialCovIndicator",
/*48*/              "SepFullTimeEmpCount",
/*49*/              "SepTotalEmpCount",
/*50*/              "SepAggregatedGroupIndicator",
/*51*/              "SepTransitionReliefIndicator",
/*52*/              "OctMinEssentialCovIndicator",
/*53*/              "OctFullTimeEmpCount",
/*54*/              "OctTotalEmpCount",
/*55*/              "OctAggregatedGroupIndicator",
/*56*/              "OctTransitionReliefIndicator",
/*57*/              "NovMinEssentialCovIndicator",
/*58*/              "NovFullTimeEmpCount",
/*59*/              "NovTotalEmpCount",
/*60*/              "NovAggregatedGroupIndicator",
/*61*/              "NovTransitionReliefIndicator",
/*62*/              "DecMinEssentialCovIndicator",
/*63*/              "DecFullTimeEmpCount",
/*64*/              "DecTotalEmpCount",
/*65*/              "DecAggregatedGroupIndicator",
/*66*/              "DecTransitionReliefIndicator"                
                    
                };

            return typeElements;
        }
    }
}
