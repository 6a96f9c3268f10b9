/*
 * Builds one method-parameter object for each of parts 1, 2, 3, 4, 58, 6, 7, 9, 10 and the EnEV
 * 2009 tables, stores all ten on the shared AdditionalInterfaces, and keeps the currently selected
 * DataTablesAndStructures. The constructor has to run first, because SetDataBaseobject and the
 * update methods reach the part objects only through that shared instance. SetDataBaseobject then
 * hands the same database to all ten. UpdateDataModelAfterChangeInDataBaseEdition refreshes a
 * building's energy sources and user profiles, and
 * CheckReferenceForMethodParametersAndGetObjectIfOnlyIDIsSet first binds a building to these
 * interfaces and then runs that refresh.
 */
using System.Runtime.InteropServices;
using BeldeRen;
using DIN18599DataModel.DIN18599MethodParameters.EnEV09;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.DIN18599MethodParameters.P2HeatingCooling;
using DIN18599DataModel.DIN18599MethodParameters.P3AirConditioning;
using DIN18599DataModel.DIN18599MethodParameters.P4Lighting;
using DIN18599DataModel.DIN18599MethodParameters.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599MethodParameters.P6Ventilation;
using DIN18599DataModel.DIN18599MethodParameters.P7Cooling;
using DIN18599DataModel.DIN18599MethodParameters.P9Generation;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.DIN18599MethodParameters
{
    /// <summary>
    /// Owns the method parameters of all parts: creates them on the kernel's interfaces and hands
    /// them the database of the selected edition.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class MethodParameters
    {
        /// <summary>
        /// The part objects live on this shared instance, not in fields of this class.
        /// </summary>
        protected AdditionalInterfaces theAdditionalInterfaces;
        /// <summary>
        /// Null until SetDataBaseobject runs; the getter returns whatever was passed last, null
        /// included.
        /// </summary>
        private DataTablesAndStructures m_CurrentlySelectedDataTablesAndStructures;

        public MethodParameters(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            // Each assignment replaces the part object the shared instance held before, so a
            // second MethodParameters built on the same interfaces rebuilds all ten.
            pAdditionalInterfaces.theP1MethodParameters = new P1MethodParameters();
            // P2, P3, P4, P7 and P10 receive the shared instance before the parts after them are
            // assigned, e.g. when P2's constructor runs, the P3 to EnEV09 entries still hold their
            // earlier values.
            pAdditionalInterfaces.theP2MethodParameters = new P2MethodParameters(pAdditionalInterfaces);
            pAdditionalInterfaces.theP3MethodParameters = new P3MethodParameters(pAdditionalInterfaces);
            pAdditionalInterfaces.theP4MethodParameters = new P4MethodParameters(pAdditionalInterfaces);
            pAdditionalInterfaces.theP58MethodParameters = new P58MethodParameters();
            pAdditionalInterfaces.theP6MethodParameters = new P6MethodParameters();
            pAdditionalInterfaces.theP7MethodParameters = new P7MethodParameters(pAdditionalInterfaces);
            pAdditionalInterfaces.theP9MethodParameters = new P9MethodParameters();
            pAdditionalInterfaces.theP10MethodParameters = new P10MethodParameters(pAdditionalInterfaces);
            pAdditionalInterfaces.theEnEV09MethodParameters = new EnEV09MethodParameters();
        }

        public DataTablesAndStructures CurrentlySelectedDataTablesAndStructures
        {
            get { return m_CurrentlySelectedDataTablesAndStructures; }
        }

        /// <summary>
        /// Selects the database whose tables all method parameters read from then on.
        /// </summary>
        public void SetDataBaseobject(DataTablesAndStructures pData)
        {
            // Stored before the parts are told, so CurrentlySelectedDataTablesAndStructures
            // already returns the new database even if one of the calls below throws.
            m_CurrentlySelectedDataTablesAndStructures = pData;
            // All ten parts get the same object reference, so they read one edition.
            theAdditionalInterfaces.theP1MethodParameters.SetDataTablesAndStructuresObject(pData);
            theAdditionalInterfaces.theP2MethodParameters.SetDataTablesAndStructuresObject(pData);
            theAdditionalInterfaces.theP3MethodParameters.SetDataTablesAndStructuresObject(pData);
            theAdditionalInterfaces.theP4MethodParameters.SetDataTablesAndStructuresObject(pData);
            theAdditionalInterfaces.theP58MethodParameters.SetDataTablesAndStructuresObject(pData);
            theAdditionalInterfaces.theP6MethodParameters.SetDataTablesAndStructuresObject(pData);
            theAdditionalInterfaces.theP7MethodParameters.SetDataTablesAndStructuresObject(pData);
            theAdditionalInterfaces.theP9MethodParameters.SetDataTablesAndStructuresObject(pData);
            theAdditionalInterfaces.theEnEV09MethodParameters.SetDataTablesAndStructuresObject(pData);
            theAdditionalInterfaces.theP10MethodParameters.SetDataTablesAndStructuresObject(pData);
        }

        /// <summary>
        /// Brings the building's copies of database entries (energy sources, standard user
        /// profiles) to the values of the selected database.
        /// </summary>
        public void UpdateDataModelAfterChangeInDataBaseEdition(DIN18599Building pBuilding)
        {
            // The summary ties these refreshes to the selected database, so SetDataBaseobject
            // should come before this call; energy sources are refreshed first through P1, then
            // user profiles through P10.
            theAdditionalInterfaces.theP1MethodParameters.UpdateReferencesEnergySources(pBuilding);
            theAdditionalInterfaces.theP10MethodParameters.UpdateReferencesUserProfiles(pBuilding);
        }

        /// <summary>
        /// Binds the building to this kernel's interfaces, so that references given only by ID are
        /// looked up in its database.
        /// </summary>
        public void CheckReferenceForMethodParametersAndGetObjectIfOnlyIDIsSet(DIN18599Building pBuilding)
        {
            // Overwrites any earlier binding, e.g. of a building read or cloned under another
            // kernel, so the refresh that follows runs against this kernel's parts.
            pBuilding.AdditionalInterfaces = theAdditionalInterfaces;
            UpdateDataModelAfterChangeInDataBaseEdition(pBuilding);
        }

        /// <summary>
        /// The base class returns its input unchanged, e.g. 1.8 gives 1.8; it is virtual so a
        /// derived class can return another factor.
        /// </summary>
        public virtual float GetCurrentPrimaryEnergyFactorForElectricity(float pValue)
        {
            return pValue;
        }
    }
}
