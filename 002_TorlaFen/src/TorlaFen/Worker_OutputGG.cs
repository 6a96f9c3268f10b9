/*
 * Builds a sectioned text report for one building and one of its zones. Section headers are in
 * square brackets, entries are key = value lines and comment lines start with a semicolon.
 * FormatOutput is the only public entry point. It resets a static StringBuilder and gathers system
 * sums into a SystemsStore through GetResultsFromSystems. It then appends the file info, overview,
 * monthly zone balance, heating and hot-water, cooling and PV sections in that fixed order.
 * Monthly zone figures are read by reflection along property-name paths, while system figures come
 * from summing circuit, storage and generator results; every helper writes into the same static
 * builder.
 */
namespace TorlaFen
{
    using DIN18599DataModel;
    using DIN18599DataModel.DIN18599Utilities;
    using DIN18599DataModel.P0GeneralModel;
    using P0GeneralModel = DIN18599DataModel.P0GeneralModel;
    using DIN18599DataModel.P2HeatingCooling;
    using DIN18599DataModel.P58HeatingDHWSystems;
    using DIN18599DataModel.P6ResidentialVentilation;
    using DIN18599DataModel.P7Cooling;
    using DIN18599DataModel.P9Renewable;
    using System;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Stateless apart from the shared builder, so every member is static and the class is used
    /// only through FormatOutput.
    /// </summary>
    public class Worker_OutputGG
    {
        /// <summary>
        /// Every Add helper appends here, and FormatOutput replaces it with a new instance at the
        /// start of each report. Two reports built at the same time would interleave their lines in
        /// this one builder, so calls must not overlap.
        /// </summary>
        private static StringBuilder s_builder = new StringBuilder();

        /// <summary>
        /// Writes one "[name]" line that opens a section. An empty name yields "[]", which the two
        /// efficiency tables in AddZoneMonthlyDataGEG rely on.
        /// </summary>
        private static void AddSectionHeader(string sHeader)
        {
            s_builder.Append("[");
            s_builder.Append(sHeader);
            s_builder.AppendLine("]");
        }

        /// <summary>
        /// Writes the text as its own line with no key. The callers pass banner lines that already
        /// begin with "; ", so those lines read as comments in the output.
        /// </summary>
        private static void AddValue(string sValue)
        {
            s_builder.AppendLine(sValue);
        }

        /// <summary>
        /// Prefixes "; " so the line is treated as a comment, for example AddComment("Luftvolumen
        /// [m³]") gives "; Luftvolumen [m³]".
        /// </summary>
        private static void AddComment(string sComment)
        {
            s_builder.Append("; ");
            s_builder.AppendLine(sComment);
        }

        /// <summary>
        /// Writes the value text unformatted. StringBuilder appends nothing for a null string, so a
        /// null software, maker or editor name still produces a line such as "Software = " with an
        /// empty value.
        /// </summary>
        private static void AddParameter(string sName, string sValue)
        {
            s_builder.Append(sName);
            s_builder.Append(" = ");
            s_builder.AppendLine(sValue);
        }

        /// <summary>
        /// Uses the same "f3" format as the float entries, so integer counts line up with them.
        /// Under an invariant culture a short of 4 prints as "4.000".
        /// </summary>
        private static void AddIntParameter(string sName, short sValue)
        {
            s_builder.Append(sName);
            s_builder.Append(" = ");
            s_builder.AppendLine(sValue.ToString("f3"));
        }

        /// <summary>
        /// Formats with three decimals in the current thread culture, so 12.34567f prints as
        /// "12.346" under an invariant culture and "12,346" under a German one. NaN and infinity
        /// from divisions elsewhere print as the culture's symbols and do not throw.
        /// </summary>
        private static void AddFloatParameter(string sName, float sValue)
        {
            s_builder.Append(sName);
            s_builder.Append(" = ");
            s_builder.AppendLine(sValue.ToString("f3"));
        }

        private static void AddEmptyLine()
        {
            s_builder.AppendLine("");
        }

        /// <summary>
        /// Writes twelve entries keyed "&lt;name&gt;,&lt;month&gt;", mapping index 0 to Jan through
        /// index 11 to Dez with the German abbreviations Mrz, Mai, Okt and Dez. With "Qh,ce" the
        /// keys run "Qh,ce,Jan" to "Qh,ce,Dez". No annual line is written here, so callers that
        /// need one add it themselves, as the PV section does. An empty name gives keys like
        /// ",Jan".
        /// </summary>
        private static void AddValuesAsMonthlyTable(string sSectionName, P0GeneralModel.P0MonthlyValue fValuesMonthly)
        {
            AddFloatParameter(sSectionName + ",Jan", fValuesMonthly[0]);
            AddFloatParameter(sSectionName + ",Feb", fValuesMonthly[1]);
            AddFloatParameter(sSectionName + ",Mrz", fValuesMonthly[2]);
            AddFloatParameter(sSectionName + ",Apr", fValuesMonthly[3]);
            AddFloatParameter(sSectionName + ",Mai", fValuesMonthly[4]);
            AddFloatParameter(sSectionName + ",Jun", fValuesMonthly[5]);
            AddFloatParameter(sSectionName + ",Jul", fValuesMonthly[6]);
            AddFloatParameter(sSectionName + ",Aug", fValuesMonthly[7]);
            AddFloatParameter(sSectionName + ",Sep", fValuesMonthly[8]);
            AddFloatParameter(sSectionName + ",Okt", fValuesMonthly[9]);
            AddFloatParameter(sSectionName + ",Nov", fValuesMonthly[10]);
            AddFloatParameter(sSectionName + ",Dez", fValuesMonthly[11]);
        }

        /// <summary>
        /// Produces exactly the same twelve keys as AddValuesAsMonthlyTable but with every value 0,
        /// so the key layout stays fixed even where no value is read from the model.
        /// </summary>
        private static void AddZeroValuesAsMonthlyTable(string sSectionName)
        {
            float value = 0F;
            AddFloatParameter(sSectionName + ",Jan", value);
            AddFloatParameter(sSectionName + ",Feb", value);
            AddFloatParameter(sSectionName + ",Mrz", value);
            AddFloatParameter(sSectionName + ",Apr", value);
            AddFloatParameter(sSectionName + ",Mai", value);
            AddFloatParameter(sSectionName + ",Jun", value);
            AddFloatParameter(sSectionName + ",Jul", value);
            AddFloatParameter(sSectionName + ",Aug", value);
            AddFloatParameter(sSectionName + ",Sep", value);
            AddFloatParameter(sSectionName + ",Okt", value);
            AddFloatParameter(sSectionName + ",Nov", value);
            AddFloatParameter(sSectionName + ",Dez", value);
        }

        /// <summary>
        /// Reads one public property, named by sPropertyName, from Q_b_nutz of each of the twelve
        /// monthly entries. The entries come from the heating balance Q_h_b_a when isHeating is
        /// true and from the cooling balance Q_c_b_a otherwise. A two-argument call such as (zone,
        /// "ftheta_i") takes the heating side by default.
        /// </summary>
        private static P0GeneralModel.P0MonthlyValue GetResultsPerMonthAsMonthlyValue(P0GeneralModel.P0Zone zone, string sPropertyName, bool isHeating = true)
        {
            // Months whose lookup fails are never written, so they keep whatever this newly
            // constructed value holds.
            P0GeneralModel.P0MonthlyValue results = new P0GeneralModel.P0MonthlyValue();
            PropertyInfo mProperty;
            P2NetEnergyPerMonth monthData = null;
            for (int i = 0; i < 12; i++)
            {
                try
                {
                    // The flag only chooses which monthly collection is indexed, and the same
                    // property path is then applied to either one.
                    if (isHeating)
                    {
                        monthData = zone.P2Results.Q_h_b_a[i];
                    }
                    else
                    {
                        monthData = zone.P2Results.Q_c_b_a[i];
                    }

                    // Type.GetProperty finds public properties only, so a misspelled name or a
                    // field of that name gives null. The GetValue call that follows then throws,
                    // and the catch below leaves that month unset.
                    mProperty = monthData.Q_b_nutz.GetType().GetProperty(sPropertyName);
                    // The cast unboxes the returned object, which succeeds only for a boxed float.
                    // A property of type double or a null value would throw here and be swallowed,
                    // so a wrong property type silently produces an unset month rather than an
                    // error.
                    results[i] = (float)mProperty.GetValue(monthData.Q_b_nutz, null);
                }
                catch
                {
                }
            }

            // AddUp is called once all twelve slots have been attempted, including any that were
            // skipped, before the value is handed back.
            results.AddUp();

            return results;
        }

        /// <summary>
        /// Same monthly walk as the one-name overload but one level deeper: it reads sPropertyName
        /// from Q_b_nutz, then sSubPropertyName from that object. Calls such as (zone, "eta",
        /// "fValue") and (zone, "H_V", "fH_V_mech") resolve here.
        /// </summary>
        private static P0GeneralModel.P0MonthlyValue GetResultsPerMonthAsMonthlyValue(P0GeneralModel.P0Zone zone, string sPropertyName, string sSubPropertyName, bool isHeating = true)
        {
            P0GeneralModel.P0MonthlyValue results = new P0GeneralModel.P0MonthlyValue();
            PropertyInfo property1, property2;
            object pInfo;
            P2NetEnergyPerMonth monthData = null;
            for (int i = 0; i < 12; i++)
            {
                try
                {
                    if (isHeating)
                    {
                        monthData = zone.P2Results.Q_h_b_a[i];
                    }
                    else
                    {
                        monthData = zone.P2Results.Q_c_b_a[i];
                    }

                    property1 = monthData.Q_b_nutz.GetType().GetProperty(sPropertyName);
                    pInfo = property1.GetValue(monthData.Q_b_nutz, null);
                    // If the first-level property returns null, pInfo.GetType() throws and the
                    // month is skipped by the empty catch, just as a missing name is.
                    property2 = pInfo.GetType().GetProperty(sSubPropertyName);
                    results[i] = (float)property2.GetValue(pInfo, null);
                }
                catch
                {
                }
            }

            results.AddUp();

            return results;
        }

        /// <summary>
        /// Selected when a monthly factor value follows three property names, as in the calls that
        /// pass pZone.ResultsParameterZone.d_nutz. It reads the raw monthly figures through the
        /// three-name overload and scales each month by the matching factor.
        /// </summary>
        private static P0GeneralModel.P0MonthlyValue GetResultsPerMonthAsMonthlyValue(P0GeneralModel.P0Zone zone, string sPropertyName, string sSubPropertyName, string sSubSubPropertyName, P0GeneralModel.P0MonthlyValue factors, bool isHeating = true)
        {
            P0GeneralModel.P0MonthlyValue results = GetResultsPerMonthAsMonthlyValue(zone, sPropertyName, sSubPropertyName, sSubSubPropertyName, isHeating);
            for (int i = 0; i < 12; i++)
            {
                // The scaling is per month. A raw month value of 2.5 with a factor of 20 becomes
                // 50, while a month skipped in the inner read is multiplied as whatever it held.
                results[i] = results[i] * factors[i];
            }

            // The inner call's AddUp ran on the unscaled months, so AddUp is repeated after
            // scaling. Callers such as the QV and QS entries then read fValue from this result.
            results.AddUp();
            return results;
        }

