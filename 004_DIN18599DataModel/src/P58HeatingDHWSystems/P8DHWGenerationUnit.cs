/*
 * A DHW generation unit. The constructor puts P8OperatingData and P8ResultsEnergyDHW into the base
 * slots and sets the unit type to DHW. The `new` properties then return those objects with their
 * specific types. The factory methods add generators or storage to the inherited lists and return
 * them. The two lookups search those lists by ID and return the first match, or null when there is
 * none.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGenerationUnit : P58GenerationUnit
    {
        /// <summary>
        /// The parameter is object. `as string` turns any non-string argument into null, and a null
        /// key matches only a generator whose strObjectID is also null.
        /// </summary>
        public P8DHWGeneratorLinkedToHeating GetGenerator(object pStrLinkedGeneratorDHWID)
        {
            // The generator of the unit that takes its heat from a heating generator, by ID.
            foreach (P58HeatGeneratorComponent theGenerator in Generators)
            {
                // The type test runs first, so other generator kinds with the same ID are passed
                // over, and the cast below cannot fail.
                if (theGenerator is P8DHWGeneratorLinkedToHeating && theGenerator.strObjectID == pStrLinkedGeneratorDHWID as string)
                {
                    return (P8DHWGeneratorLinkedToHeating)theGenerator;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a plain P58HeatGeneratorComponent, not a P8DHWGeneratorElectric. Only the
        /// ElectricDHW generation type marks it as electric.
        /// </summary>
        public P58HeatGeneratorComponent NewGeneratorElectric(string pValue1, string pValue2)
        {
            // An electric water heater (instantaneous or small storage) of the unit.
            P58HeatGeneratorComponent theNew = new P58HeatGeneratorComponent { strObjectID = pValue1, strName = pValue2 };
            theNew.enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.ElectricDHW;
            Generators.Add(theNew);
            return theNew;
        }

        /// <summary>
        /// The returned generator can be found again through GetGenerator with the same ID.
        /// </summary>
        public P8DHWGeneratorLinkedToHeating NewGeneratorLinkedToHeating(string pValue1, string pValue2)
        {
            // Hot water from a generator of a heating unit (combined generation), named by strLinkedGeneratorID.
            P8DHWGeneratorLinkedToHeating theNew = new P8DHWGeneratorLinkedToHeating { strObjectID = pValue1, strName = pValue2 };
            Generators.Add(theNew);
            return theNew;
        }

        /// <summary>
        /// Unlike the other factories, this one presets no type field.
        /// </summary>
        public P58HeatGeneratorSolarComponent NewGeneratorSolar(string pValue1, string pValue2)
        {
            P58HeatGeneratorSolarComponent theNew = new P58HeatGeneratorSolarComponent { strObjectID = pValue1, strName = pValue2 };
            Generators.Add(theNew);
            return theNew;
        }

        public P58StorageComponent NewStorage(string pValue1, string pValue2)
        {
            // A hot-water storage of the unit; its type by strStorageID.
            P58StorageComponent theNew = new P58StorageComponent { strObjectID = pValue1, strName = pValue2 };
            // The unit type is stored as a short, hence the cast from the HeatingDHW enum.
            theNew.enUnitType = (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.DHW;
            Storage.Add(theNew);
            return theNew;
        }

        /// <summary>
        /// Uses ordinal string equality, so IDs differing only in case do not match. Returns the
        /// first hit, or null if nothing matches.
        /// </summary>
        public P58StorageComponent GetStorage(string pStrLinkedStorageID)
        {
            foreach (P58StorageComponent theStorage in Storage)
            {
                if (theStorage.strObjectID == pStrLinkedStorageID)
                {
                    return theStorage;
                }
            }
            return null;
        }


        /// <summary>
        /// Replacing the base objects here is what makes the casting properties below valid on a
        /// new instance.
        /// </summary>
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
            // If the base slot holds any other operating-data type, this cast throws
            // InvalidCastException. A null value comes back as null.
            get { return (P8OperatingData)base.OperatingData; }
            set { base.OperatingData = value; }
        }

        /// <summary>
        /// The unit's energies (hot water).
        /// </summary>
        public new P8ResultsEnergyDHW ResultsEnergy
        {
            // Same rule as OperatingData: a foreign results type in the base slot throws
            // InvalidCastException on read.
            get { return (P8ResultsEnergyDHW)base.ResultsEnergy; }
            set { base.ResultsEnergy = value; }
        }
    }
}
