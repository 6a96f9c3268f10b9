/*
 * A distribution holding its pipe sections and pumps in two lists, with energy results and whether
 * it carries heat or hot water. NewPipe and NewPump create a component with the given ID and name,
 * append it, and return it for the caller to fill.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58Distribution : P0BaseClass
    {
        /// <summary>
        /// IDs are not checked for duplicates, so calling twice with the same ID adds two pipes.
        /// </summary>
        public P58CircuitPipeComponent NewPipe(string pValue1, string pValue2)
        {
            // A pipe section of the distribution; its type by strPipeID.
            P58CircuitPipeComponent theNew = new P58CircuitPipeComponent { strObjectID = pValue1, strName = pValue2 };
            Pipes.Add(theNew);
            return theNew;
        }

        public P58CircuitPumpComponent NewPump(string pValue1, string pValue2)
        {
            P58CircuitPumpComponent theNew = new P58CircuitPumpComponent { strObjectID = pValue1, strName = pValue2 };
            Pumps.Add(theNew);
            return theNew;
        }

        public IBPArrayList<P58CircuitPipeComponent> Pipes { get; set; } = new IBPArrayList<P58CircuitPipeComponent>();
        public IBPArrayList<P58CircuitPumpComponent> Pumps { get; set; } = new IBPArrayList<P58CircuitPumpComponent>();
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        /// <summary>
        /// Holds the enum's default value until assigned.
        /// </summary>
        public P58Enums.HeatingDHW enTypeOfDistribution { get; set; }
    }
}
