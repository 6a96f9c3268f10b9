using System.Runtime.InteropServices;

using DIN18599DataModel.P0GeneralModel;
using DIN18599MethodParameters = DIN18599DataModel.DIN18599MethodParameters;
using DIN18599IO = DIN18599DataModel.DIN18599IO;
using DIN18599EventHandling = DIN18599DataModel.DIN18599EventHandling;

using BeldeRen;

namespace VelvaFen
{
    /// <summary>
    /// main Kernel comfort input interface
    /// </summary>
    [ComVisible(true)]
    public interface IVelvaFen : IBeldeRenBase
    {
        /// <summary>
        /// the main Kernel call to calculate the final energy and the demands
        /// </summary>
        /// <param name="pOriginalBuilding">the building to calculate for</param>
        /// <returns>the calculated building</returns>
        DIN18599Building CalculateForEnEV13(DIN18599Building pOriginalBuilding);

        /// <summary>
        /// the main Kernel call to calculate the final energy and the demands
        /// </summary>
        /// <param name="pOriginalBuilding">the building to calculate for</param>
        /// <returns>the calculated building</returns>
        DIN18599Building CalculateForEnEV16(DIN18599Building pOriginalBuilding);

        /// <summary>
        /// the main Kernel call to calculate the final energy and the demands
        /// </summary>
        /// <param name="pOriginalBuilding">the building to calculate for</param>
        /// <returns>the calculated building</returns>
        DIN18599Building CalculateForKfW13(DIN18599Building pOriginalBuilding);

        /// <summary>
        /// the main Kernel call to calculate the final energy and the demands
        /// </summary>
        /// <param name="pOriginalBuilding">the building to calculate for</param>
        /// <returns>the calculated building</returns>
        DIN18599Building CalculateForKfW16(DIN18599Building pOriginalBuilding);

        /// <summary>
        /// calculates the supplement 2 database input parameters for the assigment of the transmittance depending on the u-value into the table
        /// </summary>
        /// <param name="pBuilding">the building to calculate for</param>
        /// <returns>success</returns>
        bool CalculateSupplement2EnEV13(DIN18599Building pBuilding);

        /// <summary>
        /// calculates the supplement 2 database input parameters for the assigment of the transmittance depending on the u-value into the table
        /// </summary>
        /// <param name="pBuilding">the building to calculate for</param>
        /// <returns>success</returns>
        bool CalculateSupplement2EnEV16(DIN18599Building pBuilding);

        /// <summary>
        /// No value is returned, so whatever this call distributes can only show up as changes to
        /// the building that is passed in.
        /// </summary>
        void DistributeConstructionElementsFromBuildingToZones(DIN18599Building pBuilding);

        DIN18599EventHandling.EventHandling GetEventHandling();
        /// <summary>
        /// This accepts any implementation of the event handling interface, while GetEventHandling
        /// returns the concrete EventHandling type.
        /// </summary>
        void ReplaceEventHandler(DIN18599EventHandling.IDIN18599EventHandling pEventHandling);
        DIN18599MethodParameters.MethodParameters GetMethodParameters();
        DIN18599IO.IO GetIO();
        void ExitEngine();
        string GetKernelVersion();
        AdditionalInterfaces GetAdditionalInterfaces();
        /// <summary>
        /// The result is typed as object, so COM callers have to query or cast it to the interface
        /// they expect before using it.
        /// </summary>
        object GetCalculatorsInterfaces();
        /// <summary>
        /// <para>DIN 13370 definitions of the heat transfer towards the ground</para>
        /// </summary>
        /// <param name="pBuilding">the building to be processed</param>
        short CalculateHeatTransferToGroundDIN13370(DIN18599Building pBuilding);
        /// <returns>Building with respectively filled properties</returns>
        DIN18599Building NewBuilding();
        /// <param name="pID">The ID of the building to be loaded from the database</param>
        /// <param name="pName">The name of the building to be loaded from the database</param>
        /// <returns>Building with respectively filled properties</returns>
        DIN18599Building NewBuilding(string pID, string pName);
        /// <summary>
        /// Because this interface is COM visible, clients bind to its members in declaration order,
        /// so new members go after this one and existing signatures and order stay unchanged.
        /// </summary>
        void UpdateDataBaseAndReferences(DIN18599Building pBuilding);
    };
}
