using System;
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
        public IBPArrayList GetPVGenerators()
        {
            IBPArrayList generators = new IBPArrayList();
            foreach (P9RenewableGenerator generator in Generators)
            {
                if (generator is P9RenewableGeneratorPV)
                {
                    generators.Add(generator);
                }
            }
            return generators;
        }

        public ResultsEnergy ResultsEnergy { get; set; } = new ResultsEnergy();
        public bool bHasBattery { get; set; }
    }
}
