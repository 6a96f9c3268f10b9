namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The prefixes of the codes by which the parts of the project are referred to.
    /// </summary>
    public enum enumCodePrefix
    {
        AV,
        B,
        enumCodePrefix_opaqueElement,
        enumCodePrefix_zone,
        G,
        HeatingZone,
        HVACDistribution,
        HVACDistributionNonRes,
        HVACEmitter,
        HVACEmitterNonRes,
        HVACGeneration,
        HVACStorage,
        KLA,
        KLE,
        KLR,
        KLS,
        KLT,
        NAA,
        NAD,
        Od,
        S3AC,
        S3ACD,
        S3ACE,
        S3ACG,
        S3DAC,
        S3DRV,
        S3DSA_DHW,
        Sss,
        TI,
        Vl,
        Wg,
        XABA,
        XCB,
        XCE,
        XCG,
        XCK,
        XCS,
        XLK
    }
}
