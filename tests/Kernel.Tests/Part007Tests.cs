using System;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P6ResidentialVentilation;
using Xunit;

namespace Kernel.Tests
{
    /// <summary>
    /// The jobs of KernelNavigator2018 (DIN V 18599:2018) on a house built through the data model,
    /// and the 2018 rules they rest on.
    /// </summary>
    public class Part007Tests
    {
        // A detached house: one heated residential zone with walls, roof and a floor on the ground.
        private static DIN18599Building House(KernelNavigator2018 pKernel, float pWallU)
        {
            DIN18599Building b = pKernel.NewBuilding("EFH", "Einfamilienhaus");
            P10UserProfile p = new P10UserProfile { strObjectID = "Residential", strName = "Wohnen", bIsNonResidential = false };
            p.fd_nutz_a = 365; p.ft_nutz_d = 24; p.fd_op_a = 365; p.ft_h_op_d = 17; p.ft_v_op_d = 24;
            p.ftheta_i_h_setpoint = 20; p.ftheta_i_h_min = 20; p.ftheta_i_c_setpoint = 25; p.fdelta_theta_i_NA = 4;
            p.fq_I_p = 45; p.fq_w_b = 12; p.fn_nutz = 0.5f;
            b.AddUserProfile(p);
            P0Zone z = new P0Zone { strObjectID = "Z1", strName = "Wohnen", Building = b };
            z.BoundaryCondition.strUserProfileID = p.strObjectID;
            z.Geometry.fA_NGF = 150; z.Geometry.fV_design = 375; z.Geometry.fh_G = 2.5f; z.Geometry.sn_G = 2; z.Geometry.fV_e = 560;
            z.enumConditioningByStaticSystems = 1;
            z.ZoneVentilation.enumAirTightness = 2;
            b.Zones[z.strObjectID] = z;
            AddElement(z, "AW_S", 45, pWallU, P0Enums.Orientations.south, 90, P2Enums.AdjacentTo.Outside);
            AddElement(z, "AW_N", 45, pWallU, P0Enums.Orientations.north, 90, P2Enums.AdjacentTo.Outside);
            AddElement(z, "DA", 95, 0.2f, P0Enums.Orientations.south, 45, P2Enums.AdjacentTo.Outside);
            AddElement(z, "BO", 80, 0.35f, P0Enums.Orientations.horizontal, 0, P2Enums.AdjacentTo.Ground);
            return b;
        }

        private static P0ConstructionElement AddElement(P0Zone z, string pID, float pA, float pU, P0Enums.Orientations pOrientation, float pIncline, P2Enums.AdjacentTo pAdjacent)
        {
            P0ConstructionElement ce = new P0ConstructionElement { strObjectID = pID, strName = pID, fA = pA, fU_design = pU };
            ce.strAdjacentZoneID1 = z.strObjectID;
            ce.enumAdjacentTo = (short)pAdjacent;
            ce.enumOrientation = (short)pOrientation;
            ce.fIncline = pIncline;
            ce.enumIncline = pIncline >= 90 ? 4 : pIncline >= 45 ? 2 : 0;
            if (pAdjacent == P2Enums.AdjacentTo.Ground)
            {
                ce.DIN13370Ground.fP = 36;
                ce.DIN13370Ground.fw = 0.3f;
            }
            z.ConstructionElements[ce.strObjectID] = ce;
            return ce;
        }

        // A residential ventilation unit with heat recovery that supplies the zone through its air
        // circuit, and the zone's ventilation domain.
        private static P6RVSystemUnit AddVentilation(DIN18599Building b, P0Zone z)
        {
            P6RVSystemUnit lUnit = b.NewUnitRV("RV", "Lüftungsgerät");
            lUnit.bRVHeatExchanger = true;
            lUnit.feta_WRG = 0;
            P6HeatAirCircuit lCircuit = b.NewCircuitHeatAirRV("RV_Circuit", "Luftkreis");
            b.UnitCircuitInterrelation.AddRelation(lUnit.strObjectID, lCircuit.strObjectID);
            P6HeatAirEmissionComponent lEmission = lCircuit.NewEmissionHeatAir("RV_Emission", "Zuluft");
            lEmission.LinkZone(z.strObjectID);
            lEmission.strEmissionID = b.NewEmissionHeatAirRV("RV_EmissionType", "Zuluftauslass").strObjectID;
            P6RVDomain lDomain = z.ZoneVentilation.AddDomainForMechanicalVentilationForResidentialZone("RV_Domain", "Lüftungsbereich");
            lDomain.fn_mech_ZUL_design = 0.4f;
            lDomain.fn_mech_ABL_design = 0.45f;
            lEmission.strLinkedRVDomain = lDomain.strObjectID;
            return lUnit;
        }

        private static float NetHeatingEnergy(DIN18599Building b)
        {
            return b.ResultsParameterBuilding.StatusOfCalculation.fQ_h_b_stepwise[0];
        }

