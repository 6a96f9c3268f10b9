/*
 * Runs building energy calculations to DIN V 18599 for the EnEV13/EnEV16 regulations, each in a
 * plain or KfW variant. The constructor fills two shared containers, AdditionalInterfaces (events,
 * IO, method parameters, element distribution) and CalculatorsInterfaces (the part calculators).
 * It then hands these containers to every calculator and helper, so they all share one state.
 * Calculate checks and calculates the given building and then clones it. It turns the clone into a
 * reference building, calculates that as well, and compares the two in the results calculator.
 */
namespace VelvaFen
{
	using DIN13370ForSOLRETEC18599Kernel;
	using DIN18599DataModel.DIN18599EventHandling;
	using DIN18599DataModel.DIN18599IO;
	using DIN18599DataModel.DIN18599MethodParameters;
	using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
	using DIN18599DataModel.P0GeneralModel;
	using DIN18599DataModel.SimplifiedDistribution;
using DIN18599P2Calculator;
	using VelvaFen.P1CalculatorEnEV13;
	using VelvaFen.P4CalculatorEnEV13;
	using BeldeRen;
	using QuavoNix;
	using QuavoNix.P3Calculator2011;
	using QuavoNix.P58Calculator2011;
	using QuavoNix.P7Calculator2011;
	using QuavoNix.P9Calculator2011;
	using FenraRio.CalculationEnEV13;
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	/// <summary>
	/// AutoDual with ComVisible exposes every public method below to COM clients through a dual
	/// class interface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
	public class KernelEnEV13 : IVelvaFen, IBeldeRenBase
	{
		private ReferenceBuildingEnEV13 referenceBuildingEnEV13;
		private ReferenceBuildingGenerator referenceBuildingGenerator;
		private EnEVResultsCalculator resultsCalculator;
		private ReferenceCoolingBuilder referenceCoolingBuilder = new ReferenceCoolingBuilder();
		/// <summary>
		/// The constructor replaces this parameterless instance once all calculators exist.
		/// </summary>
		private P1NavigatorCalulationControl calculationControl = new P1NavigatorCalulationControl();
		/// <summary>
		/// These two containers are handed by reference to every calculator and helper, so
		/// replacing a member here is seen by all of them.
		/// </summary>
		internal AdditionalInterfaces additionalInterfaces = new AdditionalInterfaces();
		internal CalculatorsInterfaces calculatorsInterfaces = new CalculatorsInterfaces();
		private DIN13370ForKernel din13370Kernel = new DIN13370ForKernel();
		private Supplement2CalculatorEnEV13 supplement2Calculator = new Supplement2CalculatorEnEV13();
		public KernelEnEV13()
		{
			this.additionalInterfaces.theEvents = new EventHandling();
			this.additionalInterfaces.theIIO = new IO(this.additionalInterfaces);
			this.additionalInterfaces.theMethodParameters = new MethodParametersEnEV13(this.additionalInterfaces);
			this.additionalInterfaces.theDistributionOfCEsFromBuildingToZone = new DistributeCEsFromBuildingToZone();
			// The bundled 2011 parameter database is deserialized from embedded resource bytes.
			// The `as` cast passes null to SetDataBaseobject if the stream holds any other type.
			using (Stream stream = new MemoryStream(global::QuavoNix.Properties.Resources.DataBase2011))
			{
				this.additionalInterfaces.theMethodParameters.SetDataBaseobject(this.additionalInterfaces.theIIO.ReadObjectFromStream(stream, true) as DataTablesAndStructures);
			}
			// Calculators are created after the method parameters, because each constructor
			// receives the already populated containers.
			this.calculatorsInterfaces.CalculatorP1 = new P1CalcEnEV13(this.additionalInterfaces, this.calculatorsInterfaces);
			this.calculatorsInterfaces.CalculatorP2 = new P2CalcEnEV13(this.additionalInterfaces, this.calculatorsInterfaces);
			this.calculatorsInterfaces.CalculatorP3 = new P3Calc2011(this.additionalInterfaces);
			this.calculatorsInterfaces.CalculatorP4 = new P4CalcEnEV13(this.additionalInterfaces);
			this.calculatorsInterfaces.CalculatorP58 = new P58Calc2011(this.additionalInterfaces);
			this.calculatorsInterfaces.CalculatorP7 = new P7Calc2011(this.additionalInterfaces);
			// One P9 instance is shared between the container and the P58 calculator's field, so
			// both use the same object.
			this.calculatorsInterfaces.CalculatorP9 = this.calculatorsInterfaces.CalculatorP58.m_CalculatorP9 = new P9Calc2011(this.additionalInterfaces);
			// This must follow the calculator assignments above, since the control takes the
			// filled CalculatorsInterfaces.
			this.calculationControl = new P1NavigatorCalulationControl(this.additionalInterfaces, this.calculatorsInterfaces);
			this.din13370Kernel.AdviseMethodParameters(this.additionalInterfaces, this.calculatorsInterfaces);
			this.supplement2Calculator.InitFenraRio(this.additionalInterfaces, this.calculatorsInterfaces, this);
			this.resultsCalculator = new EnEVResultsCalculator(this.additionalInterfaces);
			this.referenceBuildingEnEV13 = new ReferenceBuildingEnEV13(this.additionalInterfaces);
			this.referenceBuildingGenerator = new ReferenceBuildingGenerator(this.calculatorsInterfaces, this.additionalInterfaces);
		}
		/// <summary>
		/// The four public entry points differ only in the regulation string and whether the KfW
		/// variant is applied.
		/// </summary>
		public DIN18599Building CalculateForEnEV13(DIN18599Building pOriginalBuilding)
		{
			return this.Calculate(pOriginalBuilding, false, "EnEV13");
		}
		public DIN18599Building CalculateForEnEV16(DIN18599Building pOriginalBuilding)
		{
			return this.Calculate(pOriginalBuilding, false, "EnEV16");
		}
		public DIN18599Building CalculateForKfW13(DIN18599Building pOriginalBuilding)
		{
			return this.Calculate(pOriginalBuilding, true, "EnEV13");
		}
		public DIN18599Building CalculateForKfW16(DIN18599Building pOriginalBuilding)
		{
			return this.Calculate(pOriginalBuilding, true, "EnEV16");
		}
		/// <summary>
		/// Returns the reference building, not the original, or null on any failure. For example,
		/// with a null originalBuilding it triggers error 21 and returns null before touching any
		/// state.
		/// </summary>
		private DIN18599Building Calculate(DIN18599Building originalBuilding, bool isKfW, string regulation)
		{
			if (originalBuilding == null)
			{
				if (this.additionalInterfaces.theEvents != null)
				{
					this.additionalInterfaces.theEvents.TriggerError(21, "P1_Navigator_Error_0001", false);
				}
				return null;
			}
			// Attaches the shared interfaces to the building, overwriting any set earlier.
			this.UpdateDataBaseAndReferences(originalBuilding);
			try
			{
				// Consistency preparation of the original runs before the reference preparation
				// and the first full calculation.
				this.calculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationBuilding(originalBuilding, 10);
				this.calculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationZonesAndGetValuesFromUserProfiles(originalBuilding);
				this.calculatorsInterfaces.CalculatorP1.CheckConsistency.CheckConsistencyAndCheckRelations(originalBuilding);
				this.calculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistencyP6(originalBuilding, true);
				this.calculatorsInterfaces.CalculatorP3.P3Consistency.CheckLinksToACSystemUnit(originalBuilding);
			}
			catch (System.Exception ex)
			{
				// Any exception aborts with null, but only those that are not
				// DIN18599InternalException are reported. With no event handler attached, the
				// failure is silent.
				if (!(ex is DIN18599InternalException) && this.additionalInterfaces.theEvents != null)
				{
					this.additionalInterfaces.theEvents.TriggerError(42, "general_error_0001", ex.Source + ": " + ex.Message + "\r\n" + ex.StackTrace, false);
				}
				return null;
			}
			try
			{
				this.referenceBuildingEnEV13.PrepareReferenceBuilding(originalBuilding);
			}
			catch (System.Exception ex)
			{
				if (!(ex is DIN18599InternalException) && this.additionalInterfaces.theEvents != null)
				{
					this.additionalInterfaces.theEvents.TriggerError(42, "general_error_0001", ex.Source + ": " + ex.Message + "\r\n" + ex.StackTrace, false);
				}
				// Once PrepareReferenceBuilding has been attempted, every later exit path calls
				// ApplySimplifiedZoneUse on the original before returning.
				this.referenceBuildingEnEV13.ApplySimplifiedZoneUse(originalBuilding);
				return null;
			}
			// A negative return code counts as failure, while zero or positive continues.
			if (this.calculationControl.RunTheFullCalculation(originalBuilding, true, regulation, isKfW) < 0)
			{
				this.referenceBuildingEnEV13.ApplySimplifiedZoneUse(originalBuilding);
				return null;
			}
			// The reference building is derived from a clone of the fully calculated original, so
			// the original's results stay untouched.
			DIN18599Building refBuilding = this.additionalInterfaces.theIIO.CloneBuilding(originalBuilding);
			if (refBuilding == null)
			{
				if (this.additionalInterfaces.theEvents != null)
				{
					this.additionalInterfaces.theEvents.TriggerError(42, "general_error_0001", "Fehler beim Klonen des Gebäudes aufgetreten", false);
				}
				this.referenceBuildingEnEV13.ApplySimplifiedZoneUse(originalBuilding);
				return null;
			}
			// The clone gets the same shared interfaces before its method-parameter references
			// (objects set only by ID) are resolved.
			this.UpdateDataBaseAndReferences(refBuilding);
			this.additionalInterfaces.theMethodParameters.CheckReferenceForMethodParametersAndGetObjectIfOnlyIDIsSet(refBuilding);
			refBuilding.IsReferenceBuilding = true;
			try
			{
				// The reference steps run in this fixed order: zone changes, building preparation,
				// AC update, zone preparation, consistency checks, lighting, DHW, AC collection,
				// cooling, generation and then the P6 check.
				this.referenceBuildingEnEV13.ApplyReferenceZoneChanges(originalBuilding, refBuilding, isKfW);
				this.calculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationBuilding(refBuilding, 10);
				this.referenceBuildingEnEV13.UpdateZoneAirConditioning(refBuilding);
				this.calculatorsInterfaces.CalculatorP1.CheckConsistency.PrepareCalculationZonesAndGetValuesFromUserProfiles(refBuilding);
				this.referenceBuildingEnEV13.MarkExtensionZones(originalBuilding, refBuilding);
				this.calculatorsInterfaces.CalculatorP1.CheckConsistency.CheckConsistencyAndCheckRelations(refBuilding);
				this.calculatorsInterfaces.CalculatorP3.P3Consistency.CheckLinksToACSystemUnit(refBuilding);
				// MarkExtensionZones is called both before and after the consistency and AC-link
				// checks, so both calls must be kept when reordering.
				this.referenceBuildingEnEV13.MarkExtensionZones(originalBuilding, refBuilding);
				this.referenceBuildingEnEV13.BuildReferenceLighting(originalBuilding, refBuilding, isKfW);
				this.calculatorsInterfaces.CalculatorP1.DetermineNetEnergyForDHWForRefBuilding(refBuilding);
				// Only non-residential zones gather AC information for their ventilation unit, and
				// this happens before cooling processing and reference generation.
				foreach (P0Zone zone in refBuilding.Zones.Values)
				{
					if (zone.ResultsParameterZone.bIsNonResidentialZone)
					{
						this.calculatorsInterfaces.CalculatorP3.P3Consistency.CollectACInformationForUnitFromZones(refBuilding, zone, zone.ZoneVentilation.MechanicalVentilationForNonResZone, zone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation);
					}
				}
				this.referenceCoolingBuilder.ProcessCooling(refBuilding);
				this.referenceBuildingGenerator.CreateReferenceBuilding(refBuilding, originalBuilding);
				this.calculatorsInterfaces.CalculatorP58.CheckConsistencyP58.CheckConsistencyP6(refBuilding, true);
			}
			catch (System.Exception ex)
			{
				if (!(ex is DIN18599InternalException) && this.additionalInterfaces.theEvents != null)
				{
					this.additionalInterfaces.theEvents.TriggerError(42, "general_error_0001", ex.Source + ": " + ex.Message + "\r\n" + ex.StackTrace, false);
				}
				this.referenceBuildingEnEV13.ApplySimplifiedZoneUse(originalBuilding);
				return null;
			}
			// This is applied here because the failure branch of the second full calculation below
			// does not call it.
			this.referenceBuildingEnEV13.ApplySimplifiedZoneUse(originalBuilding);
			if (this.calculationControl.RunTheFullCalculation(refBuilding, true, regulation, isKfW) < 0)
			{
				return null;
			}
			// Both buildings are cleaned of unused final energy per source before the comparison.
			this.calculationControl.CleanUpUnusedFinalEnergyByEnergySources(originalBuilding);
			this.calculationControl.CleanUpUnusedFinalEnergyByEnergySources(refBuilding);
			// The electrical energy source ID comes from the original building and is used for
			// both buildings.
			this.CalculateResults(originalBuilding, refBuilding, originalBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy, isKfW);
			return refBuilding;
		}
		private void CalculateResults(DIN18599Building originalBuilding, DIN18599Building refBuilding, string electricalEnergySourceID, bool isKfW)
		{
			// Runs the energy balance first and the mean U-values second, each with the original
			// and reference buildings together.
			this.resultsCalculator.CalculateEnergyBalance(originalBuilding, refBuilding, originalBuilding.InputEnEV.bIsExistingBuilding, originalBuilding.ResultsEnEV13.bSimplifiedCalculationForNRBuildingsIsApplied, electricalEnergySourceID, isKfW);
			this.resultsCalculator.CalculateMeanUValues(originalBuilding, refBuilding, isKfW);
		}
		public EventHandling GetEventHandling()
		{
			// Returns null instead of throwing if no containers or events are set.
			if (this.additionalInterfaces != null && this.additionalInterfaces.theEvents != null)
			{
				return this.additionalInterfaces.theEvents;
			}
			return null;
		}
		public void ReplaceEventHandler(IDIN18599EventHandling pEventHandling)
		{
			// The cast throws if the handler is not an EventHandling. A null handler is accepted,
			// after which error reports are silently skipped.
			this.additionalInterfaces.theEvents = (EventHandling)pEventHandling;
		}
		public MethodParameters GetMethodParameters()
		{
			return this.additionalInterfaces.theMethodParameters;
		}
		public IO GetIO()
		{
			return this.additionalInterfaces.theIIO;
		}
		public string GetKernelVersion()
		{
			// The version part is read from this assembly at runtime.
			return "Example kernel for DIN V 18599\r\nSample Research Lab\r\nCopyright: 2006\r\nVersion: " + base.GetType().Assembly.GetName().Version;
		}
		public void ExitEngine()
		{
		}
		public AdditionalInterfaces GetAdditionalInterfaces()
		{
			return this.additionalInterfaces;
		}
		public object GetCalculatorsInterfaces()
		{
			return this.calculatorsInterfaces;
		}
		public short CalculateHeatTransferToGroundDIN13370(DIN18599Building pBuilding)
		{
			// Unlike UpdateDataBaseAndReferences, this only attaches the interfaces when none are
			// set, and a null building is still passed on to the ground calculation.
			if (pBuilding != null && pBuilding.AdditionalInterfaces == null)
			{
				pBuilding.AdditionalInterfaces = this.additionalInterfaces;
			}
			return this.din13370Kernel.CalculateHeatTransferToGroundDIN13370(pBuilding, true);
		}
		public bool CalculateSupplement2EnEV13(DIN18599Building pBuilding)
		{
			return this.supplement2Calculator.CalculateSupplement2EnEV13(pBuilding);
		}
		public bool CalculateSupplement2EnEV16(DIN18599Building pBuilding)
		{
			return this.supplement2Calculator.CalculateSupplement2EnEV16(pBuilding);
		}
		public DIN18599Building NewBuilding()
		{
			return new DIN18599Building(this.additionalInterfaces);
		}
		public DIN18599Building NewBuilding(string pID, string pName)
		{
			return new DIN18599Building(pID, pName, this.additionalInterfaces);
		}
		/// <summary>
		/// Falls back in stages. A null source gives 0, a null building gives the source's own ff_p
		/// unchanged, and otherwise the P1 calculator derives the factor in the building's context.
		/// </summary>
		public float GetPrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pESrc)
		{
			if (pESrc == null)
			{
				return 0f;
			}
			if (pBuilding == null)
			{
				return pESrc.ff_p;
			}
			return this.calculatorsInterfaces.CalculatorP1.GetPrimaryEnergyFactor(pBuilding, pESrc);
		}
		/// <summary>
		/// Follows the same fallback as the primary energy factor, but uses fCO2.
		/// </summary>
		public float GetCO2EmissionFactor(DIN18599Building pBuilding, P1EnergySource pESrc)
		{
			if (pESrc == null)
			{
				return 0f;
			}
			if (pBuilding == null)
			{
				return pESrc.fCO2;
			}
			return this.calculatorsInterfaces.CalculatorP1.GetCO2EmissionFactor(pBuilding, pESrc);
		}
		public void UpdateDataBaseAndReferences(DIN18599Building pBuilding)
		{
			// Throws on a null building, since the property is set without a check.
			pBuilding.AdditionalInterfaces = this.additionalInterfaces;
		}
		/// <summary>
		/// A null building does nothing. Unlike Calculate, every exception here is reported,
		/// internal ones included, and then swallowed, so the caller cannot tell success from
		/// failure.
		/// </summary>
		public void DistributeConstructionElementsFromBuildingToZones(DIN18599Building pBuilding)
		{
			if (pBuilding == null)
			{
				return;
			}
			try
			{
				this.additionalInterfaces.theDistributionOfCEsFromBuildingToZone.Distribute(pBuilding);
			}
			catch (System.Exception ex)
			{
				if (this.additionalInterfaces.theEvents != null)
				{
					this.additionalInterfaces.theEvents.TriggerError(42, "general_error_0001", ex.Source + ": " + ex.Message + "\r\n" + ex.StackTrace, false);
				}
			}
		}
		public void SetLicence(string pLicenceString)
		{
			return;
		}
	}
}
