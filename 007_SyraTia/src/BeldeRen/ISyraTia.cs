using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599MethodParameters;

namespace BeldeRen
{
    /// <summary>
    /// Interface for kenel version including DIN V 18599
    /// </summary>
    [ComVisible(true)]
    public interface ISyraTia : IBeldeRenBase
    {
        /// <summary>
        /// Calculation of the Building consumption energy
        /// </summary>
        /// <param name="pBuildingToCalculate">the Building</param>
        short CalculateForDIN18599Ver2018(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuildingToCalculate);
        
        /// <summary>
        /// Sets the maximum number of iterations of the calculation.
        /// </summary>
        void SetMaxNumberIterations(short sNum);

        /// <summary>
        /// Distributes the construction elements from building to zones.
        /// </summary>
        /// <param name="pBuilding">The p building.</param>
        void DistributeConstructionElementsFromBuildingToZones(
            DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding);

        /// <summary>
        /// Get the event handling object
        /// </summary>
        EventHandling GetEventHandling();

        /// <summary>
        /// Replace the event handler
        /// </summary>
        /// <param name="pEventHandling">the new event handling</param>
        void ReplaceEventHandler(IDIN18599EventHandling pEventHandling);

        /// <summary>
        /// Request pointer to the method parameter object in the calculation kernel
        /// </summary>
        /// <returns>method parameter object</returns>
        MethodParameters GetMethodParameters();

        /// <summary>
        /// Get the IO class to work with the engine
        /// </summary>
        /// <returns>class to work with the engine</returns>
        IO GetIO();

        /// <summary>
        /// exit the calculation kernel
        /// </summary>
        void ExitEngine();

        /// <summary>
        /// Diagnosis, tells the kernel version
        /// </summary>
        /// <returns>returns the name and version of the kernel</returns>
        string GetKernelVersion();

        /// <summary>
        /// Wird gebraucht damit der IO Layer auf das Objekt
        /// zugreifen kann welches die Schnittstelle implementiert.
        /// DO NOT USE!!!
        /// </summary>
        AdditionalInterfaces GetAdditionalInterfaces();

        /// <summary>
        /// CalculatorsInterfaces
        /// DO NOT USE!!!
        /// </summary>
        object GetCalculatorsInterfaces();

        /// <summary>
        /// Gets the ground losses according to DIN 13370
        /// </summary>
        short CalculateHeatTransferToGroundDIN13370(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding);

        /// <summary>
        /// Create a new building object
        /// should not be used, because the building object has to be initialised
        /// </summary>
        /// <returns>New building object</returns>
        DIN18599DataModel.P0GeneralModel.DIN18599Building NewBuilding();

        /// <summary>
        /// Create a new building object
        /// </summary>
        /// <param name="pID">ID of the building object</param>
        /// <param name="pName">Name of the building object</param>
        /// <returns>New building object</returns>
        DIN18599DataModel.P0GeneralModel.DIN18599Building NewBuilding(string pID, string pName);

        /// <summary>
        /// Before DIN18599 3.2014 was not possible to create CO2 emission and primary energy factors
        /// of different buildings in one rechnung. This function will update the data base for 
        /// all relevant parameters with respect to the current building.
        /// </summary>
        /// <param name="pBuilding">the building</param>
        void UpdateDataBaseAndReferences(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding);

        /// <summary>
        /// Transfers the ventilation from version4.
        /// </summary>
        /// <param name="pBuilding">The p building.</param>
        bool TransferVentilationFromVersion4(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding);
    }
}