        private static bool HasEvent(EventHandling pEvents, string pResourceID, int pCode)
        {
            for (short i = 0; i < pEvents.sNumErrors + pEvents.sNumWarnings; i++)
            {
                DIN18599Event e = pEvents.GetEvent(i);
                if (e.strResourceID == pResourceID && e.iCode == pCode)
                {
                    return true;
                }
            }
            return false;
        }

        #region Jobs

        [Fact]
        public void CalculateForDIN18599Ver2018_CalculatesTheBuildingFromItsEnvelope()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building lGood = House(k, 0.28f);
            DIN18599Building lPoor = House(k, 1.2f);
            k.CalculateForDIN18599Ver2018(lGood);
            k.CalculateForDIN18599Ver2018(lPoor);

            Assert.Equal("DINV18599Ver2018", lGood.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
            Assert.True(NetHeatingEnergy(lGood) > 1000f);
            Assert.True(NetHeatingEnergy(lPoor) > NetHeatingEnergy(lGood) + 1000f);
        }

        [Fact]
        public void CalculateForDIN18599Ver2018_WithoutBuilding_ReturnsMinusOneAndRaisesError21()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            Assert.Equal(-1, k.CalculateForDIN18599Ver2018(null));
            Assert.True(HasEvent(k.GetEventHandling(), "P1_Navigator_Error_0001", 21));
        }

        [Fact]
        public void TransferVentilationFromVersion4_TakesTheCalculatedVentilationIntoTheInputs()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = House(k, 0.28f);
            P0Zone z = b.GetZone("Z1");
            P6RVSystemUnit lUnit = AddVentilation(b, z);

            Assert.True(k.TransferVentilationFromVersion4(b));

