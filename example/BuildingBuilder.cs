using System;
using System.Collections.Generic;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.P4Lighting;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.P9Renewable;

namespace Example
{
    /// <summary>
    /// Builds a DIN18599Building through the data model from a building file: user profiles,
    /// zones, envelope elements with their windows, the heating and hot-water systems, the
    /// residential ventilation and the PV generators. It does not depend on a kernel; the
    /// caller passes an empty building made by its kernel.
    /// </summary>
    public class BuildingBuilder
    {
        private readonly BuildingFile m_File;
        private readonly DIN18599Building m_Building;
        private readonly Dictionary<string, P0Zone> m_Zones = new Dictionary<string, P0Zone>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, (P0ConstructionElement Element, P0Zone Zone)> m_Elements = new Dictionary<string, (P0ConstructionElement, P0Zone)>(StringComparer.OrdinalIgnoreCase);
        private P58HeatGeneratorComponent m_HeatingGenerator;

        public BuildingBuilder(BuildingFile pFile, DIN18599Building pBuilding)
        {
            m_File = pFile;
            m_Building = pBuilding;
        }

        /// <summary>
        /// Fills the building from the file and returns it.
        /// </summary>
        public DIN18599Building Build()
        {
            foreach (BuildingRecord r in m_File.OfKind("building"))
            {
                m_Building.strObjectID = r.Text("id", "Building");
                m_Building.strName = r.Text("name", m_Building.strObjectID);
            }
            foreach (BuildingRecord r in m_File.OfKind("profile"))
            {
                AddProfile(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("zone"))
            {
                AddZone(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("element"))
            {
                AddElement(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("window"))
            {
                AddWindow(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("heating"))
            {
                AddHeating(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("dhw"))
            {
                AddHotWater(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("cooling"))
            {
                AddCooling(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("lighting"))
            {
                AddLighting(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("enev"))
            {
                AddEnEV(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("ventilation"))
            {
                AddVentilation(r);
            }
            foreach (BuildingRecord r in m_File.OfKind("pv"))
            {
                AddPhotovoltaics(r);
            }
            foreach (BuildingRecord r in m_File.Records)
            {
                if (r.Kind != "building" && r.Kind != "profile" && r.Kind != "zone" && r.Kind != "element" && r.Kind != "window" && r.Kind != "heating" && r.Kind != "dhw" && r.Kind != "cooling" && r.Kind != "lighting" && r.Kind != "enev" && r.Kind != "ventilation" && r.Kind != "pv")
                {
                    throw new FormatException($"line {r.Line}: unknown kind '{r.Kind}'");
                }
            }
            return m_Building;
        }

        #region Profiles and zones

        /// <summary>
        /// A user profile of the host (DIN V 18599-10 values), stored with the building.
        /// </summary>
        private void AddProfile(BuildingRecord r)
        {
            P10UserProfile p = new P10UserProfile(r.Text("id"), r.Text("name", r.Text("id")));
            p.bIsNonResidential = r.Text("use", "residential").ToLowerInvariant() != "residential";
            p.fd_nutz_a = r.Number("days", 365);
            p.ft_nutz_d = r.Number("hours", 24);
            p.fd_op_a = p.fd_nutz_a;
            p.ft_h_op_d = r.Number("heating_hours", 17);
            p.ft_v_op_d = p.ft_nutz_d;
            // usage hours a year by day (up to 16 h a day) and by night, as the lighting reads them
            p.ft_day = Math.Min(p.ft_nutz_d, 16) * p.fd_nutz_a;
            p.ft_night = p.ft_nutz_d * p.fd_nutz_a - p.ft_day;
            p.ftheta_i_h_setpoint = r.Number("theta_h", 20);
            p.ftheta_i_h_min = r.Number("theta_h_min", p.ftheta_i_h_setpoint);
            p.ftheta_i_c_setpoint = r.Number("theta_c", 25);
            p.ftheta_i_c_max = p.ftheta_i_c_setpoint + 1;
            p.fdelta_theta_i_NA = r.Number("setback", 4);
            p.fq_I_p = r.Number("q_I", 45);
            p.fq_I_fac = r.Number("q_I_fac", 0);
            p.bUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = !p.bIsNonResidential;
            p.fq_w_b = r.Number("q_w", 12);
            p.fn_nutz = r.Number("n", 0.5f);
            p.fn_nutz_demand_depending = p.fn_nutz;
            p.fV_dot_a = r.Number("V_a", 0);
            p.fa_TB = r.Number("a_TB", 0);
            p.fE_m = r.Number("E_m", 0);
            // the lighting's partial operation factor and relative absence (DIN V 18599-10)
            p.fF_t_n = r.Number("F_t", 1);
            p.fC_A_m = r.Number("C_A", 0);
            // the windows' F_V of DIN V 18599-2 (as in every standard profile of the database)
            p.fF_v = 0.9f;
            m_Building.AddUserProfile(p);
        }

        /// <summary>
        /// A zone with its user profile (one of the file or of the kernel's database), net floor
        /// area, net volume and storeys; heated by static heating.
        /// </summary>
        private void AddZone(BuildingRecord r)
        {
            P0Zone z = new P0Zone { strObjectID = r.Text("id"), strName = r.Text("name", r.Text("id")) };
            z.Building = m_Building;
            z.BoundaryCondition.strUserProfileID = r.Text("profile");
            z.Geometry.fA_NGF = r.Number("area");
            z.Geometry.fV_design = r.Number("volume");
            z.Geometry.fh_G = r.Number("height", z.Geometry.fV_design / Math.Max(z.Geometry.fA_NGF, 1f));
            z.Geometry.sn_G = (short)r.Number("storeys", 1);
            z.Geometry.fV_e = r.Number("gross_volume", z.Geometry.fV_design / 0.76f);
            z.Geometry.fA_Wfl = r.Number("living_area", 0);
            z.enumConditioningByStaticSystems = r.Text("heated", "yes") == "yes" ? 1 : 0;
            z.ZoneVentilation.enumAirTightness = (short)r.Number("airtightness", 1);
            z.enumModeThermalBridge = ThermalBridges(r.Number("thermal_bridges", 0.1f), r);
            z.InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5 = r.Text("extension", "no") == "yes";
            // a non-residential zone's hot water: the profile's q_w (kWh/(m² a)) per m² of the zone
            // and day of use (Wh/(m² d)), on the zone's reference area
            P10UserProfile lProfile = m_Building.GetUserProfile(z.BoundaryCondition.strUserProfileID);
            if (lProfile?.bIsNonResidential ?? false)
            {
                P10DHWDemand lDemand = new P10DHWDemand { strObjectID = z.strObjectID + "_DHW", strName = "Trinkwarmwasser " + z.strName, strZoneIDWhereDemandIsCovered = "" };
                lDemand.enumBasedOn = P10Enums.DHWDemandBasedOn.NetUsageArea;
                lDemand.ApproxDHWDemand.fValueBasedOnArea = lProfile.fq_w_b * 1000f / lProfile.fd_nutz_a;
                z.BoundaryCondition.alDHWDemand.Add(lDemand);
            }
            m_Building.Zones[z.strObjectID] = z;
            m_Zones[z.strObjectID] = z;
        }

        /// <summary>
        /// The flat thermal-bridge surcharge of a zone, ΔU_WB in W/(m²K): 0, 0.03, 0.05, 0.10 or
        /// 0.15.
        /// </summary>
        private static short ThermalBridges(float pDeltaU, BuildingRecord r)
        {
            switch ((int)Math.Round(pDeltaU * 100))
            {
                case 0: return (short)P2Enums.ModeThermalBridge.NegligedThermalBridges;
                case 3: return (short)P2Enums.ModeThermalBridge.DIN4507RingmethodePassivhaus;
                case 5: return (short)P2Enums.ModeThermalBridge.EnEVStandardDetails;
                case 10: return (short)P2Enums.ModeThermalBridge.NegligedThermalBridgesPlus10perV2009;
                case 15: return (short)P2Enums.ModeThermalBridge.NegligedThermalBridgesPlus15perV2009;
                default: throw new FormatException($"line {r.Line}: thermal_bridges={pDeltaU} (0, 0.03, 0.05, 0.10 or 0.15)");
            }
        }

        private P0Zone Zone(BuildingRecord r)
        {
            string lID = r.Text("zone");
            if (!m_Zones.TryGetValue(lID, out P0Zone z))
            {
                throw new FormatException($"line {r.Line}: no zone '{lID}'");
            }
            return z;
        }

        #endregion

        #region Envelope

        /// <summary>
        /// An opaque element: wall, roof, ceiling or floor with its gross area (windows in it
        /// included), U-value, orientation and what lies on the other side. The kernel takes an
        /// element's area as opaque: each window added to it takes its area off (AddWindow).
        /// </summary>
        private void AddElement(BuildingRecord r)
        {
            // zone=building: an element of the whole building, which the kernel distributes to
            // the zones by their floor area
            bool lOfBuilding = r.Text("zone").ToLowerInvariant() == "building";
            P0Zone z = lOfBuilding ? null : Zone(r);
            string lType = r.Text("type").ToLowerInvariant();
            P0ConstructionElement ce = new P0ConstructionElement { strObjectID = r.Text("id"), strName = r.Text("name", r.Text("id")) };
            ce.fA = r.Number("area");
            ce.fU_design = r.Number("U");
            ce.enumUseWhichHeatTransferCoefficient = (short)P2Enums.UseWhichHeatTransferCoefficient.DefaultForTypeOfConstructionElement;
            ce.enumModeThermalBridge = (short)P2Enums.ModeThermalBridge.Inherited;
            ce.strAdjacentZoneID1 = z != null ? z.strObjectID : "";
            P2Enums.AdjacentTo lAdjacent = Adjacent(r.Text("adjacent", lType == "floor" ? "ground" : "outside"), r);
            ce.enAdjacentTo = lAdjacent;
            ce.enumAdjacentTo = (short)lAdjacent;
            short lOrientation = Orientation(r.Text("orientation", lType == "wall" ? "S" : "horizontal"), r);
            float lIncline = r.Number("incline", lType == "wall" ? 90 : (lType == "roof" && lOrientation != (short)P0Enums.Orientations.horizontal ? 45 : 0));
            ce.enumOrientation = lOrientation;
            ce.fIncline = lIncline;
            ce.enumIncline = InclineCode(lIncline);
            // the element's position: lower completion (floor), upper completion (roof, ceiling) or wall
            ce.enumTypeOfConstructionElement = lType == "floor" ? P2Enums.TypeOfConstructionElement.LowerCompletion
                : lType == "wall" ? P2Enums.TypeOfConstructionElement.Wall : P2Enums.TypeOfConstructionElement.UpperCompletion;
            ce.Fx.enumConstructionElementType = (short)ConstructionType(lType, lAdjacent);
            ce.enumEnEV09ConstructionElementType = (short)r.Number("enev_type", EnEVType(lType, lAdjacent));
            if (lAdjacent == P2Enums.AdjacentTo.Ground)
            {
                ce.DIN13370Ground.fP = r.Number("perimeter", 4f * (float)Math.Sqrt(ce.fA));
                ce.DIN13370Ground.fz = r.Number("depth", 0);
                ce.DIN13370Ground.fw = r.Number("wall_thickness", 0.3f);
            }
            if (lOfBuilding)
            {
                m_Building.SimplifiedGeometryAssigningFromBuilding.ConstructionElements[ce.strObjectID] = ce;
            }
            else
            {
                z.ConstructionElements[ce.strObjectID] = ce;
            }
            m_Elements[ce.strObjectID] = (ce, z);
        }

        /// <summary>
        /// A window (or glazed door) in an element of its zone: named by in=, else the first wall
        /// of the zone with the window's orientation.
        /// </summary>
        private void AddWindow(BuildingRecord r)
        {
            P0Zone z = r.Text("zone").ToLowerInvariant() == "building" ? null : Zone(r);
            short lOrientation = Orientation(r.Text("orientation", "S"), r);
            P0ConstructionElement lHost = null;
            if (r.Has("in"))
            {
                if (!m_Elements.TryGetValue(r.Text("in"), out var lFound) || lFound.Zone != z)
                {
                    throw new FormatException($"line {r.Line}: no element '{r.Text("in")}' in zone {r.Text("zone")}");
                }
                lHost = lFound.Element;
            }
            else
            {
                foreach (var lEntry in m_Elements.Values)
                {
                    if (lEntry.Zone == z && lEntry.Element.enumOrientation == lOrientation && lEntry.Element.fIncline > 60)
                    {
                        lHost = lEntry.Element;
                        break;
                    }
                }
                if (lHost == null)
                {
                    throw new FormatException($"line {r.Line}: zone {r.Text("zone")} has no wall facing {r.Text("orientation", "S")} for the window; name one with in=");
                }
            }
            P0FenestrationSystem fs = new P0FenestrationSystem { strObjectID = r.Text("id"), strName = r.Text("name", r.Text("id")) };
            fs.fA = r.Number("area");
            fs.fU_design = r.Number("U");
            fs.enumUseWhichHeatTransferCoefficient = (short)P2Enums.UseWhichHeatTransferCoefficient.DefaultForTypeOfConstructionElement;
            fs.enumModeThermalBridge = (short)P2Enums.ModeThermalBridge.Inherited;
            fs.fg_design = r.Number("g");
            // the EnEV type of the window (its row of the reference values): 6 a window
            fs.enumEnEV09FenestrationSystemType = (short)r.Number("enev_type", 6);
            fs.ftau_d_65_SNA_design = r.Number("tau", 0.7f);
            // the radiation factor for non-perpendicular incidence, the standard value of DIN V 18599-2
            fs.fF_w = 0.9f;
            fs.fF_F_ue = r.Number("frame", 0.3f);
            // the window as a product (its glazing data), which the reference building's windows read
            fs.Window = new P0Window(fs.strObjectID, fs.strName) { fU = fs.fU_design, fg_perpendicular = fs.fg_design, ftau_D65_SNA = fs.ftau_d_65_SNA_design, fF_F = 1f - fs.fF_F_ue };
            // without solar protection the total energy transmittance is that of the glazing
            fs.enumTypeSolarProtection = (short)P2Enums.TypeSolarProtection.noSolarProtection;
            fs.fg_tot = fs.fg_design;
            fs.fg_tot_Summer = fs.fg_design;
            fs.fg_tot_Winter = fs.fg_design;
            fs.ContainedIn.enumOrientation = lHost.enumOrientation;
            fs.ContainedIn.enumIncline = (short)lHost.enumIncline;
            fs.ContainedIn.strAdjacentZoneID1 = z != null ? z.strObjectID : "";
            lHost.FenestrationSystems.Add(fs);
            // the element's opaque area (the kernel adds its windows to it)
            lHost.fA -= fs.fA;
            if (lHost.fA < 0)
            {
                throw new FormatException($"line {r.Line}: the windows of '{lHost.strObjectID}' are larger than its area");
            }
        }

        private static P2Enums.AdjacentTo Adjacent(string pText, BuildingRecord r)
        {
            switch (pText.ToLowerInvariant())
            {
                case "outside": return P2Enums.AdjacentTo.Outside;
                case "ground": return P2Enums.AdjacentTo.Ground;
                case "unheated": return P2Enums.AdjacentTo.Unheated;
                default: throw new FormatException($"line {r.Line}: adjacent={pText} (outside, ground or unheated)");
            }
        }

        private static short Orientation(string pText, BuildingRecord r)
        {
            switch (pText.ToUpperInvariant())
            {
                case "HORIZONTAL": case "H": return (short)P0Enums.Orientations.horizontal;
                case "S": return (short)P0Enums.Orientations.south;
                case "SE": return (short)P0Enums.Orientations.south_eastern;
                case "SW": return (short)P0Enums.Orientations.south_western;
                case "E": return (short)P0Enums.Orientations.eastern;
                case "W": return (short)P0Enums.Orientations.western;
                case "NW": return (short)P0Enums.Orientations.north_western;
                case "NE": return (short)P0Enums.Orientations.north_eastern;
                case "N": return (short)P0Enums.Orientations.north;
                default: throw new FormatException($"line {r.Line}: orientation={pText} (S, SE, SW, E, W, NW, NE, N or horizontal)");
            }
        }

        /// <summary>
        /// The incline code of the climate tables: 0, 30, 45, 60 or 90 degrees, the nearest.
        /// </summary>
        private static int InclineCode(float pIncline)
        {
            float[] lInclines = { 0, 30, 45, 60, 90 };
            int lBest = 0;
            for (int i = 1; i < lInclines.Length; i++)
            {
                if (Math.Abs(pIncline - lInclines[i]) < Math.Abs(pIncline - lInclines[lBest]))
                {
                    lBest = i;
                }
            }
            return lBest;
        }

        /// <summary>
        /// The EnEV type of an element, the row of the reference values of EnEV Anlage 1 Tab. 1:
        /// 1 outer wall or floor to the outside, 2 element to the ground or to unheated rooms,
        /// 3 roof or top floor ceiling.
        /// </summary>
        private static int EnEVType(string pType, P2Enums.AdjacentTo pAdjacent)
        {
            if (pType == "roof" || pType == "ceiling")
            {
                return 3;
            }
            return pAdjacent == P2Enums.AdjacentTo.Outside ? 1 : 2;
        }

        private static P2Enums.ConstructionElementType ConstructionType(string pType, P2Enums.AdjacentTo pAdjacent)
        {
            switch (pType)
            {
                case "wall":
                    return pAdjacent == P2Enums.AdjacentTo.Ground ? P2Enums.ConstructionElementType.WallToGround : P2Enums.ConstructionElementType.OuterWall;
                case "roof":
                    return P2Enums.ConstructionElementType.Roof;
                case "ceiling":
                    return P2Enums.ConstructionElementType.TopFloorCeiling;
                case "floor":
                    return pAdjacent == P2Enums.AdjacentTo.Ground ? P2Enums.ConstructionElementType.FloorOnGround
                        : pAdjacent == P2Enums.AdjacentTo.Unheated ? P2Enums.ConstructionElementType.BasementCeilingToUnheatedBasement
                        : P2Enums.ConstructionElementType.FloorToOutsideAir;
                default:
                    throw new FormatException($"type={pType} (wall, roof, ceiling or floor)");
            }
        }

        #endregion

        #region EnEV

        /// <summary>
        /// What the EnEV kernel needs beyond the calculation: the kind of residential building,
        /// new or existing, the electricity, the supply area of the reference heating and hot
        /// water (length and width; height, storeys and area from the zones) and the substitute
        /// measures of supplement 2 the owner declares.
        /// </summary>
        private void AddEnEV(BuildingRecord r)
        {
            string lType = r.Text("type", "detached").ToLowerInvariant();
            switch (lType)
            {
                case "detached": m_Building.InputEnEV.enumResidentialBuildingType = 0; break;
                case "terraced": m_Building.InputEnEV.enumResidentialBuildingType = 1; break;
                case "apartments": m_Building.InputEnEV.enumResidentialBuildingType = 2; break;
                default: throw new FormatException($"line {r.Line}: type={lType} (detached, terraced or apartments)");
            }
            m_Building.InputEnEV.bIsExistingBuilding = r.Text("existing", "no") == "yes";
            m_Building.BuildingParameters.strEnergySourceIDForElectricalEnergy = r.Text("electricity", "id_Electrical");
            float lArea = 0, lHeight = 0;
            short lStoreys = 0;
            foreach (P0Zone z in m_Zones.Values)
            {
                lArea += z.Geometry.fA_NGF;
                lHeight = Math.Max(lHeight, z.Geometry.fh_G);
                lStoreys += z.Geometry.sn_G;
            }
            foreach (P0Geometry g in new[] { m_Building.InputEnEV.GeometryHeatSupplyResidential, m_Building.InputEnEV.GeometryDHWSupplyResidential,
                m_Building.InputEnEV.GeometryHeatSupply, m_Building.InputEnEV.GeometryDHWSupply })
            {
                g.fL = r.Number("supply_length");
                g.fB = r.Number("supply_width");
                g.fh_G = lHeight;
                g.sn_G = lStoreys;
                g.fA_NGF = lArea;
            }
            m_Building.InputEnEV.Supplement2.bBuildingFulfillsRequirementsForEnEVOverfulfillment = r.Text("s2_enev", "no") == "yes";
            m_Building.InputEnEV.Supplement2.bSolarKeymark = r.Text("s2_solar", "no") == "yes";
            m_Building.InputEnEV.Supplement2.bHeatPumpFulfillsRequirements = r.Text("s2_heatpump", "no") == "yes";
            m_Building.InputEnEV.Supplement2.bBoilerIsBestAvailableTech = r.Text("s2_boiler", "no") == "yes";
        }

        #endregion

        #region Heating and hot water

        /// <summary>
        /// Central heating: a boiler (condensing, low-temperature or constant-temperature) with its
        /// energy carrier or an electric heat pump, a heating water circuit with radiators in every
        /// heated zone, and its distribution with standard pipe lengths and a pump.
        /// </summary>
        private void AddHeating(BuildingRecord r)
        {
            string lID = r.Text("id", "Heating");
            P5HeatGenerationUnit lUnit = m_Building.NewUnitHeating(lID, "Heizung");
            lUnit.bAdoptGeometry = true;

            string lKind = r.Text("generator", "condensing-boiler").ToLowerInvariant();
            P58HeatGeneratorComponent lGenerator = lKind == "heat-pump" ? AddHeatPump(lUnit, lID, r) : AddBoiler(lUnit, lID, lKind, r);
            lGenerator.ftheta_VA = r.Number("supply", lKind == "heat-pump" ? 35 : 55);
            lGenerator.ftheta_RA = r.Number("return", lKind == "heat-pump" ? 28 : 45);
            lGenerator.AmbientTemperature.enumAmbientType = Location(r.Text("location", "inside"), r);
            m_HeatingGenerator = lGenerator;

            P5HeatWaterCircuit lCircuit = m_Building.NewCircuitHeatWater(lID + "_Circuit", "Heizkreis");
            lCircuit.bAdoptGeometry = true;
            lCircuit.ftheta_VA = lGenerator.ftheta_VA;
            lCircuit.ftheta_RA = lGenerator.ftheta_RA;
            m_Building.UnitCircuitInterrelation.AddRelation(lUnit.strObjectID, lCircuit.strObjectID);

            P5HeatEmissionWaterRadiator lRadiator = m_Building.NewHeatEmissionWaterRadiator(lID + "_RadiatorType", "Heizkörper");
            lRadiator.enumEmissionType = (short)EmissionType.WaterRadiator;
            lRadiator.enumControlType = (short)r.Number("control", 2);
            lRadiator.enumPositionCircuit = (short)r.Number("position", 0);
            lRadiator.bP_C_Standard = true;
            lRadiator.bP_V_Standard = true;
            lRadiator.bP_P_Standard = true;
            foreach (P0Zone z in m_Zones.Values)
            {
                if (z.enumConditioningByStaticSystems != 1)
                {
                    continue;
                }
                P5HeatEmissionComponent lEmission = lCircuit.NewEmissionHeatWater(lID + "_Radiators_" + z.strObjectID, "Heizkörper " + z.strName);
                lEmission.strEmissionID = lRadiator.strObjectID;
                lEmission.LinkZone(z.strObjectID);
            }

            P5HeatDistribution lDistribution = lCircuit.NewDistribution(lID + "_Distribution", "Verteilung Heizung");
            lDistribution.enumNetworkType = (short)r.Number("network", 0);
            AddPipesAndPump(lDistribution, lID, r.Text("pipes", "inside"), r);
        }

        /// <summary>
        /// A boiler (condensing, low-temperature or constant-temperature) with its energy carrier
        /// and standard values.
        /// </summary>
        private P58HeatGeneratorComponent AddBoiler(P5HeatGenerationUnit pUnit, string pID, string pKind, BuildingRecord r)
        {
            P58HeatGeneratorBoiler lType = m_Building.NewHeatGeneratorBoiler(pID + "_BoilerType", "Kessel");
            switch (pKind)
            {
                case "condensing-boiler":
                    lType.enumBoilerType = P58Enums.HeatGeneratorBoilerType.Condensing;
                    lType.enumBoilerTypeAdditional = P58Enums.CondensingBurnerType.ModulatingGasBurner;
                    break;
                case "low-temperature-boiler":
                    lType.enumBoilerType = P58Enums.HeatGeneratorBoilerType.LowTemperatureBoiler;
                    break;
                case "constant-temperature-boiler":
                    lType.enumBoilerType = P58Enums.HeatGeneratorBoilerType.ConstantTemperatureBoiler;
                    break;
                default:
                    throw new FormatException($"line {r.Line}: generator={r.Text("generator")} (condensing-boiler, low-temperature-boiler, constant-temperature-boiler or heat-pump)");
            }
            lType.sGeneratorAge = (short)r.Number("year", 2010);
            lType.fQdot_N = r.Number("power", 0);

            P58HeatGeneratorBoilerComponent lBoiler = pUnit.NewGeneratorBoiler(pID + "_Boiler", "Kessel");
            lBoiler.strGeneratorID = lType.strObjectID;
            lBoiler.strEnergySource = r.Text("carrier", "id_NaturalGas");
            lBoiler.bQdot_N_Standard = lType.fQdot_N <= 0;
            lBoiler.beta_k_Pn_Standard = true;
            lBoiler.beta_k_Pint_Standard = true;
            lBoiler.bq_B70_Standard = true;
            lBoiler.bP_aux_Pn_Standard = true;
            lBoiler.bP_aux_pint_Standard = true;
            lBoiler.bP_aux_P0_Standard = true;
            lBoiler.bbeta_k_pl_Standard = true;
            return lBoiler;
        }

        /// <summary>
        /// An electric heat pump with the standard performance data of its heat source (outside
        /// air, brine or ground water), its output relative to the nominal output (standard
        /// sizing from the heating load), the inside temperature and the heating limit of its
        /// bins.
        /// </summary>
        private P58HeatGeneratorComponent AddHeatPump(P5HeatGenerationUnit pUnit, string pID, BuildingRecord r)
        {
            P58HeatGeneratorHeatPump lType = new P58HeatGeneratorHeatPump { strObjectID = pID + "_HeatPumpType", strName = "Wärmepumpe", DataPerBinHeating = new IBPArrayList() };
            m_Building.HeatGenerators[lType.strObjectID] = lType;
            switch (r.Text("source", "air").ToLowerInvariant())
            {
                case "air": lType.enumHeatPumpType = P58Enums.HpHeatPumpType.AIR_LIQ_LIQ_WATER; break;
                case "brine": lType.enumHeatPumpType = P58Enums.HpHeatPumpType.GRD_LIQ_LIQ_WATER; break;
                case "water": lType.enumHeatPumpType = P58Enums.HpHeatPumpType.WAT_LIQ_LIQ_WATER; break;
                default: throw new FormatException($"line {r.Line}: source={r.Text("source")} (air, brine or water)");
            }
            lType.enumHeatPumpDrive = P58Enums.HpHeatPumpDrive.ELECTRICAL;
            lType.sGeneratorAge = (short)r.Number("year", 2010);
            lType.fQdot_N = r.Number("power", 0);
            lType.bDataPerBin_Standard = true;
            lType.bOutputCapacityIsRelative = true;
            lType.bdeltatheta_M_Standard = true;
            lType.bPhi_prim_aux_Standard = true;
            lType.bPhi_sek_aux_Standard = true;
            lType.bVdot_prim_Standard = true;
            lType.bVdot_sek_Standard = true;
            lType.ftheta_upper_hp = r.Number("upper", 60);

            P58HeatGeneratorHeatPumpComponent lHeatPump = new P58HeatGeneratorHeatPumpComponent { strObjectID = pID + "_HeatPump", strName = "Wärmepumpe" };
            pUnit.Generators.Add(lHeatPump);
            lHeatPump.strGeneratorID = lType.strObjectID;
            lHeatPump.strEnergySource = r.Text("carrier", "id_Electrical");
            lHeatPump.bQdot_N_Standard = lType.fQdot_N <= 0;
            lHeatPump.fQdot_N = lType.fQdot_N;
            lHeatPump.bAirSourceIsOutsideTemperature = true;
            // the source temperatures of the standard table of its heat source (DIN V 18599-5)
            lHeatPump.bThetaSource_Standard = true;
            lHeatPump.ftheta_i = r.Number("inside", 20);
            lHeatPump.ftheta_HG = r.Number("limit", 15);
            lHeatPump.ftheta_VL_max_hp = r.Number("max_supply", 55);
            return lHeatPump;
        }

        /// <summary>
        /// Hot water: from the heating boiler with a storage (generator=heating), or by electric
        /// water heaters (generator=electric) with their carrier; one draw-off point per zone
        /// with hot-water demand, and a distribution (with circulation when asked for).
        /// </summary>
        private void AddHotWater(BuildingRecord r)
        {
            string lID = r.Text("id", "DHW");
            P8DHWGenerationUnit lUnit = m_Building.NewUnitDHW(lID, "Trinkwarmwasser");
            lUnit.bAdoptGeometry = true;
            string lGenerator = r.Text("generator", "heating").ToLowerInvariant();
            bool lCentral = true;
            switch (lGenerator)
            {
                case "heating":
                    if (m_HeatingGenerator == null)
                    {
                        throw new FormatException($"line {r.Line}: generator=heating needs a heating line before it");
                    }
                    P8DHWGeneratorLinkedToHeating lLinked = lUnit.NewGeneratorLinkedToHeating(lID + "_FromHeating", "Trinkwarmwasser über Heizkessel");
                    lLinked.strLinkedGeneratorID = m_HeatingGenerator.strObjectID;
                    lLinked.strEnergySource = m_HeatingGenerator.strEnergySource;
                    P58Storage lStorageType = m_Building.NewHeatStorage(lID + "_StorageType", "Speicher");
                    lStorageType.fV_s = r.Number("storage", 0);
                    P58StorageComponent lStorage = lUnit.NewStorage(lID + "_Storage", "Speicher");
                    lStorage.strStorageID = lStorageType.strObjectID;
                    lStorage.bV_s_Standard = lStorageType.fV_s <= 0;
                    lStorage.fV_s = lStorageType.fV_s;
                    lStorage.bq_B_s_Standard = true;
                    lStorage.bUA_sb_s_Standard = true;
                    lStorage.bP_Pumpe_Standard = true;
                    lStorage.bStorageGeneratorSameRoom = true;
                    lStorage.AmbientTemperature.enumAmbientType = Location(r.Text("location", "inside"), r);
                    break;
                case "electric":
                    lCentral = false;
                    P8DHWGeneratorElectric lType = m_Building.NewDHWGeneratorElectric(lID + "_ElectricType", "Elektro-Durchlauferhitzer");
                    P58HeatGeneratorComponent lElectric = lUnit.NewGeneratorElectric(lID + "_Electric", "Elektro-Durchlauferhitzer");
                    lElectric.strGeneratorID = lType.strObjectID;
                    lElectric.strEnergySource = r.Text("carrier", "id_Electrical");
                    lElectric.AmbientTemperature.enumAmbientType = (short)TemperaturesAmbientType.tatFreeE;
                    break;
                default:
                    throw new FormatException($"line {r.Line}: generator={lGenerator} (heating or electric)");
            }

            P8DHWCircuit lCircuit = m_Building.NewCircuitDHW(lID + "_Circuit", "Trinkwarmwasserkreis");
            m_Building.UnitCircuitInterrelation.AddRelation(lUnit.strObjectID, lCircuit.strObjectID);
            P8DHWEmission lDrawOff = m_Building.NewDHWEmission(lID + "_DrawOffType", "Zapfstelle");
            foreach (P0Zone z in m_Zones.Values)
            {
                P8DHWEmissionComponent lEmission = lCircuit.NewEmissionDHW(lID + "_DrawOff_" + z.strObjectID, "Zapfstellen " + z.strName);
                lEmission.strEmissionID = lDrawOff.strObjectID;
                lEmission.LinkZone(z.strObjectID);
            }
            P8DHWDistribution lDistribution = lCircuit.NewDistribution(lID + "_Distribution", "Verteilung Trinkwarmwasser");
            lDistribution.enDistributionType = lCentral ? P58Enums.HdDistributionType.hddtCentral : P58Enums.HdDistributionType.hddtDecentral;
            lDistribution.enumDistributionType = (short)lDistribution.enDistributionType;
            lDistribution.enumCirculation = lCentral && r.Text("circulation", "yes") == "yes" ? P8DHWdistributionCirculation.PermanentCirculation : P8DHWdistributionCirculation.No;
            lDistribution.bz_Standard = true;
            AddPipesAndPump(lDistribution, lID, r.Text("pipes", "inside"), r);
        }

        /// <summary>
        /// Static cooling (DIN V 18599-7): an electric compression chiller (its EER given, else
        /// the standard value of the calculation) in a cold generation unit, a cold-water circuit
        /// with an emission in every non-residential zone, which is then heated and cooled by
        /// static systems, and its distribution with a pump.
        /// </summary>
        private void AddCooling(BuildingRecord r)
        {
            string lID = r.Text("id", "Cooling");
            P7ColdGenerationUnit lUnit = m_Building.NewUnitCooling(lID, "Kälteerzeugung");
            lUnit.ftheta_VL = r.Number("supply", 6);
            lUnit.ftheta_RL = r.Number("return", 12);
            P7ColdGenerator lType = m_Building.NewColdGenerator(lID + "_ChillerType", "Kompressionskältemaschine");
            lType.enumChiller = (short)P0Enums.P7ColdGeneratorParameterType.EERBased;
            lType.enumCompressionChiller = P0Enums.P7ColdGeneratorCompressionChiller.compressionChiller;
            lType.sGeneratorAge = (short)r.Number("year", 2010);
            P7ColdGeneratorComponent lChiller = lUnit.NewColdGeneratorCompressionChiller(lID + "_Chiller", "Kompressionskältemaschine");
            lChiller.strGeneratorID = lType.strObjectID;
            lChiller.strEnergySource = r.Text("carrier", "id_Electrical");
            lChiller.fEER = r.Number("EER", 0);
            lChiller.bEER_ExternalData = lChiller.fEER > 0;

            P7ColdWaterCircuit lCircuit = m_Building.NewCircuitColdWater(lID + "_Circuit", "Kaltwasserkreis");
            lCircuit.ftheta_VL = lUnit.ftheta_VL;
            lCircuit.ftheta_RL = lUnit.ftheta_RL;
            m_Building.UnitCircuitInterrelation.AddRelation(lUnit.strObjectID, lCircuit.strObjectID);
            P7ColdWaterEmission lEmissionType = m_Building.NewEmissionColdWater(lID + "_EmissionType", "Kühlflächen");
            foreach (P0Zone z in m_Zones.Values)
            {
                if (!m_Building.GetUserProfile(z.BoundaryCondition.strUserProfileID)?.bIsNonResidential ?? true)
                {
                    continue;
                }
                z.enumConditioningByStaticSystems = z.enumConditioningByStaticSystems == 1 ? 3 : 2;
                P7EmissionComponent lEmission = lCircuit.NewEmission(lID + "_Emission_" + z.strObjectID, "Kühlung " + z.strName);
                lEmission.strEmissionID = lEmissionType.strObjectID;
                lEmission.strIDLink = z.strObjectID;
                lEmission.bf_c_ce_aux_Standard = true;
            }
            P7ColdWaterDistribution lDistribution = lCircuit.NewDistribution(lID + "_Distribution", "Verteilung Kaltwasser");
            // a controlled pump for water (c 4.18 kJ/(kg K), rho 1000 kg/m³) with standard pipe
            // friction, fittings and longest run (from a square plan of the zones' floor area)
            P7CircuitPump lPumpType = m_Building.NewP7CircuitPump(lID + "_PumpType", "Pumpe");
            lPumpType.bP_Pump_Standard = true;
            lPumpType.bR_Standard = true;
            lPumpType.bz_Standard = true;
            lPumpType.fc_cl = 4.18f;
            lPumpType.frho_cl = 1000f;
            P7CircuitPumpComponent lPump = lDistribution.NewPump(lID + "_Pump", "Pumpe");
            lPump.strPumpID = lPumpType.strObjectID;
            lPump.bPumpControled = true;
            lPump.bHydraulicBalance = true;
            lPump.bL_max_Standard = true;
            foreach (P0Zone z in m_Zones.Values)
            {
                lPump.Geometry.fA_NGF += z.Geometry.fA_NGF;
                lPump.Geometry.fh_G = Math.Max(lPump.Geometry.fh_G, z.Geometry.fh_G);
                lPump.Geometry.sn_G += z.Geometry.sn_G;
            }
            lPump.Geometry.fL = lPump.Geometry.fB = (float)Math.Sqrt(lPump.Geometry.fA_NGF / Math.Max((int)lPump.Geometry.sn_G, 1));
        }

        /// <summary>
        /// Artificial lighting (DIN V 18599-4): a lighting domain over the floor area of every zone
        /// with a non-residential profile of the file, with its installed specific power (power,
        /// W/m²) or, without one, the tabular method for its luminaire type, and its lighting
        /// control; the domain takes its usage times from the profile and has no daylit area.
        /// </summary>
        private void AddLighting(BuildingRecord r)
        {
            string lID = r.Text("id", "Lighting");
            P4ArtificialLighting lLighting = m_Building.NewArtificialLighting(lID + "_Type", "Beleuchtung");
            float lPower = r.Number("power", 0);
            lLighting.enumArtificialLightingMode = lPower > 0 ? 0 : 1;
            switch (r.Text("type", "direct-indirect").ToLowerInvariant())
            {
                case "direct": lLighting.enumLigthingType = P4Enums.LightingType.Direct; break;
                case "direct-indirect": lLighting.enumLigthingType = P4Enums.LightingType.DirectIndirect; break;
                case "indirect": lLighting.enumLigthingType = P4Enums.LightingType.Indirect; break;
                default: throw new FormatException($"line {r.Line}: type={r.Text("type")} (direct, direct-indirect or indirect)");
            }
            P4LightingControl lControl = m_Building.NewLightingControl(lID + "_Control", "Beleuchtungsregelung");
            switch (r.Text("control", "manual").ToLowerInvariant())
            {
                case "manual": lControl.enumC_prae_kon = 0; break;
                case "presence": lControl.enumC_prae_kon = 1; break;
                default: throw new FormatException($"line {r.Line}: control={r.Text("control")} (manual or presence)");
            }
            foreach (P0Zone z in m_Zones.Values)
            {
                P10UserProfile lProfile = m_Building.GetUserProfile(z.BoundaryCondition.strUserProfileID);
                if (!lProfile?.bIsNonResidential ?? true)
                {
                    continue;
                }
                P4LightingDomain lDomain = new P4LightingDomain { strObjectID = lID + "_" + z.strObjectID, strName = "Beleuchtung " + z.strName };
                lDomain.ParentZone = z;
                lDomain.fA = z.Geometry.fA_NGF;
                // room height: the zone's storey height, which the lighting calculation takes for it
                lDomain.fh_R = z.Geometry.fh_G;
                lDomain.fp = lPower;
                lDomain.fE_m_design = r.Number("E_m", 0);
                lDomain.ArtificialLighting = lLighting;
                lDomain.ArtificialLightingID = lLighting.strObjectID;
                lDomain.LightingControl = lControl;
                // all the lamps' heat stays in the zone
                lDomain.fmu_L = 1;
                lDomain.SetUserProfile(lProfile);
                z.LightingDomains[lDomain.strObjectID] = lDomain;
            }
        }

        /// <summary>
        /// Residential ventilation (DIN V 18599-6): a ventilation unit, with or without heat
        /// recovery (eta, 0 = the standard value of the calculation), whose air circuit supplies
        /// every zone, and in every zone a ventilation domain of the system (supply and exhaust,
        /// exhaust or supply air) with its supply and exhaust air change rates.
        /// </summary>
        private void AddVentilation(BuildingRecord r)
        {
            string lID = r.Text("id", "Ventilation");
            P6RVSystemUnit lUnit = m_Building.NewUnitRV(lID, "Lüftungsgerät");
            lUnit.bRVHeatExchanger = r.Text("heat_recovery", "yes") == "yes";
            lUnit.feta_WRG = r.Number("eta", 0);
            lUnit.sSystemAge = (short)r.Number("year", 2010);
            lUnit.bCalculateAuxiliaryEnergyFans = true;
            lUnit.bf_z_Standard = true;
            lUnit.bp_el_Vent_Standard = true;
            lUnit.btheta_L_m_Zuluft_Standard = true;
            lUnit.btheta_L_m_Abluft_Standard = true;
            P6HeatAirCircuit lCircuit = m_Building.NewCircuitHeatAirRV(lID + "_Circuit", "Luftkreis");
            m_Building.UnitCircuitInterrelation.AddRelation(lUnit.strObjectID, lCircuit.strObjectID);
            P6HeatAirEmission lInlet = m_Building.NewEmissionHeatAirRV(lID + "_InletType", "Zuluftauslass");
            P6Enums.RVSystem lSystem;
            switch (r.Text("system", "supply-exhaust").ToLowerInvariant())
            {
                case "supply-exhaust": lSystem = P6Enums.RVSystem.Combination_SupplyExhaust; break;
                case "exhaust": lSystem = P6Enums.RVSystem.ExhaustAir; break;
                case "supply": lSystem = P6Enums.RVSystem.SupplyAir; break;
                default: throw new FormatException($"line {r.Line}: system={r.Text("system")} (supply-exhaust, exhaust or supply)");
            }
            foreach (P0Zone z in m_Zones.Values)
            {
                P6RVDomain lDomain = z.ZoneVentilation.AddDomainForMechanicalVentilationForResidentialZone(lID + "_Domain_" + z.strObjectID, "Lüftungsbereich " + z.strName);
                lDomain.enRVSystem = lSystem;
                lDomain.fn_mech_ZUL_design = r.Number("n_supply", 0.4f);
                lDomain.fn_mech_ABL_design = r.Number("n_exhaust", 0.4f);
                P6HeatAirEmissionComponent lEmission = lCircuit.NewEmissionHeatAir(lID + "_Inlet_" + z.strObjectID, "Zuluft " + z.strName);
                lEmission.strEmissionID = lInlet.strObjectID;
                lEmission.strLinkedRVDomain = lDomain.strObjectID;
                lEmission.LinkZone(z.strObjectID);
            }
        }

        /// <summary>
        /// A photovoltaic generator of the building (DIN V 18599-9) with its peak power (kWp),
        /// orientation and incline; module type, performance factor and degradation take the
        /// calculation's standard values.
        /// </summary>
        private void AddPhotovoltaics(BuildingRecord r)
        {
            string lID = r.Text("id", "PV");
            P9RenewableGeneratorPV lPV = new P9RenewableGeneratorPV { strObjectID = lID, strName = lID };
            lPV.fP_pk_design = r.Number("power");
            lPV.enumOrientation = Orientation(r.Text("orientation", "S"), r);
            lPV.fIncline = r.Number("incline", 30);
            m_Building.UnitRenewable.Generators.Add(lPV);
        }

        /// <summary>
        /// The pipe sections of a distribution (horizontal distribution, risers, branches) with
        /// standard lengths and U-values of DIN V 18599-5/-8, and a pump with standard power.
        /// </summary>
        private void AddPipesAndPump(P58Distribution pDistribution, string pID, string pLocation, BuildingRecord r)
        {
            P58CircuitPipe lPipeType = m_Building.NewHeatingCircuitPipe(pDistribution.strObjectID + "_PipeType", "Rohr");
            lPipeType.enumPipeInsulation = P58CircuitPipe.PipeInsulation.Standard;
            short[] lPipeTypes = { P58CircuitPipe.PipeType.Distribution_lines_and_group_lines, P58CircuitPipe.PipeType.Riser, P58CircuitPipe.PipeType.Branch };
            string[] lNames = { "V", "S", "A" };
            for (int i = 0; i < lPipeTypes.Length; i++)
            {
                P58CircuitPipeComponent lPipe = pDistribution.NewPipe(pDistribution.strObjectID + "_Pipe" + lNames[i], "Rohrabschnitt " + lNames[i]);
                lPipe.strPipeID = lPipeType.strObjectID;
                lPipe.enumPipeType = lPipeTypes[i];
                lPipe.enumPositionType = P58CircuitPipe.RunningType.Internal;
                lPipe.bL_Standard = true;
                lPipe.bU_Standard = true;
                lPipe.bn_decentral_Standard = true;
                lPipe.bAdoptGeometry = true;
                // the horizontal distribution lies where the generator is, risers and branches
                // inside the heated envelope
                lPipe.AmbientTemperature.enumAmbientType = i == 0 ? Location(pLocation, r) : (short)TemperaturesAmbientType.tatFreeE;
            }
            P58CircuitPump lPumpType = m_Building.NewHeatingCircuitPump(pDistribution.strObjectID + "_PumpType", "Pumpe");
            lPumpType.bP_Pump_Standard = true;
            lPumpType.bdeltatheta_z_Standard = true;
            P58CircuitPumpComponent lPump = pDistribution.NewPump(pDistribution.strObjectID + "_Pump", "Pumpe");
            lPump.strPumpID = lPumpType.strObjectID;
            lPump.bL_max_Standard = true;
            lPump.bdeltap_WE_Standard = true;
            lPump.bdeltap_App_Standard = true;
            lPump.bf_P_A_Standard = true;
            lPump.bAdoptGeometry = true;
        }

        /// <summary>
        /// Where a generator, storage or pipe is: inside the heated envelope, or outside it in an
        /// unheated space.
        /// </summary>
        private static short Location(string pText, BuildingRecord r)
        {
            switch (pText.ToLowerInvariant())
            {
                case "inside": return (short)TemperaturesAmbientType.tatFreeE;
                case "outside": return (short)TemperaturesAmbientType.tatINZ;
                default: throw new FormatException($"line {r.Line}: location={pText} (inside or outside)");
            }
        }

        #endregion
    }
}
