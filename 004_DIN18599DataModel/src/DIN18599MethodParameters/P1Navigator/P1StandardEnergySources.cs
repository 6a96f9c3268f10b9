using System;
using System.Text;
using System.Runtime.Serialization;

namespace DIN18599DataModel.DIN18599MethodParameters.P1Navigator
{
    /// <summary>
    /// Holds the IDs of the energy sources assigned by default to each energy use. Each ID is a
    /// string key, and a new instance starts with all of them empty.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P1StandardEnergySources : ISerializable, ICloneable
    {
        #region "private variables"
        /// <summary>
        /// Written into the stream as a format marker. The deserializing constructor reads it but
        /// no branch depends on it yet, so a new field needs a version bump and a guarded read.
        /// </summary>
        private int m_SerVersionP1StandardEnergySources = 1;

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for electrical energy
        /// </summary>
        public string strStandardEnergySourceForElectricalEnergy { get { return _strStandardEnergySourceForElectricalEnergy; } set { _strStandardEnergySourceForElectricalEnergy = value; } }
        private string _strStandardEnergySourceForElectricalEnergy = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for heating energy
        /// </summary>
        public string strStandardEnergySourceForHeating { get { return _strStandardEnergySourceForHeating; } set { _strStandardEnergySourceForHeating = value; } }
        private string _strStandardEnergySourceForHeating = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for heating energy using district heating
        /// </summary>
        public string strStandardEnergySourceForDistrictHeating { get { return _strStandardEnergySourceForDistrictHeating; } set { _strStandardEnergySourceForDistrictHeating = value; } }
        private string _strStandardEnergySourceForDistrictHeating = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for produced electrical energy
        /// </summary>
        public string strStandardEnergySourceForProducedElectricalEnergy { get { return _strStandardEnergySourceForProducedElectricalEnergy; } set { _strStandardEnergySourceForProducedElectricalEnergy = value; } }
        private string _strStandardEnergySourceForProducedElectricalEnergy = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for produced thermal energy for heating
        /// </summary>
        public string strStandardEnergySourceForProducedThermalHeatingEnergy { get { return _strStandardEnergySourceForProducedThermalHeatingEnergy; } set { _strStandardEnergySourceForProducedThermalHeatingEnergy = value; } }
        private string _strStandardEnergySourceForProducedThermalHeatingEnergy = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for produced thermal energy for cooling
        /// </summary>
        public string strStandardEnergySourceForProducedThermalCoolingEnergy { get { return _strStandardEnergySourceForProducedThermalCoolingEnergy; } set { _strStandardEnergySourceForProducedThermalCoolingEnergy = value; } }
        private string _strStandardEnergySourceForProducedThermalCoolingEnergy = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for produced thermal waste heat
        /// </summary>
        public string strStandardEnergySourceForProducedWasteHeat { get { return _strStandardEnergySourceForProducedWasteHeat; } set { _strStandardEnergySourceForProducedWasteHeat = value; } }
        private string _strStandardEnergySourceForProducedWasteHeat = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for fed in electrical energy from photovoltaic or wind energy
        /// </summary>
        public string strStandardEnergySourceForFeedInPVOrWind { get { return _strStandardEnergySourceForFeedInPVOrWind; } set { _strStandardEnergySourceForFeedInPVOrWind = value; } }
        private string _strStandardEnergySourceForFeedInPVOrWind = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for fed in electrical energy from combined heat and electrical energy production
        /// </summary>
        public string strStandardEnergySourceForFeedInCHP { get { return _strStandardEnergySourceForFeedInCHP; } set { _strStandardEnergySourceForFeedInCHP = value; } }
        private string _strStandardEnergySourceForFeedInCHP = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for fed in heating energy
        /// </summary>
        public string strStandardEnergySourceForFeedInHeat { get { return _strStandardEnergySourceForFeedInHeat; } set { _strStandardEnergySourceForFeedInHeat = value; } }
        private string _strStandardEnergySourceForFeedInHeat = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for fed in cooling energy
        /// </summary>
        public string strStandardEnergySourceForFeedInCooling { get { return _strStandardEnergySourceForFeedInCooling; } set { _strStandardEnergySourceForFeedInCooling = value; } }
        private string _strStandardEnergySourceForFeedInCooling = "";

        /// <summary>
        /// Gets returns and sets the ID of the standard energy source for fed in waste heat
        /// </summary>
        public string strStandardEnergySourceForFeedInWasteHeat { get { return _strStandardEnergySourceForFeedInWasteHeat; } set { _strStandardEnergySourceForFeedInWasteHeat = value; } }
        private string _strStandardEnergySourceForFeedInWasteHeat = "";
        #endregion

        public P1StandardEnergySources() { }

        public object Clone()
        {
            return new P1StandardEnergySources(this);
        }

        public P1StandardEnergySources CloneThis()
        {
            return new P1StandardEnergySources(this);
        }

        /// <summary>
        /// Copy constructor used by Clone and CloneThis; strings are immutable, so copying the
        /// field values is enough and the copy shares no mutable state with the source.
        /// </summary>
        public P1StandardEnergySources(P1StandardEnergySources pExist)
        {
            strStandardEnergySourceForElectricalEnergy = pExist.strStandardEnergySourceForElectricalEnergy;

            strStandardEnergySourceForHeating = pExist.strStandardEnergySourceForHeating;

            strStandardEnergySourceForDistrictHeating = pExist.strStandardEnergySourceForDistrictHeating;

            strStandardEnergySourceForProducedElectricalEnergy = pExist.strStandardEnergySourceForProducedElectricalEnergy;

            strStandardEnergySourceForProducedThermalCoolingEnergy = pExist.strStandardEnergySourceForProducedThermalCoolingEnergy;

            strStandardEnergySourceForProducedThermalHeatingEnergy = pExist.strStandardEnergySourceForProducedThermalHeatingEnergy;

            strStandardEnergySourceForProducedWasteHeat = pExist.strStandardEnergySourceForProducedWasteHeat;

            strStandardEnergySourceForFeedInPVOrWind = pExist.strStandardEnergySourceForFeedInPVOrWind;

            strStandardEnergySourceForFeedInHeat = pExist.strStandardEnergySourceForFeedInHeat;

            strStandardEnergySourceForFeedInCHP = pExist.strStandardEnergySourceForFeedInCHP;

            strStandardEnergySourceForFeedInCooling = pExist.strStandardEnergySourceForFeedInCooling;

            strStandardEnergySourceForFeedInWasteHeat = pExist.strStandardEnergySourceForFeedInWasteHeat;
        }
        #region ISerializable Members
        /// <summary>
        /// Every key is read without a version check, so a stream missing any of these keys fails
        /// to deserialize; keys must stay identical to the ones written in GetObjectData.
        /// </summary>
        protected P1StandardEnergySources(SerializationInfo info, StreamingContext context)
        {

            int objSerVersion;

            objSerVersion = (Int32)info.GetInt32("m_SerVersionP1StandardEnergySources");

            strStandardEnergySourceForElectricalEnergy = (string)info.GetString("strStandardEnergySourceForElectricalEnergy");

            strStandardEnergySourceForHeating = (string)info.GetString("strStandardEnergySourceForHeating");

            strStandardEnergySourceForDistrictHeating = (string)info.GetString("strStandardEnergySourceForDistrictHeating");

            strStandardEnergySourceForProducedElectricalEnergy = (string)info.GetString("strStandardEnergySourceForProducedElectricalEnergy");

            strStandardEnergySourceForProducedThermalCoolingEnergy = (string)info.GetString("strStandardEnergySourceForProducedThermalCoolingEnergy");

            strStandardEnergySourceForProducedThermalHeatingEnergy = (string)info.GetString("strStandardEnergySourceForProducedThermalHeatingEnergy");

            strStandardEnergySourceForProducedWasteHeat = (string)info.GetString("strStandardEnergySourceForProducedWasteHeat");

            strStandardEnergySourceForFeedInPVOrWind = (string)info.GetString("strStandardEnergySourceForFeedInPVOrWind");

            strStandardEnergySourceForFeedInHeat = (string)info.GetString("strStandardEnergySourceForFeedInHeat");

            strStandardEnergySourceForFeedInCHP = (string)info.GetString("strStandardEnergySourceForFeedInCHP");

            strStandardEnergySourceForFeedInCooling = (string)info.GetString("strStandardEnergySourceForFeedInCooling");

            strStandardEnergySourceForFeedInWasteHeat = (string)info.GetString("strStandardEnergySourceForFeedInWasteHeat");

        }

        /// <summary>
        /// Key names must match the deserializing constructor exactly; renaming a key breaks
        /// loading of existing files.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {

            info.AddValue("m_SerVersionP1StandardEnergySources", this.m_SerVersionP1StandardEnergySources);

            info.AddValue("strStandardEnergySourceForElectricalEnergy", this.strStandardEnergySourceForElectricalEnergy);

            info.AddValue("strStandardEnergySourceForHeating", this.strStandardEnergySourceForHeating);

            info.AddValue("strStandardEnergySourceForDistrictHeating", this.strStandardEnergySourceForDistrictHeating);

            info.AddValue("strStandardEnergySourceForProducedElectricalEnergy", this.strStandardEnergySourceForProducedElectricalEnergy);

            info.AddValue("strStandardEnergySourceForProducedThermalCoolingEnergy", this.strStandardEnergySourceForProducedThermalCoolingEnergy);

            info.AddValue("strStandardEnergySourceForProducedThermalHeatingEnergy", this.strStandardEnergySourceForProducedThermalHeatingEnergy);

            info.AddValue("strStandardEnergySourceForProducedWasteHeat", this.strStandardEnergySourceForProducedWasteHeat);

            info.AddValue("strStandardEnergySourceForFeedInPVOrWind", this.strStandardEnergySourceForFeedInPVOrWind);

            info.AddValue("strStandardEnergySourceForFeedInHeat", this.strStandardEnergySourceForFeedInHeat);

            info.AddValue("strStandardEnergySourceForFeedInCHP", this.strStandardEnergySourceForFeedInCHP);

            info.AddValue("strStandardEnergySourceForFeedInCooling", this.strStandardEnergySourceForFeedInCooling);

            info.AddValue("strStandardEnergySourceForFeedInWasteHeat", this.strStandardEnergySourceForFeedInWasteHeat);
        }
        #endregion
    }
}
