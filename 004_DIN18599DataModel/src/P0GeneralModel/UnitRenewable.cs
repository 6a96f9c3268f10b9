/*
 * Holds a battery, a list of renewable generators and their energy results. AddUp passes straight
 * on to ResultsEnergy.AddUp, and the two Get methods filter Generators by runtime type into new
 * lists. Each call builds a fresh list, so adding to or removing from it leaves Generators
 * unchanged, though the generator objects themselves are shared.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using DIN18599DataModel.P9Renewable;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class UnitRenewable
    {
        public void AddUp()
        {
            ResultsEnergy.AddUp();
        }

        public Battery Battery { get; set; } = new Battery();
        public IBPArrayList<P9RenewableGenerator> Generators { get; set; } = new IBPArrayList<P9RenewableGenerator>();
        /// <summary>
        /// The photovoltaic generators among Generators, in their order.
        /// </summary>
        public IBPArrayList GetPVGenerators()
        {
            IBPArrayList thePVGenerators = new IBPArrayList();
            foreach (P9RenewableGenerator theGenerator in Generators)
            {
                // The is test also accepts subclasses of P9RenewableGeneratorPV.
                if (theGenerator is P9RenewableGeneratorPV)
                {
                    thePVGenerators.Add(theGenerator);
                }
            }
            return thePVGenerators;
        }

        public ResultsEnergy ResultsEnergy { get; set; } = new ResultsEnergy();
        /// <summary>
        /// Independent of Battery, which exists on every instance whether or not this flag is set.
        /// </summary>
        public bool bHasBattery { get; set; }
        public IBPArrayList GetWindGenerators()
        {
            // Same filter as GetPVGenerators, written with LINQ, and also accepting subclasses;
            // the order of Generators is kept.
            return new IBPArrayList(Generators.Cast<P9RenewableGenerator>().Where(theGenerator => theGenerator is P9RenewableGeneratorWind).ToList());
        }
    }
}