            P6RVDomain lDomain = z.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones[0];
            Assert.Equal(lDomain.ResultsParameterRVDomain.fn_mech_ZUL, lDomain.fn_mech_ZUL_design);
            Assert.Equal(lDomain.ResultsParameterRVDomain.fn_mech_ABL, lDomain.fn_mech_ABL_design);
            // the unit's heat recovery efficiency was not given; the calculation's standard value is
            // now the unit's input
            Assert.True(lUnit.feta_WRG > 0f);
            Assert.Equal(lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WRG, lUnit.feta_WRG);
            Assert.Equal(lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WUET_mth[0], lUnit.feta_WUET_mth[0]);
        }

        [Fact]
        public void SetMaxNumberIterations_LimitsTheIterationsOfTheNextCalculation()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = House(k, 0.28f);
            k.CalculateForDIN18599Ver2018(b);
            Assert.True(b.ResultsParameterBuilding.StatusOfCalculation.fQ_h_b_stepwise[1] > 0f);

            k.SetMaxNumberIterations(1);
            DIN18599Building lOnce = House(k, 0.28f);
            k.CalculateForDIN18599Ver2018(lOnce);
            Assert.True(NetHeatingEnergy(lOnce) > 0f);
            Assert.Equal(0f, lOnce.ResultsParameterBuilding.StatusOfCalculation.fQ_h_b_stepwise[1]);
        }

        [Fact]
        public void CalculateHeatTransferToGroundDIN13370_SetsTheCouplingOfTheFloorOnTheGround()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = House(k, 0.28f);
            P0ConstructionElement lFloor = b.GetZone("Z1").ConstructionElements["BO"];

            Assert.Equal(1, k.CalculateHeatTransferToGroundDIN13370(b));
            float lL_s = lFloor.HeatTransferToGroundProperty.fL_s;
            Assert.True(lL_s > 0f && lL_s < lFloor.fA * lFloor.fU_design);
            Assert.Equal(0f, b.GetZone("Z1").ConstructionElements["AW_S"].HeatTransferToGroundProperty.fL_s);

            lFloor.DIN13370Ground.fP = 20;
            k.CalculateHeatTransferToGroundDIN13370(b);
            Assert.True(lFloor.HeatTransferToGroundProperty.fL_s < lL_s);
        }

        [Fact]
        public void DistributeConstructionElementsFromBuildingToZones_GivesEveryZoneItsShare()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = House(k, 0.28f);
            P0Zone z2 = new P0Zone { strObjectID = "Z2", strName = "Keller", Building = b };
            z2.Geometry.fA_NGF = 50;
            b.Zones[z2.strObjectID] = z2;
            P0ConstructionElement lWall = new P0ConstructionElement { strObjectID = "AW_E", strName = "Ost", fA = 40, fU_design = 0.3f };
            lWall.FenestrationSystems.Add(new P0FenestrationSystem { strObjectID = "FE_E", fA = 8 });
            b.SimplifiedGeometryAssigningFromBuilding.ConstructionElements[lWall.strObjectID] = lWall;

            k.DistributeConstructionElementsFromBuildingToZones(b);

            P0ConstructionElement lShare1 = b.GetZone("Z1").ConstructionElements["AW_E_Z1"];
            P0ConstructionElement lShare2 = z2.ConstructionElements["AW_E_Z2"];
            Assert.Equal(30f, lShare1.fA, 3);
            Assert.Equal(10f, lShare2.fA, 3);
            Assert.Equal("Z2", lShare2.strAdjacentZoneID1);
            Assert.Equal(2f, ((P0FenestrationSystem)lShare2.FenestrationSystems[0]).fA, 3);
            Assert.Equal(0, k.GetEventHandling().sNumErrors);
        }

        [Fact]
        public void NewBuilding_IsBoundToTheKernel()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = k.NewBuilding("B1", "Haus");
            Assert.Equal("B1", b.strObjectID);
            Assert.Equal("Haus", b.strName);
            Assert.Same(k.GetAdditionalInterfaces(), b.AdditionalInterfaces);
            Assert.Same(k.GetAdditionalInterfaces(), k.NewBuilding().AdditionalInterfaces);
        }

        [Fact]
        public void UpdateDataBaseAndReferences_BindsABuildingOfAnotherKernelToThe2018Database()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            KernelNavigator k2007 = new KernelNavigator();
            DIN18599Building b = k2007.NewBuilding("B1", "Haus");
            Assert.NotSame(k.GetAdditionalInterfaces(), b.AdditionalInterfaces);

            k.UpdateDataBaseAndReferences(b);

            Assert.Same(k.GetAdditionalInterfaces(), b.AdditionalInterfaces);
            Assert.Equal(k.GetMethodParameters().CurrentlySelectedDataTablesAndStructures.strDatabaseID,
                b.AdditionalInterfaces.theMethodParameters.CurrentlySelectedDataTablesAndStructures.strDatabaseID);
        }

        #endregion

        #region 2018 rules

        [Fact]
        public void ConstructionElementCheck_AnInternalElementWithoutItsNeighbourZoneCountsAsExterior()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = House(k, 0.28f);
            P0ConstructionElement lWall = AddElement(b.GetZone("Z1"), "IW", 20, 0.5f, P0Enums.Orientations.eastern, 90, P2Enums.AdjacentTo.AnotherZone);
            lWall.strAdjacentZoneID2 = "Z9";

            k.CalculateForDIN18599Ver2018(b);

            Assert.True(HasEvent(k.GetEventHandling(), "P2_Calculator_Warning_0024", P2Enums.DIN18599EventSeverity.PRIOR_WARNING));
            Assert.Equal(P2Enums.AdjacentTo.Outside, lWall.GetResultsForCe("Z1").enAdjacentToCaseHeating);
            Assert.True(lWall.ResultsParameter.bHasSolarGains);
        }

        [Fact]
        public void ConstructionElementCheck_TheFxTypeDecidesTheHeatExchangeCase()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = House(k, 0.28f);
            P0Zone z = b.GetZone("Z1");
            P0ConstructionElement lToNeighbour = AddElement(z, "AW_NB", 20, 0.5f, P0Enums.Orientations.eastern, 90, P2Enums.AdjacentTo.Outside);
            lToNeighbour.Fx.bCalculateCaseHeatingWithFx = true;
            lToNeighbour.Fx.enumConstructionElementType = (short)enumBBEnum.WandzuNebengebaeude;
            P0ConstructionElement lCellarWall = AddElement(z, "KW", 20, 0.5f, P0Enums.Orientations.western, 90, P2Enums.AdjacentTo.Ground);
            lCellarWall.Fx.bCalculateCaseHeatingWithFx = true;
            lCellarWall.Fx.enumConstructionElementType = (short)enumBBEnum.KellerwandGegenErdreich;

            k.CalculateForDIN18599Ver2018(b);

            // a wall to an annex borders an unconditioned space that the sun reaches
            Assert.Equal(P2Enums.AdjacentTo.Unconditioned, lToNeighbour.GetResultsForCe("Z1").enAdjacentToCaseHeating);
            Assert.True(lToNeighbour.ResultsParameter.bHasSolarGains);
            // a cellar wall on the ground is calculated with U and A, not with the ground coupling
            Assert.Equal(P2Enums.AdjacentTo.Ground, lCellarWall.GetResultsForCe("Z1").enAdjacentToCaseHeating);
            Assert.False(lCellarWall.GetResultsForCe("Z1").bUseValueOfDIN13370);
        }

        [Fact]
        public void Ventilation_DesignAirTightnessOfASmallBuildingNeedsTheEnteredN50()
        {
            KernelNavigator2018 k = new KernelNavigator2018();
            DIN18599Building b = House(k, 0.28f);
            P0Zone z = b.GetZone("Z1");
            z.ZoneVentilation.enumAirTightness = P2EnumAirTightness.Design;
            z.ZoneVentilation.fn_50_design = 1.5f;
            k.CalculateForDIN18599Ver2018(b);
            Assert.Equal(1.5f, z.ResultsParameterZone.fn_50);
            Assert.False(HasEvent(k.GetEventHandling(), "P2_Calculator_Error_0010", 25));

            DIN18599Building lWithout = House(k, 0.28f);
            lWithout.GetZone("Z1").ZoneVentilation.enumAirTightness = P2EnumAirTightness.Design;
            k.CalculateForDIN18599Ver2018(lWithout);
            Assert.True(HasEvent(k.GetEventHandling(), "P2_Calculator_Error_0010", 25));
        }

        #endregion
    }
}
