/*
 * Runs the application's startup in the window constructor: reads the INI settings into the static
 * App fields, picks the competition database name, fixes the working date, and then checks that
 * both databases can be opened. The bCheckTest flag carries the result of each step. A failed INI
 * read or a failed check brings up the parameter dialog once and repeats the check. After a
 * successful check the current settings are written back to the INI and the main form is shown
 * modally. The application is shut down after that.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;


namespace GestgareVS
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// True while the settings are usable; a failed INI read or a failed database check sets it
        /// to false, and VerificaEsistenzaDB does nothing while it is false.
        /// </summary>
        private bool bCheckTest = true;

        public MainWindow()
        {
            InitializeComponent();
            try
            {
                App.APP_PATH = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                if (clsFunction.ReadINI() == false)
                {
                    bCheckTest = false;
                }                
                
                clsFunction.ScriviLOG("INIZIO *****", App.APP_PATH.ToString());

                // The comparison ignores case, and any value other than "C", including an empty
                // one, selects the new database name.
                if (App.DB_VERSIONE.ToUpper() == "C")
                {
                    App.DB_NOME_GEST_GARE = App.DB_NOME_GEST_GARE_CLASSICO;
                }
                else
                {
                    App.DB_NOME_GEST_GARE = App.DB_NOME_GEST_GARE_NUOVO;
                }

                clsFunction.ScriviLOG("DB_VERSIONE", App.DB_NOME_GEST_GARE.ToString());

                // An empty or whitespace-only path falls back to the application's own folder.
                if (App.PATH_VIS_GARE.ToString().Trim().Length <= 0)
                {
                    App.PATH_VIS_GARE = App.APP_PATH.Replace("file:\\", "");
                }

                clsFunction.ScriviLOG("DB_VIS_GARRE", App.PATH_VIS_GARE.ToString());
            

                if (App.APP_TEST != "S")
                {
                    // Outside test mode the working date is today, padded to two digits: day 5 of
                    // month 3 gives "05/03/" followed by the year for display, and the year
                    // followed by "0305" for queries.
                    App.APP_TEST_DATA = String.Format("{0:00}", Convert.ToInt32(System.DateTime.Now.Day.ToString())) + "/" + String.Format("{0:00}", Convert.ToInt32(System.DateTime.Now.Month.ToString())) + "/" + System.DateTime.Now.Year.ToString();
                    App.APP_TEST_DATA_QUERY = System.DateTime.Now.Year.ToString() + String.Format("{0:00}", Convert.ToInt32(System.DateTime.Now.Month.ToString())) + String.Format("{0:00}", Convert.ToInt32(System.DateTime.Now.Day.ToString()));
                }
                else
                {
                    // In test mode APP_TEST_DATA must already be dd/MM/yyyy; the substrings are
                    // reordered into yyyyMMdd, and a shorter string throws into the catch block.
                    App.APP_TEST_DATA_QUERY = App.APP_TEST_DATA.Substring(6, 4) + App.APP_TEST_DATA.Substring(3, 2) + App.APP_TEST_DATA.Substring(0, 2);
                }

                clsFunction.ScriviLOG("APP_TEST_DATA", App.APP_TEST_DATA.ToString() + " - " + App.APP_TEST_DATA_QUERY.ToString());

                // Takes the year from characters 6 to 9, so it depends on the dd/MM/yyyy layout
                // above.
                App.APP_ANNO = App.APP_TEST_DATA.Substring(6, 4);
                clsFunction.ScriviLOG("APP_ANNO", App.APP_ANNO.ToString());
                // After a failed INI read the flag is already false, so this call checks nothing
                // and the dialog below opens.
                VerificaEsistenzaDB();

                clsFunction.ScriviLOG("VerificaEsistenzaDB", "OK");

                if (bCheckTest == false)
                {
                    // The flag is set back to true so that the re-check after the dialog actually
                    // runs.
                    bCheckTest = true;
                    frmParametri oFrmPar = new frmParametri();
                   
                    bool? oRes = oFrmPar.ShowDialog();
                    // A null dialog result counts as accepted.
                    if (oRes ?? true)
                    {
                        VerificaEsistenzaDB();
                    }
                    else
                    {
                        Application.Current.Shutdown();
                    }
                }

                // Reached with true only when the checks passed, so the settings are written back
                // before the main form opens.
                if (bCheckTest == true)
                {
                    //scrive il file ini con il valore db_Corrente (sia se è stato fatto cambio impostazioni)
                    clsFunction.WriteINI(false);

                    clsFunction.ScriviLOG("Prima di FormMain", "OK");
                    frmFormPrincipale oFrmWelcome = new frmFormPrincipale();
                    // ShowDialog blocks until the main form closes, and the application then ends.
                    oFrmWelcome.ShowDialog();
                    Application.Current.Shutdown();
                }

                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                // Any exception raised during startup shows its own message and then the
                // parameter dialog.
                System.Windows.MessageBox.Show(ex.Message, "Lettura File INI", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);


                // The flag is cleared again so that VerificaEsistenzaDB does its checks after the
                // user edits the parameters.
                bCheckTest = true;
                frmParametri oFrmPar = new frmParametri();

                bool? oRes = oFrmPar.ShowDialog();
                if (oRes ?? true)
                {
                    VerificaEsistenzaDB();
                    // As in the normal path, the main form opens only when the re-check passed,
                    // and the application ends either way.
                    if (bCheckTest == true)
                    {
                        frmFormPrincipale oFrmWelcome = new frmFormPrincipale();
                        oFrmWelcome.ShowDialog();
                    }
                    Application.Current.Shutdown();
                }
                else
                {
                    Application.Current.Shutdown();
                }
            }
        }


        /// <summary>
        /// Checks both databases in two passes. The first pass runs only while the flag is true: it
        /// looks for the competition database in the configured folder, then the network default,
        /// then the local default. Each database gets one attempt, and if that fails the Leggi
        /// routine is asked to restore its path. The second pass retries any database that still
        /// fails with the other OLE DB provider. Only full success saves the INI and sets the
        /// complete paths.
        /// </summary>
        private void VerificaEsistenzaDB()
        {
            if (bCheckTest == true)
            {
                
                //Gestione Gare
                if (File.Exists(App.PATH_GEST_GARE + "\\" + App.DB_NOME_GEST_GARE) == false)
                {
                    // If neither default folder holds the file, the configured path is kept and
                    // fails in the check below.
                    if (File.Exists(App.PATH_GEST_GARE_DEFAULT_RETE + "\\" + App.DB_NOME_GEST_GARE) == true)
                    {
                        App.PATH_GEST_GARE = App.PATH_GEST_GARE_DEFAULT_RETE;
                    }
                    else
                    {
                        if (File.Exists(App.PATH_GEST_GARE_DEFAULT + "\\" + App.DB_NOME_GEST_GARE) == true)
                        {
                            App.PATH_GEST_GARE = App.PATH_GEST_GARE_DEFAULT;
                        }
                    }
                }


                // The competition database is opened with an empty password, while the display
                // database uses App.DB_PASSWORD.
                if (clsDB.VerificaDB(App.PATH_GEST_GARE + "\\" + App.DB_NOME_GEST_GARE, "") == false)
                {
                    //Riporta al valore di default
                    if (clsDB.LeggiDB_GEST_GARE(false) == false)
                    {
                        bCheckTest = false;
                    }
                }

                //Visualizzazione Gare
                if (clsDB.VerificaDB(App.PATH_VIS_GARE + "\\" + App.DB_NOME_VIS_GARE, App.DB_PASSWORD) == false)
                {
                    //Riporta al valore di default
                    if (clsDB.LeggiDB_VIS_GARE(false) == false)
                    {
                        bCheckTest = false;
                    }
                }
            }


            if (bCheckTest == true)
            {
                //Prova con un altro provider per vedere se è quello il problema
                if (clsDB.VerificaDB(App.PATH_GEST_GARE + "\\" + App.DB_NOME_GEST_GARE, "") == false)
                {
                    if (App.DB_PROVIDER == "Microsoft.Jet.OLEDB.4.0")
                    {
                        App.DB_PROVIDER = "Microsoft.ACE.OLEDB.12.0";
                    }
                    else
                    {
                        App.DB_PROVIDER = "Microsoft.Jet.OLEDB.4.0";
                    }

                    if (clsDB.VerificaDB(App.PATH_GEST_GARE + "\\" + App.DB_NOME_GEST_GARE, "") == false)
                    {
                        bCheckTest = false;
                    }
                }

                //Prova con un altro provider per vedere se è quello il problema
                if (clsDB.VerificaDB(App.PATH_VIS_GARE + "\\" + App.DB_NOME_VIS_GARE, App.DB_PASSWORD) == false)
                {
                    if (App.DB_PROVIDER == "Microsoft.Jet.OLEDB.4.0")
                    {
                        App.DB_PROVIDER = "Microsoft.ACE.OLEDB.12.0";
                    }
                    else
                    {
                        App.DB_PROVIDER = "Microsoft.Jet.OLEDB.4.0";
                    }
                    
                    if (clsDB.VerificaDB(App.PATH_VIS_GARE + "\\" + App.DB_NOME_VIS_GARE, App.DB_PASSWORD) == false)
                    {
                        bCheckTest = false;
                    }
                }

                if (bCheckTest == true)
                {
                    //Scrive il File INI
                    clsFunction.WriteINI(false);


                    // The complete paths are set only here, after both databases have opened.
                    App.PATH_GEST_GARE_COMPLETE = App.PATH_GEST_GARE + "\\" + App.DB_NOME_GEST_GARE;
                    App.PATH_VIS_GARE_COMPLETE = App.PATH_VIS_GARE + "\\" + App.DB_NOME_VIS_GARE;
                }
            }
        }
    }
}
