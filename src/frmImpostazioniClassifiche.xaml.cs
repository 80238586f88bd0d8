/*
 * Assigns ranking groups to each display monitor and stores them, with a template ID and a font
 * size, in the GRUPPI table. On load it builds one entry per screen from clsINI.lstListaScreen and
 * reads the groups whose competition dates include App.APP_TEST_DATA_QUERY. It crosses both into
 * lstElencoGruppiMonitor, one row per monitor and group. Stored GRUPPI rows set SEL there, and the
 * current monitor's rows are copied into lstElencoGruppiMonitorTmp, which feeds dbGrid2 and is the
 * list Salva writes. InCarica keeps the selection and check handlers idle while code changes
 * controls, and ID_MONITOR_Selezionato ties each step to one monitor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using System.Data.OleDb;

namespace GestgareVS
{
    /// <summary>
    /// Logica di interazione per frmImpostazioniClassifiche.xaml
    /// </summary>
    public partial class frmImpostazioniClassifiche : Window
    {
        /// <summary>
        /// Set to true only after Salva completes. Window_Closing and btnChiudi_Click hand it back
        /// as DialogResult, so the caller sees true once at least one save succeeded. While it is
        /// false, Window_Closing writes the font-size radio choice to the INI file.
        /// </summary>
        private bool inModifica = false;
        /// <summary>
        /// One-based number of the monitor being edited, matching ElencoMonior.Numero and the
        /// MONITOR column of GRUPPI. It stays 0 until Window_ContentRendered sets it to 1, so any
        /// lookup done before that matches no monitor.
        /// </summary>
        private int ID_MONITOR_Selezionato = 0;
        /// <summary>
        /// While true, lstbSezCItemSelected, rbVisGruppiSI_Checked, rbVisGruppiNO_Checked and
        /// cmbTabSupport_SelectionChanged do nothing. It starts true so that events raised while
        /// the window is being filled are ignored, and Window_ContentRendered clears it.
        /// </summary>
        private bool InCarica = true;
        /// <summary>
        /// Receives the Colore string of the monitor last clicked in lstMonitor.
        /// </summary>
        private string StatoMonitorSelezionato = "";
        /// <summary>
        /// ARGB bytes of the two legend colors: these four give opaque green for screens whose
        /// ALERT is 1, and the next four give opaque red for the others.
        /// </summary>
        private byte colorA_Verde = 255;
        private byte colorR_Verde = 0;
        private byte colorG_Verde = 255;
        private byte colorB_Verde = 0;
        private byte colorA_Rosso = 255;
        private byte colorR_Rosso = 255;
        private byte colorG_Rosso = 0;
        private byte colorB_Rosso = 0;
        /// <summary>
        /// One entry per screen in clsINI.lstListaScreen, bound to lstMonitor.
        /// </summary>
        List<ElencoMonior> lstElencoMonior = new List<ElencoMonior>();
        /// <summary>
        /// Groups read by LoadTableGruppi and bound to dbGrid1; each ID is the row's zero-based
        /// position in the query result.
        /// </summary>
        List<ElencoGruppi> lstElencoGruppiOri = new List<ElencoGruppi>();//Gruppi Originali
        /// <summary>
        /// Master list with one entry per monitor and group: SEL 1 marks a group chosen for that
        /// monitor, and ATTIVO 1 marks an entry whose monitor's screen is active.
        /// </summary>
        List<ElencoGruppiMonitor> lstElencoGruppiMonitor = new List<ElencoGruppiMonitor>();
        /// <summary>
        /// Working copy of the chosen groups for ID_MONITOR_Selezionato only, in display order.
        /// dbGrid2 shows it, and Salva writes it with ORDINE following its order.
        /// </summary>
        List<ElencoGruppiMonitor> lstElencoGruppiMonitorTmp = new List<ElencoGruppiMonitor>();

        // Classe interna per gestire l'elenco monitor
        private class ElencoMonior
        {
            /// <summary>
            /// IdMonitor and Numero both hold the screen position plus one. Colore is the ARGB
            /// string of the legend color, and Note is "Attivato" or "Disattivato", the text
            /// LoadTableGruppi tests to set ATTIVO.
            /// </summary>
            public int IdMonitor { get; set; }
            public int Numero { get; set; }
            public string Colore { get; set; }
            public string Note { get; set; }
        }
        //Classe Gruppi Originali
        public class ElencoGruppi
        {
            /// <summary>
            /// ID is the position in the group query and is shared with the ElencoGruppiMonitor
            /// entries built from it, so a dbGrid1 row maps to the master entry with the same ID
            /// and MONITOR.
            /// </summary>
            public int ID { get; set; }
            public string SP { get; set; }
            public string GARA { get; set; }
            public string GRUPPO { get; set; }
        }
        //Classe Gruppi da Monitor
        public class ElencoGruppiMonitor
        {
            /// <summary>
            /// ID repeats once per monitor, so ID plus MONITOR identifies an entry. SEL and ATTIVO
            /// hold 0 or 1. SIZE_FONT holds the letter read from GRUPPI, where P and M pick small
            /// and medium and any other value picks large.
            /// </summary>
            public int ID { get; set; }
            public int ID_SETUP_CLASSIFICA { get; set; }
            public int MONITOR { get; set; }
            public int ATTIVO { get; set; }
            public int SEL { get; set; }
            public string SP { get; set; }
            public string GARA { get; set; }
            public string GRUPPO { get; set; }

            public string SIZE_FONT { get; set; }
        }

        public frmImpostazioniClassifiche()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Window_Loaded
        /// Carica lingua, tipologie, monitor e gruppi
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The order of these calls matters: LoadTableGruppi builds the master list from
            // lstElencoMonior and the combo's selected template, so the monitors and the combo
            // must be loaded first. CaricaParametriMonitorDB then needs the master list to mark
            // stored selections. At this point ID_MONITOR_Selezionato is 0, so that load marks SEL
            // but adds nothing to the working list.
            InCarica = true;//Segnala che sta caricando
            SettaLingua();
            cmbTabSupport_Loaded();
            LoadTableElencoMonitor();
            LoadTableGruppi();
            // With no group valid for the date, every GRUPPI row is removed; otherwise
            // PulisciGruppi removes the rows whose description and competition pair is not among
            // the loaded groups.
            if (lstElencoGruppiOri.Count <= 0)
            {
                //Cancella tutti i dati dalla tabella
                clsDB.DeleteRecord(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD, "DELETE * FROM GRUPPI");
            }
            else
            {
                PulisciGruppi();
            }
            CaricaParametriMonitorDB();

        }
        /// <summary>
        /// Precondition: lstElencoMonior must have at least one entry, since the first one is
        /// selected by index. Monitor 1 is then shown through VisualizzaParametriMonitor, which
        /// reloads stored settings now that a monitor is chosen. Only after that does InCarica turn
        /// false, so user actions start to count.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // dbGrid1 lists the same groups for every monitor; only dbGrid2 changes when another
            // monitor is chosen.
            dbGrid1.ItemsSource = lstElencoGruppiOri;
            dbGrid1.Items.Refresh();
            lstMonitor.SelectedItem = lstElencoMonior[0];
            ID_MONITOR_Selezionato = 1;
            VisualizzaParametriMonitor(ID_MONITOR_Selezionato);
            InCarica = false;
        }

        /// <summary>
        /// Runs on every close. When nothing was saved, the font radio choice is still written to
        /// App.APP_FONT_CLASSIFICA and the INI file, with G stored for any choice other than P or
        /// M. After a save, Salva has already written it.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!inModifica)
            {
                //Salva l'dimensione dei settaggi dei monitor per la visualizzio delle impostazioni
                string Dim = "M";
                if (rbGrandezzaFontP.IsChecked == true)
                {
                    Dim = "P";
                }
                else if (rbGrandezzaFontM.IsChecked == true)
                {
                    Dim = "M";
                }
                else
                {
                    Dim = "G";
                }
                App.APP_FONT_CLASSIFICA = Dim;
                clsFunction.WriteINI(true);
            }
            // Mirrors inModifica so the caller learns whether any save happened.
            this.DialogResult = inModifica;
        }
        #region Eventi tab Classifica
        /// <summary>
        /// cmbTabSupport_Loaded
        /// </summary>
        private void cmbTabSupport_Loaded()
        {
            // Fills cmbTabSupport from TAB_CONFIGURAZIONE_CLASSIFICA, showing TIPOLOGIA as text
            // and using ID as value, in ID order. It is called again after the setup dialog so
            // that edited templates appear in the list.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            DataSet ds = new DataSet();
            OleDbConnection cn = new OleDbConnection();
            cn = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            try
            {
                string strSql = " SELECT T1.ID as ID,T1.DESCRIZIONE AS TIPOLOGIA " +
                                " FROM TAB_CONFIGURAZIONE_CLASSIFICA T1 " +
                                " ORDER BY T1.ID";
                OleDbDataAdapter da = new OleDbDataAdapter(strSql, cn);
                da.Fill(ds, "t");
                cmbTabSupport.ItemsSource = ds.Tables["t"].DefaultView;
                // DataColumn.ToString returns the column name, so these paths are the strings
                // TIPOLOGIA and ID.
                cmbTabSupport.DisplayMemberPath = ds.Tables["t"].Columns["TIPOLOGIA"].ToString();
                cmbTabSupport.SelectedValuePath = ds.Tables["t"].Columns["ID"].ToString();
                if (ds.Tables.Count > 0)
                {
                    // Selects the template whose ID is 1; the rest of the form uses 1 as the
                    // default template whenever no other one is known.
                    cmbTabSupport.SelectedValue = 1; 
                }
                else
                {
                    cmbTabSupport.SelectedValue = 0;
                }
                da.Dispose();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception e)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e.Message.ToString(), "Load Table DB TAB_CONFIGURAZIONE_CLASSIFICA ", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;

            }
            finally
            {
                // Runs after both the normal path and the early return in catch.
                clsDB.CloseConnection(cn);
            }
        }
        #endregion

        #region Eventi TAB Parametri

        /// <summary>
        /// LoadTableElencoMonitor
        /// </summary>
        private void LoadTableElencoMonitor()
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {

                //Inizializzazione Monitor
                System.Windows.Media.Color cl = Color.FromArgb(colorA_Verde, colorR_Verde, colorG_Verde, colorB_Verde);

                lstElencoMonior.Clear();
                // The screen at index i becomes monitor i + 1, so the first screen is monitor 1,
                // matching the default chosen in Window_ContentRendered.
                for (int i = 0; i < clsINI.lstListaScreen.Count; i++)
                {
                    // ALERT 1 marks an active screen. Only these screens get green and the
                    // Attivato note, and only their groups can be chosen later.
                    if (clsINI.lstListaScreen[i].ALERT == 1)
                    {
                        // Color.ToString gives the #AARRGGBB form, so active screens get
                        // "#FF00FF00" and, below, the others get "#FFFF0000".
                        cl = Color.FromArgb(colorA_Verde, colorR_Verde, colorG_Verde, colorB_Verde);
                        lstElencoMonior.Add(new ElencoMonior
                        {
                            IdMonitor = i + 1,
                            Numero = i + 1,
                            Colore = cl.ToString(),
                            Note = "Attivato"
                        });
                    }
                    else
                    {
                        cl = Color.FromArgb(colorA_Rosso, colorR_Rosso, colorG_Rosso, colorB_Rosso);
                        lstElencoMonior.Add(new ElencoMonior
                        {
                            IdMonitor = i + 1,
                            Numero = i + 1,
                            Colore = cl.ToString(),
                            Note = "Disattivato"
                        });
                    }
                }
                // Items.Refresh makes the ListBox show the rebuilt contents, since a plain List
                // raises no change notices.
                lstMonitor.ItemsSource = lstElencoMonior;
                lstMonitor.Items.Refresh();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception e)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e.Message.ToString(), "Load Elenco Monitor", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }

        }
        /// <summary>
        /// LoadTableGruppi
        /// </summary>
        private void LoadTableGruppi()
        {
            // Reads groups from the database at App.PATH_GEST_GARE_COMPLETE, not the one holding
            // GRUPPI, then builds the master list.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            OleDbConnection cn = new OleDbConnection();
            cn = clsDB.GetConnection(App.PATH_GEST_GARE_COMPLETE, "");
            OleDbCommand cmd = new OleDbCommand();
            int recordsAffected = 0;
            //Carica i Gruppi presenti in vgestgare.mdb
            string specialita = "";
            //Gruppi 
            try
            {
                // DISTINCT covers ANNO, GARA, SPECIALITA and DESCRIZIONE, so the same group in two
                // years yields two rows. Dates are compared as yyyyMMdd text, where text order
                // equals date order, so the value passed must use the same eight-digit form.
                string qry = "select DISTINCT CLASSIFICHE.ANNO, CLASSIFICHE.GARA, CLASSIFICHE.SPECIALITA, CLASSIFICHE.DESCRIZIONE " +
                             " from  CLASSIFICHE, PROGRAMMA  " +
                             " where CLASSIFICHE.ANNO=PROGRAMMA.ANNO   " +
                             " and CLASSIFICHE.GARA=PROGRAMMA.GARA" +
                             " and Format(PROGRAMMA.DATA_INIZIO,'yyyyMMdd')<=? and Format(PROGRAMMA.DATA_FINE,'yyyyMMdd')>=?";
                cmd.Connection = cn;
                cmd.CommandText = qry;
                // OleDb binds parameters by position, so these two fill the two ? marks in order;
                // the names are labels only.
                cmd.Parameters.AddWithValue("@DATA_INIZIO", App.APP_TEST_DATA_QUERY.ToString());
                cmd.Parameters.AddWithValue("@DATA_FINE", App.APP_TEST_DATA_QUERY.ToString());
                OleDbDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    if (rdr.HasRows)
                    {
                        if (rdr["SPECIALITA"].ToString() != "")
                        {
                            // An empty SPECIALITA stays empty instead of going through
                            // clsFunction.CodSpe.
                            specialita = clsFunction.CodSpe(rdr["SPECIALITA"].ToString());
                        }
                        else
                        {
                            specialita = "";
                        }
                        // IDs run 0, 1, 2 in read order, so each one equals the group's index in
                        // lstElencoGruppiOri.
                        lstElencoGruppiOri.Add(
                              new ElencoGruppi
                              {
                                  ID = recordsAffected, 
                                  SP = specialita,
                                  GARA = rdr["GARA"].ToString(),
                                  GRUPPO = rdr["DESCRIZIONE"].ToString()
                              }
                        );
                        recordsAffected = recordsAffected + 1;
                    }
                }//while (rdr.Read()) 
                rdr.Close();

                // Builds the cross product. For example, 3 monitors and 4 groups give 12 entries:
                // monitor 1 with IDs 0 to 3, then monitor 2 with IDs 0 to 3, and so on. Every
                // entry starts with SEL 0.
                for (int i = 0; i < lstElencoMonior.Count; i++)
                {
                    for (int j = 0; j < lstElencoGruppiOri.Count; j++)
                    {
                        int iAttivo = 0;
                        // ATTIVO follows the Note text set in LoadTableElencoMonitor, so the two
                        // "Attivato" strings must stay identical.
                        if (lstElencoMonior[i].Note == "Attivato")
                        {
                            iAttivo = 1;
                        }
                        // The template comes from cmbTabSupport, using 1 when its Text is empty
                        // and its SelectedValue otherwise, so the combo must already be filled.
                        lstElencoGruppiMonitor.Add(new ElencoGruppiMonitor
                        {
                            ID = lstElencoGruppiOri[j].ID,
                            ID_SETUP_CLASSIFICA = Convert.ToInt32(string.IsNullOrEmpty(cmbTabSupport.Text.ToString()) ? "1" : cmbTabSupport.SelectedValue.ToString()),
                            SEL = 0,
                            MONITOR = lstElencoMonior[i].Numero,
                            ATTIVO = iAttivo,
                            SP = lstElencoGruppiOri[j].SP,
                            GARA = lstElencoGruppiOri[j].GARA,
                            GRUPPO = lstElencoGruppiOri[j].GRUPPO
                        });
                    }
                }
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception e)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e.Message.ToString(), "Load Table DB CLASSIFICHE, PROGRAMMA ORI", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            finally
            {
                clsDB.CloseConnection(cn);
            }


        }
        /// <summary>
        /// PulisciGruppi
        /// </summary>
        /// //Cancella tutti gruppi in GRUPPI non più appartenenti a CLASSIFICHE
        private void PulisciGruppi()
        {
            // For each monitor, reads its GRUPPI rows and deletes those whose DESCRIZIONE and GARA
            // pair matches no loaded group. The delete is not limited to the monitor: it removes
            // every row with that GARA and DESCRIZIONE. Single quotes in the description are
            // doubled so the text stays one SQL literal.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            OleDbConnection cn = new OleDbConnection();
            cn = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand cmd = new OleDbCommand();
            try
            {
                for (int i = 0; i < lstElencoMonior.Count; i++)
                {
                    // The query is rebuilt on each pass for the next monitor number, and the same
                    // command object is reused after the previous reader is closed.
                    string qry = "SELECT DESCRIZIONE,GARA FROM GRUPPI WHERE MONITOR=" + lstElencoMonior[i].Numero;
                    cmd.Connection = cn;
                    cmd.CommandText = qry;
                    OleDbDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        if (rdr.HasRows)
                        {
                            bool bTrovato = false;
                            for (int s = 0; s < lstElencoGruppiOri.Count; s++)
                            {
                                // A row is kept when any loaded group has the same description and
                                // competition; the year and the speciality are not compared.
                                if (lstElencoGruppiOri[s].GRUPPO == rdr["DESCRIZIONE"].ToString() && lstElencoGruppiOri[s].GARA == rdr["GARA"].ToString())
                                {
                                    bTrovato = true;
                                    break;
                                }
                            }
                            if (bTrovato == false)
                            {
                                clsDB.DeleteRecord(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD, "delete * from GRUPPI where GARA=" + rdr["GARA"].ToString() + " AND DESCRIZIONE='" + rdr["DESCRIZIONE"].ToString().Replace("'", "''") + "'");
                            }
                        }
                    }//while (rdr.Read()) 
                    rdr.Close();
                }
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception e)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e.Message.ToString(), "PulisciGruppi", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            finally
            {
                clsDB.CloseConnection(cn);
            }


        }

        /// <summary>
        /// CaricaParametriMonitorDB
        /// Carica dal DB i parametri impostati per i monitor
        /// </summary>
        private void CaricaParametriMonitorDB()
        {
            // Rebuilds selections from GRUPPI. Each stored row marks the first active master entry
            // with the same monitor, competition and description, and copies its template and
            // font. Rows of ID_MONITOR_Selezionato also go into the working list, and because the
            // query orders by MONITOR and ORDINE, that list keeps the saved order.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            OleDbConnection cn = new OleDbConnection();
            cn = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand cmd = new OleDbCommand();
            try
            {
                // The working list starts empty so it holds only the stored rows of the monitor
                // now selected.
                lstElencoGruppiMonitorTmp.Clear();
                // Unsaved choices are dropped: only the stored GRUPPI rows mark entries as selected.
                for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
                {
                    lstElencoGruppiMonitor[i].SEL = 0;
                }
                string qry = "select * FROM GRUPPI order by MONITOR,ORDINE";
                cmd.Connection = cn;
                cmd.CommandText = qry;
                OleDbDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    if (rdr.HasRows)
                    {
                        for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
                        {
                            // Stored rows of inactive monitors match no entry, since ATTIVO must
                            // be 1, so their groups never show as selected.
                            if (lstElencoGruppiMonitor[i].MONITOR == Convert.ToInt32(rdr["MONITOR"].ToString()) &&
                                lstElencoGruppiMonitor[i].ATTIVO == 1 &&
                                lstElencoGruppiMonitor[i].GARA == rdr["GARA"].ToString() &&
                                lstElencoGruppiMonitor[i].GRUPPO == rdr["DESCRIZIONE"].ToString()
                            )
                            {
                                lstElencoGruppiMonitor[i].SEL = 1;
                                // An empty ID_SETUP_CLASSIFICA in the row falls back to template
                                // 1.
                                lstElencoGruppiMonitor[i].ID_SETUP_CLASSIFICA = Convert.ToInt32(string.IsNullOrEmpty(rdr["ID_SETUP_CLASSIFICA"].ToString()) ? "1" : rdr["ID_SETUP_CLASSIFICA"].ToString());
                                lstElencoGruppiMonitor[i].SIZE_FONT = rdr["SIZE_FONT"].ToString();
                                // Example: with monitor 2 selected, a stored row for monitor 1
                                // updates its master entry and stops here, while a row for monitor
                                // 2 continues and is appended to the working list.
                                if (lstElencoGruppiMonitor[i].MONITOR != ID_MONITOR_Selezionato)
                                {
                                    break;
                                }
                                lstElencoGruppiMonitorTmp.Add(new ElencoGruppiMonitor
                                {
                                    ID = lstElencoGruppiMonitor[i].ID,
                                    MONITOR = lstElencoGruppiMonitor[i].MONITOR,
                                    SP = lstElencoGruppiMonitor[i].SP,
                                    GARA = lstElencoGruppiMonitor[i].GARA,
                                    GRUPPO = lstElencoGruppiMonitor[i].GRUPPO,
                                    ID_SETUP_CLASSIFICA = lstElencoGruppiMonitor[i].ID_SETUP_CLASSIFICA,
                                    SEL = 1,
                                    ATTIVO = 1,
                                    SIZE_FONT = rdr["SIZE_FONT"].ToString()
                                });
                                break;
                            }
                        }
                    }
                }//while (rdr.Read()) 
                rdr.Close();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception e)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e.Message.ToString(), "CaricaParametriMonitorDB", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            finally
            {
                clsDB.CloseConnection(cn);
            }
        }

        /// <summary>
        /// VisualizzaParametriMonitor
        /// Visualizza i parametri per il monitore selezionato
        /// </summary>
        private void VisualizzaParametriMonitor(int Monitor)
        {
            // Refreshes the panel for one monitor: reloads stored settings, binds the working list
            // to dbGrid2, and sets the font, template and buttons.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            // App.iLingua 4 selects the Italian texts, here and elsewhere; any other value gives
            // English.
            if (App.iLingua == 4)
            {
                lblTitoloImpostazioni.Text = " Impostazioni Parametri Monitor " + Monitor;
            }
            else
            {
                lblTitoloImpostazioni.Text = " Settings Monitor Parameters " + Monitor;
            }
            try
            {
                CaricaParametriMonitorDB();
                // The same list object may have new contents after the reload, so Items.Refresh is
                // needed for dbGrid2 to show them.
                dbGrid2.ItemsSource = lstElencoGruppiMonitorTmp;
                dbGrid2.Items.Refresh();
                //Se non esistono parametri fissa quelli Standard
                if (VerificaMonitorAttivo() == false)
                {
                    // For an inactive monitor, the font follows the app-wide setting, with M for
                    // any value other than P or G, and saving is disabled.
                    if (App.APP_FONT_CLASSIFICA == "P")
                    {
                        rbGrandezzaFontP.IsChecked = true;
                    }
                    else if (App.APP_FONT_CLASSIFICA == "G")
                    {
                        rbGrandezzaFontG.IsChecked = true;
                    }
                    else
                    {
                        rbGrandezzaFontM.IsChecked = true;
                    }
                    //Imposta la visualizzazione del template di default
                    cmbTabSupport.SelectedValue = 1;
                    // The SelectedValue set just above raises cmbTabSupport_SelectionChanged when
                    // it changes the value while InCarica is false, and for an inactive monitor
                    // that shows the not-active message.
                    cmbTabSupport.IsEnabled = false;
                    btnOK.IsEnabled = false;
                    btnOKEsci.IsEnabled = false;

                    //Imposta la visualizzazione dei gruppi
                    rbVisGruppiNO.IsChecked = true;
                    // These lines repeat what rbVisGruppiNO_Checked does, since checking an
                    // already checked button raises no Checked event and the handler is idle while
                    // InCarica is true.
                    dbGrid1.IsEnabled = true;
                    dbGrid2.IsEnabled = true;
                    lblTitoloGruppoNote.Visibility = Visibility.Visible;
                }
                else
                {

                    if (lstElencoGruppiMonitorTmp.Count > 0)
                    {
                        // The first working entry decides the font and the template. All rows
                        // saved together share them, since Salva writes one font and one template
                        // for the whole monitor. Any letter other than P or M, including an empty
                        // one, selects large.
                        if (lstElencoGruppiMonitorTmp[0].SIZE_FONT == "P")
                        {
                            rbGrandezzaFontP.IsChecked = true;
                        }
                        else if (lstElencoGruppiMonitorTmp[0].SIZE_FONT == "M")
                        {
                            rbGrandezzaFontM.IsChecked = true;
                        }
                        else
                        {
                            rbGrandezzaFontG.IsChecked = true;
                        }
                    }
                    else
                    {
                        // An active monitor with no stored groups falls back to medium font and
                        // template 1 with saving still enabled, so saving an empty list clears
                        // that monitor's GRUPPI rows.
                        rbGrandezzaFontM.IsChecked = true;
                    }

                    //Imposta la visualizzazione del template
                    //CARICA PARAMETRI
                    if (lstElencoGruppiMonitorTmp.Count > 0)
                    {
                        // When InCarica is false and the value changes, this raises
                        // cmbTabSupport_SelectionChanged, which copies the template into every
                        // active master entry of this monitor.
                        cmbTabSupport.SelectedValue = lstElencoGruppiMonitorTmp[0].ID_SETUP_CLASSIFICA;
                    }
                    else
                    {
                        cmbTabSupport.SelectedValue = 1;
                    }

                    cmbTabSupport.IsEnabled = true;
                    btnOK.IsEnabled = true;
                    btnOKEsci.IsEnabled = true;

                    //Imposta la visualizzazione dei gruppi
                    rbVisGruppiNO.IsChecked = true;
                    dbGrid1.IsEnabled = true;
                    dbGrid2.IsEnabled = true;
                    lblTitoloGruppoNote.Visibility = Visibility.Visible;


                }
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception e)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e.Message.ToString(), "Visualizza Parametri Monitor", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);

            }
        }
        #endregion

        #region Eventi Comuni

        /// <summary>
        /// frmImpostazioniClassifiche -> btnOK_Click
        /// Salva i dati
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Saves without closing; inModifica becomes true on success.
            Salva();
        }

        /// <summary>
        /// frmImpostazioniClassifiche -> btnOKEsci_Click
        /// Salva e chiude
        /// </summary>
        private void btnOKEsci_Click(object sender, RoutedEventArgs e)
        {
            // Closes even when Salva fails, since Salva reports errors in a message box and
            // returns normally.
            Salva();
            this.Close();
        }
        /// <summary>
        ///  Chiude senza salvare
        /// </summary>
        private void btnChiudi_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, which then runs
            // Window_Closing.
            this.DialogResult = inModifica;
        }
        /// <summary>
        /// Button BSetupColori
        /// </summary>
        private void btnSetupColori_Click(object sender, RoutedEventArgs e)
        {
            // Opens the setup dialog for the template now in the combo, using 1 when the combo
            // text is empty. A true or null result reloads the combo and selects the same ID
            // again. InCarica is raised meanwhile so the reload does not rewrite template values
            // in the master list.
            int idSetup = Convert.ToInt32(string.IsNullOrEmpty(cmbTabSupport.Text.ToString()) ? "1" : cmbTabSupport.SelectedValue.ToString());
            frmSetupClassifica frm = new frmSetupClassifica(idSetup);
            bool? dialogResult = frm.ShowDialog();
            if (dialogResult == true || dialogResult == null)
            {
                InCarica = true;//Segnala che sta caricando
                cmbTabSupport_Loaded();
                cmbTabSupport.SelectedValue = idSetup;
                InCarica = false;//Segnala che ha finito di caricare
            }
        }

        /// <summary>
        /// The four arrow buttons work as follows: right adds to dbGrid2 and left removes from it,
        /// and the All variants act on every group of the current monitor.
        /// </summary>
        private void btnDestra_Click(object sender, RoutedEventArgs e)
        {
            RigaSelezionataInLista(false);
        }
        private void btnDestraTutti_Click(object sender, RoutedEventArgs e)
        {
            RigaSelezionataInLista(true);
        }

        private void btnSinistra_Click(object sender, RoutedEventArgs e)
        {
            RigaSelezionataElimina(false);
        }
        private void btnSinistraTutti_Click(object sender, RoutedEventArgs e)
        {
            RigaSelezionataElimina(true);
        }

        /// <summary>
        /// SettaLingua
        /// Setta la visualizzazione in base alla lingua
        /// </summary>
        private void SettaLingua()
        {

            // Sets the column headers of both grids from the shared language table, then all other
            // captions in Italian or English. The filter keeps DataGrid rows whose NOME_OGGETTO
            // contains CLASSIFICHE; column 2 holds the key and column App.iLingua the text. The
            // filter stays on App.dataViewLingua after return.
            App.dataViewLingua = App.dsLingua.Tables[0].DefaultView;
            App.dataViewLingua.RowFilter = string.Format(" TIPO_OGGETTO='DataGrid' and NOME_OGGETTO LIKE '%{0}%'", "CLASSIFICHE");
            for (int i = 0; i < App.dataViewLingua.Count; i++)
            {
                if (App.dataViewLingua[i][2].ToString() == "CLASSIFICHE_SP")
                {
                    // The SP, GARA and GRUPPO headers go to dbGrid1 columns 2, 3 and 4 and to
                    // dbGrid2 columns 1, 2 and 3, so these indexes must follow any change to the
                    // grid columns.
                    dbGrid1.Columns[2].Header = App.dataViewLingua[i][App.iLingua].ToString();
                    dbGrid2.Columns[1].Header = App.dataViewLingua[i][App.iLingua].ToString();
                }
                else if (App.dataViewLingua[i][2].ToString() == "CLASSIFICHE_GARA")
                {
                    dbGrid1.Columns[3].Header = App.dataViewLingua[i][App.iLingua].ToString();
                    dbGrid2.Columns[2].Header = App.dataViewLingua[i][App.iLingua].ToString();
                }
                else if (App.dataViewLingua[i][2].ToString() == "CLASSIFICHE_GRUPPO")
                {
                    dbGrid1.Columns[4].Header = App.dataViewLingua[i][App.iLingua].ToString();
                    dbGrid2.Columns[3].Header = App.dataViewLingua[i][App.iLingua].ToString();
                }
            }

            if (App.iLingua == 4)
            {
                this.Title = "Impostazione Visualizzazione Classifiche";
                lblTitoloInfo.Text = "   Pannello di Configurazione CLASSIFICHE";
                txtAttenzione.Text = "ATTENZIONE:";
                txtAttenzioneInfo.Text = "Cliccare sul Monitor Verde desiderato per impostare i vari parametri di visualizzazione  ";
                lblTitoloInfoBox.Text = "Legenda Monitor";
                lblTitoloInfoBoxVerde.Text = "Selezionato";
                lblTitoloInfoBoxRosso.Text = "Escluso";
                lblTitoloElencoMonitor.Text = "   Elenco Monitor";
                // Names monitor 1, matching the default chosen in Window_ContentRendered;
                // VisualizzaParametriMonitor rewrites this title for each monitor.
                lblTitoloImpostazioni.Text = " Impostazioni Parametri Monitor 1";
                lblTitoloGruppo1.Text = "Gruppi Disponibili";
                lblTitoloGruppo2.Text = "Gruppi Selezionati";
                lblFiltraNome.Content = "Tipologia Setup Impostazioni";
                txtSetupColori.Text = "Gestione Impostazioni e Colori Griglia";
                lblTitleGrandezzaFont.Content = "Grandezza Font:";
                rbGrandezzaFontP.Content = "Piccolo";
                rbGrandezzaFontM.Content = "Medio";
                rbGrandezzaFontG.Content = "Grande";

                lblTitoloVisGruppo.Text = "Visualizza tutti i gruppi";

                lblTitoloGruppoNote.Text = "NOTE: Per selezionare o eliminare un gruppo, doppio click sulla riga oppure usare le frecce.";

                rbVisGruppiSI.Content = "SI";
                btnOK.Content = "Salva";
                btnOKEsci.Content = "Salva/Esci";
                btnChiudi.Content = "Chiudi";
            }
            else
            {
                this.Title = "Setting Display Rankings";
                lblTitoloInfo.Text = "   CLASSIFICATION CONFIGURATION PANEL";
                txtAttenzione.Text = "CAUTION:";
                txtAttenzioneInfo.Text = "Click on the desired Green Monitor to set the various display parameters                 ";
                lblTitoloInfoBox.Text = "Monitor Legend";
                lblTitoloInfoBoxVerde.Text = "Selected";
                lblTitoloInfoBoxRosso.Text = "Excluding";
                lblTitoloElencoMonitor.Text = "   Monitor List";
                lblTitoloImpostazioni.Text = " Settings Monitor Parameters 1";
                lblTitoloGruppo1.Text = "Available Groups";
                lblTitoloGruppo2.Text = "Selected Groups";
                lblFiltraNome.Content = "Setup Type Settings";
                txtSetupColori.Text = "Grid Settings and Colors Management";
                lblTitleGrandezzaFont.Content = "Font Size:";
                rbGrandezzaFontP.Content = "Small";
                rbGrandezzaFontM.Content = "Middle";
                rbGrandezzaFontG.Content = "Great";

                lblTitoloVisGruppo.Text = "View all groups";

                lblTitoloGruppoNote.Text = "NOTES: To select or delete a group, double click on the line or use the arrows.";
                rbVisGruppiSI.Content = "YES";

                btnOK.Content = "Save";
                btnOKEsci.Content = "Save/Exit";
                btnChiudi.Content = "Close";
            }
        }
        //Salva
        private void Salva()
        {
            // Saves only the current monitor. First it writes the font choice to
            // App.APP_FONT_CLASSIFICA and the INI file, outside the try, so that choice is kept
            // even if the database part fails. It then deletes that monitor's GRUPPI rows and
            // inserts one row per selected working entry.
            string qry_ADD = "";
            OleDbConnection cn = new OleDbConnection();
            cn = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand cmd = new OleDbCommand();
            // ORDINE starts at 1 and grows by one per inserted row, so it records the working
            // list's order; CaricaParametriMonitorDB reads rows back in that order.
            int iOrdine = 1;
            string size_font = "M";
            if (rbGrandezzaFontP.IsChecked == true)
            {
                size_font = "P";
            }
            else if (rbGrandezzaFontM.IsChecked == true)
            {
                size_font = "M";
            }
            else
            {
                size_font = "G";
            }
            App.APP_FONT_CLASSIFICA = size_font;
            clsFunction.WriteINI(true);

            try
            {
                //CANCELLA PRECEDENTI PARAMETRI DEL MONITOR
                //Cancella record esistenti in  GRUPPI 
                clsDB.DeleteRecord(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD, "DELETE * FROM GRUPPI where MONITOR=" + ID_MONITOR_Selezionato);
                //Salva nel DB
                for (int i = 0; i < lstElencoGruppiMonitorTmp.Count; i++)
                {
                    // Only entries of the current monitor that are both selected and active are
                    // written.
                    if (lstElencoGruppiMonitorTmp[i].MONITOR == ID_MONITOR_Selezionato)
                    {
                        if (lstElencoGruppiMonitorTmp[i].SEL == 1 && lstElencoGruppiMonitorTmp[i].ATTIVO == 1)
                        {
                            // OleDb binds parameters by position, so the AddWithValue calls must
                            // keep the order of the VALUES list; the @ names are labels only.
                            qry_ADD = "INSERT INTO GRUPPI  (`GRUPPO`,`SPECIALITA`,`GARA`,`ORDINE`,`DATA`,`MONITOR`,`DESCRIZIONE`,`ID_SETUP_CLASSIFICA`,`SIZE_FONT`) " +
                                      "  VALUES (@GRUPPO,@SPECIALITA,@GARA,@ORDINE,@DATA,@MONITOR,@DESCRIZIONE,@ID_SETUP_CLASSIFICA,@SIZE_FONT )  ";
                            cmd.Connection = cn;
                            cmd.CommandText = qry_ADD;
                            cmd.Prepare();
                            // GRUPPO keeps at most 10 characters, while DESCRIZIONE keeps the full
                            // text; for example, "ESORDIENTI A" is stored as GRUPPO "ESORDIENTI".
                            // Matching on reload uses DESCRIZIONE, so the shortening does not
                            // affect it.
                            if (lstElencoGruppiMonitorTmp[i].GRUPPO.Length > 10)
                            {
                                cmd.Parameters.AddWithValue("@GRUPPO", lstElencoGruppiMonitorTmp[i].GRUPPO.Substring(0, 10));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@GRUPPO", lstElencoGruppiMonitorTmp[i].GRUPPO);
                            }
                            // SP holds the value returned by clsFunction.CodSpe and passes through
                            // clsFunction.DesSpe before storage.
                            cmd.Parameters.AddWithValue("@SPECIALITA", clsFunction.DesSpe(lstElencoGruppiMonitorTmp[i].SP));
                            cmd.Parameters.AddWithValue("@GARA", lstElencoGruppiMonitorTmp[i].GARA);
                            cmd.Parameters.AddWithValue("@ORDINE", iOrdine);
                            cmd.Parameters.AddWithValue("@DATA", App.APP_TEST_DATA.ToString());
                            cmd.Parameters.AddWithValue("@MONITOR", lstElencoGruppiMonitorTmp[i].MONITOR);
                            cmd.Parameters.AddWithValue("@DESCRIZIONE", lstElencoGruppiMonitorTmp[i].GRUPPO);
                            // The template is taken from the combo at save time, not from the
                            // entries, so all rows of the monitor get the same value.
                            cmd.Parameters.AddWithValue("@ID_SETUP_CLASSIFICA", cmbTabSupport.SelectedValue.ToString());
                            cmd.Parameters.AddWithValue("@SIZE_FONT", size_font);
                            cmd.ExecuteNonQuery();
                            // The command is reused for each row, so its parameters are cleared;
                            // otherwise the next row's values would be added after the old ones
                            // and bound to the wrong marks.
                            cmd.Parameters.Clear();
                            iOrdine = iOrdine + 1;
                        }
                    }
                }

                if (App.iLingua == 4)
                {
                    System.Windows.MessageBox.Show("Salvataggio Effettuato!", "Informazione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                }
                else
                {
                    System.Windows.MessageBox.Show("Saving made!", "Information", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                }
                // Reached only when every insert succeeded.
                inModifica = true;
            }
            catch (OleDbException exOleDb)
            {
                System.Windows.MessageBox.Show(exOleDb.Message.ToString(), "Save GRUPPI", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message.ToString(), "Save GRUPPI", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            finally
            {
                // Runs on success and after the returns in both catch blocks; btnChiudi gets focus
                // only on success.
                cmd.Dispose();
                clsDB.CloseConnection(cn);
            }

            btnChiudi.Focus();
        }

        //VerificaMonitorAttivo
        /// <summary>
        /// VerificaMonitorAttivo 
        /// restituisce true se il monitor è attivo per la visualizzazione della classifica
        /// </summary>
        private bool VerificaMonitorAttivo()
        {
            // Returns true when any master entry of the selected monitor has ATTIVO 1. All entries
            // of one monitor share ATTIVO, taken from its Note, so the first entry decides. With
            // no groups loaded the master list is empty and the result is false even for an active
            // screen.
            bool bRetVal = false;
            for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
            {
                if (lstElencoGruppiMonitor[i].MONITOR == ID_MONITOR_Selezionato)
                {
                    if (lstElencoGruppiMonitor[i].ATTIVO == 1)
                    {
                        bRetVal = true;
                        break;
                    }
                }
            }
            return bRetVal;
        }


        /// <summary>
        /// listBoxItem_Selected
        /// </summary>
        private void lstbSezCItemSelected(object sender, RoutedEventArgs e)
        {
            // Handles selection of an item in lstMonitor and is ignored while InCarica is true.
            if (InCarica == false)
            {
                try
                {
                    ListBoxItem listBoxItem = e.Source as ListBoxItem;
                    var item = listBoxItem.DataContext;
                    Console.WriteLine("item selected");
                    // Without an overridden ToString, the item's text is its type's full name,
                    // with + marking a nested class, so this test is true only for ElencoMonior
                    // items. Clearing the selection lets a later click on the same monitor select
                    // it again and raise this handler.
                    if (listBoxItem.Content.ToString() == "GestgareVS.frmImpostazioniClassifiche+ElencoMonior")
                    {
                        lstMonitor.UnselectAll();
                        ID_MONITOR_Selezionato = ((ElencoMonior)item).IdMonitor;
                        StatoMonitorSelezionato = ((ElencoMonior)item).Colore.ToString();
                    }
                    // For other items, the current monitor number is kept and the panel is just
                    // refreshed.
                    VisualizzaParametriMonitor(ID_MONITOR_Selezionato);
                }
                catch (Exception err)
                {
                    System.Windows.MessageBox.Show(err.Message.ToString(), "lstbSezCItemSelected", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                }
            }
        }

        /// <summary>
        /// Double Click su dbGrid1
        /// </summary>
        private void dbGrid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click adds the selected dbGrid1 row, the same as the right arrow.
            RigaSelezionataInLista(false);
        }

        /// <summary>
        /// Marks groups as selected for the current monitor and appends them to the working list.
        /// In single mode, the dbGrid1 row's ID finds this monitor's master entry with the same ID;
        /// in all mode, every active entry of this monitor is marked.
        /// </summary>
        private void RigaSelezionataInLista(bool bTutti)
        {
            if (dbGrid1.Visibility == Visibility.Visible)
            {
                int iID = 0;
                if (bTutti == false)
                {
                    //Verifica che ci sia una riga selezionata
                    if (dbGrid1.SelectedIndex < 0)
                    {
                        if (App.iLingua == 4)
                        {
                            System.Windows.MessageBox.Show("Nessuna riga selezionata", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("No row selected", "Caution", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        }
                        return;
                    }
                    iID = ((ElencoGruppi)dbGrid1.SelectedItem).ID;
                }

                // Stays false when the monitor is inactive or has no entries, so the user is
                // warned and nothing changes.
                bool bMonAttivo = false;
                for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
                {
                    if (lstElencoGruppiMonitor[i].MONITOR == ID_MONITOR_Selezionato && lstElencoGruppiMonitor[i].ATTIVO == 1)
                    {
                        if (bTutti == false)
                        {
                            if (lstElencoGruppiMonitor[i].ID == iID)
                            {
                                lstElencoGruppiMonitor[i].SEL = 1;
                                bMonAttivo = true;
                                break;
                            }
                        }
                        else
                        {
                            lstElencoGruppiMonitor[i].SEL = 1;
                            bMonAttivo = true;
                        }
                    }
                }
                if (bMonAttivo == false)
                {
                    if (App.iLingua == 4)
                    {
                        System.Windows.MessageBox.Show("Il Monitor selezionato non è attivo per la visualizzazione della classifica.", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("The selected Monitor is not active for the ranking display.", "Caution", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    }
                    return;
                }

                //Visualizza gruppi da visualizzare
                for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
                {
                    // Entries already in the working list are skipped by ID, so new ones go to the
                    // end. For example, with IDs 0 and 2 shown, adding 1 gives the order 0, 2, 1,
                    // which Salva stores as ORDINE 1, 2, 3.
                    if (lstElencoGruppiMonitor[i].MONITOR == ID_MONITOR_Selezionato)
                    {
                        if (lstElencoGruppiMonitor[i].SEL == 1)
                        {
                            bool bTrovato = false;
                            for (int s = 0; s < lstElencoGruppiMonitorTmp.Count; s++)
                            {
                                if (lstElencoGruppiMonitorTmp[s].ID == lstElencoGruppiMonitor[i].ID)
                                {
                                    bTrovato = true;
                                    break;
                                }
                            }
                            if (bTrovato == false)
                            {
                                lstElencoGruppiMonitorTmp.Add(new ElencoGruppiMonitor
                                {
                                    ID = lstElencoGruppiMonitor[i].ID,
                                    MONITOR = lstElencoGruppiMonitor[i].MONITOR,
                                    SP = lstElencoGruppiMonitor[i].SP,
                                    GARA = lstElencoGruppiMonitor[i].GARA,
                                    GRUPPO = lstElencoGruppiMonitor[i].GRUPPO,
                                    ID_SETUP_CLASSIFICA = lstElencoGruppiMonitor[i].ID_SETUP_CLASSIFICA,
                                    SEL = 1,
                                    ATTIVO = 1
                                });
                            }
                        }
                    }
                }
                dbGrid2.ItemsSource = lstElencoGruppiMonitorTmp;
                dbGrid2.Items.Refresh();
                //Controlla se ci sono gruppi, nel caso in cui ce ne sia almeno uno rende possibile la scelta del template
                if (lstElencoGruppiMonitorTmp.Count > 0)
                {
                    cmbTabSupport.IsEnabled = true;
                    btnOK.IsEnabled = true;
                    btnOKEsci.IsEnabled = true;
                }
                else
                {
                    cmbTabSupport.SelectedValue = 1;
                    cmbTabSupport.IsEnabled = false;
                    btnOK.IsEnabled = false;
                    btnOKEsci.IsEnabled = false;
                }

            }//if (dbGrid1.Visibility == Visibility.Visible)
        }

        /// <summary>
        /// Double Click su dbGrid2
        /// </summary>
        private void dbGrid2_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click removes the selected dbGrid2 row, the same as the left arrow.
            RigaSelezionataElimina(false);
        }
        /// <summary>
        /// Clears SEL in the master list for the current monitor and rebuilds the working list
        /// without the removed entries. In single mode, the dbGrid2 row's ID picks the entry; in
        /// all mode, every entry of the monitor is cleared, active or not, and the working list
        /// ends up empty.
        /// </summary>
        private void RigaSelezionataElimina(bool bTutti)
        {
            if (dbGrid2.Visibility == Visibility.Visible)
            {
                int iID = 0;
                if (bTutti == false)
                {
                    //Verifica che ci sia una riga selezionata
                    if (dbGrid2.SelectedIndex < 0)
                    {
                        if (App.iLingua == 4)
                        {
                            System.Windows.MessageBox.Show("Nessuna riga selezionata", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("No row selected", "Caution", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        }
                        return;
                    }
                    iID = ((ElencoGruppiMonitor)dbGrid2.SelectedItem).ID;
                }



                for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
                {
                    if (lstElencoGruppiMonitor[i].MONITOR == ID_MONITOR_Selezionato)
                    {
                        if (bTutti == false)
                        {
                            if (lstElencoGruppiMonitor[i].ID == iID)
                            {
                                lstElencoGruppiMonitor[i].SEL = 0;
                                break;
                            }
                        }
                        else
                        {
                            lstElencoGruppiMonitor[i].SEL = 0;
                        }
                    }
                }
                //Elimina dalla lista l'elemento selezionato
                List<ElencoGruppiMonitor> lstElencoGruppiMonitorTmp1 = new List<ElencoGruppiMonitor>();
                // The new list copies ID, MONITOR, SP, GARA and GRUPPO of each kept entry in the
                // same order; for example, removing 2 from 0, 2, 1 leaves 0, 1.
                if (bTutti == false)
                {
                    for (int j = 0; j < lstElencoGruppiMonitorTmp.Count; j++)
                    {
                        if (lstElencoGruppiMonitorTmp[j].ID != iID)
                        {
                            lstElencoGruppiMonitorTmp1.Add(new ElencoGruppiMonitor
                            {
                                ID = lstElencoGruppiMonitorTmp[j].ID,
                                MONITOR = lstElencoGruppiMonitorTmp[j].MONITOR,
                                SP = lstElencoGruppiMonitorTmp[j].SP,
                                GARA = lstElencoGruppiMonitorTmp[j].GARA,
                                GRUPPO = lstElencoGruppiMonitorTmp[j].GRUPPO,
                                SEL = 1,
                                ATTIVO = 1
                            });
                        }
                    }
                }
                // The old list is cleared before the field points to the new one, and dbGrid2 is
                // rebound so it shows the new list object.
                lstElencoGruppiMonitorTmp.Clear();
                lstElencoGruppiMonitorTmp = lstElencoGruppiMonitorTmp1;
                dbGrid2.ItemsSource = lstElencoGruppiMonitorTmp;
                dbGrid2.Items.Refresh();
            }
        }


        //cmbTabSupport_KeyDown
        private void cmbTabSupport_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Key.Next and Key.PageDown share one value, as do Key.Prior and Key.PageUp, so
            // Key.ToString can give either name and both are compared. Each listed key moves focus
            // to btnOK.
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Tab" || e.Key.ToString() == "Return")
            {
                btnOK.Focus();
            }
            else if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            {
                btnOK.Focus();
            }
        }

        /// <summary>
        /// cmbTabSupport_GotFocus
        /// La Casella è a fuoco
        /// </summary>
        private void cmbTabSupport_GotFocus(object sender, RoutedEventArgs e)
        {
            // Highlights the combo while it has focus; cmbTabSupport_LostFocus restores white.
            cmbTabSupport.Background = System.Windows.Media.Brushes.Yellow;
        }

        /// <summary>
        /// cmbTabSupport_LostFocus
        /// La Casella ha perso il fuoco
        /// </summary>
        private void cmbTabSupport_LostFocus(object sender, RoutedEventArgs e)
        {
            cmbTabSupport.Background = System.Windows.Media.Brushes.White;
        }

        /// <summary>
        /// Choosing to show all groups marks every group of an active monitor as selected, disables
        /// both grids and hides the note.
        /// </summary>
        private void rbVisGruppiSI_Checked(object sender, RoutedEventArgs e)
        {
            if (InCarica == false)
            {
                if (VerificaMonitorAttivo() == false)
                {
                    if (App.iLingua == 4)
                    {
                        System.Windows.MessageBox.Show("Il Monitor selezionato non è attivo per la visualizzazione della classifica.", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("The selected Monitor is not active for the ranking display.", "Caution", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    }
                    // InCarica is raised around the reset so that rbVisGruppiNO_Checked skips its
                    // body; the grids stay as they were.
                    InCarica = true;//Segnala che sta caricando
                    rbVisGruppiNO.IsChecked = true;
                    InCarica = false;
                    return;
                }
                SelezionaTuttiGruppi();
                dbGrid1.IsEnabled = false;
                dbGrid2.IsEnabled = false;
                lblTitoloGruppoNote.Visibility = Visibility.Hidden;

            }
        }

        /// <summary>
        /// Re-enables the grids and shows the note, but does not unselect the groups chosen by the
        /// SI option.
        /// </summary>
        private void rbVisGruppiNO_Checked(object sender, RoutedEventArgs e)
        {
            if (InCarica == false)
            {
                dbGrid1.IsEnabled = true;
                dbGrid2.IsEnabled = true;
                lblTitoloGruppoNote.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Marks every active group of the current monitor, then rebuilds the working list from
        /// scratch in master-list order, which is query order. For example, a list shown as 2, 0
        /// becomes 0, 1, 2, 3 for four groups, and the previous custom order is lost.
        /// </summary>
        private void SelezionaTuttiGruppi()
        {
            //Imposta tutti gruppi del monitor come selezionati
            for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
            {
                if (lstElencoGruppiMonitor[i].MONITOR == ID_MONITOR_Selezionato && lstElencoGruppiMonitor[i].ATTIVO == 1)
                {
                    lstElencoGruppiMonitor[i].SEL = 1;
                }
            }


            //Inizializza lista Gruppi da Monitor
            lstElencoGruppiMonitorTmp.Clear();
            // dbGrid2 is bound here and again after the loop; Items.Refresh at the end makes it
            // show the filled list.
            dbGrid2.ItemsSource = lstElencoGruppiMonitorTmp;
            //Visualizza gruppi da visualizzare
            for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
            {
                if (lstElencoGruppiMonitor[i].MONITOR == ID_MONITOR_Selezionato)
                {
                    if (lstElencoGruppiMonitor[i].SEL == 1)
                    {
                        lstElencoGruppiMonitorTmp.Add(new ElencoGruppiMonitor
                        {
                            ID = lstElencoGruppiMonitor[i].ID,
                            MONITOR = lstElencoGruppiMonitor[i].MONITOR,
                            SP = lstElencoGruppiMonitor[i].SP,
                            GARA = lstElencoGruppiMonitor[i].GARA,
                            GRUPPO = lstElencoGruppiMonitor[i].GRUPPO,
                            ID_SETUP_CLASSIFICA = lstElencoGruppiMonitor[i].ID_SETUP_CLASSIFICA,
                            SEL = 1,
                            ATTIVO = 1

                        });
                    }
                }
            }
            dbGrid2.ItemsSource = lstElencoGruppiMonitorTmp;
            dbGrid2.Items.Refresh();

        }

        /// <summary>
        /// Copies the chosen template into every active master entry of the current monitor, using
        /// 1 when the combo text is empty. The working list is not touched, and Salva reads the
        /// combo directly. When no active entry matches, only the warning is shown.
        /// </summary>
        private void cmbTabSupport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (InCarica == false)
            {
                bool bMonAttivo = false;
                for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
                {
                    if (lstElencoGruppiMonitor[i].MONITOR == ID_MONITOR_Selezionato && lstElencoGruppiMonitor[i].ATTIVO == 1)
                    {
                        lstElencoGruppiMonitor[i].ID_SETUP_CLASSIFICA = Convert.ToInt32(string.IsNullOrEmpty(cmbTabSupport.Text.ToString()) ? "1" : cmbTabSupport.SelectedValue.ToString());
                        bMonAttivo = true;
                    }
                }
                if (bMonAttivo == false)
                {
                    if (App.iLingua == 4)
                    {
                        System.Windows.MessageBox.Show("Il Monitor selezionato non è attivo per la visualizzazione della classifica.", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("The selected Monitor is not active for the ranking display.", "Caution", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    }
                }
            }
        }
        #endregion
    }
}
