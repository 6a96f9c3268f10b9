/*
 * Serves as a lookup layer over one shared DataTablesAndStructures object for heating and
 * hot-water system parameters. SetDataTablesAndStructuresObject must be called before any other
 * member that reads bno, because the constructor leaves that field null. The array properties pass
 * the stored tables straight through in both directions. The Get methods first turn option codes,
 * ages, areas or temperatures into table indices, then either read one cell or pass a few points
 * to the Interpolation helpers. A large group of methods adds up monthly hours or degree-hours
 * from two parallel tables: m_Part5_theta_e_1k holds outside temperatures, and m_Part5_n_theta_1k
 * holds hours indexed by [row, month]. Those methods read columns 0 to 11 as months, and
 * Get_n_year_hours_i reads column 12.
 */
using System;
using System.Linq;
using System.Collections;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.DIN18599MethodParameters.P58HeatingDHWSystems {
    /// <summary>
    /// AutoDual and ComVisible expose every public member to COM clients through a dual interface.
    /// Parameters are therefore plain shorts, floats and arrays rather than enums or generic
    /// collections.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class P58MethodParameters : IP58MethodParameters {
        /// <summary>
        /// The shared table container. It stays null until SetDataTablesAndStructuresObject runs,
        /// so any member that touches it before then throws NullReferenceException.
        /// </summary>
        DataTablesAndStructures bno;

        /// <summary>
        /// Leaves bno unset on purpose. The tables arrive later through
        /// SetDataTablesAndStructuresObject.
        /// </summary>
        public P58MethodParameters() {

        }

        /// <summary>
        /// Stores the reference, so later changes to pData's fields are seen by every getter.
        /// Calling it again swaps all tables at once.
        /// </summary>
        public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData) {
            bno = pData;
        }

        /// <summary>
        /// Getter and setter hand over the array reference itself. A caller that edits the returned
        /// array edits the shared table, unlike Get_f_M_P5, which returns a clone.
        /// </summary>
        public float[] P5Table18_f_M_P5 {
            get { return bno.m_Part5_f_M_P5; }
            set { bno.m_Part5_f_M_P5 = value; }
        }

        /// <summary>
        /// Backs onto m_Part5_f_M_P8, the same field that Get_f_M_P8 clones.
        /// </summary>
        public float[] P8Table10_f_M_P8 {
            get { return bno.m_Part5_f_M_P8; }
            set { bno.m_Part5_f_M_P8 = value; }
        }

        /// <summary>
        /// Holds the s22DPoint grid that Get_f_NA_P5 passes to the 2D interpolation, with slope and
        /// orientation as the two inputs.
        /// </summary>
        public s22DPoint[] P5Table19_f_NA_P5 {
            get { return bno.m_Part5_f_NA_P5; }
            set { bno.m_Part5_f_NA_P5 = value; }
        }

        public s22DPoint[] P5Table20_f_slr {
            get { return bno.m_Part5_f_slr; }
            set { bno.m_Part5_f_slr = value; }
        }

        /// <summary>
        /// Outside temperatures of the hour tables. Row i here pairs with row i of
        /// P5Table24_n_theta_1k. Get_n_theta_x and Get_HDH_theta_x stop at the first row above
        /// their limit, so the rows are expected in ascending order.
        /// </summary>
        public float[] P5Table24_theta_e_1k {
            get { return bno.m_Part5_theta_e_1k; }
            set { bno.m_Part5_theta_e_1k = value; }
        }

        /// <summary>
        /// Hours indexed by [temperature row, column]. Columns 0 to 11 are read as months, and
        /// Get_n_year_hours_i reads column 12, so each row needs at least 13 columns.
        /// </summary>
        public float[,] P5Table24_n_theta_1k {
            get { return bno.m_Part5_n_theta_1k; }
            set { bno.m_Part5_n_theta_1k = value; }
        }

        /// <summary>
        /// Per-bin values read one element at a time by Get_theta_OperatingPoint, Get_theta_upper
        /// and Get_theta_lower, using the same bin index as the two limit arrays.
        /// </summary>
        public float[] P5Table25_P8Table13_OperatingPointClass {
            get { return bno.m_Part5_OperatingPointClass; }
            set { bno.m_Part5_OperatingPointClass = value; }
        }

        public float[] P5Table25_P8Table13_LowerClassLimit {
            get { return bno.m_Part5_LowerClassLimit; }
            set { bno.m_Part5_LowerClassLimit = value; }
        }

        public float[] P5Table25_P8Table13_UpperClassLimit {
            get { return bno.m_Part5_UpperClassLimit; }
            set { bno.m_Part5_UpperClassLimit = value; }
        }

        /// <summary>
        /// Indexed by [bin, month]. Get_t_i_all always sums rows 0 to 3, so the table needs at
        /// least four rows of twelve months.
        /// </summary>
        public float[,] P5Table25_P8Table13_n_theta_Classes {
            get { return bno.m_Part5_n_theta_Classes; }
            set { bno.m_Part5_n_theta_Classes = value; }
        }

        /// <summary>
        /// Get_theta_Brine copies exactly the first 10 points, so fewer than 10 entries makes it
        /// throw. Points beyond 10 are ignored.
        /// </summary>
        public s21DPoint[] P5Table26_P8Table14_theta_Brine_OutsideAir {
            get { return bno.m_Part5_theta_Brine_OutsideAir; }
            set { bno.m_Part5_theta_Brine_OutsideAir = value; }
        }

        public s21DPoint[] P5Table26_P8Table14_theta_GroundWater_OutsideAir {
            get { return bno.m_Part5_theta_GroundWater_OutsideAir; }
            set { bno.m_Part5_theta_GroundWater_OutsideAir = value; }
        }

        /// <summary>
        /// Returned as is by Get_theta_OutsideAir_m, so whatever is set here is what callers of
        /// that method receive and can modify.
        /// </summary>
        public float[] P5Table27_P8Table15_theta_e_Monthly {
            get { return bno.m_Part5_theta_e_Monthly; }
            set { bno.m_Part5_theta_e_Monthly = value; }
        }

        public float[] P5Table27_P8Table15_theta_Brine_Monthly {
            get { return bno.m_Part5_theta_Brine_Monthly; }
            set { bno.m_Part5_theta_Brine_Monthly = value; }
        }

        public float[] P5Table27_P8Table15_theta_Brine_Downhole_Monthly {
            get { return bno.m_Part5_theta_Brine_Downhole_Monthly; }
            set { bno.m_Part5_theta_Brine_Downhole_Monthly = value; }
        }

        public float[] P5Table27_P8Table15_theta_GroundWater_Monthly {
            get { return bno.m_Part5_theta_GroundWater_Monthly; }
            set { bno.m_Part5_theta_GroundWater_Monthly = value; }
        }

        public float[] P5Table37_P8Table21_theta_prim_DS {
            get { return bno.m_Part5_theta_prim_DS; }
            set { bno.m_Part5_theta_prim_DS = value; }
        }

        public float[] P5Table37_P8Table21_D_DS {
            get { return bno.m_Part5_D_DS; }
            set { bno.m_Part5_D_DS = value; }
        }

        /// <summary>
        /// Indexed by [district type, insulation level] in Get_B_DS.
        /// </summary>
        public float[,] P5Table38_P8Table22_B_DS {
            get { return bno.m_Part5_B_DS; }
            set { bno.m_Part5_B_DS = value; }
        }

        /// <summary>
        /// General data read by fixed index: 2 and 3 feed Get_theta_w_m, 4 circulation on, 5
        /// storage, 6 theta_k and 7 deltatheta_z. The array therefore needs at least eight entries.
        /// </summary>
        public float[] P8Table05_GeneralData {
            get { return bno.m_Part5_P8GeneralData; }
            set { bno.m_Part5_P8GeneralData = value; }
        }

        public s22DPoint[] P8Table11_f_NA_P8 {
            get { return bno.m_Part5_f_NA_P8; }
            set { bno.m_Part5_f_NA_P8 = value; }
        }

        /// <summary>
        /// Indexed by [collector type, age class 0..2, property 0..6] in getSolarCollectorProperty.
        /// </summary>
        public float[,,] P8Table12_P8SolarGeneralData {
            get { return bno.m_Part5_P8SolarGeneralData; }
            set { bno.m_Part5_P8SolarGeneralData = value; }
        }

        /// <summary>
        /// Returns 1.10 only for emission type 1. Every other code, including 0 and negative
        /// values, gets 1.33.
        /// </summary>
        public float Get_n(short pEmissionType) {
            if (pEmissionType == 1)
                return 1.10F;
            else
                return 1.33F;

        }

        /// <summary>
        /// The zero check reads the requested index first. A control type outside the table throws
        /// before the fallback to index 6 can apply.
        /// </summary>
        public float Get_eta_C_Radiator(short pControlType) {
            if (bno.m_Part5_eta_C_Radiator[pControlType] == 0)
                //Fallback in case the radiator table does not have a value for the specified control type
                pControlType = 6; //Outside temperature control. All parameter sets should have a value there
            return bno.m_Part5_eta_C_Radiator[pControlType];
        }

        /// <summary>
        /// Builds a fresh array of the same length holding the radiator table's points, then asks
        /// the shared interpolation helper for the value at pTemperatureRise.
        /// </summary>
        public float Get_eta_L1_Radiator(float pTemperatureRise) {
            s21DPoint[] d = new s21DPoint[bno.m_Part5_eta_L1_Radiator.Length];
            for (int i = 0; i < bno.m_Part5_eta_L1_Radiator.Length; i++) {
                d[i] = bno.m_Part5_eta_L1_Radiator[i];
            }
            return Interpolation.InterpolateNonAequidistantArray(d, pTemperatureRise);
        }

        /// <summary>
        /// Same procedure as Get_eta_L1_Radiator, but on the single-pipe table.
        /// Get_DeltaTheta_str1_Radiator repeats both variants behind its bSinglePipe flag.
        /// </summary>
        public float Get_eta_L1_Radiator_SinglePipeSystems(float pTemperatureRise) {
            s21DPoint[] d = new s21DPoint[bno.m_Part5_eta_L1_Radiator_SinglePipeSystems.Length];
            for (int i = 0; i < bno.m_Part5_eta_L1_Radiator_SinglePipeSystems.Length; i++) {
                d[i] = bno.m_Part5_eta_L1_Radiator_SinglePipeSystems[i];
            }
            return Interpolation.InterpolateNonAequidistantArray(d, pTemperatureRise);
        }

        /// <summary>
        /// Direct lookup. No clamping, so an out-of-range circuit position throws.
        /// </summary>
        public float Get_eta_L2_Radiator(short pPositionCircuit) {
            return bno.m_Part5_eta_L2_Radiator[pPositionCircuit];
        }

        /// <summary>
        /// Constant 1.0, whatever the state of the tables.
        /// </summary>
        public float Get_eta_B_Radiator() {
            return 1.0F;
        }

        /// <summary>
        /// Two-dimensional lookup by medium and control type, with no range mapping.
        /// </summary>
        public float Get_eta_C_PanelHeating(short pMediumType, short pControlType) {
            return bno.m_Part5_eta_C_Panel[pMediumType, pControlType];
        }

        public float Get_eta_L_PanelHeating(short pConstructionSystem) {
            return bno.m_Part5_eta_L_Panel[pConstructionSystem];
        }

        public float Get_eta_B1_PanelHeating(short pConstructionSystem) {
            return bno.m_Part5_eta_B1_Panel[pConstructionSystem];
        }

        public float Get_eta_B2_PanelHeating(short pInsulationLevel) {
            return bno.m_Part5_eta_B2_Panel[pInsulationLevel];
        }


        /// <summary>
        /// Three-dimensional lookup. All three codes must lie inside the table's bounds.
        /// </summary>
        public float Get_eta_h_ce_ElectricHeating(short pPositionCircuit, short pElectricType, short pControlType) {
            return bno.m_Part5_eta_h_ce_Electric[pPositionCircuit, pElectricType, pControlType];
        }

        public float Get_eta_h_ce_Air(short pHeaterType, short pControlVariable, short pPerformance) {
            return bno.m_Part5_eta_h_ce_Air[pHeaterType, pControlVariable, pPerformance];
        }


        public float Get_eta_C_HallHeating(short pControlType) {
            return bno.m_Part5_eta_C_Hall[pControlType];
        }

        /// <summary>
        /// Picks the second and third index of the 4D hall table from pAirDistributionType, then
        /// interpolates a seven-point curve over pRoomHeight. Types 0 and 2 keep the caller's
        /// outlet position, and type 3 forces position 0. Types 1 and 4 average the curves at
        /// positions 0 and 1. Example: type 4 sets the second index to 1; if the two curves give
        /// 0.90 and 0.94 at the room height, the result is 0.92.
        /// </summary>
        public float Get_eta_L_HallHeating(short pHallEmissionType, short pAirDistributionType, short pPositionAirOutlet, float pRoomHeight) {
            s21DPoint[] d1 = new s21DPoint[7];
            s21DPoint[] d2 = new s21DPoint[7];

            //Mapping from tabular parameters to config. The tables for different parameters may have different length and we do not want to alter the configudation (number of entries) 
            //because of the connection to user-accessible spreadsheet cells
            short hallEmissionType = 0;
            // Stays 0 for types 1 and 4 and for unknown types, because only cases 0, 2 and 3
            // assign it.
            short airOutletPosition = 0;

            switch (pAirDistributionType) {
                case 0: //ceiling
                    hallEmissionType = 0;
                    airOutletPosition = pPositionAirOutlet;
                    break;
                case 2: //high-induction
                    hallEmissionType = 1;
                    airOutletPosition = pPositionAirOutlet;
                    break;
                case 1: //High temperature air outlet, 1 side
                    hallEmissionType = 0;
                    break;
                case 4: //High temperature air outlet, 2 sides
                    hallEmissionType = 1;
                    break;
                case 3: //free jet flow
                    hallEmissionType = 0;
                    airOutletPosition = 0;
                    break;
                // Unknown distribution types leave both mapped indices at 0. The second switch
                // then falls through to return 0.
                default:
                    break;
            }

            switch (pAirDistributionType) {
                case 0: //ceiling
                case 2: //high-induction
                case 3: //free jet flow
                    //Controls, continue with the trivial case (no piecing together of two tables)
                    for (int i = 0; i < 7; i++) {
                        // Reads the seven points for one curve. The first index comes straight
                        // from pHallEmissionType, the second from the mapping above.
                        d1[i] = bno.m_Part5_eta_L_Hall[pHallEmissionType, hallEmissionType, airOutletPosition, i];
                    }
                    return Interpolation.InterpolateNonAequidistantArray(d1, pRoomHeight);
                case 1: //High temperature air outlet, 1 side
                case 4: //High temperature air outlet, 2 sides
                    //radiantType 1 or 4. These cases differ in what is pieced together as a result of this switch. So here use what they have in common.
                    for (int i = 0; i < 7; i++) {
                        //What we need is an average of the results of a one-sided and a two-sided high induction outlet/generic outlet
                        d1[i] = bno.m_Part5_eta_L_Hall[pHallEmissionType, hallEmissionType, 0, i];
                        d2[i] = bno.m_Part5_eta_L_Hall[pHallEmissionType, hallEmissionType, 1, i];
                    }
                    // Both curves are interpolated at the same room height and weighted equally.
                    return (Interpolation.InterpolateNonAequidistantArray(d1, pRoomHeight) + Interpolation.InterpolateNonAequidistantArray(d2, pRoomHeight)) / 2;
                default:
                    break;                
            }

            // Reached only for distribution types other than 0 to 4. A zero here means no table
            // value was found, not a computed efficiency.
            return 0;
        }

        public float Get_eta_B_HallHeating(short pHallEmissionType, short pFloorHeatingType) {
            return bno.m_Part5_eta_B_Hall[pHallEmissionType, pFloorHeatingType];
        }

        public float Get_P_C(short pActuator) {
            return bno.m_Part5_P_C[pActuator];
        }

        /// <summary>
        /// Codes above 2 are clamped to 2, so 5 reads index 2. Negative codes are not clamped and
        /// throw.
        /// </summary>
        public float Get_P_V(short pFanSystem) {
            if (pFanSystem > 2)
                pFanSystem = 2;
            return bno.m_Part5_P_V[pFanSystem];
        }
        /// <summary>
        /// Radiant type 2 reads index 0. Type 1 reads index 1 below 50 kW and index 2 otherwise.
        /// Any other radiant type keeps the initial 0, the same as type 2.
        /// </summary>
        public float Get_P_h_aux_HallRadiant(short pRadiantType, bool pPowerLess50kW) {
            short pM = 0;
            if (pRadiantType == 2)
                pM = 0;
            else if (pRadiantType == 1 && pPowerLess50kW == true)
                pM = 1;
            else if (pRadiantType == 1 && pPowerLess50kW == false)
                pM = 2;
            return bno.m_Part5_P_h_aux_HallRadiant[pM];
        }

        public float Get_P_h_aux_HallAir(short pBurnerType) {
            return bno.m_Part5_P_h_aux_HallAir[pBurnerType];
        }

        /// <summary>
        /// Index 0 is type 0 up to 8 m, 1 is type 0 above 8 m, 2 is type 1 up to 8 m, and 3 is type
        /// 1 above 8 m. Exactly 8.0 counts as the lower band. Other indirect types fall back to
        /// index 0.
        /// </summary>
        public float Get_P_h_ce_aux_HallAir(short pIndirectAirType, float pRoomHeight) {
            short pM = 0;
            if (pIndirectAirType == 0 && pRoomHeight <= 8.0)
                pM = 0;
            else if (pIndirectAirType == 0 && pRoomHeight > 8.0)
                pM = 1;
            else if (pIndirectAirType == 1 && pRoomHeight <= 8.0)
                pM = 2;
            else if (pIndirectAirType == 1 && pRoomHeight > 8.0)
                pM = 3;

            return bno.m_Part5_P_h_ce_aux_HallAir[pM];
        }

        /// <summary>
        /// Insulation codes 0 to 2 map to themselves, and any other code reads column 0. Pipe type
        /// 0 also forces the running index to 0, so every running option of that pipe type reads
        /// the same row.
        /// </summary>
        public float Get_U_Pipe_Insulated(short pPipeType, short pPipeRunning, short pPipeInsulation) {
            short pmInsulation = 0;
            switch (pPipeInsulation) {
                case 0:
                    pmInsulation = 0;
                    break;
                case 1:
                    pmInsulation = 1;
                    break;
                case 2:
                    pmInsulation = 2;
                    break;
            }
            if (pPipeType == 0) {
                pPipeRunning = 0;
            }
            return bno.m_Part5_U_Pipe_Insulated[pPipeType, pPipeRunning, pmInsulation];
        }

        /// <summary>
        /// Area bands: 200 or less reads index 0, above 200 up to 500 reads 1, and above 500 reads
        /// 2. Example: 350 reads index 1. A NaN area fails every comparison and stays at index 0.
        /// </summary>
        public float Get_U_Pipe_UnIsulated(float pA_NGF) {
            short pm = 0;
            if (pA_NGF <= 200.0F)
                pm = 0;
            else if (pA_NGF > 200.0F && pA_NGF <= 500.0F)
                pm = 1;
            else if (pA_NGF > 500.0F)
                pm = 2;

            return bno.m_Part5_U_Pipe_UnIsulated[pm];
        }

        /// <summary>
        /// Insulation codes 4, 5 and 6 map to indices 0, 1 and 2. Any other code reads index 0, the
        /// same as 4.
        /// </summary>
        public float Get_U_Pipe_OuterWall(short pPipeInsulation) {
            short pm = 0;
            switch (pPipeInsulation) {
                case 4:
                    pm = 0;
                    break;
                case 5:
                    pm = 1;
                    break;
                case 6:
                    pm = 2;
                    break;
            }

            return bno.m_Part5_U_Pipe_OuterWall[pm];
        }

        /// <summary>
        /// Same 4/5/6 to 0/1/2 mapping as Get_U_Pipe_OuterWall, applied to the separate
        /// usable-space table.
        /// </summary>
        public float Get_U_Pipe_OuterWall_Usable(short pPipeInsulation) {
            short pm = 0;
            switch (pPipeInsulation) {
                case 4:
                    pm = 0;
                    break;
                case 5:
                    pm = 1;
                    break;
                case 6:
                    pm = 2;
                    break;
            }

            return bno.m_Part5_U_Pipe_OuterWall_Usable[pm];
        }

        /// <summary>
        /// m_Part5_C_P_P5 has two columns per pump control: column 0 is read here and column 1 by
        /// Get_C_P2_P5. The P8 pair below works the same way on its own table.
        /// </summary>
        public float Get_C_P1_P5(short pPumpControl) {
            return bno.m_Part5_C_P_P5[pPumpControl, 0];
        }

        public float Get_C_P2_P5(short pPumpControl) {
            return bno.m_Part5_C_P_P5[pPumpControl, 1];
        }

        public float Get_C_P1_P8(short pPumpControl) {
            return bno.m_Part5_C_P_P8[pPumpControl, 0];
        }

        public float Get_C_P2_P8(short pPumpControl) {
            return bno.m_Part5_C_P_P8[pPumpControl, 1];
        }

        /// <summary>
        /// Computes theta_w_empty times pU raised to a, with both values taken from the general
        /// data table. A non-positive pU returns before Pow, so Pow never receives a zero or
        /// negative base from this method.
        /// </summary>
        public float Get_theta_w_m(float pU) {
            float theta_w_empty = 0.0F;
            float a = 0.0F;

            //Fetch parameters from tabular structure.
            short SetIndex = 2;
            theta_w_empty = bno.m_Part5_P8GeneralData[SetIndex];
            SetIndex = 3;
            a = bno.m_Part5_P8GeneralData[SetIndex];
            if (pU <= 0) {
                return 50.0F; //This is the regulated distributed system temperature. If the building has no volume we apply this. 
            }
            // The float cast narrows the double result of Math.Pow. Very large or very small pU
            // values can still give extreme results, because nothing clamps them.
            return theta_w_empty * (float)System.Math.Pow(pU, a);
        }

        public float Get_theta_w_m_decentral(float pU) {
            float theta_w_empty = 0.0F;
            float a = 0.0F;

            //Fetch parameters from for 18599-2018 p. 64/65
            theta_w_empty = 20.0f;
            // Fixed constants instead of the general data table. Example: pU = 100 gives 20 ×
            // 100^−0.2 = 20 × 0.398 ≈ 7.96.
            a = -0.2f;

            if (pU <= 0) {
                return 50.0F; //This is the regulated distributed system temperature. If the building has no volume we apply this. 
            }
            return theta_w_empty * (float)System.Math.Pow(pU, a);
        }

        /// <summary>
        /// Same result as Get_theta_w_m, including the 50 returned for a non-positive pU.
        /// </summary>
        public float Get_theta_w_m_circOff(float pU) {
            //Since this is calculated in P8 6.2.1.1 (water heater systems) we can just make a shortcut to that method
            return Get_theta_w_m(pU);
        }

        public float Get_theta_w_m_circOn() {
            short SetIndex = 4;
            return bno.m_Part5_P8GeneralData[SetIndex];
        }

        public float Get_theta_w_m_storage() {
            short SetIndex = 5;
            return bno.m_Part5_P8GeneralData[SetIndex];
        }
        
        public float Get_theta_w_m_storage_2018(bool bCirculation) {
            short SetIndex = 5;
            // Without circulation the stored storage temperature is lowered by 5. Example: a table
            // value of 60 yields 60 with circulation and 55 without.
            float corr = bCirculation ? 0f : -5f; // in 2018,60 degC with and 55degC circ off transmission of p58 exec.
            return bno.m_Part5_P8GeneralData[SetIndex] + corr;
        }

        public float Get_theta_k() {
            short SetIndex = 6;
            return bno.m_Part5_P8GeneralData[SetIndex];
        }

        public float Get_deltatheta_z() {
            short SetIndex = 7;
            return bno.m_Part5_P8GeneralData[SetIndex];
        }

        /// <summary>
        /// Direct lookup by decentral type. There is no range mapping here, unlike the pipe U-value
        /// getters.
        /// </summary>
        public float Get_L_decentral(short pDHWDecentralType) {
            return bno.m_Part5_L_decentral[pDHWDecentralType];
        }

        /// <summary>
        /// Code 0 returns 1. Code 1 and every other code, including negatives, return 15. The int
        /// result is widened to float on return.
        /// </summary>
        public float Get_deltap_App(short pDHWSystemType) { //The method could be modified to take in all the info mentioned in P8 K.4 
            //We have no more flexibility in the ranges of options available however
            int returnX = 1;
            switch (pDHWSystemType) {
                case 0:
                    returnX = 1;


                    break;
                case 1:
                    returnX = 15; //remote controlled tap fittings
                    break;
                default:
                    returnX = 15;
                    break;
            }
            return returnX;
            
        }

        /// <summary>
        /// The first three collector properties depend on the age class. The IAM, c, slope and
        /// orientation getters pass age 0, which getSolarCollectorProperty places in the oldest
        /// class, index 2.
        /// </summary>
        public float Get_eta_0(short pCollectorType, int pGeneratorAge) {
            int pSet = 0; //common for both storage and dw collectors
            return getSolarCollectorProperty(pCollectorType, pGeneratorAge, pSet);
        }

        public float Get_k_1(short pCollectorType, int pGeneratorAge) {
            int pSet = 1;
            return getSolarCollectorProperty(pCollectorType, pGeneratorAge, pSet);
        }

        public float Get_k_2(short pCollectorType, int pGeneratorAge) {
            int pSet = 2;
            return getSolarCollectorProperty(pCollectorType, pGeneratorAge, pSet);
        }

        /// <summary>
        /// Age 0 is below 1990, so this always reads age class 2 of the collector's row.
        /// </summary>
        public float Get_IAM_50(short pCollectorType) {
            int pSet = 3;
            return getSolarCollectorProperty(pCollectorType, 0, pSet);
        }

        public float Get_c(short pCollectorType) {
            int pSet = 4;
            return getSolarCollectorProperty(pCollectorType, 0, pSet);
        }

        /// <summary>
        /// Uses collector type 0 and age 0, so slope comes from cell [0, 2, 5] whatever collector
        /// is configured. Get_Orientation reads [0, 2, 6] the same way.
        /// </summary>
        public float Get_Slope() {
            int pSet = 5;
            return getSolarCollectorProperty(0, 0, pSet);
        }

        public float Get_Orientation() {
            int pSet = 6;
            return getSolarCollectorProperty(0, 0, pSet);
        }

        /// <summary>
        /// Age classes: after 1998 reads 0, 1990 to 1998 inclusive reads 1, and before 1990 reads
        /// 2. Example: 1995 reads class 1.
        /// </summary>
        float getSolarCollectorProperty(short pCollectorType, int pGeneratorAge, int pSet) {
            int pm = 0;
            if (pGeneratorAge > 1998) pm = 0;
            else if (pGeneratorAge <= 1998 && pGeneratorAge >= 1990) pm = 1;
            else if (pGeneratorAge < 1990) pm = 2;

            return bno.m_Part5_P8SolarGeneralData[pCollectorType, pm, pSet];
        }

        /// <summary>
        /// Returns a clone, so a caller can change the monthly factors without altering the shared
        /// table. Cloning a null table throws.
        /// </summary>
        public float[] Get_f_M_P5() {
            return (float[])bno.m_Part5_f_M_P5.Clone();
        }

        public float[] Get_f_M_P8() {
            return (float[])bno.m_Part5_f_M_P8.Clone();
        }

        /// <summary>
        /// The 2D helper receives the live table reference, with no copy made beforehand.
        /// </summary>
        public float Get_f_NA_P5(float pSlope, float pOrientation) {
            return Interpolation.Get_2DInterpolation(pSlope, pOrientation, bno.m_Part5_f_NA_P5);
        }

        public float Get_f_NA_P8(float pSlope, float pOrientation) {
            return Interpolation.Get_2DInterpolation(pSlope, pOrientation, bno.m_Part5_f_NA_P8);
        }

        /// <summary>
        /// Same 2D interpolation, with the slr value and pf_K_w as the two coordinates into
        /// m_Part5_f_slr.
        /// </summary>
        public float Get_f_slr(float pslr, float pf_K_w) {
            return Interpolation.Get_2DInterpolation(pslr, pf_K_w, bno.m_Part5_f_slr);
        }

        public float Get_f_h_T(float ptheta_h, float pslr) {
            return Interpolation.Get_2DInterpolation(ptheta_h, pslr, bno.m_Part5_f_h_T);
        }

        public float Get_theta_g_test_100(short pBoilerType) {
            return bno.m_Part5_theta_g_test_100[pBoilerType];
        }

        public float Get_theta_g_test_pl(short pBoilerType) {
            return bno.m_Part5_theta_g_test_pl[pBoilerType];
        }

        /// <summary>
        /// Only boiler types 4 and 7 can read column 1, and only when the gas flag is false and the
        /// liquid flag is true. The gas flag wins when both are set, and all other boiler types
        /// read column 0.
        /// </summary>
        public float Get_Factor_G(short pBoilerType, bool pCondensingBoilerLiquid, bool pCondensingBoilerGas) {
            short pm = 0;
            if (pBoilerType == 4 || pBoilerType == 7) {
                if (pCondensingBoilerGas == true)
                    pm = 0;
                else if (pCondensingBoilerLiquid == true)
                    pm = 1;
                else
                    pm = 0;
            }

            return bno.m_Part5_Factor_G[pBoilerType, pm];
        }

        /// <summary>
        /// Uses the same column choice as Get_Factor_G, applied to the H factor table.
        /// </summary>
        public float Get_Factor_H(short pBoilerType, bool pCondensingBoilerLiquid, bool pCondensingBoilerGas) {
            short pm = 0;
            if (pBoilerType == 4 || pBoilerType == 7) {
                if (pCondensingBoilerGas == true)
                    pm = 0;
                else if (pCondensingBoilerLiquid == true)
                    pm = 1;
                else
                    pm = 0;
            }
            return bno.m_Part5_Factor_H[pBoilerType, pm];
        }

        /// <summary>
        /// Boiler types 0 and 1 ignore the additional type and always read sub-type 0. The four age
        /// boundaries for quantity id are gathered, and Get_Result_OutOfPoints returns the value of
        /// the first boundary not below pGeneratorAge.
        /// </summary>
        float Get_eta_k_Standard(int id, short pBoilerType, short pBoilerTypeAdditional, int pGeneratorAge) {
            s21DPoint[] dPointBoundaries = new s21DPoint[4];

            if (pBoilerType == 0 || pBoilerType == 1)
                pBoilerTypeAdditional = 0;

            for (short i = 0; i < 4; i++) {
                dPointBoundaries[i] = bno.m_Part5_BoilerStandardBoundary[pBoilerType, pBoilerTypeAdditional, i, id];
            }

            // Returns 0 when the age lies above every stored boundary.
            return Get_Result_OutOfPoints(dPointBoundaries, pGeneratorAge);
        }

        /// <summary>
        /// The eight public wrappers from here to Get_q_St_L differ only in id, which runs from 0
        /// to 7 and selects the last index of m_Part5_BoilerStandardBoundary.
        /// </summary>
        public float Get_eta_k_100_A(short pBoilerType, short pBoilerTypeAdditional, int pGeneratorAge) {
            int id = 0;
            return Get_eta_k_Standard(id, pBoilerType, pBoilerTypeAdditional, pGeneratorAge);
        }

        public float Get_eta_k_100_B(short pBoilerType, short pBoilerTypeAdditional, int pGeneratorAge) {
            int id = 1;
            return Get_eta_k_Standard(id, pBoilerType, pBoilerTypeAdditional, pGeneratorAge);
        }

        public float Get_eta_k_pl_C(short pBoilerType, short pBoilerTypeAdditional, int pGeneratorAge) {
            int id = 2;
            return Get_eta_k_Standard(id, pBoilerType, pBoilerTypeAdditional, pGeneratorAge);
        }

        public float Get_eta_k_pl_D(short pBoilerType, short pBoilerTypeAdditional, int pGeneratorAge) {
            int id = 3;
            return Get_eta_k_Standard(id, pBoilerType, pBoilerTypeAdditional, pGeneratorAge);
        }

        public float Get_q_B_70_E(short pBoilerType, short pBoilerTypeAdditional, int pGeneratorAge) {
            int id = 4;
            return Get_eta_k_Standard(id, pBoilerType, pBoilerTypeAdditional, pGeneratorAge);
        }

        public float Get_q_B_70_F(short pBoilerType, short pBoilerTypeAdditional, int pGeneratorAge) {
            int id = 5;
            return Get_eta_k_Standard(id, pBoilerType, pBoilerTypeAdditional, pGeneratorAge);
        }

        public float Get_q_St_K(short pBoilerType, short pBoilerTypeAdditional, int pGeneratorAge) {
            int id = 6;
            return Get_eta_k_Standard(id, pBoilerType, pBoilerTypeAdditional, pGeneratorAge);
        }

        public float Get_q_St_L(short pBoilerType, short pBoilerTypeAdditional, int pGeneratorAge) {
            int id = 7;
            return Get_eta_k_Standard(id, pBoilerType, pBoilerTypeAdditional, pGeneratorAge);
        }

        /// <summary>
        /// Output class 0 reads 0 and class 1 reads 1. Every other value, including negatives,
        /// reads 2.
        /// </summary>
        public float Get_f_HallHeating(short pNominalHeatOutput) {
            short pm = 0;
            if (pNominalHeatOutput == 0)
                pm = 0;
            else if (pNominalHeatOutput == 1)
                pm = 1;
            else
                pm = 2;

            return bno.m_Part5_f_HallHeating[pm];
        }

        /// <summary>
        /// Direct lookup by district type, indexing the same array exposed by
        /// P5Table37_P8Table21_theta_prim_DS.
        /// </summary>
        public float Get_theta_prim_DS(short pDistrictType) {
            return bno.m_Part5_theta_prim_DS[pDistrictType];
        }

        public float Get_D_DS(short pDistrictType) {
            return bno.m_Part5_D_DS[pDistrictType];
        }

        public float Get_B_DS(short pDistrictType, short pInsulationLevel) {
            return bno.m_Part5_B_DS[pDistrictType, pInsulationLevel];
        }

        /// <summary>
        /// The factor rises with pump management level: 1.0, 1.03 and 1.06. Unknown codes are
        /// treated like code 0.
        /// </summary>
        public float Get_f_g_PM(short pPumpmanagement) {
            switch (pPumpmanagement) {
                case 0://keine
                    return 1.0f;
                case 1://Stufenschalten
                    return 1.03f;
                case 2://stetig regelbar
                    return 1.06f;
                default:
                    return 1.0f;

            }
        }

        /// <summary>
        /// The factor falls with control level: 1.0, 0.75 and 0.45. Unknown codes get the same 1.0
        /// as code 0.
        /// </summary>
        public float Get_f_d_PM(short pPumpmanagement) {
            switch (pPumpmanagement) {
                case 0://Fest
                    return 1.0f;
                case 1://Stufenschalten
                    return 0.75f;
                case 2://stetig regelbar
                    return 0.45f;
                default:
                    return 1.0f;

            }
        }

        /// <summary>
        /// Sums the monthly hours of every row whose temperature is at or below ptheta_x. Example:
        /// rows −2, −1, 0 and 1 with ptheta_x 0 add rows −2, −1 and 0, then stop at 1.
        /// </summary>
        public float[] Get_n_theta_x(float ptheta_x, float ptheta_t) {
            //ptheta_x: Outside temperature considered for DT calculation for $theta_x hours below given outside temperature
            //ptheta_t: Reference ("balance") temperature
            float[] tReturn = new float[12]; //Monthly values

            if (ptheta_x > ptheta_t) {
                return tReturn; //result 0; no DT when e_ext > Balance pt.
            }

            for (int iSet = 0; iSet < bno.m_Part5_theta_e_1k.Length; iSet++) {
                if (bno.m_Part5_theta_e_1k[iSet] <= ptheta_x) {
                    for (int i = 0; i < 12; i++) {
                        tReturn[i] += bno.m_Part5_n_theta_1k[iSet, i];
                    }
                } else {
                    // Relies on ascending row order. An unsorted table would silently drop colder
                    // rows that appear after a warmer one.
                    break; //terminate loop since data is ordered by outside temperature and we do not want to add any more results from here on out
                }
            }

            return tReturn;
        }



        /// <summary>
        /// Returns the monthly hours of rows whose temperature equals theta_x exactly. With no
        /// match, all twelve months stay 0. The loop has no break, so duplicate temperatures are
        /// summed.
        /// </summary>
        public float[] Get_HP2018_H(float theta_x) {
            //Tn equ. 59
           
            float[] tReturn = new float[12]; //Monthly values

           

            //Then aggregate up the number of hours from 1k tables
            for (int iSet = 0; iSet < bno.m_Part5_theta_e_1k.Length; iSet++) {
                // Exact float equality only matches when theta_x has the same stored value as a
                // table row. The bin methods below step theta_x by whole degrees from their lower
                // bound.
                if (bno.m_Part5_theta_e_1k[iSet] == theta_x) { //--> Tn (#, exactly) 2018, note change from LE...GE (equ. 59 c)
                    for (int i = 0; i < 12; i++) {
                        tReturn[i] += bno.m_Part5_n_theta_1k[iSet, i];
                    }
                }

            }
            return tReturn;
        }

        /// <summary>
        /// Multiplies the hours at theta_x by (theta_i − theta_x), halving when theta_x equals
        /// theta_t and zeroing when it lies above. Example: 10 h at −5 °C with theta_i 20 gives
        /// 250. With theta_x = theta_t = 15, the same 10 h give 10 × 5 / 2 = 25.
        /// </summary>
        public float[] Get_HP2018_DH(float theta_x, float theta_t, float theta_i = 20F) {

            //ptheta_x: Outside temperature considered for DT calculation for $theta_x hours below given outside temperature
            //ptheta_t: Reference ("balance") temperature
            //ptheta_i: inner ("room") temperature

            //DhG in 18599-2018 equ. 57 

            float[] tReturn = Get_HP2018_H(theta_x);

            for (int i = 0; i < 12; i++) {
                // equ. 58
                if (theta_x > theta_t) {
                    // Once zeroed, the month stays 0, because the multiplication in the else
                    // branch that follows keeps a zero.
                    tReturn[i] = 0.0f;
                }
                // equ. 59
                if (theta_x == theta_t) {
                    tReturn[i] = tReturn[i] * (theta_i - theta_x) / 2;
                } else {
                    tReturn[i] = tReturn[i] * (theta_i - theta_x);
                }
            }

            return tReturn;
        }

        /// <summary>
        /// Adds Get_HP2018_DH for every row at or below theta_x, always with the default room
        /// temperature of 20. There is no early break, so row order does not matter. Each row
        /// triggers a full rescan inside Get_HP2018_H, so the work grows with the square of the row
        /// count.
        /// </summary>
        public float[] Get_HP2018_HDH(float theta_x, float theta_t) {
            //Builds on various, result of what's previously been stated.
            float[] tReturn = new float[12]; //Monthly values

            //Then aggregate up the number of hours from 1k tables
            for (int iSet = 0; iSet < bno.m_Part5_theta_e_1k.Length; iSet++) {
                if (bno.m_Part5_theta_e_1k[iSet] <= theta_x) { //LE equ. 56 ...

                    // The row's own temperature becomes theta_x for the inner call. Only rows
                    // equal to that temperature contribute hours there.
                    float[] t2 = Get_HP2018_DH(bno.m_Part5_theta_e_1k[iSet], theta_t);

                    for (int i = 0; i < 12; i++) {
                        tReturn[i] += t2[i];
                    }
                }
            }
            //end LE equ 56

            return tReturn;
        }

        /// <summary>
        /// Counts full hours at each whole degree strictly between theta_uG and theta_oG. It then
        /// adds the hours at theta_uG divided by m and at theta_oG divided by n. Example: uG −5, oG
        /// 0, m = n = 2 counts −4 to −1 fully and half of −5 and 0.
        /// </summary>
        public float[] Get_HP2018_Hbin(float theta_uG, float theta_oG, float theta_HG, float m, float n) {
            float[] tReturn = new float[12]; //Monthly values
            //Hbin in 18599-2018

            float theta_o = theta_uG + 1;
            float m_ = m;
            float n_ = n;
            // A heating limit below the upper bound replaces that bound and fixes its divisor at
            // 2. Example: HG −2 with uG −5 counts −4 and −3 fully and −2 at half.
            if (theta_HG < theta_oG) {
                theta_oG = theta_HG;
                n_ = 2;
            }

            //first from intermediate intervals
            for (; theta_o < theta_oG; theta_o++) {

                float[] t1 = Get_HP2018_H(theta_o);

                for (short i = 0; i < 12; i++) {
                    tReturn[i] += t1[i]; //Intervals
                }


            }

            float[] t3, t5;
            //then from the edges - the lower bound and the tk or upper bound
            t3 = Get_HP2018_H(theta_oG);
            t5 = Get_HP2018_H(theta_uG);
            //Modified, changed to balance division.
            for (short i = 0; i < 12; i++) {
                // An m or n of 0 makes the float division give infinity or NaN rather than
                // throwing.
                tReturn[i] += ((t5[i] / (m_)) + (t3[i] / n_)); //Boundaries

            }


            return tReturn;
        }

        /// <summary>
        /// Sums degree-hours over a bin using theta_HG as the balance temperature for every point.
        /// When ftheta_TK is at or above theta_HG, it returns twelve zeros without reading the
        /// tables.
        /// </summary>
        public float[] Get_HP2018_DHbin(float theta_uG, float theta_oG, float theta_HG, float ftheta_TK, float m, float n) {
            float[] tReturn = new float[12]; //Monthly values
            //DHbin in 18599

            if (ftheta_TK >= theta_HG) {
                return tReturn; // 0
                //No heating
            }

            //first from intermediate intervals
            for (float theta_x = theta_uG + 1; theta_x < theta_oG; theta_x++) {
                float[] t1 = Get_HP2018_DH(theta_x, theta_HG);
                for (short i = 0; i < 12; i++) {
                    tReturn[i] += t1[i]; //Intervals

                }
            }
            //then from the edges - the lower bound and the tk or upper bound
            float[] t3, t5;
            
            t3 = Get_HP2018_DH(theta_oG, theta_HG);
            t5 = Get_HP2018_DH(theta_uG, theta_HG);
            //Modified, changed to balance division.
            for (short i = 0; i < 12; i++) {
                // Same weighting as in Get_HP2018_Hbin: the lower edge counts 1/m of its
                // degree-hours and the upper edge 1/n.
                tReturn[i] += ((t5[i] / (m)) + (t3[i] / n)); //Boundaries

            }
            return tReturn;
        }

        /// <summary>
        /// Sums all rows at or below theta_x, scanning the whole table with no early break, unlike
        /// Get_n_theta_x.
        /// </summary>
        public float[] Get_HP2018_HH(float theta_x) {
            //T_m(theta_G)
            float[] tReturn = new float[12]; //result
            //Then aggregate up the number of hours from 1k tables
            for (int iSet = 0; iSet < bno.m_Part5_theta_e_1k.Length; iSet++) {
                if (bno.m_Part5_theta_e_1k[iSet] <= theta_x) { //Still LE from here, equ. 63
                    for (int i = 0; i < 12; i++) {
                        tReturn[i] += bno.m_Part5_n_theta_1k[iSet, i];
                    }
                }
            }
            return tReturn;
        }

        /// <summary>
        /// Rows strictly below theta_HG count fully. A row exactly at theta_HG counts half.
        /// Example: theta_HG 10 with 8 h at 10 °C adds 4.
        /// </summary>
        public float[] Get_HP2018_HHTk(float theta_HG) {

            float[] tReturn = new float[12]; //result
            //Then aggregate up the number of hours from 1k tables
            for (int iSet = 0; iSet < bno.m_Part5_theta_e_1k.Length; iSet++) {
                //formula 64, 2018
                if (bno.m_Part5_theta_e_1k[iSet] < theta_HG) {
                    for (int i = 0; i < 12; i++) {
                        tReturn[i] += bno.m_Part5_n_theta_1k[iSet, i];
                    }
                }
                if (bno.m_Part5_theta_e_1k[iSet] == theta_HG) {
                    for (int i = 0; i < 12; i++) {
                        tReturn[i] += bno.m_Part5_n_theta_1k[iSet, i] / 2;
                    }
                }
            }

            return tReturn;
        }

        /// <summary>
        /// Sums rows with temperature in (lower, upper], and the first bin also includes lower.
        /// Example: lower −3, upper 0 counts −3 to 0 for the first bin and −2 to 0 otherwise. Equal
        /// bounds are allowed and only match for the first bin.
        /// </summary>
        public float[] Get_n_hours_i(float ptheta_lower, float ptheta_upper, bool pFirstBin) {
            float[] tReturn = new float[12];
            if (ptheta_lower > ptheta_upper) {
                return tReturn; //result 0
            }

            for (int iSet = 0; iSet < bno.m_Part5_theta_e_1k.Length; iSet++) {
                if (pFirstBin && (ptheta_lower <= bno.m_Part5_theta_e_1k[iSet] && bno.m_Part5_theta_e_1k[iSet] <= ptheta_upper)
                    || !pFirstBin && (ptheta_lower < bno.m_Part5_theta_e_1k[iSet] && bno.m_Part5_theta_e_1k[iSet] <= ptheta_upper)) {
                    for (int i = 0; i < 12; i++) {
                        tReturn[i] += bno.m_Part5_n_theta_1k[iSet, i];
                    }
                }
            }

            return tReturn;
        }

        /// <summary>
        /// Rows strictly inside the bounds count fully. Each edge row counts half unless its flag
        /// says it is the outer edge of the first or last bin. Equal or reversed bounds return
        /// zeros.
        /// </summary>
        public float[] Get_n_hours_i_2011(float ptheta_lower, float ptheta_upper, bool pFirstBin, bool pLastBin) {
            float[] tReturn = new float[12];
            if (ptheta_lower >= ptheta_upper)
                return tReturn; //result 0

            for (int i = 0; i < bno.m_Part5_theta_e_1k.Length; i++) {
                float k = bno.m_Part5_theta_e_1k[i];
                float weight = 0;
                if (k > ptheta_lower && k < ptheta_upper)
                    weight = 1;
                if (k == ptheta_lower) {
                    if (pFirstBin)
                        weight = 1;
                    else
                        weight = 0.5F;
                }
                if (k == ptheta_upper) {
                    if (pLastBin)
                        weight = 1;
                    else
                        weight = 0.5F;
                }
                for (int j = 0; j < 12; j++) {
                    // Each weighted value is rounded to a whole hour with Math.Round's default
                    // round-half-to-even rule. Example: 5 h × 0.5 = 2.5 becomes 2, while 7 h × 0.5
                    // = 3.5 becomes 4.
                    tReturn[j] += (float)System.Math.Round(bno.m_Part5_n_theta_1k[i, j] * weight, 0);
                }
            }

            return tReturn;
        }

        /// <summary>
        /// Returns yearly hours from column 12, slotted by whole-degree temperature relative to the
        /// lower bound. The casts truncate toward zero, so −3.7 becomes −3. Reversed bounds
        /// collapse to a single-slot array at iUpper.
        /// </summary>
        public float[] Get_n_year_hours_i(float ptheta_lower, float ptheta_upper) {
            int iLower = (int)ptheta_lower;
            int iUpper = (int)ptheta_upper;
            if (iLower > iUpper) {
                iLower = iUpper;
            }
            float[] tReturn = new float[iUpper - iLower + 1];

            for (int iSet = 0; iSet < bno.m_Part5_theta_e_1k.Length; iSet++) {
                int iKey = (int)bno.m_Part5_theta_e_1k[iSet];
                // Only keys from iLower up to but not including iUpper are placed. Assignment
                // rather than addition means a later row with the same truncated key replaces an
                // earlier one.
                if (iKey >= iLower && iKey < iUpper)
                    tReturn[iKey - iLower] = bno.m_Part5_n_theta_1k[iSet, 12]; // hours for year
            }

            return tReturn;
        }

        /// <summary>
        /// Degree-hours weighted by (room temperature − row temperature) for every row up to
        /// ptheta_x. A ptheta_x above the balance temperature is first clamped to it, so warmer
        /// hours never count.
        /// </summary>
        public float[] Get_HDH_theta_x(float ptheta_x, float ptheta_t, float ptheta_i) {
            //ptheta_x: Outside temperature considered for DT calculation for $theta_x hours below given outside temperature
            //ptheta_t: Reference ("balance") temperature
            //ptheta_i: inner ("room") temperature
            float[] tReturn = new float[12]; //Monthly values

            if (ptheta_x > ptheta_t) {
                ptheta_x = ptheta_t;
            }

            for (int iSet = 0; iSet < bno.m_Part5_theta_e_1k.Length; iSet++) {
                if (bno.m_Part5_theta_e_1k[iSet] <= ptheta_x) {
                    for (int i = 0; i < 12; i++) {
                        tReturn[i] += bno.m_Part5_n_theta_1k[iSet, i] * (ptheta_i - bno.m_Part5_theta_e_1k[iSet]);
                    }
                } else {
                    // Relies on ascending row order, just like Get_n_theta_x.
                    break; //terminate loop since data is ordered by outside temperature and we do not want to add any more results from here on out
                }
            }

            return tReturn;
        }

        /// <summary>
        /// Rows below ptheta_x count fully, and the row exactly at ptheta_x counts half unless
        /// bLastBin is set. Clamping to ptheta_t also forces full weight for that row. Example: 6 h
        /// at 5 °C with room 20 and half weight gives 45.
        /// </summary>
        public float[] Get_HDH_theta_x_2011(float ptheta_x, float ptheta_t, float ptheta_i, bool bLastBin) {
            float[] tReturn = new float[12]; //Monthly values

            if (ptheta_x > ptheta_t) {
                ptheta_x = ptheta_t;
                bLastBin = true;
            }

            for (int i = 0; i < bno.m_Part5_theta_e_1k.Length; i++) {
                float weight = 0;
                float k = bno.m_Part5_theta_e_1k[i];
                if (k < ptheta_x)
                    weight = 1;
                if (k == ptheta_x) {
                    if (bLastBin) //ptheta_x is the last value, if upper interval limit weight should be = 1.0F
                        weight = 1;
                    else
                        weight = 0.5F;
                }
                // Unlike Get_n_hours_i_2011, the results are not rounded. There is no early break,
                // so every row is visited.
                for (int j = 0; j < 12; j++) {
                    tReturn[j] += bno.m_Part5_n_theta_1k[i, j] * (ptheta_i - k) * weight;
                }

            }



            return tReturn;
        }



        /// <summary>
        /// Same summation as Get_HP2018_HDH, but the room temperature comes from the caller instead
        /// of the default 20.
        /// </summary>
        public float[] Get_HDH_theta_x_2018(float theta_x, float theta_t, float theta_i, bool bLastBin) {
            float[] tReturn = new float[12]; //Monthly values

            //Then aggregate up the number of hours from 1k tables
            for (int iSet = 0; iSet < bno.m_Part5_theta_e_1k.Length; iSet++) {
                if (bno.m_Part5_theta_e_1k[iSet] <= theta_x) { //LE equ. 56 ...

                    float[] t2 = Get_HP2018_DH(bno.m_Part5_theta_e_1k[iSet], theta_t, theta_i);

                    for (int i = 0; i < 12; i++) {
                        tReturn[i] += t2[i];
                    }
                }
            }
            //end LE equ 56

            return tReturn;
        }

        public float Get_theta_OperatingPoint(short pBin) {
            //cannot give these as array, have to wrap them - for excel and all.
            return bno.m_Part5_OperatingPointClass[pBin];
        }

        public float Get_theta_upper(short pBin) {
            return bno.m_Part5_UpperClassLimit[pBin];
        }

        public float Get_theta_lower(short pBin) {
            return bno.m_Part5_LowerClassLimit[pBin];
        }

        /// <summary>
        /// Copies the twelve monthly hours of one bin into a new array, so callers cannot alter the
        /// shared class table through the result.
        /// </summary>
        public float[] Get_t_i(short pBin) {
            float[] tReturn = new float[12];
            for (int i = 0; i < 12; i++) {
                tReturn[i] = bno.m_Part5_n_theta_Classes[pBin, i];
            }
            return tReturn;
        }

        /// <summary>
        /// Sums exactly bins 0 to 3 month by month, whatever the table's actual row count.
        /// </summary>
        public float[] Get_t_i_all() {
            float[] tReturn = new float[12];
            for (short i = 0; i < 4; i++) {
                for (int j = 0; j < 12; j++) {
                    tReturn[j] += bno.m_Part5_n_theta_Classes[i, j];
                }
            }
            return tReturn;
        }

        /// <summary>
        /// Passes the first ten brine points to a helper that, by its name, also handles outside
        /// temperatures beyond the table's first and last points.
        /// </summary>
        public float Get_theta_Brine(float ptheta_OutsideAir) {
            s21DPoint[] sourceValues = new s21DPoint[10];
            for (int i = 0; i < sourceValues.Length; i++) {
                sourceValues[i] = bno.m_Part5_theta_Brine_OutsideAir[i];
            }
            return Interpolation.InterAndExtrapolateArray(sourceValues, ptheta_OutsideAir);
        }

        /// <summary>
        /// Uses the same ten-point copy as Get_theta_Brine, but on the groundwater table.
        /// </summary>
        public float Get_theta_GroundWater(float ptheta_OutsideAir) {
            s21DPoint[] sourceValues = new s21DPoint[10];
            for (int i = 0; i < sourceValues.Length; i++) {
                sourceValues[i] = bno.m_Part5_theta_GroundWater_OutsideAir[i];
            }
            return Interpolation.InterAndExtrapolateArray(sourceValues, ptheta_OutsideAir);
        }

        /// <summary>
        /// These four monthly getters return the stored arrays themselves, not clones, so edits by
        /// callers reach the shared tables.
        /// </summary>
        public float[] Get_theta_OutsideAir_m() {
            return bno.m_Part5_theta_e_Monthly;
        }

        public float[] Get_theta_Brine_m() {
            return bno.m_Part5_theta_Brine_Monthly;
        }

        public float[] Get_theta_Brine_Downhole_m() {
            return bno.m_Part5_theta_Brine_Downhole_Monthly;
        }

        public float[] Get_theta_GroundWater_m() {
            return bno.m_Part5_theta_GroundWater_Monthly;
        }


        /// <summary>
        /// Plain 2D interpolation over the deltatheta table. Input values are passed on unchanged.
        /// </summary>
        public float Get_f_deltatheta(float pdeltatheta_B, float pdeltatheta_M) {
            return Interpolation.Get_2DInterpolation(pdeltatheta_B, pdeltatheta_M, bno.m_Part5_f_deltatheta);
        }

        /// <summary>
        /// Collects one COP value per source-temperature point for the given drive, source and
        /// sink. Age classes: after 1994 reads 0, 1979 to 1994 reads 1, and before 1979 reads 2.
        /// Only the electric branch uses the age class, picking one element of fy. Other branches
        /// add fy itself. Unmatched types, sources or sink temperatures return an empty list.
        /// </summary>
        public ArrayList Get_COP_i_allBins(short pType, short pSourceType, short pAbsorptionMediumType, float pOutletSinkTemperature, short pAge) {
            //DIN V 4701-10 (15)
            short pm = 2;
            short sinkIndex = 0;
            ArrayList tReturn = new ArrayList();

            if (pAge > 1994) pm = 0; //New
            else if (pAge >= 1979 && pAge <= 1994) pm = 1; //Middle
            else if (pAge < 1979) pm = 2; //Old 

            if (pType == 0) { //Electrical heat pump 
                switch (pSourceType) {
                    case 0: //Air
                        sinkIndex = 5;
                        // The loop count fixes how many points are read. Air gives 5, brine 3 and
                        // water 2 for electric pumps. The tables must hold at least that many
                        // entries.
                        for (int i = 0; i < sinkIndex; i++) {
                            // Each sink temperature is tested with Utilities.CompareFloats3
                            // against the listed values only. A sink of 45, for example, matches
                            // no branch and adds nothing.
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 35)) {
                                tReturn.Add(bno.m_Part5_COP_i_AirToWater35[i].fy[pm]);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                tReturn.Add(bno.m_Part5_COP_i_AirToWater50[i].fy[pm]);
                            }
                        }
                        break;
                    case 2: //Brine
                        sinkIndex = 3;
                        for (int i = 0; i < sinkIndex; i++) {
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 35)) {
                                tReturn.Add(bno.m_Part5_COP_i_BrineToWater35[i].fy[pm]);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                tReturn.Add(bno.m_Part5_COP_i_BrineToWater50[i].fy[pm]);
                            }
                        }
                        break;
                    case 3: //Water
                        sinkIndex = 2;
                        for (int i = 0; i < sinkIndex; i++) {
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 35)) {
                                tReturn.Add(bno.m_Part5_COP_i_WaterToWater35[i].fy[pm]);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                tReturn.Add(bno.m_Part5_COP_i_WaterToWater50[i].fy[pm]);
                            }
                        }
                        break;
                    default:
                        break;
                }
            } else if (pType == 1) { //Gas driven heat pump 
                switch (pSourceType) {
                    case 0: //Air 
                        sinkIndex = 5;
                        for (int i = 0; i < sinkIndex; i++) {
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 40)) {
                                tReturn.Add(bno.m_Part5_COP_i_AirToWaterGas40[i].fy);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                tReturn.Add(bno.m_Part5_COP_i_AirToWaterGas50[i].fy);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 55)) {
                                tReturn.Add(bno.m_Part5_COP_i_AirToWaterGas55[i].fy);
                            }
                        }
                        break;
                    case 1: //Air
                        sinkIndex = 6;
                        for (int i = 0; i < sinkIndex; i++) {
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 20)) {
                                tReturn.Add(bno.m_Part5_COP_i_AirToAirGas20[i].fy);
                            }
                        }
                        break;
                    default:
                        break;
                }
            } else if (pType == 2) {
                // For drive type 2, only source type 3 reads anything. Within it, the absorption
                // medium picks between a five-point and a three-point table.
                if (pSourceType == 3) { //Sorption (driven by water)
                    switch (pAbsorptionMediumType) {
                        case 0: //NH3/H2O 
                            sinkIndex = 5;
                            for (int i = 0; i < sinkIndex; i++) {
                                if (Utilities.CompareFloats3(pOutletSinkTemperature, 40)) {
                                    tReturn.Add(bno.m_Part5_COP_i_NH3ToH2O40[i].fy);
                                } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                    tReturn.Add(bno.m_Part5_COP_i_NH3ToH2O45[i].fy);
                                } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 55)) {
                                    tReturn.Add(bno.m_Part5_COP_i_NH3ToH2O55[i].fy);
                                }
                            }
                            break;
                        case 1: //H20 / LiBr
                            sinkIndex = 3;
                            for (int i = 0; i < sinkIndex; i++) {
                                if (Utilities.CompareFloats3(pOutletSinkTemperature, 30)) {
                                    tReturn.Add(bno.m_Part5_COP_i_H2OToLiBr30[i].fy);
                                } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 34)) {
                                    tReturn.Add(bno.m_Part5_COP_i_H2OToLiBr34[i].fy);
                                } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 37)) {
                                    tReturn.Add(bno.m_Part5_COP_i_H2OToLiBr37[i].fy);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return tReturn;
        }

        /// <summary>
        /// Same branch structure and point counts as Get_COP_i_allBins, but with capacity tables
        /// and no age dependence. Position i in both lists refers to the same source point.
        /// </summary>
        public ArrayList Get_Phi_g_i_allBins(short pType, short pSourceType, short pAbsorptionMediumType, float pOutletSinkTemperature) {
            short sinkIndex = 0;
            ArrayList tReturn = new ArrayList();
            if (pType == 0) { //Electrical heat pump 
                switch (pSourceType) {
                    case 0: //Air
                        sinkIndex = 5;
                        for (int i = 0; i < sinkIndex; i++) {
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 35)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_AirToWater35[i].fy);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_AirToWater50[i].fy);
                            }
                        }
                        break;
                    case 2: //Brine
                        sinkIndex = 3;
                        for (int i = 0; i < sinkIndex; i++) {
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 35)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_BrineToWater35[i].fy);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_BrineToWater50[i].fy);
                            }
                        }
                        break;
                    case 3: //Water
                        sinkIndex = 2;
                        for (int i = 0; i < sinkIndex; i++) {
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 35)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_WaterToWater35[i].fy);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_WaterToWater50[i].fy);
                            }
                        }
                        break;
                    default:
                        break;
                }
            } else if (pType == 1) { //Gas driven heat pump 
                switch (pSourceType) {
                    case 0: //Air 
                        sinkIndex = 5;
                        for (int i = 0; i < sinkIndex; i++) {
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 40)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_AirToWaterGas40[i].fy);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_AirToWaterGas50[i].fy);
                            } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 55)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_AirToWaterGas55[i].fy);
                            }
                        }
                        break;
                    case 1: //Air
                        sinkIndex = 6;
                        for (int i = 0; i < sinkIndex; i++) {
                            if (Utilities.CompareFloats3(pOutletSinkTemperature, 20)) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_AirToAirGas20[i].fy);
                            }
                        }
                        break;
                    default:
                        break;
                }
            } else if (pType == 2) {
                if (pSourceType == 3) { //Sorption (driven by water)
                    switch (pAbsorptionMediumType) {
                        case 0: //NH3/H2O 
                            sinkIndex = 5;
                            for (int i = 0; i < sinkIndex; i++) {
                                if (Utilities.CompareFloats3(pOutletSinkTemperature, 40)) {
                                    tReturn.Add(bno.m_Part5_Phi_g_i_NH3ToH2O40[i].fy);
                                } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 50)) {
                                    tReturn.Add(bno.m_Part5_Phi_g_i_NH3ToH2O45[i].fy);
                                } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 55)) {
                                    tReturn.Add(bno.m_Part5_Phi_g_i_NH3ToH2O55[i].fy);
                                }
                            }
                            break;
                        case 1: //H20 / LiBr
                            sinkIndex = 3;
                            for (int i = 0; i < sinkIndex; i++) {
                                if (Utilities.CompareFloats3(pOutletSinkTemperature, 30)) {
                                    tReturn.Add(bno.m_Part5_Phi_g_i_H2OToLiBr30[i].fy);
                                } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 34)) {
                                    tReturn.Add(bno.m_Part5_Phi_g_i_H2OToLiBr34[i].fy);
                                } else if (Utilities.CompareFloats3(pOutletSinkTemperature, 37)) {
                                    tReturn.Add(bno.m_Part5_Phi_g_i_H2OToLiBr37[i].fy);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return tReturn;
        }


        /// <summary>
        /// Does not touch bno, so it works before the tables are set. If Generator is not a
        /// P58HeatGeneratorBoiler, the `as` cast yields null and the member access throws
        /// NullReferenceException.
        /// </summary>
        public float getBoilerFactorKForDHW(P58HeatGeneratorBoilerComponent pBoiler) {
            P58Enums.HgBoilerType type = (P58Enums.HgBoilerType)(pBoiler.Generator as P58HeatGeneratorBoiler).enumBoilerType;
            switch (type) {
                case P58Enums.HgBoilerType.LowTemperatureBoiler:
                    return 0.0004f;

                case P58Enums.HgBoilerType.CondensingBoiler:
                    // Condensing boilers whose additional type is at or above TwoCirculatores get
                    // the low-temperature value. Others get 0.002.
                    if ((pBoiler.Generator as P58HeatGeneratorBoiler).enumBoilerTypeAdditional >= (short)P58BoilerTypeAdditional.TwoCirculatores)
                        return 0.0004f;
                    return 0.002f;

                // Every other boiler type returns 0, which removes this term wherever the factor
                // multiplies.
                default:
                    return 0.00f;
            }
        }

        /// <summary>
        /// Reads the source temperatures from the fx values of one table per kind. The point counts
        /// match the COP and capacity lists for the same type and source, so the three lists line
        /// up by position.
        /// </summary>
        public ArrayList Get_theta_source_i_allBins(short pType, short pSourceType, short pAbsorptionMediumType) {
            short sourceIndex = 0;
            ArrayList tReturn = new ArrayList();
            if (pType == 0) { //Electrical heat pump
                switch (pSourceType) {
                    case 0: //Air
                        sourceIndex = 5;
                        for (int i = 0; i < sourceIndex; i++) {
                            tReturn.Add(bno.m_Part5_Phi_g_i_AirToWater35[i].fx);
                        }
                        break;
                    case 2: //Brine
                        sourceIndex = 3;
                        for (int i = 0; i < sourceIndex; i++) {
                            tReturn.Add(bno.m_Part5_Phi_g_i_BrineToWater35[i].fx);
                        }
                        break;
                    case 3: //Water
                        sourceIndex = 2;
                        for (int i = 0; i < sourceIndex; i++) {
                            tReturn.Add(bno.m_Part5_Phi_g_i_WaterToWater35[i].fx);
                        }
                        break;
                    default:
                        break;
                }
            } else if (pType == 1) { //Gas driven heat pump
                switch (pSourceType) {
                    case 0: //Air 
                        sourceIndex = 5;
                        for (int i = 0; i < sourceIndex; i++) {
                            tReturn.Add(bno.m_Part5_Phi_g_i_AirToWaterGas40[i].fx);
                        }
                        break;
                    case 1: //Air
                        sourceIndex = 6;
                        for (int i = 0; i < sourceIndex; i++) {
                            tReturn.Add(bno.m_Part5_Phi_g_i_AirToAirGas20[i].fx);
                        }
                        break;
                    default:
                        break;
                }
            } else if (pType == 2) {
                if (pSourceType == 3) { //Sorption (driven by water)
                    switch (pAbsorptionMediumType) {
                        case 0: //NH3/H2O 
                            sourceIndex = 5;
                            for (int i = 0; i < sourceIndex; i++) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_NH3ToH2O40[i].fx);
                            }
                            break;
                        case 1: //H20 / LiBr
                            sourceIndex = 3;
                            for (int i = 0; i < sourceIndex; i++) {
                                tReturn.Add(bno.m_Part5_Phi_g_i_H2OToLiBr30[i].fx);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return tReturn;
        }

        /// <summary>
        /// Electric drive: the fan-coil/radiator and floor-heating values are scaled by 0.010, so a
        /// table value of 95 becomes 0.95. Direct evaporation is not scaled. Sorption is scaled,
        /// gas returns 1, and an unknown distribution returns 0.
        /// </summary>
        public float Get_f_pl(short pHeatPumpDrive, short pTypeHeatDistribution, float pFC, float pWaterContent, short pSystemType, float pDistancePipes) {

            s21DPoint[] sourceValues = new s21DPoint[10];
            s22DPoint[] sourceValues22 = new s22DPoint[3];

            switch (pHeatPumpDrive) {
                case 0:
                    switch (pTypeHeatDistribution) { //Electrical driven HP
                        case 0: //fan coil unit / radiator
                            return 0.010F * Interpolation.Get_2DInterpolation(pFC, pWaterContent, bno.m_Part5_f_pl_FanCoilRadiator);
                        case 1: //floor heating
                            // Builds three 2D points for the system type, indexed by [system type,
                            // point], then interpolates over part load and pipe spacing.
                            for (int i = 0; i < 3; i++) {
                                sourceValues22[i] = bno.m_Part5_f_pl_FloorHeating[pSystemType, i];
                            }
                            return 0.010F * Interpolation.Get_2DInterpolation(pFC, pDistancePipes, sourceValues22);
                        case 2: //direct evaporation
                            for (int i = 0; i < 10; i++) {
                                sourceValues[i] = bno.m_Part5_f_pl_DirectEvaporation[pSystemType, i];
                            }
                            return Interpolation.InterpolateNonAequidistantArray(sourceValues, pFC);
                        default:
                            return 0;
                    }
                case 1: //Sorption heat pump
                    for (int i = 0; i < 10; i++) {
                        sourceValues[i] = bno.m_Part5_C_dt_Absorption[i];
                    }

                    return 0.010F * Interpolation.InterpolateNonAequidistantArray(sourceValues, pFC);

                case 2: //Gas driven heat pump
                    return 1.0F;
                default:
                    return 1.0f;
            }

        }

        /// <summary>
        /// Like Get_f_pl, but no result is scaled by 0.010. It also adds a path for pType 1 that
        /// reads the direct-evaporation table by air-to-air type instead of by system type.
        /// </summary>
        public float Get_f_pl_2011(short pHeatPumpDrive, short pTypeHeatDistribution, float pFC, float pWaterContent, short pSystemType, float pDistancePipes, short pType, short pTypeAirToAirHP) {

            s21DPoint[] sourceValues = new s21DPoint[10];
            s22DPoint[] sourceValues22 = new s22DPoint[3];

            // Tracing both decrements: inputs 0 and 1 stay 0 and 1, 2 becomes 1, 3 and 4 both
            // become 2, and 5 becomes 3.
            if (pTypeAirToAirHP > 1)
                pTypeAirToAirHP--; // 1st set of tables is empty
            if (pTypeAirToAirHP > 2)
                pTypeAirToAirHP--; // 4rd set of tables is empty

            switch (pHeatPumpDrive) {
                case 0:
                    if (pType == 1) {
                        for (int i = 0; i < 10; i++) {
                            sourceValues[i] = bno.m_Part5_f_pl_DirectEvaporation[pTypeAirToAirHP, i];
                        }
                        return Interpolation.InterpolateNonAequidistantArray(sourceValues, pFC);
                    }

                    switch (pTypeHeatDistribution) { //Electrical driven HP
                        case 0: //fan coil unit / radiator
                            return Interpolation.Get_2DInterpolation(pFC, pWaterContent, bno.m_Part5_f_pl_FanCoilRadiator);
                        case 1: //floor heating
                            for (int i = 0; i < 3; i++) {
                                sourceValues22[i] = bno.m_Part5_f_pl_FloorHeating[pSystemType, i];
                            }
                            return Interpolation.Get_2DInterpolation(pFC, pDistancePipes, sourceValues22);
                        case 2: //direct evaporation
                            for (int i = 0; i < 10; i++) {
                                sourceValues[i] = bno.m_Part5_f_pl_DirectEvaporation[pSystemType, i];
                            }
                            return Interpolation.InterpolateNonAequidistantArray(sourceValues, pFC);
                        default:
                            return 0;
                    }

                case 1: //Sorption heat pump
                    for (int i = 0; i < 10; i++) {
                        sourceValues[i] = bno.m_Part5_C_dt_Absorption[i];
                    }
                    return Interpolation.InterpolateNonAequidistantArray(sourceValues, pFC);

                case 2: //Gas driven heat pump
                    return 1.0F;
                default:
                    return 1.0f;

            }


        }

        /// <summary>
        /// Uses the separate 2018 tables. pType 1 reads the air table row chosen by the remapped
        /// air-to-air type. Otherwise the distribution enum selects row 0 to 3 of the water table,
        /// and unlisted enum values keep row 0.
        /// </summary>
        public float Get_f_pl_2018(short pHeatPumpDrive, short pTypeHeatDistribution, float pFC, short pType, short pTypeAirToAirHP) {

            s21DPoint[] sourceValues = new s21DPoint[10];
            int iSet = 0;

            if (pTypeAirToAirHP > 1)
                pTypeAirToAirHP--; // 1st set of tables is empty
            if (pTypeAirToAirHP > 2)
                pTypeAirToAirHP--; // 4rd set of tables is empty

            switch (pHeatPumpDrive) {
                case 0:
                    if (pType == 1) { //Air 
                        for (int i = 0; i < 10; i++) {
                            sourceValues[i] = bno.m_Part5_f_pint_2018_Air[pTypeAirToAirHP, i];
                        }
                        return Interpolation.InterpolateNonAequidistantArray(sourceValues, pFC);
                    }

                    switch ((P58Enums.HpTypeHeatDistribution)pTypeHeatDistribution) { //Electrical driven HP
                        case P58Enums.HpTypeHeatDistribution.FanCoilUnit_Radiator:
                            iSet = 0;
                            break;
                        case P58Enums.HpTypeHeatDistribution.FanCoilUnit_Radiator_Storage:
                            iSet = 1; // 2018
                            break;
                        case P58Enums.HpTypeHeatDistribution.FloorHeating:
                            iSet = 2;
                            break;
                        case P58Enums.HpTypeHeatDistribution.DirectEvaporation:
                            iSet = 3;
                            break;
                    }
                    for (int i = 0; i < 10; i++) {
                        sourceValues[i] = bno.m_Part5_f_pint_2018_Water[iSet, i];
                    }
                    return Interpolation.InterpolateNonAequidistantArray(sourceValues, pFC);

                case 1: //Sorption heat pump
                    for (int i = 0; i < 10; i++) {
                        // The null check runs on the first pass of the loop, so a missing
                        // absorption table returns 1 before any point is read.
                        if (bno.m_Part5_C_dt_Absorption == null) {
                            return 1f;
                        }
                        sourceValues[i] = bno.m_Part5_C_dt_Absorption[i];
                    }
                    return Interpolation.InterpolateNonAequidistantArray(sourceValues, pFC);

                case 2: //Gas driven heat pump
                    return 1.0F;
                default:
                    return 1.0f;

            }

        }

        /// <summary>
        /// Expects the points in ascending order of fx. Example: boundaries 1978, 1986, 1994 and
        /// 2100 with age 1990 return the third point's fy. An age above the last boundary returns
        /// 0.
        /// </summary>
        float Get_Result_OutOfPoints(s21DPoint[] pPoints, int pValue) {
            //Returns the value of the first point whose upper boundary is not below the given value
            for (int i = 0; i < pPoints.Length; i++) {
                if (pValue <= pPoints[i].fx)
                    return pPoints[i].fy;
            }
            return 0.0f;
        }

        /// <summary>
        /// Balance codes above 2 read index 2. Negative codes are not clamped.
        /// </summary>
        public float Get_ff_hydr(short pHydraulicBalance) {
            if (pHydraulicBalance > 2)
                pHydraulicBalance = 2;
            return bno.m_Part5_f_hydr[pHydraulicBalance];
        }

        public float Get_eta_h_ce_TABS(short pTABSControl) {
            return bno.m_Part5_eta_h_ce_TABS[pTABSControl];
        }

        /// <summary>
        /// Any ventilation code above 0 ignores the blow-off and outlet options and reads their
        /// first cells.
        /// </summary>
        public float Get_Theta_L_HallHeating_WarmAir(short pVentilation, short pBlowOff, short pAirOutlet) {
            if (pVentilation > 0) {
                pBlowOff = 0;
                pAirOutlet = 0;
            }
            return bno.m_Part5_Theta_L_Hall_WarmAir[pVentilation, pBlowOff, pAirOutlet];
        }

        /// <summary>
        /// The sub-type only counts for radiant types 0 and 5. Other types read sub-type 0. Type 0
        /// with a sub-type above 0 is redirected to row 5. Example: (0, 1) reads [5, 1], and (3, 2)
        /// reads [3, 0].
        /// </summary>
        public float Get_Theta_L_HallHeating_Radiation(short pRadiantType, short pRadiantSubType) {
            if (pRadiantType == 0 || (pRadiantType == 5)) {
                //No warm ceiling / dark or floor / one side
            } else {
                pRadiantSubType = 0; //Set to first array position for those cases where pRadiantSubType shouldn't be checked
            }

            //Mapping from config to tabular parameters. The tables for different parameters may have different length and we do not want to alter the configudation (number of entries) 
            //because of the connection to user-accessible spreadsheet cells
            if (pRadiantType == 0 && pRadiantSubType > 0)
                pRadiantType = 5;

            return bno.m_Part5_Theta_L_Hall_Radiation[pRadiantType, pRadiantSubType];
        }

        /// <summary>
        /// Same index mapping as Get_Theta_L_HallHeating_Radiation, applied to the efficiency
        /// table.
        /// </summary>
        public float Get_eta_b_HallHeating_Radiation(short pRadiantType, short pRadiantSubType) {
            if (pRadiantType == 0 || (pRadiantType == 5)) {
                //No warm ceiling / dark or floor / one side
            } else {
                pRadiantSubType = 0; //Set to first array position for those cases where pRadiantSubType shouldn't be checked
            }

            //Mapping from config to tabular parameters. The tables for different parameters may have different length and we do not want to alter the configudation (number of entries) 
            //because of the connection to user-accessible spreadsheet cells
            if (pRadiantType == 0 && pRadiantSubType > 0)
                pRadiantType = 5;


            return bno.m_Part5_eta_b_Hall_Radiation[pRadiantType, pRadiantSubType];
        }

        public float Get_eta_b_HallHeating_Floor(short pInsulationType, short pCoverType) {
            return bno.m_Part5_eta_b_Hall_Floor[pInsulationType, pCoverType];
        }

        public float Get_R_F(short pEnumType) {
            return bno.m_Part5_R_F[pEnumType];
        }

        public float Get_f_Radiant(short pEnumType) {
            return bno.m_Part5_f_Radiant[pEnumType];
        }

        /// <summary>
        /// A design value of −0.5 or more is returned unchanged. Anything lower, such as −1,
        /// selects the table entry for pEnumType.
        /// </summary>
        public float Get_f_h_ce_aux_Decentral(float fDesign, short pEnumType) {
            if (fDesign >= -0.5f)
                return fDesign;

            //Calculate by alternative method
            return bno.m_Part5_f_h_ce_aux_Decentral[pEnumType];
        }

        /// <summary>
        /// Same threshold rule as the decentral variant, applied to the central table.
        /// </summary>
        public float Get_f_h_ce_aux_Central(float fDesign, short pEnumType) {
            if (fDesign >= -0.5f)
                return fDesign;

            //Calculate by alternative method
            return bno.m_Part5_f_h_ce_aux_Central[pEnumType];
        }

        /// <summary>
        /// Returns three coefficients through ref parameters from three tables that share the index
        /// order [network, building group, pipe type].
        /// </summary>
        public void Get_c_PipeLengthFactor(short pNetworkType, short pBuildingGroup, short pPipeType, ref float c1, ref float c2, ref float c3) {
            c1 = bno.m_Part5_c1[pNetworkType, pBuildingGroup, pPipeType];
            c2 = bno.m_Part5_c2[pNetworkType, pBuildingGroup, pPipeType];
            c3 = bno.m_Part5_c3[pNetworkType, pBuildingGroup, pPipeType];
        }

        /// <summary>
        /// The building group is reduced modulo 4, so group 5 reads slot 1. C# remainders keep the
        /// sign, so a negative group gives a negative index and throws. Zones are the second index
        /// here, unlike the heating version.
        /// </summary>
        public void Get_c_PipeLengthFactor_DHW(short pNetworkType, short pBuildingGroup, short pPipeType, short pZones, ref float c1, ref float c2, ref float c3, ref float c4) {
            c1 = bno.m_Part8_c1[pNetworkType, pZones, pBuildingGroup % 4, pPipeType];
            c2 = bno.m_Part8_c2[pNetworkType, pZones, pBuildingGroup % 4, pPipeType];
            c3 = bno.m_Part8_c3[pNetworkType, pZones, pBuildingGroup % 4, pPipeType];
            c4 = bno.m_Part8_c4[pNetworkType, pZones, pBuildingGroup % 4, pPipeType];
        }

        public float Get_eta_h_gen(short pHallHeatingType, short pHalHeatingTypeDetailed) {
            return bno.m_Part5_eta_h_gen[pHallHeatingType, pHalHeatingTypeDetailed];
        }

        /// <summary>
        /// Appends to the caller's list without clearing it. Sorption drive always adds 40, 50 and
        /// 55. Other drives copy the stored sink list, forcing air-to-air index 0 unless the heat
        /// pump type is 1.
        /// </summary>
        public void GetHeatPumpSinks(short pHeatPumpType, short pAirToAirType, short pHeatPumpDrive, ArrayList pList) {
            if (pHeatPumpDrive == 1) { // Sorption
                pList.Add(40F);
                pList.Add(50F);
                pList.Add(55F);
            } else {
                if (pHeatPumpType != 1)
                    pAirToAirType = 0;

                if (bno.m_Part5_COP_Sinks[pHeatPumpType, pAirToAirType] != null)
                    foreach (float sink in bno.m_Part5_COP_Sinks[pHeatPumpType, pAirToAirType])
                        pList.Add(sink);
            }
        }

        public void GetHeatPumpSources(short pHeatPumpType, short pAirToAirType, ArrayList pList) {
            if (pHeatPumpType != 1)
                pAirToAirType = 0;

            if (bno.m_Part5_COP_Sources[pHeatPumpType, pAirToAirType] != null)
                foreach (float source in bno.m_Part5_COP_Sources[pHeatPumpType, pAirToAirType])
                    pList.Add(source);
        }

        /// <summary>
        /// Chooses an age column: capacity always uses 0. Type 1 uses 1 from 2003, 2 from 1998 and
        /// 3 before. Other types use 1 from 2010, 2 from 1994, 3 from 1979 and 4 before.
        /// </summary>
        public void GetHeatPumpCOPorPhi(short pHeatPumpType, short pAirToAirType, short pAge, bool bPhi, float pSinkTemperature, ArrayList pList) {
            if (pHeatPumpType != 1)
                pAirToAirType = 0;

            short ageIndex = 0;
            if (bPhi) { //Always fetch newest Phi
                ageIndex = 0;
            } else if (pHeatPumpType == 1) {
                if (pAge >= 2003)
                    ageIndex = 1;
                else if (pAge >= 1998)
                    ageIndex = 2;
                else
                    ageIndex = 3;
            } else {
                if (pAge >= 2010)
                    ageIndex = 1;
                else if (pAge >= 1994)
                    ageIndex = 2;
                else if (pAge >= 1979)
                    ageIndex = 3;
                else
                    ageIndex = 4;
            }

            // The sink is rounded to a whole degree before lookup, with Math.Round sending halves
            // to even: 34.5 becomes 34. A value missing from the sink list makes IndexOf return
            // −1, and the array read then throws.
            pSinkTemperature = (float)Math.Round(pSinkTemperature);
            int index = bno.m_Part5_COP_Sinks[pHeatPumpType, pAirToAirType].IndexOf(pSinkTemperature);
            for (int i = 0; i < 4; i++) {
                // Values of 0.0001 or less are skipped, so the list can receive fewer than four
                // entries.
                if (bno.m_Part5_COP_Phi[pHeatPumpType, pAirToAirType, index, i, ageIndex] > 0.0001f)
                    pList.Add(bno.m_Part5_COP_Phi[pHeatPumpType, pAirToAirType, index, i, ageIndex]);
            }
        }

        /// <summary>
        /// Expects an ascending list of boxed floats. A value below the first entry returns the
        /// first, and one above the last returns the last. Inside an interval the nearer end wins,
        /// with ties going to the lower end. Example: 35, 45, 55 with 40 returns 35, and with 41
        /// returns 45. An empty list returns pValue.
        /// </summary>
        public float GetClosestPoint(float pValue, ArrayList pList) {
            if (pList.Count > 0) {
                if (pValue < (float)pList[0])
                    return (float)pList[0];
                for (int i = 1; i < pList.Count; i++) {
                    float one = (float)pList[i - 1];
                    float two = (float)pList[i];
                    if (pValue >= one && pValue <= two) {
                        if (two - pValue < pValue - one)
                            return two;
                        else
                            return one;
                    }
                }
                return (float)pList[pList.Count - 1];
            }
            return pValue;
        }

        /// <summary>
        /// All three output arrays take the length of the efficiency table, so the two auxiliary
        /// tables need at least as many entries. With bIsAirSource set, only fy comes from the air
        /// table, and fx still comes from the general table.
        /// </summary>
        public void Get_eta_Paux_SorptionHeatpump(ref s21DPoint[] pEta_Test, ref s21DPoint[] pP_h_gen_aux_Test, ref s21DPoint[] pP_h_gen_aux_P0_Test, bool bIsAirSource) {
            pEta_Test = new s21DPoint[bno.m_Part5_eta_h_SorptionHeatPump.Length];
            pP_h_gen_aux_Test = new s21DPoint[bno.m_Part5_eta_h_SorptionHeatPump.Length];
            pP_h_gen_aux_P0_Test = new s21DPoint[bno.m_Part5_eta_h_SorptionHeatPump.Length];
            for (int i = 0; i < bno.m_Part5_eta_h_SorptionHeatPump.Length; i++) {
                pEta_Test[i].fx = bno.m_Part5_eta_h_SorptionHeatPump[i].fx;
                pEta_Test[i].fy = bno.m_Part5_eta_h_SorptionHeatPump[i].fy;

                pP_h_gen_aux_Test[i].fx = bno.m_Part5_Paux_av_SorptionHeatPump[i].fx;
                if (bIsAirSource)
                    pP_h_gen_aux_Test[i].fy = bno.m_Part5_Paux_av_Air_SorptionHeatPump[i].fy;
                else
                    pP_h_gen_aux_Test[i].fy = bno.m_Part5_Paux_av_SorptionHeatPump[i].fy;

                pP_h_gen_aux_P0_Test[i].fx = bno.m_Part5_Paux_P0_SorptionHeatPump[i].fx;
                pP_h_gen_aux_P0_Test[i].fy = bno.m_Part5_Paux_P0_SorptionHeatPump[i].fy;
            }
        }

        public float Get_PV_K_pk(short pType) {
            return bno.m_Part9_K_pk[pType];
        }

        public float Get_PV_f_perf(short pType, short pVent) {
            return bno.m_Part9_f_perf[pType, pVent];
        }

        /// <summary>
        /// Type 2 reads row 0. Any type below 2 produces a negative index and throws.
        /// </summary>
        public float Get_MicroCHP(short pType, short pVariable) {
            //index in array must be -2, so element as in table 2 can be accessible
            return bno.m_Part9_MicroCHP[pType - 2, pVariable];
        }

        /// <summary>
        /// Same body and table as Get_MicroCHP.
        /// </summary>
        public float Get_MicroCHP_2018(short pType, short pVariable) {
            //index in array must be -2, so element as in table 2 can be accessible
            return bno.m_Part9_MicroCHP[pType - 2, pVariable];
        }

        /// <summary>
        /// More than 10 radiators reads column 1. Ten or fewer, including 0, reads column 0.
        /// </summary>
        public float Get_fDeltaThetaHydr(short penumHydraulicBalance, short penumNetworkType, short pNumberOfRadiators) {
            int nindex = (pNumberOfRadiators > 10 ? 1 : 0);
            return bno.m_Part5_deltaTheta_hydr[penumHydraulicBalance, penumNetworkType, nindex];
        }

        /// <summary>
        /// value is 1-based: value 1 reads column 0, and value 0 would throw.
        /// </summary>
        public float Get_DeltaTheta_ctr_radiator(int value, short enumControlType) {
            if (enumControlType == (short)P58EmitterControlBaseType.RoomTempControlLocalController_2)
                enumControlType = (short)P58EmitterControlBaseType.OutdoorTempCompensated_6; //Same numbers for these controller types
            return bno.m_Part5_deltaTheta_ctr_Radiant[enumControlType, value - 1];
        }

        /// <summary>
        /// Both ventilated constructions return a fixed value before any table is read. Other
        /// constructions interpolate the same tables as Get_eta_L1_Radiator and
        /// Get_eta_L1_Radiator_SinglePipeSystems.
        /// </summary>
        public float Get_DeltaTheta_str1_Radiator(float fTemperatureRise, bool bSinglePipe, short enumVentilatedRadiator) {
            if (enumVentilatedRadiator == (short)P58HRadiatorConstructionType.VentilatedConvectorOrRadiator)
                return 0.2f;
            else if (enumVentilatedRadiator == (short)P58HRadiatorConstructionType.VentilatedConvectorOrRadiatorWoThermoflow)
                return 0.0F;

            if (bSinglePipe)
            {
                s21DPoint[] sourceValues = new s21DPoint[bno.m_Part5_eta_L1_Radiator_SinglePipeSystems.Length];
                for (int i = 0; i < bno.m_Part5_eta_L1_Radiator_SinglePipeSystems.Length; i++) {
                    sourceValues[i] = bno.m_Part5_eta_L1_Radiator_SinglePipeSystems[i];
                }
                return Interpolation.InterpolateNonAequidistantArray(sourceValues, fTemperatureRise);
            } else {
                s21DPoint[] sourceValues = new s21DPoint[bno.m_Part5_eta_L1_Radiator.Length];

                for (int i = 0; i < bno.m_Part5_eta_L1_Radiator.Length; i++) {
                    sourceValues[i] = bno.m_Part5_eta_L1_Radiator[i];
                }
                return Interpolation.InterpolateNonAequidistantArray(sourceValues, fTemperatureRise);
            }
        }

        /// <summary>
        /// pNum is 1-based, as are the hall variant below and Get_DeltaTheta_ctr_radiator.
        /// </summary>
        public float Get_DeltaTheta_ctr_Panel(short pNum, short pMediumType, short enumControlType) {
            return bno.m_Part5_deltaTheta_ctr_Panel[pNum - 1, pMediumType, enumControlType];
        }

        public float Get_DeltaTheta_ctr_Hall(short pNum, short enumControlType) {
            return bno.m_Part5_eta_ctr_Hall[pNum - 1, enumControlType];
        }

        /// <summary>
        /// This and the two embedding getters below read the same arrays as Get_eta_L_PanelHeating,
        /// Get_eta_B1_PanelHeating and Get_eta_B2_PanelHeating, so equal indices give equal
        /// results.
        /// </summary>
        public float Get_DeltaTheta_str_Panel(short enumConstructionSystem) {
            return bno.m_Part5_eta_L_Panel[enumConstructionSystem];
        }

        public float Get_DeltaTheta_emb_1_Panel(short enumConstructionSystem) {
            return bno.m_Part5_eta_B1_Panel[enumConstructionSystem];
        }

        public float Get_DeltaTheta_emb_2_Panel(short enumInsulationLevel) {
            return bno.m_Part5_eta_B2_Panel[enumInsulationLevel];
        }

        /// <summary>
        /// Indexed [hour, month] with no offset, unlike Get_q_sol_s45.
        /// </summary>
        public float Get_q_sol_horiz(short pHour, short pMonth) {
            return bno.m_Part5_q_sol_horiz[pHour, pMonth];
        }

        public float Get_q_sol_s45(short pHour, short pMonth) {
            // Hour 4 reads row 0. Hours below 4 give a negative index and throw.
            return bno.m_Part5_q_sol_s45[pHour - 4, pMonth];
        }

        public float Get_thetaDiff_solar(short pOri, short pMonth) {
            return bno.m_Part5_thetaDiff_solar[pOri, pMonth];
        }

        /// <summary>
        /// Inclination 0 forces orientation 0, so every orientation of a horizontal surface reads
        /// the same row. The index order is [orientation, inclination, month].
        /// </summary>
        public float Get_f_HN_solar(short pInc, short pOri, short pMonth) {
            if (pInc == 0)
                pOri = 0;

            return bno.m_Part5_f_HN_solar[pOri, pInc, pMonth];
        }

    }
}
