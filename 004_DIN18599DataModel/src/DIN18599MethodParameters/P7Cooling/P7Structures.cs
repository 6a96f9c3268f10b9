/*
 * Groups two value-type records of default settings for cooling units and cooling circuits, nested
 * inside a COM-visible class that holds no state of its own. Each property only reads or writes
 * its private field, with no validation and no derived values. Because both are structs, assigning
 * or returning one copies every field, so changing the copy leaves the source unchanged. A default
 * instance has 0 in every short and float, false in every bool and null in every string.
 */
using System.Runtime.InteropServices;


using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P7Enums;


namespace DIN18599DataModel.DIN18599MethodParameters.P7Cooling
{
    /// <summary>
    /// The class has no fields or methods; it only scopes the two struct types.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class P7Structures
    {

        #region unit
        /// <summary>
        /// Hidden from COM even though the enclosing class is AutoDual. Example of copy behaviour:
        /// after var u = source; u.enumChiller = 2; the field source.enumChiller keeps its old
        /// value.
        /// </summary>
        [ComVisible(false)]
        public struct structP7DefaultsUnit
        {
            
            #region "private declarations"
            //Sheets General
            short m_enumCoolingSystem;
            /// <summary>
            /// The two temperatures are stored separately; nothing checks how they relate to each
            /// other.
            /// </summary>
            float m_ftheta_VL_Unit;
            float m_ftheta_RL_Unit;
            short m_enumHeatRecovery;

            //Sheet Unit Compression Chiller
            bool m_bIntegratedFluidCirculationSystem;
            short m_enumTypeWaterMoistener;
            short m_enumTypeControl;
            short m_enumSetpointMoisture;
            short m_enumTypeSteamMoistener;
            /// <summary>
            /// A string field, so it is null in a default instance and readers must handle that.
            /// </summary>
            string m_strEnergySource_Humidifier;

            /// <summary>
            /// Stored independently of m_enumCompressionChiller and m_enumCompressor; nothing keeps
            /// these codes consistent with each other.
            /// </summary>
            short m_enumChiller;
            /// <summary>
            /// Also null by default.
            /// </summary>
            string m_strEnergySource_Chiller;
            short m_enumCompressionChiller;
            short m_enumCompressor;
            short m_enumControlReciprocatingCompressor;
            /// <summary>
            /// This short and m_enumRecooling match by name and type the index parameters of
            /// P6MethodParameters.Get_zeta, which uses such values directly as table indices.
            /// </summary>
            short m_enumRefrigerantMedium;
            /// <summary>
            /// Together with m_fHeatWaterInletTemperature, these match Get_zeta's two float
            /// interpolation inputs by name.
            /// </summary>
            float m_fWaterOutletTemperature;
            float m_fEvaporationTemperature;

            short m_enumRoomSystem;
            short m_enumRecooling;
            short m_enumColdWaterInlet;
            short m_enumRecoolingCircuit;
            bool m_bAdditionalSilencer;
            float m_fHeatWaterInletTemperature;

            short m_enumSteamGeneration;
            
            #endregion
            #region "property blocks"

            /// <summary>
            /// The short-typed codes accept any number; nothing limits them to defined enumeration
            /// values.
            /// </summary>
            public short enumCoolingSystem
            {
                get { return m_enumCoolingSystem; }
                set { m_enumCoolingSystem = value; }
            }
            public float ftheta_VL_Unit
            {
                get { return m_ftheta_VL_Unit; }
                set { m_ftheta_VL_Unit = value; }
            }
            public float ftheta_RL_Unit
            {
                get { return m_ftheta_RL_Unit; }
                set { m_ftheta_RL_Unit = value; }
            }
            public short enumHeatRecovery
            {
                get { return m_enumHeatRecovery; }
                set { m_enumHeatRecovery = value; }
            }
            public bool bIntegratedFluidCirculationSystem
            {
                get { return m_bIntegratedFluidCirculationSystem; }
                set { m_bIntegratedFluidCirculationSystem = value; }
            }
            public short enumTypeWaterMoistener
            {
                get { return m_enumTypeWaterMoistener; }
                set { m_enumTypeWaterMoistener = value; }
            }
            public short enumTypeControl
            {
                get { return m_enumTypeControl; }
                set { m_enumTypeControl = value; }
            }
            public short enumSetpointMoisture
            {
                get { return m_enumSetpointMoisture; }
                set { m_enumSetpointMoisture = value; }
            }

            public short enumTypeSteamMoistener
            {
                get { return m_enumTypeSteamMoistener; }
                set { m_enumTypeSteamMoistener = value; }
            }
            public string strEnergySource_Humidifier
            {
                get { return m_strEnergySource_Humidifier; }
                set { m_strEnergySource_Humidifier = value; }
            }
            public short enumChiller
            {
                get { return m_enumChiller; }
                set { m_enumChiller = value; }
            }
            public string strEnergySource_Chiller
            {
                get { return m_strEnergySource_Chiller; }
                set { m_strEnergySource_Chiller = value; }
            }
            public short enumCompressionChiller
            {
                get { return m_enumCompressionChiller; }
                set { m_enumCompressionChiller = value; }
            }
            public short enumCompressor
            {
                get { return m_enumCompressor; }
                set { m_enumCompressor = value; }
            }

            public short enumControlReciprocatingCompressor
            {
                get { return m_enumControlReciprocatingCompressor; }
                set { m_enumControlReciprocatingCompressor = value; }
            }
            public short enumRefrigerantMedium
            {
                get { return m_enumRefrigerantMedium; }
                set { m_enumRefrigerantMedium = value; }
            }

            /// <summary>
            /// Plain float storage; callers using it as an interpolation input must supply a
            /// meaningful value, since the default is 0.
            /// </summary>
            public float fWaterOutletTemperature
            {
                get { return m_fWaterOutletTemperature; }
                set { m_fWaterOutletTemperature = value; }
            }
            public float fEvaporationTemperature
            {
                get { return m_fEvaporationTemperature; }
                set { m_fEvaporationTemperature = value; }
            }

            public short enumRoomSystem
            {
                get { return m_enumRoomSystem; }
                set { m_enumRoomSystem = value; }
            }
            public short enumRecooling
            {
                get { return m_enumRecooling; }
                set { m_enumRecooling = value; }
            }
            public short enumColdWaterInlet
            {
                get { return m_enumColdWaterInlet; }
                set { m_enumColdWaterInlet = value; }
            }
            public short enumRecoolingCircuit
            {
                get { return m_enumRecoolingCircuit; }
                set { m_enumRecoolingCircuit = value; }
            }
            public bool bAdditionalSilencer
            {
                get { return m_bAdditionalSilencer; }
                set { m_bAdditionalSilencer = value; }
            }
            public float fHeatWaterInletTemperature
            {
                get { return m_fHeatWaterInletTemperature; }
                set { m_fHeatWaterInletTemperature = value; }
            }

            public short enumSteamGeneration
            {
                get { return m_enumSteamGeneration; }
                set { m_enumSteamGeneration = value; }
            }
            #endregion
        }
        #endregion
        
        #region Circuit part
        /// <summary>
        /// Also hidden from COM and also copied on assignment, so edits made on a copy taken from a
        /// container do not reach the stored instance.
        /// </summary>
        [ComVisible(false)]
        public struct structP7DefaultsCircuit
        {

            #region "private declarations"
            //Sheet General (Circuit)
            float m_ftheta_VL_Circuit;
            float m_ftheta_RL_Circuit;
            /// <summary>
            /// The bool flags all default to false, so a fresh instance represents every option
            /// switched off.
            /// </summary>
            bool m_bHydraulicBalance;
            bool m_bHydraulicDecoupling;
            short m_enumOperationModePumps;
            bool m_bOverflowValve;
            /// <summary>
            /// A plain float ratio with no range check; a default instance holds 0.
            /// </summary>
            float m_fRatioVdot_Z;
            bool m_bExistingBuilding;
            bool m_bElectronicAdaption;
            bool m_bPumpControled;

            //Sheet Circuit pipeing
            float m_fL;
            /// <summary>
            /// These piping values are stored as given; a default instance holds 0 for each, so
            /// code that divides by them needs real values first.
            /// </summary>
            float m_fc_cl;
            float m_frho_cl;
            float m_fny_cl;

            //Sheet Circuit Emission
            short m_enumWUeE;
            short m_enumWUeV;
            short m_enumRV;
            short m_enumKT;
            short m_enumUeG;
            short m_enumRSV;
            short m_enumWUe;
            /// <summary>
            /// No range is enforced on this float.
            /// </summary>
            float m_fContribution;
            /// <summary>
            /// The two emission type codes are kept in separate fields and are not checked against
            /// each other.
            /// </summary>
            short m_enumEmissionType_ColdWater;
            short m_enumEmissionType_DirectEvaporation;
            bool m_bDistributionInMashine;
            short m_enumPipePlacement;

            //Sheet Plate Heatexchanger
            float m_fA_K_A_ColdAir;
            float m_fA_K_A_HeatAir;

            #endregion
            #region "property blocks"
            public float ftheta_VL_Circuit
            {
                get { return m_ftheta_VL_Circuit; }
                set { m_ftheta_VL_Circuit = value; }
            }
            public float ftheta_RL_Circuit
            {
                get { return m_ftheta_RL_Circuit; }
                set { m_ftheta_RL_Circuit = value; }
            }
            public bool bHydraulicBalance
            {
                get { return m_bHydraulicBalance; }
                set { m_bHydraulicBalance = value; }
            }
            /// <summary>
            /// Property order differs from field order here; the property bodies are plain
            /// passthroughs, so this has no effect.
            /// </summary>
            public short enumOperationModePumps
            {
                get { return m_enumOperationModePumps; }
                set { m_enumOperationModePumps = value; }
            }
            public bool bHydraulicDecoupling
            {
                get { return m_bHydraulicDecoupling; }
                set { m_bHydraulicDecoupling = value; }
            }
            public bool bOverflowValve
            {
                get { return m_bOverflowValve; }
                set { m_bOverflowValve = value; }
            }
            public float fRatioVdot_Z
            {
                get { return m_fRatioVdot_Z; }
                set { m_fRatioVdot_Z = value; }
            }

            public bool bExistingBuilding
            {
                get { return m_bExistingBuilding; }
                set { m_bExistingBuilding = value; }
            }
            public bool bElectronicAdaption
            {
                get { return m_bElectronicAdaption; }
                set { m_bElectronicAdaption = value; }
            }
            public bool bPumpControled
            {
                get { return m_bPumpControled; }
                set { m_bPumpControled = value; }
            }
            public float fL
            {
                get { return m_fL; }
                set { m_fL = value; }
            }
            public float fc_cl
            {
                get { return m_fc_cl; }
                set { m_fc_cl = value; }
            }
            public float frho_cl
            {
                get { return m_frho_cl; }
                set { m_frho_cl = value; }
            }
            public float fny_cl
            {
                get { return m_fny_cl; }
                set { m_fny_cl = value; }
            }


            /// <summary>
            /// Like every short code in this struct, the value is stored unchanged.
            /// </summary>
            public short enumWUeE
            {
                get { return m_enumWUeE; }
                set { m_enumWUeE = value; }
            }

            public short enumWUeV
            {
                get { return m_enumWUeV; }
                set { m_enumWUeV = value; }
            }
            public short enumRV
            {
                get { return m_enumRV; }
                set { m_enumRV = value; }
            }
            public short enumKT
            {
                get { return m_enumKT; }
                set { m_enumKT = value; }
            }
            public short enumUeG
            {
                get { return m_enumUeG; }
                set { m_enumUeG = value; }
            }
            public short enumRSV
            {
                get { return m_enumRSV; }
                set { m_enumRSV = value; }
            }
            public short enumWUe
            {
                get { return m_enumWUe; }
                set { m_enumWUe = value; }
            }
            public float fContribution
            {
                get { return m_fContribution; }
                set { m_fContribution = value; }
            }
            public short enumEmissionType_ColdWater
            {
                get { return m_enumEmissionType_ColdWater; }
                set { m_enumEmissionType_ColdWater = value; }
            }
            public short enumEmissionType_DirectEvaporation
            {
                get { return m_enumEmissionType_DirectEvaporation; }
                set { m_enumEmissionType_DirectEvaporation = value; }
            }
            public bool bDistributionInMashine
            {
                get { return m_bDistributionInMashine; }
                set { m_bDistributionInMashine = value; }
            }
            public short enumPipePlacement
            {
                get { return m_enumPipePlacement; }
                set { m_enumPipePlacement = value; }
            }

            public float fA_K_A_ColdAir
            {
                get { return m_fA_K_A_ColdAir; }
                set { m_fA_K_A_ColdAir = value; }
            }
            public float fA_K_A_HeatAir
            {
                get { return m_fA_K_A_HeatAir; }
                set { m_fA_K_A_HeatAir = value; }
            }
            #endregion

        }
        #endregion
    }
}
