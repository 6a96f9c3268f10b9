/*
 * Heating generation unit: sets its unit type and heating operating data at construction, exposes
 * that data again under its own type, and can add hall generators to its list.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatGenerationUnit : P58GenerationUnit
    {
        /// <summary>
        /// Builds a hall-heating generator with pValue1 as strObjectID and pValue2 as strName,
        /// appends it to Generators and returns it. Nothing checks for an existing ID, so two calls
        /// with the same arguments add two entries.
        /// </summary>
        public P58HeatGeneratorComponent NewGeneratorHallDecentral(string pValue1, string pValue2)
        {
            P58HeatGeneratorHallHeatingComponent theNew = new P58HeatGeneratorHallHeatingComponent { strObjectID = pValue1, strName = pValue2 };
            Generators.Add(theNew);
            return theNew;
        }

        public float[] fQdot_d_in { get; set; } = new float[12];

        public P5HeatGenerationUnit()
        {
            // The OperatingData getter below casts base.OperatingData to P5OperatingData, and this
            // assignment keeps that cast valid; a different type assigned through the base would
            // make the getter throw InvalidCastException.
            base.OperatingData = new P5OperatingData();
            enUnitType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.HEATING;
        }

        /// <summary>
        /// The unit's operating data (heating).
        /// </summary>
        public new P5OperatingData OperatingData
        {
            get { return (P5OperatingData)base.OperatingData; }
            set { base.OperatingData = value; }
        }
    }
}
