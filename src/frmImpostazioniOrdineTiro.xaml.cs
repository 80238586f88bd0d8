/*
 * Lets the user choose, per monitor and for the date in App.APP_TEST_DATA_QUERY, how the
 * shooting-order display looks: which field number each column shows, the column count, the
 * scrolling mode, the font size and the grid setup type, all stored as rows of ORDINE_TIRO. On
 * load it fills the setup-type combo and builds a green or red entry for each configured screen,
 * paired with a default settings entry. It also lists the day's distinct CAMPO values from
 * BATTERIE, purges ORDINE_TIRO rows of other dates and overlays the stored rows onto the defaults.
 * Clicking a monitor copies its entry into the editors. The save buttons run ControllaCampi and
 * then Salva, which replaces that monitor's row. InCarica, true until the first render finishes,
 * keeps the list and radio handlers idle during loading, and the dialog result reports whether any
 * save succeeded.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Input;
using System.Data;
using System.Data.OleDb;
using System;

namespace GestgareVS
{
    public partial class frmImpostazioniOrdineTiro : Window
    {
        /// <summary>
        /// inModifica becomes true after a successful Salva and is handed back as the DialogResult.
        /// InCarica is set while the window or the combo is being loaded; the list and column radio
        /// handlers return early while it is true, and VisualizzaParametriMonitor then skips its
        /// inactive-monitor warning.
        /// </summary>
        bool inModifica = false, InCarica = true;

        /// <summary>
        /// 1-based number of the monitor being edited; it matches IdMonitor and MONITOR, and Salva
        /// uses it both to choose the rows to delete and to find the entry to insert.
        /// </summary>
        int ID_MONITOR_Selezionato;
        /// <summary>
        /// Receives the Colore string of the clicked monitor.
        /// </summary>
        string StatoMonitorSelezionato = "";
        /// <summary>
        /// Unset bytes default to 0, so green is A=255, R=0, G=255, B=0, which Color.ToString
        /// renders as #FF00FF00; it marks monitors whose ALERT is 2.
        /// </summary>
        byte colorR_Verde, colorB_Verde, colorG_Verde = 255, colorA_Verde = 255;
        /// <summary>
        /// Likewise red is A=255, R=255, G=0, B=0 (#FFFF0000), used for every monitor whose ALERT
        /// is not 2.
        /// </summary>
        byte colorG_Rosso, colorB_Rosso, colorA_Rosso = 255, colorR_Rosso = 255;

        List<ElencoMonior> lstElencoMonior = new List<ElencoMonior>();
        /// <summary>
        /// One row of the monitor list box: IdMonitor and Numero both hold the 1-based screen
        /// index, Colore the legend colour string, and Note either "Attivato" or "Disattivato", a
        /// text that LoadTableElencoMonitor compares to set ATTIVO.
        /// </summary>
        private class ElencoMonior
        {
            public int IdMonitor { get; set; }
            public int Numero { get; set; }

            public string Colore { get; set; }

            public string Note { get; set; }
        }

        List<ElencoCampi> lstElencoCampi = new List<ElencoCampi>();
        /// <summary>
        /// One row of the fields grid: the first eight distinct CAMPO values fill CAMPO1 and later
        /// ones wrap into CAMPO2. CAMPO2 stays "" where nothing wrapped in, and ControllaCampi
        /// never matches that because it ignores blank boxes.
        /// </summary>
        public class ElencoCampi
        {
            public string CAMPO1 { get; set; }
            public string CAMPO2 { get; set; }
        }

        List<ElencoGruppiMonitor> lstElencoGruppiMonitor = new List<ElencoGruppiMonitor>();
        /// <summary>
        /// In-memory copy of one ORDINE_TIRO row per monitor, in the same order as lstElencoMonior.
        /// Entries start with defaults from LoadTableElencoMonitor and are overwritten by
        /// CaricaParametriMonitorDB; the editors read from them, while Salva writes the editors'
        /// values, not the entry, back to the table.
        /// </summary>
        public class ElencoGruppiMonitor
        {
            /// <summary>
            /// Set to -1 on creation and not changed by the code shown.
            /// </summary>
            public int ID { get; set; }
            public int ID_SETUP_ORDINE_TIRO { get; set; }
            /// <summary>
            /// 1-based monitor number, matched against table rows and against the selected monitor.
            /// </summary>
            public int MONITOR { get; set; }
            /// <summary>
            /// 1 when the screen's ALERT is 2; entries holding 0 are passed over by every lookup,
            /// load and save.
            /// </summary>
            public int ATTIVO { get; set; }
            /// <summary>
            /// Becomes 1 when a stored row is loaded or the monitor is opened for editing, and
            /// nothing resets it to 0; displaying and saving both require it.
            /// </summary>
            public int SEL { get; set; }
            /// <summary>
            /// Column count: 2 and 3 map to their radios, any other value is shown as 4.
            /// </summary>
            public int BATVISMON { get; set; }
            /// <summary>
            /// BATC1 to BATC4 hold the field number typed for each column, 0 meaning blank; BATC5
            /// to BATC9 are always saved as 0.
            /// </summary>
            public int BATC1 { get; set; }
            public int BATC2 { get; set; }
            public int BATC3 { get; set; }
            public int BATC4 { get; set; }
            public int BATC5 { get; set; }
            public int BATC6 { get; set; }
            public int BATC7 { get; set; }
            public int BATC8 { get; set; }
            public int BATC9 { get; set; }
            /// <summary>
            /// Scrolling choice: 1 and 2 map to their radios, any other value is shown as 3.
            /// </summary>
            public int BATVID { get; set; }
            /// <summary>
            /// P, M or anything else, which the editor shows as G; null until a stored row is
            /// loaded.
            /// </summary>
            public string SIZE_FONT { get; set; }
        }

        public frmImpostazioniOrdineTiro()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the loading steps in a fixed order: the combo must be filled before
        /// LoadTableElencoMonitor reads its value, and lstElencoGruppiMonitor must exist before
        /// CaricaParametriMonitorDB overlays the stored rows onto it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InCarica = true;
            SettaLingua();
            cmbTabSupport_Loaded();
            LoadTableElencoMonitor();
            LoadTableCampi();
            // Purges rows of every other date before the stored settings are read;
            // CaricaParametriMonitorDB filters by the same date, so the purge only changes what
            // stays in the table.
            clsDB.DeleteRecord(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD, "DELETE * FROM ORDINE_TIRO where Format(DATA_BATTERIE,'yyyyMMdd')<>'" + App.APP_TEST_DATA_QUERY.ToString() + "'");
            CaricaParametriMonitorDB();
        }

        /// <summary>
        /// ContentRendered follows Loaded, so the lists built there are complete when the grid is
        /// bound and the first monitor is shown.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            dbGrid1.ItemsSource = lstElencoCampi;
            dbGrid1.Items.Refresh();

            // Starts on the first monitor; the screen list needs at least one entry, since index 0
            // is read. ID 1 matches that entry's IdMonitor (index 0 + 1).
            lstMonitor.SelectedItem = lstElencoMonior[0];
            ID_MONITOR_Selezionato = 1;

            // With InCarica still true, an inactive first monitor shows no warning, only cleared
            // editors and disabled save buttons.
            VisualizzaParametriMonitor(ID_MONITOR_Selezionato);
            // Applies the column visibility for the radio checked by the previous call, because
            // the Checked handlers return while InCarica is true.
            SettaColVis();
            // From here on, list clicks and column radio changes are handled.
            InCarica = false;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Whatever route closes the window, the caller receives true only if a save succeeded.
            DialogResult = inModifica;
        }

        /// <summary>
        /// Fills the setup-type combo from TAB_CONFIGURAZIONE_ORDINE_TIRO, showing TIPOLOGIA and
        /// using ID as the value, and pre-selects ID 1. It runs at load and again after the setup
        /// dialog returns.
        /// </summary>
        private void cmbTabSupport_Loaded()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            DataSet ds = new DataSet();
            OleDbConnection ConnS = new OleDbConnection();
            ConnS = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            try
            {
                string strSql = " SELECT T1.ID as ID,T1.DESCRIZIONE AS TIPOLOGIA " +
                                " FROM TAB_CONFIGURAZIONE_ORDINE_TIRO T1 " +
                                " ORDER BY T1.ID";
                OleDbDataAdapter dbad = new OleDbDataAdapter(strSql, ConnS);
                dbad.Fill(ds, "t");
                cmbTabSupport.ItemsSource = ds.Tables["t"].DefaultView;
                // Column.ToString returns the column name, so the display path is TIPOLOGIA and
                // the value path is ID.
                cmbTabSupport.DisplayMemberPath = ds.Tables["t"].Columns["TIPOLOGIA"].ToString();
                cmbTabSupport.SelectedValuePath = ds.Tables["t"].Columns["ID"].ToString();
                // LoadTableElencoMonitor and btnSetupColori_Click read the selection made here;
                // btnSetupColori_Click then puts its own value back.
                if (ds.Tables.Count > 0)
                { cmbTabSupport.SelectedValue = 1; }
                else
                { cmbTabSupport.SelectedValue = 0; }
                dbad.Dispose();
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(ex.Message.ToString(), "Load Table DB TAB_CONFIGURAZIONE_ORDINE_TIRO ", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                // The connection is closed on success and on failure; the bound DataView lives in
                // the DataSet and stays usable without it.
                clsDB.CloseConnection(ConnS);
            }
        }

        #region Comandi annullo, aggiorna e salva
        /// <summary>
        /// Carica l'elenco dei monitor
        /// </summary>
        private void LoadTableElencoMonitor()
        {
            // Builds one monitor entry per screen of clsINI.lstListaScreen plus a matching default
            // settings entry. For example, ALERT values [2, 0, 2] give green monitors 1 and 3 with
            // ATTIVO 1 and red monitor 2 with ATTIVO 0, all with 2 columns, no fields and
            // scrolling 1.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // Overwritten on every pass of the loop below.
                System.Windows.Media.Color newColor = Color.FromArgb(colorA_Verde, colorR_Verde, colorG_Verde, colorB_Verde); ;

                // Only the monitor list is cleared; lstElencoGruppiMonitor is only appended to, so
                // a second call would add a second entry for each monitor.
                lstElencoMonior.Clear();
                for (int i = 0; i < clsINI.lstListaScreen.Count; i++)
                {
                    if (clsINI.lstListaScreen[i].ALERT == 2)
                    {
                        newColor = Color.FromArgb(colorA_Verde, colorR_Verde, colorG_Verde, colorB_Verde);
                        lstElencoMonior.Add(new ElencoMonior { IdMonitor = i + 1, Numero = i + 1, Colore = newColor.ToString(), Note = "Attivato" });
                    }
                    else
                    {
                        newColor = Color.FromArgb(colorA_Rosso, colorR_Rosso, colorG_Rosso, colorB_Rosso);
                        lstElencoMonior.Add(new ElencoMonior { IdMonitor = i + 1, Numero = i + 1, Colore = newColor.ToString(), Note = "Disattivato" });
                    }
                }

                for (int i = 0; i < lstElencoMonior.Count; i++)
                {
                    int Att = 0;
                    // ATTIVO is derived from the Note text, so that text and this comparison must
                    // stay in step.
                    if (lstElencoMonior[i].Note == "Attivato") { Att = 1; }
                    // Defaults for a monitor with no stored row: the setup type from the combo (1
                    // when its text is empty), column count 2, every field 0, scrolling 1 and no
                    // font.
                    lstElencoGruppiMonitor.Add(new ElencoGruppiMonitor
                    {
                        ID = -1,
                        ID_SETUP_ORDINE_TIRO = Convert.ToInt32(string.IsNullOrEmpty(cmbTabSupport.Text.ToString()) ? "1" : cmbTabSupport.SelectedValue.ToString()),
                        SEL = 0,
                        MONITOR = lstElencoMonior[i].Numero,
                        ATTIVO = Att,
                        BATVISMON = 2,
                        BATC1 = 0,
                        BATC2 = 0,
                        BATC3 = 0,
                        BATC4 = 0,
                        BATC5 = 0,
                        BATC6 = 0,
                        BATC7 = 0,
                        BATC8 = 0,
                        BATC9 = 0,
                        BATVID = 1
                    });
                }

                // Rebinding and Refresh make the list box show the rebuilt entries.
                lstMonitor.ItemsSource = lstElencoMonior;
                lstMonitor.Items.Refresh();
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(ex.Message.ToString(), "Load Elenco Monitor", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        ///  restituisce l'elenco campi disponibili per gare
        /// </summary>
        private void LoadTableCampi()
        {
            // Reads the distinct CAMPO values of BATTERIE rows whose DATA, formatted as yyyyMMdd,
            // equals App.APP_TEST_DATA_QUERY, using the gare database opened with an empty
            // password; ControllaCampi accepts only these values.
            Mouse.OverrideCursor = Cursors.Wait;
            OleDbConnection ConnA = new OleDbConnection();
            ConnA = clsDB.GetConnection(App.PATH_GEST_GARE_COMPLETE, "");
            OleDbCommand cmd = new OleDbCommand();
            // j1 counts the values read; r is the next row whose CAMPO2 will receive a value.
            int r = 0, j1 = 0;
            try
            {
                // The ? placeholder is positional in OleDb, so the single parameter added below
                // fills it whatever its name; formatting the date to yyyyMMdd leaves the time of
                // day out of the comparison.
                string strSql = "select DISTINCT CAMPO from " + " BATTERIE " + " where Format(DATA,'yyyyMMdd')=?" + " order by CAMPO";
                cmd.Connection = ConnA;
                cmd.CommandText = strSql;
                cmd.Parameters.AddWithValue("@DATA", App.APP_TEST_DATA_QUERY.ToString());
                OleDbDataReader reader = cmd.ExecuteReader();
                // Distinct fields fill column one for the first 8 and then wrap into column two.
                // For example, 11 fields give 8 rows, where rows 0 to 2 hold fields 9 to 11 in
                // CAMPO2. Past 16 fields a new row is added each time column two is full.
                while (reader.Read())
                {
                    if (reader.HasRows)
                    {
                        if (j1 < 8 || r >= lstElencoCampi.Count)
                        {
                            lstElencoCampi.Add(new ElencoCampi { CAMPO1 = reader[0].ToString(), CAMPO2 = "" });
                        }
                        else
                        {
                            lstElencoCampi[r].CAMPO2 = reader[0].ToString();
                            r++;
                        }
                        j1++;
                    }
                }
                // lstElencoCampi is not cleared first, so every call appends to it.
                reader.Close();
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(ex.Message.ToString(), "Load Table DB BATTERIE", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                clsDB.CloseConnection(ConnA);
            }
        }

        /// <summary>
        /// Overlays the stored ORDINE_TIRO rows of the current date onto the default entries: each
        /// row updates the first active entry with the same MONITOR and sets its SEL to 1. Rows for
        /// inactive monitors, or for numbers that have no entry, are ignored, and entries with no
        /// row keep their current values. btnOK_Click calls it again after a save to reload what
        /// was written.
        /// </summary>
        private void CaricaParametriMonitorDB()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            OleDbConnection ConnA = new OleDbConnection();
            ConnA = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand cmd = new OleDbCommand();
            try
            {
                string strSql = "select * FROM ORDINE_TIRO where " + " Format(DATA_BATTERIE,'yyyyMMdd')=?" + " order by MONITOR";
                cmd.Connection = ConnA;
                cmd.CommandText = strSql;
                cmd.Parameters.AddWithValue("@DATA_BATTERIE", App.APP_TEST_DATA_QUERY.ToString());
                OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (reader.HasRows)
                    {
                        for (int j1 = 0; j1 < lstElencoGruppiMonitor.Count; j1++)
                        {
                            // For example, a row with MONITOR 2 is skipped when screen 2 is
                            // inactive, because that entry's ATTIVO is 0.
                            if (lstElencoGruppiMonitor[j1].MONITOR == Convert.ToInt32(reader["MONITOR"].ToString()) && lstElencoGruppiMonitor[j1].ATTIVO == 1)
                            {
                                lstElencoGruppiMonitor[j1].SEL = 1;
                                // A null column reads as "" and falls back to the defaults
                                // LoadTableElencoMonitor uses: setup 1, column count 2, fields 0,
                                // scrolling 1. Convert.ToInt32 throws on non-numeric text, which
                                // ends the whole load in the catch below.
                                lstElencoGruppiMonitor[j1].ID_SETUP_ORDINE_TIRO = Convert.ToInt32(string.IsNullOrEmpty(reader["ID_SETUP_ORDINE_TIRO"].ToString()) ? "1" : reader["ID_SETUP_ORDINE_TIRO"].ToString());
                                lstElencoGruppiMonitor[j1].BATVISMON = Convert.ToInt32(string.IsNullOrEmpty(reader["BATVISMON"].ToString()) ? "2" : reader["BATVISMON"].ToString());
                                lstElencoGruppiMonitor[j1].BATC1 = Convert.ToInt32(string.IsNullOrEmpty(reader["BATC1"].ToString()) ? "0" : reader["BATC1"].ToString());
                                lstElencoGruppiMonitor[j1].BATC2 = Convert.ToInt32(string.IsNullOrEmpty(reader["BATC2"].ToString()) ? "0" : reader["BATC2"].ToString());
                                lstElencoGruppiMonitor[j1].BATC3 = Convert.ToInt32(string.IsNullOrEmpty(reader["BATC3"].ToString()) ? "0" : reader["BATC3"].ToString());
                                lstElencoGruppiMonitor[j1].BATC4 = Convert.ToInt32(string.IsNullOrEmpty(reader["BATC4"].ToString()) ? "0" : reader["BATC4"].ToString());
                                lstElencoGruppiMonitor[j1].BATC5 = Convert.ToInt32(string.IsNullOrEmpty(reader["BATC5"].ToString()) ? "0" : reader["BATC5"].ToString());
                                lstElencoGruppiMonitor[j1].BATC6 = Convert.ToInt32(string.IsNullOrEmpty(reader["BATC6"].ToString()) ? "0" : reader["BATC6"].ToString());
                                lstElencoGruppiMonitor[j1].BATC7 = Convert.ToInt32(string.IsNullOrEmpty(reader["BATC7"].ToString()) ? "0" : reader["BATC7"].ToString());
                                lstElencoGruppiMonitor[j1].BATC8 = Convert.ToInt32(string.IsNullOrEmpty(reader["BATC8"].ToString()) ? "0" : reader["BATC8"].ToString());
                                lstElencoGruppiMonitor[j1].BATC9 = Convert.ToInt32(string.IsNullOrEmpty(reader["BATC9"].ToString()) ? "0" : reader["BATC9"].ToString());
                                lstElencoGruppiMonitor[j1].BATVID = Convert.ToInt32(string.IsNullOrEmpty(reader["BATVID"].ToString()) ? "1" : reader["BATVID"].ToString());
                                // SIZE_FONT is copied as text with no default; a null column gives
                                // "", which the editor later shows as G.
                                lstElencoGruppiMonitor[j1].SIZE_FONT = reader["SIZE_FONT"].ToString();
                                // Each monitor has one entry, so the search stops at the first
                                // match.
                                break;
                            }
                        }
                    }
                }
                reader.Close();
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(ex.Message.ToString(), "CaricaParametriMonitorDB", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                clsDB.CloseConnection(ConnA);
            }
        }
        /// <summary>
        /// Visualizza i parametri gruppo del monitor selezionato
        /// </summary>
        /// <param name="Monitor"></param>
        private void VisualizzaParametriMonitor(int Monitor)
        {
            // Resets the editors and marks the selected monitor's entry SEL when that monitor is
            // active. It then copies the entry into the text boxes and radios and enables saving.
            // For an inactive monitor the editors stay cleared and saving is disabled.
            Mouse.OverrideCursor = Cursors.Wait;
            // An App.iLingua of 4 selects the Italian text and any other value English, as
            // everywhere in this window.
            if (App.iLingua == 4)
            { lblTitoloImpostazioni.Text = " Impostazioni Parametri Monitor " + Monitor; }
            else
            { lblTitoloImpostazioni.Text = " Settings Monitor Parameters " + Monitor; }
            txtC1.Text = ""; txtC2.Text = ""; txtC3.Text = ""; txtC4.Text = "";
            // Checking the 2-column radio raises rbCampoi2_Checked, which updates the column
            // visibility unless InCarica is set.
            rbCampoi2.IsChecked = true;

            bool statoselezionato = false;
            bool monitorsel = false;
            try
            {
                // This loop matches on ID_MONITOR_Selezionato and the next one on the Monitor
                // argument; every caller passes ID_MONITOR_Selezionato, so both name the same
                // monitor. Setting SEL here lets a monitor with no stored row show its defaults
                // and be saved.
                for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
                {
                    if (lstElencoGruppiMonitor[i].MONITOR == ID_MONITOR_Selezionato && lstElencoGruppiMonitor[i].ATTIVO == 1)
                    {
                        lstElencoGruppiMonitor[i].SEL = 1;
                        monitorsel = true;
                        break;
                    }
                }

                // During loading no warning is shown. An inactive monitor just leaves the cleared
                // editors and the disabled buttons below. After loading, the buttons are disabled
                // here before the warning, so nothing can be saved for that monitor.
                if (monitorsel == false && InCarica == false)
                {
                    cmbTabSupport.SelectedValue = 1;
                    cmbTabSupport.IsEnabled = false;
                    btnOK.IsEnabled = false;
                    btnOKEsci.IsEnabled = false;
                    Mouse.OverrideCursor = null;
                    if (App.iLingua == 4)
                    { MessageBox.Show("Il Monitor selezionato non è attivo per la visualizzazione dell'ordine di tiro.", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Warning); }
                    else
                    { MessageBox.Show("The selected Monitor is not active for the display of the firing order.", "Caution", MessageBoxButton.OK, MessageBoxImage.Warning); }
                    // Returning here leaves the blank boxes and the 2-column choice set at the
                    // top.
                    return;
                }

                for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
                {
                    if (lstElencoGruppiMonitor[i].MONITOR == Monitor && lstElencoGruppiMonitor[i].SEL == 1 && lstElencoGruppiMonitor[i].ATTIVO == 1)
                    {
                        // A stored 0 leaves its box blank, matching the on-screen note that 0 or
                        // blank means the column is not shown.
                        if (lstElencoGruppiMonitor[i].BATC1 > 0)
                        { txtC1.Text = lstElencoGruppiMonitor[i].BATC1.ToString(); }
                        if (lstElencoGruppiMonitor[i].BATC2 > 0)
                        { txtC2.Text = lstElencoGruppiMonitor[i].BATC2.ToString(); }
                        if (lstElencoGruppiMonitor[i].BATC3 > 0)
                        { txtC3.Text = lstElencoGruppiMonitor[i].BATC3.ToString(); }
                        if (lstElencoGruppiMonitor[i].BATC4 > 0)
                        { txtC4.Text = lstElencoGruppiMonitor[i].BATC4.ToString(); }
                        // Any value other than 2 or 3 checks the 4-column radio.
                        if (lstElencoGruppiMonitor[i].BATVISMON == 2)
                        { rbCampoi2.IsChecked = true; }
                        else if (lstElencoGruppiMonitor[i].BATVISMON == 3)
                        { rbCampoi3.IsChecked = true; }
                        else { rbCampoi4.IsChecked = true; }
                        // Called directly because the radio handlers return while InCarica is true
                        // during the first display.
                        SettaColVis();
                        if (lstElencoGruppiMonitor[i].BATVID == 1)
                        { rbBatScorrimento1.IsChecked = true; }
                        else if (lstElencoGruppiMonitor[i].BATVID == 2)
                        { rbBatScorrimento2.IsChecked = true; }
                        else { rbBatScorrimento3.IsChecked = true; }

                        // A null or any value other than P or M, such as the unset default, checks
                        // the G radio.
                        if (lstElencoGruppiMonitor[i].SIZE_FONT == "P")
                        { rbGrandezzaFontP.IsChecked = true; }
                        else if (lstElencoGruppiMonitor[i].SIZE_FONT == "M")
                        { rbGrandezzaFontM.IsChecked = true; }
                        else { rbGrandezzaFontG.IsChecked = true; }
                        // Restores the setup type saved for this monitor, replacing the combo's
                        // current choice.
                        cmbTabSupport.SelectedValue = lstElencoGruppiMonitor[i].ID_SETUP_ORDINE_TIRO;

                        statoselezionato = true;
                    }
                }

                // Saving is allowed only when an active, selected entry was found; otherwise the
                // combo falls back to 1 and both save buttons are disabled.
                if (statoselezionato)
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
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(ex.Message.ToString(), "VisualizzaParametriMonitor", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Saves after validation, then reloads the table rows so the entries reflect what was
            // just written; the window stays open.
            if (ControllaCampi() == true)
            {
                Salva();
                CaricaParametriMonitorDB();
            }
        }

        private void btnOKEsci_Click(object sender, RoutedEventArgs e)
        {
            // Works like btnOK_Click but closes afterwards, and the Closing handler returns
            // inModifica. Salva returns no status, so the window closes even when saving showed an
            // error message.
            if (ControllaCampi() == true)
            {
                Salva();
                this.Close();
            }
        }

        private void btnChiudi_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it, which also runs Window_Closing.
            DialogResult = inModifica;
        }

        private void btnSetupColori_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current setup type to the setup dialog, or 1 when the combo shows no
            // text.
            int idSettaggio = Convert.ToInt32(string.IsNullOrEmpty(cmbTabSupport.Text.ToString()) ? "1" : cmbTabSupport.SelectedValue.ToString());
            frmSetupOrdineTiro winConfig = new frmSetupOrdineTiro(idSettaggio);
            // ShowDialog returns a nullable bool, so both true and null cause the types to be
            // reloaded.
            if (winConfig.ShowDialog() != false)
            {
                // cmbTabSupport_Loaded selects ID 1, so the previous choice is put back
                // afterwards; InCarica is raised around the reload and lowered again.
                InCarica = true;
                cmbTabSupport_Loaded();
                cmbTabSupport.SelectedValue = idSettaggio;
                InCarica = false;
            }
        }

        /// <summary>
        /// Sets every caption in Italian when App.iLingua is 4 and in English otherwise.
        /// Window_Loaded calls it first, and VisualizzaParametriMonitor later rewrites
        /// lblTitoloImpostazioni with the actual monitor number.
        /// </summary>
        private void SettaLingua()
        {
            if (App.iLingua == 4)
            {
                this.Title = "Impostazione Visualizzazione Ordine Tiro";
                lblTitoloInfo.Text = "   Pannello di Configurazione ORDINE TIRO";
                txtAttenzione.Text = "ATTENZIONE:";
                txtAttenzioneInfo.Text = "Cliccare sul Monitor Verde desiderato per impostare i vari parametri di visualizzazione  ";
                lblTitoloInfoBox.Text = "Legenda Monitor";
                lblTitoloInfoBoxVerde.Text = "Selezionato";
                lblTitoloInfoBoxRosso.Text = "Escluso";

                lblTitoloElencoMonitor.Text = "   Elenco Monitor";
                lblTitoloImpostazioni.Text = " Impostazioni Parametri Monitor 1";
                lblTitoloGruppo1.Text = "Gruppi Disponibili";
                lblFiltraColonna.Content = "Visualizzazione a:";
                rbCampoi2.Content = "2 colonne";
                rbCampoi3.Content = "3 colonne";
                rbCampoi4.Content = "4 colonne";
                lblNote1.Content = "NOTE: Immettere numero campo da visualizzare";
                lblNote2.Content = "in sequenza per ciascuna colonna ";
                lblNote3.Content = "[0 o Vuoto= NON VISUALIZZARE]";
                lblSeq1.Content = "Sequenza";
                lblScorrimentoVideata.Content = "Batteria Scorrimento Videata:";

                lblFiltraNome.Content = "Tipologia Setup Impostazioni";
                txtSetupColori.Text = "Gestione Impostazioni e Colori Griglia";

                lblTitleGrandezzaFont.Content = "Grandezza Font:";
                rbGrandezzaFontP.Content = "Piccolo";
                rbGrandezzaFontM.Content = "Medio";
                rbGrandezzaFontG.Content = "Grande";

                btnOK.Content = "Salva";
                btnOKEsci.Content = "Salva/Esci";
                btnChiudi.Content = "Chiudi";
            }
            else
            {
                this.Title = "Shooting Order Display Setting";
                lblTitoloInfo.Text = "   SHOOTING ORDER CONFIGURATION PANEL";
                txtAttenzione.Text = "CAUTION:";
                txtAttenzioneInfo.Text = "Click on the desired Green Monitor to set the various display parameters                 ";
                lblTitoloInfoBox.Text = "Monitor Legend";
                lblTitoloInfoBoxVerde.Text = "Selected";
                lblTitoloInfoBoxRosso.Text = "Excluding";

                lblTitoloElencoMonitor.Text = "   Monitor List";
                lblTitoloImpostazioni.Text = " Settings Monitor Parameters 1";
                lblTitoloGruppo1.Text = "Available Groups";
                lblFiltraColonna.Content = "Display a:";
                rbCampoi2.Content = "2 columns";
                rbCampoi3.Content = "3 columns";
                rbCampoi4.Content = "4 columns";
                lblNote1.Content = "NOTES: Enter the field number to be displayed";
                lblNote2.Content = "in sequence for each column ";
                lblNote3.Content = "[0 or Blank = DO NOT DISPLAY]";
                lblSeq1.Content = "Sequence";
                lblScorrimentoVideata.Content = "Screen Scroll Battery:";

                lblFiltraNome.Content = "Setup Type Settings";
                txtSetupColori.Text = "Grid Settings and Colors Management";

                lblTitleGrandezzaFont.Content = "Font Size:";
                rbGrandezzaFontP.Content = "Small";
                rbGrandezzaFontM.Content = "Middle";
                rbGrandezzaFontG.Content = "Great";

                btnOK.Content = "Save";
                btnOKEsci.Content = "Save/Exit";
                btnChiudi.Content = "Close";
            }
        }

        #endregion

        /// <summary>
        /// Replaces the selected monitor's ORDINE_TIRO row for the current date with the values in
        /// the editors. The entry in lstElencoGruppiMonitor only decides whether a row is written;
        /// the values themselves come from the controls.
        /// </summary>
        private void Salva()
        {
            string strSql = "";
            OleDbConnection ConnA = new OleDbConnection();
            ConnA = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand cmd = new OleDbCommand();
            DateTime RecordOra = DateTime.Now;
            // Defaults when no radio of a group is checked: 2 columns and scrolling 1. The font
            // becomes G unless P or M is checked, so "M" here is only a starting value.
            int selCampi = 2;
            int selBatScorrimento = 1;
            string selGranFont = "M";
            if (rbCampoi3.IsChecked == true)
            { selCampi = 3; }
            else if (rbCampoi4.IsChecked == true)
            { selCampi = 4; }

            if (rbBatScorrimento2.IsChecked == true)
            { selBatScorrimento = 2; }
            else if (rbBatScorrimento3.IsChecked == true)
            { selBatScorrimento = 3; }

            if (rbGrandezzaFontP.IsChecked == true)
            { selGranFont = "P"; }
            else if (rbGrandezzaFontM.IsChecked == true)
            { selGranFont = "M"; }
            else { selGranFont = "G"; }

            try
            {
                // The delete runs before any insert, and the text boxes are converted later inside
                // the loop, so an 11-digit number throws there after the old row is already gone,
                // and nothing is inserted.
                clsDB.DeleteRecord(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD, "DELETE * FROM ORDINE_TIRO where MONITOR=" + ID_MONITOR_Selezionato + " and " + " Format(DATA_BATTERIE,'yyyyMMdd')='" + App.APP_TEST_DATA_QUERY.ToString() + "'");
                // At most one entry matches, since each monitor has one, so at most one row is
                // inserted; with no match the call only deletes.
                for (int i = 0; i < lstElencoGruppiMonitor.Count; i++)
                {
                    if (lstElencoGruppiMonitor[i].SEL == 1 && lstElencoGruppiMonitor[i].ATTIVO == 1 && lstElencoGruppiMonitor[i].MONITOR == ID_MONITOR_Selezionato)
                    {
                        strSql = "INSERT INTO ORDINE_TIRO " +
                        " (`DATA_BATTERIE`,`ID_SETUP_ORDINE_TIRO`,`MONITOR`,`BATVISMON`, " +
                        " `BATC1`,`BATC2`,`BATC3`,`BATC4`,`BATC5`,`BATC6`,`BATC7`,`BATC8`,`BATC9`,`BATVID`,`SIZE_FONT`) " +
                        "  VALUES (@DATA_BATTERIE,@ID_SETUP_ORDINE_TIRO,@MONITOR,@BATVISMON, " + "" +
                       "  @BATC1,@BATC2,@BATC3,@BATC4,@BATC5,@BATC6,@BATC7,@BATC8,@BATC9,@BATVID,@SIZE_FONT) ";

                        // The same command object is reused for each insert, which is why
                        // Parameters.Clear follows the execution.
                        cmd.Connection = ConnA;
                        cmd.CommandText = strSql;

                        cmd.Prepare();
                        // OleDb binds these by position, not by name, so the AddWithValue order
                        // must match the INSERT column list. DATA_BATTERIE is written from
                        // App.APP_TEST_DATA, while the loads filter on the yyyyMMdd form of
                        // App.APP_TEST_DATA_QUERY.
                        cmd.Parameters.AddWithValue("@DATA_BATTERIE", (App.APP_TEST_DATA).ToString());
                        cmd.Parameters.AddWithValue("@ID_SETUP_ORDINE_TIRO", cmbTabSupport.SelectedValue.ToString());
                        cmd.Parameters.AddWithValue("@MONITOR", lstElencoGruppiMonitor[i].MONITOR);

                        cmd.Parameters.AddWithValue("@BATVISMON", selCampi);
                        // Blank boxes are stored as 0; boxes hidden by the column mode are still
                        // written with whatever text they hold.
                        cmd.Parameters.AddWithValue("@BATC1", Convert.ToInt32(string.IsNullOrEmpty(txtC1.Text.ToString()) ? "0" : txtC1.Text.ToString()));
                        cmd.Parameters.AddWithValue("@BATC2", Convert.ToInt32(string.IsNullOrEmpty(txtC2.Text.ToString()) ? "0" : txtC2.Text.ToString()));
                        cmd.Parameters.AddWithValue("@BATC3", Convert.ToInt32(string.IsNullOrEmpty(txtC3.Text.ToString()) ? "0" : txtC3.Text.ToString()));
                        cmd.Parameters.AddWithValue("@BATC4", Convert.ToInt32(string.IsNullOrEmpty(txtC4.Text.ToString()) ? "0" : txtC4.Text.ToString()));
                        // Columns five to nine have no editor and are always written as 0.
                        cmd.Parameters.AddWithValue("@BATC5", 0);
                        cmd.Parameters.AddWithValue("@BATC6", 0);
                        cmd.Parameters.AddWithValue("@BATC7", 0);
                        cmd.Parameters.AddWithValue("@BATC8", 0);
                        cmd.Parameters.AddWithValue("@BATC9", 0);
                        cmd.Parameters.AddWithValue("@BATVID", selBatScorrimento);
                        cmd.Parameters.AddWithValue("@SIZE_FONT", selGranFont);
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                    }
                }
                if (App.iLingua == 4)
                { MessageBox.Show("Salvataggio Effettuato!", "Informazione", MessageBoxButton.OK, MessageBoxImage.Warning); }
                else
                { MessageBox.Show("Saving made!", "Information", MessageBoxButton.OK, MessageBoxImage.Warning); }

                // Reached only when every statement succeeded; it makes the window return true
                // when it closes.
                inModifica = true;
            }
            catch (OleDbException myError)
            {
                MessageBox.Show(myError.Message.ToString(), "Save ORDINE_TIRO", MessageBoxButton.OK, MessageBoxImage.Warning);
                // On failure the message is shown and focus stays where it was; the finally block
                // still disposes the command and closes the connection.
                return;
            }
            catch (Exception myError)
            {
                MessageBox.Show(myError.Message.ToString(), "Save ORDINE_TIRO", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            finally
            {
                cmd.Dispose();
                clsDB.CloseConnection(ConnA);
            }
            // Focus moves to the Close button only after a successful save.
            btnChiudi.Focus();
        }

        /// <summary>
        /// Checks the typed field numbers against the values listed from BATTERIE and returns
        /// false, with a message, at the first failing mode. A box counts as valid only when its
        /// text exactly equals some CAMPO1 or CAMPO2 value, so "05" does not match "5" and a blank
        /// box is never valid.
        /// </summary>
        private bool ControllaCampi()
        {
            bool c1OK = false, c2OK = false, c3OK = false, c4OK = false;
            for (int i = 0; i < lstElencoCampi.Count; i++)
            {
                if (txtC1.Text.Trim().Length > 0)
                {
                    if (txtC1.Text == lstElencoCampi[i].CAMPO1.ToString() || txtC1.Text == lstElencoCampi[i].CAMPO2.ToString())
                    {
                        c1OK = true;
                    }
                }
                if (txtC2.Text.Trim().Length > 0)
                {
                    if (txtC2.Text == lstElencoCampi[i].CAMPO1.ToString() || txtC2.Text == lstElencoCampi[i].CAMPO2.ToString())
                    {
                        c2OK = true;
                    }
                }
                if (txtC3.Text.Trim().Length > 0)
                {
                    if (txtC3.Text == lstElencoCampi[i].CAMPO1.ToString() || txtC3.Text == lstElencoCampi[i].CAMPO2.ToString())
                    {
                        c3OK = true;
                    }
                }
                if (txtC4.Text.Trim().Length > 0)
                {
                    if (txtC4.Text == lstElencoCampi[i].CAMPO1.ToString() || txtC4.Text == lstElencoCampi[i].CAMPO2.ToString())
                    {
                        c4OK = true;
                    }
                }
            }

            // Two-column mode requires valid C1 and C2 only when the grid has at least two rows;
            // with one row or none, any values are accepted. For example, a date with a single
            // field in BATTERIE skips this check.
            if (rbCampoi2.IsChecked == true && lstElencoCampi.Count > 1)
            {
                if (c1OK == false || c2OK == false)
                {
                    if (App.iLingua == 4)
                    { MessageBox.Show("Controllare i valori dei campi inserite nelle prime 2 colonne", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Warning); }
                    else
                    { MessageBox.Show("Check the values \u200B\u200Bof the fields inserted in the first 2 columns", "Caution", MessageBoxButton.OK, MessageBoxImage.Warning); }
                    // Each mode focuses a different box on failure: C1 here, C3 and C4 in the
                    // checks below.
                    txtC1.Focus();
                    return false;
                }
            }
            // Three-column mode needs C1 to C3 when the grid has more than two rows. Only the
            // checked mode is tested, so C3 and C4 are never validated in two-column mode.
            if (rbCampoi3.IsChecked == true && lstElencoCampi.Count > 2)
            {
                if (c1OK == false || c2OK == false || c3OK == false)
                {
                    if (App.iLingua == 4)
                    { MessageBox.Show("Controllare i valori dei campi inserite nelle prime 3 colonne", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Warning); }
                    else
                    { MessageBox.Show("Check the values \u200B\u200Bof the fields inserted in the first 3 columns", "Caution", MessageBoxButton.OK, MessageBoxImage.Warning); }
                    txtC3.Focus();
                    return false;
                }
            }
            // Four-column mode is checked only when more than three fields exist.
            if (rbCampoi4.IsChecked == true && lstElencoCampi.Count > 3)
            {
                if (c1OK == false || c2OK == false || c3OK == false || c4OK == false)
                {
                    if (App.iLingua == 4)
                    { MessageBox.Show("Controllare i valori dei campi inserite nelle prime 4 colonne", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Warning); }
                    else
                    { MessageBox.Show("Check the values \u200B\u200Bof the fields inserted in the first 4 columns", "Caution", MessageBoxButton.OK, MessageBoxImage.Warning); }
                    txtC4.Focus();
                    return false;
                }
            }
            // Also returns true when no column radio is checked.
            return true;
        }

        #region Eventi Utility

        private void lstbSezCItemSelected(object sender, RoutedEventArgs e)
        {
            // Ignores selections raised while the list is being built or reloaded.
            if (InCarica) { return; }
            try
            {
                // item is null when the event source is not a ListBoxItem; the resulting exception
                // is shown by the catch below.
                var item = e.Source as ListBoxItem;
                var props = item.DataContext;
                System.Console.WriteLine("item selected");
                // The default ToString of the nested type gives its full name with a + separator,
                // so this test holds only for ElencoMonior items and stops matching if the class
                // or namespace is renamed.
                if (item.Content.ToString() == "GestgareVS.frmImpostazioniOrdineTiro+ElencoMonior")
                {
                    // Clearing the selection means a later click on the same monitor selects it
                    // again and raises this event once more.
                    lstMonitor.UnselectAll();
                    ID_MONITOR_Selezionato = ((ElencoMonior)(props)).IdMonitor;
                    StatoMonitorSelezionato = ((ElencoMonior)(props)).Colore.ToString();
                }
                // Runs for any selected item, reusing the last monitor number when the item is not
                // a monitor.
                VisualizzaParametriMonitor(ID_MONITOR_Selezionato);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "lstbSezCItemSelected", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void cmbTabSupport_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are compared by name; Key.Next shares a value with PageDown and Key.Prior with
            // PageUp, and ToString returns one name per value, so both spellings are tested.
            // Forward and back both move focus to the save button.
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Tab" || e.Key.ToString() == "Return")
            {
                btnOK.Focus();
                return;
            }
            else if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            { btnOK.Focus(); return; }
        }

        private void cmbTabSupport_GotFocus(object sender, RoutedEventArgs e)
        {
            // The focused control turns yellow and LostFocus turns it white again; the four text
            // boxes below do the same.
            cmbTabSupport.Background = Brushes.Yellow;
        }

        private void cmbTabSupport_LostFocus(object sender, RoutedEventArgs e)
        {
            cmbTabSupport.Background = Brushes.White;
        }

        private void rbCampoi2_KeyDown(object sender, KeyEventArgs e)
        {
            // All three column radios move focus to C1 on Next, Return or Tab, and to C4 on
            // PageUp.
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return")
            {
                txtC1.Focus();
                return;
            }
            if (e.Key.ToString() == "Tab")
            {
                txtC1.Focus();
                return;
            }
            if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            { txtC4.Focus(); return; }
        }

        private void rbCampoi3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return")
            {
                txtC1.Focus();
                return;
            }
            if (e.Key.ToString() == "Tab")
            {
                txtC1.Focus();
                return;
            }
            if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            { txtC4.Focus(); return; }
        }

        private void rbCampoi4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return")
            {
                txtC1.Focus();
                return;
            }
            if (e.Key.ToString() == "Tab")
            {
                txtC1.Focus();
                return;
            }
            if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            { txtC4.Focus(); return; }
        }

        /// <summary>
        /// solo int
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtC1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool handleevent = false;
            // Rejects typed text whose last character is not a digit, so only digits reach the
            // box; handleevent is always false, so the digit test alone decides. For example,
            // typing "a" sets Handled and nothing is inserted.
            if (Char.IsDigit(e.Text, e.Text.Length - 1) == false && handleevent == false) { e.Handled = true; }
        }

        private void txtC1_KeyDown(object sender, KeyEventArgs e)
        {
            // Next, Return and Tab go on to C2, and PageUp goes back to the save button; C1 to C4
            // form a chain whose forward end also leads to btnOK.
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return" || e.Key.ToString() == "Tab")
            {
                txtC2.Focus();
                return;
            }
            if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            { btnOK.Focus(); return; }
        }

        private void txtC1_LostFocus(object sender, RoutedEventArgs e)
        {
            txtC1.Background = Brushes.White;
        }

        private void txtC1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtC1.Background = Brushes.Yellow;
        }

        private void txtC2_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool handleevent = false;
            // The same digit filter as txtC1, repeated for C2, C3 and C4.
            if (Char.IsDigit(e.Text, e.Text.Length - 1) == false && handleevent == false) { e.Handled = true; }
        }

        private void txtC2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return" || e.Key.ToString() == "Tab")
            {
                txtC3.Focus();
                return;
            }
            if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            { txtC1.Focus(); return; }
        }

        private void txtC2_LostFocus(object sender, RoutedEventArgs e)
        {
            txtC2.Background = Brushes.White;
        }

        private void txtC2_GotFocus(object sender, RoutedEventArgs e)
        {
            txtC2.Background = Brushes.Yellow;
        }

        private void txtC3_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool handleevent = false;
            if (Char.IsDigit(e.Text, e.Text.Length - 1) == false && handleevent == false) { e.Handled = true; }
        }

        private void txtC3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return" || e.Key.ToString() == "Tab")
            {
                txtC4.Focus();
                return;
            }
            if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            { txtC2.Focus(); return; }
        }

        private void txtC3_LostFocus(object sender, RoutedEventArgs e)
        {
            txtC3.Background = Brushes.White;
        }

        private void txtC3_GotFocus(object sender, RoutedEventArgs e)
        {
            txtC3.Background = Brushes.Yellow;
        }

        private void txtC4_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool handleevent = false;
            if (Char.IsDigit(e.Text, e.Text.Length - 1) == false && handleevent == false) { e.Handled = true; }
        }

        private void txtC4_KeyDown(object sender, KeyEventArgs e)
        {
            // Moving forward from the last box goes to the save button, and PageUp returns to C3.
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return" || e.Key.ToString() == "Tab")
            {
                btnOK.Focus();
                return;
            }
            if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            { txtC3.Focus(); return; }
        }

        private void txtC4_LostFocus(object sender, RoutedEventArgs e)
        {
            txtC4.Background = Brushes.White;
        }

        private void txtC4_GotFocus(object sender, RoutedEventArgs e)
        {
            txtC4.Background = Brushes.Yellow;
        }

        private void rbCampoi2_Checked(object sender, RoutedEventArgs e)
        {
            // User changes to the column count update the visible boxes; during loading
            // VisualizzaParametriMonitor calls SettaColVis itself.
            if (InCarica) { return; }
            SettaColVis();
        }

        private void rbCampoi3_Checked(object sender, RoutedEventArgs e)
        {
            if (InCarica) { return; }
            SettaColVis();
        }

        private void rbCampoi4_Checked(object sender, RoutedEventArgs e)
        {
            if (InCarica) { return; }
            SettaColVis();
        }

        /// <summary>
        /// Shows the labels and boxes of columns 3 and 4 to match the chosen count: 2 hides both, 3
        /// shows column 3, and anything else shows both. Hidden boxes keep their layout space and
        /// their text, which Salva still saves.
        /// </summary>
        private void SettaColVis()
        {
            if (rbCampoi2.IsChecked == true)
            {
                lblCol3.Visibility = Visibility.Hidden;
                lblCol4.Visibility = Visibility.Hidden;
                txtC3.Visibility = Visibility.Hidden;
                txtC4.Visibility = Visibility.Hidden;
            }
            else if (rbCampoi3.IsChecked == true)
            {
                lblCol3.Visibility = Visibility.Visible;
                lblCol4.Visibility = Visibility.Hidden;
                txtC3.Visibility = Visibility.Visible;
                txtC4.Visibility = Visibility.Hidden;
            }
            else
            {
                lblCol3.Visibility = Visibility.Visible;
                lblCol4.Visibility = Visibility.Visible;
                txtC3.Visibility = Visibility.Visible;
                txtC4.Visibility = Visibility.Visible;
            }
        }

        #endregion

    }
}