        /// <summary>
        /// Three-level reflection walk: Q_b_nutz, then sPropertyName, then sSubPropertyName, then
        /// sSubSubPropertyName, for example Q_sink, Q_V and fValue. Any null link or missing name
        /// on the way leaves that month unset through the empty catch.
        /// </summary>
        private static P0GeneralModel.P0MonthlyValue GetResultsPerMonthAsMonthlyValue(P0GeneralModel.P0Zone zone, string sPropertyName, string sSubPropertyName, string sSubSubPropertyName, bool isHeating = true)
        {
            P0GeneralModel.P0MonthlyValue results = new P0GeneralModel.P0MonthlyValue();
            PropertyInfo property1, property2, property3;
            object pInfo1, pInfo2;
            P2NetEnergyPerMonth monthData = null;
            for (int i = 0; i < 12; i++)
            {
                try
                {
                    if (isHeating)
                    {
                        monthData = zone.P2Results.Q_h_b_a[i];
                    }
                    else
                    {
                        monthData = zone.P2Results.Q_c_b_a[i];
                    }

                    property1 = monthData.Q_b_nutz.GetType().GetProperty(sPropertyName);
                    pInfo1 = property1.GetValue(monthData.Q_b_nutz, null);
                    property2 = pInfo1.GetType().GetProperty(sSubPropertyName);
                    pInfo2 = property2.GetValue(pInfo1, null);
                    property3 = pInfo2.GetType().GetProperty(sSubSubPropertyName);
                    results[i] = (float)property3.GetValue(pInfo2, null);
                }
                catch
                {
                }
            }

            results.AddUp();

            return results;
        }

        /// <summary>
        /// Four-name counterpart of the factor overload. It reads through the four-level walk and
        /// then multiplies month by month, as used for the Q_I_source_h path in the overview.
        /// </summary>
        private static P0GeneralModel.P0MonthlyValue GetResultsPerMonthAsMonthlyValue(P0GeneralModel.P0Zone zone, string sPropertyName, string sSubPropertyName, string sSubSubPropertyName, string sSubSubSubPropertyName, P0GeneralModel.P0MonthlyValue factors, bool isHeating = true)
        {
            // The factor value sits in the sixth position, which is what sends this call to the
            // four-name reader rather than to the three-name factor overload.
            P0GeneralModel.P0MonthlyValue results = GetResultsPerMonthAsMonthlyValue(zone, sPropertyName, sSubPropertyName, sSubSubPropertyName, sSubSubSubPropertyName, isHeating);
            for (int i = 0; i < 12; i++)
            {
                results[i] = results[i] * factors[i];
            }

            results.AddUp();
            // AddUp is repeated for the same reason as in the three-name factor overload: the
            // inner one saw only unscaled months.
            return results;
        }

        /// <summary>
        /// Deepest reflection walk, four property names below Q_b_nutz. Each level calls GetType on
        /// the object just read, so properties are resolved against runtime types, and a subtype
        /// carrying the next name still works.
        /// </summary>
        private static P0GeneralModel.P0MonthlyValue GetResultsPerMonthAsMonthlyValue(P0GeneralModel.P0Zone zone, string sPropertyName, string sSubPropertyName, string sSubSubPropertyName, string sSubSubSubPropertyName, bool isHeating = true)
        {
            P0GeneralModel.P0MonthlyValue results = new P0GeneralModel.P0MonthlyValue();
            PropertyInfo property1, property2, property3, property4;
            object pInfo1, pInfo2, pInfo3;
            P2NetEnergyPerMonth monthData = null;
            for (int i = 0; i < 12; i++)
            {
                try
                {
                    if (isHeating)
                    {
                        monthData = zone.P2Results.Q_h_b_a[i];
                    }
                    else
                    {
                        monthData = zone.P2Results.Q_c_b_a[i];
                    }

                    property1 = monthData.Q_b_nutz.GetType().GetProperty(sPropertyName);
                    pInfo1 = property1.GetValue(monthData.Q_b_nutz, null);
                    property2 = pInfo1.GetType().GetProperty(sSubPropertyName);
                    pInfo2 = property2.GetValue(pInfo1, null);
                    property3 = pInfo2.GetType().GetProperty(sSubSubPropertyName);
                    pInfo3 = property3.GetValue(pInfo2, null);
                    property4 = pInfo3.GetType().GetProperty(sSubSubSubPropertyName);
                    results[i] = (float)property4.GetValue(pInfo3, null);
                }
                catch
                {
                }
            }

            results.AddUp();

            return results;
        }

        /// <summary>
        /// Returns the whole report as one string, or a short status string when input is missing.
        /// pBuildingGEG may be null and is checked; pZoneGEG is dereferenced without a check, so it
        /// must be non-null.
        /// </summary>
        public static string FormatOutput(DIN18599Building pBuildingGEG, P0Zone pZoneGEG, string pSoftware, string pHersteller, string pBearbeiter)
        {
            // The sentinel text is returned before the builder is touched, so output from a
            // previous call is left in place.
            if (null == pBuildingGEG)
            {
                return "INVALID_BUILDING";
            }

            // A fresh builder ensures no lines from the previous report leak into this one.
            s_builder = new StringBuilder();

            // System sums are gathered before the zone results are checked. If the check below
            // fails, that work is discarded and only the message is returned.
            SystemsStore stStore = GetResultsFromSystems(pBuildingGEG);

            // Without zone results, every monthly reflection read would fail and most sections
            // would dereference null, so the report is replaced by a fixed message.
            if (pZoneGEG.P2Results == null)
            {
                return "Berechnung nicht ausgeführt";
            }

            // The section order here is the order of the output file: encoding and info, overview,
            // zone monthly balance, heating and hot water, cooling, PV.
            AddFileInfo(pBuildingGEG, pSoftware, pHersteller, pBearbeiter);
            AddGEGZones(pBuildingGEG, pZoneGEG, stStore);
            AddZoneMonthlyDataGEG(pBuildingGEG, pZoneGEG);
            AddHeatingValuesGEG(pBuildingGEG, pZoneGEG, stStore);
            AddCoolingValuesGEG(pBuildingGEG, pZoneGEG, stStore);
            AddPVValuesGEG(pBuildingGEG, pZoneGEG, stStore);

            return s_builder.ToString();
        }

        /// <summary>
        /// Writes the encoding section and the Info section. The Status line combines the kernel
        /// version with a label chosen from the calculation mode of the building results.
        /// </summary>
        private static void AddFileInfo(DIN18599Building pBuilding, string pSoftware, string pHersteller, string pBearbeiter)
        {
            // The initial empty string is replaced before use.
            string sVersion = "";
            AddSectionHeader("encoding");
            AddValue("charset=UTF-8");
            AddEmptyLine();

            AddSectionHeader("Info");
            // ToShortDateString uses the current culture, so the date pattern in the report
            // follows the machine's settings.
            AddParameter("Stand vom", DateTime.Now.ToShortDateString());
            // Every case of the switch appends to this prefix, so an unmatched mode leaves just
            // "Kernel: <version> ".
            sVersion = "Kernel: " + pBuilding.strCurrentVersion + " ";
            // The match is on exact strings. For example, "EnEV09" on a reference building yields
            // "Kernel: <version> (EnEV 2009 Referenzgebäude) ", and "BEG21" falls through to the
            // same GEG 2020 text as "GEG20". The 2011 and 2018 labels carry no trailing space and
            // no reference/actual distinction.
            switch (pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo)
            {
                case "DINV18599":
                    sVersion += "(18599:2007) ";
                    break;
                case "EnEV07":
                    sVersion += "(EnEV 2007 ";
                    if (pBuilding.IsReferenceBuilding)
                    {
                        sVersion += "Referenzgebäude) ";
                    }
                    else
                    {
                        sVersion += "Istgebäude) ";
                    }

                    break;
                case "EnEV09":
                    sVersion += "(EnEV 2009 ";
                    if (pBuilding.IsReferenceBuilding)
                    {
                        sVersion += "Referenzgebäude) ";
                    }
                    else
                    {
                        sVersion += "Istgebäude) ";
                    }

                    break;
                case "DINV18599Ver2011":
                    sVersion += "(18599:2011)";
                    break;
                case "DINV18599Ver2018":
                    sVersion += "(18599:2018)";
                    break;
                case "GEG20":
                case "BEG21":
                    sVersion += "(GEG 2020 ";
                    if (pBuilding.IsReferenceBuilding)
                    {
                        sVersion += "Referenzgebäude) ";
                    }
                    else
                    {
                        sVersion += "Istgebäude) ";
                    }

                    break;
                default:
                    break;
            }

            AddParameter("Software", pSoftware);
            AddParameter("Hersteller", pHersteller);
            AddParameter("Bearbeiter", pBearbeiter);
            AddParameter("Status", sVersion);
            AddEmptyLine();
        }

