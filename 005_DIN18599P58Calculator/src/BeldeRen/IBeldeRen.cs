/*
 * Declares the COM-visible kernel interface, which adds to the base members the calculation of a
 * building, the primary-energy and CO2 emission factors of an energy source, and setting the
 * licence.
 */
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;

namespace BeldeRen
{
    /// <summary>
    /// The DIN V 18599 kernel (KernelNavigator).
    /// </summary>
    [ComVisible(true)]
    public interface IBeldeRen : IBeldeRenBase
    {
        short StartCalculationAccordingDINV18599(DIN18599Building pCalculationData);

        float GetPrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pESrc);

        float GetCO2EmissionFactor(DIN18599Building pBuilding, P1EnergySource pESrc);

        void SetLicence(string pLicenceString);
    }
}
