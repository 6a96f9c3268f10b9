using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;

namespace DatabaseBuilder
{
    /// <summary>
    /// Reads the readable parameter databases (database/*.tables) and writes the kernels' binary
    /// resources: one BinaryFormatter stream of DataTablesAndStructures per edition.
    /// Run from the repository root: dotnet run --project database/builder
    /// </summary>
    public static class Program
    {
        private static readonly string[,] Editions =
        {
            { "DataBase2007.tables", "005_DIN18599P58Calculator/src/BeldeRen/Properties/DataBase2007.bin" },
            { "DataBase2011.tables", "003_QuavoNix/src/QuavoNix/Properties/DataBase2011.bin" },
            { "DIN18599_2018.tables", "007_SyraTia/src/SyraTia/Properties/method_parameters_DIN_18599_4_2018__2018.bin" },
            { "GEG2020.tables", "007_SyraTia/src/SyraTia/Properties/_2003.bin" },
            { "GEG2023.tables", "007_SyraTia/src/SyraTia/Properties/GEG23ParameterDateBase.bin" },
        };

        public static int Main(string[] args)
        {
            string root = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
            while (!File.Exists(Path.Combine(root, "Kernel.csproj")))
            {
                root = Path.GetDirectoryName(root) ?? throw new InvalidOperationException("Kernel.csproj not found");
            }
            for (int i = 0; i < Editions.GetLength(0); i++)
            {
                var data = new DataTablesAndStructures();
                var reader = new TableReader(data, Path.Combine(root, "database"));
                reader.Read(Editions[i, 0]);
                string output = Path.Combine(root, Editions[i, 1]);
                using (var stream = File.Create(output))
                {
                    new BinaryFormatter().Serialize(stream, data);
                }
                Console.WriteLine($"{Editions[i, 1]}: \"{data.strDatabaseID}\", {reader.Tables.Count} tables ({reader.PlainTables} with plain values), {new FileInfo(output).Length} bytes");
            }
            return 0;
        }
    }

    /// <summary>
    /// The readable form: '#' starts a comment; statements are
    ///   id "text"                         the edition's strDatabaseID
    ///   include FILE                      reads another file (its tables can be overridden later)
    ///   value NAME "text" | number [plain]  a single string or float
    ///   table NAME TYPE[d1,d2,..] [plain] values...   or  ... fill values (repeated to fill the table)
    ///   (among the values, "repeat N values... end" stands for the values between, N times)
    ///   source ID "name" CATEGORY TYPE f_p_total f_p_notRenewable f_HS_HI CO2   (an energy source)
    ///   profile ID "name" residential|nonresidential [plain] KEY=VALUE...   (a standard user
    ///   profile of DIN V 18599-10; the keys are those of ReadProfile, missing ones are 0)
    /// TYPE is float, int, bool, ArrayList (elements in braces), s2DPoint, s20DPoint, s21DPoint
    /// (two numbers fx fy per element), s23DPoint(n) (fx and n values) or s22DPoint(n) (fx and n
    /// pairs). "plain" marks values that are not the standard's but let the formulas run.
    /// </summary>
    internal class TableReader
    {
        private readonly DataTablesAndStructures m_Data;
        private readonly string m_Folder;
        private List<string> m_Tokens;
        private int m_Pos;
        private string m_File;
        public readonly HashSet<string> Tables = new HashSet<string>();
        public int PlainTables;
        private readonly HashSet<string> m_Plain = new HashSet<string>();
        private readonly Dictionary<string, Dictionary<string, string>> m_ProfileKeys = new Dictionary<string, Dictionary<string, string>>();

        private static readonly HashSet<string> Keywords = new HashSet<string> { "id", "include", "table", "source", "value", "profile" };

        public TableReader(DataTablesAndStructures pData, string pFolder)
        {
            m_Data = pData;
            m_Folder = pFolder;
        }

