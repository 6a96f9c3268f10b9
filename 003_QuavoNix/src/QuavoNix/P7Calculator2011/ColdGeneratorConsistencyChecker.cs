/*
 * Adds a generator pass to the base P7 consistency check. It walks every cold generator of every
 * cooling unit in the building and reports red errors through the events interface when one is
 * attached. The base check runs first, then the generator pass. The checks are separate ifs, so
 * one generator can raise several errors.
 */
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.DIN18599Enumerations;

namespace QuavoNix.P7Calculator2011
{
    class ColdGeneratorConsistencyChecker : DIN18599P7Calculator.P7CheckConsistency
    {
        internal ColdGeneratorConsistencyChecker(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        { }
        
        /// <summary>
        /// It calls the CheckConsistency() of the base class to obtain the flags of the components
        /// and then checks the generators
        /// </summary>
        protected internal override void CheckConsistency(DIN18599Building pBuilding)
        {
            // Runs first so the base checks and component flags are in place before the generator
            // errors are added.
            base.CheckConsistency(pBuilding);
            CheckGenerators(pBuilding);
        }
        
        /// <summary>
        /// checks the cold generators and reports the errors
        /// </summary>
        /// <param name="pBuilding"></param>
        protected void CheckGenerators(DIN18599Building pBuilding)
        {
            //check generators        
            foreach (P7ColdGenerationUnit rGenUnit in pBuilding.UnitCooling.Values)
            {
                //loops over all generators of the system
                foreach (P7ColdGeneratorComponent rGen in rGenUnit.Generators)
                {
                    // This is an exact type comparison. Only a generator of the plain base type
                    // gets error 0003; a subclass such as a compression chiller does not.
                    if (rGen.GetType() == typeof(P7ColdGeneratorComponent))
                    {
                        // Errors are reported only when an events interface is attached; without
                        // one, the check finds the problem but reports nothing.
                        if (theAdditionalInterfaces.theEvents != null)
                            theAdditionalInterfaces.theEvents.TriggerError(
                                rGen.strObjectID,
                                rGen.strName,
                                (short)errorType.red,
                                "P7_Calculator_Error_0003", true);
                    }
                    // Compression chillers get three independent checks. Each one reports error
                    // 0004, and the text passed with it tells which check fired.
                    if (rGen is P7ColdGeneratorComponentCompressionChiller)
                    {
                        P7ColdGeneratorComponentCompressionChiller rCC = (P7ColdGeneratorComponentCompressionChiller)rGen;
                        // Either free cooling set to true or free recooling equal to 2 is enough
                        // on its own to raise the error.
                        if ((rCC.enumFreeCooling == (int)BooleanValue10.True) ||
                            (rCC.enumFreeReCooling == 2))
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                                theAdditionalInterfaces.theEvents.TriggerError(
                                    rGen.strObjectID,
                                    rGen.strName,
                                    (short)errorType.red,
                                    "P7_Calculator_Error_0004", rGen.strName, true);
                        }
                        // The refrigerant media R1233zd and R1234ze are reported with a
                        // RefrigerantMedium suffix on the generator name.
                        if ((rCC.Generator.enumRefrigerantMedium == (int)enumCompressionChillerRefrigerantMedium.R1233zd) ||
                            (rCC.Generator.enumRefrigerantMedium == (int)enumCompressionChillerRefrigerantMedium.R1234ze))
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                                theAdditionalInterfaces.theEvents.TriggerError(
                                    rGen.strObjectID,
                                    rGen.strName,
                                    (short)errorType.red,
                                    "P7_Calculator_Error_0004", rGen.strName + " RefrigerantMedium", true);
                        }

                        // An air-cooled turbo compressor is reported only when the system is set
                        // to a plain compression chiller.
                        if (rCC.enumSystem == (int)enumSystemCompressionChiller.CompressionChiller && (
                            rCC.Generator.enumCompressionChiller == (int)enumCompressionChillerType.TurboCompressorAirCooled
                            ))
                        {
                            if (theAdditionalInterfaces.theEvents != null)
                                theAdditionalInterfaces.theEvents.TriggerError(
                                    rGen.strObjectID,
                                    rGen.strName,
                                    (short)errorType.red,
                                    "P7_Calculator_Error_0004", rGen.strName + " TurboCompressor,Air cooled", true);
                        }
                    }
                }
            }
        }
    }
}
