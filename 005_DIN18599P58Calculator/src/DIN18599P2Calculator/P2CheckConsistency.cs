/*
 * Checks a zone's construction elements and their fenestration systems, then fills their
 * heat-transfer and solar parameters. For heating and for cooling, it decides which side each
 * element borders and files the transmission coefficient into the matching slot of the element's
 * per-zone results. CheckConstructionElements_GetA_U_etc_18599 is the entry point. It runs the
 * full element check, then a window-only pass for daylight values, then sums element areas into
 * the zone and building totals. Each element's results are copied into a combined
 * element-and-window object before its windows add their shares, so an element must finish before
 * its windows. ResetResultsCE/ResetResultsFS create the result objects these steps write into, so
 * they must run first.
 */
using System;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;
using BeldeRen.DIN13370Calculator;
using P0GeneralModel = DIN18599DataModel.P0GeneralModel;
using P4Lighting = DIN18599DataModel.P4Lighting;
namespace DIN18599P2Calculator
{
	/// <summary>
	/// Stateless apart from the two collaborators held below; every method reads or writes results
	/// on the building, zone, element and window objects it is given.
	/// </summary>
	internal class P2CheckConsistency
	{
		/// <summary>
		/// Supplies the event sink (checked for null before every warning or error), the P2 method
		/// parameters used for GetFx, and the EnEV09 tables used for reference U, g and tau values.
		/// </summary>
		internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces;
		/// <summary>
		/// Ground-side calculator supplied by the caller and held for the lifetime of this checker.
		/// </summary>
		internal Calculator13370LowerCompletion theCalculator13370Ground;