        /// <summary>
        /// Writes the Uebersicht section of single annual figures for the zone, followed by a short
        /// Gebäudezone section. Values come from three places: zone results read directly, building
        /// totals, and the float sums in stStore. Several annual values are derived on the fly from
        /// monthly reflection reads scaled by d_nutz.
        /// </summary>
        private static void AddGEGZones(DIN18599Building pBuilding, P0Zone pZone, SystemsStore stStore)
        {
            // Reused for each monthly read below; only its fValue is written each time.
            P0GeneralModel.P0MonthlyValue temp;
            // Starts at 0 and is set below to the area that later divides the specific values
            // (qP_, CO2, qe_).
            float fAnzEinheiten = 0.0f;

            //**************************************************************************    
            // Gebäude und Geometrie
            //************************************************************************** 
            AddSectionHeader("Uebersicht");

            // sn_G is a short, so it goes through the integer formatter and prints with three
            // decimals like every other entry.
            AddIntParameter("Wohneinheiten", pZone.Geometry.sn_G);

            AddComment("Bruttoraumvolumen / beheiztes Gebäudevolumen [m³]");
            AddFloatParameter("Ve", pZone.Geometry.fV_e);

            AddComment("wärmeübertragende Umfassungsfläche [m²]");
            AddFloatParameter("A", pZone.ResultsParameterZone.A.fValue);

            AddComment("Gebäudenutzfläche [m²]");
            // Takes the area from the GEG 2020 residential results when they exist, otherwise from
            // the zone's own results. The same choice feeds fAnzEinheiten, so the AN line and the
            // per-area values below stay consistent.
            if (pBuilding.ResultsGEG20 != null)
            {
                fAnzEinheiten = pBuilding.ResultsGEG20.Residential.fA_N;
                AddFloatParameter("AN", pBuilding.ResultsGEG20.Residential.fA_N);
            }
            else
            {
                fAnzEinheiten = pZone.ResultsParameterZone.fA_N;
                AddFloatParameter("AN", fAnzEinheiten);
            }

            AddComment("Nettogrundfläche [m²]");
            AddFloatParameter("ANGF", pZone.ResultsParameterZone.fA_B);

            AddComment("Luftvolumen [m³]");
            AddFloatParameter("V", pZone.ResultsParameterZone.fV);

            AddComment("Fensterfläche [m²]");
            AddFloatParameter("Awin", pZone.ResultsParameterZone.f.fA_W);

            AddComment("Fläche der Außentüren [m²]");
            // Written as a constant 0 so the key is always present in the output.
            AddFloatParameter("Adoor", 0f);

            AddComment("A/Ve-Verhältnis [1/m]");
            // Float division, so a zero fV_e gives infinity or NaN in the output instead of an
            // exception. For example, 600 divided by 1000 prints "0.600".
            AddFloatParameter("AVe", pZone.ResultsParameterZone.A.fValue / pZone.Geometry.fV_e);

            AddComment("Transferkoeffizienten Transmission [W/K]");
            // sumHT, sumWB and QT below are all written as constants so their keys always appear.
            AddFloatParameter("sumHT", 0f);

            AddComment("Transferkoeffizient Wärmebrücken (in sumHT enthalten) [W/K]");
            AddFloatParameter("sumWB", 0f);

            AddComment("spezifischer Transmissionswärmeverlust (nach EnEV) Achtung nach DIN 4108 !!! [W/m²K]");
            // Both branches pass the value through Utilities.RoundF2ValueDigits before the usual
            // three-decimal formatting, taking it from the GEG 2020 results when present,
            // otherwise from the building results.
            if (pBuilding.ResultsGEG20 != null)
            {
                AddFloatParameter("HT", DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(pBuilding.ResultsGEG20.Residential.fH_T_exist));
            }
            else
            {
                AddFloatParameter("HT", DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(pBuilding.ResultsParameterBuilding.fH_T_rel_IncludingFX));
            }

            AddComment("Transmissionswärmeverlust [kWh/a]");
            AddFloatParameter("QT", 0f);

            AddComment("Luftwechselzahl bei 50 Pa [1/h]");
            AddFloatParameter("n50", pZone.ResultsParameterZone.fn_50);

            AddComment("Luftwechselzahl [1/h]");
            AddFloatParameter("nnutz", pZone.ResultsParameterZone.fn_nutz);

            AddComment("Luftwechselzahl RLT [1/h]");
            // Only the first entry of H_V_mech_nutz is reported. When the collection is null, 0 is
            // written so the key still appears.
            if (pZone.P2Results.H_V_mech_nutz != null)
            {
                AddFloatParameter("nmech", pZone.P2Results.H_V_mech_nutz[0].fn_mech);
            }
            else
            {
                AddFloatParameter("nmech", 0f);
            }

            AddComment("Transferkoeffizient aus Lüftung [W/K]");
            // Taken from the first monthly heating entry (index 0) only, not summed over the year.
            AddFloatParameter("sumHV", pZone.P2Results.Q_h_b_a[0].Q_b_nutz.H_V.fValue);

            AddComment("Lüftungswärmeverlust [kWh/a]");
            // The d_nutz factors select the factor overload. Each month's Q_sink, Q_V, fValue
            // figure is multiplied by that month's factor, and the annual fValue of the product is
            // written. For example, 3.0 in January with a factor of 31 contributes 93.
            temp = GetResultsPerMonthAsMonthlyValue(pZone, "Q_sink", "Q_V", "fValue", pZone.ResultsParameterZone.d_nutz);
            AddFloatParameter("QV", temp.fValue);

            AddComment("jährliche solare Gewinne [kWh/a]");
            temp = GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_S", "fValue", pZone.ResultsParameterZone.d_nutz);
            AddFloatParameter("QS", temp.fValue);

            AddComment("jährliche interne Gewinne [kWh/a]");
            temp = GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_I_source", "fValue", pZone.ResultsParameterZone.d_nutz);
            AddFloatParameter("QI", temp.fValue);

            AddComment("jährliche ungeregelte Wärmeeinträge aus der Haustechnik [kWh/a]");
            // Uses the four-name factor overload, walking one level further below Q_I_source to
            // Q_I_source_h before reading fValue.
            temp = GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_I_source", "Q_I_source_h", "fValue", pZone.ResultsParameterZone.d_nutz);
            AddFloatParameter("QI,ung", temp.fValue);

            AddComment("Heizwärmebedarf [kWh/a]");
            // Read directly as the annual value of the heating balance, without the per-month
            // factor scaling used for QV, QS and QI.
            AddFloatParameter("Qh", pZone.P2Results.Q_h_b_a.fValue);

            AddComment("Wärmebereitstellungsgrad der Lüftungsanlage (nach EnEV) [%]");
            // Only the first mechanical ventilation domain is read. It is cast with as to
            // P6RVDomain, and its linked unit supplies the efficiency; with no domains, 0 is
            // written.
            if (pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones.Count > 0)
            {
                AddFloatParameter("eta,WRG", (pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones[0] as P6RVDomain).ResultsParameterRVDomain.LinkedRVUnit.feta_WRG);
            }
            else
            {
                AddFloatParameter("eta,WRG", 0f);
            }

            AddComment("Übergabeverluste Lüftungsanlage [kWh/a]");
            // The ventilation, hot-water and heating loss entries from here on alternate between
            // two sources. Annual results are read from the zone's P5 or P8 results, while the
            // entries for uncontrolled gains and some auxiliary energies come from the float sums
            // built in GetResultsFromSystems.
            AddFloatParameter("Qrv,ce", pZone.P5ResultsHeating.Annual.fQ_rv.ce);

            AddComment("Hilfsenergie Übergabe Lüftungssystem [kWh/a]");
            AddFloatParameter("Qrv,ce,aux", pZone.P5ResultsHeating.Annual.fQ_rv_aux.ce_aux);

            AddComment("Verteilungsverluste Lüftungssystem [kWh/a]");
            AddFloatParameter("Qrv,d", pZone.P5ResultsHeating.Annual.fQ_rv.d);

            AddComment("ungeregelte Wärmeeinträge aus Qrv,d [kWh/a]");
            // stStore.QI_rv_d is written as it was left by GetResultsFromSystems; the sums shown
            // there never add to it.
            AddFloatParameter("Ql,rv,d", stStore.QI_rv_d);

            AddComment("Hilfsenergie Verteilung Lüftungssystem [kWh/a]");
            AddFloatParameter("Qrv,d,aux", pZone.P5ResultsHeating.Annual.fQ_rv_aux.d_aux);

            AddComment("Speicherverluste Lüftungssystem [kWh/a]");
            AddFloatParameter("Qrv,s", pZone.P5ResultsHeating.Annual.fQ_rv.s);

            AddComment("ungeregelte Wärmeeinträge aus Qrv,s [kWh/a]");
            AddFloatParameter("Qrv,s,aux", pZone.P5ResultsHeating.Annual.fQ_rv_aux.s_aux);

            AddComment("Hilfsenergie Speicherung Lüftungssystem [kWh/a]");
            AddFloatParameter("Qrv,s,aux", stStore.Qrv_a_aux);

            AddComment("Erzeugerverluste Lüftungssystem [kWh/a]");
            AddFloatParameter("Qrv,g", pZone.P5ResultsHeating.Annual.fQ_rv.g);

            AddComment("ungeregelte Wärmeeinträge durch Erzeugung Lüftungssystem [kWh/a]");
            AddFloatParameter("Ql,rv,g", stStore.QI_rv_g);

            AddComment("Hilfsenergie Wärmeerzeugung Lüftungssystem [kWh/a]");
            AddFloatParameter("Qrv,g,aux", pZone.P5ResultsHeating.Annual.fQ_rv_aux.g_aux);

            AddComment("Wärmeaufnahme Lüftungssystem durch WRG [kWh/a]");
            AddFloatParameter("Qrv,reg", pZone.P5ResultsHeating.Annual.fQ_rv.f_prod);

            AddComment("Endenergiebedarf Lüftungssystem [kWh/a]");
            AddFloatParameter("Qrv,f", pZone.P5ResultsHeating.Annual.fQ_rv.f_in);

            AddComment("Nutzwärmebedarf für Warmwasser [kWh/a]");
            AddFloatParameter("Qw", pBuilding.NetEnergy.DHW.fValue);

            AddComment("Verteilungsverluste der Warmwasserversorgung [kWh/a]");
            AddFloatParameter("Qw,d", pZone.P8ResultsDHW.Annual.fQ_w.d);

            AddComment("ungeregelte Wärmeeinträge infolge Qw,d [kWh/a]");
            AddFloatParameter("QI,w,d", stStore.QI_w_d);

            AddComment("Hilfsenergie WW-Verteilung (Zirkulationspumpe + Elektronik) [kWh/a]");
            AddFloatParameter("Qw,d,aux", pZone.P8ResultsDHW.Annual.fQ_w_aux.d_aux);

            AddComment("Speicherverluste WW [kWh/a]");
            AddFloatParameter("Qw,s", pZone.P8ResultsDHW.Annual.fQ_w.s);

            AddComment("ungeregelte Wärmeeinträge infolge Qw,s [kWh/a]");
            AddFloatParameter("QI,w,s", stStore.QI_w_s);

            AddComment("Hilfsenergie WW-Speicherung [kWh/a]");
            AddFloatParameter("Qw,s,aux", pZone.P8ResultsDHW.Annual.fQ_w_aux.s_aux);

            AddComment("Wärmeertrag aus thermischer Solaranlage WW [kWh/a]");
            AddFloatParameter("Qw,sol", pZone.P8ResultsDHW.Annual.fQ_w.f_prod);

            AddComment("Hilfsenergie thermische Solaranlage WW [kWh/a]");
            AddFloatParameter("Qw,sol,aux", stStore.Qw_sol_aux);

            AddComment("solarer Deckungsanteil Warmwasser [%]");
            AddFloatParameter("Qw,sol,con", stStore.Qw_sol_con);

            AddComment("Erzeugerverluste der Warmwasserbereitung [kWh/a]");
            AddFloatParameter("Qw,g", pZone.P8ResultsDHW.Annual.fQ_w.g);

            AddComment("ungeregelte Wärmeeinträge aus Qw,g [kWh/a]");
            AddFloatParameter("QI,w,g", stStore.QI_w_g);

            AddComment("Hilfsenergie der Wärmeerzeugung WW [kWh/a]");
            AddFloatParameter("Qw,g,aux", pZone.P8ResultsDHW.Annual.fQ_w_aux.g_aux);

            AddComment("Endenergiebedarf Warmwasser [kWh/a]");
            // Qw_f and Ww_f were taken from the building's final-energy balance in
            // GetResultsFromSystems. Which part they came from depends on whether PV generators
            // exist.
            AddFloatParameter("Qw,f", stStore.Qw_f.fValue);

            AddComment("Endenergiebedarf Hilfsenergie Warmwasser [kWh/a]");
            AddFloatParameter("Ww,f", stStore.Ww_f.fValue);

            AddComment("Endenergiebedarf Kälte [kWh/a]");
            // Qc_f and Qc_f_aux hold the monthly cooling sums over all cooling units. Their fValue
            // is what AddUp left at the end of GetResultsFromSystems.
            AddFloatParameter("Qc,f", stStore.Qc_f.fValue);

            AddComment("Endenergiebedarf Hilfsenergie Kälte [kWh/a]");
            AddFloatParameter("Wc,f", stStore.Qc_f_aux.fValue);

            AddComment("Übergabeverluste Heizung [kWh/a]");
            AddFloatParameter("Qh,ce", pZone.P5ResultsHeating.Annual.fQ_h.ce);

            AddComment("ungeregelte Wärmeeinträge infolge Qh,ce [kWh/a]");
            AddFloatParameter("Ql,h,ce", stStore.QI_h_ce);

            AddComment("Hilfsenergie Übergabe Heizung [kWh/a]");
            AddFloatParameter("Qh,ce,aux", pZone.P5ResultsHeating.Annual.fQ_h_aux.ce_aux);

            AddComment("Verteilungsverluste Heizung [kWh/a]");
            AddFloatParameter("Qh,d", pZone.P5ResultsHeating.Annual.fQ_h.d);

            AddComment("ungeregelte Wärmeeinträge infolge Qh,d [kWh/a]");
            AddFloatParameter("QI,h,d", stStore.QI_h_d);

            AddComment("Hilfsenergie Verteilung Heizung [kWh/a]");
            AddFloatParameter("Qh,d,aux", pZone.P5ResultsHeating.Annual.fQ_h_aux.d_aux);

            AddComment("Speicherverluste Heizung [kWh/a]");
            AddFloatParameter("Qh,s", pZone.P5ResultsHeating.Annual.fQ_h.s);

            AddComment("ungeregelte Wärmeeinträge infolge Qh,s [kWh/a]");
            AddFloatParameter("QI,s,d", stStore.QI_s_d);

            AddComment("Hilfsenergie Speicherung Heizung [kWh/a]");
            AddFloatParameter("Qh,s,aux", pZone.P5ResultsHeating.Annual.fQ_h_aux.s_aux);

            AddComment("Wärmeertrag aus thermischer Solaranlage Heizung [kWh/a]");
            AddFloatParameter("Qh,sol", pZone.P5ResultsHeating.Annual.fQ_h.f_prod);

            AddComment("Hilfsenergie thermische Solaranlage Heizung [kWh/a]");
            AddFloatParameter("Qh,sol,aux", stStore.Qh_sol_aux);

            AddComment("solarer Deckungsanteil Heizung [%]");
            AddFloatParameter("Qh,sol,con", stStore.Qh_sol_con);

            AddComment("Erzeugerverluste Heizung [kWh/a]");
            AddFloatParameter("Qh,g", pZone.P5ResultsHeating.Annual.fQ_h.g);

            AddComment("ungeregelte Wärmeeinträge aus Qh,g [kWh/a]");
            AddFloatParameter("QI,h,g", stStore.QI_h_g);

            AddComment("Hilfsenergie der Wärmeerzeugung Heizung [kWh/a]");
            AddFloatParameter("Qh,g,aux", pZone.P5ResultsHeating.Annual.fQ_h_aux.g_aux);

            AddComment("Endenergiebedarf Heizung [kWh/a]");
            AddFloatParameter("Qh,f", stStore.Qh_f.fValue);

            AddComment("Endenergiebedarf Hilfsenergie Heizung [kWh/a]");
            AddFloatParameter("Wh,f", stStore.Wh_f.fValue);

            AddComment("Primärenergiebedarf [kWh/a]");
            AddFloatParameter("QP", pBuilding.PrimaryEnergy.Q_p_in.fValue);

            AddComment("spezifischer Primärenergiebedarf (bezogen auf AN) [kWh/m²a]");
            // Divides by the area chosen above. With a primary energy of 12000 and an AN of 150
            // the entry is 80.000, and an area of 0 prints infinity or NaN.
            AddFloatParameter("qP_", pBuilding.PrimaryEnergy.Q_p_in.fValue / fAnzEinheiten);

            AddComment("Hilfsenergie Lüftung");
            AddFloatParameter("Qrv_g_aux", pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.W_f_in.Ventilation.fValue);

            AddComment("Hilfsenergie Lüftung");
            AddFloatParameter("Wrv_f", pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.W_f_in.Ventilation.fValue);

            AddComment("Primärenergiebedarf Lüftung");
            // The GEG 2020 branch writes the requirement value under "QP,anf", while the fallback
            // writes a constant 0 under "Q_P,anf". Both branches then write CO2, QE and qe_ with
            // the same keys, divided by fAnzEinheiten.
            if (pBuilding.ResultsGEG20 != null)
            {
                AddFloatParameter("Q_P", pBuilding.ResultsGEG20.Residential.fQ_p_exist);
                AddFloatParameter("QP,anf", pBuilding.ResultsGEG20.Residential.fQ_p_max);
                AddComment("Kohlendioxid-Äquivalent, bezogen auf A_N");
                AddFloatParameter("CO2", pBuilding.Co2BalanceAtSystemBoundary.fValue / fAnzEinheiten);
                AddComment("Endenergiebedarf (Heizwert) [kWh/a]");
                AddFloatParameter("QE", pBuilding.ResultsGEG20.Residential.Qf_tot.fValue);
                AddComment("spezifischer Endenergiebedarf (Heizwert, bezogen auf AN) [kWh/m²a]");
                AddFloatParameter("qe_", pBuilding.ResultsGEG20.Residential.Qf_tot.fValue / fAnzEinheiten);
            }
            else
            {
                AddFloatParameter("Q_P", pBuilding.PrimaryEnergy.Q_p_in.fValue);
                AddFloatParameter("Q_P,anf", 0f);
                AddComment("Kohlendioxid-Äquivalent, bezogen auf A_N");
                AddFloatParameter("CO2", pBuilding.Co2BalanceAtSystemBoundary.fValue / fAnzEinheiten);
                AddComment("Endenergiebedarf (Heizwert) [kWh/a]");
                AddFloatParameter("QE", pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue);
                AddComment("spezifischer Endenergiebedarf (Heizwert, bezogen auf AN) [kWh/m²a]");
                AddFloatParameter("qe_", pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue / fAnzEinheiten);
            }

            // fp_1 carries the factor taken from the CHP generator visited last in
            // GetResultsFromSystems.
            AddFloatParameter("fp_1", stStore.fP_1);
            AddEmptyLine();
            //*************************************************************************
            // Gebäudezone
            //*************************************************************************
            AddSectionHeader("Gebäudezone");
            // The zone number is written with an empty value so the key is present.
            AddParameter("Nummer", "");
            AddParameter("Zonenbezeichnung", pZone.strName);
            AddParameter("Nutzungstyp", pZone.BoundaryCondition.UserProfile.strName);
            AddFloatParameter("Nutzungstage_pa", pZone.BoundaryCondition.UserProfile.fd_nutz_a);
            AddFloatParameter("ANGF_m2", pZone.ResultsParameterZone.fA_B);
            AddFloatParameter("Vi_m3", pZone.ResultsParameterZone.fV);
            AddFloatParameter("Ve_m3", pZone.Geometry.fV_e);
            AddEmptyLine();
        }

