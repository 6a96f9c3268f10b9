/*
 * Serves the cooling table values of part 7. Each getter takes selector codes plus temperatures or
 * other operating values, turns them into array indices, and then reads or interpolates a table
 * held in the shared DataTablesAndStructures object. The instance holds no tables of its own, so
 * m_Data must be set through SetDataTablesAndStructuresObject before any getter runs.
 * One-dimensional curves are built as s20DPoint arrays for
 * Interpolation.InterpolateNonAequidistantArray, and grids are built as s22DPoint rows of
 * s21DPoint points for Interpolation.Get_2DInterpolation. Private helpers map enumerations and
 * user profile names to rows and columns. The switch-based mappings return 0 or a fixed value for
 * codes they do not list, while direct array reads are bounded only by the arrays themselves.
 */
using System;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.DIN18599Enumerations;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P7Cooling
{
    /// <summary>
    /// Exposed to COM with an AutoDual class interface. Any public member added, removed or
    /// reordered here therefore changes the interface layout that COM clients bind to. The class
    /// keeps no computed state: every result is read or interpolated from m_Data at call time, so
    /// two calls with the same arguments differ only if the tables were changed in between.
    /// </summary>
    [ComVisibleAttribute(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class P7MethodParameters : IP7MethodParameters
    {
        /// <summary>
        /// Holds the object passed to the constructor. In the code shown it is read only by
        /// Get_f_c_ce_aux, which uses its theEvents member to report an out-of-range emission type,
        /// and only when theEvents is not null.
        /// </summary>
        internal BeldeRen.AdditionalInterfaces bnn;
		/// <summary>
		/// Source of every table this class reads. It stays null until
		/// SetDataTablesAndStructuresObject is called, so any getter that dereferences it before
		/// then throws a NullReferenceException. Because the field is public, callers can also
		/// replace it directly.
		/// </summary>
		public DataTablesAndStructures m_Data;

        /// <summary>
        /// Stores only the additional-interfaces object. The data tables are attached in a separate
        /// step, so construction alone does not make the getters usable.
        /// </summary>
        public P7MethodParameters(BeldeRen.AdditionalInterfaces pAdditionalInterfaces)
        {
            bnn = pAdditionalInterfaces;
        }

		/// <summary>
		/// Must run before the first getter, because every lookup goes through m_Data. Calling it
		/// again switches all later lookups to the new object's tables at once.
		/// </summary>
		public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData)
        {
			m_Data = pData;
        }

        /// <summary>
        /// Passes straight through to m_Data's combined PLV_AV / f_R_AV matrix, which Get_PLV_AV
        /// and Get_f_R_AV index as [column, row]. Setting it replaces the matrix inside the shared
        /// data object, so other users of that object see the new array too. Get_PLV_AV and
        /// Get_f_R_AV check their indices against this array's actual dimensions.
        /// </summary>
        public float[,] P7_TableA2toA15_PLV_AV_and_f_R_AV
        {
            set
            {
				m_Data.m_Part7_PLV_AV_and_f_R_AV = value;
            }
            get
            {
				return m_Data.m_Part7_PLV_AV_and_f_R_AV;
            }
        }

    #region Emission systems radiators

        /// <summary>
        /// Picks one curve from a three-dimensional table: the first two indices fix system type
        /// and humidification requirement, and the last dimension holds the points of the curve.
        /// The points are copied into a fresh array and interpolated at the supply temperature
        /// ptheta_VL. Neither selector is range-checked, so values outside the table throw
        /// IndexOutOfRangeException.
        /// </summary>
        public float Get_eta_c_ac_ce_sens(short pSystemType, short pHumidificationRequirement, float ptheta_VL)
        {
            // The point count comes from the table's last dimension, so a table with more points
            // per curve needs no change here.
            int iN = m_Data.m_Part7_eta_c_ac_ce_sens.GetLength(2);
            s20DPoint[] thePoints = new s20DPoint[iN];
            for (int marker = 0; marker < iN; marker++)
            {
                thePoints[marker] = m_Data.m_Part7_eta_c_ac_ce_sens[pSystemType, pHumidificationRequirement, marker];
            }
            return Interpolation.InterpolateNonAequidistantArray(thePoints, ptheta_VL);
        }

        /// <summary>
        /// Same pattern as Get_eta_c_ac_ce_sens, but the table has only a system-type dimension
        /// before the points. The result is the interpolated value at ptheta_VL along that system's
        /// curve.
        /// </summary>
        public float Get_eta_c_ac_ce(short pSystemType, float ptheta_VL)
        {
            int iN = m_Data.m_Part7_eta_c_ac_ce.GetLength(1);
            s20DPoint[] thePoints = new s20DPoint[iN];
            for (int marker = 0; marker < iN; marker++)
            {
                thePoints[marker] = m_Data.m_Part7_eta_c_ac_ce[pSystemType, marker];
            }
            return Interpolation.InterpolateNonAequidistantArray(thePoints, ptheta_VL);
        }

        /// <summary>
        /// The curve is selected by system type and pipe placement (dimensions 0 and 1), and its
        /// points (dimension 2) are interpolated at ptheta_VL.
        /// </summary>
        public float Get_eta_c_ac_d(short pSystemType, short pPipePlacement, float ptheta_VL)
        {
            int iN = m_Data.m_Part7_eta_c_ac_d.GetLength(2);
            s20DPoint[] thePoints = new s20DPoint[iN];
            for (int marker = 0; marker < iN; marker++)
            {
                thePoints[marker] = m_Data.m_Part7_eta_c_ac_d[pSystemType, pPipePlacement, marker];
            }
            return Interpolation.InterpolateNonAequidistantArray(thePoints, ptheta_VL);
        }

        /// <summary>
        /// Reads the system type's row of a two-dimensional table as a curve and interpolates at
        /// ptheta_VL. The loop takes every entry of dimension 1, so all points of the row are used.
        /// </summary>
        public float Get_eta_c_ce_sens(short pSystemType, float ptheta_VL)
        {
            int iN = m_Data.m_Part7_eta_c_ce_sens.GetLength(1);
            s20DPoint[] thePoints = new s20DPoint[iN];
            for (int marker = 0; marker < iN; marker++)
            {
                thePoints[marker] = m_Data.m_Part7_eta_c_ce_sens[pSystemType, marker];
            }
            return Interpolation.InterpolateNonAequidistantArray(thePoints, ptheta_VL);
        }

        /// <summary>
        /// Same two-dimensional row-as-curve lookup as Get_eta_c_ce_sens, on m_Part7_eta_c_ce.
        /// </summary>
        public float Get_eta_c_ce(short pSystemType, float ptheta_VL)
        {
            int iN = m_Data.m_Part7_eta_c_ce.GetLength(1);
            s20DPoint[] thePoints = new s20DPoint[iN];
            for (int marker = 0; marker < iN; marker++)
            {
                thePoints[marker] = m_Data.m_Part7_eta_c_ce[pSystemType, marker];
            }
            return Interpolation.InterpolateNonAequidistantArray(thePoints, ptheta_VL);
        }

        /// <summary>
        /// Interpolates the system type's row of m_Part7_eta_c_d at ptheta_VL, in the same way as
        /// the other eta getters above.
        /// </summary>
        public float Get_eta_c_d(short pSystemType, float ptheta_VL)
        {
            int iN = m_Data.m_Part7_eta_c_d.GetLength(1);
            s20DPoint[] thePoints = new s20DPoint[iN];
            for (int marker = 0; marker < iN; marker++)
            {
                thePoints[marker] = m_Data.m_Part7_eta_c_d[pSystemType, marker];
            }
            return Interpolation.InterpolateNonAequidistantArray(thePoints, ptheta_VL);
        }


        /// <summary>
        /// Returns the fixed factor 0.04. It depends on no argument and no table, unlike
        /// Get_f_c_ce_aux.
        /// </summary>
        public float Get_f_c_ce_aux_2018()
        {
            return 0.04f;
        }

        /// <summary>
        /// Branches on the emitter system type. For the cold water system it interpolates a curve
        /// from the pEmissionType row at ptheta_VL. For direct evaporation it returns one stored
        /// value per emission type and ignores ptheta_VL. Any other system type falls through the
        /// switch and returns 0.
        /// </summary>
        public float Get_f_c_ce_aux(short pSystemType, short pEmissionType, float ptheta_VL)
        {
            int iN = 0;
            switch (pSystemType)
            {
                case (short)P7Enums.CoolingEmitter_SystemType.CoolingWaterSystem:
                    iN = m_Data.m_Part7_f_c_ce_aux_ColdWater.GetLength(1);
                    // iN here is the number of points in a row, taken from dimension 1. When
                    // pEmissionType is greater than that and an event sink is attached, a
                    // technical error with code P7_DataModel_Error_0010 is raised through
                    // TriggerError.
                    if (pEmissionType > iN)
                    {
                        if (bnn.theEvents != null)
                            bnn.theEvents.TriggerError((short)BnBPalEnums.ErrorCodes.BNBBP_TechnicalError, "P7_DataModel_Error_0010", true);
                    }
                    s20DPoint[] thePoints = new s20DPoint[iN];
                    for (int marker = 0; marker < iN; marker++)
                    {
                        // Row pEmissionType supplies all iN points of the curve.
                        thePoints[marker] = m_Data.m_Part7_f_c_ce_aux_ColdWater[pEmissionType, marker];
                    }
                    return Interpolation.InterpolateNonAequidistantArray(thePoints, ptheta_VL);
                case (short)P7Enums.CoolingEmitter_SystemType.DirectEvaporationSystem:
                    // One value per emission type with no temperature dependence; an index outside
                    // the array throws.
                    return m_Data.m_Part7_f_c_ce_aux_DirectEvaporation[pEmissionType];
            }
            // Default
            return 0.0f;
        }

    #endregion
    #region distribution system: pumps/pipes/valves

        /// <summary>
        /// The standard boundary array is read by fixed positions: R at 0, z at 1, typed
        /// pressure-drop groups from base offsets plus a type index, and single values at 7, 8 and
        /// 9.
        /// </summary>
        public float Get_Standard_R()
        {
            return m_Data.m_Part7_StandardBoundary[0];
        }

        public float Get_Standard_z()
        {
            return m_Data.m_Part7_StandardBoundary[1];
        }

        /// <summary>
        /// Reads cell 1 + pType; for example pType 2 reads cell 3. The caller's pType range decides
        /// which cells this group covers.
        /// </summary>
        public float Get_Standard_deltap_WUeE(short pType)
        {
            return m_Data.m_Part7_StandardBoundary[1 + pType];
        }

        /// <summary>
        /// Reads cell 4 + pType; pType 1 reads cell 5, pType 3 reads cell 7.
        /// </summary>
        public float Get_Standard_deltap_KT(short pType)
        {
            return m_Data.m_Part7_StandardBoundary[4 + pType];
        }

        public float Get_Standard_deltap_WUe()
        {
            return m_Data.m_Part7_StandardBoundary[7];
        }

        public float Get_Standard_deltap_UeG()
        {
            return m_Data.m_Part7_StandardBoundary[8];
        }

        public float Get_Standard_deltap_RSV()
        {
            return m_Data.m_Part7_StandardBoundary[9];
        }

        /// <summary>
        /// Reads cell 9 + pType, so pType 1 gives cell 10 and pType 4 gives cell 13.
        /// </summary>
        public float Get_Standard_deltap_WUeV(short pType)
        {
            return m_Data.m_Part7_StandardBoundary[9 + pType];
        }

        /// <summary>
        /// Reads cell 13 + pType, the highest base offset used on m_Part7_StandardBoundary; pType 2
        /// reads cell 15.
        /// </summary>
        public float Get_Standard_deltap_RV(short pType)
        {
            return m_Data.m_Part7_StandardBoundary[13 + pType];
        }

        /// <summary>
        /// Two-entry table: index 1 when the pump is controlled, index 0 otherwise. Get_C_P2 below
        /// follows the same layout.
        /// </summary>
        public float Get_C_P1(bool pPumpControled)
        {
            if (pPumpControled)
                return m_Data.m_Part7_C_P1[1];
            return m_Data.m_Part7_C_P1[0];
        }

        public float Get_C_P2(bool pPumpControled)
        {
            if (pPumpControled)
                return m_Data.m_Part7_C_P2[1];
            return m_Data.m_Part7_C_P2[0];
        }

    #endregion
    #region Storage System

        /// <summary>
        /// One efficiency value per storage type, read directly with no range check.
        /// </summary>
        public float Get_eta_C_s(short pStorageType)
        {
            return m_Data.m_Part7_eta_C_s[pStorageType];
        }

    #endregion
    #region Ventilation and Air Conditioning Systems

        /// <summary>
        /// Plate and cross-counter-current heat recovery scale linearly with the outdoor air
        /// volume, for example 0.03 × 10000 = 300. Rotary recovery instead picks one of four stored
        /// values by volume band. Any other recovery type returns 0.
        /// </summary>
        public float Get_P_el_av(short pHeatRecovery, float pVAussenluft)
        {
            switch ((P7Enums.TypeHeatRecovery)pHeatRecovery)
            {
                case P7Enums.TypeHeatRecovery.PlatewiseHeatExchanger:
                    return 0.03f * pVAussenluft;
                case P7Enums.TypeHeatRecovery.CrossCounterCurrentHeatExchanger:
                    return 0.015f * pVAussenluft;
                case P7Enums.TypeHeatRecovery.RotaryHeatExchanger:
                    int iMatrix = 0;
                    // The bands are 0..7500, above 7500 up to 25000, above 25000 up to 65000, and
                    // above 65000. For example, 30000 falls in the third band and reads index 2. A
                    // negative volume fails every test and falls to the final else, index 0.
                    if ((pVAussenluft >= 0.0f) && (pVAussenluft <= 7500.0f))
                        iMatrix = 0;
                    else if ((pVAussenluft > 7500.0f) && (pVAussenluft <= 25000.0f))
                        iMatrix = 1;
                    else if ((pVAussenluft > 25000.0f) && (pVAussenluft <= 65000.0f))
                        iMatrix = 2;
                    else if (pVAussenluft > 65000.0f)
                        iMatrix = 3;
                    else
                        iMatrix = 0;
                    return m_Data.m_Part7_P_el_av_rot[iMatrix];
                default:
                    return 0.0f;
            }           
        }

        /// <summary>
        /// Only the first entry of the third dimension is read, whatever else that dimension holds.
        /// </summary>
        public float Get_P_el_mh(short pTypeWaterMoistener, short pTypeControl)
        {
            return m_Data.m_Part7_P_el_mh[pTypeWaterMoistener, pTypeControl, 0];                
        }

        /// <summary>
        /// A plain three-index lookup by moistener type, control type and moisture setpoint, with
        /// no interpolation.
        /// </summary>
        public float Get_f_mh(short pTypeWaterMoistener, short pTypeControl, short pSetpointMoisture)
        {
            return m_Data.m_Part7_f_mh[pTypeWaterMoistener, pTypeControl, pSetpointMoisture];
        }    

    #endregion
    #region Chillers

        /// <summary>
        /// Splits on the system type code produced by Get_SystemType. Water-cooled compression
        /// systems and air-cooled compression systems each build an indirect and a direct curve,
        /// and pSystem picks which one is interpolated. Room AC systems return one stored EER
        /// chosen by pRoomSystem. Every other code, including the absorption system type, returns
        /// 0.
        /// </summary>
        public float Get_EER(short pSystemType, short pRefrigerantMedium, short pRecooling, short pCompressor, short pSystem,
            float pWaterOutletTemperature, float pEvaporationTemperature, short pRoomSystem)
        {
            int iN = 0;
            s20DPoint[] thePointsInd, thePointsDir;
            switch (pSystemType)
            {
                case (short)P7Enums.SystemType.CompressionWaterScrollCompressorTwoStepSychronized_1:
                case (short)P7Enums.SystemType.CompressionWaterScrollCompressorMultistageOperation_2:
                case (short)P7Enums.SystemType.CompressionWaterScrollCompressorCylinderCutoff_3:
                case (short)P7Enums.SystemType.CompressionWaterScrollCompressorHotGasBypass_4:
                case (short)P7Enums.SystemType.CompressionWaterScrewCompressor_5:
                case (short)P7Enums.SystemType.CompressionWaterTurboCompressor_6:
                case (short)P7Enums.SystemType.CompressionWaterInverterControlledScrewCompressor_7:
                case (short)P7Enums.SystemType.CompressionWaterInverterControlledTurboCompressor_8:
                    // The water tables are four-dimensional [refrigerant, recooling, point,
                    // compressor]. The points lie along dimension 2, so the curve is gathered
                    // across that index while the other three stay fixed.
                    iN = m_Data.m_Part7_EER_water_indirect.GetLength(2);
                    thePointsInd = new s20DPoint[iN];
                    thePointsDir = new s20DPoint[iN];
                    for (int marker = 0; marker < iN; marker++)
                    {
                        thePointsInd[marker] = m_Data.m_Part7_EER_water_indirect[pRefrigerantMedium, pRecooling, marker, pCompressor];
                        thePointsDir[marker] = m_Data.m_Part7_EER_water_direct[pRefrigerantMedium, pRecooling, marker, pCompressor];
                    }
                    // Indirect curves are evaluated at the water outlet temperature and direct
                    // curves at the evaporation temperature. A pSystem value that is neither case
                    // returns 0.
                    switch ((P7Enums.SystemTypeEERCase)pSystem)
                    {
                        case P7Enums.SystemTypeEERCase.Indirect:
                            return Interpolation.InterpolateNonAequidistantArray(thePointsInd, pWaterOutletTemperature);
                        case P7Enums.SystemTypeEERCase.Direct:
                            return Interpolation.InterpolateNonAequidistantArray(thePointsDir, pEvaporationTemperature);
                        default:
                            return 0.0f;
                    }   
                case (short)P7Enums.SystemType.CompressionAirScrollCompressorTwoStepSychronized_A:
                case (short)P7Enums.SystemType.CompressionAirScrollCompressorMultistageOperation_B:
                case (short)P7Enums.SystemType.CompressionAirScrewCompressor_C:
                case (short)P7Enums.SystemType.CompressionAirScrewCompressorWithInverter_D:
                case (short)P7Enums.SystemType.CompressionAirTurboCompressorWithInverter_E:
                case (short)P7Enums.SystemType.CompressionAirDigitalScrollCompressor_F:
                    // The air tables have no recooling dimension: they are [refrigerant, point,
                    // compressor], so pRecooling plays no part here and the point count comes from
                    // dimension 1.
                    iN = m_Data.m_Part7_EER_air_indirect.GetLength(1);
                    thePointsInd = new s20DPoint[iN];
                    thePointsDir = new s20DPoint[iN];
                    for (int marker = 0; marker < iN; marker++)
                    {
                        thePointsInd[marker] = m_Data.m_Part7_EER_air_indirect[pRefrigerantMedium, marker, pCompressor];
                        thePointsDir[marker] = m_Data.m_Part7_EER_air_direct[pRefrigerantMedium, marker, pCompressor];
                    }
                    switch ((P7Enums.SystemTypeEERCase)pSystem)
                    {
                        case P7Enums.SystemTypeEERCase.Indirect:
                            return Interpolation.InterpolateNonAequidistantArray(thePointsInd, pWaterOutletTemperature);
                        case P7Enums.SystemTypeEERCase.Direct:
                            return Interpolation.InterpolateNonAequidistantArray(thePointsDir, pEvaporationTemperature);
                        default:
                            return 0.0f;
                    }
                case (short)P7Enums.SystemType.RoomACSystemTwoStepSychronizedOneZone_D:
                case (short)P7Enums.SystemType.RoomACSystemTwoStepSychronizedMultiZone_E:
                case (short)P7Enums.SystemType.RoomACSystemContinousOneZone_F:
                case (short)P7Enums.SystemType.RoomACSystemContinousMultiZone_G:
                    // A single stored value per room system; pRefrigerantMedium, pCompressor and
                    // both temperatures are not used on this path.
                    return m_Data.m_Part7_EER_room[pRoomSystem];
                default:
                    return 0.0f;
            }
        }

        /// <summary>
        /// Interpolates in two stages. First, four curves taken from the first dimension of
        /// m_Part7_zeta, for the given recooling and compressor slot 0, are each evaluated at the
        /// water outlet temperature. Then the four results are placed at x = 80, 90, 110 and 130
        /// and interpolated at the heat water inlet temperature.
        /// </summary>
        public float Get_zeta(float pHeatWaterInletTemperature, short pRecooling, float pWaterOutletTemperature)
        {
            int iN = m_Data.m_Part7_zeta.GetLength(2);
            // Fixed at four points because exactly four first-dimension rows (0..3) are read
            // below, whatever the table's length in that dimension.
            s20DPoint[] thePoints = new s20DPoint[4];
            s20DPoint[] thePointsHW30 = new s20DPoint[iN];
            s20DPoint[] thePointsHW40 = new s20DPoint[iN];
            s20DPoint[] thePointsHW50 = new s20DPoint[iN];
            s20DPoint[] thePointsHW60 = new s20DPoint[iN];
            for (int marker = 0; marker < iN; marker++)
            {
                thePointsHW30[marker] = m_Data.m_Part7_zeta[0, pRecooling, marker, 0];
                thePointsHW40[marker] = m_Data.m_Part7_zeta[1, pRecooling, marker, 0];
                thePointsHW50[marker] = m_Data.m_Part7_zeta[2, pRecooling, marker, 0];
                thePointsHW60[marker] = m_Data.m_Part7_zeta[3, pRecooling, marker, 0];
            }
            // These x positions are fixed in code rather than read from the data, so they must
            // match the order of rows 0..3 in m_Part7_zeta.
            thePoints[0].fx = 80.0f;
            thePoints[0].fy = Interpolation.InterpolateNonAequidistantArray(thePointsHW30, pWaterOutletTemperature);
            thePoints[1].fx = 90.0f;
            thePoints[1].fy = Interpolation.InterpolateNonAequidistantArray(thePointsHW40, pWaterOutletTemperature);
            thePoints[2].fx = 110.0f;
            thePoints[2].fy = Interpolation.InterpolateNonAequidistantArray(thePointsHW50, pWaterOutletTemperature);
            thePoints[3].fx = 130.0f;
            thePoints[3].fy = Interpolation.InterpolateNonAequidistantArray(thePointsHW60, pWaterOutletTemperature);
            // Second stage: a value between the stored positions, such as an inlet temperature of
            // 100, lies between the results placed at 90 and 110.
            return Interpolation.InterpolateNonAequidistantArray(thePoints, pHeatWaterInletTemperature);
        }

        /// <summary>
        /// Builds a compact grid from a table in which values of -99 or lower mark empty cells,
        /// then interpolates in two dimensions. Rows are heat temperatures from
        /// m_Part7_zeta_ThetaHeat, and points within a row are cold temperatures from
        /// m_Part7_zeta_ThetaCold. It returns -99 when no cell is present for the given recooling
        /// and refrigerant.
        /// </summary>
        public float Get_zeta_2011(float pHeatWaterInletTemperature, short pRecooling, float pWaterOutletTemperature, short pRefrigerantMedium)
        {
            int matrix = 0;
            int theCountRow = 0;
            int theCountColumn = 0;
            s22DPoint[] ThetaHeatPoints = new s22DPoint[5];
            int[] numColumn = new int[5];

            // The first pass only counts cells: numColumn keeps the present cells per heat row and
            // theCountRow the number of rows with at least one. Both passes stop at Length - 1, so
            // the last entry of m_Part7_zeta_ThetaHeat is visited by neither.
            for (int marker = 0; marker < m_Data.m_Part7_zeta_ThetaHeat.Length - 1; marker++)
            {
                ThetaHeatPoints[marker].fx = m_Data.m_Part7_zeta_ThetaHeat[marker];

                ThetaHeatPoints[marker].fy = new s21DPoint[3];
                theCountColumn = 0;
                for (int marker1 = 0; marker1 < m_Data.m_Part7_zeta_ThetaCold.Length; marker1++)
                {
                    // Only values strictly above -99 count as present. A stored -99.0 is treated
                    // as empty, just like smaller values.
                    if (m_Data.m_Part7_zeta_2011[marker, pRecooling, marker1, pRefrigerantMedium] > -99.0f)
                    {
                        ThetaHeatPoints[marker].fy[marker1].fx = m_Data.m_Part7_zeta_ThetaCold[marker1];
                        ThetaHeatPoints[marker].fy[marker1].fy = m_Data.m_Part7_zeta_2011[marker, pRecooling, marker1, pRefrigerantMedium];
                        theCountColumn += 1;
                    }
                }
                if (theCountColumn > 0)
                {
                    theCountRow += 1;
                }
                numColumn[marker] = theCountColumn;
            }
            // When no row has a present cell, the -99 marker is returned to the caller instead of
            // calling the interpolation with an empty grid.
            if (theCountRow == 0)
            {
                return -99.0f;
            }

            theCountColumn = 0;
            // The second pass packs only non-empty rows and only their present cells. For example,
            // if row 1 is all empty and rows 0 and 2 have 3 and 2 present cells, the grid gets 2
            // rows of 3 and 2 points, with row x values ThetaHeat[0] and ThetaHeat[2].
            s22DPoint[] ThetaHeatPointsDrop = new s22DPoint[theCountRow];
            theCountRow = 0;
            for (int marker = 0; marker < m_Data.m_Part7_zeta_ThetaHeat.Length - 1; marker++)
            {
                if (numColumn[marker] > 0)
                {
                    ThetaHeatPointsDrop[theCountRow].fx = m_Data.m_Part7_zeta_ThetaHeat[marker];
                    ThetaHeatPointsDrop[theCountRow].fy = new s21DPoint[numColumn[marker]];
                    theCountColumn = 0;
                    for (int marker1 = 0; marker1 < m_Data.m_Part7_zeta_ThetaCold.Length; marker1++)
                    {
                        if (m_Data.m_Part7_zeta_2011[marker, pRecooling, marker1, pRefrigerantMedium] > -99.0f)
                        {
                            ThetaHeatPointsDrop[theCountRow].fy[theCountColumn].fx = m_Data.m_Part7_zeta_ThetaCold[marker1];
                            ThetaHeatPointsDrop[theCountRow].fy[theCountColumn].fy = m_Data.m_Part7_zeta_2011[marker, pRecooling, marker1, pRefrigerantMedium];
                            theCountColumn += 1;
                        }
                    }
                    theCountRow += 1;
                }
            }

            // The water outlet temperature is passed first and the heat water inlet temperature
            // second, against a grid whose rows carry heat temperatures and whose points carry
            // cold temperatures.
            return Interpolation.Get_2DInterpolation(pWaterOutletTemperature, pHeatWaterInletTemperature, ThetaHeatPointsDrop);
        }

        /// <summary>
        /// Turns four user selections into one SystemType code for Get_EER and related lookups. The
        /// nesting order is chiller kind, then compression cooling kind, then compressor, then
        /// control. pControlReciprocatingCompressor is cast to ChillerControlScrollCompressor in
        /// the compressor branches and to ChillerControlRoomAC in the room AC branch. Combinations
        /// not listed return 0.
        /// </summary>
        public short Get_SystemType(short pChiller, short pCompressionChiller, short pCompressor, short pControlReciprocatingCompressor)
        {
            switch ((P7Enums.Chiller)pChiller)
            {
                case P7Enums.Chiller.CompressionChiller:
                    switch ((P7Enums.ChillerCompression)pCompressionChiller)
                    {
                        case P7Enums.ChillerCompression.WaterCooled:
                            switch ((P7Enums.ChillerCompressor)pCompressor)
                            {
                                case P7Enums.ChillerCompressor.ScrollCompressor:
                                    // Water-cooled scroll compressors: control codes 1 to 4 map to
                                    // the matching system types _1 to _4.
                                    switch ((P7Enums.ChillerControlScrollCompressor)pControlReciprocatingCompressor)
                                    {
                                        case P7Enums.ChillerControlScrollCompressor.TwoStepSynchronized_1:
                                            return (short)P7Enums.SystemType.CompressionWaterScrollCompressorTwoStepSychronized_1;
                                        case P7Enums.ChillerControlScrollCompressor.MultistageOperation_2:
                                            return (short)P7Enums.SystemType.CompressionWaterScrollCompressorMultistageOperation_2;
                                        case P7Enums.ChillerControlScrollCompressor.CylinderClosure_3:
                                            return (short)P7Enums.SystemType.CompressionWaterScrollCompressorCylinderCutoff_3;
                                        case P7Enums.ChillerControlScrollCompressor.HotGasBypass_4:
                                            return (short)P7Enums.SystemType.CompressionWaterScrollCompressorHotGasBypass_4;
                                        case P7Enums.ChillerControlScrollCompressor.DigitalScroll_5:
                                            // Digital scroll control on a water-cooled scroll
                                            // compressor yields the
                                            // CompressionWaterInverterControlledScrewCompressor_7
                                            // code.
                                            return (short)P7Enums.SystemType.CompressionWaterInverterControlledScrewCompressor_7;
                                        default:
                                            return 0;
                                    }
                                case P7Enums.ChillerCompressor.ScrewCompressor:
                                    return (short)P7Enums.SystemType.CompressionWaterScrewCompressor_5;
                                case P7Enums.ChillerCompressor.InverterControlledScrewCompressor:
                                    // For this compressor kind, digital scroll control gives the
                                    // _8 type and every other control value gives _6. This is the
                                    // only compressor branch here where an unlisted control still
                                    // yields a nonzero type.
                                    switch ((P7Enums.ChillerControlScrollCompressor)pControlReciprocatingCompressor)
                                    {
                                        case P7Enums.ChillerControlScrollCompressor.DigitalScroll_5:
                                            return (short)P7Enums.SystemType.CompressionWaterInverterControlledTurboCompressor_8;
                                        default:
                                            return (short)P7Enums.SystemType.CompressionWaterTurboCompressor_6;
                                    }
                                default:
                                    return 0;
                            }
                        case P7Enums.ChillerCompression.AirCooled:
                            switch ((P7Enums.ChillerCompressor)pCompressor)
                            {
                                case P7Enums.ChillerCompressor.ScrollCompressor:
                                    // Air-cooled scroll compressors: two-step gives _A, multistage
                                    // gives _B, and hot gas bypass gives
                                    // CompressionAirDigitalScrollCompressor_F. Cylinder closure
                                    // and digital scroll are not listed and return 0.
                                    switch ((P7Enums.ChillerControlScrollCompressor)pControlReciprocatingCompressor)
                                    {
                                        case P7Enums.ChillerControlScrollCompressor.TwoStepSynchronized_1:
                                            return (short)P7Enums.SystemType.CompressionAirScrollCompressorTwoStepSychronized_A;
                                        case P7Enums.ChillerControlScrollCompressor.MultistageOperation_2:
                                            return (short)P7Enums.SystemType.CompressionAirScrollCompressorMultistageOperation_B;
                                        case P7Enums.ChillerControlScrollCompressor.HotGasBypass_4:
                                            return (short)P7Enums.SystemType.CompressionAirDigitalScrollCompressor_F;
                                        default:
                                            return 0;
                                    }
                                case P7Enums.ChillerCompressor.ScrewCompressor:
                                    // An air-cooled screw compressor with cylinder closure control
                                    // gives the _D type; all other control values give _C.
                                    switch ((P7Enums.ChillerControlScrollCompressor)pControlReciprocatingCompressor)
                                    {
                                        case P7Enums.ChillerControlScrollCompressor.CylinderClosure_3:
                                            return (short)P7Enums.SystemType.CompressionAirScrewCompressorWithInverter_D;
                                        default:
                                            return (short)P7Enums.SystemType.CompressionAirScrewCompressor_C;
                                    }
                                case P7Enums.ChillerCompressor.InverterControlledScrewCompressor:
                                    return (short)P7Enums.SystemType.CompressionAirTurboCompressorWithInverter_E;
                                default:
                                    return 0;
                            }
                        case P7Enums.ChillerCompression.RoomACSystem:
                            // Room AC systems ignore pCompressor; only the room AC control value
                            // chooses among _D to _G.
                            switch ((P7Enums.ChillerControlRoomAC)pControlReciprocatingCompressor)
                            {
                                case P7Enums.ChillerControlRoomAC.TwoStepSynchronizedOneZone_1:
                                    return (short)P7Enums.SystemType.RoomACSystemTwoStepSychronizedOneZone_D;
                                case P7Enums.ChillerControlRoomAC.TwoStepSynchronizedMultiZone_2:
                                    return (short)P7Enums.SystemType.RoomACSystemTwoStepSychronizedMultiZone_E;
                                case P7Enums.ChillerControlRoomAC.ContinousOneZone_3:
                                    return (short)P7Enums.SystemType.RoomACSystemContinousOneZone_F;
                                case P7Enums.ChillerControlRoomAC.ContinousMultiZone_4:
                                    return (short)P7Enums.SystemType.RoomACSystemContinousMultiZone_G;
                                default:
                                    return 0;
                            }
                        default:
                            return 0;
                    }
                case P7Enums.Chiller.AbsorptionChiller:
                    // Absorption chillers map to a single type regardless of the other three
                    // arguments.
                    return (short)P7Enums.SystemType.AbsorptionWater_7;
                default:
                   return 0; 
            }
        }

        /// <summary>
        /// The silencer column (index 1) is used only when an additional silencer is requested and
        /// the recooling system is not WetDeviceWithoutZwischenkreislaufpumpe. In every other case
        /// column 0 is read.
        /// </summary>
        public float Get_q_R_elektr(short pRecooling, short pRecoolingCircuit, bool pAdditionalSilencer)
        {
            int iSilencer = 0;
            if (pAdditionalSilencer && (pRecooling != (short)P7Enums.RecoolingSystem.WetDeviceWithoutZwischenkreislaufpumpe))
                iSilencer = 1;
            else
                iSilencer = 0;
            return m_Data.m_Part7_q_R_elektr[pRecooling, pRecoolingCircuit,iSilencer];
        }

        /// <summary>
        /// Direct read by steam generation type with no range check.
        /// </summary>
        public float Get_f_m_ac_f(short pSteamGeneration)
        {
            return m_Data.m_Part7_f_m_ac_f[pSteamGeneration];
        }

        /// <summary>
        /// Finds a column from system and circuit type and a row from the characteristic table
        /// code, water inlet, recooling and the fixed tag PLV_AV. It reads the combined matrix when
        /// both fall inside its bounds. Out-of-range indices return 0 instead of throwing.
        /// </summary>
        public float Get_PLV_AV(P0Enums.CircuitType pCircuitType, short pSystemType, short pHumidificationRequirement, short pTypeHeatRecovery,
                short pCharacteristicValueTable, short pChillerWaterInlet, short pChillerRecooling)
        {
            // column of the matrix
            string theCharacteristicPLV = "PLV_AV";
            int iColumn = -1, iRow = -1;
            // Both helpers return 0, not -1, when they cannot resolve a combination. So an
            // unresolved input reads column or row 0 rather than reaching the 0.0f fallback.
            iColumn = System_Circuit_combination(pSystemType, pCircuitType, pHumidificationRequirement, pTypeHeatRecovery);
            iRow = PLAV_AV_fR_AV_combinationCode(pCharacteristicValueTable, pSystemType,
                pChillerWaterInlet, pChillerRecooling, theCharacteristicPLV);

            // The bounds are the current matrix's dimensions, so a matrix set through
            // P7_TableA2toA15_PLV_AV_and_f_R_AV with fewer rows or columns makes more combinations
            // return 0.
            if (((iColumn >= 0) && (iRow >= 0)) && ((iColumn < m_Data.m_Part7_PLV_AV_and_f_R_AV.GetLength(0)) &&
                (iRow < m_Data.m_Part7_PLV_AV_and_f_R_AV.GetLength(1))))
                return m_Data.m_Part7_PLV_AV_and_f_R_AV[iColumn, iRow];
            else
                return 0.0f;
        }

        /// <summary>
        /// Same column and bounds logic as Get_PLV_AV, but the row helper gets the tag f_R_AV,
        /// which adds 1 to the row for the supply types that read the tag. pUserProfile fills the
        /// slot that Get_PLV_AV fills with pCharacteristicValueTable.
        /// </summary>
        public float Get_f_R_AV(P0Enums.CircuitType pCircuitType, short pSystemType, short pHumidificationRequirement, short pTypeHeatRecovery,
            short pUserProfile, short pChillerWaterInlet, short pChillerRecooling)
        {
            // column of the matrix
            string theCharacteristicfR = "f_R_AV";
            int iColumn = -1, iRow = -1;
            iColumn = System_Circuit_combination(pSystemType, pCircuitType, pHumidificationRequirement, pTypeHeatRecovery);
            iRow = PLAV_AV_fR_AV_combinationCode(pUserProfile, pSystemType,
                pChillerWaterInlet, pChillerRecooling, theCharacteristicfR);

            if (((iColumn >= 0) && (iRow >= 0)) && ((iColumn < m_Data.m_Part7_PLV_AV_and_f_R_AV.GetLength(0)) &&
                (iRow < m_Data.m_Part7_PLV_AV_and_f_R_AV.GetLength(1))))
                return m_Data.m_Part7_PLV_AV_and_f_R_AV[iColumn, iRow];
            else
                return 0.0f;
        }

        /// <summary>
        /// columns in Pax_x
        /// </summary>
        private int System_Circuit_combination(short pSystemType, P0Enums.CircuitType pCircuitType, short pHumidificationRequirement,
             short pTypeHeatRecovery)
        {
            // Both numbers start at -1 so that an unmatched supply type or circuit can be detected
            // at the end.
            int SystemNumber = -1;
            int CircuitNumber = -1;


            // Each supply type and its Tabs counterpart share one system number, 0..6.
            switch (pSystemType)
            {
                case (short)P7Enums.SupplySystemType.Chiller:
                case (short)P7Enums.SupplySystemType.CoolingSeailingTabsAsChiller:
                    SystemNumber = 0;
                    break;
                case (short)P7Enums.SupplySystemType.AbsorptionChiller:
                case (short)P7Enums.SupplySystemType.TabsAbsorptionChiller:
                    SystemNumber = 1;
                    break;
                case (short)P7Enums.SupplySystemType.GeothermalCoolingGroundWater:
                case (short)P7Enums.SupplySystemType.TabsGroundWater:
                    SystemNumber = 2;
                    break;
                case (short)P7Enums.SupplySystemType.GeothermalCoolingGroundProbe:
                case (short)P7Enums.SupplySystemType.TabsGroundProbe:
                    SystemNumber = 3;
                    break;
                case (short)P7Enums.SupplySystemType.CompressionChiller:
                case (short)P7Enums.SupplySystemType.CoolingSeailingTabsAsCompressionChiller:
                    SystemNumber = 4;
                    break;
                case (short)P7Enums.SupplySystemType.FreeCooling:
                case (short)P7Enums.SupplySystemType.TabsFreeCooling:
                    SystemNumber = 5;
                    break;
                case (short)P7Enums.SupplySystemType.FreeCoolingGroundWater:
                case (short)P7Enums.SupplySystemType.TabsFreeCoolingGroundWater:
                    SystemNumber = 6;
                    break;                        
            }

            // Plain cold water is circuit 0. AC cold water is split by humidification category and
            // heat recovery type into 1..4; recovery types not listed leave the circuit at -1.
            switch (pCircuitType)
            {
                case P0Enums.CircuitType.ColdWater:
                    CircuitNumber = 0;
                    break;                        
                case P0Enums.CircuitType.ColdWaterForAC:
                    switch (pHumidificationRequirement)
                    {
                        case (short)P0Enums.HumidificationRequirement.NoHumidification:
                        case (short)P0Enums.HumidificationRequirement.RequirementCategoryI:
                            switch (pTypeHeatRecovery)
                            {
                                case (short)P0Enums.TypeHeatRecoverySystem.NoHeatRecoverySystem:
                                    CircuitNumber = 1; 
                                    break;
                                case (short)P0Enums.TypeHeatRecoverySystem.HeatExchangingSystemWithoutHumidityUtilization:
                                case (short)P0Enums.TypeHeatRecoverySystem.PlatewiseHeatExchanger:
                                    CircuitNumber = 2; 
                                    break;
                            }
                            break;
                        case (short)P0Enums.HumidificationRequirement.RequirementCategoryII:
                            switch (pTypeHeatRecovery)
                            {
                                case (short)P0Enums.TypeHeatRecoverySystem.NoHeatRecoverySystem:
                                case (short)P0Enums.TypeHeatRecoverySystem.HeatExchangingSystemWithoutHumidityUtilization:
                                    CircuitNumber = 3; 
                                    break;
                                case (short)P0Enums.TypeHeatRecoverySystem.PlatewiseHeatExchanger:
                                    CircuitNumber = 4; 
                                    break;
                            }
                            break;
                    }
                    break;
            }

            // Five circuit columns per system. For example, AbsorptionChiller (1) with AC cold
            // water, category II and a plate exchanger (4) gives 1 × 5 + 4 = 9. If either part
            // stayed -1, column 0 is returned.
            if ((SystemNumber >= 0) && (CircuitNumber >= 0))
                return (SystemNumber * 5 + CircuitNumber) ; // += column increment of the matrix
            else
                return 0;
        }

        /// <summary>
        /// columns in Pax_x
        /// </summary>
        private int PLAV_AV_fR_AV_combinationCode(short pDistribution, short SystemType, short WaterInlet, short Recooling, 
            string CharacteristicPLV)
        {
            // Builds a row from four parts: 9 rows per distribution code, then an application
            // offset, a recooling offset and a characteristic offset.
            int DistributionNumber = -1, ApplicationNumber = -1, RecoolingNumber = -1, CharacteristicNumber = -1;

            // Codes 1..14 map to 0..13. Zero, negative values and 15 or more all fall back to
            // distribution 0.
            if ((pDistribution > 0) && (pDistribution < 15)) 
                DistributionNumber = pDistribution - 1;
            else
                DistributionNumber = 0;
            
            // Non-Tabs supply types derive all three offsets from their inputs. Tabs types use the
            // fixed application offset 8 with no recooling or characteristic offset. Any other
            // supply type leaves them at -1.
            switch (SystemType)
            {
                case (short)P7Enums.SupplySystemType.Chiller:
                case (short)P7Enums.SupplySystemType.AbsorptionChiller:
                case (short)P7Enums.SupplySystemType.GeothermalCoolingGroundWater:
                case (short)P7Enums.SupplySystemType.GeothermalCoolingGroundProbe:
                case (short)P7Enums.SupplySystemType.CompressionChiller:
                case (short)P7Enums.SupplySystemType.FreeCooling:
                case (short)P7Enums.SupplySystemType.FreeCoolingGroundWater:
                    // Inlet Value15 gives offset 0 and Value19 gives offset 4; any other inlet
                    // value leaves -1, and the method then returns 0.
                    switch (WaterInlet)
                    {
                        case (short)P7Enums.ChillerWaterInlet.Value15:
                            ApplicationNumber = 0;
                            break;
                        case (short)P7Enums.ChillerWaterInlet.Value19:
                            ApplicationNumber = 4;
                            break;
                    }
                    switch (Recooling)
                    {
                        case (short)P7Enums.RecoolingSystem.Dry:
                            RecoolingNumber = 0;
                            break;
                        case (short)P7Enums.RecoolingSystem.WetDeviceWithoutZwischenkreislaufpumpe:
                            RecoolingNumber = 2;
                            break;
                    }
                    // The characteristic string must match exactly; another string leaves -1 and
                    // yields row 0.
                    switch (CharacteristicPLV)
                    {
                        case "PLV_AV":
                            CharacteristicNumber = 0;
                            break;
                        case "f_R_AV":
                            CharacteristicNumber = 1;
                            break;
                    }
                    break;
                  
                // For these types both getters read the same row, because the characteristic tag
                // is not consulted.
                case (short)P7Enums.SupplySystemType.CoolingSeailingTabsAsChiller:
                case (short)P7Enums.SupplySystemType.TabsAbsorptionChiller:
                case (short)P7Enums.SupplySystemType.TabsGroundWater:
                case (short)P7Enums.SupplySystemType.TabsGroundProbe:
                case (short)P7Enums.SupplySystemType.CoolingSeailingTabsAsCompressionChiller:
                case (short)P7Enums.SupplySystemType.TabsFreeCooling:
                case (short)P7Enums.SupplySystemType.TabsFreeCoolingGroundWater:
                    ApplicationNumber = 8;
                    RecoolingNumber = 0;
                    CharacteristicNumber = 0;
                    break;                        
            }

            // Example: distribution 3, inlet Value19, wet recooling and f_R_AV give (3 − 1) × 9 +
            // 4 + 2 + 1 = 25. A Tabs type with distribution 3 gives 2 × 9 + 8 = 26.
            if ((DistributionNumber >= 0) && (ApplicationNumber >= 0) && (RecoolingNumber >= 0) && (CharacteristicNumber >= 0))
                return DistributionNumber * 9 + ApplicationNumber + RecoolingNumber + CharacteristicNumber;
            return 0;
        }

    #endregion 

        /// <summary>
        /// Builds a three-point curve from column enumPumpType of m_Part7_EER_GW and interpolates
        /// it at the temperature difference. The count of three is fixed in code, not taken from
        /// the table.
        /// </summary>
        public float Get_EER_GroundWater(float pfDeltaTheta, short enumPumpType)
        {
            s20DPoint[] theSetOfPointsT = new s20DPoint[3];
            for (int marker = 0; marker < 3; marker++)
            {
                theSetOfPointsT[marker] = m_Data.m_Part7_EER_GW[marker, enumPumpType];
            }
            return Interpolation.InterpolateNonAequidistantArray(theSetOfPointsT, pfDeltaTheta);
        }

        /// <summary>
        /// Builds a 3 × 2 grid: rows carry the three m_Part7_GS_lt_ES values and points carry the
        /// two m_Part7_GS_ES_i values. Cell values come from m_Part7_q_ES for the ground and probe
        /// type. Interpolation then uses the probe count and the drill depth.
        /// </summary>
        public float Get_qES(short enumGroundType, short enumProbeType, float fDrillDepth, float fNumProbes)
        {
            s22DPoint[] theSetOfPointsT = new s22DPoint[3];
            for (short marker = 0; marker < 3; marker++)
            {
                theSetOfPointsT[marker].fx = m_Data.m_Part7_GS_lt_ES[marker]; ;
                theSetOfPointsT[marker].fy = new s21DPoint[2];
                for (short marker1 = 0; marker1 < 2; marker1++)
                {
                    theSetOfPointsT[marker].fy[marker1].fx = m_Data.m_Part7_GS_ES_i[marker1];
                    theSetOfPointsT[marker].fy[marker1].fy = m_Data.m_Part7_q_ES[enumGroundType, enumProbeType, marker, marker1];
                }
            }

            // The probe count goes first and the drill depth second, the same order Get_EER_GS
            // uses on an identically shaped grid.
            return Interpolation.Get_2DInterpolation(fNumProbes, fDrillDepth, theSetOfPointsT);
        }
        
        /// <summary>
        /// Same 3 × 2 grid shape and axes as Get_qES, filled from m_Part7_EER_GS with an extra
        /// leading pump-type index.
        /// </summary>
        public float Get_EER_GS(short enumPumpType, short enumGroundType, short enumProbeType, float fDrillDepth, float fNumProbes)
        {
            s22DPoint[] theSetOfPointsT = new s22DPoint[3];
            for (short marker = 0; marker < 3; marker++)
            {
                theSetOfPointsT[marker].fx = m_Data.m_Part7_GS_lt_ES[marker]; ;
                theSetOfPointsT[marker].fy = new s21DPoint[2];
                for (short marker1 = 0; marker1 < 2; marker1++)
                {
                    theSetOfPointsT[marker].fy[marker1].fx = m_Data.m_Part7_GS_ES_i[marker1];
                    theSetOfPointsT[marker].fy[marker1].fy = m_Data.m_Part7_EER_GS[enumPumpType, enumGroundType, enumProbeType, marker, marker1];
                }
            }
            return Interpolation.Get_2DInterpolation(fNumProbes, fDrillDepth, theSetOfPointsT);
        }
      
        /// <summary>
        /// enumConceptCase is one-based: concept case 1 reads column 0. A value of 0 gives index -1
        /// and throws.
        /// </summary>
        public float Get_fZ_SimplifiedCalculationDistribution(short enumConceptCase, short enumTypePump)
        {
            return m_Data.m_Part7_fZ_SimplDist[enumTypePump, enumConceptCase - 1];
        }

    #region Heat sources to provide heat
        /// <summary>
        /// A plain two-index read by storage type and category.
        /// </summary>
        public float Get_f_SP(short pTypeStorage, short pCategory)
        {
            return m_Data.m_Part7_f_SP[pTypeStorage, pCategory];
        }

        /// <summary>
        /// A plain two-index read of m_Part7_ff_SeqPar by system type and category.
        /// </summary>
        public float Get_fPar_fSeq(short pSystemType, short pCategory)
        {
            return m_Data.m_Part7_ff_SeqPar[pSystemType, pCategory];
        }

        /// <param name="pbServerRoomHighLoad">only relevant for profile ID u21</param>
        public float Get_f_FC_Air(float fC_Wirk, short enumRecoolingSystem, string strProfileID, float fTheta, bool pbServerRoomHighLoad)
        {
            // Maps the profile name to a load category first, because the table is indexed by
            // category, not by profile. The grid has two rows at fixed x = 50 and 130 and three
            // points whose x values come from m_Part7_fTheta_for_f_FC. fC_Wirk is passed first and
            // fTheta second.
            short enumProfilCategory = Get_UserProfileCategoryForTable38_39(strProfileID, pbServerRoomHighLoad);

            s22DPoint[] theSetOfPointsT = new s22DPoint[2];
            for (short marker = 0; marker < 2; marker++)
            {
                // The row positions 50 and 130 are fixed in code and must match table index 0 and
                // 1 in dimension 0 of m_Part7_f_FC_Air.
                theSetOfPointsT[marker].fx = (marker == 0) ? 50 : 130; ;
                theSetOfPointsT[marker].fy = new s21DPoint[3];
                for (short marker1 = 0; marker1 < 3; marker1++)
                {
                    theSetOfPointsT[marker].fy[marker1].fx = m_Data.m_Part7_fTheta_for_f_FC[marker1];
                    theSetOfPointsT[marker].fy[marker1].fy = m_Data.m_Part7_f_FC_Air[marker, enumRecoolingSystem, enumProfilCategory, marker1];
                   }
            }
            return Interpolation.Get_2DInterpolation(fC_Wirk, fTheta, theSetOfPointsT);
        }

        /// <summary>
        /// Series free cooling, which is also the default when the last argument is omitted, uses
        /// the Table38_39 categories with m_Part7_f_FC_Water. Any other type uses the 2016
        /// categories with the parallel table. Both grids have rows at x = 50 and 130 with points
        /// from m_Part7_fTheta_for_f_FC.
        /// </summary>
        public float Get_f_FC_Water(float fC_Wirk, short enumRecoolingSystem, string strProfileID, float fTheta,
            bool pbServerRoomHighLoad, short enumFreecoolingType = (short)P7Enums.FreecoolingType.Series)
        {
            // Only an exact match with the Series code takes this branch; every other code, not
            // just a parallel one, takes the else branch.
            if (enumFreecoolingType == ((short)P7Enums.FreecoolingType.Series))
            {
                short enumProfilCategory = Get_UserProfileCategoryForTable38_39(strProfileID, pbServerRoomHighLoad);

                s22DPoint[] theSetOfPointsT = new s22DPoint[2];
                for (short marker = 0; marker < 2; marker++)
                {
                    theSetOfPointsT[marker].fx = (marker == 0) ? 50 : 130; ;
                    theSetOfPointsT[marker].fy = new s21DPoint[3];
                    for (short marker1 = 0; marker1 < 3; marker1++)
                    {
                        theSetOfPointsT[marker].fy[marker1].fx = m_Data.m_Part7_fTheta_for_f_FC[marker1];
                        //x and y exchanged at interpolation for f_FC
                        theSetOfPointsT[marker].fy[marker1].fy = m_Data.m_Part7_f_FC_Water[enumRecoolingSystem, marker, enumProfilCategory, marker1];
                    }
                }
                return Interpolation.Get_2DInterpolation(fTheta, fC_Wirk, theSetOfPointsT);
            }
            else
            {
                // The 2016 category mapping groups several profiles differently from the
                // Table38_39 mapping, so the same profile can select a different category column
                // here.
                short enumProfilCategory = Get_UserProfileCategoryForTable39_2016(strProfileID, pbServerRoomHighLoad);

                s22DPoint[] theSetOfPointsT = new s22DPoint[2];
                for (short marker = 0; marker < 2; marker++)
                {
                    theSetOfPointsT[marker].fx = (marker == 0) ? 50 : 130; ;
                    theSetOfPointsT[marker].fy = new s21DPoint[3];
                    for (short marker1 = 0; marker1 < 3; marker1++)
                    {
                        theSetOfPointsT[marker].fy[marker1].fx = m_Data.m_Part7_fTheta_for_f_FC[marker1];
                        theSetOfPointsT[marker].fy[marker1].fy = m_Data.m_Part7_f_FC_Water_Parallel[enumRecoolingSystem, marker, enumProfilCategory, marker1];
                    }
                }
                return Interpolation.Get_2DInterpolation(fTheta, fC_Wirk, theSetOfPointsT);
            }
        }


        /// <summary>
        /// Follows the same structure as Get_f_FC_Water, including the series and parallel split
        /// and the argument order fTheta then fC_Wirk, but it reads the m_Part7_f_R_FC_Water
        /// tables.
        /// </summary>
        public float Get_f_R_FC_Water(float fC_Wirk, short enumRecoolingSystem, string strProfileID, float fTheta,
            bool pbServerRoomHighLoad, short enumFreecoolingType = (short)P7Enums.FreecoolingType.Series)
        {
            if (enumFreecoolingType == ((short)P7Enums.FreecoolingType.Series))
            {
                short enumProfilCategory = Get_UserProfileCategoryForTable38_39(strProfileID, pbServerRoomHighLoad);

                s22DPoint[] theSetOfPointsT = new s22DPoint[2];
                for (short marker = 0; marker < 2; marker++)
                {
                    theSetOfPointsT[marker].fx = (marker == 0) ? 50 : 130; ;
                    theSetOfPointsT[marker].fy = new s21DPoint[3];
                    for (short marker1 = 0; marker1 < 3; marker1++)
                    {
                        theSetOfPointsT[marker].fy[marker1].fx = m_Data.m_Part7_fTheta_for_f_FC[marker1];
                        theSetOfPointsT[marker].fy[marker1].fy = m_Data.m_Part7_f_R_FC_Water[enumRecoolingSystem, marker, enumProfilCategory, marker1];
                    }
                }
                return Interpolation.Get_2DInterpolation(fTheta, fC_Wirk, theSetOfPointsT);
            }
            else
            {
                short enumProfilCategory = Get_UserProfileCategoryForTable39_2016(strProfileID, pbServerRoomHighLoad);

                s22DPoint[] theSetOfPointsT = new s22DPoint[2];
                for (short marker = 0; marker < 2; marker++)
                {
                    theSetOfPointsT[marker].fx = (marker == 0) ? 50 : 130; ;
                    theSetOfPointsT[marker].fy = new s21DPoint[3];
                    for (short marker1 = 0; marker1 < 3; marker1++)
                    {
                        theSetOfPointsT[marker].fy[marker1].fx = m_Data.m_Part7_fTheta_for_f_FC[marker1];
                        theSetOfPointsT[marker].fy[marker1].fy = m_Data.m_Part7_f_R_FC_Water_Parallel[enumRecoolingSystem, marker, enumProfilCategory, marker1];
                    }
                }
                return Interpolation.Get_2DInterpolation(fTheta, fC_Wirk, theSetOfPointsT);
            }
        }

        /// <summary>
        /// neww approach for fc1 and fc2
        /// </summary>
        public short Get_UserProfileCategoryForTable38_39(string strProfileID, bool pbServerRoomHighLoad)
        {
            // Maps a profile name to a load category of UserProfileCategory_2007. Names not
            // listed, and a null string, reach the default branch and get CategoryUpTo27, the same
            // as u32, u33 and u34. For u21 the high-load flag chooses between CategoryUnlimited
            // and CategoryEdp.
            short enumUserProfilCategory = 0;

            switch (strProfileID)
            {
                case UserProfileName.u01_Single_Office:
                case UserProfileName.u02_office_small:
                case UserProfileName.u03_office_big:
                case UserProfileName.u04_meeting_room:
                case UserProfileName.u05_counter_area:
                case UserProfileName.u16_toilet_sanitary_facilities:
                case UserProfileName.u17_miscellaneous_lounge:
                case UserProfileName.u18_auxiliary_spaces:
                case UserProfileName.u19_circulation_area:
                case UserProfileName.u20_storage_plant_archive:
                case UserProfileName.u37_ExaminationAndTreatmentRooms:
                case UserProfileName.u40_DoctorsSurgeriesAndTreatmentInstitutions:
                    // The lowest-load group also holds u16 to u20 and u37 and u40, so it shares
                    // its category with the unlisted names.
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.CategoryUpTo27;
                    break;
                case UserProfileName.u06_retail_store_no_cooling:
                case UserProfileName.u07_retail_store_with_cooling:
                case UserProfileName.u23_spectator_area:
                case UserProfileName.u24_foyer:
                case UserProfileName.u28_library_reading_room:
                case UserProfileName.u29_library_freehand:
                case UserProfileName.u30_library_repository:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Category25_40;
                    break;
                case UserProfileName.u08_classroom_school:
                case UserProfileName.u10_bed_room:
                case UserProfileName.u35_FitnessRoom:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Category40_60;
                    break;
                case UserProfileName.u09_auditorium:
                case UserProfileName.u25_stage:
                case UserProfileName.u26_fair_congress:
                case UserProfileName.u36_Laboratory:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Category55_75;
                    break;
                case UserProfileName.u11_hotel_room:
                case UserProfileName.u12_canteen:
                case UserProfileName.u22_1_CommercialAndIndustrialHall_RoughWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_FineWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_MediumWork:
                case UserProfileName.u22_3_CommercialAndIndustrialHall_FineWork:
                case UserProfileName.u22_workshop_assembly_production:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Category75_100;
                    break;
                case UserProfileName.u27_exhibition_room_museum:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Category200_380;
                    break;
                // u21 is the only profile whose category depends on pbServerRoomHighLoad; for
                // other profiles the flag is ignored.
                case UserProfileName.u21_computer_centre:
                    if (pbServerRoomHighLoad)
                        enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.CategoryUnlimited;
                    else
                        enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.CategoryEdp;
                    break;
                case UserProfileName.u13_restaurant:
                case UserProfileName.u14_kitchen_in_nonresidental_buildings:
                case UserProfileName.u15_kitchen_prearrangement_storage:
                case UserProfileName.u31_sports_hall:
                case UserProfileName.u41_StorehousesAndLogisticsBuildings:
                case UserProfileName.u38_SpecialCare:
                case UserProfileName.u39_CorridorsOfGeneralCareAreas:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Category82_5;
                    break;
                case UserProfileName.u32_parking_garage_private_office_use:
                case UserProfileName.u33_parking_garage_public_use:
                case UserProfileName.u34_Sauna:
                // The three listed profiles fall through to default and share its category with
                // any unknown name.
                default:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.CategoryUpTo27;
                    break;
            }
            return enumUserProfilCategory;
        }

        /// <summary>
        /// for fc4 (Consider in 2016)
        /// </summary>
        public short Get_UserProfileCategoryForTable39_2016(string strProfileID, bool pbServerRoomHighLoad)
        {
            // Same structure as the Table38_39 mapping, but with UserProfileCategory_2016 values
            // and different groups. u11 moves to Category40_60; u12, u26, u36 and the u22 profiles
            // go to Category55_75; u10 and u25 join Category82_5. No profile maps to a 75_100
            // category here. Unknown names get CategoryUpTo27.
            short enumUserProfilCategory = 0;

            switch (strProfileID)
            {
                case UserProfileName.u01_Single_Office:
                case UserProfileName.u02_office_small:
                case UserProfileName.u03_office_big:
                case UserProfileName.u04_meeting_room:
                case UserProfileName.u05_counter_area:
                case UserProfileName.u16_toilet_sanitary_facilities:
                case UserProfileName.u17_miscellaneous_lounge:
                case UserProfileName.u18_auxiliary_spaces:
                case UserProfileName.u19_circulation_area:
                case UserProfileName.u20_storage_plant_archive:
                case UserProfileName.u37_ExaminationAndTreatmentRooms:
                case UserProfileName.u40_DoctorsSurgeriesAndTreatmentInstitutions:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2016.CategoryUpTo27;
                    break;
                case UserProfileName.u06_retail_store_no_cooling:
                case UserProfileName.u07_retail_store_with_cooling:
                case UserProfileName.u23_spectator_area:
                case UserProfileName.u24_foyer:
                case UserProfileName.u28_library_reading_room:
                case UserProfileName.u29_library_freehand:
                case UserProfileName.u30_library_repository:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2016.Category25_40;
                    break;
                case UserProfileName.u08_classroom_school:
                case UserProfileName.u11_hotel_room:
                case UserProfileName.u35_FitnessRoom:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2016.Category40_60;
                    break;
                case UserProfileName.u09_auditorium:
                case UserProfileName.u12_canteen:
                case UserProfileName.u22_1_CommercialAndIndustrialHall_RoughWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_FineWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_MediumWork:
                case UserProfileName.u22_3_CommercialAndIndustrialHall_FineWork:
                case UserProfileName.u22_workshop_assembly_production:
                case UserProfileName.u26_fair_congress:
                case UserProfileName.u36_Laboratory:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2016.Category55_75;
                    break;
                case UserProfileName.u27_exhibition_room_museum:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2016.Category200_380;
                    break;
                case UserProfileName.u21_computer_centre:
                    if (pbServerRoomHighLoad)
                        enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2016.CategoryUnlimited;
                    else
                        enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2016.CategoryEdp;
                    break;
                case UserProfileName.u13_restaurant:
                case UserProfileName.u14_kitchen_in_nonresidental_buildings:
                case UserProfileName.u15_kitchen_prearrangement_storage:
                case UserProfileName.u31_sports_hall:
                case UserProfileName.u41_StorehousesAndLogisticsBuildings:
                case UserProfileName.u38_SpecialCare:
                case UserProfileName.u39_CorridorsOfGeneralCareAreas:
                case UserProfileName.u10_bed_room:
                case UserProfileName.u25_stage:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2016.Category82_5;
                    break;
                case UserProfileName.u32_parking_garage_private_office_use:
                case UserProfileName.u33_parking_garage_public_use:
                case UserProfileName.u34_Sauna:
                default:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2016.CategoryUpTo27;
                    break;
            }
            return enumUserProfilCategory;
        }

        /// <summary>
        /// category for tables A3-A19
        /// </summary>
        public short Get_UserProfileCategoryForA3_A19(string strProfileID)
        {
            // Maps a profile name to a room-use category for the A3 to A19 tables.
            // Get_PLV_AV_fR_AV_2011 subtracts 3 from the result to get a table index, so that
            // index is nonnegative only when the category value is at least 3. u19, u32, u33, u34
            // and unknown names share OneOffice with the office group.
            short enumUserProfilCategory = 0;

            switch (strProfileID)
            {
                case UserProfileName.u01_Single_Office:
                case UserProfileName.u02_office_small:
                case UserProfileName.u03_office_big:
                case UserProfileName.u04_meeting_room:
                case UserProfileName.u05_counter_area:
                case UserProfileName.u16_toilet_sanitary_facilities:
                case UserProfileName.u17_miscellaneous_lounge:
                case UserProfileName.u18_auxiliary_spaces:
                case UserProfileName.u20_storage_plant_archive:
                case UserProfileName.u40_DoctorsSurgeriesAndTreatmentInstitutions:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.OneOffice;
                    break;
               case UserProfileName.u06_retail_store_no_cooling:
                case UserProfileName.u07_retail_store_with_cooling:
                case UserProfileName.u28_library_reading_room:
                case UserProfileName.u29_library_freehand:
                case UserProfileName.u30_library_repository:
                case UserProfileName.u37_ExaminationAndTreatmentRooms:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.RetailFacility;
                    break;
                case UserProfileName.u08_classroom_school:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Classroom;
                    break;
                case UserProfileName.u09_auditorium:
                case UserProfileName.u26_fair_congress:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Auditorium;
                    break;
                case UserProfileName.u10_bed_room:
                case UserProfileName.u38_SpecialCare:
                case UserProfileName.u39_CorridorsOfGeneralCareAreas:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.HospitalRoom;
                    break;
                case UserProfileName.u11_hotel_room:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.HotelRoom;
                    break;
                case UserProfileName.u12_canteen:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.CanteenDining;
                    break;
                case UserProfileName.u13_restaurant:
                case UserProfileName.u14_kitchen_in_nonresidental_buildings:
                case UserProfileName.u15_kitchen_prearrangement_storage:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Kitchen;
                    break;
                case UserProfileName.u21_computer_centre:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.ServerRoom;
                    break;
                case UserProfileName.u22_1_CommercialAndIndustrialHall_RoughWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_FineWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_MediumWork:
                case UserProfileName.u22_3_CommercialAndIndustrialHall_FineWork:
                case UserProfileName.u22_workshop_assembly_production:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.ProductionHall;
                    break;
                case UserProfileName.u23_spectator_area:
                case UserProfileName.u24_foyer:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.SpectatorSeats;
                    break;
                case UserProfileName.u25_stage:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Stage;
                    break;
                case UserProfileName.u27_exhibition_room_museum:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.ExhibitionHall;
                    break;
                case UserProfileName.u31_sports_hall:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.GymnasiumSportingHall;
                    break;
                case UserProfileName.u35_FitnessRoom:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Fitness;
                    break;
                case UserProfileName.u36_Laboratory:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Labs;
                    break;
                case UserProfileName.u41_StorehousesAndLogisticsBuildings:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.Warehouse;
                    break;
                case UserProfileName.u19_circulation_area:
                case UserProfileName.u32_parking_garage_private_office_use:
                case UserProfileName.u33_parking_garage_public_use:
                case UserProfileName.u34_Sauna:
                default:
                    enumUserProfilCategory = (short)P7Enums.UserProfileCategory_2007.OneOffice;
                    break;
            }
            return enumUserProfilCategory;
        }

        /// <summary>
        /// Works out the user category, circuit and system rows first, then branches on chiller
        /// kind. pWhich shifts the water-cooled column by 0 or 1, makes air-cooled and room AC
        /// return 0 when it is 1, and picks between two fixed values for absorption chillers.
        /// Geothermal chillers ignore pWhich. Unlisted chiller or compression kinds return 1.0.
        /// </summary>
        public float Get_PLV_AV_fR_AV_2011(P7Enums.Chiller pChiller, P7Enums.ChillerCompression pCompression, P7Enums.SystemType pSystemType,
            string pstrProfileID, P0Enums.CircuitType pCircuitType, short pHumidificationRequirement, short pTypeHeatRecovery, short pPumpTypeForGeothermal,
                short pChillerWaterInlet, short pChillerRecooling, short pWhich)
        {
            // All three indices are computed before the switch, even for branches such as
            // absorption chillers that never use them.
            short enumUserProfilCategory = Get_UserProfileCategoryForA3_A19(pstrProfileID);
            short enumCircuit = Get_Circuit_A3toA13(pCircuitType, pHumidificationRequirement, pTypeHeatRecovery);
            short enumSystem = Get_System_A3toA13(pSystemType);

            switch (pChiller)
            {
                case P7Enums.Chiller.CompressionChiller:
                    switch (pCompression)
                    {
                        case P7Enums.ChillerCompression.WaterCooled:
                            // Example: inlet Value19 (4) with wet recooling (2) and pWhich 1 gives
                            // column 7. Dry recooling with Value15 and pWhich 0 gives column 0.
                            short index = (short)(Get_Index_A3toA13(pChillerWaterInlet, pChillerRecooling) + pWhich);
                            return m_Data.m_Part7_PLV_AV_Water[enumSystem, enumCircuit, enumUserProfilCategory - 3, index];
                        case P7Enums.ChillerCompression.AirCooled:
                            if (pWhich == 1)
                                return 0.0f;
                            // Air-cooled tables take pChillerRecooling directly as their last
                            // index, with no inlet offset.
                            return m_Data.m_Part7_PLV_AV_Air[enumSystem, enumCircuit, enumUserProfilCategory - 3, pChillerRecooling];
                        case P7Enums.ChillerCompression.RoomACSystem:
                            if (pWhich == 1)
                                return 0.0f;
                            // For room AC the circuit index is reused as a profile flag: 0 for u21
                            // and 1 for every other profile. The table is indexed with the flag
                            // first and the system second.
                            enumCircuit = (short)((pstrProfileID == UserProfileName.u21_computer_centre) ? 0 : 1);
                            return m_Data.m_Part7_PLV_AV_AC[enumCircuit, enumSystem];
                        default:
                            return 1.0f;
                    }
                case P7Enums.Chiller.AbsorptionChiller:
                    // Fixed values are returned without any table: 0.95 when pWhich is 0 and 0.65
                    // for any other pWhich.
                    if (pWhich == 0)
                        return 0.95f;
                    return 0.65f;
                case P7Enums.Chiller.GeothermalCoolingGroundWater:
                case P7Enums.Chiller.GeothermalCoolingGroundProbe:
                    // Both geothermal kinds share one table indexed by pump type, circuit and
                    // category − 3.
                    return m_Data.m_Part7_PLV_AV_Ground[pPumpTypeForGeothermal, enumCircuit, enumUserProfilCategory-3];
                default:
                    return 1.0f;
            }
        }

        /// <summary>
        /// Codes 0 and 1 return 15, code 2 returns 40 and code 3 returns 0; any other code also
        /// returns 15.
        /// </summary>
        public float Get_p_el_C_therm(short pRefrigerantMedium)
        {
            switch (pRefrigerantMedium)
            {
                case 0:
                    return 15;
                case 1:
                    return 15;
                case 2:
                    return 40;
                case 3:
                    return 0;
                default:
                    return 15;
            }
        }

        /// <summary>
        /// Adds an inlet offset (Value15 → 0, Value19 → 4) and a recooling offset (Dry → 0, wet
        /// device → 2); for example, Value19 with Dry gives 4. Unlisted codes add 0, so an unknown
        /// inlet with wet recooling gives 2.
        /// </summary>
        private short Get_Index_A3toA13(short pChillerWaterInlet, short pChillerRecooling)
        {
            short index1 = 0, index2 = 0;

            switch (pChillerWaterInlet)
            {
                case (short)P7Enums.ChillerWaterInlet.Value15:
                    index1 = 0;
                    break;
                case (short)P7Enums.ChillerWaterInlet.Value19:
                    index1 = 4;
                    break;
            }
            switch (pChillerRecooling)
            {
                case (short)P7Enums.RecoolingSystem.Dry:
                    index2 = 0;
                    break;
                case (short)P7Enums.RecoolingSystem.WetDeviceWithoutZwischenkreislaufpumpe:
                    index2 = 2;
                    break;
            }
            return (short)(index1+index2);
        }

        /// <summary>
        /// Maps a system type to a row shared by water, air and room AC tables. Several types from
        /// different families land on the same row, for example _1, _A, room AC _D and air screw _D
        /// all give 0. The absorption type and unlisted types also give 0.
        /// </summary>
        private short Get_System_A3toA13(P7Enums.SystemType pSystemType)
        {
            switch (pSystemType)
            {                
                case P7Enums.SystemType.CompressionAirScrollCompressorTwoStepSychronized_A:
                case P7Enums.SystemType.CompressionWaterScrollCompressorTwoStepSychronized_1:
                case P7Enums.SystemType.RoomACSystemTwoStepSychronizedOneZone_D:
                case P7Enums.SystemType.CompressionAirScrewCompressorWithInverter_D:								// '2015-02-24: entry added (due to PLV)
                    return 0;    //This is the first string row in the corresponding tables!
                case P7Enums.SystemType.CompressionAirScrollCompressorMultistageOperation_B:
                case P7Enums.SystemType.CompressionWaterScrollCompressorMultistageOperation_2:
                case P7Enums.SystemType.RoomACSystemTwoStepSychronizedMultiZone_E:
                case P7Enums.SystemType.CompressionAirTurboCompressorWithInverter_E:									// '2015-02-24: entry added (due to PLV)
                    return 1;
                case P7Enums.SystemType.CompressionWaterScrollCompressorCylinderCutoff_3:
                case P7Enums.SystemType.CompressionAirScrewCompressor_C:                
                case P7Enums.SystemType.RoomACSystemContinousOneZone_F:
                case P7Enums.SystemType.CompressionAirDigitalScrollCompressor_F:									// '2014-09-09: entry added (due to PLV)
                    return 2;
                case P7Enums.SystemType.CompressionWaterScrollCompressorHotGasBypass_4:
                case P7Enums.SystemType.RoomACSystemContinousMultiZone_G:
                    return 3;
                case P7Enums.SystemType.CompressionWaterScrewCompressor_5:
                    return 4;
                case P7Enums.SystemType.CompressionWaterTurboCompressor_6:
                    return 5;
                case P7Enums.SystemType.CompressionWaterInverterControlledScrewCompressor_7:
                    return 6;
                case P7Enums.SystemType.CompressionWaterInverterControlledTurboCompressor_8:
                    return 7;		    
                case P7Enums.SystemType.AbsorptionWater_7:
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Uses the same circuit grouping as System_Circuit_combination, but returns 0 instead of
        /// -1 when AC cold water has an unlisted humidification category or heat recovery type.
        /// Such combinations therefore read the plain cold water row.
        /// </summary>
        private short Get_Circuit_A3toA13(P0Enums.CircuitType pCircuitType, short pHumidificationRequirement, short pTypeHeatRecovery)
        {
            switch (pCircuitType)
            {
                case P0Enums.CircuitType.ColdWater:
                    return 0;
                case P0Enums.CircuitType.ColdWaterForAC:
                    switch (pHumidificationRequirement)
                    {
                        case (short)P0Enums.HumidificationRequirement.NoHumidification:
                        case (short)P0Enums.HumidificationRequirement.RequirementCategoryI:
                            switch (pTypeHeatRecovery)
                            {
                                case (short)P0Enums.TypeHeatRecoverySystem.NoHeatRecoverySystem:
                                    return 1;
                                case (short)P0Enums.TypeHeatRecoverySystem.HeatExchangingSystemWithoutHumidityUtilization:
                                case (short)P0Enums.TypeHeatRecoverySystem.PlatewiseHeatExchanger:
                                    return 2;
                            }
                            break;
                        case (short)P0Enums.HumidificationRequirement.RequirementCategoryII:
                            switch (pTypeHeatRecovery)
                            {
                                case (short)P0Enums.TypeHeatRecoverySystem.NoHeatRecoverySystem:
                                case (short)P0Enums.TypeHeatRecoverySystem.HeatExchangingSystemWithoutHumidityUtilization:
                                    return 3;
                                case (short)P0Enums.TypeHeatRecoverySystem.PlatewiseHeatExchanger:
                                    return 4;
                            }
                            break;
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Maps each profile to a row of m_Part7_t_j in profile order, with the four u22 hall
        /// variants sharing row 20. u19, u22_workshop_assembly_production, u32, u33 and u34 are not
        /// listed and, like unknown names, read row 0, the u01 row. pCoolingType selects the
        /// column.
        /// </summary>
        public float Get_t_j_D5(string pstrUserProfile, short pCoolingType)
        {
            short theUserProfileID = 0;
            switch (pstrUserProfile)
            {
                case UserProfileName.u01_Single_Office:
                    theUserProfileID = 0;
                    break;
                case UserProfileName.u02_office_small:
                    theUserProfileID = 1;
                    break;
                case UserProfileName.u03_office_big:
                    theUserProfileID = 2;
                    break;
                case UserProfileName.u04_meeting_room:
                    theUserProfileID = 3;
                    break;
                case UserProfileName.u05_counter_area:
                    theUserProfileID = 4;
                    break;
                case UserProfileName.u06_retail_store_no_cooling:
                    theUserProfileID = 5;
                    break;
                case UserProfileName.u07_retail_store_with_cooling:
                    theUserProfileID = 6;
                    break;
                case UserProfileName.u08_classroom_school:
                    theUserProfileID = 7;
                    break;
                case UserProfileName.u09_auditorium:
                    theUserProfileID = 8;
                    break;
                case UserProfileName.u10_bed_room:
                    theUserProfileID = 9;
                    break;
                case UserProfileName.u11_hotel_room:
                    theUserProfileID = 10;
                    break;
                case UserProfileName.u12_canteen:
                    theUserProfileID = 11;
                    break;
                case UserProfileName.u13_restaurant:
                    theUserProfileID = 12;
                    break;
                case UserProfileName.u14_kitchen_in_nonresidental_buildings:
                    theUserProfileID = 13;
                    break;
                case UserProfileName.u15_kitchen_prearrangement_storage:
                    theUserProfileID = 14;
                    break;
                case UserProfileName.u16_toilet_sanitary_facilities:
                    theUserProfileID = 15;
                    break;
                case UserProfileName.u17_miscellaneous_lounge:
                    theUserProfileID = 16;
                    break;
                case UserProfileName.u18_auxiliary_spaces:
                    theUserProfileID = 17;
                    break;
                case UserProfileName.u20_storage_plant_archive:
                    theUserProfileID = 18;
                    break;
                case UserProfileName.u21_computer_centre:
                    theUserProfileID = 19;
                    break;
                case UserProfileName.u22_1_CommercialAndIndustrialHall_RoughWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_FineWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_MediumWork:
                case UserProfileName.u22_3_CommercialAndIndustrialHall_FineWork:
                    theUserProfileID = 20;
                    break;
                case UserProfileName.u23_spectator_area:
                    theUserProfileID = 21;
                    break;
                case UserProfileName.u24_foyer:
                    theUserProfileID = 22;
                    break;
                case UserProfileName.u25_stage:
                    theUserProfileID = 23;
                    break;
                case UserProfileName.u26_fair_congress:
                    theUserProfileID = 24;
                    break;
                case UserProfileName.u27_exhibition_room_museum:
                    theUserProfileID = 25;
                    break;
                case UserProfileName.u28_library_reading_room:
                    theUserProfileID = 26;
                    break;
                case UserProfileName.u29_library_freehand:
                    theUserProfileID = 27;
                    break;
                case UserProfileName.u30_library_repository:
                    theUserProfileID = 28;
                    break;
                case UserProfileName.u31_sports_hall:
                    theUserProfileID = 29;
                    break;
                case UserProfileName.u35_FitnessRoom:
                    theUserProfileID = 30;
                    break;
                case UserProfileName.u36_Laboratory:
                    theUserProfileID = 31;
                    break;
                case UserProfileName.u37_ExaminationAndTreatmentRooms:
                    theUserProfileID = 32;
                    break;
                case UserProfileName.u38_SpecialCare:
                    theUserProfileID = 33;
                    break;
                case UserProfileName.u39_CorridorsOfGeneralCareAreas:
                    theUserProfileID = 34;
                    break;
                case UserProfileName.u40_DoctorsSurgeriesAndTreatmentInstitutions:
                    theUserProfileID = 35;
                    break;
                case UserProfileName.u41_StorehousesAndLogisticsBuildings:
                    theUserProfileID = 36;
                    break;
            }
            // Reads the same table that Get_t_j_Table16_2018 reads, so a change to this mapping
            // changes only this method's results, not the other method's.
            return m_Data.m_Part7_t_j[theUserProfileID, pCoolingType];
        }

        /// <summary>
        /// Uses the same profile-to-row mapping and the same m_Part7_t_j table as Get_t_j_D5; the
        /// two methods return identical values for identical arguments.
        /// </summary>
        public float Get_t_j_Table16_2018(string pstrUserProfile, short pCoolingType)
        {
            short theUserProfileID = 0;
            switch (pstrUserProfile)
            {
                case UserProfileName.u01_Single_Office:
                    theUserProfileID = 0;
                    break;
                case UserProfileName.u02_office_small:
                    theUserProfileID = 1;
                    break;
                case UserProfileName.u03_office_big:
                    theUserProfileID = 2;
                    break;
                case UserProfileName.u04_meeting_room:
                    theUserProfileID = 3;
                    break;
                case UserProfileName.u05_counter_area:
                    theUserProfileID = 4;
                    break;
                case UserProfileName.u06_retail_store_no_cooling:
                    theUserProfileID = 5;
                    break;
                case UserProfileName.u07_retail_store_with_cooling:
                    theUserProfileID = 6;
                    break;
                case UserProfileName.u08_classroom_school:
                    theUserProfileID = 7;
                    break;
                case UserProfileName.u09_auditorium:
                    theUserProfileID = 8;
                    break;
                case UserProfileName.u10_bed_room:
                    theUserProfileID = 9;
                    break;
                case UserProfileName.u11_hotel_room:
                    theUserProfileID = 10;
                    break;
                case UserProfileName.u12_canteen:
                    theUserProfileID = 11;
                    break;
                case UserProfileName.u13_restaurant:
                    theUserProfileID = 12;
                    break;
                case UserProfileName.u14_kitchen_in_nonresidental_buildings:
                    theUserProfileID = 13;
                    break;
                case UserProfileName.u15_kitchen_prearrangement_storage:
                    theUserProfileID = 14;
                    break;
                case UserProfileName.u16_toilet_sanitary_facilities:
                    theUserProfileID = 15;
                    break;
                case UserProfileName.u17_miscellaneous_lounge:
                    theUserProfileID = 16;
                    break;
                case UserProfileName.u18_auxiliary_spaces:
                    theUserProfileID = 17;
                    break;
                case UserProfileName.u20_storage_plant_archive:
                    theUserProfileID = 18;
                    break;
                case UserProfileName.u21_computer_centre:
                    theUserProfileID = 19;
                    break;
                case UserProfileName.u22_1_CommercialAndIndustrialHall_RoughWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_FineWork:
                case UserProfileName.u22_2_CommercialAndIndustrialHall_MediumWork:
                case UserProfileName.u22_3_CommercialAndIndustrialHall_FineWork:
                    theUserProfileID = 20;
                    break;
                case UserProfileName.u23_spectator_area:
                    theUserProfileID = 21;
                    break;
                case UserProfileName.u24_foyer:
                    theUserProfileID = 22;
                    break;
                case UserProfileName.u25_stage:
                    theUserProfileID = 23;
                    break;
                case UserProfileName.u26_fair_congress:
                    theUserProfileID = 24;
                    break;
                case UserProfileName.u27_exhibition_room_museum:
                    theUserProfileID = 25;
                    break;
                case UserProfileName.u28_library_reading_room:
                    theUserProfileID = 26;
                    break;
                case UserProfileName.u29_library_freehand:
                    theUserProfileID = 27;
                    break;
                case UserProfileName.u30_library_repository:
                    theUserProfileID = 28;
                    break;
                case UserProfileName.u31_sports_hall:
                    theUserProfileID = 29;
                    break;
                case UserProfileName.u35_FitnessRoom:
                    theUserProfileID = 30;
                    break;
                case UserProfileName.u36_Laboratory:
                    theUserProfileID = 31;
                    break;
                case UserProfileName.u37_ExaminationAndTreatmentRooms:
                    theUserProfileID = 32;
                    break;
                case UserProfileName.u38_SpecialCare:
                    theUserProfileID = 33;
                    break;
                case UserProfileName.u39_CorridorsOfGeneralCareAreas:
                    theUserProfileID = 34;
                    break;
                case UserProfileName.u40_DoctorsSurgeriesAndTreatmentInstitutions:
                    theUserProfileID = 35;
                    break;
                case UserProfileName.u41_StorehousesAndLogisticsBuildings:
                    theUserProfileID = 36;
                    break;
            }
            return m_Data.m_Part7_t_j[theUserProfileID, pCoolingType];
        }

        /// <summary>
        /// Rounds the supply temperature to a whole number with Math.Round's default to-even
        /// midpoint rule, subtracts 14 and clamps the result to rows 0..6. For example, 17.4 gives
        /// row 3, 16.5 rounds to 16 and gives row 2, 25 gives row 6 and 10 gives row 0. Column 0 is
        /// returned.
        /// </summary>
        public float Get_a0(float ftheta_VL)
        {
            int theArrayPosition;
            theArrayPosition = System.Convert.ToInt32(Math.Round(ftheta_VL, 0));
            theArrayPosition = theArrayPosition - 14;

            if (theArrayPosition > 6)
                theArrayPosition = 6;
            if (theArrayPosition < 0)
                theArrayPosition = 0;

            return m_Data.m_Part7_GroundCombinedChiller[theArrayPosition, 0];
        }

        /// <summary>
        /// Same row selection as Get_a0, but it returns column 1 of the combined ground chiller
        /// table.
        /// </summary>
        public float Get_a1(float ftheta_VL)
        {
            int theArrayPosition;
            theArrayPosition = System.Convert.ToInt32(Math.Round(ftheta_VL, 0));
            theArrayPosition = theArrayPosition - 14;

            if (theArrayPosition > 6)
                theArrayPosition = 6;
            if (theArrayPosition < 0)
                theArrayPosition = 0;

            return m_Data.m_Part7_GroundCombinedChiller[theArrayPosition, 1];
        }

        /// <summary>
        /// Returns the stored flag for the emission type from the ventilation flag array; an index
        /// outside the array throws.
        /// </summary>
        public bool EmissionHasVentilators(short sType)
        {
            return m_Data.m_Part7_eta_c_ventilation_2018[sType];
        }

    #endregion
    }
}
