using BeldeRen;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;

namespace SyraTia.P1Calculator2018
{
    /// <summary>
    /// Calculator for part 1 (balances, final and primary energy) of DIN V 18599:2018. It balances
    /// as the base calculator does, the heat of a CHP unit on a source of its own factor.
    /// </summary>
    public class P1Calc2018 : DIN18599P1Calculator.P1Calculator
    {
        public P1Calc2018(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces)
            : base(pAdditionalInterfaces, pCalculatorsInterfaces)
        {
        }

        /// <summary>
        /// A CHP whose electricity is not counted in part 1 (P9Calc2018: not asked for, or GEG)
        /// gives its heat as fQ_h_f with its own primary energy factor ff_p, the fuel and the
        /// electricity credit in it: that heat is booked on an on-site source of that factor.
        /// </summary>
        protected internal override string GetEnergySourceForGenerator(P58HeatGeneratorComponent gen, DIN18599Building pBuilding)
        {
            P9CombinedHeatPowerGeneration lCHP = gen as P9CombinedHeatPowerGeneration;
            if (lCHP == null || lCHP.bAccountElectricalEnergyCHPInP1 && pBuilding.ResultsGEG20 == null)
            {
                return gen.strEnergySource;
            }
            P1EnergySource lSource = pBuilding.GetEnergySource("CoGen_" + gen.strObjectID)
                ?? pBuilding.NewEnergySource("CoGen_" + gen.strObjectID, "Primärenergiefaktor " + gen.strName, CategoryEnergySource.NotRenewable, TypeOfEnergySource.productionOnSite, lCHP.ff_p, lCHP.ff_p, 1);
            lSource.ff_p_notRenewable = lSource.ff_p_total = lCHP.ff_p;
            return lSource.strObjectID;
        }
    }
}