        public void Read(string pFile)
        {
            var savedTokens = m_Tokens;
            int savedPos = m_Pos;
            string savedFile = m_File;
            m_File = pFile;
            m_Tokens = Tokenize(File.ReadAllText(Path.Combine(m_Folder, pFile)));
            m_Pos = 0;
            while (m_Pos < m_Tokens.Count)
            {
                string keyword = Next();
                switch (keyword)
                {
                    case "id": m_Data.strDatabaseID = Unquote(Next()); break;
                    case "include": Read(Next()); break;
                    case "table": ReadTable(); break;
                    case "source": ReadSource(); break;
                    case "value": ReadValue(); break;
                    case "profile": ReadProfile(); break;
                    default: throw Error($"unknown statement '{keyword}'");
                }
            }
            m_Tokens = savedTokens;
            m_Pos = savedPos;
            m_File = savedFile;
            PlainTables = m_Plain.Count;
        }

        private Exception Error(string pText)
        {
            return new InvalidDataException($"{m_File}: {pText}");
        }

        private string Next()
        {
            if (m_Pos >= m_Tokens.Count) throw Error("unexpected end");
            return m_Tokens[m_Pos++];
        }

        private bool AtValue()
        {
            return m_Pos < m_Tokens.Count && !Keywords.Contains(m_Tokens[m_Pos]);
        }

        private static string Unquote(string pToken)
        {
            return pToken.Length >= 2 && pToken[0] == '"' ? pToken.Substring(1, pToken.Length - 2) : pToken;
        }

        private static List<string> Tokenize(string pText)
        {
            var tokens = new List<string>();
            int i = 0;
            while (i < pText.Length)
            {
                char c = pText[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '#') { while (i < pText.Length && pText[i] != '\n') i++; continue; }
                int start = i;
                if (c == '"')
                {
                    i = pText.IndexOf('"', i + 1) + 1;
                }
                else if (c == '{' || c == '}')
                {
                    i++;
                }
                else
                {
                    while (i < pText.Length && !char.IsWhiteSpace(pText[i]) && pText[i] != '#' && pText[i] != '{' && pText[i] != '}') i++;
                }
                tokens.Add(pText.Substring(start, i - start));
            }
            return tokens;
        }

