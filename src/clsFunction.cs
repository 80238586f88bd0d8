/*
 * Static helpers built around the App fields. ReadINI loads the IMPOSTAZIONI section of
 * setupVS.ini into App, filling in defaults for a few keys. WriteINI saves either the database and
 * status keys or the language and font keys back to the same file. The remaining methods map
 * numeric states to image paths or monitor captions, translate discipline names to two-letter
 * codes and back according to App.iLingua, parse ARGB color strings, and probe or extend the
 * SETUP_CLASSIFICA table through clsDB. ScriviLOG appends dated lines to LOG.txt unless
 * App.APP_LOG is "N".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Data.OleDb;

using System.Drawing;
using Brushes = System.Windows.Media.Brushes;
using Rectangle = System.Windows.Shapes.Rectangle;
using Point = System.Windows.Point;
using Color = System.Drawing.Color;

using System.Windows.Controls.Primitives;
using System.Windows.Threading;

    

namespace GestgareVS
{
    public class clsFunction
    {




        /// <summary>
        /// Returns true only if every key is read and converted. When an exception occurs, the
        /// fields assigned before it keep their new values, those after it keep their old ones, and
        /// a warning box is shown before returning false.
        /// </summary>
        public static bool ReadINI()
        {
           

            try
            {
                string _path = @"\setupVS.ini";
                string _pathXml;
                _pathXml = App.APP_PATH + _path;

                // "\setupVS.ini" alone is 12 characters, so Remove(0, 6) can never run past the
                // end. For example, "file:\C:\App" gives "C:\App\setupVS.ini".
                clsINI ini = new clsINI(_pathXml.Remove(0, 6));

                // These keys are copied exactly as returned, with no default applied.
                App.APP_TEST = ini.GetSetting("IMPOSTAZIONI", "TEST");
                App.APP_TEST_DATA = ini.GetSetting("IMPOSTAZIONI", "TEST_DATA");
                App.APP_STATUS_DATA = ini.GetSetting("IMPOSTAZIONI", "STATUS_DATA");
                App.APP_STATUS_MONITOR = ini.GetSetting("IMPOSTAZIONI", "STATUS_MONITOR");
                App.PATH_GEST_GARE = ini.GetSetting("IMPOSTAZIONI", "PATH_GEST_GARE");
                App.PATH_GEST_GARE_DEFAULT = ini.GetSetting("IMPOSTAZIONI", "PATH_GEST_GARE_DEFAULT");
              
                App.PATH_GEST_GARE_DEFAULT_RETE = ini.GetSetting("IMPOSTAZIONI", "PATH_GEST_GARE_DEFAULT_RETE");
                App.PATH_VIS_GARE = ini.GetSetting("IMPOSTAZIONI", "PATH_VIS_GARE");
                App.DB_PROVIDER = ini.GetSetting("IMPOSTAZIONI", "PROVIDER");
                App.DB_CERCA_DB_INTERNO = ini.GetSetting("IMPOSTAZIONI", "DBINT");
                // The key is read twice: once for the emptiness test and once for the value. An
                // empty or missing value gives "C".
                App.DB_VERSIONE = string.IsNullOrEmpty(ini.GetSetting("IMPOSTAZIONI", "DB_VERSIONE")) ? "C" : ini.GetSetting("IMPOSTAZIONI", "DB_VERSIONE");



                // An empty value becomes "4". A non-numeric value such as "IT" makes
                // Convert.ToInt32 throw FormatException, which the generic handler catches. In
                // that case the font and LOG settings below are not loaded.
                App.iLingua = Convert.ToInt32(string.IsNullOrEmpty(ini.GetSetting("IMPOSTAZIONI", "LINGUA")) ? "4" : ini.GetSetting("IMPOSTAZIONI", "LINGUA"));

                App.APP_FONT_CLASSIFICA = string.IsNullOrEmpty(ini.GetSetting("IMPOSTAZIONI", "FONT_CLASSIFICA")) ? "M" : ini.GetSetting("IMPOSTAZIONI", "FONT_CLASSIFICA");

                App.APP_FONT_ORDINE_TIRO = string.IsNullOrEmpty(ini.GetSetting("IMPOSTAZIONI", "FONT_ORDINE_TIRO")) ? "M" : ini.GetSetting("IMPOSTAZIONI", "FONT_ORDINE_TIRO");



                // An empty LOG key gives "N", which makes ScriviLOG do nothing.
                App.APP_LOG = string.IsNullOrEmpty(ini.GetSetting("IMPOSTAZIONI", "LOG")) ? "N" : ini.GetSetting("IMPOSTAZIONI", "LOG");


                return true;

            }

            catch (FileNotFoundException)
            {
                System.Windows.Forms.MessageBox.Show("File INI non trovato.", "Lettura File INI", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);


              
                return false;
            }
            catch (Exception err)
            {
                
                System.Windows.Forms.MessageBox.Show(err.Message.ToString(), "Lettura File INI", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);

                return false;
            }

        }






#region "Scrittura File INI"

/// <summary>
/// When Lingua is false, it writes the provider, the two paths, the status keys, DB_VERSIONE and
/// LOG. When it is true, it writes only LINGUA and the two font keys. Keys such as TEST, TEST_DATA
/// and DBINT are read by ReadINI but written by neither branch. Any exception shows a warning and
/// returns false.
/// </summary>
public static Boolean WriteINI(Boolean Lingua)
        {

            try
            {
                string _path = @"\setupVS.INI";
                string _pathIni;
                _pathIni = App.APP_PATH + _path;
                // Uses the same six-character strip as ReadINI, so the written file sits next to
                // the one that was read.
                clsINI ini = new clsINI(_pathIni.Remove(0, 6));

                if (Lingua == false)
                {
                    ini.AddSetting("IMPOSTAZIONI", "PROVIDER", App.DB_PROVIDER);
                    ini.AddSetting("IMPOSTAZIONI", "PATH_GEST_GARE", App.PATH_GEST_GARE);
                    ini.AddSetting("IMPOSTAZIONI", "PATH_VIS_GARE", App.PATH_VIS_GARE);
                    ini.AddSetting("IMPOSTAZIONI", "STATUS_DATA", App.APP_STATUS_DATA);
                    ini.AddSetting("IMPOSTAZIONI", "STATUS_MONITOR", App.APP_STATUS_MONITOR);
                  
                    ini.AddSetting("IMPOSTAZIONI", "DB_VERSIONE", App.DB_VERSIONE);


                    ini.AddSetting("IMPOSTAZIONI", "LOG", App.APP_LOG.ToString());

                }
                else
                {
                    ini.AddSetting("IMPOSTAZIONI", "LINGUA", App.iLingua.ToString());
                    ini.AddSetting("IMPOSTAZIONI", "FONT_CLASSIFICA", App.APP_FONT_CLASSIFICA.ToString());
                    ini.AddSetting("IMPOSTAZIONI", "FONT_ORDINE_TIRO", App.APP_FONT_ORDINE_TIRO.ToString());
                }

                // The settings added above are written to disk only by this call.
                ini.SaveSettings();

                return true;

            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message.ToString(), "Lettura File INI", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return false;
            }

        }


#endregion


        /// <summary>
        /// 0 gives red, 1 blue and 2 green. Any other value, negative ones included, gives yellow.
        /// </summary>
        public static string SetImageAlert16(int Alert)
        {
            
            
            if (Alert == 0)
                return "/Images/Button-Blank-Red-16.png";
            else if (Alert == 1)
                return "/Images/Button-Blank-Blue-icon16.png";
            else if (Alert == 2)
                return "/Images/Button-Blank-Green-16.png";
            else
                return "/Images/Button-Blank-Yellow-16.png";

        }

        /// <summary>
        /// This mapping differs from the 16-pixel version: 2 is red, 0 is green, and 1 or any other
        /// value is yellow.
        /// </summary>
        public static string SetImageAlert24(int Alert)
        {
            if (Alert == 2)
                return "/Images/Button-Blank-Red-24.png";
            else if (Alert == 0)
                return "/Images/Button-Blank-Green-24.png";
           
            else
                return "/Images/Button-Blank-Yellow-24.png";

        }

        /// <summary>
        /// The caption language comes from App.iLingua. A value of 4 gives Italian text and
        /// anything else gives English. For Alert, 0 to 2 pick fixed captions and every other value
        /// gives the messages caption.
        /// </summary>
        public static string SetStatusMonitor(int Alert, int Lingua)
        {
            if (App.iLingua == 4)
            {
                if (Alert == 0)
                    return "ESCLUSIONE MONITOR";
                else if (Alert == 1)
                    return "VISUALIZZAZIONE CLASSIFICHE";
                else if (Alert == 2)
                    return "VISUALIZZAZIONE ORDINE TIRO";
                else
                    return "VISUALIZZAZIONE MESSAGGI";
            }
            else
            {
                if (Alert == 0)
                    return "MONITOR EXCLUSION";
                else if (Alert == 1)
                    return "VISUALIZATION OF CLASSIFICATIONS";
                else if (Alert == 2)
                    return "SHOW ORDER DISPLAY";
                else
                    return "VISUALIZATION OF MESSAGES";
            }
        }


        

        
        /// <summary>
        /// Both the input and the reference names are cut to seven characters before comparing. For
        /// example, "FOSSA OLIMPICA" becomes "FOSSA O", which matches FOC and returns "FO", or "TR"
        /// when App.iLingua is 3. A null Spe fails the empty-string test and then throws at
        /// Spe.Length.
        /// </summary>
        public static string CodSpe(string Spe)
        {
            string FO = "FO";
            if (App.iLingua == 3) { FO = "TR"; }
            if (Spe == "") { return ""; }
            if (Spe.Length > 7)
            {
                Spe = Spe.Substring(0, 7);
            }

            string F = "FOSSA UNIVER";
            string FOC = "FOSSA OLIMPI";

            // FU becomes "FOSSA U", the seven-character form used for the comparison.
            string FU = F.Substring(0, 7);

            // FOC is always 12 characters long, so this branch always runs and leaves "FOSSA O".
            if (FOC.Length > 7)
            {
                FOC = FOC.Substring(0, 7);
            }

            if (Spe == FOC)
                return FO;
            else if (Spe == FU)
                return "FU";
            else if (Spe == "SKEET")
                return "SK";
            else if (Spe == "DOUBLE ")
                return "DT";
            else if (Spe == "PERCORS")
                return "PC";
            else if (Spe == "ELICA")
                return "EL";
            else if (Spe == "TIRO DI")
                return "TD";
            else
                return "";

        }

        /// <summary>
        /// Converts a two-letter code into a name cut to twelve characters, such as "FOSSA OLIMPI"
        /// or "PERCORSO DI ". With App.iLingua equal to 4 it expects "FO" for the olympic trap
        /// code. Any other language expects "TR" instead. Unknown codes return "".
        /// </summary>
        public static string DesSpe(string Spe)
        {
            if (Spe == "") { return ""; }
            if (Spe.Length > 7)
            {
                Spe = Spe.Substring(0, 7);
            }
            if (App.iLingua == 4)
            {
                if (Spe == "FO")
                    return "FOSSA OLIMPI";
                else if (Spe == "FU")
                    return "FOSSA UNIVER";
                else if (Spe == "SK")
                    return "SKEET";
                else if (Spe == "DT")
                    return "DOUBLE TRAP";
                else if (Spe == "PC")
                    return "PERCORSO DI ";
                else if (Spe == "EL")
                    return "ELICA";
                else if (Spe == "TD")
                    return "TIRO DINAMIC";
                else return "";
            }
            else
            {
                if (Spe == "TR")
                    return "TRAP";
                else if (Spe == "FU")
                    return "TRAP (5 MACH";
                else if (Spe == "SK")
                    return "SKEET";
                else if (Spe == "DT")
                    return "DOUBLE TRAP";
                else if (Spe == "PC")
                    return "PERCORSO DI ";
                else if (Spe == "EL")
                    return "ELICA";
                else if (Spe == "TD")
                    return "TIRO DINAMIC";
                else return "";
            }

        }

        

        /// <summary>
        /// Expects at least four decimal strings in the order A, R, G, B. For example,
        /// {"255","0","128","0"} gives opaque green at half intensity. A value outside 0 to 255,
        /// such as "256", throws OverflowException. Fewer than four elements throws
        /// IndexOutOfRangeException. The initial 255 values are always overwritten.
        /// </summary>
        public static Color EstraiColore(string[] sColor)
        {
            byte A = 255;
            byte R = 255;
            byte G = 255;
            byte B = 255;

            A = Convert.ToByte(sColor[0].ToString());
            R = Convert.ToByte(sColor[1].ToString());
            G = Convert.ToByte(sColor[2].ToString());
            B = Convert.ToByte(sColor[3].ToString());

            Color _Color = Color.FromArgb(A, R, G, B);

            return _Color;

        }


        
           

        /// <summary>
        /// Existence is inferred from the query alone. If the SELECT runs, the method returns true
        /// even when the table has no rows. Any exception gives false. The values read in the loop
        /// are discarded.
        /// </summary>
        public static Boolean ControllaEsistenzaVISUALIZZA_PETTORALE()
        {
            //---------------------------------------------
            // Controlla se esiste il campo VISUALIZZA_PETTORALE
            //----------------------------------------------
            OleDbConnection _Connection = new OleDbConnection();
            _Connection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);

            OleDbCommand cmd = new OleDbCommand();

            try
            {
                string sSql = " select VISUALIZZA_PETTORALE from SETUP_CLASSIFICA";

                cmd.Connection = _Connection;
                cmd.CommandText = sSql;

                OleDbDataReader myReader2 = cmd.ExecuteReader();
                while (myReader2.Read())
                {
                    if (myReader2.HasRows == true)
                    {
                       myReader2[0].ToString();
                    }
                }
                myReader2.Close();
                return true;
            }

            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The finally block hands the connection back to clsDB on every path, including
                // the error return.
                clsDB.CloseConnection(_Connection);
            }
        }

        /// <summary>
        /// Adds a two-character text column. Any exception from ExecuteNonQuery gives false, for
        /// example when the column cannot be added.
        /// </summary>
        public static Boolean AlterTableSETUP_CLASSIFICA()
        {
            //---------------------------------------------
            // Aggiunge il campo VISUALIZZA_PETTORALE su setup_classifica
            //----------------------------------------------
            OleDbConnection _Connection = new OleDbConnection();
            _Connection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);

            OleDbCommand cmd = new OleDbCommand();

            try
            {
                string sSql = "alter table SETUP_CLASSIFICA add [VISUALIZZA_PETTORALE] varchar(2)  ";

                cmd = new OleDbCommand(sSql, _Connection);
                cmd.ExecuteNonQuery();

                return true;
            }

            catch (Exception)
            {
                return false;
            }
            finally
            {
                clsDB.CloseConnection(_Connection);
            }
        }

        /// <summary>
        /// Works like ControllaEsistenzaVISUALIZZA_PETTORALE, but for the MOLTIPLICATORE_VELOCITA
        /// column.
        /// </summary>
        public static Boolean ControllaEsistenzaMOLTIPLICATORE_VELOCITA()
        {
            //---------------------------------------------
            // Controlla se esiste MOLTIPLICATORE_VELOCITA
            //----------------------------------------------
            OleDbConnection _Connection = new OleDbConnection();
            _Connection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);

            OleDbCommand cmd = new OleDbCommand();

            try
            {
                string sSql = " select MOLTIPLICATORE_VELOCITA from SETUP_CLASSIFICA";

                cmd.Connection = _Connection;
                cmd.CommandText = sSql;

                OleDbDataReader myReader2 = cmd.ExecuteReader();
                while (myReader2.Read())
                {
                    if (myReader2.HasRows == true)
                    {
                        myReader2[0].ToString();
                    }
                }
                myReader2.Close();
                return true;
            }

            catch (Exception)
            {
                return false;
            }
            finally
            {
                clsDB.CloseConnection(_Connection);
            }
        }

        /// <summary>
        /// Adds an integer column. It returns false under the same conditions as
        /// AlterTableSETUP_CLASSIFICA.
        /// </summary>
        public static Boolean AlterTableSETUP_CLASSIFICA_MOLTIPLICATORE_VELOCITA_()
        {
            //---------------------------------------------
            // Aggiunge il campo MOLTIPLICATORE_VELOCITA su setup_classifica
            //----------------------------------------------
            OleDbConnection _Connection = new OleDbConnection();
            _Connection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);

            OleDbCommand cmd = new OleDbCommand();

            try
            {
                string sSql = "alter table SETUP_CLASSIFICA add [MOLTIPLICATORE_VELOCITA] integer  ";

                cmd = new OleDbCommand(sSql, _Connection);
                cmd.ExecuteNonQuery();

                return true;
            }

            catch (Exception)
            {
                return false;
            }
            finally
            {
                clsDB.CloseConnection(_Connection);
            }
        }

        /// <summary>
        /// Exceptions from reading or writing the file are not caught, so they reach the caller.
        /// </summary>
        public static void ScriviLOG(String Funzione, String Errore)
        {
            if (App.APP_LOG == "N") return;
            string _Immagine = "";
            string _path;
            string _percorso;

            _path = @"\LOG.txt";
            // Replace removes "file:\" wherever it occurs, whereas ReadINI removes six characters
            // by position.
            _percorso = App.APP_PATH.Replace(@"file:\", "") + _path;

            if (File.Exists(_percorso))
            {
                _Immagine = File.ReadAllText(_percorso);
            }

            // Each entry has the form "YYYY/MM/DD : Funzione # Errore" with no time of day. The
            // {0:00} format pads the month and day, so month 3 becomes "03".
            _Immagine = _Immagine + DateTime.Now.Date.Year + "/" + string.Format("{0:00}", DateTime.Now.Date.Month) + "/" + string.Format("{0:00}", DateTime.Now.Date.Day) + " : " + Funzione + " # " + Errore + Environment.NewLine;
            
            // The whole existing log is read and written back on every call, so each write costs
            // more as LOG.txt grows.
            File.WriteAllText(_percorso, _Immagine);

        }



    }
}
