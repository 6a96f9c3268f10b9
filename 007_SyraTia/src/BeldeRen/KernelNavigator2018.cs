/*
 * Sets up a DIN V 18599 2018 calculation kernel that is exposed to COM. The constructor fills one
 * shared AdditionalInterfaces with event handling, IO, the 2018 method parameters and the zone
 * distributor, and loads the method-parameter database from an embedded resource. It then builds
 * the part calculators P1 to P9 into a CalculatorsInterfaces bag. Both bags go to the P1 navigator
 * control and to the DIN 13370 ground calculator, so every part works on the same state.
 * Calculation calls first bind the building to that shared AdditionalInterfaces, then hand control
 * to the navigator or the ground calculator.
 */
namespace BeldeRen
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class KernelNavigator2018 : ISyraTia
    {
        /// <summary>
        /// Runs the full calculation; it is created last in the constructor because it needs the
        /// filled calculator bag.
        /// </summary>
        private P1NavigatorCalulationControl theP1NavigatorCalulationControl;
        internal AdditionalInterfaces additionalInterfaces = new AdditionalInterfaces();
        internal CalculatorsInterfaces calculatorsInterfaces = new CalculatorsInterfaces();
        private DIN13370ForSOLRETEC18599Kernel.DIN13370ForKernel theBeldeRenDIN13370 = new DIN13370ForSOLRETEC18599Kernel.DIN13370ForKernel();

        #region Constructors
        public KernelNavigator2018()
        {
            // The database load below needs theIIO and theMethodParameters to be set first, so
            // these assignments must come before it.
            additionalInterfaces.theEvents = new DIN18599DataModel.DIN18599EventHandling.EventHandling();
            additionalInterfaces.theIIO = new DIN18599DataModel.DIN18599IO.IO(additionalInterfaces);
            additionalInterfaces.theMethodParameters = new DIN18599DataModel.DIN18599MethodParameters.MethodParameters2018(additionalInterfaces);
            additionalInterfaces.theDistributionOfCEsFromBuildingToZone = new DIN18599DataModel.SimplifiedDistribution.DistributeCEsFromBuildingToZone();

            //load Database strings
            using (System.IO.Stream stream = new System.IO.MemoryStream(SyraTia.Properties.Resources.method_parameters_DIN_18599_4_2018__2018))
            {
                // The as cast gives null when the stream does not hold a DataTablesAndStructures,
                // and that null is what gets stored.
                additionalInterfaces.theMethodParameters.SetDataBaseobject(additionalInterfaces.theIIO.ReadObjectFromStream(stream, true) as DIN18599DataModel.DIN18599MethodParameters.DataTablesAndStructures);
            }

            // P1 and P2 also get the calculator bag so they can reach other part calculators, but
            // when they are built the P3 to P9 entries of the bag are still unset.
            calculatorsInterfaces.CalculatorP1 = new SyraTia.P1Calculator2018.P1Calc2018(additionalInterfaces, calculatorsInterfaces);
            calculatorsInterfaces.CalculatorP2 = new SyraTia.P2Calculator2018.P2Calc2018(additionalInterfaces, calculatorsInterfaces);
            calculatorsInterfaces.CalculatorP3 = new SyraTia.P3Calculator2018.P3Calc2018(additionalInterfaces);
            calculatorsInterfaces.CalculatorP4 = new SyraTia.P4Calculator2018.P4Calc2018(additionalInterfaces);
            calculatorsInterfaces.CalculatorP58 = new SyraTia.P58Calculator2018.P58Calc2018(additionalInterfaces);
            calculatorsInterfaces.CalculatorP7 = new SyraTia.P7Calculator2018.P7Calc2018(additionalInterfaces);
            // One P9 instance is shared: it is stored both in the bag and in the P58 calculator's
            // m_CalculatorP9 field.
            calculatorsInterfaces.CalculatorP9 = calculatorsInterfaces.CalculatorP58.m_CalculatorP9 = new SyraTia.P9Calculator2018.P9Calc2018(additionalInterfaces);

            theP1NavigatorCalulationControl = new P1NavigatorCalulationControl(additionalInterfaces, calculatorsInterfaces);
            // The DIN 13370 calculator gets the same two bags, so ground-loss results use the same
            // method parameters and events as the main calculation.
            theBeldeRenDIN13370.AdviseMethodParameters(additionalInterfaces, calculatorsInterfaces);

        }
        #endregion

        #region Methods
        public short CalculateForDIN18599Ver2018
            (DIN18599DataModel.P0GeneralModel.DIN18599Building pCalculationData)
        {
            // A null building raises error 21 through the event handler, if one is set, and
            // returns -1 without calculating.
            if (pCalculationData == null)
            {
                if (additionalInterfaces.theEvents != null)
                    additionalInterfaces.theEvents.TriggerError(21, "P1_Navigator_Error_0001", false);
                return -1;
            }
            // Binds the building to this kernel's shared interfaces, overwriting any earlier
            // binding, before the navigator runs.
            UpdateDataBaseAndReferences(pCalculationData);

            return theP1NavigatorCalulationControl.RunTheFullCalculation(pCalculationData, false, "DINV18599Ver2018", false);
        }

        public void SetMaxNumberIterations(short sNum)
        {
            // Only stores the limit on the navigator, so it takes effect on the next
            // RunTheFullCalculation.
            theP1NavigatorCalulationControl.sMaxNumberIterations = sNum;
        }

        public AdditionalInterfaces GetAdditionalInterfaces()
        {
            return additionalInterfaces;
        }

        public object GetCalculatorsInterfaces()
        {
            return calculatorsInterfaces;
        }

        public DIN18599DataModel.DIN18599EventHandling.EventHandling GetEventHandling()
        {
            return additionalInterfaces.theEvents;
        }

        public void ReplaceEventHandler(DIN18599DataModel.DIN18599EventHandling.IDIN18599EventHandling pEventHandling)
        {
            // A handler that is not an EventHandling makes this cast throw InvalidCastException,
            // and the old handler stays in place.
            additionalInterfaces.theEvents
                = (DIN18599DataModel.DIN18599EventHandling.EventHandling)pEventHandling;
        }

        public DIN18599DataModel.DIN18599MethodParameters.MethodParameters GetMethodParameters()
        {
            return additionalInterfaces.theMethodParameters;
        }

        public DIN18599DataModel.DIN18599IO.IO GetIO()
        {
            return additionalInterfaces.theIIO;
        }

        public string GetKernelVersion()
        {
            // When the assembly version is null, ?. yields null and the concatenation appends
            // nothing after "Version: ".
            return "solretec18599kernel for DIN V 18599\r\nContoso Research Center\r\n" +
                        "Copyright: 2006\r\n" +
                        "Version: " + this.GetType().Assembly.GetName().Version?.ToString();
        }

        public void ExitEngine()
        {
        }

        public short CalculateHeatTransferToGroundDIN13370(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            // Unlike CalculateForDIN18599Ver2018, this binds only a building that has no
            // AdditionalInterfaces yet and keeps an existing binding; a null building is passed on
            // unchanged.
            if (pBuilding != null && pBuilding.AdditionalInterfaces == null)
                pBuilding.AdditionalInterfaces = additionalInterfaces;

            return theBeldeRenDIN13370.CalculateHeatTransferToGroundDIN13370(pBuilding, false);
        }

        public DIN18599DataModel.P0GeneralModel.DIN18599Building NewBuilding()
        {
            return new DIN18599DataModel.P0GeneralModel.DIN18599Building(additionalInterfaces);
        }

        public DIN18599DataModel.P0GeneralModel.DIN18599Building NewBuilding(string pID, string pName)
        {
            return new DIN18599DataModel.P0GeneralModel.DIN18599Building(pID, pName, additionalInterfaces);
        }

        public float GetPrimaryEnergyFactor(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding,
            DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pESrc)
        {
            // With no energy source the factor is 0; with a source but no building, the source's
            // stored ff_p is returned as is, e.g. 1.1 gives 1.1; only with both is P1 asked.
            if (pESrc == null)
            {
                return 0.0f;
            }
            if (pBuilding == null)
            {
                return pESrc.ff_p;
            }
            return calculatorsInterfaces.CalculatorP1.GetPrimaryEnergyFactor(pBuilding, pESrc);
        }

        public float GetCO2EmissionFactor(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding,
            DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pESrc)
        {
            // Same three cases as GetPrimaryEnergyFactor: 0 for no source, the raw fCO2 without a
            // building, otherwise the P1 calculator's value.
            if (pESrc == null)
            {
                return 0.0f;
            }
            if (pBuilding == null)
            {
                return pESrc.fCO2;
            }
            return calculatorsInterfaces.CalculatorP1.GetCO2EmissionFactor(pBuilding, pESrc);
        }

        public void UpdateDataBaseAndReferences
            (DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            // pBuilding must not be null here.
            pBuilding.AdditionalInterfaces = additionalInterfaces;
        }

        /// <summary>
        /// Distributes the construction elements from building to zones.
        /// </summary>
        /// <param name="pBuilding">The p building.</param>
        public void DistributeConstructionElementsFromBuildingToZones(
            DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding
            )
        {
            // Returns silently for a null building.
            if (pBuilding == null)
            {
                return;
            }

            // Any exception from the distribution is caught and not rethrown; it is reported as
            // error 42 with source, message and stack trace, but only if an event handler is set.
            try
            {
                additionalInterfaces.theDistributionOfCEsFromBuildingToZone.Distribute(
                pBuilding);
            }
            catch (System.Exception pE)
            {
                if (additionalInterfaces.theEvents != null)
                {
                    additionalInterfaces.theEvents.TriggerError(42, 
                        "general_error_0001", pE.Source+": "+pE.Message+"\r\n"+pE.StackTrace, false);
                }
            }
        }
        
        public void SetLicence(string pLicenceString)
        { }

        public bool TransferVentilationFromVersion4(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            // The building is first run through the full 2018 calculation, which also binds it;
            // the calculation's return code does not affect this method's result.
            CalculateForDIN18599Ver2018(pBuilding);
            // Only an exception thrown by the transfer makes the method return false.
            try
            {
                pBuilding.TransferVentilationFromVersion4();
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
