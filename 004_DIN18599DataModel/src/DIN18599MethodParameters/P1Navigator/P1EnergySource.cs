using DIN18599DataModel.P0GeneralModel;
using System;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;

namespace DIN18599DataModel.DIN18599MethodParameters.P1Navigator
{
    /// <summary>
    /// Energy source with primary energy, calorific value and CO2 factors. Sources whose ID is one
    /// of the built-in IDs are flagged as standard, and then most setters ignore new values.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P1EnergySource : P0BaseClass, ISerializable, ICloneable
    {
        #region private variables
        /// <summary>
        /// Stream version. The deserializing constructor reads newer fields only when the stored
        /// version is high enough, so a new field needs a higher number here and a matching guard.
        /// </summary>
        private int m_SerVersionP1EnergySource = 40104;
        private CategoryEnergySource m_enumCategory;
        /// <summary>
        /// ff_p mirrors either ff_p_total or ff_p_notRenewable depending on
        /// enumTypeOfPrimaryEnergyFactor; the setters keep that copy in sync.
        /// </summary>
        private float m_ff_p_total = 1.0f;
        private float m_ff_p_notRenewable = 1.0f;
        private Int16 m_enumTypeOfPrimaryEnergyFactor;
        private float m_ff_p = 1.0f;
        private float m_ff_HS_HI = 1.0f;
        private bool m_bIsStandardEnergySource = false;
        private float m_fa_bio = 0;
        private float m_fCO2 = 0;
        private TypeOfEnergySource m_enumTypeOfEnergySource;
        private bool m_bPrimaryEnergyFactorMustBeCalculatedIndividually = false;
        private bool m_bCO2FactorMustBeCalculatedIndividually = false;
        #endregion

        public override P0BaseClass CloneLeaf()
        {
            var clonedLeafObject = new P1EnergySource(this);
            return clonedLeafObject;
        }

        public string strIDofEnergySourceforBiogenicComponent
        {
            get { return _strIDofEnergySourceforBiogenicComponent; }
            set { _strIDofEnergySourceforBiogenicComponent = value; }
        }
        private string _strIDofEnergySourceforBiogenicComponent = "";

        public float fEGforGEGforDistrictHeatingCooling
        {
            get { return _fEGforGEGforDistrictHeatingCooling; }
            set { _fEGforGEGforDistrictHeatingCooling = value; }
        }
        private float _fEGforGEGforDistrictHeatingCooling = 0;

        public P1EnergySource() : base() { CheckIfStandardEnergySource(); }

        public P1EnergySource(string pID, string pName, CategoryEnergySource pCategory, TypeOfEnergySource pTypeOfEnergySource, float pf_p_total, float pf_p_notRenewable, float pf_HS_HI) : base()
        {
            this.m_strObjectID = pID;
            this.m_strName = pName;
            this.m_enumCategory = pCategory;
            this.m_enumTypeOfEnergySource = pTypeOfEnergySource;
            this.m_ff_p_total = pf_p_total;
            this.m_ff_p_notRenewable = pf_p_notRenewable;
            this.m_ff_HS_HI = pf_HS_HI;
            // Runs through the property setter so ff_p is derived from the factor just assigned;
            // assigning the field directly would leave ff_p at its default 1.
            enumTypeOfPrimaryEnergyFactor = m_enumTypeOfPrimaryEnergyFactor;
            CheckIfStandardEnergySource();
        }

        public P1EnergySource(string pID, string pName, CategoryEnergySource pCategory, TypeOfEnergySource pTypeOfEnergySource, float pf_p_total, float pf_p_notRenewable, float pf_HS_HI, float pa_bio) : base()
        {
            this.m_strObjectID = pID;
            this.m_strName = pName;
            this.m_enumCategory = pCategory;
            this.m_enumTypeOfEnergySource = pTypeOfEnergySource;
            this.m_ff_p_total = pf_p_total;
            this.m_ff_p_notRenewable = pf_p_notRenewable;
            this.m_ff_HS_HI = pf_HS_HI;
            enumTypeOfPrimaryEnergyFactor = m_enumTypeOfPrimaryEnergyFactor;
            // fa_bio is set after the standard check because its setter is not locked, so the
            // order does not matter for it.
            CheckIfStandardEnergySource();
            this.m_fa_bio = pa_bio;
        }

        public object Clone()
        {
            return new P1EnergySource(this);
        }

        public P1EnergySource CloneThis()
        {
            return new P1EnergySource(this);
        }

        public P1EnergySource(P1EnergySource pExist) : base(pExist)
        {
            m_enumCategory = pExist.m_enumCategory;
            m_ff_p_total = pExist.m_ff_p_total;
            m_ff_p_notRenewable = pExist.m_ff_p_notRenewable;
            m_enumTypeOfPrimaryEnergyFactor = pExist.m_enumTypeOfPrimaryEnergyFactor;
            m_ff_p = pExist.m_ff_p;
            m_ff_HS_HI = pExist.m_ff_HS_HI;
            m_fa_bio = pExist.m_fa_bio;
            m_fCO2 = pExist.m_fCO2;
            m_enumTypeOfEnergySource = pExist.m_enumTypeOfEnergySource;
            m_bPrimaryEnergyFactorMustBeCalculatedIndividually = pExist.m_bPrimaryEnergyFactorMustBeCalculatedIndividually;
            m_bCO2FactorMustBeCalculatedIndividually = pExist.m_bCO2FactorMustBeCalculatedIndividually;
            strIDofEnergySourceforBiogenicComponent = pExist.strIDofEnergySourceforBiogenicComponent;
            fEGforGEGforDistrictHeatingCooling = pExist.fEGforGEGforDistrictHeatingCooling;

            // The flag is copied last and directly; the base copy already carries the ID, and
            // copying the flag keeps the clone as locked as the original.
            m_bIsStandardEnergySource = pExist.m_bIsStandardEnergySource;
        }

        #region ISerializable Members
        protected P1EnergySource(SerializationInfo info, StreamingContext context)
            : base(info, context, (Int16)0)
        {
            int objSerVersion;

            objSerVersion = (Int32)info.GetInt32("m_SerVersionP1EnergySource");

            m_ff_p_total = (float)info.GetSingle("m_ff_p_total");

            m_ff_p_notRenewable = (float)info.GetSingle("m_ff_p_notRenewable");

            m_enumTypeOfPrimaryEnergyFactor = (Int16)info.GetInt16("m_enumTypeOfPrimaryEnergyFactor");
            m_ff_p = (float)info.GetSingle("m_ff_p");

            m_ff_HS_HI = (float)info.GetSingle("m_ff_HS_HI");
            // Older streams lack these keys; skipped fields keep their initializer values, such as
            // 0 for fa_bio and CO2.
            if (objSerVersion >= 30043)
            {
                m_fa_bio = (float)info.GetSingle("m_fa_bio");
            }
            if (objSerVersion >= 40099)
            {
                m_fCO2 = (float)info.GetSingle("m_fCO2");
            }
            // Before version 40100 the category was stored as Int16 and no type existed, so the
            // type is derived: environmental and renewable sources count as produced, all others
            // as supplied.
            if (objSerVersion < 40100)
            {
                m_enumCategory = (CategoryEnergySource)(Int16)info.GetInt16("m_enumCategory");

                switch (m_enumCategory)
                {
                    case CategoryEnergySource.Environmental:
                        m_enumTypeOfEnergySource = TypeOfEnergySource.Produced;
                        break;
                    case CategoryEnergySource.Renewable:
                        m_enumTypeOfEnergySource = TypeOfEnergySource.Produced;
                        break;
                    default:
                        m_enumTypeOfEnergySource = TypeOfEnergySource.In;
                        break;
                }
            }
            else
            {
                m_enumCategory = (CategoryEnergySource)info.GetValue("m_enumCategory", typeof(CategoryEnergySource));
                m_enumTypeOfEnergySource = (TypeOfEnergySource)info.GetValue("m_enumTypeOfEnergySource", typeof(TypeOfEnergySource));
            }
            if (objSerVersion >= 40101)
            {
                m_bPrimaryEnergyFactorMustBeCalculatedIndividually = (bool)info.GetBoolean("m_bPrimaryEnergyFactorMustBeCalculatedIndividually");
                m_bCO2FactorMustBeCalculatedIndividually = (bool)info.GetBoolean("m_bCO2FactorMustBeCalculatedIndividually");
            }
            if (objSerVersion >= 40102)
            {
                strIDofEnergySourceforBiogenicComponent = (string)info.GetString("strIDofEnergySourceforBiogenicComponent");
            }
            // Strictly greater than 40103, which here means versions of 40104 and above, the
            // current one.
            if (objSerVersion > 40103)
            {
                fEGforGEGforDistrictHeatingCooling = (float)info.GetSingle("fEGforGEGforDistrictHeatingCooling");
            }
            // Runs after all fields are restored so the lock flag matches the loaded ID; the flag
            // itself is never stored.
            CheckIfStandardEnergySource();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {

            info.AddValue("m_SerVersionP1EnergySource", this.m_SerVersionP1EnergySource);
            base.GetObjectData(info, context);

            info.AddValue("m_enumCategory", this.m_enumCategory);
            info.AddValue("m_ff_p_total", this.m_ff_p_total);
            info.AddValue("m_ff_p_notRenewable", this.m_ff_p_notRenewable);
            info.AddValue("m_enumTypeOfPrimaryEnergyFactor", this.m_enumTypeOfPrimaryEnergyFactor);
            info.AddValue("m_ff_p", this.m_ff_p);
            info.AddValue("m_ff_HS_HI", this.m_ff_HS_HI);
            info.AddValue("m_fa_bio", this.m_fa_bio);
            info.AddValue("m_fCO2", this.m_fCO2);
            info.AddValue("m_enumTypeOfEnergySource", this.m_enumTypeOfEnergySource);
            info.AddValue("m_bPrimaryEnergyFactorMustBeCalculatedIndividually", m_bPrimaryEnergyFactorMustBeCalculatedIndividually);
            info.AddValue("m_bCO2FactorMustBeCalculatedIndividually", m_bCO2FactorMustBeCalculatedIndividually);
            info.AddValue("strIDofEnergySourceforBiogenicComponent", this.strIDofEnergySourceforBiogenicComponent);
            info.AddValue("fEGforGEGforDistrictHeatingCooling", this.fEGforGEGforDistrictHeatingCooling);
        }
        #endregion

        /// <summary>
        ///  Gets returns and sets the objects ID.
        /// </summary>
        public string strObjectID
        {
            get { return m_strObjectID; }
            // Changing the ID re-evaluates the lock, so renaming to a built-in ID makes the source
            // read-only from then on.
            set { m_strObjectID = value; CheckIfStandardEnergySource(); }
        }

        /// <summary>
        ///  Gets returns and sets the name of the object.
        /// </summary>
        public string strName
        {
            get { return m_strName; }
            // Standard sources silently ignore writes; no exception signals that the value was
            // dropped.
            set { if (m_bIsStandardEnergySource == false) m_strName = value; }
        }

        /// <summary>
        /// Gets returns and sets the category of the energy source.
        /// pEnum. 0: Fossil; 1: Mineral; 2: Environmental; 3: Renewable; 
        /// </summary>
        public Int16 enumCategory
        {
            get { return (Int16)m_enumCategory; }
            set { if (m_bIsStandardEnergySource == false) m_enumCategory = (CategoryEnergySource)value; }
        }

        /// <summary>
        /// Gets returns and sets the category of the energy source.
        /// </summary>
        public CategoryEnergySource enCategory
        {
            get { return m_enumCategory; }
            set { if (m_bIsStandardEnergySource == false) m_enumCategory = value; }
        }

        /// <summary>
        /// Gets returns and sets the type of the energy source.
        /// </summary>
        public TypeOfEnergySource enTypeOfEnergySource
        {
            get { return m_enumTypeOfEnergySource; }
            set { if (m_bIsStandardEnergySource == false) m_enumTypeOfEnergySource = value; }
        }

        /// <summary>
        /// Gets returns and sets a conversion factor from final energy to the totally consumed primary energy including consumed renewable sources.
        /// </summary>
        public float ff_p_total
        {
            get { return this.m_ff_p_total; }
            set
            {
                if (m_bIsStandardEnergySource == false)
                {
                    this.m_ff_p_total = value;
                    // ff_p follows only when the total factor is the selected type; otherwise it
                    // keeps the other factor.
                    if (m_enumTypeOfPrimaryEnergyFactor == (Int16)DIN18599P1_TypeOfPEFactor.totalyConsumedPrimaryEnergysource)
                    {
                        m_ff_p = m_ff_p_total;
                    }
                }
            }
        }

        /// <summary>
        /// Gets returns and sets a conversion factor from final energy to primary energy considering not renewable energy sources
        /// </summary>
        public float ff_p_notRenewable
        {
            get { return this.m_ff_p_notRenewable; }
            set
            {
                if (m_bIsStandardEnergySource == false)
                {
                    this.m_ff_p_notRenewable = value;
                    if (m_enumTypeOfPrimaryEnergyFactor == (Int16)DIN18599P1_TypeOfPEFactor.notRenewablePartOfEnergySources)
                    {
                        m_ff_p = m_ff_p_notRenewable;
                    }
                }
            }
        }

        /// <summary>
        /// Gets returns and sets the type of the primary energy factor.
        /// 0: ff_p_notRenewable is used; 1: ff_p_total is used.
        /// </summary>
        public Int16 enumTypeOfPrimaryEnergyFactor
        {
            get { return m_enumTypeOfPrimaryEnergyFactor; }
            // Not locked for standard sources, and it always recomputes ff_p; any value other than
            // the not-renewable type selects the total factor.
            set
            {
                m_enumTypeOfPrimaryEnergyFactor = value;
                if (m_enumTypeOfPrimaryEnergyFactor == (Int16)DIN18599P1_TypeOfPEFactor.notRenewablePartOfEnergySources)
                {
                    m_ff_p = m_ff_p_notRenewable;
                }
                else
                {
                    m_ff_p = m_ff_p_total;
                }
            }
        }

        /// <summary>
        /// Acts only on renewable sources and bypasses both the standard lock and the ff_p sync, so
        /// ff_p keeps its old value even when the not-renewable type is selected.
        /// </summary>
        internal void UpdateNotRenewablePartColEnergyHealingProducts(float value)
        {
            if (this.enumCategory != (Int16)CategoryEnergySource.Renewable) return;
            this.m_ff_p_notRenewable = value;
        }

        /// <summary>
        /// Gets returns and sets a conversion factor from final energy to primary energy based on the enumTypeOfPrimaryEnergyFactor. 
        /// It can be either ff_p_total or ff_p_notRenewable.
        /// </summary>
        public float ff_p
        {
            get { return this.m_ff_p; }
            set { if (m_bIsStandardEnergySource == false) this.m_ff_p = value; }
        }

        /// <summary>
        /// Gets returns and sets a conversion factor from lower calorific value to upper calorific value
        /// </summary>
        public float ff_HS_HI
        {
            get { return this.m_ff_HS_HI; }
            set { if (m_bIsStandardEnergySource == false) this.m_ff_HS_HI = value; }
        }

        /// <summary>
        /// Gets returns True if the energy source is a standard energy source and False if it is not.
        /// A standard energy source is an energy source which can be assigned at any position in the
        /// model where an energy source can be assigned.
        /// All standard values of a energy source are fixed and cannot be changed.
        /// </summary>
        public bool bIsStandardEnergySource
        {
            get { return this.m_bIsStandardEnergySource; }
            // The setter exists only so the property is writable through COM and serialization;
            // the flag comes solely from CheckIfStandardEnergySource.
            set { return; }
        }

        /// <summary>
        /// Can be used privately to set the boolean m_bIsStandardEnergySource depending on the current content.
        /// </summary>
        public void CheckIfStandardEnergySource()
        {
            // Reset first so an ID changed away from a built-in one unlocks the source; matching
            // is exact and case-sensitive.
            m_bIsStandardEnergySource = false;
            switch (this.m_strObjectID)
            {
                case "id_FuelOil": m_bIsStandardEnergySource = true; break;
                case "id_NaturalGas": m_bIsStandardEnergySource = true; break;
                case "id_LiquidGas": m_bIsStandardEnergySource = true; break;
                case "id_MineralCoal": m_bIsStandardEnergySource = true; break;
                case "id_BrownCoal": m_bIsStandardEnergySource = true; break;
                case "id_Wood": m_bIsStandardEnergySource = true; break;
                case "id_CoGen_Fossil": m_bIsStandardEnergySource = true; break;
                case "id_CoGen_Renewable": m_bIsStandardEnergySource = true; break;
                case "id_HeatPlant_Fossil": m_bIsStandardEnergySource = true; break;
                case "id_HeatPlant_Renewable": m_bIsStandardEnergySource = true; break;
                case "id_Electrical": m_bIsStandardEnergySource = true; break;
                case "id_Environmental": m_bIsStandardEnergySource = true; break;
                case "id_Biomass_Liquid": m_bIsStandardEnergySource = true; break;
                case "id_Biomass_Gaseous": m_bIsStandardEnergySource = true; break;
                case "id_Biomass_EEWG": m_bIsStandardEnergySource = true; break;
                case "id_Electrical_EnEV09": m_bIsStandardEnergySource = true; break;
                case "id_Biomass": m_bIsStandardEnergySource = true; break;
                case "id_RenewableElectrical": m_bIsStandardEnergySource = true; break;
            }
        }

        /// <summary>
        /// Gets returns and sets the primary energy factor from the biogenic part of addd leaker as share
        /// </summary>
        public float fa_bio { get { return m_fa_bio; } set { m_fa_bio = value; } }

        /// <summary>
        /// Gets returns and sets the CO2 emission factor of the energy source.
        /// </summary>
        public float fCO2 { get { return m_fCO2; } set { m_fCO2 = value; } }

        /// <summary>
        /// Gets returns a conversion factor from final energy to not renewable primary energy divided by m_ff_HS_HI.
        /// </summary>
        public float GetConversionFactorFromFinalEnergyToPrimaryOnlyRenewable()
        {
            // Ratios at or below 0.01 are treated as unset to avoid dividing by zero or near zero,
            // and the factor is returned undivided. Example: 1.1 over 1.11 gives about 0.99.
            if (m_ff_HS_HI > 0.01f) return ff_p_notRenewable / m_ff_HS_HI;
            return ff_p_notRenewable;
        }

        /// <summary>
        /// Gets returns a conversion factor from final energy to CO2 divided by m_ff_HS_HI.
        /// </summary>
        public float GetConversionFactorFromFinalEnergyToCO2()
        {
            // The 0.001 scale applies on both paths; the fallback returns m_fCO2 scaled but
            // undivided. Example: 240 with 1.11 gives about 0.216.
            if (m_ff_HS_HI > 0.01f) return m_fCO2 / m_ff_HS_HI*0.001f;
            return m_fCO2*0.001f;
        }

        /// <summary>
        /// Gets returns the reciprocal of m_ff_HS_HI to convert from upper to lower calorific value.
        /// </summary>
        public float GetConversionFactorFromFinalEnergyUpperToLowerCalorificValue()
        {
            // For example, a ratio of 1.11 gives about 0.9009.
            if (m_ff_HS_HI > 0.01f) return 1 / m_ff_HS_HI;
            return 1;
        }

        public bool bPrimaryEnergyFactorMustBeCalculatedIndividually
        {
            get { return this.m_bPrimaryEnergyFactorMustBeCalculatedIndividually; }
            set { this.m_bPrimaryEnergyFactorMustBeCalculatedIndividually = value; }
        }

        public bool bCO2FactorMustBeCalculatedIndividually
        {
            get { return this.m_bCO2FactorMustBeCalculatedIndividually; }
            set { this.m_bCO2FactorMustBeCalculatedIndividually = value; }
        }

        /// <summary>
        /// Copies the database values while bypassing the standard lock. The CO2 factor is kept
        /// when it is marked for individual calculation, and the ID, name, fa_bio and biogenic
        /// reference are never overwritten.
        /// </summary>
        public void UpdateValuesFromDataBase(P1EnergySource pDatabaseObject)
        {
            m_enumCategory = pDatabaseObject.m_enumCategory;
            m_ff_p_total = pDatabaseObject.m_ff_p_total;
            m_ff_p_notRenewable = pDatabaseObject.m_ff_p_notRenewable;
            m_enumTypeOfPrimaryEnergyFactor = pDatabaseObject.m_enumTypeOfPrimaryEnergyFactor;
            m_ff_p = pDatabaseObject.m_ff_p;
            m_ff_HS_HI = pDatabaseObject.m_ff_HS_HI;
            if (bCO2FactorMustBeCalculatedIndividually == false) { m_fCO2 = pDatabaseObject.m_fCO2; }
            m_enumTypeOfEnergySource = pDatabaseObject.m_enumTypeOfEnergySource;

        }

        /// <summary>
        /// The fuel categories of enumCategory that supplement 2 asks for.
        /// </summary>
        public static class CarrierCategory
        {
            public const short Solid = (short)CategoryEnergySource.Solid;
            public const short LiquidBiomass = (short)CategoryEnergySource.LiquidBiomass;
            public const short GaseousBiomass = (short)CategoryEnergySource.GaseousBiomass;
            public const short Gas = (short)CategoryEnergySource.Gas;
            public const short Oil = (short)CategoryEnergySource.Oil;
            public const short FossilSolidWasteGas = (short)CategoryEnergySource.FossilSolidWasteGas;
            public const short FossilLiquidWasteGas = (short)CategoryEnergySource.FossilLiquidWasteGas;
        }
    }
}
