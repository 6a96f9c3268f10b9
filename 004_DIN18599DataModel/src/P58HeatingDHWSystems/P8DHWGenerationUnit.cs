using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGenerationUnit : P58GenerationUnit
    {
        public P8DHWGeneratorLinkedToHeating GetGenerator(object pStrLinkedGeneratorDHWID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58HeatGeneratorComponent NewGeneratorElectric(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P8DHWGeneratorLinkedToHeating NewGeneratorLinkedToHeating(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58HeatGeneratorSolarComponent NewGeneratorSolar(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58StorageComponent NewStorage(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58StorageComponent GetStorage(string pStrLinkedStorageID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }


        public P8DHWGenerationUnit()
        {
            base.OperatingData = new P8OperatingData();
            base.ResultsEnergy = new P8ResultsEnergyDHW();
            enUnitType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.DHW;
        }

        /// <summary>
        /// The unit's operating data (hot water).
        /// </summary>
        public new P8OperatingData OperatingData
        {
            get { return (P8OperatingData)base.OperatingData; }
            set { base.OperatingData = value; }
        }

        /// <summary>
        /// The unit's energies (hot water).
        /// </summary>
        public new P8ResultsEnergyDHW ResultsEnergy
        {
            get { return (P8ResultsEnergyDHW)base.ResultsEnergy; }
            set { base.ResultsEnergy = value; }
        }
    }
}
