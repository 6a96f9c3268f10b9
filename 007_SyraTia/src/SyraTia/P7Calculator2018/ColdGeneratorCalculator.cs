/*
 * Works out, for one cold generator component, its performance figures (EER, SEER, zeta and the
 * storage, parallel/sequence, free-cooling and partial-load factors) and its monthly output,
 * electrical, thermal, auxiliary and recooling energy. CalculateGeneration is the entry point: RV
 * components branch off to their own path, and the others get f_SP, f_Par/f_Seq and PLV_AV before
 * a chiller-kind method fills the monthly arrays. GetGenerationParameterCircuit and
 * GetGenerationParameterUnit build the operating-data factors as load-weighted averages over the
 * linked zones. CalculateGeneration and the RV path read those factors (PLV_AV, f_R_AV, f_FC,
 * f_R_FC, f_c_part, n_mech, V). A table lookup that returns -99 or less counts as a miss: the code
 * raises an error event when an event sink exists and carries on with 0.
 */
using System;
using DIN18599DataModel.DIN18599Utilities;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using Chiller = DIN18599DataModel.DIN18599Enumerations.P7Enums.Chiller;
using ChillerCompression = DIN18599DataModel.DIN18599Enumerations.P7Enums.ChillerCompression;
using SystemType = DIN18599DataModel.DIN18599Enumerations.P7Enums.SystemType;
using MultiProcessingSystemTypes = DIN18599DataModel.DIN18599Enumerations.P7Enums.MultiProcessingSystemTypes;
using ChillerRV = DIN18599DataModel.DIN18599Enumerations.P6Enums.ChillerRV;
using SystemTypeRV = DIN18599DataModel.DIN18599Enumerations.P6Enums.SystemTypeRV;
using CircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType;
using ModeCalculateC_wirk = DIN18599DataModel.DIN18599Enumerations.P2Enums.ModeCalculateC_wirk;

namespace SyraTia.P7Calculator2018
{
	/// <summary>
	/// Overrides the generation steps of the P7 base calculator. theAdditionalInterfaces, taken
	/// from the base, supplies the P6/P7 parameter tables and the optional event sink used by every
	/// method below.
	/// </summary>
	internal class ColdGeneratorCalculator : DIN18599P7Calculator.P7CalculatorGeneration
	{
		internal ColdGeneratorCalculator(AdditionalInterfaces additionalInterfaces) : base(additionalInterfaces)
		{
		}

