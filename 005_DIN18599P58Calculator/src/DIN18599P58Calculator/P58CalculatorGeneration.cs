/*
 * Sets each generator's nominal capacity (fQdot_N) for heating and DHW units, splits each heating
 * unit's monthly output among its internal boilers, and sends solar, heat-pump, sorption and
 * DHW-station generators to their Calculate_* routines. CalculateNominalCapacity writes generator
 * and unit fQdot_N values. CalculateHeatGenerationUnit reads those values, so capacities must be
 * set before it runs. Combined boilers link a heating unit to a DHW unit by ID, and DHW outputs
 * and shares pass between the two units. Errors and warnings go through
 * theAdditionalInterfaces.theEvents and are skipped when that is null.
 */
using System;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.DIN18599Enumerations;
using BeldeRen;

namespace DIN18599P58Calculator
{
    /// <summary>
    /// provides some methods for P58 calculations
    /// </summary>
    internal partial class P58CalculatorGeneration
    {
        /// <summary>
        /// Every error and warning in this class goes through its theEvents member, which the
        /// methods dereference before the null check on theEvents, so this reference itself must be
        /// set.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;
        // flags that identify TEK-iterations
        protected internal bool bFirstIteration = false;
        protected internal bool bLastIteration = false;

        /// <summary>
        /// constructor (with additionalinterfaces)
        /// </summary>
        /// <param name="pAdditionalInterfaces"></param>
        protected internal P58CalculatorGeneration(AdditionalInterfaces pAdditionalInterfaces)
        {

            this.theAdditionalInterfaces = pAdditionalInterfaces;
        }
        /// <summary>
        /// calculates the required standards for P58bcd  Q_N
        /// </summary>
        /// <param name="pUnit"></param>
        /// <param name="pBuilding"></param>
        protected internal virtual void CalculateNominalCapacity(P58GenerationUnit pUnit,
            DIN18599Building pBuilding)
        {
            // These are declared outside the generator loop and reset for each heating
            // generator, so no generator reuses the values of a boiler before it.
            Boolean combined = false;

            // DHW demand passed to Standard_Qdot_N; it stays 0 unless a boiler is linked to a DHW
            // unit (heating) or the DHW unit's fQ_w_b_d is read (DHW).
            float qdtw = 0;
            // Copied from the boiler's bCombinedBoiler flag; in the DHW branch it is not reset
            // between generators, while the gas case passes false directly.
            Boolean combinedkttwagen = false;

            // Any other unit type falls through the switch, and no capacity is changed.
            switch (pUnit.enUnitType)
            {
                case P58Enums.HeatingDHW.Heating:
                    // Heating units are assumed to be P5HeatGenerationUnit; the cast throws
                    // otherwise.
                    P5HeatGenerationUnit unit = (P5HeatGenerationUnit)pUnit;
                    
                    // we'll use here instance structure directly (not the generic Qdot_N accessor
                    // for understanding 
                    unit.OperatingData.fQdot_N = 0;
                    // The unit total is rebuilt from zero on every call, so repeated calls do not
                    // accumulate.
                    foreach (P58HeatGeneratorComponent HG in unit.Generators)
                    {
                        // Resetting here keeps one boiler's DHW link and demand from leaking into
                        // the next generator.
                        combined = false;
                        qdtw = 0;
                        combinedkttwagen = false;
                        if (HG.enumGenerationType == P58Enums.HeatGenerator.BoilerInteral ||
                             HG.enumGenerationType == P58Enums.HeatGenerator.BoilerWoodInteral)
                        {
                            // Both internal boiler types must be P58HeatGeneratorBoilerComponent,
                            // or the cast throws.
                            P58HeatGeneratorBoilerComponent bcooler = (P58HeatGeneratorBoilerComponent)HG;

                            combinedkttwagen = bcooler.bCombinedBoiler;
                            // The DHW link is followed only for referenced boilers; otherwise the
                            // boiler is sized as heating-only with qdtw 0.
                            if (HG.iReferenceCount > 0)
                            { 
                                // If the ID finds nothing or not a P8DHWGenerationUnit, the boiler
                                // stays uncombined.
                                object pdh = pBuilding.UnitDHW[bcooler.strLinkedUnitDHWID];
                                if (pdh != null)
                                    if (pdh is P8DHWGenerationUnit)
                                    {
                                        // This unit-level flag is only ever set to true here, so
                                        // one linked boiler marks the whole unit as combined for
                                        // CalculateHeatGenerationUnit.
                                        unit.OperatingData.Configuration.bCombinedHeatingDHW = true; // same as combined = true
                                        combined = true;
                                        P8DHWGenerationUnit p8 = pBuilding.GetUnitDHW(bcooler.strLinkedUnitDHWID);

                                        // The linked DHW unit's fQ_w_b_d becomes the DHW share
                                        // used to size this boiler.
                                        qdtw = p8.OperatingData.fQ_w_b_d;

                                        // All twelve monthly DHW outputs are copied into the
                                        // heating unit; a second linked boiler overwrites them
                                        // with its own DHW unit's values.
                                        for (short n = 0; n < 12; n++)
                                        {
                                            unit.OperatingData.Monthly[n].fQ_w_outg = p8.OperatingData.Monthly[n].fQ_w_outg;
                                            
                                        }
                                    }

                            }
                        }

                        // These three types get no fQdot_N here and add nothing to the unit total.
                        if (HG.enumGenerationType != P58Enums.HeatGenerator.EnvironmentalHeat &&
                            HG.enumGenerationType != P58Enums.HeatGenerator.P6HeatPump &&
                            HG.enumGenerationType != P58Enums.HeatGenerator.Solar)
                        {
                            // Sizing uses the unit's maximum load fQdot_x_max together with the
                            // generator's own capacity, age and combined-boiler data.
                            HG.fQdot_N = Standard_Qdot_N(HG.bQdot_N_Standard, HG.Generator.fQdot_N, unit.enUnitType,
                                unit.OperatingData.fQdot_x_max, HG.Generator.sGeneratorAge, qdtw, combined, HG.enumMultiProcessPrinciple, combinedkttwagen);
                            //
                            if (Utilities.CompareFloats3(HG.fQdot_N, 0) == true)
                            {
                                // zero only possible, when heating is not necessary
                                HG.fQdot_N = (float)0.01;
                                // The error is raised after the fallback of 0.01, so the
                                // calculation goes on and later divisions by fQdot_N (such as
                                // fbeta_h) do not divide by zero.
                                if (this.theAdditionalInterfaces.theEvents != null)
                                    this.theAdditionalInterfaces.theEvents.TriggerError(
                                        pBuilding.strObjectID,
                                        HG.strObjectID,
                                        HG.strName,
                                        31,
                                        "P58_Calculator_Error_0002",
                                        @"Qdot_N darf nicht null sein",
                                        true
                                        );
                            }

                            // If the sum stays at or below zero, for example when only solar or
                            // heat-pump generators are present, the safety step below sets 1.3
                            // times fQdot_x_max: a 10 max load gives 13.
                            unit.OperatingData.fQdot_N += HG.fQdot_N;
                        }
                    }

                    // safety 
                    if (unit.OperatingData.fQdot_N <= 0)
                        unit.OperatingData.fQdot_N = (float)1.3 * unit.OperatingData.fQdot_x_max;

                    break;

                case P58Enums.HeatingDHW.DHW:
                    // DHW units are assumed to be P8DHWGenerationUnit. In this branch combined is
                    // never set, so boilers here are always sized with combined false.
                    P8DHWGenerationUnit unitw = (P8DHWGenerationUnit)pUnit;
                    unitw.OperatingData.fQdot_N = 0;
                    foreach (P58HeatGeneratorComponent HG in unitw.Generators)
                    {

                        // DHW boilers are sized with the DHW unit's own demand and a maximum
                        // heating load of 0.
                        if (HG.enumGenerationType == P58Enums.HeatGenerator.BoilerInteral ||
                            HG.enumGenerationType == P58Enums.HeatGenerator.BoilerWoodInteral)
                        {
                            P58HeatGeneratorBoilerComponent bcooler = (P58HeatGeneratorBoilerComponent)HG;
                            combinedkttwagen = bcooler.bCombinedBoiler;

                            qdtw = unitw.OperatingData.fQ_w_b_d;

                            HG.fQdot_N = Standard_Qdot_N(HG.bQdot_N_Standard, HG.Generator.fQdot_N, unitw.enUnitType,
                                0, HG.Generator.sGeneratorAge, qdtw, combined, HG.enumMultiProcessPrinciple, combinedkttwagen);


                            // Unlike the heating branch, a zero capacity is only reported here and
                            // stays 0.
                            if (Utilities.CompareFloats3(HG.fQdot_N, 0) == true)
                            {
                                if (this.theAdditionalInterfaces.theEvents != null)
                                    this.theAdditionalInterfaces.theEvents.TriggerError(
                                        pBuilding.strObjectID,
                                        HG.strObjectID,
                                        HG.strName,
                                        31,
                                        "P58_Calculator_Error_0002",
                                        @"Qdot_N darf nicht null sein",
                                        true
                                    );
                            }
                        }
                        else if (HG.enumGenerationType == P58Enums.HeatGenerator.Gas)
                        {
                            // Gas generators are sized with no multi-process principle (0) and
                            // with no combined flags.
                            qdtw = unitw.OperatingData.fQ_w_b_d;
                            HG.fQdot_N = Standard_Qdot_N(HG.bQdot_N_Standard, HG.Generator.fQdot_N, unitw.enUnitType,
                                0, HG.Generator.sGeneratorAge, qdtw, false, 0, false);

                            if (Utilities.CompareFloats3(HG.fQdot_N, 0) == true)
                            {
                                if (this.theAdditionalInterfaces.theEvents != null)
                                    this.theAdditionalInterfaces.theEvents.TriggerError(
                                        pBuilding.strObjectID,
                                        HG.strObjectID,
                                        HG.strName,
                                        31,
                                        "P58_Calculator_Error_0002",
                                        @"Qdot_N darf nicht null sein",
                                        true
                                    );
                            }

                        }
                        else if (HG.enumGenerationType == P58Enums.HeatGenerator.LinkedHeatingStation)
                        {
                            // This takes the linked heating generator's current fQdot_N, so it
                            // matches the heating side only if that unit's capacities were
                            // calculated first.
                            HG.fQdot_N = ((P8DHWGeneratorLinkedToHeating)HG).LinkedGenerator.fQdot_N;
                        }
                        // Types not handled above (for example solar) add their existing fQdot_N
                        // unchanged.
                        unitw.OperatingData.fQdot_N += HG.fQdot_N;
                    }

                   
                    // Heat pumps in any heating unit whose strLinkedDHWUnitID equals this DHW
                    // unit's ID also add their capacity to the DHW unit total.
                    foreach (P5HeatGenerationUnit h in pBuilding.UnitHeating.Values)
                    {
                        foreach (P58HeatGeneratorComponent HG in h.Generators)
                        {
                            if (HG is P58HeatGeneratorHeatPumpComponent) 
                                if (((P58HeatGeneratorHeatPumpComponent)HG).strLinkedDHWUnitID == unitw.strObjectID)
                                {
                                    unitw.OperatingData.fQdot_N += HG.fQdot_N;
                                }

                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Per heating unit, collects the internal boilers, sets DHW shares for combined boilers,
        /// and splits each month's fQ_x_outg across the boilers by the unit's multi-generator
        /// principle. On the last iteration it warns when the final boiler is overloaded.
        /// </summary>
        protected internal void CalculateHeatGenerationUnit(DIN18599Building pBuilding, bool pLastIteration)
        {
            float fSum = 0;
            foreach (P5HeatGenerationUnit unit in pBuilding.UnitHeating.Values)
            {
                // Per month, the largest ft_w_100 of any combined boiler in this unit; it stays 0
                // for units without DHW.
                float[] dht = new float[12];
                // Maps string keys "0", "1", … to internal boilers; only boiler types are added,
                // so other generators take no part in the monthly split.
                System.Collections.Hashtable htInternalList = new System.Collections.Hashtable();
                short internalcounter = 0;
                // determind counter and check sequence-parameter

                foreach (P58HeatGeneratorComponent HG in unit.Generators)
                {
                    if (HG.enumGenerationType == P58Enums.HeatGenerator.BoilerInteral ||
                        HG.enumGenerationType == P58Enums.HeatGenerator.BoilerWoodInteral)
                    {
                        // Counted first so a lone boiler can be given sequence 0 before keys are
                        // assigned.
                        internalcounter++;
                    }
                }

                foreach (P58HeatGeneratorComponent HG in unit.Generators)
                {
                    if (HG.enumGenerationType == P58Enums.HeatGenerator.BoilerInteral ||
                        HG.enumGenerationType == P58Enums.HeatGenerator.BoilerWoodInteral)
                    {
                        if (internalcounter == 1)
                        {
                            // a single boiler always gets the first sequence position
                            HG.sMultiGeneratorSequence = 0;
                        }
                    }
                }

                short i = 0;
                foreach (P58HeatGeneratorComponent HG in unit.Generators)
                {
                    if (HG.enumGenerationType == P58Enums.HeatGenerator.BoilerInteral ||
                        HG.enumGenerationType == P58Enums.HeatGenerator.BoilerWoodInteral)
                    {
                        // In serial mode the key is the boiler's sequence number; in every other
                        // mode it is the boiler's position in list order.
                        if (unit.enumMultiGeneratorPrinciple == P58Enums.MultiGenerator.SerialGenerator)
                        {
                            string s = HG.sMultiGeneratorSequence.ToString();

                            if (htInternalList.Contains(s))
                            {

                                // A duplicate sequence is reported, and the later boiler is left
                                // out of the list, so it gets no share of the load.
                                if (this.theAdditionalInterfaces.theEvents != null)
                                    this.theAdditionalInterfaces.theEvents.TriggerError(
                                        pBuilding.strObjectID,
                                        HG.strObjectID,
                                        HG.strName,
                                        31,
                                        "P58_Calculator_Error_0003",
                                        "Bei Mehrkesselanlagen muss P58HeatGeneratorBoilerComponent.sMultiGeneratorSequence bei allen Kesseln unterschiedlich sein.", true);
                            }
                            else
                            {
                                htInternalList.Add(s, HG);
                            }
                        }
                        else
                        {
                            // Only boilers advance i, so keys run 0..Count-1 with no gaps.
                            htInternalList.Add(i.ToString(), HG);
                            i++;
                        }
                    }


                    // lets store tww for combined boilers
                    if (unit.OperatingData.Configuration.bCombinedHeatingDHW)
                    {
                        if (HG.enumGenerationType == P58Enums.HeatGenerator.BoilerInteral ||
                            HG.enumGenerationType == P58Enums.HeatGenerator.BoilerWoodInteral)
                        {
                            P58HeatGeneratorBoilerComponent bcooler = (P58HeatGeneratorBoilerComponent)HG;
                            // The shares are computed only for boilers with a non-empty link ID;
                            // GetUnitDHW must then find the unit.
                            if (bcooler.strLinkedUnitDHWID != null && bcooler.strLinkedUnitDHWID != "")
                            {
                                P8OperatingData ponderwassah = pBuilding.GetUnitDHW(bcooler.strLinkedUnitDHWID).OperatingData;
                                for (short n = 0; n < 12; n++)
                                {
                                    // Skips months with zero capacity or zero usage days, which
                                    // avoids a division by zero.
                                    if (HG.fQdot_N * ponderwassah.Monthly[n].fd_nutz > 0)
                                    {
                                        // The DHW unit takes the heating unit's monthly fd_h_rB.
                                        ponderwassah.Monthly[n].fd_h_rB = unit.OperatingData.Monthly[n].fd_h_rB;
                                        // For example, fQ_w_outg 300 with fQdot_N 10 and fd_nutz
                                        // 30 gives ft_w_100 = 300 / (10 × 30) = 1.0.
                                        bcooler.ft_w_100[n] = ponderwassah.Monthly[n].fQ_w_outg / (HG.fQdot_N * ponderwassah.Monthly[n].fd_nutz);
                                        // With several combined boilers, the unit keeps the
                                        // largest monthly value.
                                        dht[n] = (float) Math.Max(dht[n], bcooler.ft_w_100[n]);
                                    }
                                }
                            }
                        }
                    }
                }
                if (unit.enumMultiGeneratorPrinciple == P58Enums.MultiGenerator.SerialGenerator)
                {
                    // Sequence numbers such as 5, 2, 9 become keys 0, 1, 2 in ascending order, so
                    // the serial loop below fills boilers in sequence.
                    htInternalList = RenumberBySequence(htInternalList);
                }
                // kts handling unit-based



                if (unit.OperatingData.fQdot_N > 0)
                {
                    float iHhat;
                    P58HeatGeneratorComponent HGc;

                    // A unit with no positive total capacity gets no monthly split at all, and its
                    // boilers keep their earlier values.
                    for (short n = 0; n < 12; n++)
                    {


                        fSum = 0;
                        unit.OperatingData.Monthly[n].ft_w_100 = dht[n];
                        // The DHW time is subtracted from the heating time: fd_h_rB 30 with
                        // ft_h_rL_d 20 and ft_w_100 1 gives 30 × 19 = 570.
                        iHhat = unit.OperatingData.Monthly[n].fd_h_rB *
                            (unit.OperatingData.Monthly[n].ft_h_rL_d - unit.OperatingData.Monthly[n].ft_w_100);


                        if (iHhat > 0)
                        {
                            // Average input power, for example 5700 / 570 = 10. When iHhat is not
                            // positive, both fields keep their previous values.
                            unit.fQdot_d_in[n] = unit.OperatingData.Monthly[n].fQ_x_outg / iHhat;
                            unit.OperatingData.Monthly[n].fQdot_d_in = unit.OperatingData.Monthly[n].fQ_x_outg / iHhat;
                        }

                        // Total capacity of all listed boilers, used as the denominator of the
                        // parallel shares.
                        float temp = 0;
                        // Keys run 0..Count-1; serial boilers were renumbered in sequence order
                        // above.
                        for (short p = 0; p < htInternalList.Count; p++)
                        {
                            HGc = (P58HeatGeneratorComponent)htInternalList[p.ToString()];
                            temp += HGc.fQdot_N;
                        }

                        // Load still to be placed in serial mode; each boiler in sequence takes
                        // from it.
                        float bu = unit.OperatingData.Monthly[n].fQ_x_outg;
                        for (short p = 0; p < htInternalList.Count; p++)
                        {
                            {
                                HGc = (P58HeatGeneratorComponent)htInternalList[p.ToString()];
                                // A single boiler takes the whole monthly output, and its load
                                // ratio is average input power over capacity. With no boilers, the
                                // loop does not run.
                                if(htInternalList.Count<2)
                                {
                                    HGc.fQ_outg_h_g[n] = unit.OperatingData.Monthly[n].fQ_x_outg;
                                    HGc.fbeta_h[n] = unit.fQdot_d_in[n] / HGc.fQdot_N;

                                    
                                }



                                else if (unit.enumMultiGeneratorPrinciple == P58Enums.MultiGenerator.ParallelGenerator) //  parallel
                                {
                                    // The boiler's maximum monthly output: capacity × ft_h_rL_d ×
                                    // fd_h_rB.
                                    float beta = HGc.fQdot_N * unit.OperatingData.Monthly[n].ft_h_rL_d * unit.OperatingData.Monthly[n].fd_h_rB;
                                    // The share follows capacity: boilers of 20 and 10 get 2/3 and
                                    // 1/3 of the output.
                                    HGc.Kappa_Multigenerator[n] = HGc.fQdot_N / temp;

                                    HGc.fQ_outg_h_g[n] = unit.OperatingData.Monthly[n].fQ_x_outg * HGc.Kappa_Multigenerator[n];

                                    // A ratio of 1 or more means the boiler's share exceeds its
                                    // maximum monthly output.
                                    HGc.fbeta_h[n] =   HGc.fQ_outg_h_g[n]/ beta; //
                                }

                                else if (unit.enumMultiGeneratorPrinciple == P58Enums.MultiGenerator.SerialGenerator)
                                {
                                    float beta = HGc.fQdot_N * unit.OperatingData.Monthly[n].ft_h_rL_d * unit.OperatingData.Monthly[n].fd_h_rB;


                                    // Boilers with almost no capacity are skipped and keep that
                                    // month's earlier values; if the last key is skipped, the
                                    // remaining load is not placed.
                                    if (beta < 0.0001f) continue;

                                    // The last boiler in sequence takes all remaining load, even
                                    // above its beta, which can push its fbeta_h to 1 or more.
                                    if (p == htInternalList.Count - 1) // last num!
                                    {
                                        HGc.fQ_outg_h_g[n] = bu;
                                        bu = 0;
                                    }
                                    else
                                    {

                                        // Earlier boilers fill up to their maximum. With a load of
                                        // 9000 and a first beta of 6000, the first boiler takes
                                        // 6000 and leaves 3000.
                                        HGc.fQ_outg_h_g[n] = Math.Min(beta, bu);
                                        bu -= HGc.fQ_outg_h_g[n];
                                    }
                                    // The serial share is the output actually placed, divided by
                                    // the unit's monthly output.
                                    HGc.Kappa_Multigenerator[n] = HGc.fQ_outg_h_g[n] / unit.OperatingData.Monthly[n].fQ_x_outg;
                                    HGc.fbeta_h[n] = HGc.fQ_outg_h_g[n] / beta;
                                }

                            }
                        }
                    }

                }
                // Checked only on the last iteration and only with two or more boilers; each
                // overloaded month raises its own warning.
                if (pLastIteration && htInternalList.Count > 1)
                {
                    // The highest key is the last boiler in sequence (serial) or the last boiler
                    // in list order (other modes).
                    P58HeatGeneratorComponent HGm = (P58HeatGeneratorComponent)htInternalList[(htInternalList.Count - 1).ToString()];

                    for (short p = 0; p < 12; p++)
                    {
                        if (HGm.fbeta_h[p] >= 1 && this.theAdditionalInterfaces.theEvents != null)
                        {
                            this.theAdditionalInterfaces.theEvents.TriggerWarning(
                                pBuilding.strObjectID,
                                HGm.strObjectID,
                                HGm.strName,
                                30,
                                "P58_Calculator_Warning_0006",
                                "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new table keyed "0".."n-1" in ascending sMultiGeneratorSequence; the input
        /// table is not changed. Duplicate sequences cannot reach it because the caller leaves them
        /// out.
        /// </summary>
        private static System.Collections.Hashtable RenumberBySequence(System.Collections.Hashtable pList)
        {
            P58HeatGeneratorComponent[] arr = new P58HeatGeneratorComponent[pList.Count];
            pList.Values.CopyTo(arr, 0);
            Array.Sort(arr, (a, b) => a.sMultiGeneratorSequence.CompareTo(b.sMultiGeneratorSequence));
            System.Collections.Hashtable result = new System.Collections.Hashtable();
            for (short k = 0; k < arr.Length; k++)
                result.Add(k.ToString(), arr[k]);
            return result;
        }

        /// <summary>
        /// Only Solar generators are handled. The operating data is cast to the heating or DHW type
        /// to match pType, so the caller must pass the matching kind.
        /// </summary>
        protected internal void CalculateGeneratorSolar(P58HeatGeneratorComponent pGenerator,
            P58OperatingData pOperatingData,
            P58Enums.HeatingDHW pType, DIN18599Building pBuilding)
        {
            if (pGenerator.enumGenerationType == P58Enums.HeatGenerator.Solar)
            {
                if (pType == P58Enums.HeatingDHW.Heating)
                {
                    P5OperatingData lop = (P5OperatingData)pOperatingData;
                    this.Calculate_Solar_heating((P58HeatGeneratorSolarComponent)pGenerator,
                         lop, pBuilding);
                    
                }
                else if (pType == P58Enums.HeatingDHW.DHW)
                {
                    P8OperatingData lopP8 = (P8OperatingData)pOperatingData;
                    // DHW solar is calculated with the last argument false.
                    this.Calculate_Solar_DHW((P58HeatGeneratorSolarComponent)pGenerator,
                         lopP8, pBuilding, false);
                }
            }
        }

        protected internal virtual void CalculateGeneratorHeatPump(P58HeatGeneratorHeatPumpComponent pGenerator,
            P58OperatingData pOperatingData,
            P58Enums.HeatingDHW pType, DIN18599Building pBuilding)
        {
            // Only the HeatPump type is handled here; the P6 overload below covers P6HeatPump.
            if (pGenerator.enumGenerationType == P58Enums.HeatGenerator.HeatPump)
            {
                // A missing energy source is reported, but the calculation continues with the
                // building's electrical energy source ID given as the second lookup argument.
                if (pGenerator.strEnergySource == null)
                    if (this.theAdditionalInterfaces.theEvents != null)
                        this.theAdditionalInterfaces.theEvents.TriggerError(
                                   pBuilding.strObjectID,
                                   pGenerator.strObjectID,
                                   pGenerator.strName,
                                   11,
                                   "P58_DataModel_Error_0014",
                                   true);

                P1EnergySource pPES = pBuilding.GetEnergySourceOrDefault(pGenerator.strEnergySource, pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy);
                // The energy source's ff_HS_HI is stored on the generator before either branch
                // runs.
                pGenerator.ff_HsHi = pPES.ff_HS_HI;


                if (pType == P58Enums.HeatingDHW.Heating)
                {
                    P5OperatingData lop = (P5OperatingData)pOperatingData;


                    // The heating part runs first; the DHW part runs afterwards only for a heat
                    // pump linked to a real DHW unit.
                    this.Calculate_HeatPump_heating(pGenerator, lop, pBuilding);


                   object o = pBuilding.UnitDHW[pGenerator.strLinkedDHWUnitID];
                   if (o!=null)
                    if (o is P8DHWGenerationUnit)
                    {
                        pGenerator.bCombinedHeatPump = true;
                            // The DHW operating data comes from the generator's LinkedDHWUnit, not
                            // from the object found by the ID lookup.
                            P8OperatingData lopP8 = ((P58HeatGeneratorComponent)pGenerator).LinkedDHWUnit.OperatingData;
                        this.Calculate_HeatPump_DHW(pGenerator, lopP8, pBuilding);
                    }
                    
                    
                }
                else if (pType == P58Enums.HeatingDHW.DHW)
                {
                    P8OperatingData lopP8 = (P8OperatingData)pOperatingData;

                    this.Calculate_HeatPump_DHW(pGenerator, lopP8, pBuilding);
                }
               
            }
        }

        protected internal void CalculateGeneratorHeatPump(P6HeatGeneratorHeatPumpComponent pGenerator,
            P58OperatingData pOperatingData,
            P58Enums.HeatingDHW pType, DIN18599Building pBuilding, P5HeatGenerationUnit pUnit)
        {

            // If no DHW unit is linked, this fresh, unused instance is passed as the DHW data.
            P58OperatingData lopDHW = new P58OperatingData();

            if (pGenerator.enumGenerationType == P58Enums.HeatGenerator.P6HeatPump)
            {
                if (pType == P58Enums.HeatingDHW.Heating)
                {
                    object o = pBuilding.UnitDHW[((P58HeatGeneratorComponent)pGenerator).strLinkedDHWUnitID];
              
                    // A null lookup result fails the type test, so no null check is needed here.
                    if (o is P8DHWGenerationUnit)
                    {
                        pGenerator.bCombinedHeatPump = true;
                        lopDHW = pGenerator.LinkedDHWUnit.OperatingData;
                    }
                    this.Calculate_HeatPump_RV(pGenerator, pOperatingData, lopDHW, pType, pBuilding, pUnit);
                    
                }
                else if (pType == P58Enums.HeatingDHW.DHW)
                {
                    // For a DHW unit, the same operating data is passed as both the heating and
                    // the DHW argument.
                    this.Calculate_HeatPump_RV(pGenerator, pOperatingData, pOperatingData, pType, pBuilding, pUnit);
                }
                // Runs after either branch, but only for P6HeatPump generators.
                pGenerator.AddUp();


            }
        }

        protected internal void CalculateGeneratorSorptionGasHeatPump(P58HeatGeneratorSorptionHeatPumpComponent pGenerator,
         P58OperatingData pOperatingData,
         P58Enums.HeatingDHW pType, P58GenerationUnit hunit, DIN18599Building pBuilding)
        {

            P58OperatingData lopDHW = new P58OperatingData();

            if (pGenerator.enumGenerationType == P58Enums.HeatGenerator.SorptionGasHeatPump)
            {
                P1EnergySource pPES = pBuilding.GetEnergySourceOrDefault(pGenerator.strEnergySource, pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy);
                // As with the heat pump, ff_HsHi is stored before the branch runs.
                pGenerator.ff_HsHi = pPES.ff_HS_HI;

                if (pType == P58Enums.HeatingDHW.Heating)
                {
                    object o = pBuilding.UnitDHW[((P58HeatGeneratorComponent)pGenerator).strLinkedDHWUnitID];

                    if (o is P8DHWGenerationUnit)
                    {
                        lopDHW = pGenerator.LinkedDHWUnit.OperatingData;
                        // The DHW part runs before the heating part and receives the heating
                        // operating data as well.
                        this.Calculate_SorptionGasHeatPump_DHW(pGenerator, (P8OperatingData)lopDHW, pBuilding, (P5OperatingData) pOperatingData);
                    }
                    {
                        // This block is unconditional, so the heating part runs for every heating
                        // unit, linked or not.
                        this.Calculate_SorptionGasHeatPump(pGenerator, (P5OperatingData)pOperatingData, hunit as P5HeatGenerationUnit, pBuilding);
                    }
                }
                else if (pType == P58Enums.HeatingDHW.DHW)
                {
                    // For a DHW unit, no heating data is passed.
                    this.Calculate_SorptionGasHeatPump_DHW(pGenerator, (P8OperatingData)pOperatingData, pBuilding, null);
                }
                pGenerator.AddUp();

            }

        }

        /// <summary>
        /// calculates a DHW station and transfers its results to the linked heating unit
        /// </summary>
        /// <param name="pGenerator"></param>
        /// <param name="lopP8"></param>
        /// <param name="pUnit"></param>
        /// <param name="pBuilding"></param>
        protected internal void CalculateGeneratorDHWStation(P8DHWGeneratorStationComponent pGenerator, P8OperatingData lopP8,
            P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            // The station is calculated first; the loop below copies its per-month results into
            // the linked heating unit.
            this.Calculate_DHWStation(pGenerator, lopP8, pUnit, pBuilding);
            P5HeatGenerationUnit h_unit = pGenerator.LinkedHeatingUnit;

            for (int n = 0; n < 12; n++)
            {
                // Station output is both stored in operating data and added onto the heating
                // unit's monthly fValue, so calling this method twice adds it twice.
                h_unit.OperatingData.Monthly[n].fQ_w_outg_WST = pGenerator.Q_w_outg_WST[n];
                P5Results res = h_unit.ResultsEnergy.Monthly[n];
                res.fValue += pGenerator.Q_w_outg_WST[n];
                // The heating unit's DHW demand is the DHW unit's b plus d values.
                h_unit.ResultsEnergy.Monthly[n].fQ_w.b = (pUnit.ResultsEnergy.Monthly[n].fQ_w.b + pUnit.ResultsEnergy.Monthly[n].fQ_w.d);
                h_unit.ResultsEnergy.Monthly[n].fQ_w.outg = pGenerator.fQ_outg_g[n];
                
                // electric backup heating is added to the DHW unit
                if ((pGenerator.Generator as P8DHWGeneratorStation).bBackupHeatingElectric)
                {
                    // Electric backup output counts toward the DHW unit's generator result, not
                    // the heating unit's.
                    pUnit.ResultsEnergy.Monthly[n].fQ_w.g += pGenerator.Q_w_outg_bu[n];
                }
            }
            // Both AddUpMonth calls run once, after all twelve months have been written.
            h_unit.OperatingData.AddUpMonth();
            h_unit.ResultsEnergy.AddUpMonth();
        }
    }
}
