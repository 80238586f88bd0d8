/*
 * Reads an INI-style text file into named sections of key/value pairs, answers lookups, takes
 * additions in memory and writes everything back to the same path. The constructor parses the file
 * once. GetSetting and AddSetting work only on the in-memory dictionaries, so the disk changes
 * only when SaveSettings is called. The static screen list is shared with the main window, which
 * fills it from the attached displays and reads it back when starting the displays.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GestgareVS
{
    //Monitor collegato: altezza in pixel e stato (codici di clsFunction.SetStatusMonitor)
    public class ElencoScreen
    {
        public int HEIGHT { get; set; }
        /// <summary>
        /// Values parsed from the stored status string can be any int; only the double-click
        /// handler wraps it modulo 4.
        /// </summary>
        public int ALERT { get; set; }
    }

    public class clsINI
    {
        //Elenco dei monitor in ordine di schermo, riempito dalla finestra principale
        public static List<ElencoScreen> lstListaScreen = new List<ElencoScreen>();

        private string sPath;
        /// <summary>
        /// Both the outer and inner dictionaries ignore case, so "impostazioni"/"lingua" find
        /// "IMPOSTAZIONI"/"LINGUA".
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> dSezioni = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public clsINI(string Path)
        {
            sPath = Path;
            // File.ReadAllLines lancia FileNotFoundException se il file non esiste
            string sSezione = "";
            foreach (string sRiga in File.ReadAllLines(sPath))
            {
                string sTesto = sRiga.Trim();
                // Blank and ';' lines are dropped here and are not kept, so SaveSettings writes
                // the file without them.
                if (sTesto.Length == 0 || sTesto.StartsWith(";"))
                {
                    continue;
                }
                if (sTesto.StartsWith("[") && sTesto.EndsWith("]"))
                {
                    // "[ Name ]" gives "Name"; Sezione is called even with no keys, so an empty
                    // section survives a save.
                    sSezione = sTesto.Substring(1, sTesto.Length - 2).Trim();
                    Sezione(sSezione);
                }
                else if (sTesto.Contains("="))
                {
                    // Splits at the first '=', so "A=b=c" stores key "A" with value "b=c"; a
                    // repeated key keeps its last value, and other lines are ignored.
                    int iPos = sTesto.IndexOf('=');
                    Sezione(sSezione)[sTesto.Substring(0, iPos).Trim()] = sTesto.Substring(iPos + 1).Trim();
                }
            }
        }

        /// <summary>
        /// Returns the existing section or creates an empty case-insensitive one, so writers never
        /// meet a missing section.
        /// </summary>
        private Dictionary<string, string> Sezione(string NomeSezione)
        {
            if (!dSezioni.ContainsKey(NomeSezione))
            {
                dSezioni[NomeSezione] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            return dSezioni[NomeSezione];
        }

        public string GetSetting(string NomeSezione, string Chiave)
        {
            string sValore;
            // A missing section and a missing key both give "", the same as a key stored with an
            // empty value.
            if (dSezioni.ContainsKey(NomeSezione) && dSezioni[NomeSezione].TryGetValue(Chiave, out sValore))
            {
                return sValore;
            }
            return "";
        }

        public void AddSetting(string NomeSezione, string Chiave, string Valore)
        {
            Sezione(NomeSezione)[Chiave] = Valore;
        }

        /// <summary>
        /// Rewrites the whole file from memory: each section is written as its header, then its
        /// key=value lines, then a blank line.
        /// </summary>
        public void SaveSettings()
        {
            List<string> lstRighe = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> oSezione in dSezioni)
            {
                // The unnamed section is written without a header line.
                if (oSezione.Key.Length > 0)
                {
                    lstRighe.Add("[" + oSezione.Key + "]");
                }
                foreach (KeyValuePair<string, string> oChiave in oSezione.Value)
                {
                    lstRighe.Add(oChiave.Key + "=" + oChiave.Value);
                }
                lstRighe.Add("");
            }
            File.WriteAllLines(sPath, lstRighe.ToArray());
        }
    }
}