		/// <summary>
		/// Only stores the two references; nothing is checked or computed here.
		/// </summary>
		internal P2CheckConsistency(BeldeRen.AdditionalInterfaces pAdditionalInterfaces, Calculator13370LowerCompletion pCalculator13370Ground)
		{
			theAdditionalInterfaces = pAdditionalInterfaces;
			theCalculator13370Ground = pCalculator13370Ground;
		}
		/// <summary>
		/// Replaces every result object of the element with a new instance. This discards the
		/// results of any earlier run before the check writes new ones. Its windows are reset
		/// through ResetResultsFS.
		/// </summary>
		public virtual void ResetResultsCE(P0ConstructionElement pCE)
		{
			pCE.ResultsParameter = new P2ResultsParameterConstructionElement();

			pCE.ResultsCe_Zone1 = new P2ResultsTransmissionAndSolar();
			pCE.ResultsCe_Zone2 = new P2ResultsTransmissionAndSolar();
			pCE.ResultsCeFs_Zone1 = new P2ResultsTransmissionAndSolar();
			pCE.ResultsCeFs_Zone2 = new P2ResultsTransmissionAndSolar();

			// Tags each side's result object with the zone ID on that side, so the side-1 and
			// side-2 objects can be told apart when a zone later asks for its own results.
			pCE.ResultsCe_Zone1.strZoneID = pCE.strAdjacentZoneID1;
			pCE.ResultsCe_Zone2.strZoneID = pCE.strAdjacentZoneID2;

			pCE.ResultsCeFs_Zone1.strZoneID = pCE.strAdjacentZoneID1;
			pCE.ResultsCeFs_Zone2.strZoneID = pCE.strAdjacentZoneID2;

			// Windows are reset together with their parent so that element and window results
			// always start from the same state.
			foreach (P0FenestrationSystem F in pCE.FenestrationSystems)
			{
				ResetResultsFS(F);
			}
		}
		/// <summary>
		/// Requires pFS.ContainedIn to be set, because the zone IDs for both sides are taken from
		/// the containing element rather than from the window itself.
		/// </summary>
		public virtual void ResetResultsFS(P0FenestrationSystem pFS)
		{
			pFS.ResultsParameter = new P2ResultsParameterFenestrationSystem();
			pFS.ResultsFs_Zone1 = new P2ResultsTransmissionAndSolar();
			pFS.ResultsFs_Zone2 = new P2ResultsTransmissionAndSolar();

			// Window results carry the same zone IDs as the parent element, matching the
			// element-side objects they are later added into.
			pFS.ResultsFs_Zone1.strZoneID = pFS.ContainedIn.strAdjacentZoneID1;
			pFS.ResultsFs_Zone2.strZoneID = pFS.ContainedIn.strAdjacentZoneID2;

		}
		/// <summary>
		/// Runs the per-zone sequence: full element checks, then two lighting-only window passes,
		/// then area summation, then the thermal-bridge hook. The area sum must follow the element
		/// checks, because it reads fA_tot, which the window checks enlarge by each window's area.
		/// </summary>
		protected internal virtual void CheckConstructionElements_GetA_U_etc_18599(DIN18599Building pBuilding, P0Zone pZone, bool WithOverrulingForKfW)
		{
			// Variables.
			float fF_v_UP = (float) 0.9;

			// USER-PROFILE --> F_v
			if (!(pZone.BoundaryCondition.UserProfile == null))
				fF_v_UP = pZone.BoundaryCondition.UserProfile.fF_v;

			// Go through all Construction Elements and check / get values.
			foreach ( P0ConstructionElement ConstEle in pZone.ConstructionElements.Values)
				CheckConstructionElementAndItsFenestrationSystemsAndGetA_U_etc_18599(pBuilding, pZone, ConstEle, fF_v_UP, WithOverrulingForKfW);

			// 2019-09-25: 17.2 Für Beleuchtungs-Zonen muss die Überprüfung nochmal gemacht werden, weil der akutelle Beleuchtungs-Zonen-Setpoint benötigt wird, welcher durch das vorherige Vornehmen der BBs schon angepasst wird.
			foreach ( P0ConstructionElement ConstEle in pZone.ConstructionElements.Values)
				CheckConsistencyCEForLightingOnly(pBuilding, pZone, ConstEle, fF_v_UP);
			// Lighting domains can list elements of their own, so their windows also get the
			// lighting-only pass, using the same F_v from the zone's user profile.
			foreach ( P4Lighting.P4LightingDomain P4LighD in pZone.LightingDomains.Values)
			{
				foreach ( P0ConstructionElement ConstEle in P4LighD.ConstructionElements)
					CheckConsistencyCEForLightingOnly(pBuilding, pZone, ConstEle, fF_v_UP);
			}

			// Sum up H_T on the different sides (18599-4, 6.3.5).
			GetHeatTransferringArea(pBuilding, pZone);

			// Add the thermal bridges to the results.
			GetThermalBrigdesForHeatTransferringArea(pBuilding, pZone);
		}
		/// <summary>
		/// Fills the element's results for one zone in twelve numbered steps: classify the heating
		/// side, apply Fx overrides, classify the cooling side, then get U and solar values, Fx and
		/// the thermal bridges, and file H_T into heating and cooling slots. It then copies those
		/// results to the combined element-and-window object and checks each window. It returns
		/// early, and checks no windows, when both cases are Neither or when ground data is
		/// missing.
		/// </summary>
		protected internal virtual void CheckConstructionElementAndItsFenestrationSystemsAndGetA_U_etc_18599(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, float pF_v_UP, bool WithOverrulingForKfW)
		{
            // 1. Variables and pointers.
            P2ResultsParameterConstructionElement pResParamCE = pCE.ResultsParameter;
			// Per-zone results of the element alone, as opposed to pResParamCE, which holds
			// zone-independent parameters such as U, alpha and areas.
			P2ResultsTransmissionAndSolar Res1Ce = pCE.GetResultsForCe(((P0BaseClass)pZone).strObjectID);

			// Areas below 0.0001 m², including negative entries, are forced to 0 so they add
			// nothing to H_T or to area sums; for example, -3 becomes 0.
			if (pCE.fA < 0.0001f)
				pCE.fA = (float)0;
			// Set when the element borders outside, ground or an unheated zone, and used as the
			// gate for the Fx override in step 3.
			bool EeI_or_ENI = false;
			// Decides in step 6 whether the DIN 13370 ground property must be present.
			bool bHasHeatTransferToGround = false;
			bool bCheckCasesCoolingAsWell = false;
			// Innerhalb/Außerhalb After DIN4108
			bool isInsideC = false;

			// Both areas start as the element's own area. fA_tot later grows by each window's area
			// in CheckFenestrationSystemAndGetA_U_etc_18599, while fA_net stays the opaque part
			// used for H_T.
			pResParamCE.fA_tot = pResParamCE.fA_net = pCE.fA;

            // 2. Check and set results for case: Heating.
            P0Zone pAdjacentZone;
            // Each stored adjacency is mapped to a heating case. An adjacency value matching no
            // case leaves enAdjacentToCaseHeating as the reset object holds it.
            switch (pCE.enumAdjacentTo)
			{
                // Adjacent to another zone.
                case (short)AdjacentTo.AnotherZone:
					// Looks up the zone on the other side of the element as seen from the current
					// zone.
					pAdjacentZone = pCE.GetAdjacentZone(((P0BaseClass)pZone).strObjectID);
					// A missing neighbour zone is warned about and then treated like an outside
					// wall, with solar gains, so the element is not dropped.
					if (pAdjacentZone == null)
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0024");
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Outside;
						pResParamCE.bHasSolarGains = true;
						EeI_or_ENI = true;
					}
					else
					{
						//Zone wird nicht beheizt, benachbarte Zone auch nicht

						if((!pZone.ResultsParameterZone.IsHeated) && (!pAdjacentZone.ResultsParameterZone.IsHeated))
							Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Neither;
						else
						{
							// Zone wird beheizt, benachbarte Zone auch.

							if(pZone.ResultsParameterZone.IsHeated && pAdjacentZone.ResultsParameterZone.IsHeated)
							{
                                // 1. Get id zone pair.
                                // 2. If there is a heat transfer for the pair, select the construction element: e.g. Needed for an apartment with two zones and an inner construction wall -> zone pair full.
                                if (pBuilding.ZoneInterrelation.GetConsiderHeatTransferHeating(((P0BaseClass)pZone).strObjectID, ((P0BaseClass)pAdjacentZone).strObjectID))
                                    Res1Ce.enAdjacentToCaseHeating = AdjacentTo.AnotherZone;
                                else
                                    Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Neither;
							}
							else
							{
								// Eine ist beheizt, die andere nicht

								Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Unheated;
								// When the neighbour is neither heated nor cooled, solar gains
								// apply unless it is an internal unconditioned zone. In every
								// other mixed case bHasSolarGains keeps the value it had.
								if(pAdjacentZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
									pResParamCE.bHasSolarGains = pAdjacentZone.enumTypeUnconditionedZone != (short)UnconditionedType.UnconditionedInside;
								// Marks this mixed case as a boundary to unheated space, so the Fx
								// override in step 3 may apply.
								EeI_or_ENI = true;
							}
						}
					}
					break;
                    
                // Adjacent to outside.
                case (short)AdjacentTo.Outside:
					// Outside elements always receive solar gains.
					Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Outside;
					pResParamCE.bHasSolarGains = true;
					EeI_or_ENI = true;
					break;
                    
                // Adjacent to ground.
                case (short)AdjacentTo.Ground:
					// Ground elements get no solar gains and are flagged to take their H_T from
					// the DIN 13370 ground value in step 12.
					Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Ground;
					pResParamCE.bHasSolarGains = false;
					EeI_or_ENI = true;
					bHasHeatTransferToGround = true;
					Res1Ce.bUseValueOfDIN13370 = true;
					break;

				// Neither means no heat transfer for heating; if cooling also ends as Neither,
				// step 6 skips the element.
				case (short)AdjacentTo.Neither:
					Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Neither;
					break;
			}

            // 3. Check and set results for Heating.
            if(EeI_or_ENI && (pZone.ResultsParameterZone.IsHeated) && (pCE.Fx.bCalculateCaseHeatingWithFx))
			{
				// Runs only for boundaries to outside, ground or unheated space, in a heated zone,
				// when the element asks for Fx. The Fx element type then overrides the adjacency
				// case and solar gains chosen above.
				Res1Ce.bCalculateWithFXCaseHeating = true;
                // Set default adjacent to and solar gains as before.
				switch(pCE.Fx.enumConstructionElementType)
				{
					// An internal ceiling is warned about and then handled like an outside element
					// with solar gains.
					case (short)P0GeneralModel.Fx.ConstructionElementsType.InternalCeiling: 
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0017");
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Outside;
						pResParamCE.bHasSolarGains = true;
						break;
					// Walls and roofs under Fx become outside elements with solar gains.
					case (short)P0GeneralModel.Fx.ConstructionElementsType.Wall:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.Roof: 
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Outside;
						pResParamCE.bHasSolarGains = true;
						break;
					// These floor and space types count as unheated without solar gains.
					case (short)P0GeneralModel.Fx.ConstructionElementsType.FloorGarage:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.FloorSpace:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.ExteriorWallSpace:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.Floor30cmEarth:		 
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Unheated;
						pResParamCE.bHasSolarGains = false;
						break;
					// These types face unheated space but keep solar gains.
					case (short)P0GeneralModel.Fx.ConstructionElementsType.FloorGarageToOutside:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.ExteriorWall:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.ExteriorDoor:		   
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Unheated;
						pResParamCE.bHasSolarGains = true;
						break;
					// These types are filed in the ground slot, yet bUseValueOfDIN13370 is
					// cleared, so their H_T comes from A·U plus bridges rather than from the
					// ground calculation.
					case (short)P0GeneralModel.Fx.ConstructionElementsType.Ceiling1mRockWool: 
					case (short)P0GeneralModel.Fx.ConstructionElementsType.CeilingRoofUpstairs:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.OuterCeiling:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.BasementCeilingInfrequentlyHeated: 
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Ground;
						pResParamCE.bHasSolarGains = false;
						bHasHeatTransferToGround = false;
						Res1Ce.bUseValueOfDIN13370 = false;
						break;
					// Same outcome as the group above: ground slot, no solar gains, no DIN 13370
					// value.
					case (short)P0GeneralModel.Fx.ConstructionElementsType.UnheatedAtticRoof:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.UnheatedAtticCeiling:
					case (short)P0GeneralModel.Fx.ConstructionElementsType.BasementWallInfrequentlyHeated: 
					case (short)P0GeneralModel.Fx.ConstructionElementsType.BasementFloorInfrequentlyHeated: 
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Ground;
						pResParamCE.bHasSolarGains = false;
						bHasHeatTransferToGround = false;
						Res1Ce.bUseValueOfDIN13370 = false;
						break;
					// A basement wall next to a corridor counts as unheated. It also drops the
					// ground flags, so no DIN 13370 property is required in step 6.
					case (short)P0GeneralModel.Fx.ConstructionElementsType.BasementWallAdjacentToCorridor: 
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Unheated;
						bHasHeatTransferToGround = false;
						Res1Ce.bUseValueOfDIN13370 = false;
						pResParamCE.bHasSolarGains = false;
						break;
					// Basement floor: ground slot, with H_T computed from A·U and bridges.
					case (short)P0GeneralModel.Fx.ConstructionElementsType.BasementFloor:
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Ground;
						bHasHeatTransferToGround = false;
						Res1Ce.bUseValueOfDIN13370 = false;
						pResParamCE.bHasSolarGains = false;
						break;
					// Basement wall: handled the same way as the basement floor.
					case (short)P0GeneralModel.Fx.ConstructionElementsType.BasementWall:  
						Res1Ce.enAdjacentToCaseHeating = AdjacentTo.Ground;
						bHasHeatTransferToGround = false;
						Res1Ce.bUseValueOfDIN13370 = false;
						pResParamCE.bHasSolarGains = false;
						break;
				}
				// Fixes Fx at 1 for internal ceilings after the adjacency override.
				if(pCE.Fx.enumConstructionElementType == (short)P0GeneralModel.Fx.ConstructionElementsType.InternalCeiling)
					pResParamCE.fFx = 1.0F;
			}

            // 4. Check and set values for case: Cooling.
            if (pBuilding.ResultsParameterBuilding.NumberOfZonesCooled > 0)
			{
				// For a cooled zone, isInsideC stays false, so step 5 classifies the cooling case
				// for every element.
				if (pZone.ResultsParameterZone.IsCooled)
					// Zone wird gekühlt.
					bCheckCasesCoolingAsWell = false;
				else
				{
					// Zone wird nicht gekühlt.
					bool bCalcUnconditionedZones = false;
					// Uncooled zones are only considered for cooling when their unconditioned
					// temperature series exists and the zone is flagged for the uncooled-zone
					// calculation.
					if(pZone.P2Results.Theta_u_c != null)
					{
						if(pZone.ResultsParameterZone.IsConsideredForCalculationUncooledZones == true)
							bCalcUnconditionedZones = true;
					}
					// In that case, meeting the DIN 4108-2 summer protection sets isInsideC true,
					// which skips the cooling classification in step 5. Not meeting it leaves
					// isInsideC false, so step 5 runs.
					if(bCalcUnconditionedZones)
					{
						// Den sommerlichen Wärmeschutz berücksichtigen: Schreiben Sie Zone "isInsideC = True", wenn nach DIN4108-2 besteht. Ist die Zone eher außenliegend, dann muss bei allen Bauteilen die zu Außenluft angrenzen, das Szenarium für alle Bauteile
						// als "außenliegend" bezeichnet werden. Besteht die Zone nach DIN4108 NICHT, dann ist die Zone als innenliegend zu behandeln, dann müssen alle Bauteile bei der Berechnung mit
						// Szeanrium "innenliegend" vorgenommen werden.
						if(pZone.bSummerlyHeatProtectionAccordingDIN4108_2Fullfilled)
							isInsideC = true;
						else
							isInsideC = false;
					}
					else
						// Die Berechnungszonen wird nicht gekühlt.
						isInsideC = true;
				}
			}
			else
				isInsideC = true;

            // 5. If summerly inside is not fulfilled.
            // If the fulfillment is not given for the zone, set the variable for each construction element -> cooled construction elements.
            if (!isInsideC)
			{
				// Mirrors the heating classification for cooling. When this block is skipped,
				// enAdjacentToCaseCooling keeps whatever the reset result object was created with.
				switch(pCE.enumAdjacentTo)
				{
						// Adjacent to another zone.
					case (short)AdjacentTo.AnotherZone:
						// Same neighbour lookup and fallback as in the heating case: a missing
						// zone is treated as outside.
						pAdjacentZone = pCE.GetAdjacentZone(((P0BaseClass)pZone).strObjectID);
						if(pAdjacentZone == null)
						{
							if(theAdditionalInterfaces.theEvents != null)
								theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0024");
							Res1Ce.enAdjacentToCaseCooling = AdjacentTo.Outside;
						}
						else
						{
							// Two uncooled zones exchange nothing for cooling.
							if((!pZone.ResultsParameterZone.IsCooled) && (!pAdjacentZone.ResultsParameterZone.IsCooled))
								Res1Ce.enAdjacentToCaseCooling = AdjacentTo.Neither;
							else
							{
								// Two cooled zones count as zone-to-zone only if the building's
								// zone interrelation enables cooling transfer for this pair.
								if(pZone.ResultsParameterZone.IsCooled && pAdjacentZone.ResultsParameterZone.IsCooled)
								{
                                    // 1. Get zone pair if of adjacent and current zone.
                                    // 2. Two zones with zone pair.
                                    if (pBuilding.ZoneInterrelation.GetConsiderHeatTransferCooling(((P0BaseClass)pZone).strObjectID, ((P0BaseClass)pAdjacentZone).strObjectID))
										Res1Ce.enAdjacentToCaseCooling = AdjacentTo.AnotherZone;
									else
										Res1Ce.enAdjacentToCaseCooling = AdjacentTo.Neither;
								}
								else
								{
									// With exactly one zone cooled, the boundary is dropped when
									// the uncooled side meets DIN 4108-2. This is tested first for
									// the current zone, then for the neighbour; otherwise the
									// boundary counts as unheated.
									if ((!pZone.ResultsParameterZone.IsCooled) && (pZone.bSummerlyHeatProtectionAccordingDIN4108_2Fullfilled))
										Res1Ce.enAdjacentToCaseCooling = AdjacentTo.Neither;
									else
									{
										if ((!pAdjacentZone.ResultsParameterZone.IsCooled) && (pAdjacentZone.bSummerlyHeatProtectionAccordingDIN4108_2Fullfilled))
											Res1Ce.enAdjacentToCaseCooling = AdjacentTo.Neither;
										else
											Res1Ce.enAdjacentToCaseCooling = AdjacentTo.Unheated;
									}
								}
							}
						}
						break;

						// Adjacent to outside.
					case (short)AdjacentTo.Outside:
						// Outside and ground elements keep their physical side for cooling.
						Res1Ce.enAdjacentToCaseCooling = AdjacentTo.Outside;
						break;

						// Adjacent to ground.
					case (short)AdjacentTo.Ground:
						// Ground for cooling also needs the DIN 13370 property and uses its value,
						// as in the heating case.
						Res1Ce.enAdjacentToCaseCooling = AdjacentTo.Ground;
						bHasHeatTransferToGround = true;
						Res1Ce.bUseValueOfDIN13370 = true;
						break;

					case (short)AdjacentTo.Neither:
						Res1Ce.enAdjacentToCaseCooling = AdjacentTo.Neither;
						break;
				}
			}

            // 6. If Heating AND Cooling is neither -> go to next CE.
            if (Res1Ce.enAdjacentToCaseHeating == AdjacentTo.Neither && Res1Ce.enAdjacentToCaseCooling == AdjacentTo.Neither)
				return;

			// Daten.
			P2HeatTransmissionCoefficientDIN13370 HeatTransCoeffDIN13370 = null;
			// Ground elements from the plain adjacency switch, or from the cooling switch, must
			// have a DIN 13370 property. Fx ground types have cleared this flag.
			if(bHasHeatTransferToGround)
			{
				// If the property is missing, an error is raised and the element is skipped
				// entirely, including its windows.
				HeatTransCoeffDIN13370 = pCE.HeatTransferToGroundProperty;
				if(HeatTransCoeffDIN13370 == null)
				{
					if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pZone).strObjectID, ((P0BaseClass)pZone).strName, DIN18599EventSeverity.CALCULATION, "P2_Calculator_Error_0001", true);
					return;
				}
				// A near-zero ground coefficient only warns, and only when the element is not
				// marked as unnecessary to consider; the calculation continues.
				if(HeatTransCoeffDIN13370.fL_s < 0.0001f)
					if(!pCE.DIN13370Ground.bNotNecessaryToBeConsidered)
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pZone).strObjectID, ((P0BaseClass)pZone).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0001", "Bauteil: " + ((P0BaseClass)pCE).strName + " (" + ((P0BaseClass)pCE).strObjectID + ")");
			}

            // 7. Select thermal bridge and heat transfer coefficient calculation.
            switch (pCE.enumUseWhichHeatTransferCoefficient)
			{
				// Takes U and solar parameters from the assigned construction.
				case (short)UseWhichHeatTransferCoefficient.Values:
					GetCEValues_Construction(pBuilding, pZone, pCE, pF_v_UP, pResParamCE);
					break;
				// Takes U from the element's directly entered design value, with default solar
				// values.
				case (short)UseWhichHeatTransferCoefficient.DefaultForTypeOfConstructionElement:
					GetCEValues_Defaults(pBuilding, pZone, pCE, pF_v_UP, pResParamCE);
					break;
				// Reference method: a conditioned zone without an EnEV09 element type raises an
				// error, yet the code still continues to the branch below.
				case (short)UseWhichHeatTransferCoefficient.ProofEnEV:
					if(!pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
						if(pCE.enumEnEV09ConstructionElementType == (short)P0GeneralModel.EnEV09.ConstructionElementsType.None)
							if(theAdditionalInterfaces.theEvents != null)
								theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0065", true);
					// Lightweight exterior walls and roofs of classes A and B keep their
					// construction values; every other type takes the EnEV09 table values.
					if((pCE.enumEnEV09ConstructionElementType == (short)P0GeneralModel.EnEV09.ConstructionElementsType.ExteriorWallLightA) || (pCE.enumEnEV09ConstructionElementType == (short)P0GeneralModel.EnEV09.ConstructionElementsType.ExteriorWallLightB) || (pCE.enumEnEV09ConstructionElementType == (short)P0GeneralModel.EnEV09.ConstructionElementsType.RoofLightA) || (pCE.enumEnEV09ConstructionElementType == (short)P0GeneralModel.EnEV09.ConstructionElementsType.RoofLightB))
						// Der Nachweis ist mit U-Values zu führen.
						GetCEValues_Construction(pBuilding, pZone, pCE, pF_v_UP, pResParamCE);
					else
						// Wärmedurchgangskoeffizient muss nach EnEV2009 Tabelle 1 abgeleitet werden.
						GetCEValues_Reference(pBuilding, pZone, pCE, pF_v_UP, pResParamCE);
					break;
			}

            // 8. Calculate and set Fx factor.
            pResParamCE.fFx = theAdditionalInterfaces.theP2MethodParameters.GetFx(pBuilding, pCE, pCE.Fx.enumConstructionElementType, pCE.Fx.fB, pResParamCE.fU, ((P0BaseClass)pZone).strObjectID);

            // 9. Calculate H_T.
            Res1Ce.fH_T_net = pResParamCE.fA_net * pResParamCE.fU;

            // 10. Calculate and set additional heat loss through thermal bridges - H_T_wb (18599-2, 8.3.1.5).
            // Select type of heat loss through thermal bridges calculation.
            float fdelta_U_wb = pCE.fdelta_U_wb_calculated;
            // The element's own mode wins unless it is Inherited. In that case both the mode and
            // the calculated ΔU_wb come from the zone.
            short pEnum_UseWhichdeltaUwb = pCE.enumModeThermalBridge;
            if(pEnum_UseWhichdeltaUwb == (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.Inherited)
            {
                pEnum_UseWhichdeltaUwb = pZone.enumModeThermalBridge;
                fdelta_U_wb = pZone.fdelta_U_wb_calculated;
            }
            // The fixed modes set ΔU_wb to 0, 0.10, 0.15, 0.05 or 0.03 W/(m²K). For example, with
            // EnEVStandardDetails, A_net = 20 m² and U = 0.3: H_T_net = 6.0, H_T_wb = 1.0 and
            // H_T_tot = 7.0 W/K. A mode matching no case leaves fH_T_wb as the reset object holds
            // it.
            switch (pEnum_UseWhichdeltaUwb)
            {
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.NegligedThermalBridges:
					pResParamCE.fDeltaU_wb = 0.0f;
					Res1Ce.fH_T_wb = 0.0f;
                    break;
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.NegligedThermalBridgesPlus10perV2009:
					pResParamCE.fDeltaU_wb = 0.1f;
					Res1Ce.fH_T_wb = pResParamCE.fA_net * pResParamCE.fDeltaU_wb;
                    break;
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.NegligedThermalBridgesPlus15perV2009:
					pResParamCE.fDeltaU_wb = 0.15f;
					Res1Ce.fH_T_wb = pResParamCE.fA_net * pResParamCE.fDeltaU_wb;
                    break;
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.EnEVStandardDetails:
					pResParamCE.fDeltaU_wb = 0.05f;
					Res1Ce.fH_T_wb = pResParamCE.fA_net * pResParamCE.fDeltaU_wb;
                    break;
                // Uses the ΔU_wb calculated for the element, or for the zone when the mode was
                // inherited, instead of a fixed value.
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.ON6946Method:
					pResParamCE.fDeltaU_wb = fdelta_U_wb;
					Res1Ce.fH_T_wb = pResParamCE.fA_net * fdelta_U_wb;
                    break;
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.DIN4507RingmethodePassivhaus:
					pResParamCE.fDeltaU_wb = 0.03f;
					Res1Ce.fH_T_wb = pResParamCE.fA_net * pResParamCE.fDeltaU_wb;
                    break;
                // Linear bridges replace the area-based term: H_T_wb is the sum of length times ψ,
                // with ΔU_wb recorded as 0. For example, 10 m at 0.05 W/(mK) gives 0.5 W/K.
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.SelectLinearThermalBridgeDetails:
					pResParamCE.fDeltaU_wb = 0.0f;
					Res1Ce.fH_T_wb = 0.0f;
					// Without any linear bridges, a warning is raised and H_T_wb stays 0.
					if((pCE.LinearThermalBridges == null) || (pCE.LinearThermalBridges.Count < 1))
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID,((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0003");
					}
					else
					{
						foreach (P2LinearThermalBridge pLinearTB in pCE.LinearThermalBridges)
							Res1Ce.fH_T_wb += pLinearTB.fL * pLinearTB.fPhi;
					}
                    break;
            }

            // 11. Calculate H_T_tot.
            Res1Ce.fH_T_tot = Res1Ce.fH_T_net + Res1Ce.fH_T_wb;

            // 12. Transfer results.
            // case: Heating.
            switch(Res1Ce.enAdjacentToCaseHeating)
			{
				// Each heating case writes H_T_tot into exactly one slot: iz for zone-to-zone, D
				// for outside, iu for unheated, s for ground.
				case (AdjacentTo.AnotherZone):
					Res1Ce.Heating.fH_T_iz = Res1Ce.fH_T_tot;
					break;
				case (AdjacentTo.Outside):
					Res1Ce.Heating.fH_T_D = Res1Ce.fH_T_tot;
					break;
				case (AdjacentTo.Unheated):
					Res1Ce.Heating.fH_T_iu = Res1Ce.fH_T_tot;
					break;
				// Only for ground elements with the DIN 13370 flag: the ground value L_s replaces
				// H_T_tot, H_T_net and the ground slot. H_T_wb keeps its computed value.
				case (AdjacentTo.Ground):
					if(Res1Ce.bUseValueOfDIN13370)
						Res1Ce.fH_T_tot = Res1Ce.fH_T_net = Res1Ce.Heating.fH_T_s = pCE.GetHeatTransferToGround().fL_s;
					else
						Res1Ce.Heating.fH_T_s = Res1Ce.fH_T_tot;
					break;
				case (AdjacentTo.Neither):
					break;
			}
			// AddUp is called on the heating set once its single slot is filled.
			Res1Ce.Heating.AddUp();

			// case: Cooling.
			switch(Res1Ce.enAdjacentToCaseCooling)
			{
				// Cooling uses the same slot mapping as heating. It uses the H_T_tot left after
				// the heating step, which a DIN 13370 ground element has already replaced by L_s.
				case (AdjacentTo.AnotherZone):
					Res1Ce.Cooling.fH_T_iz = Res1Ce.fH_T_tot;
					break;
				case (AdjacentTo.Outside):
					Res1Ce.Cooling.fH_T_D = Res1Ce.fH_T_tot;
					break;
				case (AdjacentTo.Unheated):
					Res1Ce.Cooling.fH_T_iu = Res1Ce.fH_T_tot;
					break;
				case (AdjacentTo.Ground):
					if(Res1Ce.bUseValueOfDIN13370)
						Res1Ce.fH_T_tot = Res1Ce.fH_T_net = Res1Ce.Cooling.fH_T_s = pCE.GetHeatTransferToGround().fL_s;
					else
						Res1Ce.Cooling.fH_T_s = Res1Ce.fH_T_tot;
					break;
				case (AdjacentTo.Neither):
					break;
			}
			// AddUp for the cooling set, after its slot is filled.
			Res1Ce.Cooling.AddUp();

			// Equal results for CE and CeAndFs (also whole construction element was used to for the cutted fenestration system).
			TransferResultsFromCEToCeAndFS(Res1Ce, pCE.GetResultsForCeAndFs(((P0BaseClass)pZone).strObjectID));

			// Go through all fenestration systems.
			foreach (P0FenestrationSystem FS in pCE.FenestrationSystems)
				CheckFenestrationSystemAndGetA_U_etc_18599(pBuilding, pZone, pCE, FS, pF_v_UP);
		}
		/// <summary>
		/// Copies the element's cases, flags, slots and H_T totals into the combined object.
		/// Windows then add their shares to it, so this copy must come before the window loop;
		/// copying later would overwrite the window contributions.
		/// </summary>
		internal void TransferResultsFromCEToCeAndFS(P2ResultsTransmissionAndSolar pResCE, P2ResultsTransmissionAndSolar pResCeFs)
		{
			pResCeFs.enAdjacentToCaseHeating = pResCE.enAdjacentToCaseHeating;
			pResCeFs.bCalculateWithFXCaseHeating = pResCE.bCalculateWithFXCaseHeating;
			pResCeFs.enAdjacentToCaseCooling = pResCE.enAdjacentToCaseCooling;
			pResCeFs.bCalculateWithFXCaseCooling = pResCE.bCalculateWithFXCaseCooling;
			pResCeFs.bUseValueOfDIN13370 = pResCE.bUseValueOfDIN13370;

			// Heating and cooling slots are copied field by field, including fValue.
			pResCeFs.Heating.fValue = pResCE.Heating.fValue;
			pResCeFs.Heating.fH_T_D = pResCE.Heating.fH_T_D;
			pResCeFs.Heating.fH_T_iu = pResCE.Heating.fH_T_iu;
			pResCeFs.Heating.fH_T_iz = pResCE.Heating.fH_T_iz;
			pResCeFs.Heating.fH_T_s = pResCE.Heating.fH_T_s;

			pResCeFs.Cooling.fValue = pResCE.Cooling.fValue;
			pResCeFs.Cooling.fH_T_D = pResCE.Cooling.fH_T_D;
			pResCeFs.Cooling.fH_T_iu = pResCE.Cooling.fH_T_iu;
			pResCeFs.Cooling.fH_T_iz = pResCE.Cooling.fH_T_iz;
			pResCeFs.Cooling.fH_T_s = pResCE.Cooling.fH_T_s;

			// The totals start equal to the element's; each window check then adds its own
			// H_T_tot, H_T_net and H_T_wb.
			pResCeFs.fH_T_tot = pResCE.fH_T_tot;
			pResCeFs.fH_T_net = pResCE.fH_T_net;
			pResCeFs.fH_T_wb = pResCE.fH_T_wb;
		}
		/// <summary>
		/// Values method: U comes from the construction. Solar parameters are filled only when the
		/// element has solar gains.
		/// </summary>
		private void GetCEValues_Construction(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, float pF_v_UP, P2ResultsParameterConstructionElement pResParamCE)
		{
			// Without a construction, an error is raised and fU is left as it was, so the later
			// H_T products use that value.
			if(pCE.Construction == null)
			{
				if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0001", true);
				return;
			}
			pResParamCE.fU = pCE.Construction.fU;

			if(pResParamCE.bHasSolarGains)
			{
				// alpha follows the precedence set out in GetAlpha.
				pResParamCE.fAlpha = GetAlpha(pCE);
				// Transparent thermal insulation uses R_e, F_F, g_TI and F_w. Each missing value
				// warns and falls back to 0.04, 1.0, 0.35 or 0.9.
				if(pCE.Construction.bHasTransparentThermalInsulation)
				{
					if(pCE.Construction.fR_e > 0.0001f)
						pResParamCE.fR_e = pCE.Construction.fR_e;
					else
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "R_e");
						pResParamCE.fR_e = 0.04f;
					}
					if(pCE.Construction.fF_F > 0.0001f)
						pResParamCE.fF_F = pCE.Construction.fF_F;
					else
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "F_f");
						pResParamCE.fF_F = 1.0f;
					}
					if(pCE.Construction.fg_TI > 0.0001f)
						pResParamCE.fg_TI = pCE.Construction.fg_TI;
					else
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_TI");
						pResParamCE.fg_TI = 0.35f;
					}

					// When F_w is already part of g_TI, both F_w and alpha are set to 1, so
					// neither factor is applied a second time.
					if(pCE.Construction.bF_wAlreadyConsideredInG_TI)
					{
						pResParamCE.fF_w = 1.0f;
						pResParamCE.fAlpha = 1.0f;
					}
					else
					{
						if(pCE.Construction.fF_w > 0.0001f)
							pResParamCE.fF_w = pCE.Construction.fF_w;
						else
						{
							if(theAdditionalInterfaces.theEvents != null)
								theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_TI");
							pResParamCE.fF_w = 0.9f;
						}
					}
				}
				else
				{
					// An opaque surface without transparent insulation needs emissivity and R_se;
					// R_se falls back to 0.04 with a warning.
					pResParamCE.fepsilon = GetEpsilon(pCE);
					if(pCE.Construction.fR_se > 0.0001f)
						pResParamCE.fR_se = pCE.Construction.fR_se;
					else
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "R_se");
						pResParamCE.fR_se = 0.04f;
					}
				}
			}
		}
		/// <summary>
		/// Default method: U is the element's design value. alpha, epsilon and R_se = 0.04 are set
		/// whether or not the element has solar gains.
		/// </summary>
		private void GetCEValues_Defaults(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, float pF_v_UP, P2ResultsParameterConstructionElement pResParamCE)
		{
			// A missing design U raises an error, but the value is still assigned on the next
			// line.
			if(pCE.fU_design < 0.0001f)
				if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0064", true);
			pResParamCE.fU = pCE.fU_design;

			// Uses the same alpha precedence as the Values method, including a stored element or
			// construction alpha.
			pResParamCE.fAlpha = GetAlpha(pCE);
			pResParamCE.fepsilon = GetEpsilon(pCE);
			pResParamCE.fR_se = 0.04f;
		}
		/// <summary>
		/// Reference method: U comes from the EnEV09 table, and solar values come from fixed
		/// defaults instead of the stored ones.
		/// </summary>
		private void GetCEValues_Reference(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, float pF_v_UP, P2ResultsParameterConstructionElement pResParamCE)
		{
			float pStandardValue = 0.0f, pMaxValue = 0.0f;
			// Queried with the element type, the non-residential flag and "setpoint not below 19
			// °C", with all remaining options false. It returns the standard and maximum U through
			// out parameters.
			theAdditionalInterfaces.theEnEV09MethodParameters.GetRefValueForCe(pCE.enumEnEV09ConstructionElementType, pZone.ResultsParameterZone.bIsNonResidentialZone, !(pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19), false, false, false, false, false, out pStandardValue, out pMaxValue);
			// The table value becomes both the working U and the stored reference U.
			pResParamCE.fU = pResParamCE.fU_Ref = pStandardValue;
			pResParamCE.fU_Max = pMaxValue;

			if(pResParamCE.bHasSolarGains)
			{
				// Ignores any stored alpha and uses only the dark-roof flag: 0.8 or 0.5.
				pResParamCE.fAlpha = GetAlphaDefaultsFromEnEV(pCE);

				// Transparent insulation values are read only when a construction exists, with the
				// same defaults as GetCEValues_Construction.
				if((pCE.Construction != null) && (pCE.Construction.bHasTransparentThermalInsulation))
				{
					if(pCE.Construction.fR_e > 0.0001f)
						pResParamCE.fR_e = pCE.Construction.fR_e;
					else
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "R_e");
						pResParamCE.fR_e = 0.04f;
					}
					if(pCE.Construction.fF_F > 0.0001f)
						pResParamCE.fF_F = pCE.Construction.fF_F;
					else
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "F_f");
						pResParamCE.fF_F = 1.0f;
					}
					if(pCE.Construction.fg_TI > 0.0001f)
						pResParamCE.fg_TI = pCE.Construction.fg_TI;
					else
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_TI");
						pResParamCE.fg_TI = 0.35f;
					}

					if(pCE.Construction.bF_wAlreadyConsideredInG_TI)
					{
						pResParamCE.fF_w = 1.0f;
						pResParamCE.fAlpha = 1.0f;
					}
					else
					{
						if(pCE.Construction.fF_w > 0.0001f)
							pResParamCE.fF_w = pCE.Construction.fF_w;
						else
						{
							if(theAdditionalInterfaces.theEvents != null)
								theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_TI");
							pResParamCE.fF_w = 0.9f;
						}
					}
				}
				else
				{
					// Opaque surfaces get the fixed emissivity 0.8 and R_se 0.04.
					pResParamCE.fepsilon = GetEpsilonDefaultsFromEnEV(pCE);
					pResParamCE.fR_se = 0.04f;
				}
			}
		}
		/// <summary>
		/// Fills one window's results for the zone. It takes the side cases, Fx and solar flag from
		/// its parent, gets U and daylight values, works out its own H_T, and adds it to the
		/// parent's combined element-and-window totals. It expects the parent's combined object to
		/// have been filled by TransferResultsFromCEToCeAndFS.
		/// </summary>
		private void CheckFenestrationSystemAndGetA_U_etc_18599(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS, float pF_v_UP)
		{
			// 1. Variables and pointers.
			P2ResultsParameterConstructionElement Res1Ce = pCE.ResultsParameter;
			// Res1Ce is the parent's parameter object, not a per-zone result; the window adds its
			// area to that object's fA_tot.
			P2ResultsParameterFenestrationSystem Res1Fs = pFS.ResultsParameter;
			// Results of the window alone for this zone.
			P2ResultsTransmissionAndSolar Res1Fs_CeCut = pFS.GetResultsForFs(((P0BaseClass)pZone).strObjectID);
			// The parent's combined results, into which this window's H_T is summed.
			P2ResultsTransmissionAndSolar Res1Fs_Ce = pCE.GetResultsForCeAndFs(((P0BaseClass)pZone).strObjectID);

			// 2. Transfer results from construction element to fenestration system.
			Res1Fs_CeCut.bCalculateWithFXCaseHeating = Res1Fs_Ce.bCalculateWithFXCaseHeating;
			// The window copies the parent's Fx flags, iteration flag and side cases, so it is
			// always classified the same way as its wall.
			Res1Fs_CeCut.bCalculateWithFXCaseCooling = Res1Fs_Ce.bCalculateWithFXCaseCooling;
			Res1Fs.bConsiderThisCEForFurtherIterations = Res1Ce.bConsiderThisCEForFurtherIterations;

			Res1Fs_CeCut.enAdjacentToCaseHeating = Res1Fs_Ce.enAdjacentToCaseHeating;
			Res1Fs_CeCut.enAdjacentToCaseCooling = Res1Fs_Ce.enAdjacentToCaseCooling;

			// Fx and solar gains are copied from the parent, so a window in a wall without solar
			// gains gets none.
			Res1Fs.fFx = Res1Ce.fFx;
			Res1Fs.bHasSolarGains = Res1Ce.bHasSolarGains;

			// Near-zero or negative window areas are zeroed, as for elements.
			if(pFS.fA < 0.0001f)
				pFS.fA = 0.0f;
			Res1Fs.fA_net = Res1Fs.fA_tot = pFS.fA;
			// For example, a 20 m² wall with a 2 m² window ends with fA_tot = 22 and fA_net = 20.
			Res1Ce.fA_tot += pFS.fA;

			// Mutter hat solar gains.
			if(Res1Fs.bHasSolarGains)
			{
				// Residential zones cannot use automatic solar-protection control: it is warned
				// about and the type reset to 0.
				if(!pZone.ResultsParameterZone.bIsNonResidentialZone)
				{
					if(pFS.enumTypeSolarProtection == (short)TypeSolarProtection.AutomaticControl)
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0022");
						pFS.enumTypeSolarProtection = 0;
					}
				}

				// The window's own F_V is used above 0.01; otherwise the F_v from the zone's user
				// profile, 0.9 by default, passed in by the caller.
				if(pFS.fF_V > 0.01f)
					Res1Fs.fF_V = pFS.fF_V;
				else
					Res1Fs.fF_V = pF_v_UP;
			}

            // 3. Select and calculate U-Value dependent of the selected methode.
            switch (pFS.enumUseWhichHeatTransferCoefficient)
			{
				// The method selection mirrors the element's: window data, direct design entry, or
				// the EnEV09 reference.
				case (short)UseWhichHeatTransferCoefficient.Values:
					GetFSValues_Window(pBuilding, pZone, pCE, pFS, Res1Fs, pF_v_UP);
					break;
				case (short)UseWhichHeatTransferCoefficient.DefaultForTypeOfConstructionElement:
					GetFSValues_DirectEntry(pBuilding, pZone, pCE, pFS, Res1Fs, pF_v_UP);
					break;
				// As for elements, a missing EnEV09 window type in a conditioned zone raises an
				// error, and the code continues.
				case (short)UseWhichHeatTransferCoefficient.ProofEnEV:
					if(!pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
						if(pFS.enumEnEV09FenestrationSystemType == (short)P0GeneralModel.EnEV09.FenestrationsSystemsType.None)
							if(theAdditionalInterfaces.theEvents != null)
								theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0065", true);
					// Lightweight windows of classes A and B keep their own values; all other
					// types take table values.
					if((pFS.enumEnEV09FenestrationSystemType == (short)P0GeneralModel.EnEV09.FenestrationsSystemsType.WindowLightA) || (pFS.enumEnEV09FenestrationSystemType == (short)P0GeneralModel.EnEV09.FenestrationsSystemsType.WindowLightB))
						// Der Nachweis ist mit U-Values zu führen.
						GetFSValues_Window(pBuilding, pZone, pCE, pFS, Res1Fs, pF_v_UP);
					else
						// Wärmedurchgangskoeffizient muss nach EnEV2009 Tabelle 1 abgeleitet werden.
						GetFSEValues_Reference(pBuilding, pZone, pCE, pFS, Res1Fs, pF_v_UP);
					break;
			}

            // 4. Calculate H_T.
            Res1Fs_CeCut.fH_T_net = pFS.fA * Res1Fs.fU;

            // 5. Calculate and set additional heat loss through thermal bridges - H_T_wb (18599-2, 8.3.1.5).
            // Select type of heat loss through thermal bridges calculation.
            short pEnum_UseWhichdeltaUwb = pFS.enumModeThermalBridge;
            // Inherited takes the parent's already resolved ΔU_wb times the window area. The
            // switch below has no Inherited case, so that result stands. For example, ΔU_wb 0.1 on
            // 2 m² gives 0.2 W/K.
            if(pEnum_UseWhichdeltaUwb == (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.Inherited)
            {
                // Zone counts.
                Res1Fs.fDeltaU_wb = Res1Ce.fDeltaU_wb;
                Res1Fs_CeCut.fH_T_wb = Res1Fs.fA_net * Res1Fs.fDeltaU_wb;
            }
            // Construction element counts.
            switch (pEnum_UseWhichdeltaUwb)
            {
                // Fixed and ON 6946 modes work as for elements, using the window's area and, for
                // ON 6946, the window's own calculated ΔU_wb.
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.NegligedThermalBridges:
					Res1Fs.fDeltaU_wb = 0.0f;
					Res1Fs_CeCut.fH_T_wb = 0.0f;
                    break;
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.NegligedThermalBridgesPlus10perV2009:
					Res1Fs.fDeltaU_wb = 0.1f;
					Res1Fs_CeCut.fH_T_wb = Res1Fs.fA_net * Res1Fs.fDeltaU_wb;
                    break;
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.NegligedThermalBridgesPlus15perV2009:
					Res1Fs.fDeltaU_wb = 0.15f;
					Res1Fs_CeCut.fH_T_wb = Res1Fs.fA_net * Res1Fs.fDeltaU_wb;
                    break;
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.EnEVStandardDetails:
					Res1Fs.fDeltaU_wb = 0.05f;
					Res1Fs_CeCut.fH_T_wb = Res1Fs.fA_net * Res1Fs.fDeltaU_wb;
                    break;
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.ON6946Method:
					Res1Fs.fDeltaU_wb = pFS.fdelta_U_wb_calculated;
					Res1Fs_CeCut.fH_T_wb = Res1Fs.fA_net * Res1Fs.fDeltaU_wb;
                    break;
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.DIN4507RingmethodePassivhaus:
					Res1Fs.fDeltaU_wb = 0.03f;
					Res1Fs_CeCut.fH_T_wb = Res1Fs.fA_net * Res1Fs.fDeltaU_wb;
					break;
                // Linear mode sums the linear bridges listed on the parent element.
                case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeThermalBridge.SelectLinearThermalBridgeDetails:
					Res1Fs.fDeltaU_wb = 0.0f;
					Res1Fs_CeCut.fH_T_wb = 0.0f;

					// Have internal elements.
					if((pCE.LinearThermalBridges == null) || (pCE.LinearThermalBridges.Count < 1))
					{
						// The warning is raised against the window, not the element.
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0003");
					}
					else
					{
						foreach (P2LinearThermalBridge pLinearTB in pCE.LinearThermalBridges)
							Res1Fs_CeCut.fH_T_wb += pLinearTB.fL * pLinearTB.fPhi;
					}
                    break;
            }

            // 7. Calculate H_T_tot.
            Res1Fs_CeCut.fH_T_tot = Res1Fs_CeCut.fH_T_net + Res1Fs_CeCut.fH_T_wb;

            // 8. Transfer results.
            // case: Heating.
            switch(Res1Fs_CeCut.enAdjacentToCaseHeating)
			{
				// Each case writes the window's H_T_tot into both its own slot and fValue, and
				// adds it to the matching slot of the parent's combined object. For example, a
				// wall at 7.0 W/K outside plus a window at 2.8 W/K gives fH_T_D = 9.8.
				case AdjacentTo.AnotherZone:
					Res1Fs_CeCut.Heating.fValue = Res1Fs_CeCut.Heating.fH_T_iz = Res1Fs_CeCut.fH_T_tot;
					Res1Fs_Ce.Heating.fH_T_iz = Res1Fs_Ce.Heating.fH_T_iz + Res1Fs_CeCut.fH_T_tot;
					break;
				case AdjacentTo.Outside:
					Res1Fs_CeCut.Heating.fValue = Res1Fs_CeCut.Heating.fH_T_D = Res1Fs_CeCut.fH_T_tot;
					Res1Fs_Ce.Heating.fH_T_D = Res1Fs_Ce.Heating.fH_T_D + Res1Fs_CeCut.fH_T_tot;
					break;
				case AdjacentTo.Unheated:
					Res1Fs_CeCut.Heating.fValue = Res1Fs_CeCut.Heating.fH_T_iu = Res1Fs_CeCut.fH_T_tot;
					Res1Fs_Ce.Heating.fH_T_iu = Res1Fs_Ce.Heating.fH_T_iu + Res1Fs_CeCut.fH_T_tot;
					break;
				// Windows bordering ground, or Neither, add nothing to either object.
				case AdjacentTo.Ground:
					break;
				case AdjacentTo.Neither:
					break;
			}

			// case: Cooling.
            switch(Res1Fs_CeCut.enAdjacentToCaseCooling)
			{
				case AdjacentTo.AnotherZone:
					Res1Fs_CeCut.Cooling.fValue = Res1Fs_CeCut.Cooling.fH_T_iz = Res1Fs_CeCut.fH_T_tot;
					Res1Fs_Ce.Cooling.fH_T_iz = Res1Fs_Ce.Cooling.fH_T_iz + Res1Fs_CeCut.fH_T_tot;
					break;
				case AdjacentTo.Outside:
					Res1Fs_CeCut.Cooling.fValue = Res1Fs_CeCut.Cooling.fH_T_D = Res1Fs_CeCut.fH_T_tot;
					Res1Fs_Ce.Cooling.fH_T_D = Res1Fs_Ce.Cooling.fH_T_D + Res1Fs_CeCut.fH_T_tot;
					break;
				case AdjacentTo.Unheated:
					Res1Fs_CeCut.Cooling.fValue = Res1Fs_CeCut.Cooling.fH_T_iu = Res1Fs_CeCut.fH_T_tot;
					Res1Fs_Ce.Cooling.fH_T_iu = Res1Fs_Ce.Cooling.fH_T_iu + Res1Fs_CeCut.fH_T_tot;
					break;
				case AdjacentTo.Ground:
					break;
				case AdjacentTo.Neither:
					break;
			}

			// AddUp on the combined heating and cooling sets runs after the window's slot was
			// added.
			Res1Fs_Ce.Heating.AddUp();
			Res1Fs_Ce.Cooling.AddUp();
			// The combined totals grow by the window's share. Ground and Neither windows still add
			// here, though no slot received them.
			Res1Fs_Ce.fH_T_tot = Res1Fs_Ce.fH_T_tot + Res1Fs_CeCut.fH_T_tot;
			Res1Fs_Ce.fH_T_net = Res1Fs_Ce.fH_T_net + Res1Fs_CeCut.fH_T_net;
			Res1Fs_Ce.fH_T_wb = Res1Fs_Ce.fH_T_wb + Res1Fs_CeCut.fH_T_wb;

			// Marks the window as done, so the lighting-only pass that follows skips it.
			Res1Fs.bConsistencyCheckDone = true;
		}
		/// <summary>
		/// The first positive value wins: element alpha, then construction alpha, then 0.8 for
		/// dark-painted roofs, else 0.5. For example, element 0 and construction 0.6 gives 0.6.
		/// </summary>
		protected internal virtual float GetAlpha(P0ConstructionElement pCE)
		{
			if(pCE.falpha > 0.0001f)
				return pCE.falpha;
			if(pCE.Construction != null)
				if(pCE.Construction.falpha > 0.0001f)
					return pCE.Construction.falpha;
			if(pCE.bUseSolarAbsorptionCoefficientForDarkPaintedRoofsForEnEV)
				return 0.8f;
			return 0.5f;
		}
		/// <summary>
		/// Table defaults for the reference method; any stored alpha is not consulted.
		/// </summary>
		protected internal virtual float GetAlphaDefaultsFromEnEV(P0ConstructionElement pCE)
		{
			if(pCE.bUseSolarAbsorptionCoefficientForDarkPaintedRoofsForEnEV)
				return 0.8f;
			return 0.5f;
		}
		/// <summary>
		/// The element's emissivity above 0.0001, else 0.8.
		/// </summary>
		protected internal virtual float GetEpsilon(P0ConstructionElement pCE)
		{
			if(pCE.fepsilon > 0.0001f)
				return pCE.fepsilon;
			return 0.8f;
		}
		/// <summary>
		/// The reference method always uses 0.8.
		/// </summary>
		protected internal virtual float GetEpsilonDefaultsFromEnEV(P0ConstructionElement pCE)
		{
			return 0.8f;
		}
		/// <summary>
		/// Window-data method: fills U, frame factor, g, daylight transmission, g_tot and F_V from
		/// the window object, with warnings and fallbacks where values are missing.
		/// </summary>
		private void GetFSValues_Window(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS, P2ResultsParameterFenestrationSystem pResParamFS, float pF_v_UP)
		{
			// U-value
			if(pFS.Window == null)
			{
				// Without a window object, an error is raised and none of the window's parameters
				// are set here.
				if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0008", true);
				return;
			}

			// A U below 0.01 warns and writes 0 into the window object. pResParamFS.fU is only
			// assigned in the else branch, so in this case it keeps its earlier value.
			if(pFS.Window.fU < 0.01f)
			{
				if(theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "U");
				pFS.Window.fU = 0.0f;
			}
			else
				pResParamFS.fU = pFS.Window.fU;

			// Solar gains?
			if(pResParamFS.bHasSolarGains)
			{
				// F_F.
				if(pFS.Window.fF_F > 0.0001f)
					pResParamFS.fF_F = pFS.Window.fF_F;
				else
				{
					// A missing frame factor falls back to 0.7.
					if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "f_F");
					pResParamFS.fF_F = 0.7f;
				}

				// Perpendicular and total irradiation properties.
				if(pFS.Window.fg_perpendicular < 0.01f)
				{
					// A missing perpendicular g is warned about and recorded as 0, which removes
					// solar gains through this window.
					if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_senkrecht");
					pResParamFS.fg = 0.0f;
				}
				else
					pResParamFS.fg = pFS.Window.fg_perpendicular;
				// A missing daylight transmission is warned about and set to 0.
				if(pFS.Window.ftau_D65_SNA < 0.01f)
				{
					if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "tau_D65_SNA");
					pResParamFS.ftau_D_65_SNA = 0.0f;
				}
				else
					pResParamFS.ftau_D_65_SNA = pFS.Window.ftau_D65_SNA;

				// g_tot is taken from the window. A reference building uses the window's reference
				// g_tot when one above 0.0001 is present; below 0.01 it warns and becomes 0.
				// Cooled and uncooled zones follow the same steps here.
				if(pZone.ResultsParameterZone.IsCooled)
				{
					pResParamFS.fg_tot = pFS.fg_tot;
					if((pBuilding.IsReferenceBuilding) && (pFS.fg_tot_Reference > 0.0001f))
						pResParamFS.fg_tot = pFS.fg_tot_Reference;
					if(pResParamFS.fg_tot < 0.01f)
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_tot");
						pResParamFS.fg_tot = 0.0f;
					}
				}
				else
				{
					pResParamFS.fg_tot = pFS.fg_tot;
					if((pBuilding.IsReferenceBuilding) && (pFS.fg_tot_Reference > 0.0001f))
						pResParamFS.fg_tot = pFS.fg_tot_Reference;
					if(pResParamFS.fg_tot < 0.01f)
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_tot");
						pResParamFS.fg_tot = 0.0f;
					}
				}


				// F_V
				if(pFS.fF_V > 0.0001f)
					pResParamFS.fF_V = pFS.fF_V;
				else
					if(pZone.BoundaryCondition.UserProfile != null)
					{
						// F_V is chosen again here: the window value above 0.0001, else the
						// profile's value above 0.0001, else 0.9.
						if(pZone.BoundaryCondition.UserProfile.fF_v > 0.0001f)
							pResParamFS.fF_V = pZone.BoundaryCondition.UserProfile.fF_v;
						else
							pResParamFS.fF_V = 0.9f;
					}
					else
						pResParamFS.fF_V = 0.9f;
				// Reassigns the raw daylight transmission from the window, replacing the value set
				// by the check above.
				pResParamFS.ftau_D_65_SNA = pFS.Window.ftau_D65_SNA;

				// Effective transmission is τ times the window's three reduction factors. For
				// example, 0.7 × 0.7 × 0.9 × 0.85 ≈ 0.375.
				pResParamFS.ftau_eff_D65_SNA = pResParamFS.ftau_D_65_SNA * pFS.Window.fk_1 * pFS.Window.fk_2 * pFS.Window.fk_3;
			}
		}
		/// <summary>
		/// Direct-entry method: takes design U, g and τ from the window's own fields, with fixed
		/// factors for the rest.
		/// </summary>
		private void GetFSValues_DirectEntry(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS, P2ResultsParameterFenestrationSystem pResParamFS, float pF_v_UP)
		{
			// Each missing design value raises an error, but the assignments below still run.
			if(pFS.fU_design < 0.0001f)
				if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0064", true);
			if(pFS.fg_design < 0.0001f)
				if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0066", true);
			if(pFS.ftau_d_65_SNA_design < 0.0001f)
				if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0067", true);

			pResParamFS.fU = pFS.fU_design;
			pResParamFS.fg = pFS.fg_design;
			pResParamFS.ftau_D_65_SNA = pFS.ftau_d_65_SNA_design;
			// The fixed reduction 0.7 × 0.9 × 0.85 = 0.5355 replaces the window factors; for
			// example, τ 0.8 gives 0.4284. This is set even without solar gains.
			pResParamFS.ftau_eff_D65_SNA = pResParamFS.ftau_D_65_SNA * 0.7f * 0.9f * 0.85f;

			if(pResParamFS.bHasSolarGains)
			{
				// The frame factor is fixed at 0.7 for this method.
				pResParamFS.fF_F = 0.7f;
				
				// g_tot and F_V are chosen exactly as in GetFSValues_Window.
				if(pZone.ResultsParameterZone.IsCooled)
				{
					pResParamFS.fg_tot = pFS.fg_tot;
					if((pBuilding.IsReferenceBuilding) && (pFS.fg_tot_Reference > 0.0001f))
						pResParamFS.fg_tot = pFS.fg_tot_Reference;
					if(pResParamFS.fg_tot < 0.01f)
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_tot");
						pResParamFS.fg_tot = 0.0f;
					}
				}
				else
				{
					pResParamFS.fg_tot = pFS.fg_tot;
					if((pBuilding.IsReferenceBuilding) && (pFS.fg_tot_Reference > 0.0001f))
						pResParamFS.fg_tot = pFS.fg_tot_Reference;
					if(pResParamFS.fg_tot < 0.01f)
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_tot");
						pResParamFS.fg_tot = 0.0f;
					}
				}
				// F_V falls back from the window to the user profile to 0.9.
				if(pFS.fF_V > 0.0001f)
					pResParamFS.fF_V = pFS.fF_V;
				else
					if(pZone.BoundaryCondition.UserProfile != null)
					{
						if(pZone.BoundaryCondition.UserProfile.fF_v > 0.0001f)
							pResParamFS.fF_V = pZone.BoundaryCondition.UserProfile.fF_v;
						else
							pResParamFS.fF_V = 0.9f;
					}
					else
						pResParamFS.fF_V = 0.9f;
			}
		}
		/// <summary>
		/// Reference method: U, g and τ all come from the EnEV09 table for the window type. Frame
		/// factor, g_tot and F_V come from the window as in the other methods.
		/// </summary>
		private void GetFSEValues_Reference(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS, P2ResultsParameterFenestrationSystem pResParamFS, float pF_v_UP)
		{
			float pStandardValue = 0.0f, pStandardg_tot = 0.0f, pStandardtau_D65SNA  = 0.0f, pMaxValue = 0.0f;

			// Queried with the window type, the non-residential flag and "setpoint not below 19
			// °C", with the four remaining options false.
			theAdditionalInterfaces.theEnEV09MethodParameters.GetRefValueForFs(pFS.enumEnEV09FenestrationSystemType,
											pZone.ResultsParameterZone.bIsNonResidentialZone,
											!(pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19),
											false, false, false, false,
											out pStandardValue,
											out pStandardg_tot,
											out pStandardtau_D65SNA,
											out pMaxValue);

			// The table U becomes both the working and the reference value.
			pResParamFS.fU = pResParamFS.fU_Ref = pStandardValue;
			pResParamFS.fU_Max = pMaxValue;

			// The table's g_tot value is stored as the window's g.
			pResParamFS.fg = pStandardg_tot;
			pResParamFS.ftau_D_65_SNA = pStandardtau_D65SNA;
			// The same fixed 0.5355 reduction as in the direct-entry method.
			pResParamFS.ftau_eff_D65_SNA = pStandardtau_D65SNA * 0.7f * 0.9f * 0.85f;

			if(pResParamFS.bHasSolarGains)
			{
				// A window object is optional here: without one, or without a positive frame
				// factor, the fallback is 0.7 with a warning.
				if((pFS.Window != null) && (pFS.Window.fF_F > 0.0001f))
					pResParamFS.fF_F = pFS.Window.fF_F;
				else
				{
					if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "f_F");
					pResParamFS.fF_F = 0.7f;
				}

				// g_tot and F_V are chosen as in the other window methods.
				if(pZone.ResultsParameterZone.IsCooled)
				{
					pResParamFS.fg_tot = pFS.fg_tot;
					if((pBuilding.IsReferenceBuilding) && (pFS.fg_tot_Reference > 0.0001f))
						pResParamFS.fg_tot = pFS.fg_tot_Reference;
					if(pResParamFS.fg_tot < 0.01f)
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_tot");
						pResParamFS.fg_tot = 0.0f;
					}
				}
				else
				{
					pResParamFS.fg_tot = pFS.fg_tot;
					if((pBuilding.IsReferenceBuilding) && (pFS.fg_tot_Reference > 0.0001f))
						pResParamFS.fg_tot = pFS.fg_tot_Reference;
					if(pResParamFS.fg_tot < 0.01f)
					{
						if(theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "g_tot");
						pResParamFS.fg_tot = 0.0f;
					}
				}
				if(pFS.fF_V > 0.0001f)
					pResParamFS.fF_V = pFS.fF_V;
				else
					if(pZone.BoundaryCondition.UserProfile != null)
					{
						if(pZone.BoundaryCondition.UserProfile.fF_v > 0.0001f)
							pResParamFS.fF_V = pZone.BoundaryCondition.UserProfile.fF_v;
						else
							pResParamFS.fF_V = 0.9f;
					}
					else
						pResParamFS.fF_V = 0.9f;
			}
		}
		/// <summary>
		/// Sums the total element areas, windows included, into the zone's area components by
		/// heating side. It also adds every component except zone-to-zone to the building totals.
		/// The sums accumulate onto existing values; nothing here zeroes them.
		/// </summary>
		private void GetHeatTransferringArea(DIN18599Building pBuilding, P0Zone pZone)
		{
			// Zones that are neither heated nor cooled contribute no area.
			if(pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
				return;

			// Pointers.
			P0HeatTransferringArea res1 = pZone.ResultsParameterZone.A;
			P2ResultsParameterConstructionElement Res1Ce = null;
			P2ResultsTransmissionAndSolar ResCeAndFValues = null;
			// Building-wide area totals, shared by every zone that calls this.
			P0HeatTransferringArea BuildRes = pBuilding.ResultsParameterBuilding.A;

			// Only the zone's own elements are summed; elements listed only under lighting domains
			// are not.
			foreach (P0ConstructionElement pCe in pZone.ConstructionElements.Values)
            {
				Res1Ce = pCe.ResultsParameter;
				// The heating case is read from the combined element-and-window result, the object
				// TransferResultsFromCEToCeAndFS and the window checks filled.
				ResCeAndFValues = pCe.GetResultsForCeAndFs(((P0BaseClass)pZone).strObjectID);

				// Do not count value if adjacent to "other side of A."
				if(ResCeAndFValues.enAdjacentToCaseHeating != AdjacentTo.Neither)
				{
					// Elements marked as excluded still count toward the area components but not
					// toward the area used for the thermal-bridge calculation.
					if(pCe.bExcludeThisForHeatTransferringAreaForHeatBridges == false)
						pZone.ResultsParameterZone.fA_for_WBCalculation += Res1Ce.fA_tot;

					switch (ResCeAndFValues.enAdjacentToCaseHeating)
					{
                    // Adjacent to "other side of A" --> add all up except "anotherzone".
						case AdjacentTo.AnotherZone:
							// Zone-to-zone area counts for the zone only, since it lies inside the
							// building envelope.
							res1.fA_iz = res1.fA_iz + Res1Ce.fA_tot;
							break;
						// For example, a 20 m² wall with a 2 m² window bordering outside adds 22
						// m² to both the zone's and the building's fA_D.
						case AdjacentTo.Outside:
							res1.fA_D = res1.fA_D + Res1Ce.fA_tot;
							BuildRes.fA_D = BuildRes.fA_D + Res1Ce.fA_tot;
							break;
						case AdjacentTo.Unheated:
							res1.fA_iu = res1.fA_iu + Res1Ce.fA_tot;
							BuildRes.fA_iu = BuildRes.fA_iu + Res1Ce.fA_tot;
							break;
						case AdjacentTo.Ground:
							res1.fA_s = res1.fA_s + Res1Ce.fA_tot;
							BuildRes.fA_s = BuildRes.fA_s + Res1Ce.fA_tot;
							break;
					}
				}
			}
			// AddUp runs on the zone and building area sets after every element has been added.
			res1.AddUp();
			BuildRes.AddUp();
		}
		/// <summary>
		/// Lighting-only pass: fills the daylight-related values of windows the full check never
		/// reached. Windows whose element was skipped early, or that belong only to lighting
		/// domains, still have bConsistencyCheckDone unset and are handled here.
		/// </summary>
		private void CheckConsistencyCEForLightingOnly(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, float pF_v_UP)
		{
			// 2019-09-25: 17.2 Für Beleuchtungs-Zonen muss die Überprüfung nochmal gemacht werden, weil der aktuelle Beleuchtungs-Zonen-Setpoint benötigt wird, welcher durch das vorherige
			// Vornehmen der BBs schon angepasst wird.
			short enumUseWhichHeatTransferCoefficient = 0;
			P2ResultsParameterFenestrationSystem Res1Fs = null;

			foreach (P0FenestrationSystem F in pCE.FenestrationSystems)
			{
				enumUseWhichHeatTransferCoefficient = F.enumUseWhichHeatTransferCoefficient;
				Res1Fs = F.ResultsParameter;
				// Windows without a parameter object are passed over silently.
				if(Res1Fs != null)
				{
					if(!(Res1Fs.bConsistencyCheckDone))
					{
						// The heating case is taken directly from the element's stored adjacency,
						// with no zone-pair or heated-state logic.
						F.GetResultsForFs(((P0BaseClass)pZone).strObjectID).enAdjacentToCaseHeating = pCE.enAdjacentTo;
						// Solar gains are forced on, because the daylight values below are what
						// this pass exists to fill.
						Res1Fs.bHasSolarGains = true;

						// F_V.
						if(F.fF_V > 0.01f)
							Res1Fs.fF_V = F.fF_V;
						else
							Res1Fs.fF_V = pF_v_UP;

						// U-Value.
						switch(enumUseWhichHeatTransferCoefficient)
						{
							// The same three-way method selection as the full check, calling the
							// lighting-only variants.
							case (short)UseWhichHeatTransferCoefficient.Values:
								GetFSValues_WindowForLightingOnly(pBuilding, pZone, pCE, F, Res1Fs, pF_v_UP);
								break;
							case (short)UseWhichHeatTransferCoefficient.DefaultForTypeOfConstructionElement:
								GetFSValues_DirectEntryForLightingOnly(pBuilding, pZone, pCE, F, Res1Fs, pF_v_UP);
								break;
							// A missing EnEV09 type in a conditioned zone raises the same error as
							// in the full check.
							case (short)UseWhichHeatTransferCoefficient.ProofEnEV:
								if(!pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
									if(F.enumEnEV09FenestrationSystemType == (short)P0GeneralModel.EnEV09.FenestrationsSystemsType.None)
										if(theAdditionalInterfaces.theEvents != null)
												theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0065", true);
								// Lightweight class A/B windows use window data; all others use
								// table values.
								if((F.enumEnEV09FenestrationSystemType == (short)P0GeneralModel.EnEV09.FenestrationsSystemsType.WindowLightA) || (F.enumEnEV09FenestrationSystemType == (short)P0GeneralModel.EnEV09.FenestrationsSystemsType.WindowLightB))
									// Der Nachweis ist mit U-Values zu führen.
									GetFSValues_WindowForLightingOnly(pBuilding, pZone, pCE, F, Res1Fs, pF_v_UP);
								else
									// Wärmedurchgangskoeffizient muss nach EnEV2009 Tabelle 1 abgeleitet werden.
									GetFSEValues_ReferenceForLightingOnly(pBuilding, pZone, pCE, F, Res1Fs, pF_v_UP);
								break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Lighting variant of the window-data method: stores the table reference values and fills
		/// the daylight transmission, without touching U or g.
		/// </summary>
		private void GetFSValues_WindowForLightingOnly(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS, P2ResultsParameterFenestrationSystem pResParamFS, float pF_v_UP)
		{
			float pStandardValue = 0.0f, pStandardg_tot = 0.0f, pStandardtau_D65SNA = 0.0f, pMaxValue = 0.0f;

			// U-value
			if(pFS.Window == null)
			{
				// Without a window object, an error is raised and nothing is filled.
				if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0008", true);
				return;
			}

			// Get reference values because of system window. Windows can't be installed directly for direct control i.e. only light HX is given.
			theAdditionalInterfaces.theEnEV09MethodParameters.GetRefValueForFs(pFS.enumEnEV09FenestrationSystemType,
											pZone.ResultsParameterZone.bIsNonResidentialZone,
											!(pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19),
											false, false, false, false,
											out pStandardValue,
											out pStandardg_tot,
											out pStandardtau_D65SNA,
											out pMaxValue);

			// The reference values are stored in the separate _Ref fields, so the working U and g
			// stay unchanged.
			pResParamFS.fU_Ref = pStandardValue;
			pResParamFS.fU_Max = pMaxValue;
			pResParamFS.ftau_D_65_SNA_Ref = pStandardtau_D65SNA;
			pResParamFS.fg_Ref = pStandardg_tot;

			// A missing τ warns and falls back to the table τ, not to 0 as in the full check.
			if(pFS.Window.ftau_D65_SNA < 0.01f)
			{
				if(theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerWarning(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pFS).strObjectID, ((P0BaseClass)pFS).strName, DIN18599EventSeverity.PRIOR_WARNING, "P2_Calculator_Warning_0025", "tau_D65_SNA");
				pResParamFS.ftau_D_65_SNA = pStandardtau_D65SNA;
			}
			else
				pResParamFS.ftau_D_65_SNA = pFS.Window.ftau_D65_SNA;

			// Effective transmission uses the window's own reduction factors.
			pResParamFS.ftau_eff_D65_SNA = pResParamFS.ftau_D_65_SNA * pFS.Window.fk_1 * pFS.Window.fk_2 * pFS.Window.fk_3;
		}
		/// <summary>
		/// Lighting variant of direct entry: stores the table references, then takes the working U,
		/// g and τ from the design fields.
		/// </summary>
		private void GetFSValues_DirectEntryForLightingOnly(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS, P2ResultsParameterFenestrationSystem pResParamFS, float pF_v_UP)
		{
			float pStandardValue = 0.0f, pStandardg_tot = 0.0f, pStandardtau_D65SNA = 0.0f, pMaxValue = 0.0f;

			// Only τ is checked here, since it is the value the lighting pass needs.
			if(pFS.ftau_d_65_SNA_design < 0.0001f)
				if(theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(((P0BaseClass)pBuilding).strObjectID, ((P0BaseClass)pCE).strObjectID, ((P0BaseClass)pCE).strName, DIN18599EventSeverity.HARMFUL, "P0_DataModel_Error_0067", true);

			// Get reference values because of system window. Windows can't be installed directly for direct control i.e. only light HX is given.
			theAdditionalInterfaces.theEnEV09MethodParameters.GetRefValueForFs(pFS.enumEnEV09FenestrationSystemType,
											pZone.ResultsParameterZone.bIsNonResidentialZone,
											!(pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19),
											false, false, false, false,
											out pStandardValue,
											out pStandardg_tot,
											out pStandardtau_D65SNA,
											out pMaxValue);

			pResParamFS.fU_Ref = pStandardValue;
			pResParamFS.fU_Max = pMaxValue;
			pResParamFS.ftau_D_65_SNA_Ref = pStandardtau_D65SNA;
			pResParamFS.fg_Ref = pStandardg_tot;

			// Design values are assigned even when the error above was raised.
			pResParamFS.fU = pFS.fU_design;
			pResParamFS.fg = pFS.fg_design;
			pResParamFS.ftau_D_65_SNA = pFS.ftau_d_65_SNA_design;
			// The same fixed 0.5355 reduction as in the full direct-entry method.
			pResParamFS.ftau_eff_D65_SNA = pResParamFS.ftau_D_65_SNA * 0.7f * 0.9f * 0.85f;
		}
		/// <summary>
		/// Lighting variant of the reference method: working and reference U, g and τ are all set
		/// from the table.
		/// </summary>
		private void GetFSEValues_ReferenceForLightingOnly(DIN18599Building pBuilding, P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS, P2ResultsParameterFenestrationSystem pResParamFS, float pF_v_UP)
		{
			float pStandardValue = 0.0f, pStandardg_tot = 0.0f, pStandardtau_D65SNA  = 0.0f, pMaxValue = 0.0f;

			theAdditionalInterfaces.theEnEV09MethodParameters.GetRefValueForFs(pFS.enumEnEV09FenestrationSystemType,
											pZone.ResultsParameterZone.bIsNonResidentialZone,
											!(pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19),
											false, false, false, false,
											out pStandardValue,
											out pStandardg_tot,
											out pStandardtau_D65SNA,
											out pMaxValue);

			// U, g and τ are each written to both the working and the _Ref field.
			pResParamFS.fU_Ref = pResParamFS.fU = pStandardValue;
			pResParamFS.fU_Max = pMaxValue;

			pResParamFS.fg = pStandardg_tot;
			pResParamFS.fg_Ref = pStandardg_tot;
			pResParamFS.ftau_D_65_SNA = pStandardtau_D65SNA;
			pResParamFS.ftau_D_65_SNA_Ref = pStandardtau_D65SNA;
			// Effective transmission uses the fixed 0.5355 reduction.
			pResParamFS.ftau_eff_D65_SNA = pStandardtau_D65SNA * 0.7f * 0.9f * 0.85f;
		}
		/// <summary>
		/// Last step of CheckConstructionElements_GetA_U_etc_18599, run after the areas are summed.
		/// </summary>
		public virtual void GetThermalBrigdesForHeatTransferringArea(DIN18599Building pBuilding, P0Zone pZone)
		{
			// Does nothing in this class; because the method is virtual, a subclass can supply the
			// step.
			return;
		}
	}



}