        /// <summary>
        /// Writes the monthly zone balance. Heating tables are always written, then the iteration
        /// status; the cooling tables follow only when the zone's cooling demand reaches 1. Most
        /// tables come from reflection reads of the monthly Q_b_nutz data, either raw or scaled by
        /// d_nutz.
        /// </summary>
        private static void AddZoneMonthlyDataGEG(DIN18599Building pBuilding, P0Zone pZone)
        {
            //**************************************************************************
            // Heizung Verluste und Gewinne je Monat (GEG)
            //**************************************************************************
            AddValue("; Zeitkonstante--------------------------------------------------------------------------------------------------");
            AddSectionHeader("Zeitkonstante_RE_h");
            // Two-name read of eta then ftau from each heating month, unscaled.
            AddValuesAsMonthlyTable("tau,RE", GetResultsPerMonthAsMonthlyValue(pZone, "eta", "ftau"));
            AddEmptyLine();

            //**************************************************************************
            // Bilanzinnentemperatur Heizung
            //**************************************************************************
            AddValue("; Bilanzinnentemperatur für den Heizwärmebedarf------------------------------------------------------------------");
            AddSectionHeader("Bilanzinnentemperatur_Heizen_RE_°C");
            // One-name read of ftheta_i directly on Q_b_nutz for each heating month.
            AddValuesAsMonthlyTable("Ti,h,RE", GetResultsPerMonthAsMonthlyValue(pZone, "ftheta_i"));
            AddEmptyLine();

            AddSectionHeader("Heizzeit_RE_h");
            // The heating time comes straight from the t_x monthly value of the heating balance,
            // not through reflection.
            AddValuesAsMonthlyTable("th,RE", pZone.P2Results.Q_h_b_a.t_x);
            AddEmptyLine();

            //**************************************************************************
            // Transferkoeffizienten
            //**************************************************************************
            AddValue("; Transferkoeffizienten ------------------------------------------------------------------------------------------");
            AddSectionHeader("Transferkoeffizienten_Transmission_WproK");
            // The five transmission coefficients are single values from H_T_h, not monthly tables.
            AddFloatParameter("HT,d", pZone.P2Results.H_T_h.fH_T_D);
            AddFloatParameter("HT,iu", pZone.P2Results.H_T_h.fH_T_iu);
            AddFloatParameter("HT,iz", pZone.P2Results.H_T_h.fH_T_iz);
            AddFloatParameter("HT,s", pZone.P2Results.H_T_h.fH_T_s);
            AddFloatParameter("HT,WB", pZone.P2Results.H_T_h.fH_T_WB);
            AddEmptyLine();

            AddSectionHeader("Transferkoeffizienten_Lüftung_Infiltration_RE_WproK");
            // Unscaled three-level reads. Coefficients are written per month as they stand, unlike
            // the energy tables further down.
            AddValuesAsMonthlyTable("HV,inf,RE", GetResultsPerMonthAsMonthlyValue(pZone, "H_V", "H_V_inf", "fValue"));
            AddEmptyLine();

            AddSectionHeader("Transferkoeffizienten_Lüftung_Fensterlüftung_RE_WproK");
            AddValuesAsMonthlyTable("HV,win,RE", GetResultsPerMonthAsMonthlyValue(pZone, "H_V", "H_V_win", "fValue"));
            // Besides the monthly table, one extra line with the same prefix but no month suffix
            // carries fH_v_win_withoutSeasonalCorrection of the first monthly entry, read via
            // Q_b_mth[0].
            AddFloatParameter("HV,win,RE", pZone.P2Results.Q_h_b_a.Q_b_mth[0].Q_b_nutz.H_V.H_V_win.fH_v_win_withoutSeasonalCorrection);
            AddEmptyLine();

            AddSectionHeader("Transferkoeffizienten_Lüftung_mechanisch_RE_WproK");
            AddValuesAsMonthlyTable("HV,mech,RE", GetResultsPerMonthAsMonthlyValue(pZone, "H_V", "fH_V_mech"));
            AddEmptyLine();

            //**************************************************************************
            // Wärmesenken und Wärmequellen je Monat für Monate, in denen geheizt wird. 
            //**************************************************************************
            AddValue("; Transmissionswärmesenken (Gesamtwerte) - Teil 2 / Gl. (12)-----------------------------------------------------");

            AddSectionHeader("Transmissionswärmesenken_Gesamtwerte_Heizbilanz_RE_kWhproMonat");
            // From here the heating tables use the d_nutz factor overloads, so each month is the
            // per-day figure times that month's factor.
            AddValuesAsMonthlyTable("QT,sink,h,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_sink", "Q_T", "fValue", pZone.ResultsParameterZone.d_nutz));
            AddEmptyLine();

