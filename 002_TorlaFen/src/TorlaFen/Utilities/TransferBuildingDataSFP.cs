/*
 * Fills a Sanierungsfahrplan project record from a DIN 18599 building whose results were
 * calculated under EnEV13 or EnEV16. The residential entry point checks the standard, picks the
 * first residential zone and passes it with the ResultsEnEV13 result set to AddResidentialData.
 * That method builds the object, requirement, balance, key-figure and energy-carrier sections
 * through private Get helpers, each of which allocates and returns a new section object.
 * AddModernisation appends a package with a minimal balance to the project's package array. Shared
 * helpers compute area-weighted U-values, thermal-bridge surcharges and weighted monthly heat
 * sinks and sources; the class is static and exposed to COM, so only the passed objects carry
 * state.
 */
using System;
using System.Collections.Generic;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.EnEV;
using Sanierungsfahrplan = TorlaFen.DataModel.Sanierungsfahrplan;


namespace TorlaFen.Utilities
{
    /// <summary>
    /// Die Methoden der Klasse TransferBuildingDataSFP dienen der Überführung von Ergebnisen aus einem DIN18599-Kernel-Objekt-Modell jeweils in ein Sanierungsfahrplan-Objekt-Modell.
    /// Es werden lediglich die Ergebnisparameter übertragen, welche von der Wohngebäude-Sanierungsfahrplan-Vorlageberechnung verwendet bzw. benötigt werden. Es sind also auch für
    /// die Vorlageberechnung benötigte Ergebnisparameter, welche so nicht vom Kernel geliefert werden, zu berechnen.
    /// 
    /// Beachten Sie eine etwaige Methoden-Signatur-Änderung im zugehörigen COM!
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public static class TransferBuildingDataSFP
    {
        #region Public-Methods

        /// <summary>
        /// Transfers the DIN 18599 Building Data to the EnEV-Object given
        /// </summary>
        /// <param name="pDataObject">The object to transfer the building data to</param>
        /// <param name="pBuilding">the building containing the original data</param>
        public static void SetEnEVDataObjectFromDIN1899Building_Residential(Sanierungsfahrplan.TiSFPProjekt pDataObject, DIN18599Building pBuilding)
        {
            // Only EnEV13 and EnEV16 results are read, both from ResultsEnEV13. Any other standard
            // throws NotSupportedException here, before the try block.
            ResultsEnEV09Building ResultsEnEV = null;
            switch (pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo)
            {
                case "EnEV13":
                case "EnEV16":
                    ResultsEnEV = pBuilding.ResultsEnEV13;
                    break;
                default:
                    throw new NotSupportedException();
            }
            try
            {
                // Get Residential Zone at first, will be used for residential data
                P0Zone CurrentZone = GetFirstResidentialZone(pBuilding); 
                // The zone from GetFirstResidentialZone is null when no zone is residential. It is
                // passed on unchanged, and GetResidential_Account_ist_allgemein reads
                // pZone.ResultsParameterZone, so a null zone raises an exception inside this try
                // block, which is logged and rethrown.
                AddResidentialData(pDataObject, pBuilding, CurrentZone, ResultsEnEV);
            }
            catch (Exception ex)
            {
                // Any failure while filling the record is written to the console and rethrown.
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Adds the modernisation data.
        /// </summary>
        /// <param name="pDataObject">The data object.</param>
        /// <param name="pModernisation">The modernisation.</param>
        /// <param name="pModBuilding">The modernized building.</param>
        public static void AddModernisation(
            Sanierungsfahrplan.TiSFPProjekt pDataObject,
            Sanierungsfahrplan.TMassnahmenpaket pModernisation,      
            DIN18599Building pModBuilding
            )
        {
            // get ResultsEnEV of modernised building
            ResultsEnEV09Building ResultsEnEV = null;
            // Same standard check as the residential entry point: the modernised building must
            // have been calculated under EnEV13 or EnEV16, and in both cases its results are read
            // from ResultsEnEV13.
            switch (pModBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo)
            {
                case "EnEV13":
                case "EnEV16":
                    ResultsEnEV = pModBuilding.ResultsEnEV13;
                    break;
                default:
                    throw new NotSupportedException();
            }

            try
            {
                P0Zone CurrentZone = GetFirstResidentialZone(pModBuilding); 

                // The package gets a new balance in which only the general section's AN is set,
                // rounded to whole square metres from the modernised building's fA_N (e.g. 143.6
                // becomes 144). Any balance already on pModernisation is replaced.
                pModernisation.bilanz = new Sanierungsfahrplan.TBilanzKennwerte();
                pModernisation.bilanz.allgemein = new Sanierungsfahrplan.TBilanzKennwerteAllgemein();
                pModernisation.bilanz.allgemein.AN = (int)Math.Round(ResultsEnEV.Residential.fA_N);
                // The key-figure and economics sections are allocated empty; nothing in this
                // method fills them.
                pModernisation.kennwerte_sfp = new Sanierungsfahrplan.TSFPKennwerteMP();
                pModernisation.wirtschaftlichkeit = new Sanierungsfahrplan.TWirtschaftlichkeitMP();

                // A null array becomes a one-element array. Otherwise the items are copied into an
                // array one slot longer and the package goes in the last slot, e.g. 2 existing
                // packages give 3 with the new one at index 2. There is no duplicate check, so
                // adding the same package twice stores it twice.
                if (pDataObject.massnahmenpakete == null)
                {
                    pDataObject.massnahmenpakete = new Sanierungsfahrplan.TMassnahmenpaket[] { pModernisation };
                }
                else
                {
                    // create an interim array for storing the current items
                    Sanierungsfahrplan.TMassnahmenpaket[] currentItems =
                        new Sanierungsfahrplan.TMassnahmenpaket[pDataObject.massnahmenpakete.Length + 1];

                    // preserving current items in the new array
                    for (int i = 0; i < pDataObject.massnahmenpakete.Length; i++)
                    {
                        currentItems[i] = pDataObject.massnahmenpakete[i];
                    }

                    // adding new item to the end
                    currentItems[currentItems.Length - 1] = pModernisation;

                    // set original items = current items (updated)
                    pDataObject.massnahmenpakete = currentItems;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Adds the residential data.
        /// </summary>
        /// <param name="pDataObject">The data object.</param>
        /// <param name="pBuilding">The building.</param>
        /// <param name="pZone">The zone.</param>
        /// <param name="pEnEVResults">The en ev results.</param>
        public static void AddResidentialData(Sanierungsfahrplan.TiSFPProjekt pDataObject, DIN18599Building pBuilding, P0Zone pZone, ResultsEnEV09Building pEnEVResults)
        {
            // Each assignment replaces a whole section of pDataObject with a newly built object,
            // so values set there earlier are lost. No helper reads pDataObject, so the sections
            // do not depend on one another or on their order.
            pDataObject.enev_verfahren = Sanierungsfahrplan.TEnEVVerfahren.EV_DIN18599;           
            pDataObject.objekt = GetResidential_Objekt(pEnEVResults);
            pDataObject.enev_anforderung = GetResidential_Requirements_EnEV(pBuilding);
            pDataObject.kfw_anforderung = GetResidential_Requirements_KfW();
            pDataObject.bilanz = GetResidential_Account_ist(pBuilding, pZone, pEnEVResults);
            // GetResidential_Results_ist returns a newly constructed TSFPKennwerteIst with no
            // field set, so kennwerte_sfp holds only that type's defaults.
            pDataObject.kennwerte_sfp = GetResidential_Results_ist(pBuilding, pZone, pEnEVResults);
            pDataObject.energietraeger = GetResidential_Energietraeger(pBuilding, pEnEVResults);
        }

        #endregion

        #region Private-Methods

        #region Residential

        /// <summary>
        /// Gets the residential_ energietraeger.
        /// </summary>
        /// <param name="pBuilding">The building.</param>
        /// <param name="pEnEVResults">The en ev results.</param>
        /// <returns></returns>
        private static TorlaFen.DataModel.Sanierungsfahrplan.TEnergietraegerHeuteZukunft GetResidential_Energietraeger(DIN18599Building pBuilding, ResultsEnEV09Building pEnEVResults)
        {
            // Only today's electricity carrier and the list of today's carriers are filled here;
            // the future-carrier fields are left unset.
            var retval = new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietraegerHeuteZukunft();
            retval.energietraegerStromHeute = get_Current_energietraegerStromHeute(pBuilding, pEnEVResults);
            retval.energietraegerHeute = get_Current_energietraegerHeute(pBuilding, pEnEVResults);
            return retval;
        }

        private static TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr get_Current_energietraegerStromHeute(DIN18599Building pBuilding, ResultsEnEV09Building pEnEVResults)
        {
            var retval = new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr();
            retval = get_Current_energietraeger(pBuilding, pEnEVResults);
            return retval;
        }

        private static TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr[] get_Current_energietraegerHeute(DIN18599Building pBuilding, ResultsEnEV09Building pEnEVResults)
        {
            var retval = get_Current_energietraegerList(pBuilding, pEnEVResults);
            return retval;
        }

        private static TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr get_Current_energietraeger(DIN18599Building pBuilding, ResultsEnEV09Building pEnEVResults)
        {
            var retVal = new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr();
            // Walks the NonResidential final-energy-by-source table and names the result after the
            // first entry whose resolved energy source has the object ID id_Electrical. If no
            // entry matches, the returned carrier has no name.
            foreach (ResultsEnEVEnergySummaryFinalEnergy value in pEnEVResults.NonResidential.htFinalEnergyByEnergySource_Exist.Values)
            {
                P1EnergySource energySource = pBuilding.GetEnergySource(value.strObjectID);
                if (energySource != null && energySource.strObjectID == "id_Electrical")
                {
                    retVal.name = energySource.strName;
                    break;
                }
            }
            return retVal;
        }

        private static TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr[] get_Current_energietraegerList(DIN18599Building pBuilding, ResultsEnEV09Building pEnEVResults)
        {
            var retval = new List<TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr>();
            foreach (ResultsEnEVEnergySummaryFinalEnergy value in pEnEVResults.NonResidential.htFinalEnergyByEnergySource_Exist.Values)
            {
                // Entries follow the enumeration order of the table's Values. Entries whose source
                // ID the building cannot resolve are skipped and not counted.
                P1EnergySource energySource = pBuilding.GetEnergySource(value.strObjectID);
                if (energySource != null)
                {
                    retval.Add(new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr() { name = energySource.strName });
                    // The check runs after each Add and breaks once the count exceeds 3, so at
                    // most four carriers are returned; with five resolvable sources the list stops
                    // at four.
                    if (retval.Count > 3) break;                        
                }
            }
            return retval.ToArray();
        }


        /// <summary>
        /// Gets the residential_ objekt.
        /// </summary>
        /// <param name="pEnEVResults">The en ev results.</param>
        /// <returns></returns>
        private static Sanierungsfahrplan.TObjekt GetResidential_Objekt(ResultsEnEV09Building pEnEVResults)
        {
            var retval = new Sanierungsfahrplan.TObjekt();
            // Living area is the net floor area fA_N rounded to an integer, e.g. 120.4 becomes
            // 120.
            retval.A_wohnflaeche = (int)Math.Round(pEnEVResults.Residential.fA_N);
            return retval;
        }


        /// <summary>
        /// Gets the residential_ requirements_ en ev.
        /// </summary>
        /// <param name="pBuilding">The building.</param>
        /// <returns></returns>
        private static Sanierungsfahrplan.TAnforderungen GetResidential_Requirements_EnEV(DIN18599Building pBuilding)
        {
            var retval = new Sanierungsfahrplan.TAnforderungen();

            // EnEV16 scales every base U-value by 0.75, while EnEV13 keeps the base values. For
            // example, under EnEV16 the wall value 0.28 becomes 0.21 and the window value 1.3
            // becomes 0.975.
            float cof = 1F;
            if (pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16")
                cof = 0.75F;
            retval.U_dach = 0.2F * cof;
            retval.U_OGD = 0.2F * cof;
            retval.U_flachdach = 0.2F * cof;
            retval.U_wand = 0.28F * cof;
            retval.U_fenster = 1.3F * cof;
            retval.U_DFF = 1.4F * cof;
            retval.U_boden = 0.35F * cof;

            return retval;
        }


        /// <summary>
        /// Gets the residential_ requirements_ kfw.
        /// </summary>
        /// <returns></returns>
        private static Sanierungsfahrplan.TAnforderungen GetResidential_Requirements_KfW()
        {
            // The KfW U-value limits are fixed constants that depend neither on the building nor
            // on the calculation standard.
            var retval = new Sanierungsfahrplan.TAnforderungen();

            retval.U_dach = 0.2F;
            retval.U_OGD = 0.14F;
            retval.U_flachdach = 0.14F;
            retval.U_wand = 0.2F;
            retval.U_fenster = 0.95F;
            retval.U_DFF = 1F;
            retval.U_boden = 0.25F;

            return retval;
        }


        /// <summary>
        /// Gets the residential_ account_ist.
        /// </summary>
        /// <param name="pBuilding">The building.</param>
        /// <param name="pZone">The zone.</param>
        /// <param name="pEnEVResults">The pEnEV results.</param>
        /// <returns></returns>
        private static Sanierungsfahrplan.TBilanzKennwerteIst GetResidential_Account_ist(
            DIN18599Building pBuilding, P0Zone pZone, ResultsEnEV09Building pEnEVResults)
        {
            Sanierungsfahrplan.TBilanzKennwerteIst retval = new Sanierungsfahrplan.TBilanzKennwerteIst();

            // Each subsection is built on its own. Heating, hot water and ventilation read the
            // building's system units, while the component and envelope-energy parts use only the
            // passed zone.
            retval.allgemein = GetResidential_Account_ist_allgemein(pBuilding, pZone, pEnEVResults);
            retval.bauteile = GetResidential_Account_ist_Bauteil(pZone);
            retval.energie = GetResidential_Account_ist_energie(pBuilding, pZone);
            retval.enev_ref = GetResidential_Account_ist_enev(pBuilding, pZone, pEnEVResults);
            retval.heizung = GetResidential_Account_ist_heiz(pBuilding);
            retval.lueftung = GetResidential_Account_ist_vent(pBuilding, pZone);
            retval.tww = GetResidential_Account_ist_tww(pBuilding);

            return retval;
        }


        /// <summary>
        /// Gets the residential_ results_ ist.
        /// </summary>
        /// <param name="pBuilding">The pBuilding.</param>
        /// <param name="pZone">The pZone.</param>
        /// <param name="pEnEVResults">The pEnEV results.</param>
        /// <returns></returns>
        private static Sanierungsfahrplan.TSFPKennwerteIst GetResidential_Results_ist(
            DIN18599Building pBuilding, P0Zone pZone, ResultsEnEV09Building pEnEVResults)
        {
            Sanierungsfahrplan.TSFPKennwerteIst retval = new Sanierungsfahrplan.TSFPKennwerteIst();

            return retval;
        }



        #endregion

        #region Ist

        private static Sanierungsfahrplan.TBilanzKennwerteAllgemein GetResidential_Account_ist_allgemein(DIN18599Building pBuilding, P0Zone pZone, ResultsEnEV09Building pEnEVResults)
        {
            Sanierungsfahrplan.TBilanzKennwerteAllgemein retval = new Sanierungsfahrplan.TBilanzKennwerteAllgemein();

            // Gebäude, Area
            retval.AN = (int)Math.Round(pEnEVResults.Residential.fA_N);
            // The storey count is stored as the string form of sn_G. The number of dwellings is
            // explicitly set to null.
            retval.anzahl_geschosse = pBuilding.BuildingGeometry.sn_G.ToString();
            retval.anzahl_WE = null;
            // The envelope area stays an unrounded float, whereas AN and Ve are rounded to
            // integers.
            retval.A_huelle = pEnEVResults.Residential.fA;
            retval.n50 = pZone.ResultsParameterZone.fn_50;
            retval.Ve = (int)Math.Round(pEnEVResults.Residential.fV_e);
            // Called without a zone, so the surcharge is the area-weighted mean over all zones of
            // the building, not just the residential zone.
            retval.wbrueckenzuschlag = GetHeatBridgeSurcharge(pBuilding);

            return retval;
        }       
        

        private static Sanierungsfahrplan.TBilanzKennwerteBauteile GetResidential_Account_ist_Bauteil(P0Zone pZone)
        {
            Sanierungsfahrplan.TBilanzKennwerteBauteile retval = new Sanierungsfahrplan.TBilanzKennwerteBauteile();
            // Each element's area is added to one category, and U times area is added to that
            // category's U field. The U fields are divided by the category area at the end, which
            // gives area-weighted means.
            foreach (P0ConstructionElement ce in pZone.ConstructionElements.Values)
            {                
                // Opaque elements whose heating-case neighbour is anything other than Exterior are
                // counted as roof.
                if (ce.Fx.enumConstructionElementType == (short)P0ConstructionElement._enumConstructionElementType.Opaque
                    && ce.GetResultsForCe(pZone.strObjectID).enAdjacentToCaseHeating != DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.Exterior)
                {
                    retval.A_dach += ce.fA;
                    retval.U_dach += ce.ResultsParameter.fU * ce.fA;
                }
                else if (ce.Fx.enumConstructionElementType != (short)P0ConstructionElement._enumConstructionElementType.Transparent)
                {
                    // This branch takes the remaining non-transparent elements: opaque elements
                    // next to Exterior and any other non-transparent type. They are counted as
                    // wall.
                    retval.A_wand += ce.fA;
                    retval.U_wand += ce.ResultsParameter.fU * ce.fA;
                }
                else if (ce.GetResultsForCe(pZone.strObjectID).enAdjacentToCaseHeating == DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.Ground)
                {
                    // From this point on, the element is transparent. Transparent elements
                    // adjacent to the ground are counted as floor.
                    retval.A_boden += ce.fA;
                    retval.U_boden += ce.ResultsParameter.fU * ce.fA;
                }
                else
                {
                    if (ce.Fx.enumConstructionElementType != (short)P0ConstructionElement._enumConstructionElementType.Transparent)
                    {
                        foreach (P0FenestrationSystem opening in ce.FenestrationSystems)
                        {
                            retval.A_fenster += opening.fA;
                            retval.U_fenster += ((P2ResultsParameterConstructionElement)opening.ResultsParameter).fU * ce.fA;
                        }
                    }
                    else if (ce.Fx.enumConstructionElementType == (short)P0ConstructionElement._enumConstructionElementType.Transparent)
                    {
                        // Transparent elements not adjacent to the ground are counted in the DFF
                        // totals.
                        retval.A_DFF += ce.fA;
                        retval.U_DFF += ce.ResultsParameter.fU * ce.fA;
                    }

                }
            }
            // A category is divided only when its area is positive, so an empty category keeps 0
            // instead of NaN. Example: walls of 10 m² at U 0.3 and 30 m² at U 0.2 sum to 3 + 6 =
            // 9, and 9 / 40 gives 0.225.
            if (retval.A_dach > 0) retval.U_dach /= retval.A_dach;
            if (retval.A_wand > 0) retval.U_wand /= retval.A_wand;
            if (retval.A_boden > 0) retval.U_boden /= retval.A_boden;
            if (retval.A_fenster > 0) retval.U_fenster /= retval.A_fenster;
            if (retval.A_DFF > 0) retval.U_DFF /= retval.A_DFF;
            return retval;
        }
        
        private static Sanierungsfahrplan.TBilanzKennwerteEnergieIst GetResidential_Account_ist_energie(DIN18599Building pBuilding, P0Zone pZone)
        {
            Sanierungsfahrplan.TBilanzKennwerteEnergieIst retval = new Sanierungsfahrplan.TBilanzKennwerteEnergieIst();

            // Values are read directly from ResultsEnEV13 instead of from a passed result set.
            // Both entry points use ResultsEnEV13, so the two sources agree.
            retval.HT_spez = pBuilding.ResultsEnEV13.Residential.fH_T_exist;
            // Specific values are divided by fA_N, e.g. a final energy of 18000 over 150 m² gives
            // 120. If fA_N is 0, float division yields infinity or NaN instead of throwing.
            retval.Qe_spez = pBuilding.ResultsEnEV13.Residential.Qf_tot.fValue / pBuilding.ResultsEnEV13.Residential.fA_N;
            retval.Qh_spez = pBuilding.NetEnergy.fValue / pBuilding.ResultsEnEV13.Residential.fA_N;
            retval.Qp_spez = pBuilding.ResultsEnEV13.Residential.fQ_p_exist / pBuilding.ResultsEnEV13.Residential.fA_N;
            retval.Q_anlage = GetResidential_Account_ist_energie_AnlageVerluste(pBuilding) / pBuilding.ResultsEnEV13.Residential.fA_N; //Anlagen-Verlust
            // Envelope and ventilation come from the heat sinks (types 0 and 1), and internal and
            // solar gains come from the sources (types 3 and 2). Each is a twelve-month total for
            // this zone only, truncated to an integer and not divided by area.
            retval.Q_huelle = GetSinksOrSources(new P0Zone[] { pZone }, 0);
            retval.Q_interneGewinne = GetSinksOrSources(new P0Zone[] { pZone }, 3);
            retval.Q_lueftung = GetSinksOrSources(new P0Zone[] { pZone }, 1);
            retval.Q_solareGewinne = GetSinksOrSources(new P0Zone[] { pZone }, 2);
            retval.Q_warmwasser = pBuilding.NetEnergy.Q_w_b.fValue;

            return retval;
        }

        private static float GetResidential_Account_ist_energie_AnlageVerluste(DIN18599Building pBuilding)
        {
            return 0;
        }

        /// <summary>
        /// Sums one component of the monthly heating balance over twelve months and all given
        /// zones. Type 0 is the transmission sink Q_T, 1 the ventilation sink Q_V, 2 the solar
        /// source Q_S and 3 the internal source Q_I_source.
        /// </summary>
        public static int GetSinksOrSources(P0Zone[] arrZones, short sType)
        {
            float retval = 0;
            foreach (P0Zone tempZone in arrZones)
            {
                // Zones without a heating balance are skipped and add nothing to the sum.
                if (tempZone.P2Results.Q_h_b_a != null)
                    for (int i = 0; i < 12; i++)
                    {
                        // Each monthly value is weighted by the zone's d_nutz entry for that
                        // month, e.g. twelve months of Q_T 100 with weight 30 sum to 36000. Any
                        // other sType adds nothing, so the result is 0.
                        float fWeight = tempZone.ResultsParameterZone.d_nutz[i];
                        switch (sType)
                        {
                            case 0:
                                retval += tempZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_T.fValue * fWeight;
                                break;
                            case 1:
                                retval += tempZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_sink.Q_V.fValue * fWeight;
                                break;
                            case 2:
                                retval += tempZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_S.fValue * fWeight;
                                break;
                            case 3:
                                retval += tempZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.Q_source.Q_I_source.fValue * fWeight;
                                break;
                        }
                    }
            }
            // The float sum is truncated toward zero, so 36000.9 becomes 36000.
            return (int)retval;
        }

        private static Sanierungsfahrplan.TBilanzKennwerteEnEVRef GetResidential_Account_ist_enev(DIN18599Building pBuilding, P0Zone zone, ResultsEnEV09Building pEnEVResults)
        {
            //=> baut auf der ISt-Berechnung => auch in der Vorlage
            Sanierungsfahrplan.TBilanzKennwerteEnEVRef retval = new Sanierungsfahrplan.TBilanzKennwerteEnEVRef();            
            // HT_spez_neubau is set only for EnEV16 new buildings, as the smaller of the maximum
            // H_T and the KfW reference. In all other cases it keeps its default.
            if (pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16" && !pBuilding.InputEnEV.bIsExistingBuilding)
                retval.HT_spez_neubau = Math.Min(pEnEVResults.Residential.fH_T_max, pEnEVResults.Residential.fH_T_Ref_KfW); 
            retval.HT_spez_bestand = pEnEVResults.Residential.fH_T_max; 
            // Primary-energy limits are turned into per-area values by dividing by fA_N, e.g.
            // 15000 over 150 gives 100.
            retval.qp_spez_neubau = pEnEVResults.Residential.fQ_p_max_neu / pEnEVResults.Residential.fA_N;
            retval.qp_spez_bestand = pEnEVResults.Residential.fQ_p_max / pEnEVResults.Residential.fA_N;

            return retval;
        }
        
        private static Sanierungsfahrplan.TBilanzKennwerteAnlageHzIst GetResidential_Account_ist_heiz(DIN18599Building pBuilding)
        {
            Sanierungsfahrplan.TBilanzKennwerteAnlageHzIst retval = new Sanierungsfahrplan.TBilanzKennwerteAnlageHzIst();
            float tempValue = 0, tempEnergyRequirementHW = 0;
            // Units are compared in enumeration order against a running maximum of annual energy.
            // A unit with more energy than all earlier units becomes the reported unit and
            // overwrites the fields set so far.
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit heatGenerator in pBuilding.UnitHeating.Values)
            {
                if (heatGenerator.ResultsEnergy.Annual.fValue > tempEnergyRequirementHW)
                {
                    ////REMARK!!! Annahme: es wird nur mir dem höchsten Wert gegeangen. 
                    ////Falls es mehrere generator komponenten mit einer heizenergie größer 0 ist, wird das Gebäude falsch bewertet!

                    tempValue = 0;
                    tempEnergyRequirementHW = heatGenerator.ResultsEnergy.Annual.fValue;
                    retval.leistung = heatGenerator.OperatingData.fQdot_N;
                    // Within the chosen unit, the non-solar component with the largest fQ_outg_g
                    // supplies the age, the energy-source name and the non-renewable primary
                    // factor. tempValue is reset for each unit, so components of different units
                    // are never compared with each other.
                    foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent generatorComponent in heatGenerator.Generators)
                    {
                        if (!(generatorComponent is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent) && generatorComponent.fQ_outg_g.fValue > tempValue)
                        {
                            tempValue = generatorComponent.fQ_outg_g.fValue;
                            P1EnergySource sourcenrg = pBuilding.GetEnergySource(generatorComponent.strEnergySource);
                            retval.baujahr = generatorComponent.Generator.sGeneratorAge.ToString();
                            retval.baujahr_ergaenzung = "";
                            retval.energietraegerName = sourcenrg.strName;
                            retval.primaer_faktor = sourcenrg.ff_p_notRenewable;
                        }
                    }
                }
                else
                {
                    // A unit that does not exceed the running maximum is appended to weitere with
                    // a leading comma and space. Example: units A=100, B=50, C=200 in that order
                    // make C the reported unit, and weitere ends with ", B". A, which C replaced,
                    // is not listed.
                    retval.weitere = retval.weitere + ", " + heatGenerator.strName;
                }                
            }

            return retval;
        }
        
        private static Sanierungsfahrplan.TBilanzKennwerteLueftung GetResidential_Account_ist_vent(DIN18599Building pBuilding, P0Zone pZone)
        {
            Sanierungsfahrplan.TBilanzKennwerteLueftung retval = new Sanierungsfahrplan.TBilanzKennwerteLueftung();

            // Each cooling unit with at least one component sets baujahr from its first component,
            // so the last such unit in enumeration order wins. With no such units, the ventilation
            // section keeps its defaults.
            foreach (DIN18599DataModel.P7Cooling.P7ColdGenerationUnit coldGenerator in pBuilding.UnitCooling.Values)
            {
                if (coldGenerator.Generators.Count > 0)
                {
                    DIN18599DataModel.P7Cooling.P7ColdGeneratorComponent coldGeneratorComponent = coldGenerator.Generators[0] as DIN18599DataModel.P7Cooling.P7ColdGeneratorComponent;

                    retval.baujahr = coldGeneratorComponent.Generator.sGeneratorAge.ToString();
                }
            }

            return retval;
        }
        private static Sanierungsfahrplan.TBilanzKennwerteAnlageTWIst GetResidential_Account_ist_tww(DIN18599Building pBuilding)
        {
            Sanierungsfahrplan.TBilanzKennwerteAnlageTWIst retval = new Sanierungsfahrplan.TBilanzKennwerteAnlageTWIst();
            float tempValue = 0, tempEnergyRequirementHW = 0;
            // Hot water is chosen in two passes, first over DHW units and then over heating units,
            // and both passes share the running maximum tempEnergyRequirementHW.
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit dhwGenerator in pBuilding.UnitDHW.Values)
            {
                if (dhwGenerator.ResultsEnergy.Annual.fValue > tempEnergyRequirementHW)
                {
                    ////REMARK!!! Annahme: es wird nur mir dem höchsten Wert gegeangen. 
                    ////Falls es mehrere generator komponenten mit einer heizenergie größer 0 ist, wird das Gebäude falsch bewertet!

                    tempValue = 0;
                    // leistung is set as soon as a unit beats the maximum, even if none of its
                    // components qualify below.
                    retval.leistung = dhwGenerator.OperatingData.fQdot_N;
                    foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent generatorComponent in dhwGenerator.Generators)
                    {
                        // Components linked to heating and solar components are skipped here; hot
                        // water produced by heating units is handled in the heating pass.
                        if (!(generatorComponent is DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating)
                            && !(generatorComponent is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent)
                            && generatorComponent.fQ_outg_g.fValue > tempValue)
                        {
                            tempValue = generatorComponent.fQ_outg_g.fValue;
                            // Unlike the heating section, the maximum is raised only when a
                            // qualifying component is found. A DHW unit whose components are all
                            // solar or linked to heating therefore does not block later units.
                            tempEnergyRequirementHW = dhwGenerator.ResultsEnergy.Annual.fValue;
                            P1EnergySource sourcenrg = pBuilding.GetEnergySource(generatorComponent.strEnergySource);
                            retval.baujahr = generatorComponent.Generator.sGeneratorAge.ToString();
                            retval.energietraegerName = sourcenrg.strName;
                            retval.primaer_faktor = sourcenrg.ff_p_notRenewable;
                        }
                    }
                }
            }
            // Heating units run after the DHW units and overwrite their entries when their annual
            // energy is larger. A heating component qualifies only if its hot-water output
            // Q_outg_w_g is above 0.0001.
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit heatGenerator in pBuilding.UnitHeating.Values)
            {
                if (heatGenerator.ResultsEnergy.Annual.fValue > tempEnergyRequirementHW)
                {
                    ////REMARK!!! Annahme: es wird nur mir dem höchsten Wert gegeangen. 
                    ////Falls es mehrere generator komponenten mit einer heizenergie größer 0 ist, wird das Gebäude falsch bewertet!

                    tempValue = 0;
                    foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent generatorComponent in heatGenerator.Generators)
                    {
                        if (!(generatorComponent is DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent)
                            && generatorComponent.fQ_outg_w_g.fValue > .0001F
                            && generatorComponent.fQ_outg_g.fValue > tempValue)
                        {
                            // For heating units, leistung is taken only once one of the unit's
                            // components qualifies.
                            retval.leistung = heatGenerator.OperatingData.fQdot_N;
                            tempValue = generatorComponent.fQ_outg_g.fValue;
                            tempEnergyRequirementHW = heatGenerator.ResultsEnergy.Annual.fValue;
                            P1EnergySource sourcenrg = pBuilding.GetEnergySource(generatorComponent.strEnergySource);
                            retval.baujahr = generatorComponent.Generator.sGeneratorAge.ToString();
                            retval.energietraegerName = sourcenrg.strName;
                            retval.primaer_faktor = sourcenrg.ff_p_notRenewable;
                        }
                    }
                }
            }
            return retval;
        }

        #endregion

        #region Others, tools for creating the projects

        /// <summary>
        /// Gets the first residential zone.
        /// </summary>
        /// <param name="pBuilding">The building.</param>
        /// <returns></returns>
        public static P0Zone GetFirstResidentialZone(DIN18599Building pBuilding)
        {
            // Returns the first zone not flagged as non-residential, in the enumeration order of
            // Zones. Returns null when there is no such zone or the building has no zones.
            foreach (P0Zone CurrentZone in pBuilding.Zones.Values)
            {
                if (CurrentZone.ResultsParameterZone.bIsNonResidentialZone == false)
                {
                    return CurrentZone;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets all requiered values to a default, will lead to failure of validation.
        /// </summary>
        /// <param name="pDataObject">The data object.</param>
        /// <param name="pBuilding">The building.</param>
        public static void Set_Test(Sanierungsfahrplan.TiSFPProjekt pDataObject, DIN18599Building pBuilding)
        {
            // Both date fields are set to today's date, and every text below is a fixed
            // placeholder. Only dates, consultant, owner, energy carriers and the object address
            // are touched.
            pDataObject.CO2_Datum = new DateTime();
            pDataObject.CO2_Datum = DateTime.Today;
            pDataObject.ausstelldatum = new DateTime();
            pDataObject.ausstelldatum = DateTime.Today;

            pDataObject.energieberater = new Sanierungsfahrplan.TEnergieberater();
            pDataObject.energieberater.vorNachname = "Name";
            pDataObject.energieberater.StrasseHnr = "Strasse 1";
            pDataObject.energieberater.ort = "Ort";
            pDataObject.energieberater.PLZ = "PLZ";

            pDataObject.eigentuemer = new Sanierungsfahrplan.TEigentuemer();
            pDataObject.eigentuemer.vorNachname = "Name";
            pDataObject.eigentuemer.StrasseHnr = "Strasse 1";
            pDataObject.eigentuemer.ort = "Ort";
            pDataObject.eigentuemer.PLZ = "PLZ";

            // Replaces any existing energy carriers with one-element arrays and single carriers,
            // all named with the same placeholder.
            pDataObject.energietraeger = new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietraegerHeuteZukunft();
            pDataObject.energietraeger.energietraegerHeute = new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr[1];
            pDataObject.energietraeger.energietraegerHeute[0] =new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr();
            pDataObject.energietraeger.energietraegerHeute[0].name = "Name";
            pDataObject.energietraeger.energietraegerZukunft = new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietrZukunft[1];
            pDataObject.energietraeger.energietraegerZukunft[0] = new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietrZukunft();
            pDataObject.energietraeger.energietraegerZukunft[0].name = "Name";
            pDataObject.energietraeger.energietraegerStromHeute = new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr();
            pDataObject.energietraeger.energietraegerStromHeute =new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietr();
            pDataObject.energietraeger.energietraegerStromHeute.name = "Name";
            pDataObject.energietraeger.energietraegerStromZukunft = new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietrZukunft();
            pDataObject.energietraeger.energietraegerStromZukunft =new TorlaFen.DataModel.Sanierungsfahrplan.TEnergietrZukunft();
            pDataObject.energietraeger.energietraegerStromZukunft.name = "Name";

            pDataObject.objekt = new Sanierungsfahrplan.TObjekt();
            pDataObject.objekt.StrasseHnr = "Strasse 1";
            pDataObject.objekt.ort = "Ort";
            pDataObject.objekt.PLZ = "PLZ";
        }

        /// <summary>
        /// Gets the heat bridge surcharge.
        /// </summary>
        /// <param name="pBuilding">The building.</param>
        /// <param name="pZone">The pZone.</param>
        /// <returns></returns>
        public static float GetHeatBridgeSurcharge(DIN18599Building pBuilding, P0Zone pZone = null)
        {
            // With a zone, the surcharge follows the zone's thermal-bridge mode. Modes not listed
            // in the switch fall through to the final return of 0.
            if (pZone != null)
            {
                switch (pZone.enumModeThermalBridge)
                {
                    case P0Zone._enumModeThermalBridge.custom_Bpol_Standard:
                        return 0;
                    case P0Zone._enumModeThermalBridge.DIN:
                        return 0.1F;
                    case P0Zone._enumModeThermalBridge.NoBWRechecked:
                        return 0.15F;
                    case P0Zone._enumModeThermalBridge.BW1999:
                        return 0.05F;
                    case P0Zone._enumModeThermalBridge.KfW_NEH:
                        return 0.03F;
                    case P0Zone._enumModeThermalBridge.add_point_Calc:
                        // The calculated value is rounded to three decimals by formatting it with
                        // "n3" and parsing it back, both in the current culture.
                        return float.Parse(pZone.fdelta_U_wb_calculated.ToString("n3"));
                    case P0Zone._enumModeThermalBridge.noThermalBridge:
                        return 0;
                }
            }
            else
            {
                // Without a zone, the method returns the area-weighted mean over all zones.
                // Example: 100 m² with DIN (0.1) and 200 m² with NoBWRechecked (0.15) give (10 +
                // 30) / 300 = 0.1333, rounded to 0.133.
                float fZuschlagsumme = 0;
                float fFlaeche = 0;
                foreach (P0Zone currentZone in pBuilding.Zones.Values)
                {
                    fZuschlagsumme += GetHeatBridgeSurcharge(pBuilding, currentZone) * currentZone.ResultsParameterZone.A.fValue;
                    fFlaeche += currentZone.ResultsParameterZone.A.fValue;
                }
                // A total zone area of zero skips the division, and the method returns 0.
                if (fFlaeche > 0)
                {
                    return float.Parse((fZuschlagsumme / fFlaeche).ToString("n3"));
                }
            }
            return 0;
        }
        #endregion
        #endregion
    }
}
