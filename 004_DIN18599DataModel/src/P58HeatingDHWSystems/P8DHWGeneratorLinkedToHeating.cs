/*
 * A DHW generator that takes its heat from a heating generation unit. Its constructor presets the
 * LinkedHeatingStation type.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGeneratorLinkedToHeating : P58HeatGeneratorComponent
    {
        public P8DHWGeneratorLinkedToHeating()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.LinkedHeatingStation;
        }

        /// <summary>
        /// Holds both an object reference and a string ID; nothing here keeps the two in agreement.
        /// </summary>
        public P5HeatGenerationUnit LinkedUnit { get; set; }
        public string strLinkedGeneratorID { get; set; }
    }
}
