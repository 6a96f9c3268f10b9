/*
 * Holds the usage boundary conditions of one zone as settable values; Zone keeps one instance.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Usage boundary conditions of a zone.
    /// </summary>
    public class UsageBoundaryCondition
    {
        public float AnnualPeriodOfUsage { get; set; }
        public float DailyHoursOfUsage { get; set; }
        /// <summary>
        /// This single float sits beside HeatDemandDHW, which gives hot-water heat demand per area
        /// per year and per day; nothing here keeps the two in step.
        /// </summary>
        public float DHWDemand { get; set; }
        public HeatDemandDHW HeatDemandDHW { get; set; }
        public float HeatInputFromPersonsAndTechnicalDevices { get; set; }
        public float LightingMaintenanceValue { get; set; }
        public float MinimumOutsideAirExchange { get; set; }
        public float MinimumOutsideAirVolumeFlow { get; set; }
        public float RoomSetTemperatureCooling { get; set; }
        public float RoomSetTemperatureHeating { get; set; }
    }
}