            AddValue("; Transmissionswärmequellen (Gesamtwerte) - Teil 2 / Gl. (18)----------------------------------------------------");
            AddSectionHeader("Transmissionswärmequellen_Gesamtwerte_Heizbilanz_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QT,source,h,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_T", "fValue", pZone.ResultsParameterZone.d_nutz));
            AddEmptyLine();

            AddValue("; Lüftungswärmesenken (Gesamtwerte) - Teil 2 / Gl. (13)----------------------------------------------------------");
            AddSectionHeader("Lüftungswärmesenken_Gesamtwerte_Heizbilanz_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QV,sink,h,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_sink", "Q_V", "fValue", pZone.ResultsParameterZone.d_nutz));
            AddEmptyLine();

            AddValue("; Lüftungswärmequellen (Gesamtwerte) - Teil 2 / Gl. (19)---------------------------------------------------------");
            AddSectionHeader("Lüftungswärmequellen_Gesamtwerte_Heizbilanz_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QV,source,h,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_V", "fValue", pZone.ResultsParameterZone.d_nutz));
            AddEmptyLine();

            AddValue("; Strahlungswärmesenken durch Abstrahlung über opake Bauteile - Teil 2 / Gl. (111)-------------------------------");
            AddSectionHeader("Wärmesenken_solare Abstrahlung_opake Bauteile_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QS,op,sink,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_sink", "Q_S", "fQ_s_op", pZone.ResultsParameterZone.d_nutz));
            AddEmptyLine();

            AddValue("; Strahlungswärmequellen durch solare Einstrahlung durch transparente Flächen - Teil 2 / Gl. (105)---------------");
            AddSectionHeader("Wärmequellen_solare_Einstrahlung_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QS,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_S", "fQ_s_tr", pZone.ResultsParameterZone.d_nutz));
            AddEmptyLine();

            AddValue("; Strahlungswärmequellen durch solare Wärmeeinträge über opake Bauteile - Teil 2 / Gl. (110)---------------------");
            AddSectionHeader("Wärmequellen_solare Wärmeeinträge_opake Bauteile_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QS,op,source,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_S", "fQ_s_op", pZone.ResultsParameterZone.d_nutz));
            AddEmptyLine();

            AddValue("; Interne Wärmequellen durch Personen - Teil 2 / Gl. (118)-------------------------------------------------------");
            AddSectionHeader("Wärmequellen_Personen_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QI,p,source,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_I_source", "fQ_I_source_p", pZone.ResultsParameterZone.d_nutz));
            AddEmptyLine();

            AddValue("; Interne Wärmesenken durch Geräte und Maschinen - Teil 2 / Gl. (120)--------------------------------------------");
            AddSectionHeader("Wärmesenken_Maschinen_RE_kWhproMonat");
            // Machine sinks and sources are not read from the model. Both tables are written with
            // zeros so their keys exist.
            AddZeroValuesAsMonthlyTable("QI,fac,sink,RE");
            AddEmptyLine();

            AddValue("; Interne Wärmequellen durch Geräte und Maschinen - Teil 2 / Gl. (119)-------------------------------------------");
            AddSectionHeader("Wärmequellen_Maschinen_RE_kWhproMonat");
            AddZeroValuesAsMonthlyTable("QI,fac,source,RE");
            AddEmptyLine();

            AddValue("; Ausnutzungsgrad für Wärmequellen-------------------------------------------------------------------------------");
            // An empty header is written here and for the cooling efficiency table, producing a
            // "[]" line.
            AddSectionHeader("");
            AddValuesAsMonthlyTable("eta,h,RE", GetResultsPerMonthAsMonthlyValue(pZone, "eta", "fValue"));
            AddEmptyLine();

            AddSectionHeader("Heizwärmebedarf_RE_kWhproMonat");
            // The monthly net heating demand is written from the zone's NetEnergy rather than from
            // the P2 reflection path.
            AddValuesAsMonthlyTable("Qh,b,RE", pZone.NetEnergy.Q_h_b);
            AddEmptyLine();

            //***************************************************************
            // Heizwärmebedarf
            //***************************************************************
            AddValue("; Heizwärmebedarf------------------------------------------------------------------------------------------------");

            // Iteration
            AddValue("; Iteration------------------------------------------------------------------------------------------------");
            AddSectionHeader("Iteration");
            AddIntParameter("Anzahl", pBuilding.ResultsParameterBuilding.StatusOfCalculation.sNumberOfIterations);
            // Reports the last entry of the stepwise deviation array, which therefore must hold at
            // least one element or the indexing throws.
            AddFloatParameter("Abweichung", pBuilding.ResultsParameterBuilding.StatusOfCalculation.fDeltaQ_h_b_stepwise[pBuilding.ResultsParameterBuilding.StatusOfCalculation.fDeltaQ_h_b_stepwise.Length - 1]);
            AddEmptyLine();

            // Cooling tables are skipped when the annual cooling demand is below 1. For example,
            // 0.6 stops here, while 1.0 writes all of them.
            if (pZone.NetEnergy.Q_c_b.fValue < 1)
            {
                return;
            }

            AddValue("; Bilanzinnentemperatur für den Heizwärmebedarf------------------------------------------------------------------");
            AddSectionHeader("Bilanzinnentemperatur_Kuehlen_RE_°C");
            // Passing false switches every read below to the Q_c_b_a cooling balance; the property
            // paths are the same as on the heating side.
            AddValuesAsMonthlyTable("Ti,c,RE", GetResultsPerMonthAsMonthlyValue(pZone, "ftheta_i", false));
            AddEmptyLine();

            AddSectionHeader("Kuehlzeit_RE_h");
            AddValuesAsMonthlyTable("tc,RE", pZone.P2Results.Q_c_b_a.t_x);
            AddEmptyLine();

            AddValue("; Transmissionswärmesenken (Gesamtwerte) - Teil 2 / Gl. (12)-----------------------------------------------------");
            AddSectionHeader("Transmissionswaermesenken_Gesamtwerte_Kuehlbilanz_RE_kWhproMonat");
            // The heating-side factors d_nutz are reused for the cooling tables as well.
            AddValuesAsMonthlyTable("QT,sink,c,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_sink", "Q_T", "fValue", pZone.ResultsParameterZone.d_nutz, false));
            AddEmptyLine();

            AddValue("; Transmissionswärmequellen (Gesamtwerte) - Teil 2 / Gl. (18)----------------------------------------------------");
            AddSectionHeader("Transmissionswaermequellen_Gesamtwerte_Kuehlbilanz_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QT,source,c,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_T", "fValue", pZone.ResultsParameterZone.d_nutz, false));
            AddEmptyLine();

            AddValue("; Lüftungswärmesenken (Gesamtwerte) - Teil 2 / Gl. (13)----------------------------------------------------------");
            AddSectionHeader("Lüftungswaermesenken_Gesamtwerte_Kuehlbilanz_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QV,sink,c,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_sink", "Q_V", "fValue", pZone.ResultsParameterZone.d_nutz, false));
            AddEmptyLine();

            AddValue("; Lüftungswärmequellen (Gesamtwerte) - Teil 2 / Gl. (19)---------------------------------------------------------");
            AddSectionHeader("Lüftungswaermequellen_Gesamtwerte_Kuehlbilanz_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QV,source,c,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_V", "fValue", pZone.ResultsParameterZone.d_nutz, false));
            AddEmptyLine();

            AddValue("; Strahlungswärmesenken durch Abstrahlung über opake Bauteile - Teil 2 / Gl. (111)-------------------------------");
            AddSectionHeader("Wärmesenken_solare Abstrahlung_opake Bauteile_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QS,op,sink,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_sink", "Q_S", "fQ_s_op", pZone.ResultsParameterZone.d_nutz, false));
            AddEmptyLine();

            AddValue("; Strahlungswärmequellen durch solare Einstrahlung durch transparente Flächen - Teil 2 / Gl. (105)---------------");
            AddSectionHeader("Wärmequellen_solare_Einstrahlung_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QS,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_S", "fQ_s_tr", pZone.ResultsParameterZone.d_nutz, false));
            AddEmptyLine();

            AddValue("; Strahlungswärmequellen durch solare Wärmeeinträge über opake Bauteile - Teil 2 / Gl. (110)---------------------");
            AddSectionHeader("Wärmequellen_solare Wärmeeinträge_opake Bauteile_RE_kWhproMonat");
            AddValuesAsMonthlyTable("QS,op,source,RE", GetResultsPerMonthAsMonthlyValue(pZone, "Q_source", "Q_S", "fQ_s_op", pZone.ResultsParameterZone.d_nutz, false));
            AddEmptyLine();

            AddValue("; Ausnutzungsgrad für Wärmequellen-------------------------------------------------------------------------------");
            AddSectionHeader("");
            AddValuesAsMonthlyTable("eta,c,RE", GetResultsPerMonthAsMonthlyValue(pZone, "eta", "fValue", false));
            AddEmptyLine();

            AddValue("; Kühlbedarf------------------------------------------------------------------------------------------------");
            AddSectionHeader("Kuehlbedarf_RE_kWhproMonat");
            // Written from NetEnergy.Q_c_b, the same value whose total decided whether this block
            // runs.
            AddValuesAsMonthlyTable("Qc,b,RE", pZone.NetEnergy.Q_c_b);
            AddEmptyLine();
        }

        /// <summary>
        /// Writes the building's monthly PV yield with its annual total, then one pv_anlage section
        /// per PV generator. The GEG-dependent entries are only added when GEG 2020 results exist.
        /// </summary>
        private static void AddPVValuesGEG(DIN18599Building pBuilding, P0Zone pZone, SystemsStore stStore)
        {
            AddValue("; PV-------------------------------------------------------------------------------------------------");
            AddSectionHeader("PV_Ertrag_kWhproMonat");
            AddValuesAsMonthlyTable("Q_f,prod,PV", pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_PV);
            // The annual total uses the bare key, next to the twelve month keys from the table
            // above it.
            AddFloatParameter("Q_f,prod,PV", pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod_PV.fValue);
            AddEmptyLine();

            // Each generator gets its own "pv_anlage" section with the same header text, so
            // readers of the file must handle repeated section names.
            foreach (P9RenewableGeneratorPV pvObj in pBuilding.UnitRenewable.GetPVGenerators())
            {
                AddSectionHeader("pv_anlage");
                AddFloatParameter("A_PV", pvObj.fA_design);
                // Averages peak power with peak power scaled by (1 + degradation). For example,
                // fP_pk 10 with fDegradationAfter25Years 0.8 gives 10 * 1.8 / 2 = 9.000.
                AddFloatParameter("P_peak_m", pvObj.fP_pk * (1f + pvObj.fDegradationAfter25Years) / 2f);
                AddFloatParameter("P_peak", pvObj.fP_pk);
                // The values in this block are building-wide, so with several generators they
                // repeat unchanged in each pv_anlage section.
                if (pBuilding.ResultsGEG20 != null)
                {
                    AddFloatParameter("Q_e_AT", pBuilding.ResultsGEG20.Residential.PVResults.fQ_e_AT);
                    AddFloatParameter("Q_p_ref", pBuilding.ResultsGEG20.fQ_p_max);
                    if (pBuilding.UnitRenewable.bHasBattery)
                    {
                        AddFloatParameter("C_nenn", pBuilding.UnitRenewable.Battery.fC_eff);
                    }
                    else
                    {
                        // The literal 0 goes through the integer formatter and prints as "0.000",
                        // matching the float entry of the battery branch.
                        AddIntParameter("C_nenn", 0);
                    }

                    AddFloatParameter("deltaQ_P,PV", pBuilding.ResultsGEG20.Residential.Q_p_exist.fDeductionPVFromAdditionalCalculationOfGEG);
                }
            }
        }

        /// <summary>
        /// Writes the cooling system section: peak cooling load and monthly tables for each loss,
        /// auxiliary, final and primary energy item. All tables come from the sums and
        /// primary-energy values stored in stStore. Unlike the heating section, no empty lines
        /// separate these tables.
        /// </summary>
        private static void AddCoolingValuesGEG(DIN18599Building pBuilding, P0Zone pZone, SystemsStore stStore)
        {
            //***************************************************************
            // Kuehlungsanlage
            //***************************************************************
            AddValue("; Klimaanlage-------------------------------------------------------------------------------------------------");
            AddSectionHeader("Gebaeudekuehlleistung_kW");
            // A missing Qdot_c_max result falls back to 0 so the key still appears.
            AddFloatParameter("Qc,max", pZone.P2Results.Qdot_c_max != null ? pZone.P2Results.Qdot_c_max.fQdot_c_max : 0);

            AddSectionHeader("Verluste_Uebergabe_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,ce", stStore.Qc_ce);

            AddSectionHeader("Hilfsenergie_Uebergabe_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,ce,aux", stStore.Qc_ce_aux);

            AddSectionHeader("Verluste_Verteilung_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,d", stStore.Qc_d);

            AddSectionHeader("Hilfsenergie_Verteilung_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,d,aux", stStore.Qc_d_aux);

            AddSectionHeader("Verluste_Speicherung_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,s", stStore.Qc_s);

            AddSectionHeader("Hilfsenergie_Speicherung_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,s,aux", stStore.Qc_s_aux);

            AddSectionHeader("Erzeugernutzkaelteabgabe_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,outg", stStore.Qc_outg);

            AddSectionHeader("Verluste_Erzeuger_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,g", stStore.Qc_g);

            AddSectionHeader("Hilfsenergie_Erzeuger_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,g,aux", stStore.Qc_g_aux);

            AddSectionHeader("Endenergie_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,f", stStore.Qc_f);

            AddSectionHeader("Endenergie_zugefuehrt_Kuehlung_kWhproMonat");
            // Reads the same stStore.Qc_f as the previous table, so both carry identical numbers.
            AddValuesAsMonthlyTable("Qc,f,in", stStore.Qc_f);

            AddSectionHeader("Umweltenergie_Kuehlung_kWhproMonat");
            // Qc_f_prod holds the sums of the reg components from all cooling units.
            AddValuesAsMonthlyTable("Qc,f,prod", stStore.Qc_f_prod);

            AddSectionHeader("Endenergie_Hilfsenergie_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Wc,f", stStore.Qc_f_aux);

            AddSectionHeader("Primaerenergie_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Qc,p", stStore.Qc_p);

            AddSectionHeader("Primaerenergie_Hilfsenergie_Kuehlung_kWhproMonat");
            AddValuesAsMonthlyTable("Wc,p", stStore.Wc_p);
        }

        /// <summary>
        /// Writes the heating and hot-water section. Peak load and generator power come first, then
        /// monthly run times of the first heating generation unit, monthly loss and auxiliary
        /// tables from stStore, pipe lengths, hot-water tables, and primary energy tables taken
        /// directly from the building.
        /// </summary>
        private static void AddHeatingValuesGEG(DIN18599Building pBuilding, P0Zone pZone, SystemsStore stStore)
        {
            // Stays as newly constructed and is only used for the three run-time tables when no
            // heating unit is found.
            P0GeneralModel.P0MonthlyValue fValuesMonthly = new P0GeneralModel.P0MonthlyValue();

            //***************************************************************
            // Heizungsanlage
            //***************************************************************
            AddValue("; Heizungsanlage-------------------------------------------------------------------------------------------------");
            AddSectionHeader("Gebaeudeheizleistung_kW");
            // Unlike the cooling section, Qdot_h_max is read without a null check, so heating
            // results must be present.
            AddFloatParameter("Qh,max", pZone.P2Results.Qdot_h_max.fQdot_h_max);
            AddEmptyLine();

            AddSectionHeader("Nennleistung_Heizung_kW");
            AddFloatParameter("P,n", stStore.P_h_n);
            P5HeatGenerationUnit hGenerator = null;

            // Any exception from the [0] lookup, such as no entry there, is swallowed and leaves
            // hGenerator null. So does a found object that is not a P5HeatGenerationUnit, through
            // the as cast.
            try
            {
                hGenerator = pBuilding.UnitHeating[0] as P5HeatGenerationUnit;
            }
            catch
            {
            }

            // Without a unit, the same three section headers are still written with the unfilled
            // monthly value, so the file layout does not depend on the model.
            if (null == hGenerator)
            {
                AddSectionHeader("Laufzeit_d_RE_h");
                // Both branches pass an empty name, so the keys in these three tables are ",Jan"
                // through ",Dez".
                AddValuesAsMonthlyTable("", fValuesMonthly);
                AddEmptyLine();
                AddSectionHeader("Laufzeit_RE_h");
                AddValuesAsMonthlyTable("", fValuesMonthly);
                AddEmptyLine();
                AddSectionHeader("Betriebstage_RE_d");
                AddValuesAsMonthlyTable("", fValuesMonthly);
                AddEmptyLine();
            }
            else
            {
                P0GeneralModel.P0MonthlyValue monthD = new P0GeneralModel.P0MonthlyValue();
                P0GeneralModel.P0MonthlyValue monthH = new P0GeneralModel.P0MonthlyValue();
                P0GeneralModel.P0MonthlyValue monthO = new P0GeneralModel.P0MonthlyValue();

                // Copies three run-time figures per month from the unit's operating data into
                // separate monthly values. No AddUp is needed, since only the months are written.
                for (int i = 0; i < 12; i++)
                {
                    monthD.fValues[i] = hGenerator.OperatingData.Monthly[i].ft_h_rL_d;
                    monthH.fValues[i] = hGenerator.OperatingData.Monthly[i].ft_h_rL;
                    monthO.fValues[i] = hGenerator.OperatingData.Monthly[i].fd_h_rB;
                }

                AddSectionHeader("Laufzeit_d_RE_h");
                AddValuesAsMonthlyTable("", monthD);
                AddEmptyLine();
                AddSectionHeader("Laufzeit_RE_h");
                AddValuesAsMonthlyTable("", monthH);
                AddEmptyLine();
                AddSectionHeader("Betriebstage_RE_d");
                AddValuesAsMonthlyTable("", monthO);
                AddEmptyLine();
            }

            AddSectionHeader("Verluste_Uebergabe_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,ce", stStore.Qh_ce);
            AddEmptyLine();

            AddSectionHeader("Hilfsenergie_Uebergabe_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,ce,aux", stStore.Qh_ce_aux);
            AddEmptyLine();

            AddSectionHeader("Leitungslaengen_Verteilung_Heizung_m");
            // These are the heating pipe lengths summed by pipe type in GetResultsFromSystems. No
            // empty line follows before the next section.
            AddFloatParameter("L,V", stStore.fLh_V);
            AddFloatParameter("L,S", stStore.fLh_S);
            AddFloatParameter("L,A", stStore.fLh_A);

            AddSectionHeader("Verluste_Verteilung_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,d", stStore.Qh_d);
            AddEmptyLine();

            AddSectionHeader("Ungeregelte_Verluste_Verteilung_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Ql,h,d", stStore.Qh_I_d);
            AddEmptyLine();

            AddSectionHeader("Hilfsenergie_Verteilung_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,d,aux", stStore.Qh_d_aux);
            AddEmptyLine();

            AddSectionHeader("Verluste_Speicherung_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,s", stStore.Qh_s);
            AddEmptyLine();

            AddSectionHeader("Ungeregelte_Verluste_Speicherung_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Ql,h,s", stStore.Qh_I_s);
            AddEmptyLine();

            AddSectionHeader("Hilfsenergie_Speicherung_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,s,aux", stStore.Qh_s_aux);
            AddEmptyLine();

            AddSectionHeader("Erzeugernutzwaermeabgabe_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,outg", stStore.Qh_outg);
            AddEmptyLine();

            AddSectionHeader("Energieertrag_Solar_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,sol", stStore.Qh_sol);
            AddEmptyLine();

            AddSectionHeader("Waermeverlust_Erzeuger_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,g", stStore.Qh_g);
            AddEmptyLine();

            AddSectionHeader("Ungeregelte_Waermeverluste_Erzeuger_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Ql,h,g", stStore.Qh_I_g);
            AddEmptyLine();

            AddSectionHeader("Hilfsenergie_Erzeuger_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,g,aux", stStore.Qh_g_aux);
            AddEmptyLine();

            AddSectionHeader("Endenergie_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Qh,f", stStore.Qh_f);
            AddEmptyLine();

            AddSectionHeader("Endenergie_Hilfsenergie_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Wh,f", stStore.Wh_f);
            AddEmptyLine();

            //***************************************************************
            // Warmwasserbereitung
            //***************************************************************

            AddValue("; Warmwassererbereitung----------------------------------------------------------------------------------------");
            AddEmptyLine();

            AddSectionHeader("Nennleistung_Warmwasser_kW");
            // P_w_n sums the rated powers of boiler-type and linked hot-water generators.
            AddFloatParameter("P,n", stStore.P_w_n);
            AddEmptyLine();

            AddSectionHeader("Nutzenergie_Warmwasser_kWhproMonat");
            // The hot-water net energy is read from the building, not from stStore.
            AddValuesAsMonthlyTable("Qw,b", pBuilding.NetEnergy.DHW);
            AddEmptyLine();

            AddSectionHeader("Leitungslaengen_Verteilung_Warmwasser_m");
            AddFloatParameter("L,V", stStore.fLw_V);
            AddFloatParameter("L,S", stStore.fLw_S);
            // The L,SL entry carries fLw_A, the sum of hot-water pipes of type OutsideZone.
            AddFloatParameter("L,SL", stStore.fLw_A);

            AddSectionHeader("Verluste_Verteilung_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,d", stStore.Qw_d);
            AddEmptyLine();

            AddSectionHeader("Ungeregelte_Verluste_Verteilung_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Ql,w,d", stStore.Qw_I_d);
            AddEmptyLine();

            AddSectionHeader("Hilfsenergie_Verteilung_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,d,aux", stStore.Qw_d_aux);
            AddEmptyLine();

            AddSectionHeader("Verluste_Speicherung_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,s", stStore.Qw_s);
            AddEmptyLine();

            AddSectionHeader("Ungeregelte_Verluste_Speicherung_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Ql,w,s", stStore.Qw_I_s);
            AddEmptyLine();

            AddSectionHeader("Hilfsenergie_Speicherung_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,s,aux", stStore.Qw_s_aux);
            AddEmptyLine();

            AddSectionHeader("Erzeugernutzwaermeabgabe_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,outg", stStore.Qw_outg);
            AddEmptyLine();

            AddSectionHeader("Energieertrag_Solar_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,sol", stStore.Qw_sol);
            AddEmptyLine();

            AddSectionHeader("Verlust_Erzeuger_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,g", stStore.Qw_g);
            AddEmptyLine();

            AddSectionHeader("Ungeregelte_Verluste_Erzeuger_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Ql,w,g", stStore.Qw_I_g);
            AddEmptyLine();

            AddSectionHeader("Hilfsenergie_Erzeuger_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,g,aux", stStore.Qw_g_aux);
            AddEmptyLine();

            AddSectionHeader("Endenergie_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,f", stStore.Qw_f);
            AddEmptyLine();

            AddSectionHeader("Endenergie_Hilfsenergie_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Ww,f", stStore.Ww_f);
            AddEmptyLine();

            AddSectionHeader("Primaerenergie_Heizung_kWhproMonat");
            // Primary energy tables are read from the building's primary energy balance as they
            // stand; the only stStore-independent auxiliary table is the ventilation one at the
            // end.
            AddValuesAsMonthlyTable("Qh,p", pBuilding.PrimaryEnergy.Q_p_in.HeatingWithoutAux);
            AddEmptyLine();

            AddSectionHeader("Primaerenergie_Hilfsenergie_Heizung_kWhproMonat");
            AddValuesAsMonthlyTable("Wh,p", pBuilding.PrimaryEnergy.Q_p.W.Heating.h);
            AddEmptyLine();

            AddSectionHeader("Primaerenergie_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Qw,p", pBuilding.PrimaryEnergy.Q_p_in.DHWWithoutAux);
            AddEmptyLine();

            AddSectionHeader("Primaerenergie_Hilfsenergie_Warmwasser_kWhproMonat");
            AddValuesAsMonthlyTable("Ww,p", pBuilding.PrimaryEnergy.Q_p.W.DHW);
            AddEmptyLine();

            AddSectionHeader("Hilfsenergie_Erzeuger_Lueftung_kWhproMonat");
            AddValuesAsMonthlyTable("Qrv,g,aux", pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.W_f_in.Heating.rv);
            AddEmptyLine();
        }

        /// <summary>
        /// Builds one SystemsStore by walking heating circuits, hot-water circuits, heating and
        /// hot-water generation units, and cooling units. It adds up losses, auxiliary energy,
        /// uncontrolled gains, outputs, rated powers and pipe lengths; final and primary energy
        /// series are taken from the building balances. AddUp runs once at the end, after every sum
        /// is complete.
        /// </summary>
        private static SystemsStore GetResultsFromSystems(DIN18599Building building)
        {
            SystemsStore stStore = new SystemsStore();

            //1. Heizung
            //1.1. Verteilung
            stStore.Qh_I_d.Reset();
            // Qh_I_d was reset just before this loop, so it holds only contributions from heating
            // pipes.
            foreach (P5HeatWaterCircuit circuit in building.CircuitHeatWater.Values)
            {
                // Only the first distribution of each circuit is counted; further distributions in
                // the same circuit add nothing.
                if (circuit.Distributions.Count > 0)
                {
                    // The as cast is followed by member access, so the first distribution must be
                    // a P5HeatDistribution.
                    P5HeatDistribution pDistr = circuit.Distributions[0] as P5HeatDistribution;
                    stStore.QI_h_d += pDistr.ResultsEnergy.fQ_I_x.fValue;
                    stStore.Qh_d += pDistr.ResultsEnergy.fQ_x;
                    stStore.Qh_d_aux += pDistr.ResultsEnergy.fQ_x_aux;
                    foreach (P58CircuitPipeComponent pPipe in pDistr.Pipes)
                    {
                        // Pipes of a type not listed in this switch add no length, but their gains
                        // still reach Qh_I_d on the following line.
                        switch ((EN12831PipeTypes)pPipe.enumPipeType)
                        {
                            case EN12831PipeTypes.OwnSpace:
                                stStore.fLh_V += pPipe.fL;
                                break;
                            case EN12831PipeTypes.InZone:
                                stStore.fLh_S += pPipe.fL;
                                break;
                            case EN12831PipeTypes.OutsideZone:
                                stStore.fLh_A += pPipe.fL;
                                break;
                        }

                        // Only pipes whose ambient type is HeatedArea or OutsideTemperature
                        // contribute monthly uncontrolled gains; see Get12831Energy.
                        stStore.Qh_I_d += Get12831Energy(pPipe.AmbientTemperature, pPipe.ResultsEnergy.fQ_I_x);
                    }
                }

                //1.2 Emission
                foreach (P5HeatEmissionComponent pEmissionComp in ((P58Circuit)circuit).Emissions)
                {
                    // Emission gains are summed without the ambient-type filter, both as the
                    // annual float QI_h_ce and as the monthly Qh_I_ce.
                    stStore.QI_h_ce += pEmissionComp.ResultsEnergy.fQ_I_x.fValue;
                    stStore.Qh_ce += pEmissionComp.ResultsEnergy.fQ_x;
                    stStore.Qh_I_ce += pEmissionComp.ResultsEnergy.fQ_I_x;
                    stStore.Qh_ce_aux += pEmissionComp.ResultsEnergy.fQ_x_aux;
                }
            }

            //2. Warmwasser 
            //2.1 Verteilung
            stStore.Qw_I_d.Reset();
            // Mirrors the heating circuit walk. Again only the first distribution per circuit
            // counts, and pipes go into the hot-water length sums.
            foreach (P8DHWCircuit circuit in building.CircuitDHW.Values)
            {
                if (circuit.Distributions.Count > 0)
                {
                    // As on the heating side, the first distribution is used right after the as
                    // cast, so it must be a P8DHWDistribution.
                    P8DHWDistribution distr = circuit.Distributions[0] as P8DHWDistribution;
                    stStore.QI_w_d += distr.ResultsEnergy.fQ_I_x.fValue;
                    stStore.Qw_d += distr.ResultsEnergy.fQ_x;
                    stStore.Qw_d_aux += distr.ResultsEnergy.fQ_x_aux;

                    foreach (P58CircuitPipeComponent pPipe in distr.Pipes)
                    {
                        switch ((EN12831PipeTypes)pPipe.enumPipeType)
                        {
                            case EN12831PipeTypes.OwnSpace:
                                stStore.fLw_V += pPipe.fL;
                                break;
                            case EN12831PipeTypes.InZone:
                                stStore.fLw_S += pPipe.fL;
                                break;
                            case EN12831PipeTypes.OutsideZone:
                                stStore.fLw_A += pPipe.fL;
                                break;
                        }

                        stStore.Qw_I_d += Get12831Energy(pPipe.AmbientTemperature, pPipe.ResultsEnergy.fQ_I_x);
                    }
                }
            }

            //3. Heizung/Warmwasser: Speicher und Erzeuger
            //3.1 Erzeuger  für Heizung
            foreach (P5HeatGenerationUnit hGenUnit in building.UnitHeating.Values)
            {
                //.1 Speicher
                foreach (P58StorageComponent pSto in hGenUnit.Storage)
                {
                    // QI_s_d takes every storage's annual gain unfiltered, while Qh_I_s keeps only
                    // storages in heated or outside ambient.
                    stStore.QI_s_d += pSto.ResultsEnergy.fQ_I_x.fValue;
                    stStore.Qh_s += pSto.ResultsEnergy.fQ_x;
                    stStore.Qh_I_s += Get12831Energy(pSto.AmbientTemperature, pSto.ResultsEnergy.fQ_I_x);
                    stStore.Qh_s_aux += pSto.ResultsEnergy.fQ_x_aux;
                }

                //.2 Erzeuger
                foreach (P58HeatGeneratorComponent pHGen in hGenUnit.Generators)
                {
                    // The annual generator gain passes through the float overload of the ambient
                    // filter, so generators elsewhere add 0.
                    stStore.QI_h_g += Get12831Energy(pHGen.AmbientTemperature, pHGen.ResultsEnergy.fQ_I_x.fValue);

                    // The type tests form an else-if chain, so each generator lands in exactly one
                    // branch, and the first matching type wins.
                    if (pHGen is P58HeatGeneratorBoilerComponent)
                    {
                        stStore.P_h_n += (pHGen as P58HeatGeneratorBoilerComponent).fQdot_N;
                        stStore.Qh_outg += pHGen.fQ_outg_h_g;
                        stStore.Qh_g += pHGen.ResultsEnergy.fQ_x;
                    }
                    else if (pHGen is P58HeatGeneratorSolarComponent)
                    {
                        // A solar generator in a heating unit feeds both the heating and hot-water
                        // solar sums, and adds the same amounts to both output sums.
                        stStore.Qh_sol += (pHGen as P58HeatGeneratorSolarComponent).fQ_h_sol;
                        stStore.Qw_sol += (pHGen as P58HeatGeneratorSolarComponent).fQ_w_sol;
                        stStore.Qh_outg += (pHGen as P58HeatGeneratorSolarComponent).fQ_h_sol;
                        stStore.Qw_outg += (pHGen as P58HeatGeneratorSolarComponent).fQ_w_sol;
                    }
                    else if (pHGen is P9CombinedHeatPowerGeneration)
                    {
                        stStore.Qh_outg += (pHGen as P9CombinedHeatPowerGeneration).fQ_h_outg_CHP;
                        stStore.Qh_g += pHGen.ResultsEnergy.fQ_x;
                        // Assigned, not added, so with several CHP generators the one visited last
                        // sets the value. For example, 0.7 followed by 0.5 leaves 0.5.
                        stStore.fP_1 = (pHGen as P9CombinedHeatPowerGeneration).ff_p;
                    }
                    else
                    {
                        stStore.Qh_outg += pHGen.fQ_outg_h_g;
                        stStore.Qh_g += pHGen.ResultsEnergy.fQ_x;
                    }

                    // Every heating generator contributes its monthly gains through the ambient
                    // filter and its auxiliary energy, whatever its type.
                    stStore.Qh_I_g += Get12831Energy(pHGen.AmbientTemperature, pHGen.ResultsEnergy.fQ_I_x);
                    stStore.Qh_g_aux += pHGen.ResultsEnergy.fQ_x_aux;
                }
            }

            //3.2 Erzeuger  für Warmwasser
            foreach (P8DHWGenerationUnit wGenUnit in building.UnitDHW.Values)
            {
                //.1 Speicher
                foreach (P58StorageComponent pSto in wGenUnit.Storage)
                {
                    // Same storage handling as for heating, feeding the hot-water sums instead.
                    stStore.QI_w_s += pSto.ResultsEnergy.fQ_I_x.fValue;
                    stStore.Qw_s += pSto.ResultsEnergy.fQ_x;
                    stStore.Qw_I_s += Get12831Energy(pSto.AmbientTemperature, pSto.ResultsEnergy.fQ_I_x);
                    stStore.Qw_s_aux += pSto.ResultsEnergy.fQ_x_aux;
                }

                //.2 Erzeuger
                foreach (P58HeatGeneratorComponent pHGen in wGenUnit.Generators)
                {
                    // The annual and monthly gains of every hot-water generator pass through the
                    // same ambient filter before any type test.
                    stStore.QI_w_g += Get12831Energy(pHGen.AmbientTemperature, pHGen.ResultsEnergy.fQ_I_x.fValue);
                    stStore.Qw_I_g += Get12831Energy(pHGen.AmbientTemperature, pHGen.ResultsEnergy.fQ_I_x);
                    stStore.Qw_g_aux += pHGen.ResultsEnergy.fQ_x_aux;
                    // These three type tests are separate ifs, not an else-if chain. A generator
                    // that is of more than one of these types adds its power, output and losses
                    // once for each matching test.
                    if (pHGen is P58HeatGeneratorBoilerComponent)
                    {
                        stStore.P_w_n += (pHGen as P58HeatGeneratorBoilerComponent).fQdot_N;
                        stStore.Qw_outg += pHGen.fQ_outg_w_g;
                        stStore.Qw_g += pHGen.ResultsEnergy.fQ_x;
                    }

                    if (pHGen is P8DHWGeneratorLinkedToHeating)
                    {
                        stStore.P_w_n += (pHGen as P8DHWGeneratorLinkedToHeating).fQdot_N;
                        stStore.Qw_outg += pHGen.fQ_outg_w_g;
                        stStore.Qw_g += pHGen.ResultsEnergy.fQ_x;
                    }

                    // Hot-water solar generators add their yield to both the solar sum and the
                    // output sum.
                    if (pHGen is P58HeatGeneratorSolarComponent)
                    {
                        stStore.Qw_sol += (pHGen as P58HeatGeneratorSolarComponent).fQ_w_sol;
                        stStore.Qw_outg += (pHGen as P58HeatGeneratorSolarComponent).fQ_w_sol;
                    }
                }
            }

            // Endenergie Heizung und Warmwasser aus Endenergiebilanz übernehmen
            stStore.Qh_f.Reset();
            stStore.Qw_f.Reset();
            stStore.Wh_f.Reset();
            stStore.Ww_f.Reset();
            // With at least one PV generator, the final-energy series come from Q_f. Without PV,
            // they come from the Q_f_in parts without auxiliary energy and its W_f_in auxiliary
            // parts. Either way the resets above are followed by plain assignment.
            if (building.UnitRenewable.GetPVGenerators().Count > 0)
            {
                stStore.Qh_f = building.FinalEnergy.TotalFinalEnergy.Q_f.Heating;
                stStore.Qw_f = building.FinalEnergy.TotalFinalEnergy.Q_f.DHW;
                stStore.Wh_f = building.FinalEnergy.TotalFinalEnergy.Q_f.W.Heating.h;
                stStore.Ww_f = building.FinalEnergy.TotalFinalEnergy.Q_f.W.DHW;
            }
            else
            {
                stStore.Qh_f = building.FinalEnergy.TotalFinalEnergy.Q_f_in.HeatingWithoutAux;
                stStore.Qw_f = building.FinalEnergy.TotalFinalEnergy.Q_f_in.DHWWithoutAux;
                stStore.Wh_f = building.FinalEnergy.TotalFinalEnergy.Q_f_in.W_f_in.Heating.h;
                stStore.Ww_f = building.FinalEnergy.TotalFinalEnergy.Q_f_in.W_f_in.DHW;
            }

            //4. Kälte
            foreach (P7ColdGenerationUnit cGenUnit in building.UnitCooling.Values)
            {
                //.1 Erzeuger
                for (int iMonth = 0; iMonth < 12; iMonth++)
                {
                    // For each cooling unit and month, three result groups are summed into the
                    // same monthly store: fQ_c, fQ_c_ac and fQ_c_rc, together with their auxiliary
                    // counterparts.
                    stStore.Qc_ce[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c.ce;
                    stStore.Qc_d[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c.d;
                    stStore.Qc_s[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c.s;
                    stStore.Qc_outg[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c.outg;
                    stStore.Qc_f[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c.f;
                    // The reg component of each group is what the report prints as Qc,f,prod.
                    stStore.Qc_f_prod[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c.reg;
                    stStore.Qc_ce_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_aux.ce_aux;
                    stStore.Qc_d_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_aux.d_aux;
                    stStore.Qc_s_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_aux.s_aux;
                    stStore.Qc_g_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_aux.g_aux;
                    // The total of each auxiliary group is read through fValue and summed into
                    // Qc_f_aux, which the report prints as Wc,f.
                    stStore.Qc_f_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_aux.fValue;
                    stStore.Qc_ce[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac.ce;
                    stStore.Qc_d[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac.d;
                    stStore.Qc_s[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac.s;
                    stStore.Qc_outg[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac.outg;
                    stStore.Qc_f[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac.f;
                    stStore.Qc_f_prod[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac.reg;
                    stStore.Qc_ce_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac_aux.ce_aux;
                    stStore.Qc_d_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac_aux.d_aux;
                    stStore.Qc_s_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac_aux.s_aux;
                    stStore.Qc_g_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac_aux.g_aux;
                    stStore.Qc_f_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_ac_aux.fValue;
                    stStore.Qc_ce[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc.ce;
                    stStore.Qc_d[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc.d;
                    stStore.Qc_s[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc.s;
                    stStore.Qc_outg[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc.outg;
                    stStore.Qc_f[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc.f;
                    stStore.Qc_f_prod[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc.reg;
                    stStore.Qc_ce_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc_aux.ce_aux;
                    stStore.Qc_d_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc_aux.d_aux;
                    stStore.Qc_s_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc_aux.s_aux;
                    stStore.Qc_g_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc_aux.g_aux;
                    stStore.Qc_f_aux[iMonth] += cGenUnit.ResultsEnergy.Monthly[iMonth].fQ_c_rc_aux.fValue;
                }
            }

            stStore.Qc_p.Reset();
            stStore.Wc_p.Reset();
            // The cooling primary energy series are taken from the building balance after the
            // resets.
            stStore.Qc_p = building.PrimaryEnergy.Q_p_in.CoolingWithoutAux;
            stStore.Wc_p = building.PrimaryEnergy.Q_p_in.W_f_in.Cooling;
            // AddUp runs once, after every sum and assignment above is complete.
            stStore.AddUp();
            return stStore;
        }

        /// <summary>
        /// Filters monthly gains by where a component sits. The input comes back unchanged when the
        /// ambient type is HeatedArea or OutsideTemperature; any other ambient type yields a fresh
        /// P0MonthlyValue, so that component adds nothing from its own data.
        /// </summary>
        private static P0GeneralModel.P0MonthlyValue Get12831Energy(P0GeneralModel.P0AmbientTemperature ambientTemperature, P0GeneralModel.P0MonthlyValue monthlyValue)
        {
            if ((ambientTemperature.enumAmbientType == (short)P0GeneralModel.EN12831AmbientTemperatures.HeatedArea) || (ambientTemperature.enumAmbientType == (short)P0GeneralModel.EN12831AmbientTemperatures.OutsideTemperature))
            {
                return monthlyValue;
            }
            else
            {
                return new P0GeneralModel.P0MonthlyValue();
            }
        }

        /// <summary>
        /// Float counterpart used for annual figures. For example, a generator with a gain of 120
        /// in a heated area returns 120, while the same generator in any other ambient type returns
        /// 0.
        /// </summary>
        private static float Get12831Energy(P0GeneralModel.P0AmbientTemperature ambientTemperature, float value)
        {
            if ((ambientTemperature.enumAmbientType == (short)P0GeneralModel.EN12831AmbientTemperatures.HeatedArea) || (ambientTemperature.enumAmbientType == (short)P0GeneralModel.EN12831AmbientTemperatures.OutsideTemperature))
            {
                return value;
            }
            else
            {
                return 0f;
            }
        }
    }
}
