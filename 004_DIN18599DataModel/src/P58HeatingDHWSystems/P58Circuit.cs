/*
 * A heating or hot-water circuit built on P0CircuitHVAC. It removes emissions by ID and creates
 * distributions typed by the circuit's own runtime class. It also carries geometry, operating
 * data, energy results and a reference list.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58Circuit : P0CircuitHVAC
    {
        /// <summary>
        /// Walks backwards so that RemoveAt does not shift items not yet visited. Every emission
        /// with a matching ID is removed, not just the first, and no match leaves the list
        /// unchanged.
        /// </summary>
        public void DeleteEmission(string pSDHWDelete)
        {
            for (int i = Emissions.Count - 1; i >= 0; i--)
            {
                if (Emissions[i].strObjectID == pSDHWDelete)
                {
                    Emissions.RemoveAt(i);
                }
            }
        }

        public P0Geometry Geometry { get; set; } = new P0Geometry();
        public P8DHWDistribution NewDistribution(string pValue1, string pValue2)
        {
            // A distribution of the circuit: of hot water in a hot-water circuit, else of heat.
            P8DHWDistribution theNew = new P8DHWDistribution { strObjectID = pValue1, strName = pValue2 };
            // The type follows the runtime class: a P8DHWCircuit gets DHW, and any other circuit,
            // such as a plain P58Circuit, gets HEATING.
            theNew.enTypeOfDistribution = this is P8DHWCircuit ? DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.DHW : DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW.HEATING;
            Distributions.Add(theNew);
            return theNew;
        }

        /// <summary>
        /// No default; null until assigned.
        /// </summary>
        public P58OperatingData OperatingData { get; set; }
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        public IBPArrayList alReferenceList { get; set; } = new IBPArrayList();
    }
}
