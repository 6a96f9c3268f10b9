/*
 * Converts a year of 8760 hourly temperatures into a month-by-temperature duration table and
 * writes it to the console. Each hour is spread into ten-minute steps by linear interpolation.
 * Every step is then rounded to a whole degree and counted in the row of its month. A control sum
 * per month and a semicolon-separated table follow.
 */
using System;
using DIN18599DataModel.P10BoundaryConditions;
using BeldeRen;
using DIN18599DataModel.DIN18599Utilities;

namespace SyraTia.P58Calculator2018
{
    public class P58Calc2018AppB
    {
        internal AdditionalInterfaces AppInterfaces;
        public P58Calc2018AppB(AdditionalInterfaces pAdditionalInterfaces)
        {
            AppInterfaces = pAdditionalInterfaces;

        }
        public void PrepareWeatherDataFromTry(float[] pWDS, P10ClimaticZone pClimate)
        {
            // Gerundete Temp - Anzahl Stunden in der Dauerlinie
            if (pWDS.GetLength(0) != 8760) AppInterfaces.theEvents.TriggerError(31, "P58_Calculator_Error_0001", "Es werden 8760 Temperaturen benötigt (365*24).", true);


            // Holds ten steps per hour plus a start value. Hour s fills slots s*10+1 to s*10+10,
            // ramping from the previous hour's value to pWDS[s]. Example: pWDS[0]=2 and pWDS[1]=3
            // give f[1..10]=2, then f[11]=2.1 up to f[20]=3.
            float[] f = new float[87601];
            float minT, maxT;
            minT=maxT=pWDS[0];
            f[0] = pWDS[0];
            // 10minütige Werte ermitteln:            
            for (int s = 0; s < 8760; s++)
            {
                // latentes Arrays füllen mit 10 -Minutenwerten...
                for (int t = 1; t <= 10; t++)
                {
                    float t0 = f[s * 10];
                    float t1 = pWDS[s];
                    f[s * 10 + t] = t0 + (t / 10f) * (t1 - t0);
                }
                minT = Math.Min(minT, pWDS[s]);
                maxT = Math.Max(maxT, pWDS[s]);


            }
            // gerundete untere und obere Grenze
            int roundMinT = (int)Math.Round((double)(minT + 0.0001f));
            // Math.Round rounds exact halves to even, and the 0.0001 offset pushes them upward
            // instead, so 2.5 becomes 3, not 2. Interpolated values stay between minT and maxT, so
            // every rounded step falls inside the columns roundMinT..roundMaxT.
            int roundMaxT = (int)Math.Round((double)(maxT + 0.0001f));

            // latentes Arrays mit gerundeten Anzahlen Jahresstunday je Monat und obere und untere (gerundete) Grenze erstellen.
            int[,] MTrounded = new int[12, roundMaxT - roundMinT + 1];
            short s1 = 0;
            short k = 0;
            Utilities.GetDaysPerMonth();
            for (int s = 0; s < 87600; s++)
            {
                k++;
                // k counts ten-minute steps within month s1. When k passes that month's day count
                // times 240, the next month starts with k reset to 1.
                if (k > Utilities.GetDaysPerMonth()[s1] * 24 * 10) { s1++; k = 1;}
                int index = (int)Math.Round((double)(f[s] + 0.0001f));
                MTrounded[s1, index - roundMinT]++;

            }
            // Zur Kontrolle Aufsumieren und Anzahl Stunden je Monat 
            s1 = 0;
            for (; s1 < 12; s1++)
            {
                int tmp1  = 0;
                for (int s = roundMinT; s <= roundMaxT; s++)
                {
                    tmp1 += MTrounded[s1, s - roundMinT];

                }
                    System.Console.WriteLine(tmp1);
            }
            // formatbildung für Ausgabe: 
            string tmp = "";
            s1 = 0;
            for (; s1 < 12; s1++)
            {
                // Anzahl Monat.
                tmp += s1 + ";";
                for (int s = roundMinT; s <= roundMaxT; s++)
                {
                    tmp += MTrounded[s1, s - roundMinT] + ";";

                }
                tmp += ("\r\n");
            }
            System.Console.WriteLine(tmp);

        }
    }
}
