using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.P0GeneralModel;

namespace BeldeRen
{
    /// <summary>
    /// The members every kernel offers: events, method parameters, IO, new buildings, the ground
    /// calculation and the distribution of construction elements to zones.
    /// </summary>
    [ComVisible(true)]
    public interface IBeldeRenBase
    {
        void DistributeConstructionElementsFromBuildingToZones(DIN18599Building pBuilding);

        EventHandling GetEventHandling();

        void ReplaceEventHandler(IDIN18599EventHandling pEventHandling);

        MethodParameters GetMethodParameters();

        IO GetIO();

        void ExitEngine();

        string GetKernelVersion();

        AdditionalInterfaces GetAdditionalInterfaces();

        object GetCalculatorsInterfaces();

        short CalculateHeatTransferToGroundDIN13370(DIN18599Building pBuilding);

        DIN18599Building NewBuilding();

        DIN18599Building NewBuilding(string pID, string pName);

        void UpdateDataBaseAndReferences(DIN18599Building pBuilding);
    }
}
