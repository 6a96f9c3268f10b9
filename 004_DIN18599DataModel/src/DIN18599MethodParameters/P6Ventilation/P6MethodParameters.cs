/*
 * Turns selection codes, flags and temperatures into table indices and reads single values from
 * the Part 6 tables in a shared DataTablesAndStructures object; a few methods instead return fixed
 * constants. SetDataTablesAndStructuresObject has to be called first, because until then m_Data is
 * null and every table property and table-based Get method throws NullReferenceException. The
 * array properties hand out the shared arrays themselves, so any holder of the same data object
 * sees writes made through them. Codes that match no branch mostly fall back to index 0, while the
 * direct-index lookups throw IndexOutOfRangeException on out-of-range arguments.
 */
using System.Linq;

using System.Runtime.InteropServices;

using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;
using static DIN18599DataModel.DIN18599Enumerations.P6Enums;

/////////////////////////////////////////////////////////////////////////
// Class P6Methodparameters
// stores all needed information for the Part 6 of 18599 standard.
// Additionally provide the functions to access the needed data, so the 
// logical structure of the program code is not dependent on the chosen 
// data table structure.
// ATTENTION: The functions GetXX may not have any dependence on other 
// variables to set ... so do not use ref parameter...
/////////////////////////////////////////////////////////////////////////