        private float Number(string pToken)
        {
            if (pToken == "true") return 1;
            if (pToken == "false") return 0;
            if (!float.TryParse(pToken, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                throw Error($"'{pToken}' is not a number");
            return value;
        }

        private void ReadSource()
        {
            string id = Next();
            string name = Unquote(Next());
            var category = Enum.Parse<CategoryEnergySource>(Next());
            var type = Enum.Parse<TypeOfEnergySource>(Next());
            float fpTotal = Number(Next()), fpNotRenewable = Number(Next()), fHsHi = Number(Next()), fCO2 = Number(Next());
            var source = new P1EnergySource(id, name, category, type, fpTotal, fpNotRenewable, fHsHi);
            source.fCO2 = fCO2;
            if (m_Data.m_P1_EnergySources == null) m_Data.m_P1_EnergySources = new IBPHashtable();
            m_Data.m_P1_EnergySources[id] = source;
            Tables.Add("m_P1_EnergySources");
        }

        /// <summary>
        /// A standard user profile through the constructor of P10UserProfile that takes all its
        /// standard data. Keys: begin, end, t_nutz_d (usage hours a day), d_nutz_a (usage days a
        /// year), t_day, t_night (usage hours a year by day and by night), v_begin, v_end,
        /// t_v_op_d, d_op_a (ventilation and cooling operation), h_begin, h_end, t_h_op_d (heating
        /// operation), theta_h, theta_c (set points), theta_h_min, theta_c_max, theta_c_max_alt,
        /// dtheta_NA (set-back), humidification (code), V_a_people, V_a_area, V_a_area_alt,
        /// V_mech_min, V_mech_max, V_mech_min_air, V_mech_max_air, V_a (minimum outside air,
        /// m³/(h m²)), E_m, E_m_alt (lx), h_Ne, k_A, C_A, k, F_t, occupancy_low, _medium, _high
        /// (q_I_p,q_I_fac,m² per person), hours_people, hours_fac, F_v, k_2, P7_table, q_I_p,
        /// q_I_fac, q_I_fac_alt (Wh/(m² d)), a_TB, q_w_b (kWh/(m² a)), n_nutz,
        /// n_nutz_demand, n_mech, n_mech_demand (1/h), total_gains (1: one value for all internal
        /// gains of residential use, lighting not calculated); like=ID takes the keys of a profile
        /// given before, the keys after it override them.
        /// </summary>
        private void ReadProfile()
        {
            string id = Next();
            string name = Unquote(Next());
            string use = Next();
            if (use != "residential" && use != "nonresidential") throw Error($"profile {id}: '{use}' is neither residential nor nonresidential");
            if (AtValue() && m_Tokens[m_Pos] == "plain")
            {
                m_Pos++;
                m_Plain.Add("m_Part10_UserProfiles");
            }
            var values = new Dictionary<string, string>();
            while (AtValue())
            {
                string token = Next();
                int eq = token.IndexOf('=');
                if (eq <= 0) throw Error($"profile {id}: '{token}' is no KEY=VALUE");
                string key = token.Substring(0, eq), value = token.Substring(eq + 1);
                if (key == "like")
                {
                    // the keys of a profile given before; the keys that follow override them
                    if (!m_ProfileKeys.TryGetValue(value, out var like)) throw Error($"profile {id}: like={value} is no profile given before");
                    foreach (var kv in like) values[kv.Key] = kv.Value;
                    continue;
                }
                values[key] = value;
            }
            m_ProfileKeys[id] = values;
            var used = new HashSet<string>();
            float F(string pKey)
            {
                used.Add(pKey);
                return values.TryGetValue(pKey, out string v) ? Number(v) : 0f;
            }
            P10PeopleDensityAndInternalGains Occupancy(string pKey)
            {
                used.Add(pKey);
                if (!values.TryGetValue(pKey, out string v)) return new P10PeopleDensityAndInternalGains();
                string[] parts = v.Split(',');
                if (parts.Length != 3) throw Error($"profile {id}: {pKey} needs q_I_p,q_I_fac,area per person");
                return new P10PeopleDensityAndInternalGains(pKey, Number(parts[0]), Number(parts[1]), Number(parts[2]));
            }
            var profile = new P10UserProfile(id, name,
                F("begin"), F("end"), F("t_nutz_d"), F("d_nutz_a"), F("t_day"), F("t_night"),
                F("v_begin"), F("v_end"), F("t_v_op_d"), F("d_op_a"), F("h_begin"), F("h_end"), F("t_h_op_d"),
                F("theta_h"), F("theta_c"), F("theta_h_min"), F("theta_c_max"), F("dtheta_NA"), (short)F("humidification"),
                F("V_a_people"), F("V_a_area"), F("V_a_area_alt"), F("V_mech_min"), F("V_mech_max"), F("V_mech_min_air"), F("V_mech_max_air"),
                F("E_m"), F("E_m_alt"), F("h_Ne"), F("k_A"), F("C_A"), F("k"), F("F_t"),
                Occupancy("occupancy_low"), Occupancy("occupancy_medium"), Occupancy("occupancy_high"),
                F("hours_people"), F("hours_fac"), F("F_v"), F("k_2"), (short)F("P7_table"),
                F("V_a"), F("q_I_p"), F("q_I_fac"), F("theta_c_max_alt"), F("q_I_fac_alt"),
                use == "nonresidential", F("a_TB"), F("q_w_b"), F("n_nutz"), F("n_nutz_demand"), F("n_mech"), F("n_mech_demand"),
                F("total_gains") != 0);
            foreach (string key in values.Keys)
            {
                if (!used.Contains(key)) throw Error($"profile {id}: unknown key '{key}'");
            }
            m_Data.m_Part10_UserProfiles[id] = profile;
            Tables.Add("m_Part10_UserProfiles");
        }

        private void ReadValue()
        {
            string name = Next();
            string token = Next();
            FieldInfo field = typeof(DataTablesAndStructures).GetField(name) ?? throw Error($"no field {name}");
            field.SetValue(m_Data, field.FieldType == typeof(string) ? Unquote(token) : (object)Number(token));
            if (AtValue() && m_Tokens[m_Pos] == "plain")
            {
                m_Pos++;
                m_Plain.Add(name);
            }
            Tables.Add(name);
        }

        private void ReadTable()
        {
            string name = Next();
            string type = Next();
            // TYPE[d1,d2](n)
            int open = type.IndexOf('['), close = type.IndexOf(']');
            if (open < 0 || close < open) throw Error($"{name}: type '{type}' has no dimensions");
            string element = type.Substring(0, open);
            int[] dims = Array.ConvertAll(type.Substring(open + 1, close - open - 1).Split(','), int.Parse);
            int inner = 0;
            if (close + 1 < type.Length)
            {
                inner = int.Parse(type.Substring(close + 2, type.Length - close - 3));
            }
            FieldInfo field = typeof(DataTablesAndStructures).GetField(name) ?? throw Error($"no field {name}");
            Type elementType = field.FieldType.GetElementType();
            if (!field.FieldType.IsArray || field.FieldType.GetArrayRank() != dims.Length || elementType.Name != ElementTypeName(element))
                throw Error($"{name}: declared {type}, field is {field.FieldType.Name}");
            if (m_Pos < m_Tokens.Count && m_Tokens[m_Pos] == "plain")
            {
                m_Pos++;
                m_Plain.Add(name);
            }
            else
            {
                m_Plain.Remove(name);
            }
            Array table = Array.CreateInstance(elementType, dims);
            int count = table.Length;
            var elements = new List<object>();
            bool fill = false;
            if (AtValue() && m_Tokens[m_Pos] == "fill")
            {
                m_Pos++;
                fill = true;
            }
            while (AtValue())
            {
                if (m_Tokens[m_Pos] == "repeat")
                {
                    // repeat N values... end: the values between, N times
                    m_Pos++;
                    int times = (int)Number(Next());
                    var group = new List<object>();
                    while (Next() is string token && token != "end")
                    {
                        m_Pos--;
                        group.Add(ReadElement(element, inner));
                    }
                    for (int i = 0; i < times; i++) elements.AddRange(group);
                    continue;
                }
                elements.Add(ReadElement(element, inner));
            }
            if (fill)
            {
                // The given elements are repeated in order until the table is full.
                int given = elements.Count;
                if (given == 0 || count % given != 0) throw Error($"{name}: {given} fill elements do not divide {count}");
                for (int i = given; i < count; i++) elements.Add(elements[i % given]);
            }
            if (elements.Count != count) throw Error($"{name}: {elements.Count} elements given, {count} needed");
            var index = new int[dims.Length];
            for (int i = 0; i < count; i++)
            {
                table.SetValue(elements[i], index);
                for (int d = dims.Length - 1; d >= 0; d--)
                {
                    if (++index[d] < dims[d]) break;
                    index[d] = 0;
                }
            }
            field.SetValue(m_Data, table);
            Tables.Add(name);
        }

        private static string ElementTypeName(string pElement)
        {
            switch (pElement)
            {
                case "float": return "Single";
                case "int": return "Int32";
                case "bool": return "Boolean";
                default: return pElement;
            }
        }

        private object ReadElement(string pElement, int pInner)
        {
            switch (pElement)
            {
                case "float": return Number(Next());
                case "int": return (int)Number(Next());
                case "bool": return Number(Next()) != 0;
                case "s2DPoint": return new s2DPoint(Number(Next()), Number(Next()));
                case "s20DPoint": return new s20DPoint(Number(Next()), Number(Next()));
                case "s21DPoint": return new s21DPoint(Number(Next()), Number(Next()));
                case "s23DPoint":
                    {
                        var p = new s23DPoint { fx = Number(Next()), fy = new float[pInner] };
                        for (int i = 0; i < pInner; i++) p.fy[i] = Number(Next());
                        return p;
                    }
                case "s22DPoint":
                    {
                        var p = new s22DPoint { fx = Number(Next()), fy = new s21DPoint[pInner] };
                        for (int i = 0; i < pInner; i++) p.fy[i] = new s21DPoint(Number(Next()), Number(Next()));
                        return p;
                    }
                case "ArrayList":
                    {
                        string open = Next();
                        if (open == "null") return null;
                        if (open != "{") throw Error("ArrayList element must start with '{'");
                        var list = new ArrayList();
                        string token;
                        while ((token = Next()) != "}") list.Add(Number(token));
                        return list;
                    }
                default: throw Error($"unknown element type {pElement}");
            }
        }
    }
}
