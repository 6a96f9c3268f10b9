/*
 * Sets up one calculation kernel. The constructor fills a shared AdditionalInterfaces context
 * (events, IO, method parameters, element distribution) and loads the embedded database into the
 * method parameters. It then creates the part calculators into a CalculatorsInterfaces container
 * and builds the calculation controller on both containers. The public methods are COM-visible
 * entry points that bind a building to the shared context and hand it on to the controller, the
 * ground heat-transfer calculator, the P1 calculator or the distribution helper. Errors are
 * reported through the context's event handler when one is set, so replacing that handler changes
 * where this class and the controller report later messages.
 */
using DIN13370ForSOLRETEC18599Kernel;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.SimplifiedDistribution;
using DIN18599P1Calculator;
using DIN18599P2Calculator;
using DIN18599P3Calculator;
using DIN18599P4Calculator;
using DIN18599P58Calculator;
using DIN18599P7Calculator;
using DIN18599P9Calculator;
using BeldeRen.Properties;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BeldeRen
{
    /// <summary>
    /// AutoDual together with ComVisible exposes the public methods below to COM clients through a
    /// generated dual class interface, in addition to normal .NET use.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class KernelNavigator : IBeldeRen, IBeldeRenBase
    {
        /// <summary>
        /// Shared context: the IO and method-parameter objects, every calculator, the controller
        /// and each bound building receive this same instance, so swapping a member such as
        /// theEvents here is seen by any code that reads it through the context.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces = new AdditionalInterfaces();
        /// <summary>
        /// Filled in the constructor; P1, P2, the controller and the ground calculator receive this
        /// container so they can reach the other calculators.
        /// </summary>
        internal CalculatorsInterfaces theCalculatorsInterfaces = new CalculatorsInterfaces();

        private P1NavigatorCalulationControl m_CalculationControl;
        private DIN13370ForKernel m_Calculator13370 = new DIN13370ForKernel();

        public KernelNavigator()
        {
            // IO and method parameters must exist before the database load below, which uses both,
            // and the calculators are created only after the context is complete.
            theAdditionalInterfaces.theEvents = new DIN18599DataModel.DIN18599EventHandling.EventHandling();
            theAdditionalInterfaces.theIIO = new DIN18599DataModel.DIN18599IO.IO(theAdditionalInterfaces);
            theAdditionalInterfaces.theMethodParameters = new DIN18599DataModel.DIN18599MethodParameters.MethodParameters(theAdditionalInterfaces);
            theAdditionalInterfaces.theDistributionOfCEsFromBuildingToZone = new DistributeCEsFromBuildingToZone();

            // The embedded database bytes are wrapped in a stream, deserialised by the IO object
            // and handed to the method parameters; the as-cast yields null when the object read is
            // not a DataTablesAndStructures, and the using block disposes the stream afterwards.
            using (Stream stream = new MemoryStream(Resources.DataBase2007))
            {
                theAdditionalInterfaces.theMethodParameters.SetDataBaseobject(theAdditionalInterfaces.theIIO.ReadObjectFromStream(stream, true) as DataTablesAndStructures);
            }

            // P1 and P2 get both containers, the remaining calculators only the shared context.
            theCalculatorsInterfaces.CalculatorP1 = new P1Calculator(theAdditionalInterfaces, theCalculatorsInterfaces);
            theCalculatorsInterfaces.CalculatorP2 = new P2Calculator(theAdditionalInterfaces, theCalculatorsInterfaces);
            theCalculatorsInterfaces.CalculatorP3 = new P3Calculator(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP4 = new P4Calculator(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP58 = new P58Calculator(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP7 = new P7Calculator(theAdditionalInterfaces);
            theCalculatorsInterfaces.CalculatorP9 = new P9Calculator(theAdditionalInterfaces);

            // Created after every calculator, so the controller shares the fully populated
            // containers.
            m_CalculationControl = new P1NavigatorCalulationControl(theAdditionalInterfaces, theCalculatorsInterfaces);

            m_Calculator13370.AdviseMethodParameters(theAdditionalInterfaces, theCalculatorsInterfaces);
        }

        /// <summary>
        /// Returns -1 after raising error 21 when the building, viewed as P0BaseClass, is null;
        /// otherwise the building is rebound to this kernel's context and the controller's result
        /// is returned, which is the warning count or -1 on failure.
        /// </summary>
        public short StartCalculationAccordingDINV18599(DIN18599Building pCalculationData)
        {
            if (pCalculationData as P0BaseClass == null)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(21, "P1_Navigator_Error_0001", false);
                }
                return -1;
            }

            UpdateDataBaseAndReferences(pCalculationData);
            return m_CalculationControl.RunFullCalculation(pCalculationData);
        }

        public EventHandling GetEventHandling()
        {
            return theAdditionalInterfaces.theEvents;
        }

        public void ReplaceEventHandler(IDIN18599EventHandling pEventHandling)
        {
            // The cast throws InvalidCastException for implementations that are not EventHandling;
            // passing null clears the handler, after which the null-checked error and warning
            // calls are skipped.
            theAdditionalInterfaces.theEvents = (EventHandling)pEventHandling;
        }

        public MethodParameters GetMethodParameters()
        {
            return theAdditionalInterfaces.theMethodParameters;
        }

        public IO GetIO()
        {
            return theAdditionalInterfaces.theIIO;
        }

        public AdditionalInterfaces GetAdditionalInterfaces()
        {
            return theAdditionalInterfaces;
        }

        /// <summary>
        /// Returned as Object rather than CalculatorsInterfaces, so callers must cast it.
        /// </summary>
        public Object GetCalculatorsInterfaces()
        {
            return theCalculatorsInterfaces;
        }

        public void ExitEngine()
        {
        }

        public string GetKernelVersion()
        {
            // The assembly version is appended at the end; if it is null, the null-conditional
            // leaves the text ending after "Version: ".
            return "solretec18599kernel for DIN V 18599\r\n" +
             "Bravavex Institut für Bauphysik\r\n" +
             "Copyright: 2006\r\n" +
             "Version: " + GetType().Assembly.GetName().Version?.ToString();
        }

        public short CalculateHeatTransferToGroundDIN13370(DIN18599Building pBuilding)
        {
            // Binds the building only when it has no context yet, unlike
            // UpdateDataBaseAndReferences, which always overwrites; a null building is passed to
            // the ground calculator unchanged.
            if (pBuilding != null && pBuilding.AdditionalInterfaces == null)
            {
                pBuilding.AdditionalInterfaces = theAdditionalInterfaces;
            }
            return m_Calculator13370.CalculateHeatTransferToGroundDIN13370(pBuilding, false);
        }

        public DIN18599Building NewBuilding()
        {
            return new DIN18599Building(theAdditionalInterfaces);
        }

        public DIN18599Building NewBuilding(string pID, string pName)
        {
            return new DIN18599Building(pID, pName, theAdditionalInterfaces);
        }

        /// <summary>
        /// Three cases: no energy source gives 0, no building gives the source's own ff_p, and only
        /// with both does the P1 calculator work out the factor.
        /// </summary>
        public float GetPrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pESrc)
        {
            if (pESrc as P0BaseClass == null)
            {
                return 0;
            }
            else if (pBuilding as P0BaseClass == null)
            {
                return pESrc.ff_p;
            }
            return theCalculatorsInterfaces.CalculatorP1.GetPrimaryEnergyFactor(pBuilding, pESrc);
        }

        /// <summary>
        /// Same case split as GetPrimaryEnergyFactor, falling back to the source's own fCO2.
        /// </summary>
        public float GetCO2EmissionFactor(DIN18599Building pBuilding, P1EnergySource pESrc)
        {
            if (pESrc as P0BaseClass == null)
            {
                return 0;
            }
            else if (pBuilding as P0BaseClass == null)
            {
                return pESrc.fCO2;
            }
            return theCalculatorsInterfaces.CalculatorP1.GetCO2EmissionFactor(pBuilding, pESrc);
        }

        /// <summary>
        /// Overwrites any existing context unconditionally; pBuilding must not be null, or a
        /// NullReferenceException results.
        /// </summary>
        public void UpdateDataBaseAndReferences(DIN18599Building pBuilding)
        {
            pBuilding.AdditionalInterfaces = theAdditionalInterfaces;
        }

#pragma warning disable CS1591 // Fehlender„XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        public void DistributeConstructionElementsFromBuildingToZones(DIN18599Building pBuilding)
#pragma warning restore CS1591 // Fehlender„XML“-Kommentar für öffentlich sichtbaren Typ oder Element
        {
            // A null building is ignored without any event.
            if (pBuilding as P0BaseClass == null)
            {
                return;
            }
            // Any exception from the distribution is caught and reported as error 42 with source,
            // message and stack trace, and is not rethrown to the caller.
            try
            {
                theAdditionalInterfaces.theDistributionOfCEsFromBuildingToZone.Distribute(pBuilding);
            }
            catch (Exception e)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(42, "general_error_0001",
                        e.Source + ": " + e.Message + "\r\n" + e.StackTrace, false);
                }
            }
        }

        public void SetLicence(string pLicenceString)
        {
        }
    }
}