namespace DIN18599DataModel.DIN18599MethodParameters.P6Ventilation
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class P6MethodParameters: IP6MethodParameters
    {
        #region Private Declarations
        /// <summary>
        /// Shared table container that every lookup reads; stays null until
        /// SetDataTablesAndStructuresObject assigns it.
        /// </summary>
        private DataTablesAndStructures m_Data;
        /// <summary>
        /// Each instance starts with its own P6Defaults; the Defaults setter can replace it,
        /// including with null.
        /// </summary>
        private P6Defaults m_stDefault = new P6Defaults();

        #endregion

        #region setter and getter
        /// <summary>
        /// Stores the reference, not a copy, so later changes to pData's tables show up in every
        /// lookup here.
        /// </summary>
        public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData)
        {
            m_Data = pData;
        }

        /// <summary>
        /// The getter returns the live array and the setter replaces the array in the shared data
        /// object, so both affect all users of m_Data.
        /// </summary>
        public float[] P6Table04_f_v_WUET_Frost
        {
            get { return m_Data.m_Part6_f_v_WUET_Frost; }
            set { m_Data.m_Part6_f_v_WUET_Frost = value; }
        }
        public float[] P6Table04_f_v_WUET_Waerme
        {
            get { return m_Data.m_Part6_f_v_WUET_Waerme; }
            set { m_Data.m_Part6_f_v_WUET_Waerme = value; }
        }
        public float[] P6Table04_f_v_WUET_Dicht
        {
            get { return m_Data.m_Part6_f_v_WUET_Dicht; }
            set { m_Data.m_Part6_f_v_WUET_Dicht = value; }
        }
        public float[,] P6Table14_F_Gt_Vorw
        {
            get { return m_Data.m_Part6_F_Gt_Vorw; }
            set { m_Data.m_Part6_F_Gt_Vorw = value; }
        }
        public float[,] P6Table19_t_on_h_max_i
        {
            get { return m_Data.m_Part6_t_on_h_max_i; }
            set { m_Data.m_Part6_t_on_h_max_i = value; }
        }
        public float[] P6Table19_theta_source_i
        {
            get { return m_Data.m_Part6_theta_source_i; }
            set { m_Data.m_Part6_theta_source_i = value; }
        }

        public P6Defaults Defaults
        {
            get { return m_stDefault; }
            set { m_stDefault = value; }
        }
        /// <summary>
        /// Row index: code 1 picks by pSwitchOffSupplyFan (0 or 2 give 0, 3 gives 1, 4 gives 2, 5
        /// gives 3, any other value gives 0); code 2 gives 4; code 3 gives 5; any other code gives
        /// 0. Example: (1, 4) reads entry 2. The table therefore needs at least six entries.
        /// </summary>
        public float Get_f_v_WUET_Frost(
                    short pDefrostingOperation,
                    short pSwitchOffSupplyFan)
        {
            short sValue = 0;
            switch (pDefrostingOperation)
            {
                // Rotor
                case 1:
                    switch (pSwitchOffSupplyFan)
                    {
                        case 0:
                        case 2:
                            sValue = 0;
                            break;
                        case 1:
                            // This combination returns 0 without reading the table.
                            return 0.0f;
                        case 3: //Cross-flow
                            sValue = 1;
                            break;
                        case 4: //Cross-flow rotation system
                            sValue = 2;
                            break;
                        case 5: // Counter-flow recuperator
                            sValue = 3;
                            break;
                    }
                    break;
                // Plattenwärmetauscher, Kreuzgegenstrom
                case 2:
                    sValue = 4;
                    break;
                // Plattenwärmetauscher, Gegenstrom
                case 3:
                    sValue = 5;
                    break;
            } // switch (pDefrostingOperation)
            return m_Data.m_Part6_f_v_WUET_Frost[sValue];
        }

        /// <summary>
        /// Code 1 returns 0 without a lookup; codes 0 and 4 both read entry 2, code 2 reads entry
        /// 0, code 3 reads entry 1, and any other code falls back to entry 0, so the table needs at
        /// least three entries.
        /// </summary>
        public float Get_f_v_WUET_Waerme(
                    short pHeatLossVentilationUnit)
        {
            short sValue = 0;
            if (pHeatLossVentilationUnit == 1)//no defrosting
                return 0;
            else if (pHeatLossVentilationUnit == 0)//Rotation heat exchanger
                sValue = 2;
            else if (pHeatLossVentilationUnit == 2)//plate heat exchanger
                sValue = 0;
            else if (pHeatLossVentilationUnit == 3)//Counter-flow recuperator
                sValue = 1;
            else if (pHeatLossVentilationUnit == 4)//Heat recovery system with intermediate heat transfer medium 
                sValue = 2;
            return m_Data.m_Part6_f_v_WUET_Waerme[sValue];
        }

        /// <summary>
        /// Code 1 returns 0 without a lookup; codes 0 and 3 both read entry 1, and code 2 or any
        /// other code, 4 included, reads entry 0.
        /// </summary>
        public float Get_f_v_WUET_Dicht(
                    short pAirTightnessVentilationUnit)
        {
            short sValue = 0;
            if (pAirTightnessVentilationUnit == 1)//no defrosting
                return 0;
            else if (pAirTightnessVentilationUnit == 0)//Rotation heat exchanger
                sValue = 1;
            else if (pAirTightnessVentilationUnit == 2)//plate heat exchanger
                sValue = 0;
            else if (pAirTightnessVentilationUnit == 3)//Counter-flow recuperator
                sValue = 1;
            return m_Data.m_Part6_f_v_WUET_Dicht[sValue];
        }

        /// <summary>
        /// Cooling applies only when ptheta_L_m is strictly above ptheta_i; equal temperatures take
        /// the heating entry 8. In the cooling case control 0, 1 and 2 map to 0, 1 and 3, any other
        /// control maps to 2, and pAirVent 1 adds 4. Example: control 2 with pAirVent 1 reads entry
        /// 7. The table needs nine entries.
        /// </summary>
        public float GetDeltaTheta_RV(
                    short pControl,
                    short pAirVent,
                    float ptheta_L_m,
                    float ptheta_i)
        {
            short n = 0;
            if (ptheta_L_m > ptheta_i)//cooling case
            {
                if (pControl == 0)//"Konstant"
                    n = 0;
                else if (pControl == 1)//"Variabel"
                    n = 1;
                else if (pControl == 2)//"Bedarfsgerecht"
                    n = 3;
                else//"Nachtluftkühlung"
                    n = 2;
                if (pAirVent == 1)//mechanical cooling
                    n += 4;
            }
            else//heating case
                n = 8;

            return m_Data.m_Part6_DeltaThetaRV[n];
        }

        /// <summary>
        /// Cooling (ptheta_L_m &gt; ptheta_i) reads a 2D table at [m, n], where m is 0 only for
        /// pAirVent 0 and 1 otherwise, and n comes from the control code split by heat recovery for
        /// codes 2 and 3. Control codes outside 0..5 leave n at 0. Example: control 3 without heat
        /// recovery and pAirVent 1 reads [1, 5]. Heating reads a 1D table at 0 or 1 depending on
        /// pReheating.
        /// </summary>
        public float Get_eta_rv_ce(
                    short pControl,
                    short pAirVent,
                    bool pHeatRecovery,
                    bool pReheating,
                    float ptheta_L_m,
                    float ptheta_i)
        {
            short n = 0;
            short k = 0;
            short m = 0;
            float edh = 1;
            if (ptheta_L_m > ptheta_i)//cooling case
            {
                if (pControl == 0)//"Konstant"
                    n = 0;
                else if (pControl == 1)//"Variabel"
                    n = 1;
                else if (pControl == 2 && pHeatRecovery == true)//"Bedarfsgerecht"
                    n = 2;
                else if (pControl == 2 && pHeatRecovery == false)//"Bedarfsgerecht"
                    n = 3;
                else if (pControl == 3 && pHeatRecovery == true)//"Nachtluftkühlung"
                    n = 4;
                else if (pControl == 3 && pHeatRecovery == false)//"Nachtluftkühlung"
                    n = 5;
                else if (pControl == 4)//"Luftkühlung mit Kühlregister"
                    n = 6;
                else if (pControl == 5)////ungedämmte Rohrleitung
                    n = 7;

                if (pAirVent == 0)//no mechanical cooling
                    m = 0;
                else if (pAirVent == 1)//mechanical cooling
                    m = 1;
                else
                    m = 1;

                edh = m_Data.m_Part6_eta_rv_ce_aboveInternalTemperature[m, n];
            }
            else//heating case
            {
                if (pReheating == false)//recycled
                    k = 0;
                else if (pReheating == true)//not recycled
                    k = 1;
                edh = m_Data.m_Part6_eta_rv_ce_belowInternalTemperature[k];
            }
            return edh;
        }

        /// <summary>
        /// Does not touch m_Data, so it works before the data object is set.
        /// </summary>
        public float Get_P_C_rv()
        {
            //Keine explizite Auswahl nötig: Wert für durchströmten Körper
            //verwenden. Hat auch die gleiche Wirkung für den Fall, dass ein
            //Heiz-/Kühlregister vorhanden ist!
            return 0.1f;
        }

        /// <summary>
        /// The row is 1 only for insulation code 0 and 0 for any other code. Pipe types 0 and 1
        /// split the column by envelope position (outside 0, inside 1), type 2 uses column 2, and
        /// other types fall back to 0. Example: type 1, code 0, inside the envelope reads [1, 1].
        /// </summary>
        public float Get_U_Pipe_rv(
                    short pPipeType,
                    short pPipeInsulation,
                    bool pPipeInsideEnvelope)
        {
            short n = 0;
            short k = 0;

            if (pPipeInsulation != 0)//Rohrleitungsart gedämmt
                n = 0;
            else//Rohrleitungsart ungedämmt
                n = 1;


            if (pPipeType == 0 || pPipeType == 1)//Welch, Stahlblech
            {
                if (pPipeInsideEnvelope == false)
                    k = 0;
                else
                    k = 1;
            }
            else if (pPipeType == 2)
                k = 2;//Gasumspülter Stahlsammelkanal

            return m_Data.m_Part6_U_pipe_rv[n, k];
        }

        /// <summary>
        /// Shares m_Part6_f_ce with Get_f_ce_NH: this method uses columns 0 to 2 by heat pump code
        /// (other codes fall back to 0), and that one uses columns 3 and 4, so the table needs five
        /// columns. The row is 1 for a heated space.
        /// </summary>
        public float Get_f_ce_WP(
                    bool pHeatedSpace,
                    short pHeatPump)
        {
            short n = 0;
            short k = 0;
            if (pHeatedSpace == false)
                n = 0;
            else
                n = 1;

            if (pHeatPump == 0)//Air/Water
                k = 0;
            else if (pHeatPump == 1)//Water/Water
                k = 1;
            else if (pHeatPump == 2)//Brine/Water
                k = 2;

            return m_Data.m_Part6_f_ce[n, k];
        }

        /// <summary>
        /// Same row rule as Get_f_ce_WP; column 3 for electric reheating, otherwise 4.
        /// </summary>
        public float Get_f_ce_NH(
                    bool pHeatedSpace,
                    bool pReheatingElectric)
        {
            short n = 0;
            short k = 0;
            if (pHeatedSpace == false)
                n = 0;
            else
                n = 1;

            if (pReheatingElectric == true)
                k = 3;
            else
                k = 4;

            return m_Data.m_Part6_f_ce[n, k];
        }

        /// <summary>
        /// Row bands by activation temperature: below -12 is 0, -12 up to below -9 is 1, -9 up to
        /// below -6 is 2, and -6 or above is 3. Example: -10 picks row 1. The 12 values are copied
        /// into a new array, so the caller can change the result without altering the table.
        /// </summary>
        public float[] Get_F_Gt_Vorw(float pActivationTemperature)
        {
            short n = 0;
            float[] retVal = new float[12];

            if (pActivationTemperature < -12.0)
                n = 0;
            else if (pActivationTemperature < -9.0)
                n = 1;
            else if (pActivationTemperature < -6.0)
                n = 2;
            else
                n = 3;
            for (short i = 0; i < 12; i++)
                retVal[i] = m_Data.m_Part6_F_Gt_Vorw[n, i];
            return retVal;
        }

        /// <summary>
        /// Row by system type: exhaust central gives 0 (1 with a heat pump) and decentral 2;
        /// supply-and-exhaust central gives 0, 3 with heat recovery or 4 with a heat pump, and
        /// decentral 5; air heating gives 6 or 7, or 0 with neither flag; supply gives 8 or 9; any
        /// other type gives 7. The column is 1 only for pFanType 1. Systems aged 1999 or earlier
        /// get 0.1 added. Example: supply-and-exhaust central with heat recovery, fan 1, age 1995
        /// gives [3, 1] + 0.1.
        /// </summary>
        public float Get_p_el_Vent_rv(
            RVSystem pSystemType,
            bool bDecentral,
            bool pHeatPump,
            bool pHeatRecovery,
            short pFanType,//mechanic cooling or not
            short pSystemAge)
        {
            short n = 0;//System_i_Type_n
            short k = 0;//Ventilation_Type_k

            if (pSystemType == RVSystem.ExhaustVentilationSystem)
            {
                if (bDecentral == false)
                {
                    if (pHeatPump == false)
                        n = 0;
                    else if (pHeatPump == true)
                        n = 1;
                }
                else if (bDecentral == true)
                    n = 2;
            }
            else if (pSystemType == RVSystem.SupplyAndExhaustVentilationSystem)
            {
                if (bDecentral == false)
                {
                    if (pHeatRecovery == false)
                        n = 0;
                    // These ifs run one after another, so when both flags are set the heat pump
                    // check last overwrites n to 4.
                    if (pHeatRecovery == true)
                        n = 3;
                    if (pHeatPump == true)
                        n = 4;
                }
                else if (bDecentral == true)
                    n = 5;
            }
            else if (pSystemType == RVSystem.AirHeatingSystem)
            {
                if (pHeatRecovery == true)
                    n = 6;
                // As above, a heat pump overrides heat recovery here and gives 7.
                if (pHeatPump == true)
                    n = 7;
            }
            else if (pSystemType == RVSystem.SupplySystem)
            {
                if (bDecentral == false)
                    n = 8;
                else
                    n = 9;
            }
            else//circulating air system
                n = 7;
            //Ventilationsart
            if (pFanType == 0)
                k = 0;
            else if (pFanType == 1)
                k = 1;  //Ventilatortyp „E“
            else
                k = 0;
            //nach 1999 --> p_el Wert
            if (pSystemAge > 1999)
                return m_Data.m_Part6_p_el_Vent[n, k];
            else
                return m_Data.m_Part6_p_el_Vent[n, k] + 0.1f;
        }

        /// <summary>
        /// Bands: below 20.5 is 0, 20.5 up to below 21.5 is 1, and 21.5 or above is 2. Example:
        /// 21.0 reads entry 1, and with b14511 the result is that entry plus 0.02.
        /// </summary>
        public float Get_f_T(float pExhaustAirTemperature,
                    bool b14511 = false)
        {
            short n = 0;
            if (pExhaustAirTemperature < 20.5)
                n = 0;
            else if (pExhaustAirTemperature < 21.5)
                n = 1;
            else
                n = 2;
            //0,02 additionaly
            if (b14511)
                return m_Data.m_Part6_f_T[n] + 0.02f;
            else
                return m_Data.m_Part6_f_T[n];
        }

        /// <summary>
        /// Bands: below 37.5 is 0, 37.5 up to below 47.5 is 1, and 47.5 or above is 2. Example: 45
        /// reads entry 1.
        /// </summary>
        public float Get_f_theta(float pCircuitFlowTemperature)
        {
            short n = 0;
            if (pCircuitFlowTemperature < 37.5)
                n = 0;
            else if (pCircuitFlowTemperature < 47.5)
                n = 1;
            else
                n = 2;

            return m_Data.m_Part6_f_theta[n];
        }

        /// <summary>
        /// Ten-unit bands starting at 35: below 35 is 0, each further step of 10 adds one, and 85
        /// or above is 6. Example: 62 falls in [55, 65) and reads entry 3. The table needs seven
        /// entries.
        /// </summary>
        public float Get_f_V(float pRatioVolumeFlow)
        {
            short n = 0;
            if (pRatioVolumeFlow < 35)
                n = 0;
            else if (pRatioVolumeFlow < 45)
                n = 1;
            else if (pRatioVolumeFlow < 55)
                n = 2;
            else if (pRatioVolumeFlow < 65)
                n = 3;
            else if (pRatioVolumeFlow < 75)
                n = 4;
            else if (pRatioVolumeFlow < 85)
                n = 5;
            else
                n = 6;

            return m_Data.m_Part6_f_V[n];
        }

        /// <summary>
        /// No bounds check: an out-of-range bin or month throws IndexOutOfRangeException.
        /// </summary>
        public float Get_t_on_h_max_i(int pBin, int pMonth)
        {
            return m_Data.m_Part6_t_on_h_max_i[pBin, pMonth];
        }

        public float Get_theta_source_i(int pBin)
        {
            return m_Data.m_Part6_theta_source_i[pBin];
        }

        /// <summary>
        /// Unlike the one-argument overload, this one never reads the table: bin 1 gives 4 (2 with
        /// b14511), bin 2 gives 7 (10), and every other bin gives -3 (-7).
        /// </summary>
        public float Get_theta_source_i(int pBin, bool b14511)
        {
            switch (pBin)
            {
                case 1:
                    {
                        if (!b14511)
                            return 4;
                        return 2;
                    }
                case 2:
                    {
                        if (!b14511)
                            return 7;
                        return 10;
                    }
                default:
                    {
                        if (!b14511)
                            return -3;
                        return -7;
                    }
            }
        }

        /// <summary>
        /// The row is 1 when there is a heat exchanger. pBin is the column index itself, with no
        /// offset applied.
        /// </summary>
        public float Get_p_el_h_WP(
                    bool pHeatExchanger,
                    int pBin)//Bin: 1(cooling),2(heating),3(Jahresarbeitszahl)
        {
            short n = 0;
            if (pHeatExchanger == false)
                n = 0;
            else
                n = 1;
            return m_Data.m_Part6_p_el_h_WP[n, pBin];
        }

        /// <summary>
        /// Same row and column rule as Get_p_el_h_WP, read from the epsilon table.
        /// </summary>
        public float Get_epsilon_el_h_WP(
                    bool pHeatExchanger,
                    int pBin)
        {
            short n = 0;
            if (pHeatExchanger == false)
                n = 0;
            else
                n = 1;
            return m_Data.m_Part6_epsilon_el_h_WP[n, pBin];
        }

        public float Get_theta_source_h_WP(
                    int pBin)
        {
            return m_Data.m_Part6_theta_source_h_WP[pBin];
        }

        /// <summary>
        /// Column i is 1 when pbGetSens is true and 0 otherwise. Any pType above 0 returns the
        /// value at the first of the five points, while pType 0 interpolates over five points from
        /// the theta_cw axis at pfFlowTemp. A negative pType throws IndexOutOfRangeException.
        /// </summary>
        public float Get_eta_rc_ce(
                    short pType,
                    float pfFlowTemp,
                    bool pbGetSens)//TRUE for normal values, FALSE for maxvalues
        {
            s20DPoint[] pPoints20 = new s20DPoint[5];

            int i = pbGetSens ? 1 : 0;
            if (pType > 0)
                return m_Data.m_Part6_eta_rc_ce[pType, 0, i];
            for (int k = 0; k < 5; k++)
            {
                pPoints20[k].fx = m_Data.m_Part6_eta_rc_ce_theta_cw[k];
                pPoints20[k].fy = m_Data.m_Part6_eta_rc_ce[pType, k, i];
            }
            return Interpolation.InterpolateNonAequidistantArray(pPoints20, pfFlowTemp);
        }

        /// <summary>
        /// Only the water-cooled type depends on temperature: above 15 gives 1 and 15 or below
        /// gives 0.9. Every other type, and any unknown code, gives 1.
        /// </summary>
        public float Get_eta_rc_d(
                    short pType,
                    float fTemp)
        {
            switch ((CoolingEmissionType)pType)
            {
                case CoolingEmissionType.WaterCooled:
                    if (fTemp > 15f)
                        return 1f;
                    return 0.9f;
                case CoolingEmissionType.AirCooled_passive:
                case CoolingEmissionType.AirCooled_active:
                    return 1f;
                case CoolingEmissionType.Refrigerant_DirectEvaporation:
                    return 1;
                default://CoolingEmissionType.NoSystem
                    return 1;
            }
        }

        /// <summary>
        /// Table cells of -99 or less count as missing. The first pass goes over every heat
        /// temperature except the last and counts the valid cold-temperature cells in each row. The
        /// second pass builds a compact jagged array holding only rows and points that have data.
        /// Example: a row with valid cells at cold indices 0 and 2 becomes a two-point row at fy[0]
        /// and fy[1]. The fixed arrays need at most five heat rows and three cold points.
        /// </summary>
        public float Get_zeta(float pHeatWaterInletTemperature,
                    short pRecooling,
                    float pWaterOutletTemperature,
                    short pRefrigerantMedium)
        {
            // NICHT ZU VERWENDEN
            int iCount = 0;
            int iUsed = 0;
            int iInner = 0;
            int counter2;

            s22DPoint[] points2 = new s22DPoint[5];
            int[] intArray = new int[5];

            for (iCount = 0; iCount < m_Data.m_Part6_zeta_ThetaHeat.Length - 1; iCount++)
            {
                points2[iCount].fx = m_Data.m_Part6_zeta_ThetaHeat[iCount];

                points2[iCount].fy = new s21DPoint[3];
                iInner = 0;
                for (counter2 = 0; counter2 < m_Data.m_Part6_zeta_ThetaCold.Length; counter2++)
                {
                    if (m_Data.m_Part6_zeta[iCount, counter2, pRecooling, pRefrigerantMedium] > -99)
                    {
                        points2[iCount].fy[counter2].fx =
                        m_Data.m_Part6_zeta_ThetaCold[counter2];
                        points2[iCount].fy[counter2].fy =
                            m_Data.m_Part6_zeta[iCount,
                                            counter2,
                                            pRecooling,
                                            pRefrigerantMedium];
                        iInner++;
                    }
                }
                if (iInner > 0)
                    iUsed++;
                intArray[iCount] = iInner;
            }
            // -99 is returned when no row has data, the same sentinel used in the table.
            if (iUsed == 0)
                return -99;
            //Select only those values that do matter.
            s22DPoint[] points22 = new s22DPoint[iUsed];
            iUsed = 0;
            for (iCount = 0; iCount < (m_Data.m_Part6_zeta_ThetaHeat.Length - 1); iCount++)
            {
                if (intArray[iCount] > 0)
                {
                    points22[iUsed].fx = m_Data.m_Part6_zeta_ThetaHeat[iCount];

                    points22[iUsed].fy = new s21DPoint[intArray[iCount]];
                    iInner = 0;
                    for (counter2 = 0; counter2 < m_Data.m_Part6_zeta_ThetaCold.Length; counter2++)
                    {
                        if (m_Data.m_Part6_zeta[iCount, counter2, pRecooling, pRefrigerantMedium] > -99)
                        {
                            points22[iUsed].fy[iInner].fx =
                            m_Data.m_Part6_zeta_ThetaCold[counter2];
                            points22[iUsed].fy[iInner].fy =
                                m_Data.m_Part6_zeta[iCount,
                                                counter2,
                                                pRecooling,
                                                pRefrigerantMedium];
                            iInner++;
                        }
                    }
                    iUsed++;
                }
            }
            // The water outlet temperature is the inner (cold) axis and the heat water inlet
            // temperature is the outer axis of the 2D interpolation.
            return Interpolation.Get_2DInterpolation(
                    pWaterOutletTemperature,
                    pHeatWaterInletTemperature,
                    points22);
        }

        /// <summary>
        /// Fixed constants with no table lookup; codes that match no case give 0.
        /// </summary>
        public float Get_P_el_c_therm(short pType)
        {
            switch ((SystemTypeRVAbsorption)pType)
            {
                case SystemTypeRVAbsorption.H2O_LiBr:
                    return 0.015f;
                case SystemTypeRVAbsorption.NH3_H2O:
                    return 0.04f;
                default://SystemTypeRVAbsorption.H2O_Silikagel_Zeolith
                    return 0.0f;
            }
        }

        /// <summary>
        /// Direct lookup with no code mapping; the caller's codes are the indices themselves.
        /// </summary>
        public float Get_EER_RV(
            short pSystemType,
            short pTempSelection)
        {
            return m_Data.m_Part6_EER[pSystemType, pTempSelection];
        }

        /// <summary>
        /// Direct 3D lookup; arguments are used unchanged as indices.
        /// </summary>
        public float Get_PLVAV_RV(
                    short pSystemType,
                    short pControlType,
                    short pBuildingType)
        {
            return m_Data.m_Part6_PLVAV[pSystemType, pControlType, pBuildingType];
        }

        /// <summary>
        /// Direct 2D lookup with no range check.
        /// </summary>
        public float Get_ff_c_limit_g(
            short pSystem,
            short pBuildingType)
        {
            return m_Data.m_Part6_f_c_limit_g[pSystem, pBuildingType];
        }

        /// <summary>
        /// Direct 2D lookup with no range check.
        /// </summary>
        public float Get_ff_c_limit_ced(
                    short pEmiType,
                    short pBuildingType)
        {
            return m_Data.m_Part6_f_c_limit_ced[pEmiType, pBuildingType];
        }

        /// <summary>
        /// gets H_hs or DH from WP tables
        /// </summary>
        /// <param name="iBin"></param>
        /// <param name="sMonth"></param>
        /// <param name="iWhich">0 for H_hs, 1 for DH_WP</param>
        /// <returns></returns>
        public int Get_H_DH_HP(int iBin, int sMonth, int iWhich)
        {
            // Returns 0 when this table is not loaded, but m_Data itself must still be set.
            if (m_Data.m_Part6_WP_H_DH != null)
                return m_Data.m_Part6_WP_H_DH[iBin, sMonth, iWhich];
            else
                return 0;
        }
        #endregion
    }
}