		/// <summary>
		/// The steps run in order because later ones read what earlier ones wrote. f_SP, f_Par and
		/// f_Seq are stored on the component before any SEER product uses them. PLV_AV is
		/// synchronised in one direction: an externally given generator value overwrites the
		/// operating data, and otherwise the generator takes the operating-data value. Either way
		/// both sides hold the same PLV_AV afterwards.
		/// </summary>
		protected internal override void CalculateGeneration(P7ColdGeneratorComponent pGenerator, P7OperatingData pOP, P7ColdGenerationUnit pcUnit)
		{
			// RV components take their own route and return at once, so they skip the storage,
			// parallel/sequence and PLV_AV steps and the chiller-kind switch.
			if (pGenerator is P7ColdGeneratorComponentRV RVComponent)
			{
				CalculateRvChiller(RVComponent, pOP, pcUnit);
				return;
			}

			//Erzeuger holen
			P7ColdGenerator lType = pGenerator.Generator;

			//f_SP holen
			pGenerator.ff_SP = Get_f_SP(pcUnit, pGenerator, lType);

			//f_Par und f_Seq holen
			Get_f_Par_f_Seq(pGenerator, lType);

			// PLV, AV 
			if (pGenerator.bPLV_AV_ExternalData)
				pOP.fPLV_AV = pGenerator.fPLV_AV;
			else
				pGenerator.fPLV_AV = pOP.fPLV_AV;

			// Chiller kinds not listed here fall to default, and the component's monthly arrays
			// are left as they were.
			switch (lType.enumChiller)
			{
				case (short)Chiller.Compression:
					// If the component has no energy source of its own, the lookup falls back to
					// the building's electrical energy source ID.
					P1EnergySource electricalEnergySource = pcUnit.Building.GetEnergySourceOrDefault(pGenerator.strEnergySource, pcUnit.Building.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy);
					// An electric compression chiller is assumed when no source is found or the
					// source category is not gas. A gas-category source goes to the gas VRF path
					// instead, and that path gets no recooling electricity.
					if ((electricalEnergySource == null || electricalEnergySource.enumCategory != (int)EnergySourceType.GAS))
					{
						CalculateCompressionChiller(pGenerator as P7ColdGeneratorComponentCompressionChiller, lType, pOP);

						// Verteilverluste
						CalculateRecoolingElectricity(pGenerator, pOP, pcUnit);
					}
					else
					{
						CalculatorCompressionGasVRF(pGenerator as P7ColdGeneratorComponentCompressionChiller, lType, pOP);
					}

					break;
				case (short)Chiller.Absorption:
					// Absorption chillers also reject heat through recooling, so they get the
					// recooling electricity step after their thermal figures (fzeta) are set.
					CalculateAbsorptionChiller(pGenerator as P7ColdGeneratorComponentAbsorptionChiller, lType, pOP);
					// Verteilverluste
					CalculateRecoolingElectricity(pGenerator, pOP, pcUnit);
					break;
				// Ground-probe and groundwater generators get no recooling electricity step.
				case (short)Chiller.GroundProbes:
					CalculateGenerator_GroundProbes(pGenerator as P7ColdGeneratorComponentGroundProbes, lType, pOP);
					break;
				case (short)Chiller.GroundWater:
					CalculateGroundWaterChiller(pGenerator as P7ColdGeneratorComponentGroundWater, lType, pOP);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Heat rejected at the recooler is the design cooling load plus the drive energy. For a
		/// load of 100 and an EER of 4, fQdot_R_outg is 100 × (1 + 1/4) = 125; for a zeta of 0.7 it
		/// is 100 × (1 + 1/0.7) ≈ 242.9. Compression components of any other compression subtype
		/// get no recooling electricity here.
		/// </summary>
		protected void CalculateRecoolingElectricity(P7ColdGeneratorComponent pGenerator, P7OperatingData pOP, P7ColdGenerationUnit pCUnit)
		{
			float contribution = pOP.fQdot_c_x_max;

			if (pGenerator is P7ColdGeneratorComponentAbsorptionChiller || pGenerator.Generator.enumCompressionChiller == (short)ChillerCompression.Compression)
			{
				// A design value counts as given when it is above -0.0001, so an entered 0 is used
				// as 0. Otherwise the unit's averaged f_R_AV is taken.
				pGenerator.ff_R_av = (pGenerator.ff_R_av_design > -0.0001f) ? (pGenerator.ff_R_av_design) : (pOP.ff_R_AV);

				if (pGenerator is P7ColdGeneratorComponentCompressionChiller)
					pGenerator.fQdot_R_outg = contribution * (1 + 1 / pGenerator.fEER);
				if (pGenerator is P7ColdGeneratorComponentAbsorptionChiller)
					pGenerator.fQdot_R_outg = contribution * (1 + 1 / pGenerator.fzeta);

				//q_R_elektr
				float q_R_elektr = theAdditionalInterfaces.theP7MethodParameters.Get_q_R_elektr(pGenerator.Generator.enumRecooling, pGenerator.Generator.enumRecoolingCircuit, pGenerator.Generator.bAdditionalSilencer);
				// On a table miss the specific recooling power is set to 0, which makes every
				// monthly recooling electricity value 0.
				if (q_R_elektr <= -99)
				{
					if (theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(pGenerator.strObjectID, pGenerator.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "q_R_elektr für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabelle 28.");

					pGenerator.fq_R_elektr = 0;
				}
				else
					pGenerator.fq_R_elektr = q_R_elektr;

				// Same override rule for the free-recooling factor: a design value wins, otherwise
				// the unit-level average from GetGenerationParameterUnit applies.
				pGenerator.ff_R_FC = (pGenerator.ff_R_FC_design > -0.0001f) ? (pGenerator.ff_R_FC_design) : (pOP.ff_R_FC);
				// Monthly electricity is heat flow × q_R_elektr × f_R_av × operating hours ×
				// f_R_FC. For 125 × 0.02 × 0.8 × 200 h × 1 the result is 400. Each month is added
				// onto the annual field as it is computed.
				for (short i = 0; i < 12; i++)
				{
					pGenerator.ft_R_op[i] = pOP.Monthly[i].ft_C_op;
					pGenerator.fQ_C_f_R_elektr[i] = pGenerator.fQdot_R_outg * pGenerator.fq_R_elektr * pGenerator.ff_R_av * pGenerator.ft_R_op[i] * pGenerator.ff_R_FC;					
					pGenerator.fQ_C_f_R_elektr_a += pGenerator.fQ_C_f_R_elektr[i];
				}
			}
		}

		/// <summary>
		/// Thermal drive energy comes from dividing the output by zeta. A table miss is reported
		/// and zeta becomes 0, and that zero then stops the monthly and design divisions below.
		/// </summary>
		protected void CalculateAbsorptionChiller(P7ColdGeneratorComponentAbsorptionChiller pcGen, P7ColdGenerator lType, P7OperatingData pOP)
		{
			float contribution = pOP.fQdot_c_x_max;
			float zeta = 1;

			// zeta bestimmen
			if (!pcGen.bzeta_ExternalData)
			{
				float fzeta = theAdditionalInterfaces.theP7MethodParameters.Get_zeta_2011(lType.fHeatWaterInletTemperature, lType.enumRecooling, lType.fWaterOutletTemperature, pcGen.enumRefrigerantMedium);
				if (fzeta <= -99)
				{
					if (theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(pcGen.strObjectID, pcGen.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "zeta für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabelle 27.");

					pcGen.fzeta = 0;
				}
				else
					pcGen.fzeta = fzeta;

				zeta = pcGen.fzeta;

			}
			else
				zeta = pcGen.fzeta;


			// PLV_AV scales zeta into a seasonal value. Example: zeta 0.7 × PLV_AV 0.95 = 0.665,
			// so 1000 of monthly output needs 1000 / 0.665 ≈ 1503.8 of heat. When the product is 0
			// or less, the output and thermal arrays are not written.
			pcGen.fzeta_AV = zeta * pOP.fPLV_AV;
			for (short i = 0; i < 12; i++)
				if (pcGen.fzeta_AV > 0f)
				{
					pcGen.fQ_C_outg[i] = pOP.Monthly[i].fQ_x_outg;
					pcGen.fQ_C_outg_therm[i] = pOP.Monthly[i].fQ_x_outg / pcGen.fzeta_AV;
				}

			// Design thermal power is the cooling load divided by the plain zeta, without PLV_AV:
			// 100 / 0.7 ≈ 142.9.
			if (zeta > 0f)
				pcGen.fQdot_C_therm = contribution / zeta;


			//Hilfsenergieverbrauch, thermisch
			if (lType.fHeatWaterInletTemperature >= 110f)
			{
				// A heating-water inlet of 110 or more takes the steam branch. The monthly heat
				// demand is scaled by f_m_ac_f, chosen by steam generation type, and stored on the
				// generator.
				pcGen.ff_m_ac_f = theAdditionalInterfaces.theP7MethodParameters.Get_f_m_ac_f(lType.enumSteamGeneration);

				for (short i = 0; i < 12; i++)
				{
					pcGen.fQ_C_f_therm[i] = pcGen.fQ_C_outg_therm[i] * pcGen.ff_m_ac_f;
				}
			}
			else
			{
				// Below 110 the heat demand and the inlet and return temperatures go into the
				// operating data instead, and the generator's fQ_C_f_therm months are not filled
				// in this branch.
				pOP.fQdot_C_therm = pcGen.fQdot_C_therm;
				pOP.ftheta_r_nutz = lType.fHeatWaterInletTemperature;
				pOP.ftheta_r_nutz_RL = lType.fHeatWaterOutletTemperature;
				for (short i = 0; i < 12; i++)
				{					
					pOP.Monthly[i].fQ_C_outg_therm = pcGen.fQ_C_outg_therm[i];
				}
			}

			//Hilfsenergie
			pcGen.fp_el_C_therm =  (pcGen.fp_el_C_therm_design > -0.99) ? pcGen.fp_el_C_therm_design :  theAdditionalInterfaces.theP7MethodParameters.Get_p_el_C_therm(pcGen.enumRefrigerantMedium);
			// Auxiliary electricity uses the p_el value chosen just above: the design value when
			// it is above -0.99, otherwise the refrigerant-based table value. Each month takes the
			// larger of the two operating-hour figures. Example: 100 × 20 × max(300, 250) / 1000 =
			// 600.
			for (short i = 0; i < 12; i++)
			{
				pcGen.Q_aux_C_f_therm[i] = contribution * pcGen.fp_el_C_therm * Math.Max(pOP.Monthly[i].ft_c_ac_op, pOP.Monthly[i].ft_c_op) / 1000;
			}
			// AddUp fills the aggregate value alongside the twelve months, and that aggregate is
			// what other code reads as the yearly figure.
			pcGen.Q_aux_C_f_therm.AddUp();
		}

		/// <summary>
		/// Defaults for a gas heat pump replace only the values not given externally: PLV_AV 0.95,
		/// EER 1.05 and P_rd_mot 0.4 unless a design value above -0.0001 exists. A unit not flagged
		/// as gas VRF gets only error event 0005 and no energy figures.
		/// </summary>
		private void CalculatorCompressionGasVRF(P7ColdGeneratorComponentCompressionChiller pcGen, P7ColdGenerator lType, P7OperatingData pOP)
		{
			//Gaswärmepumpe
			if (pOP.Configuration.bIsGasVRFSystem)
			{
				// set PLV and EER for gas VRF types
				if (pcGen.bPLV_AV_ExternalData == false)
					pcGen.fPLV_AV = 0.95f;
				if (pcGen.bEER_ExternalData == false)
					pcGen.fEER = 1.05f;
				if (pcGen.fP_rd_mot_design > -0.0001f)
				{
					pcGen.fP_rd_mot = pcGen.fP_rd_mot_design;
				}
				else
				{
					pcGen.fP_rd_mot = 0.4f;
				}
				//SEER
				pcGen.fSEER = pcGen.fEER * pcGen.fPLV_AV;
				// SEER here includes f_SP, f_Par and f_Seq but no free-cooling factor. With the
				// defaults and all factors 1, SEER = 1.05 × 0.95 = 0.9975.
				pcGen.fSEER = pcGen.fSEER * pcGen.ff_SP * pcGen.ff_Par * pcGen.ff_Seq;

				for (short i = 0; i < 12; i++)
				{
					if (pcGen.fSEER > 0f)
					{
						pcGen.fQ_C_outg[i] = pOP.Monthly[i].fQ_x_outg;
						// Output is divided by SEER and further by (1 + P_rd_mot). Example: 1000 /
						// 0.9975 / 1.4 ≈ 716.1.
						pcGen.fQ_C_f_elektr[i] = pOP.Monthly[i].fQ_x_outg / pcGen.fSEER / (1 + pcGen.fP_rd_mot);
					}
				}

			}
			else
			{
				{
					if (theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(pcGen.strObjectID, pcGen.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0005", "", true);
				}
			}
		}

		/// <summary>
		/// The branch depends on whether a design SEER exists (fSEER_design at -0.0001 or above).
		/// Without one, SEER is built from the table EER, the age factor, PLV_AV and four
		/// correction factors. With one, the design value is used directly for EER, EER_B and SEER.
		/// </summary>
		protected void CalculateCompressionChiller(P7ColdGeneratorComponentCompressionChiller pcGen, P7ColdGenerator lType, P7OperatingData pOP)
		{
			// The age factor applies only above 12 of design load; smaller units keep 1.0 whatever
			// their age. Example: load 50 with generator year 1987 fails the 1980 and 1985 tests,
			// passes the 1990 test and gets 0.92.
			if (pcGen.fSEER_design < -0.0001f)
			{
				// Bestandsfaktor ff_C_Bestand holen
				if (pOP.fQdot_c_x_max <= 12.0f)
					pcGen.ff_C_Bestand = 1.0f;
				else if (lType.sGeneratorAge <= 1980)
					pcGen.ff_C_Bestand = 0.82f;
				else if (lType.sGeneratorAge <= 1985)
					pcGen.ff_C_Bestand = 0.87f;
				else if (lType.sGeneratorAge <= 1990)
					pcGen.ff_C_Bestand = 0.92f;
				else if (lType.sGeneratorAge <= 2010)
					pcGen.ff_C_Bestand = 1.0f;
				else if (lType.sGeneratorAge <= 2015)
					pcGen.ff_C_Bestand = 1.06f;
				else
					pcGen.ff_C_Bestand = 1.1f;

				//EER_B
				if (pcGen.bEER_ExternalData == false)
				{
					// The table EER depends on system type, refrigerant, recooling, compressor,
					// the component's system, water outlet and evaporation temperatures and room
					// system. An externally given EER skips this whole block, so neither EER_B nor
					// the age factor is applied to it.
					float fEER = theAdditionalInterfaces.theP7MethodParameters.Get_EER(pOP.Configuration.enumSystemType, lType.enumRefrigerantMedium, lType.enumRecooling, lType.enumCompressor, pcGen.enumSystem, lType.fWaterOutletTemperature, lType.fEvaporationTemperature, lType.enumRoomSystem);
					if (fEER <= -99)
					{
						if (theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerError(pcGen.strObjectID, pcGen.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "EER für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen 20, 22, 24 und 25.");

						pcGen.fEER_B = 0;
					}
					else
						pcGen.fEER_B = fEER;


					// The two air-cooled corrections multiply when both apply. An EER_B of 3.0
					// becomes 3.0 × 0.83 × 0.95 ≈ 2.37.
					if (lType.enumCompressionChiller == (short)ChillerCompression.compressionAir)
					{
						if (pcGen.bAirCooledCompressionChillerInExhaustAir)
							pcGen.fEER_B = pcGen.fEER_B * 0.83f;
						if (pcGen.bAirCooledCompressionChillerIsSplitUnit)
							pcGen.fEER_B = pcGen.fEER_B * 0.95f;
					}


					//EER
					pcGen.fEER = pcGen.fEER_B * pcGen.ff_C_Bestand;
				}

				//Freecooling
				// ff_FC
				pcGen.ff_FC = (pcGen.ff_FC_design > -0.0001f) ? (pcGen.ff_FC_design) : (pOP.ff_FC);


				//SEER
				pcGen.fSEER = pcGen.fEER * pcGen.fPLV_AV;
				// Example SEER: EER 3.0 × PLV_AV 1.1 × f_SP 1 × f_Par 1 × f_Seq 1 × f_FC 1.2 =
				// 3.96. Any zero factor makes SEER 0, and the monthly loop below then writes
				// nothing.
				pcGen.fSEER = pcGen.fSEER * pcGen.ff_SP * pcGen.ff_Par * pcGen.ff_Seq * pcGen.ff_FC;
			}
			else
			{
				// Can only used if Qdot_max < 12 kW
				// (potential for error trigger if the Qdot_max case is not fulfilled)
				if (pOP.fQdot_c_x_max > 12f)
					if (theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerWarning(pcGen.strObjectID, pcGen.strName, (int)CalcAreaType.AreaP7, "P7_Calculation_Warning_0002", "");

				// PLV_AV is set to 1 because the design SEER already stands for seasonal behaviour
				// and is not scaled again.
				pcGen.fEER = pcGen.fSEER_design;
				pcGen.fPLV_AV = 1;
				pcGen.fEER_B = pcGen.fSEER_design;
				pcGen.fSEER = pcGen.fSEER_design;
			}

			// Monthly electricity is output divided by SEER. At 3.96, 1000 of output needs about
			// 252.5. With SEER 0 or less, both monthly arrays keep their earlier contents.
			for (short i = 0; i < 12; i++)
			{
				//Q_C_outg und Q_C_f_elektr
				if (pcGen.fSEER > 0f)
				{
					pcGen.fQ_C_outg[i] = pOP.Monthly[i].fQ_x_outg;
					pcGen.fQ_C_f_elektr[i] = pOP.Monthly[i].fQ_x_outg / pcGen.fSEER;
				}
			}
		}

		/// <summary>
		/// The EER table is read at the return water temperature minus 12 and by pump type. Neither
		/// f_SP nor any free-cooling factor enters this generator's figures.
		/// </summary>
		protected void CalculateGroundWaterChiller(P7ColdGeneratorComponentGroundWater pcGen, P7ColdGenerator lType, P7OperatingData pOP)
		{
			// EER
			pcGen.fEER = theAdditionalInterfaces.theP7MethodParameters.Get_EER_GroundWater((pcGen as P7ColdGeneratorComponentGroundWater).ftheta_W_Rueck - 12, pcGen.enumGroundWaterPumpType);

			//QC_reg
			for (short i = 0; i < 12; i++)
			{
				// Regained heat is the output minus the electricity, floored at 0. Example: output
				// 1000 with EER × PLV_AV × f_Par × f_Seq = 20 gives 50 of electricity and 950
				// regained.
				pcGen.fQ_C_outg[i] = pOP.Monthly[i].fQ_x_outg;
				// A zero product yields no electricity, as in the compression path.
				float lDenominator = pcGen.fEER * pcGen.fPLV_AV * pcGen.ff_Par * pcGen.ff_Seq;
				pcGen.fQ_C_f_elektr[i] = (lDenominator > 0f) ? pcGen.fQ_C_outg[i] / lDenominator : 0f;
				pcGen.QC_reg_GW[i] = Math.Max(pcGen.fQ_C_outg[i] - pcGen.fQ_C_f_elektr[i], 0f);
			}
			pcGen.fQ_C_outg.AddUp();
			pcGen.fQ_C_f_elektr.AddUp();
			pcGen.QC_reg_GW.AddUp();

			// SEER is the ratio of the yearly sums. When no electricity was computed, it falls
			// back to the factor product, which is then 0 or less by the check above.
			if (pcGen.fQ_C_f_elektr.fValue > 0)
				pcGen.fSEER = pcGen.fQ_C_outg.fValue / pcGen.fQ_C_f_elektr.fValue;
			else
				pcGen.fSEER = pcGen.fEER * pcGen.fPLV_AV * pcGen.ff_Par * pcGen.ff_Seq;
		}

		/// <summary>
		/// This follows the same path as the groundwater generator, except that the EER comes from
		/// the probe-count iteration and regained heat goes to QC_reg_GS.
		/// </summary>
		protected virtual void CalculateGenerator_GroundProbes(P7ColdGeneratorComponentGroundProbes pcGen, P7ColdGenerator lType, P7OperatingData pOP)
		{
			pcGen.fEER = CalculateEER_GroundProbes(pcGen, pOP);

			//QC_reg
			for (short i = 0; i < 12; i++)
			{
				pcGen.fQ_C_outg[i] = pOP.Monthly[i].fQ_x_outg;
				float lDenominator = pcGen.fEER * pcGen.fPLV_AV * pcGen.ff_Par * pcGen.ff_Seq;
				pcGen.fQ_C_f_elektr[i] = (lDenominator > 0f) ? pcGen.fQ_C_outg[i] / lDenominator : 0f;
				pcGen.QC_reg_GS[i] = Math.Max(pcGen.fQ_C_outg[i] - pcGen.fQ_C_f_elektr[i], 0f);
			}
			pcGen.fQ_C_f_elektr.AddUp();
			pcGen.fQ_C_outg.AddUp();
			pcGen.QC_reg_GS.AddUp();

			if (pcGen.fQ_C_f_elektr.fValue > 0)
				pcGen.fSEER = pcGen.fQ_C_outg.fValue / pcGen.fQ_C_f_elektr.fValue;
			else
				pcGen.fSEER = pcGen.fEER * pcGen.fPLV_AV * pcGen.ff_Par * pcGen.ff_Seq;

		}

		/// <summary>
		/// The probe count and the specific extraction rate depend on each other, so they are
		/// solved by fixed-point iteration. Starting from last=10 and n=1, the first pass always
		/// runs because |1 − 1/10| = 0.9. Example: load 30, probe length 100, q_ES 50 gives n = 30
		/// / 5000 × 1000 = 6, and the next lookup uses 6. The loop stops once n changes by 1 % or
		/// less, or after 10 passes.
		/// </summary>
		protected internal virtual float CalculateEER_GroundProbes(P7ColdGeneratorComponentGroundProbes pcGen, P7OperatingData pOP)
		{
			float Qdot_c_x_max = pOP.fQdot_c_x_max;

			//nSonden iterativ bestimmen
			float last_nSonden = 10;
			float nSonden = 1;
			short jCounter = 10;
			while (Math.Abs(1 - nSonden / last_nSonden) > 0.01 && jCounter > 0)
			{
				pcGen.fq_ES = theAdditionalInterfaces.theP7MethodParameters.Get_qES(pcGen.enumGroundType, pcGen.enumProbeType, pcGen.flt_ES, nSonden);
				last_nSonden = nSonden;
				nSonden = Qdot_c_x_max / (pcGen.flt_ES * pcGen.fq_ES) * 1000;
				jCounter--;
			}
			// The stored probe count is truncated toward zero, so 6.8 becomes 6. The final q_ES
			// and EER lookups use the unrounded value.
			pcGen.sNumProbes = (short)nSonden;
			pcGen.fq_ES = theAdditionalInterfaces.theP7MethodParameters.Get_qES(pcGen.enumGroundType, pcGen.enumProbeType, pcGen.flt_ES, nSonden);
			return theAdditionalInterfaces.theP7MethodParameters.Get_EER_GS(pcGen.enumGroundProbesPumpType, pcGen.enumGroundType, pcGen.enumProbeType, pcGen.flt_ES, nSonden);
		}

		/// <summary>
		/// Zusammenziehen des Bestimmens von r und Einbinden in ff_R_FC
		/// </summary>
		private float Bestimme_Ergebnis_ff_R_FC(P7ColdGeneratorComponent pcGen, P7ColdGenerator pcGenerator, P0Zone pZone, float theta_VL)
		{
			// Get_r_design runs before the early returns, so every call reads the zone's mode.
			// Only the compression subtype named Compression reaches the water free-recooling
			// table; any other subtype, or no free recooling, yields 1.
			float Tr = Get_r_design(pZone);

			if (pcGen.enumFreeReCooling == (short)FreeCooling.NoFreeCooling)
				return 1;

			if (pcGenerator.enumCompressionChiller == (short)ChillerCompression.Compression)
				return theAdditionalInterfaces.theP7MethodParameters.Get_f_R_FC_Water(Tr, pcGenerator.enumRecooling, pZone.BoundaryCondition.strUserProfileID, theta_VL, pcGen.bFreeCoolingServerRoomHighLoad, pcGen.enumFreeReCooling);
			else
				return 1;
		}

		/// <summary>
		/// Zusammenziehen des Bestimmens von r und Einbinden in ff_FC
		/// </summary>
		private float Bestimme_Ergebnis_ff_FC(P7ColdGeneratorComponent pcGen, P7ColdGenerator pcGenerator, P0Zone pZone, float theta_VL)
		{
			// Returns 1 only when both free cooling and free recooling are absent. The water table
			// receives the free-recooling setting, and the air table receives the chiller kind
			// instead.
			float Tr = Get_r_design(pZone);

			if (pcGen.enumFreeCooling == (short)FreeCooling.NoFreeCooling && pcGen.enumFreeReCooling == (short)FreeCooling.NoFreeCooling)
				return 1;

			if (pcGenerator.enumCompressionChiller == (short)ChillerCompression.Compression)
				return theAdditionalInterfaces.theP7MethodParameters.Get_f_FC_Water(Tr, pcGenerator.enumRecooling, pZone.BoundaryCondition.strUserProfileID, theta_VL, pcGen.bFreeCoolingServerRoomHighLoad, pcGen.enumFreeReCooling);
			else if (pcGenerator.enumCompressionChiller == (short)ChillerCompression.compressionAir)
			{
				return theAdditionalInterfaces.theP7MethodParameters.Get_f_FC_Air(Tr, pcGenerator.enumChiller, pZone.BoundaryCondition.strUserProfileID, theta_VL, pcGen.bFreeCoolingServerRoomHighLoad);
			}
			else
				return 1;

		}

		/// <summary>
		/// PLV_AV is averaged over the circuit's zones, weighted by annual cooling demand ×
		/// contribution; AC zones use their ventilation cooling demand as the weight. Example: PLV
		/// 1.2 at weight 100 and 0.9 at weight 300 give (120 + 270) / 400 = 0.975. A zone ID that
		/// resolves to null ends its loop, so later relations in that list are not counted.
		/// </summary>
		protected internal override void GetGenerationParameterCircuit(P7Circuit pCircuit, P7ColdGenerationUnit pUnit, float pContribution, DIN18599Building pBuilding)
		{
			// PLV_AV
			float Gewichtung = 0;
			float Summe = 0;
			float PLV_AV_Value;
			bool bPLV_AV_Missing = false;

			foreach (P0ZoneRelation zone in pCircuit.OperatingData.ZoneRelationColdWater)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				if (lZone == null)
					break;

				// The last argument of the table call is 0 in the PLV_AV passes and 1 in the
				// f_R_AV passes; the same call serves both quantities.
				PLV_AV_Value = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV_fR_AV_2011((Chiller)pUnit.OperatingData.Configuration.enumChiller, (ChillerCompression)pUnit.OperatingData.Configuration.enumCompressionChiller, (SystemType)pUnit.OperatingData.Configuration.enumSystemType, lZone.BoundaryCondition.strUserProfileID, pCircuit.enCircuitType, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, 1, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling, 0);
				// A table miss returns a value at or below -99. It is reported and left out of
				// the weighted sum, and the circuit value stays 0.
				if (PLV_AV_Value < -99 && !pUnit.OperatingData.Configuration.bIsGasVRFSystem)
				{
					if (theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "PLV_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");

					pCircuit.OperatingData.fPLV_AV = 0;
					// The flag keeps the averaged value from the remaining zones from overwriting
					// the 0 set here.
					bPLV_AV_Missing = true;
					continue;
				}

				Summe = Summe + PLV_AV_Value * lZone.P2Results.Q_c_b_a.fValue * zone.fContribution;
				Gewichtung = Gewichtung + lZone.P2Results.Q_c_b_a.fValue * zone.fContribution;
			}

			//Zusammenziehen AZUK - Anfang
			foreach (P0ZoneRelation zone in pCircuit.OperatingData.ZoneRelationColdWaterForAC)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				if (lZone == null)
					break;

				PLV_AV_Value = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV_fR_AV_2011((Chiller)pUnit.OperatingData.Configuration.enumChiller, (ChillerCompression)pUnit.OperatingData.Configuration.enumCompressionChiller, (SystemType)pUnit.OperatingData.Configuration.enumSystemType, lZone.BoundaryCondition.strUserProfileID, pCircuit.enCircuitType, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, 1, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling, 0);

				if (PLV_AV_Value < -99 && !pUnit.OperatingData.Configuration.bIsGasVRFSystem)
				{
					if (theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "PLV_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");

					pCircuit.OperatingData.fPLV_AV = 0;
					bPLV_AV_Missing = true;
					continue;
				}

				Summe = Summe + PLV_AV_Value * lZone.P3Results.fQ_V_c_b.fValue * zone.fContribution;
				Gewichtung = Gewichtung + lZone.P3Results.fQ_V_c_b.fValue * zone.fContribution;
			}
			//Zusammenziehen AZUK - Ende

			if (Gewichtung > 0)
				Summe = Summe / Gewichtung;
			else
				Summe = 0;

			// A gas VRF unit is exempt from the miss check. Otherwise an average of -99 or less is
			// reported and replaced by 0. When no zone carries weight, the average is 0 and is
			// stored, unless a miss was flagged.
			if (Summe <= -99 && !pUnit.OperatingData.Configuration.bIsGasVRFSystem)
			{
				if (theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "PLV_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");

				pCircuit.OperatingData.fPLV_AV = 0;
			}
			else if (!bPLV_AV_Missing)
				pCircuit.OperatingData.fPLV_AV = Summe;

			// f_R_AV
			Summe = 0;
			Gewichtung = 0;

			// The f_R_AV average is weighted by each zone's peak cooling load instead of annual
			// demand, and there is no per-zone miss check here. Only the averaged value is
			// checked.
			foreach (P0ZoneRelation zone in pCircuit.OperatingData.ZoneRelationColdWater)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				if (lZone == null)
					break;

				PLV_AV_Value = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV_fR_AV_2011((Chiller)pUnit.OperatingData.Configuration.enumChiller, (ChillerCompression)pUnit.OperatingData.Configuration.enumCompressionChiller, (SystemType)pUnit.OperatingData.Configuration.enumSystemType, lZone.BoundaryCondition.strUserProfileID, pCircuit.enCircuitType, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, 1, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling, 1);

				Summe = Summe + PLV_AV_Value * lZone.P2Results.Qdot_c_max.fQdot_c_max_res * zone.fContribution;
				Gewichtung = Gewichtung + lZone.P2Results.Qdot_c_max.fQdot_c_max_res * zone.fContribution;
			}
			//Zusammenziehen AZUK - Anfang
			foreach (P0ZoneRelation zone in pCircuit.OperatingData.ZoneRelationColdWaterForAC)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				if (lZone == null)
					break;

				PLV_AV_Value = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV_fR_AV_2011((Chiller)pUnit.OperatingData.Configuration.enumChiller, (ChillerCompression)pUnit.OperatingData.Configuration.enumCompressionChiller, (SystemType)pUnit.OperatingData.Configuration.enumSystemType, lZone.BoundaryCondition.strUserProfileID, pCircuit.enCircuitType, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, 1, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling, 1);

				// AC zones without P3 results add nothing to the sum or the weight, although the
				// table is still queried for them.
				if (lZone.P3Results != null)
				{
					Summe = Summe + PLV_AV_Value * lZone.P3Results.fQdot_c_ac_max * zone.fContribution;
					Gewichtung = Gewichtung + lZone.P3Results.fQdot_c_ac_max * zone.fContribution;
				}
			}
			//Zusammenziehen AZUK - Ende


			if (Gewichtung > 0)
				Summe = Summe / Gewichtung;
			else
				Summe = 0;

			// Same end check as for PLV_AV, but without the missing-zone flag, so any averaged
			// value above -99 is stored.
			if (Summe <= -99 && !pUnit.OperatingData.Configuration.bIsGasVRFSystem)
			{
				if (theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "f_R_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");

				pCircuit.OperatingData.ff_R_AV = 0;
			}
			else
				pCircuit.OperatingData.ff_R_AV = Summe;
		}

		/// <summary>
		/// Mirrors the circuit version for the whole unit. The circuit type is fixed per list, NoAC
		/// for room zones and AC for AC zones, and PLV_AV misses are checked only on the averaged
		/// value. The method also sets f_FC, f_R_FC, f_Nutz and the RV area, volume and air-change
		/// aggregates.
		/// </summary>
		protected internal override void GetGenerationParameterUnit(P7ColdGenerationUnit pUnit, float pContribution, DIN18599Building pBuilding)
		{
			// PLV_AV
			float Gewichtung = 0;
			float PLV_AV_Value;
			float Summe = 0;
			float Summe_MaxQ = 0;

			foreach (P0ZoneRelation zone in pUnit.OperatingData.ZoneRelationColdWater)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				if (lZone == null)
					break;

				PLV_AV_Value = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV_fR_AV_2011((Chiller)pUnit.OperatingData.Configuration.enumChiller, (ChillerCompression)pUnit.OperatingData.Configuration.enumCompressionChiller, (SystemType)pUnit.OperatingData.Configuration.enumSystemType, lZone.BoundaryCondition.strUserProfileID, CircuitType.NoAC, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, 1, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling, 0);

				Summe = Summe + PLV_AV_Value * lZone.P2Results.Q_c_b_a.fValue * zone.fContribution;
				Gewichtung = Gewichtung + lZone.P2Results.Q_c_b_a.fValue * zone.fContribution;
			}

			//Zusammenziehen AZUK - Anfang
			foreach (P0ZoneRelation zone in pUnit.OperatingData.ZoneRelationColdWaterForAC)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				if (lZone == null)
					break;

				PLV_AV_Value = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV_fR_AV_2011((Chiller)pUnit.OperatingData.Configuration.enumChiller, (ChillerCompression)pUnit.OperatingData.Configuration.enumCompressionChiller, (SystemType)pUnit.OperatingData.Configuration.enumSystemType, lZone.BoundaryCondition.strUserProfileID, CircuitType.AC, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, 1, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling, 0);

				Summe = Summe + PLV_AV_Value * lZone.P3Results.fQ_V_c_b.fValue * zone.fContribution;
				Gewichtung = Gewichtung + lZone.P3Results.fQ_V_c_b.fValue * zone.fContribution;
			}
			//Zusammenziehen AZUK - Ende

			if (Gewichtung > 0)
				Summe = Summe / Gewichtung;
			else
				Summe = 0;

			if (Summe <= -99 && !pUnit.OperatingData.Configuration.bIsGasVRFSystem)
			{
				if (theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "PLV_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");

				pUnit.OperatingData.fPLV_AV = 0;
			}
			else
				pUnit.OperatingData.fPLV_AV = Summe;


			// f_R_AV
			Summe = 0;
			Gewichtung = 0;

			foreach (P0ZoneRelation zone in pUnit.OperatingData.ZoneRelationColdWater)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				if (lZone == null)
					break;

				PLV_AV_Value = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV_fR_AV_2011((Chiller)pUnit.OperatingData.Configuration.enumChiller, (ChillerCompression)pUnit.OperatingData.Configuration.enumCompressionChiller, (SystemType)pUnit.OperatingData.Configuration.enumSystemType, lZone.BoundaryCondition.strUserProfileID, CircuitType.NoAC, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, 1, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling, 1);

				Summe = Summe + PLV_AV_Value * lZone.P2Results.Qdot_c_max.fQdot_c_max_res * zone.fContribution;
				Gewichtung = Gewichtung + lZone.P2Results.Qdot_c_max.fQdot_c_max_res * zone.fContribution;
			}
			//Zusammenziehen AZUK - Anfang
			foreach (P0ZoneRelation zone in pUnit.OperatingData.ZoneRelationColdWaterForAC)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				if (lZone == null)
					break;

				PLV_AV_Value = theAdditionalInterfaces.theP7MethodParameters.Get_PLV_AV_fR_AV_2011((Chiller)pUnit.OperatingData.Configuration.enumChiller, (ChillerCompression)pUnit.OperatingData.Configuration.enumCompressionChiller, (SystemType)pUnit.OperatingData.Configuration.enumSystemType, lZone.BoundaryCondition.strUserProfileID, CircuitType.AC, pUnit.OperatingData.enumHumidificationRequirement, pUnit.OperatingData.enumTypeHeatRecovery, 1, pUnit.OperatingData.Configuration.enumColdWaterInlet, pUnit.OperatingData.Configuration.enumRecooling, 1);

				if (lZone.P3Results != null)
				{
					Summe = Summe + PLV_AV_Value * lZone.P3Results.fQdot_c_ac_max * zone.fContribution;
					Gewichtung = Gewichtung + lZone.P3Results.fQdot_c_ac_max * zone.fContribution;
				}
			}
			//Zusammenziehen AZUK - Ende

			if (Gewichtung > 0)
				Summe = Summe / Gewichtung;
			else
				Summe = 0;

			if (Summe <= -99 && !pUnit.OperatingData.Configuration.bIsGasVRFSystem)
			{
				if (theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerError(pUnit.strObjectID, pUnit.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "f_R_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-7, Tabellen A.2 bis A.15.");

				pUnit.OperatingData.ff_R_AV = 0;
			}
			else
				pUnit.OperatingData.ff_R_AV = Summe;



			// ff_FC und ff_R_FC
			float f_R;
			float f_FC;
			Summe = 0;
			Summe_MaxQ = 0;
			Gewichtung = 0;
			// Free-cooling factors come from the first generator only. Without generators, or when
			// the first one is not a P7ColdGeneratorComponent, both factors are 1.
			if (pUnit.Generators.Count > 0)
			{
				if (pUnit.Generators[0] is P7ColdGeneratorComponent)
				{
					P7ColdGeneratorComponent pGen = (P7ColdGeneratorComponent)pUnit.Generators[0];

					foreach (P0ZoneRelation zone in pUnit.OperatingData.ZoneRelationColdWater)
					{
						P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
						if (lZone == null)
							break;

						f_FC = Bestimme_Ergebnis_ff_FC(pGen, pGen.Generator, lZone, pUnit.OperatingData.ftheta_VL);
						Summe = Summe + f_FC * lZone.P2Results.Qdot_c_max.fQdot_c_max_res * zone.fContribution;
						f_R = Bestimme_Ergebnis_ff_R_FC(pGen, pGen.Generator, lZone, pUnit.OperatingData.ftheta_VL);
						Summe_MaxQ = Summe_MaxQ + f_R * lZone.P2Results.Qdot_c_max.fQdot_c_max_res * zone.fContribution;
						Gewichtung = Gewichtung + lZone.P2Results.Qdot_c_max.fQdot_c_max_res * zone.fContribution;
					}

					//Zusammenziehen AZUK - Anfang
					foreach (P0ZoneRelation zone in pUnit.OperatingData.ZoneRelationColdWaterForAC)
					{
						P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
						if (lZone == null)
							break;

						// An AC zone's weight is its AC peak load. It falls back to the zone's
						// plain peak load when that value is below 0.0001 or P3 results are
						// missing.
						float fQdot_c_max = 0f;
						if (lZone.P3Results != null)
							fQdot_c_max = lZone.P3Results.fQdot_c_ac_max;

						if (fQdot_c_max < 0.0001f && lZone.P2Results.Qdot_c_max != null)
							fQdot_c_max = lZone.P2Results.Qdot_c_max.fQdot_c_max;

						f_FC = Bestimme_Ergebnis_ff_FC(pGen, pGen.Generator, lZone, pUnit.OperatingData.ftheta_VL);
						Summe = Summe + f_FC * fQdot_c_max * zone.fContribution;
						f_R = Bestimme_Ergebnis_ff_R_FC(pGen, pGen.Generator, lZone, pUnit.OperatingData.ftheta_VL);
						Summe_MaxQ = Summe_MaxQ + f_R * fQdot_c_max * zone.fContribution;
						Gewichtung = Gewichtung + fQdot_c_max * zone.fContribution;
					}
					//Zusammenziehen AZUK - Ende

					if (Gewichtung > 0)
					{
						// f_FC and f_R_FC share one weight, the peak loads. Example: f_FC 1.3 at
						// 40 and 1.0 at 60 give (52 + 60) / 100 = 1.12.
						pUnit.OperatingData.ff_FC = Summe / Gewichtung;
						pUnit.OperatingData.ff_R_FC = Summe_MaxQ / Gewichtung;
					}
					else
					{
						// When the total weight is 0, neither factor changes SEER or recooling
						// electricity.
						pUnit.OperatingData.ff_FC = 1;
						pUnit.OperatingData.ff_R_FC = 1;
					}
				}
				else
				{
					pUnit.OperatingData.ff_FC = 1;
					pUnit.OperatingData.ff_R_FC = 1;
				}
			}
			else
			{
				pUnit.OperatingData.ff_FC = 1;
				pUnit.OperatingData.ff_R_FC = 1;
			}


			//ff_Nutz
			pUnit.OperatingData.ff_Nutz = 0;
			// f_Nutz is the largest Get_t_j_D5 value over the room zones. The first loop queries
			// humidification case 0, and the second queries each zone's own requirement. Zones are
			// not null-checked in these loops.
			foreach (P0ZoneRelation zone in pUnit.OperatingData.ZoneRelationColdWater)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				pUnit.OperatingData.ff_Nutz = Math.Max(pUnit.OperatingData.ff_Nutz, theAdditionalInterfaces.theP7MethodParameters.Get_t_j_D5(lZone.BoundaryCondition.strUserProfileID, (short)0));
			}
			foreach (P0ZoneRelation zone in pUnit.OperatingData.ZoneRelationColdWater)
			{
				P0Zone lZone = pBuilding.GetZone(zone.strZoneID);
				pUnit.OperatingData.ff_Nutz = Math.Max(pUnit.OperatingData.ff_Nutz, theAdditionalInterfaces.theP7MethodParameters.Get_t_j_D5(lZone.BoundaryCondition.strUserProfileID, lZone.BoundaryCondition.UserProfile.enumHumidificationRequirement));
			}

			// RV aggregates: f_c_part is total A_N_c over total A_NGF, and n_mech is averaged by
			// zone volume. Example: A_NGF 200 and 300 with A_N_c 150 and 300 give 450 / 500 = 0.9.
			float Gesamt = 0;
			float Summe_links = 0;
			pUnit.OperatingData.ff_c_part = 0;
			pUnit.OperatingData.fn_mech = 0;
			pUnit.OperatingData.fV = 0;
			foreach (P0ZoneRelation zoneRV in pUnit.OperatingData.ZoneRelationCoolingRV)
			{
				P0Zone currentZone = pBuilding.GetZone(zoneRV.strZoneID);

				Gesamt = Gesamt + currentZone.Geometry.fA_NGF;
				Summe_links = Summe_links + currentZone.Geometry.fV_e;
				pUnit.OperatingData.ff_c_part = pUnit.OperatingData.ff_c_part + currentZone.BoundaryCondition.fA_N_c;
				pUnit.OperatingData.fV = pUnit.OperatingData.fV + currentZone.Geometry.fV_e;

				// Only the first ventilation entry of a zone supplies n_mech. Zones without
				// entries add volume to the divisor but nothing to the sum.
				if (currentZone.P2Results.H_V_mech_nutz != null)
					if (currentZone.P2Results.H_V_mech_nutz.Length != 0)
						pUnit.OperatingData.fn_mech = pUnit.OperatingData.fn_mech + currentZone.P2Results.H_V_mech_nutz[0].fn_mech * currentZone.Geometry.fV_e;

			}

			// Both divisions are skipped for a zero total, leaving the raw sums in place.
			if (Gesamt > 0)
				pUnit.OperatingData.ff_c_part = pUnit.OperatingData.ff_c_part / Gesamt;
			if (Summe_links > 0)
				pUnit.OperatingData.fn_mech = pUnit.OperatingData.fn_mech / Summe_links;
		}

