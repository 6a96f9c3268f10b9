/*
 * Command-line entry point that reads a building file, calculates it with a chosen kernel and
 * prints the results. The arguments select a kernel from the Kernels table by name, and each
 * kernel class adapts one calculation object to IExampleKernel. The run follows a fixed order:
 * build the building from the file, distribute elements to zones, set the heat transfer to the
 * ground, then calculate or run the ventilation transfer. After that, events are printed before
 * results. Exit code 2 means bad arguments or a format error in the file, 1 a failed calculation,
 * 0 success.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BeldeRen;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P1Navigator;

namespace Example
{
    /// <summary>
    /// A kernel the example can run: it makes the empty building, distributes the elements
    /// entered for the whole building to the zones, sets the heat transfer to the ground,
    /// calculates the building and gives the factors of the energy sources.
    /// </summary>
    public interface IExampleKernel
    {
        string Name { get; }
        DIN18599Building NewBuilding();
        void DistributeElementsToZones(DIN18599Building pBuilding);
        short CalculateHeatTransferToGround(DIN18599Building pBuilding);
        /// <summary>
        /// Main treats a negative result as a failure and 0 or more as success.
        /// </summary>
        short Calculate(DIN18599Building pBuilding);
        float PrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pSource);
        float CO2EmissionFactor(DIN18599Building pBuilding, P1EnergySource pSource);
        EventHandling Events { get; }
    }

    /// <summary>
    /// DIN V 18599:2007 through KernelNavigator.
    /// </summary>
    public class NavigatorKernel : IExampleKernel
    {
        private readonly KernelNavigator m_Kernel = new KernelNavigator();
        public string Name => "DIN V 18599:2007 (KernelNavigator)";
        public DIN18599Building NewBuilding() => m_Kernel.NewBuilding();
        public void DistributeElementsToZones(DIN18599Building pBuilding) => m_Kernel.DistributeConstructionElementsFromBuildingToZones(pBuilding);
        public short CalculateHeatTransferToGround(DIN18599Building pBuilding) => m_Kernel.CalculateHeatTransferToGroundDIN13370(pBuilding);
        public short Calculate(DIN18599Building pBuilding) => m_Kernel.StartCalculationAccordingDINV18599(pBuilding);
        public float PrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pSource) => m_Kernel.GetPrimaryEnergyFactor(pBuilding, pSource);
        public float CO2EmissionFactor(DIN18599Building pBuilding, P1EnergySource pSource) => m_Kernel.GetCO2EmissionFactor(pBuilding, pSource);
        public EventHandling Events => m_Kernel.GetEventHandling();
    }

    /// <summary>
    /// DIN V 18599:2018 through KernelNavigator2018.
    /// </summary>
    public class Navigator2018Kernel : IExampleKernel
    {
        private readonly KernelNavigator2018 m_Kernel = new KernelNavigator2018();
        public string Name => "DIN V 18599:2018 (KernelNavigator2018)";
        /// <summary>
        /// Exposed so Main can reach the iteration limit and the ventilation transfer, which
        /// IExampleKernel does not offer.
        /// </summary>
        public KernelNavigator2018 Kernel => m_Kernel;
        public DIN18599Building NewBuilding() => m_Kernel.NewBuilding();
        public void DistributeElementsToZones(DIN18599Building pBuilding) => m_Kernel.DistributeConstructionElementsFromBuildingToZones(pBuilding);
        public short CalculateHeatTransferToGround(DIN18599Building pBuilding) => m_Kernel.CalculateHeatTransferToGroundDIN13370(pBuilding);
        public short Calculate(DIN18599Building pBuilding) => m_Kernel.CalculateForDIN18599Ver2018(pBuilding);
        public float PrimaryEnergyFactor(DIN18599Building pBuilding, P1EnergySource pSource) => m_Kernel.GetPrimaryEnergyFactor(pBuilding, pSource);
        public float CO2EmissionFactor(DIN18599Building pBuilding, P1EnergySource pSource) => m_Kernel.GetCO2EmissionFactor(pBuilding, pSource);
        public EventHandling Events => m_Kernel.GetEventHandling();
    }

    public static class Program
    {
        /// <summary>
        /// The kernels by the name given with --kernel.
        /// </summary>
        private static readonly Dictionary<string, Func<IExampleKernel>> Kernels = new Dictionary<string, Func<IExampleKernel>>(StringComparer.OrdinalIgnoreCase)
        {
            { "din18599-2007", () => new NavigatorKernel() },
            { "enev13", () => new EnEVKernel(false, false, false) },
            { "enev16", () => new EnEVKernel(true, false, false) },
            { "kfw13", () => new EnEVKernel(false, true, false) },
            { "kfw16", () => new EnEVKernel(true, true, false) },
            { "enev13-supplement2", () => new EnEVKernel(false, false, true) },
            { "enev16-supplement2", () => new EnEVKernel(true, false, true) },
            { "din18599-2018", () => new Navigator2018Kernel() },
            { "geg20", () => new GEGKernel("GEG 2020 (KernelGEG20)", new GalriMex.KernelGEG20(), (k, b) => k.CalculateForGEG20(b), false) },
            { "geg20-renewables", () => new GEGKernel("GEG 2020 with renewable energies (KernelGEG20)", new GalriMex.KernelGEG20(), (k, b) => k.CalculateForGEG20AndUseOfRenewables(b), true) },
            { "beg21", () => new GEGKernel("BEG 2021 (KernelGEG20)", new GalriMex.KernelGEG20(), (k, b) => k.CalculateForBEG21(b), true) },
            { "geg20-extension", () => new GEGKernel("GEG 2020 extension of the building (KernelGEG20)", new GalriMex.KernelGEG20(), (k, b) => k.CalculateHeatTransferCoefficientForExtensionOfBuilding(b, false) ? b : null, false) },
            { "geg23", () => new GEGKernel("GEG 2023 (KernelGEG23)", new GalriMex.KernelGEG23(), (k, b) => ((GalriMex.KernelGEG23)k).CalculateForGEG23(b), false) },
            { "geg23-renewables", () => new GEGKernel("GEG 2023 with renewable energies (KernelGEG23)", new GalriMex.KernelGEG23(), (k, b) => ((GalriMex.KernelGEG23)k).CalculateForGEG23AndUseOfRenewables(b), true) },
        };

        public static int Main(string[] args)
        {
            // Both the default for new threads and the current thread are set to the invariant
            // culture, so numbers print with '.' whatever the system locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string lFile = null;
            string lKernelName = "din18599-2007";
            bool lDetails = false;
            bool lTransferVentilation = false;
            short lIterations = 0;
            bool lSupplement3 = false;
            string lCertificates = null;
            // Any argument that is not a known option becomes the file, so with several the last
            // one wins. An option whose value is missing falls through to the last branch and is
            // itself taken as the file name.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--details")
                {
                    lDetails = true;
                }
                else if (args[i] == "--transfer-ventilation")
                {
                    lTransferVentilation = true;
                }
                else if (args[i] == "--iterations" && i + 1 < args.Length && short.TryParse(args[i + 1], out lIterations))
                {
                    i++;
                }
                else if (args[i] == "--supplement3")
                {
                    lSupplement3 = true;
                }
                else if (args[i] == "--certificates" && i + 1 < args.Length)
                {
                    lCertificates = args[++i];
                }
                else if (args[i] == "--kernel" && i + 1 < args.Length)
                {
                    lKernelName = args[++i];
                }
                else
                {
                    lFile = args[i];
                }
            }
            // The factory builds a fresh kernel; no file or an unknown kernel name leaves lKernel
            // null and leads to the usage message.
            IExampleKernel lKernel = lFile == null || !Kernels.ContainsKey(lKernelName) ? null : Kernels[lKernelName]();
            // The ventilation transfer and the iteration count exist only on the 2018 kernel, so
            // asking for them with any other kernel counts as a usage error.
            if (lKernel == null || ((lTransferVentilation || lIterations > 0) && !(lKernel is Navigator2018Kernel)))
            {
                Console.Error.WriteLine("usage: Example <building file> [--details] [--supplement3] [--certificates FOLDER] [--kernel " + string.Join("|", Kernels.Keys) + "] [--transfer-ventilation] [--iterations N] (the last two: din18599-2018)");
                return 2;
            }
            // The check above ensures the kernel is the 2018 one whenever lIterations is positive,
            // so the cast holds.
            if (lIterations > 0)
            {
                ((Navigator2018Kernel)lKernel).Kernel.SetMaxNumberIterations(lIterations);
            }
            DIN18599Building lBuilding;
            try
            {
                // Only FormatException is caught here, which covers the parse and the missing or
                // unparsable values from BuildingRecord; other exceptions, such as a missing file,
                // leave Main.
                lBuilding = new BuildingBuilder(BuildingFile.Read(lFile), lKernel.NewBuilding()).Build();
            }
            catch (FormatException e)
            {
                Console.Error.WriteLine(lFile + ": " + e.Message);
                return 2;
            }

            // the host's jobs before the calculation: elements entered for the whole building go
            // to the zones by floor area, elements on the ground get their coupling to the ground
            lKernel.DistributeElementsToZones(lBuilding);
            lKernel.CalculateHeatTransferToGround(lBuilding);

            // the 2018 kernel's transfer calculates the building and then takes the calculated
            // ventilation values into the building's inputs
            short lResult = lTransferVentilation
                ? (short)(((Navigator2018Kernel)lKernel).Kernel.TransferVentilationFromVersion4(lBuilding) ? 0 : -1)
                : lKernel.Calculate(lBuilding);
            // Events are printed before the result is checked, so the errors behind a failed
            // calculation still reach standard error.
            PrintEvents(lKernel.Events);
            if (lResult < 0)
            {
                Console.Error.WriteLine((lTransferVentilation ? "transfer of the ventilation failed" : "calculation failed") + " (" + lResult + ")");
                return 1;
            }
            // At most one of the two kernel-specific printers below runs, since each `as` cast
            // yields null for the other kernel types.
            ResultPrinter.Print(lBuilding, lKernel, Console.Out);
            (lKernel as EnEVKernel)?.PrintResults(lBuilding, Console.Out);
            (lKernel as GEGKernel)?.PrintResults(lBuilding, Console.Out);
            if (lDetails)
            {
                ResultPrinter.PrintSystems(lBuilding, Console.Out);
            }
            // Only the ventilation transfer path prints the taken-over ventilation values.
            if (lTransferVentilation)
            {
                ResultPrinter.PrintVentilation(lBuilding, Console.Out);
            }
            if (lSupplement3)
            {
                Supplement3Printer.Print(lBuilding, Console.Out);
            }
            // The certificate files go into the given folder and their validation result is
            // printed after all other output.
            if (lCertificates != null)
            {
                CertificateWriter.Print(CertificateWriter.Write(lBuilding, lCertificates), Console.Out);
            }
            return 0;
        }

        private static void PrintEvents(EventHandling pEvents)
        {
            // A null event object is taken as nothing to report.
            if (pEvents == null)
            {
                return;
            }
            // Errors and warnings share one index range from 0 to their combined count minus one.
            for (short i = 0; i < pEvents.sNumErrors + pEvents.sNumWarnings; i++)
            {
                DIN18599Event e = pEvents.GetEvent(i);
                // Each event goes to standard error as "error" or "warning", then its code and
                // resource ID, then the object ID in brackets and the detail after a colon, each
                // only when present.
                Console.Error.WriteLine((e.bIsError ? "error " : "warning ") + e.iCode + " " + e.strResourceID
                    + (string.IsNullOrEmpty(e.strObjectID) ? "" : " [" + e.strObjectID + "]") + (string.IsNullOrEmpty(e.strDetail) ? "" : ": " + e.strDetail));
            }
        }
    }
}
