/*
 * Holds one heating or hot-water generation unit with its generators, storages, storage
 * distribution, geometry, operating data and energy results. NewGeneratorBoiler is the only
 * helper: it builds a boiler component, appends it to Generators and returns it so the caller can
 * fill in the rest.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58GenerationUnit : P0BaseClass
    {
        public ExpenditureNumbers ExpenditureNumbers { get; set; } = new ExpenditureNumbers();
        public IBPArrayList<P58HeatGeneratorComponent> Generators { get; set; } = new IBPArrayList<P58HeatGeneratorComponent>();
        public P0Geometry Geometry { get; set; } = new P0Geometry();
        /// <summary>
        /// No check is made for an existing generator with the same object ID, so two calls with
        /// equal pValue1 add two entries.
        /// </summary>
        public P58HeatGeneratorBoilerComponent NewGeneratorBoiler(string pValue1, string pValue2)
        {
            // A boiler of the unit; its type by strGeneratorID.
            P58HeatGeneratorBoilerComponent theNew = new P58HeatGeneratorBoilerComponent { strObjectID = pValue1, strName = pValue2 };
            Generators.Add(theNew);
            return theNew;
        }

        /// <summary>
        /// Has no initializer, so it stays null until assigned, and readers must check it first.
        /// </summary>
        public P58OperatingData OperatingData { get; set; }
        public P5ResultsEnergyHeat ResultsEnergy { get; set; } = new P5ResultsEnergyHeat();
        public IBPArrayList<P58StorageComponent> Storage { get; set; } = new IBPArrayList<P58StorageComponent>();
        public IBPArrayList<P58Distribution> StorageDistribution { get; set; } = new IBPArrayList<P58Distribution>();
        public bool bAdoptGeometry { get; set; }
        public P58Enums.HeatingDHW enUnitType { get; set; }
        public int enumMultiGeneratorPrinciple { get; set; }
    }
}