		/// <summary>
		/// With storage, the component's system type is mapped to storage group 0, 1 or 2 for the
		/// table lookup. Without storage the factor is 1.
		/// </summary>
		private float Get_f_SP(P7ColdGenerationUnit pc, P7ColdGeneratorComponent pc_temp, P7ColdGenerator lType)
		{
			if ((P7Storage)pc.enumCoolingStorageType == P7Storage.NoStorage)
				return 1;
			else
			{
				short storagae_type = 0;
				switch ((SystemType)pc_temp.enumSystem)
				{
					case SystemType.ClosedCracCoolingCeling:
					case SystemType.DecentralisedRoomConditioner:
					case SystemType.InductionUnit:
					case SystemType.RadiationCeiling:
					case SystemType.ConcreteCoreConditioning:
					case SystemType.ConvectorHeaterCooler:
					case SystemType.DisplacementVentilationxSK:
						storagae_type = 0;
						break;
					case SystemType.ClosedCracCoolingFloor:
					case SystemType.ParticleReinforcedCement:
					case SystemType.ConcreteSuspendedCeilingAirTight:
						storagae_type = 1;
						break;
					case SystemType.DisplacementVentilation:
					case SystemType.HybridUnit:
					case SystemType.AirProcessingA:
					case SystemType.AirProcessingBCD:
						storagae_type = 2;
						break;
					// An unmapped system type raises a warning and gives factor 1 instead of a
					// lookup.
					default:
						if (theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerWarning(pc_temp.strObjectID, pc_temp.strName, (int)CalcAreaType.AreaP6, "P7_Calculator_Warning_0001");
						return 1;
				}
				return theAdditionalInterfaces.theP7MethodParameters.Get_f_SP(pc.enumCoolingStorageType, storagae_type);
			}
		}

		/// <summary>
		/// A design f_Par is checked first and sets f_Seq to 1; only without it is a design f_Seq
		/// used, with f_Par set to 1. Both are used when at or above -0.0001.
		/// </summary>
		private void Get_f_Par_f_Seq(P7ColdGeneratorComponent pc_temp, P7ColdGenerator lType)
		{
			//Design-Werte vorhanden?
			if (pc_temp.ff_Par_design > -0.0001f)
			{
				pc_temp.ff_Par = pc_temp.ff_Par_design;
				pc_temp.ff_Seq = 1;
				return;
			}
			if (pc_temp.ff_Seq_design > -0.0001f)
			{
				pc_temp.ff_Seq = pc_temp.ff_Seq_design;
				pc_temp.ff_Par = 1;
				return;
			}

			//Einfacher Fall
			if ((Chiller)lType.enumChiller == Chiller.Absorption)
			{
				// Absorption chillers get 1 for both factors and no table lookup.
				pc_temp.ff_Par = 1;
				pc_temp.ff_Seq = 1;
				return;
			}

			// Groundwater and ground-probe generators use reference group 0. Compression chillers
			// are grouped 0 to 3 by system type, and unlisted system types also stay at 0.
			short reference_system_temp = 0;
			switch ((Chiller)lType.enumChiller)
			{
				case Chiller.GroundWater:
				case Chiller.GroundProbes:
					reference_system_temp = 0;
					break;
				case Chiller.Compression:
					switch ((SystemType)pc_temp.enumSystem)
					{
						case SystemType.DisplacementVentilation:
						case SystemType.HybridUnit:
						case SystemType.AirProcessingA:
						case SystemType.AirProcessingBCD:
							reference_system_temp = 0;
							break;
						case SystemType.ClosedCracCoolingCeling:
						case SystemType.RadiationCeiling:
						case SystemType.ConcreteCoreConditioning:
							reference_system_temp = 1;
							break;
						case SystemType.DecentralisedRoomConditioner:
						case SystemType.ConvectorHeaterCooler:
						case SystemType.DisplacementVentilationxSK:
							reference_system_temp = 2;
							break;
						case SystemType.ClosedCracCoolingFloor:
						case SystemType.ParticleReinforcedCement:
						case SystemType.ConcreteSuspendedCeilingAirTight:
						case SystemType.InductionUnit:
							reference_system_temp = 3;
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}

			// The parallel and sequence types each fill one factor from Get_fPar_fSeq and set the
			// other to 1. An unlisted type leaves both factors as they were.
			switch ((MultiProcessingSystemTypes)pc_temp.enumMultiProcessingSystemType)
			{
				case MultiProcessingSystemTypes.NoGenerators:
					pc_temp.ff_Par = 1;
					pc_temp.ff_Seq = 1;
					break;
				case MultiProcessingSystemTypes.LargeParallel:
				case MultiProcessingSystemTypes.SmallParallel:
					pc_temp.ff_Par = 1;
					pc_temp.ff_Seq = theAdditionalInterfaces.theP7MethodParameters.Get_fPar_fSeq(pc_temp.enumMultiProcessingSystemType, reference_system_temp);
					break;
				case MultiProcessingSystemTypes.LargeSequence:
				case MultiProcessingSystemTypes.SmallSequence:
					pc_temp.ff_Par = theAdditionalInterfaces.theP7MethodParameters.Get_fPar_fSeq(pc_temp.enumMultiProcessingSystemType, reference_system_temp);
					pc_temp.ff_Seq = 1;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Returns the zone's own C_wirk value in the from_Cw mode, fixed values for the three
		/// other modes, and 90 for any mode not listed.
		/// </summary>
		private float Get_r_design(P0Zone pZone)
		{
			switch ((ModeCalculateC_wirk)pZone.enumCalculateC_wirk)
			{
				case ModeCalculateC_wirk.ModeCalculateC_wirk_from_Cw:
					return pZone.fC_wirk_DIN13768;
				case ModeCalculateC_wirk.ModeCalculateC_wirk_09:
					return 50;
				case ModeCalculateC_wirk.ModeCalculateC_wirk_13:
					return 90;
				case ModeCalculateC_wirk.ModeCalculateC_wirk_17:
					return 130;
				default:
					return 90;
			}
		}

		/// <summary>
		/// The limit factor has to be determined first, because the monthly demand reduction below
		/// uses it.
		/// </summary>
		protected void CalculateRvChiller(P7ColdGeneratorComponentRV pcGen, P7OperatingData pOP, P7ColdGenerationUnit pcUnit)
		{
			DetermineRvCoolingLimit(pcGen);

			pOP.ff_c_limit = pcGen.ff_c_limit;

			float aQ;
			for (short i = 0; i < 12; i++)
			{
				// The cut aQ is demand × (1 − f_c_limit × f_c_part), so the remaining demand is
				// demand × f_c_limit × f_c_part. Example: 1000 × (1 − 0.8 × 0.9) = 280, leaving
				// 720. The same 280 is subtracted from the unit's monthly result, and AddUp then
				// refreshes its totals.
				aQ = pOP.Monthly[i].fQ_c_b * (1 - pcGen.ff_c_limit * pOP.ff_c_part);
				pOP.Monthly[i].fQ_c_b = pOP.Monthly[i].fQ_c_b - aQ;
				pcUnit.ResultsEnergy.Monthly[i].fQ_c_rc.b = pcUnit.ResultsEnergy.Monthly[i].fQ_c_rc.b - aQ;
			}
			pcUnit.ResultsEnergy.AddUp();

			// f_g_cu does not depend on the month, so every month gets the same factor. The extra
			// generated amount is that factor times the month's output.
			for (short i = 0; i < 12; i++)
			{
				//f_g_cu
				pcGen.f_g_cu[i] = CalculatorRV_f_g_cu(pcGen);

				//Qrc,g
				pcGen.Q_rc_g[i] = pcGen.f_g_cu[i] * pOP.Monthly[i].fQ_x_outg;
			}
			pcGen.Q_rc_g.AddUp();


			//Q_C_f_elektr
			P0MonthlyValue p1 = new P0MonthlyValue();
			P0MonthlyValue p2 = new P0MonthlyValue();
			P0MonthlyValue p3 = new P0MonthlyValue();
			P0MonthlyValue p4 = new P0MonthlyValue();
			if (pcGen.enumChillerRV == (short)ChillerRV.Absorption)
				pcGen.fP_el_c_therm = theAdditionalInterfaces.theP6MethodParameters.Get_P_el_c_therm(pcGen.enumSystemTypeRV);
			else
				pcGen.fP_el_c_therm = 0;

			for (short i = 0; i < 12; i++)
			{
				p1[i] = 0.001f * pcGen.fp_el_fan * pOP.fn_mech * pOP.fV * pOP.Monthly[i].ft_rc_limit * 1;
				p2[i] = 0.001f * pcGen.fP_pu_sum * pOP.Monthly[i].ft_rc_limit;
				p3[i] = 0.001f * ((pcGen.fP_el_c * pOP.Monthly[i].ft_rc_limit) + pcGen.fP_el_c_P0 * (Utilities.GetDaysPerMonth(i) * 24f - pOP.Monthly[i].ft_rc_limit));
				p4[i] = 0.001f * pOP.fQdot_C_therm * pcGen.fP_el_c_therm * pOP.Monthly[i].ft_rc_limit;
			}
			pcGen.fQ_C_f_elektr = p1 + p2 + p3 + p4;
			pcGen.fQ_C_f_elektr.AddUp();


			switch ((ChillerRV)pcGen.enumChillerRV)
			{
				// Compression adds (output + Q_rc_g) / (EER × PLV_AV) to the base electricity.
				// Example: (1000 + 20) / (4 × 0.9) ≈ 283.3.
				case ChillerRV.Compression:
									
					if (pcGen.bEER_ExternalData == false)
						pcGen.fEER = CalculatorRV_EER(pcGen, pOP);

					if (pcGen.bPLV_AV_ExternalData == false)
						pcGen.fPLV_AV = CalculatorRV_PLV_AV(pcGen);

					//Q_C_f_elektr
					for (short i = 0; i < 12; i++)
					{
						pcGen.fQ_C_f_elektr[i] = pcGen.fQ_C_f_elektr[i] + (pOP.Monthly[i].fQ_x_outg + pcGen.Q_rc_g[i]) / (pcGen.fEER * pcGen.fPLV_AV);
					}
					break;
				// Absorption fixes PLV_AV at 0.95 even when external PLV data is flagged. It adds
				// output / (zeta × 0.95) + Q_rc_g onto the monthly heat demand.
				case ChillerRV.Absorption:
					
					if (pcGen.bzeta_ExternalData == false)
						pcGen.fzeta = CalculatorRV_zeta(pcGen, pOP);

					
					pcGen.fPLV_AV = 0.95f;

					
					for (short i = 0; i < 12; i++)
					{
						pcGen.fQ_C_outg_therm[i] = pcGen.fQ_C_outg_therm[i] + (pOP.Monthly[i].fQ_x_outg / (pcGen.fzeta * pcGen.fPLV_AV)) + pcGen.Q_rc_g[i];
					}
					break;
				// Adsorption writes 0 into each month's heat demand, and the electricity stays the
				// base sum.
				case ChillerRV.Adsorption:
					//Adsorptionskältemaschine
					for (short i = 0; i < 12; i++)
					{
						pcGen.fQ_C_f_elektr[i] = pcGen.fQ_C_f_elektr[i] + (pcGen.fQ_C_outg_therm[i] = 0);
					}
					break;
				default:
					break;

			}
		}

		/// <summary>
		/// Looked up from the P6 table by heating-water inlet temperature, recooling type, the
		/// unit's flow temperature and RV system type.
		/// </summary>
		private float CalculatorRV_zeta(P7ColdGeneratorComponentRV rvComponent, P7OperatingData pOP)
		{	
			return theAdditionalInterfaces.theP6MethodParameters.Get_zeta(rvComponent.fHeatWaterInletTemperature, rvComponent.enumRecooling, pOP.ftheta_VL, rvComponent.enumSystemTypeRV); 
		}

		/// <summary>
		/// System-type keys above 5 are mapped to key 3 before the lookup. A result below 0.0001 is
		/// reported, but it is still returned and used as PLV_AV.
		/// </summary>
		private float CalculatorRV_PLV_AV(P7ColdGeneratorComponentRV rvComponent)
		{
			float PLV_AV;
			short RVkey;

			RVkey = rvComponent.enumSystemTypeRV;
			if (RVkey > 5)
				RVkey = 3;

			//System SystemType
			PLV_AV = theAdditionalInterfaces.theP6MethodParameters.Get_PLVAV_RV(RVkey, rvComponent.enumSystemControlRV, rvComponent.enumExtendedBuildingInformation);
			if (PLV_AV < 0.0001)
			{
				if (theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerError(rvComponent.strObjectID, rvComponent.strName, (int)CalcAreaType.AreaP7, "P7_Calculator_Error_0001", "PLV_AV für diese Konfiguration nicht verfügbar. Siehe hierzu DIN V 18599-6, Tabelle 36.", true);
			}
			return PLV_AV;
		}

		/// <summary>
		/// Both setters must run before the minimum is taken; the stricter of the generator limit
		/// and the emission limit wins. Example: min(0.9, 0.75) = 0.75.
		/// </summary>
		public void DetermineRvCoolingLimit(P7ColdGeneratorComponentRV rvComponent)
		{
			SetRvGeneratorLimit(rvComponent);
			SetRvCedLimit(rvComponent);

			rvComponent.ff_c_limit = Math.Min( rvComponent.ff_c_limit_ced,rvComponent.ff_c_limit_g);
		}

		/// <summary>
		/// Only adsorption reads its limit from a table; compression and absorption use 1.0. Any
		/// other kind leaves ff_c_limit_g unchanged.
		/// </summary>
		public void SetRvGeneratorLimit(P7ColdGeneratorComponentRV rvComponent)
		{
			switch ((ChillerRV)rvComponent.enumChillerRV)
			{
				case ChillerRV.Compression:
					rvComponent.ff_c_limit_g = 1.0f;
					break;
				case ChillerRV.Absorption:
					rvComponent.ff_c_limit_g = 1.0f;
					break;
				case ChillerRV.Adsorption:
					rvComponent.ff_c_limit_g = theAdditionalInterfaces.theP6MethodParameters.Get_ff_c_limit_g(rvComponent.enumSystemTypeRV, rvComponent.enumExtendedBuildingInformation);
					break;
				default:
					break;
			}
		}
		
		public void SetRvCedLimit(P7ColdGeneratorComponentRV rvComponent)
		{
			// The emission limit depends on the emission limit type and the extended building
			// information.
			rvComponent.ff_c_limit_ced = theAdditionalInterfaces.theP6MethodParameters.Get_ff_c_limit_ced(rvComponent.enumCoolingEmissionLimitType, rvComponent.enumExtendedBuildingInformation);
		}

		/// <summary>
		/// For concrete core conditioning, the EER is interpolated linearly in flow temperature
		/// between the table values at 6 and 16. Example: 3 at 6 and 5 at 16 give 4 at a flow
		/// temperature of 11. Other system types use the first table value directly.
		/// </summary>
		private float CalculatorRV_EER(P7ColdGeneratorComponentRV rvComponent, P7OperatingData operatingData)
		{
			if (rvComponent.enumSystemTypeRV == (short)SystemTypeRV.ConcreteCoreConditioning)
			{
				// lineare Interpolation von 6 und 16 °C
				DIN18599DataModel.DIN18599Utilities.s21DPoint[] sample = new DIN18599DataModel.DIN18599Utilities.s21DPoint[2];
				sample[0].fx = 6;
				sample[0].fy = theAdditionalInterfaces.theP6MethodParameters.Get_EER_RV(rvComponent.enumSystemTypeRV, 0);
				sample[1].fx = 16;
				sample[1].fy = theAdditionalInterfaces.theP6MethodParameters.Get_EER_RV(rvComponent.enumSystemTypeRV, 1);

				return Interpolation.InterpolateNonAequidistantArray(sample, operatingData.ftheta_VL);
			}
			else
				return theAdditionalInterfaces.theP6MethodParameters.Get_EER_RV(rvComponent.enumSystemTypeRV, 0);
		} 

		/// <summary>
		/// The factor is non-zero only for compression chillers in a cooled ambient: 0.02 for
		/// convector and radiation-ceiling systems and 0.01 for concrete core conditioning. Every
		/// other case returns 0.
		/// </summary>
		private float CalculatorRV_f_g_cu(P7ColdGeneratorComponentRV rvComponent)
		{
			if (rvComponent.bAmbientIsCooled)
			{
				if (rvComponent.enumChillerRV == (short)ChillerRV.Compression)
					if (rvComponent.enumSystemTypeRV == (short)SystemTypeRV.ConvectorHeaterCooler || rvComponent.enumSystemTypeRV == (short)SystemTypeRV.RadiationCeilingCooling)
						return 0.02f;
				if (rvComponent.bAmbientIsCooled)
					if (rvComponent.enumChillerRV == (short)ChillerRV.Compression)
						if (rvComponent.enumSystemTypeRV == (short)SystemTypeRV.ConcreteCoreConditioning)
							return 0.01f;

			}
			return 0;
		}
	}
}
