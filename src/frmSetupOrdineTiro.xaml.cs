/*
 * Lets the user edit one stored grid setup chosen from a combo of configuration types. The setup
 * holds nine text/background color pairs, a refresh value, a start/end range, two SI/NO choices
 * and a font, all read from and written back to SETUP_ORDINE_TIRO over OleDb. The constructor sets
 * inCarica, Window_Loaded applies the language texts and fills the combo, and
 * Window_ContentRendered does the first load and then lets combo changes trigger reloads. Colors
 * live in a list of row objects as "A;R;G;B;" strings: double-clicking a cell puts a new color
 * into that list, ColoraCelle paints the cells from it, and SalvaDati writes it by position and
 * reloads. The window's dialog result tells the caller whether any save succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GestgareVS
{
    /// <summary>
    /// Interaction logic for frmSetupOrdineTiro.xaml
    /// </summary>
    public partial class frmSetupOrdineTiro : Window
    {
        /// <summary>
        /// One grid row. OGGETTO is the localized label, COLOR_TESTO and COLOR_SFONDO hold the text
        /// and background colors as "A;R;G;B;" strings, and ID (1 to 9) fixes which pair of
        /// database columns the row maps to. The loader fills TESTO and SFONDO with empty text, so
        /// those cells show only the color painted by ColoraCelle.
        /// </summary>
        public class ElencoOggetti
        {
            public int ID { get; set; }
            public int ID_CONFIGURAZIONE { get; set; }
            public string OGGETTO { get; set; }
            public string TESTO { get; set; }
            public string COLOR_TESTO { get; set; }
            public string SFONDO { get; set; }
            public string COLOR_SFONDO { get; set; }
        }
        /// <summary>
        /// Rebuilt by each load in a fixed order. SalvaDati reads it by position 0 to 8, so this
        /// order must match the order of the color columns in the UPDATE.
        /// </summary>
        List<ElencoOggetti> lstElencoOggetti = new List<ElencoOggetti>();
        /// <summary>
        /// Scratch color components shared by ColoraCelle and the double-click handler. Each
        /// overwrites them before use, so their starting value of 255 matters only as a default.
        /// </summary>
        byte colorA = 255;
        byte colorR = 255;
        byte colorG = 255;
        byte colorB = 255;
        /// <summary>
        /// Configuration ID passed by the caller; it is selected in the combo on load so the
        /// matching setup row is read.
        /// </summary>
        int ID_SETUP;
        /// <summary>
        /// Row labels. SettaLingua replaces them with the Italian or English text, and that must
        /// happen before LoadSetup_OrdineTiro copies them into the rows.
        /// </summary>
        string sGridOggettoTitolo = "TITOLO";
        string sGridOggettoTestata = "TESTATA";
        string sGridOggettoCampo = "CAMPO";
        string sGridOggettoTestataBatt = "TESTATA BATTERIA";
        string sGridOggettoTestataSqudra = "TESTATA SQUADRA";
        string sGridOggettoTestataSerie = "TESTATA SERIE";
        string sGridOggettoPettorale = "PETTORALE";
        string sGridOggettoNominativo = "NOMINATIVO";
        string sGridOggettoCategoria = "CATEGORIA";
        /// <summary>
        /// True while the combo is being filled or reset by code, so cmbTabSupport_SelectionChanged
        /// does not start a reload in the middle of that.
        /// </summary>
        bool inCarica;
        /// <summary>
        /// Set once a save succeeds and returned as the dialog result, so the caller can tell
        /// whether anything was written.
        /// </summary>
        bool inModifica;
        /// <summary>
        /// Grid font kept between loading, the font dialog and saving. It stays null until a setup
        /// row is read or a font is picked.
        /// </summary>
        Font FontDefault;
        /// <summary>
        /// Last color picked in the color dialog, used as the dialog's starting color the next time
        /// it opens.
        /// </summary>
        Color ColorDefault;

        /// <summary>
        /// Sets inCarica before the controls exist so that the selection changes made during
        /// Window_Loaded do not reload; Window_ContentRendered clears it.
        /// </summary>
        public frmSetupOrdineTiro(int IdSetup)
        {
            this.inCarica = true;
            this.ID_SETUP = IdSetup;
            this.InitializeComponent();
        }
        /// <summary>
        /// Language setup runs first so labels and column headers are ready. The combo is then
        /// filled, which selects ID 1, and then set to the caller's ID.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SettaLingua();
            cmbTabSupport_Loaded();
            cmbTabSupport.SelectedValue = ID_SETUP;

        }
        /// <summary>
        /// The first load happens here, after the window is shown, and only then are selection
        /// changes allowed to reload.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            LoadSetup_OrdineTiro();
            this.inCarica = false;
        }
        /// <summary>
        /// Whichever way the window closes, the result is true only if at least one save succeeded
        /// in this session.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.DialogResult = this.inModifica;
        }
        /// <summary>
        /// Fills the combo with configuration types ordered by ID, showing the description and
        /// using the ID as the value. The wait cursor is restored on both success and failure, and
        /// the connection is closed in finally.
        /// </summary>
        private void cmbTabSupport_Loaded()
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            DataSet ds = new DataSet();
            OleDbConnection myconn = new OleDbConnection();
            myconn = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);

            try
            {
                string levelSelect = " SELECT T1.ID as ID,T1.DESCRIZIONE AS TIPOLOGIA  FROM TAB_CONFIGURAZIONE_ORDINE_TIRO T1  ORDER BY T1.ID";
                OleDbDataAdapter myCommand = new OleDbDataAdapter(levelSelect, myconn);
                myCommand.Fill(ds, "t");
                cmbTabSupport.ItemsSource = ds.Tables["t"].DefaultView;
                cmbTabSupport.DisplayMemberPath = ds.Tables["t"].Columns["TIPOLOGIA"].ToString();
                cmbTabSupport.SelectedValuePath = ds.Tables["t"].Columns["ID"].ToString();
                // The default selection is ID 1. Callers that want another type set SelectedValue
                // afterwards, as Window_Loaded does.
                if (ds.Tables.Count > 0)
                {
                    this.cmbTabSupport.SelectedValue = 1;
                }
                else
                    this.cmbTabSupport.SelectedValue = 0;

                myCommand.Dispose();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception e)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e.Message.ToString(),
                "Load Table DB TAB_CONFIGURAZIONE_ORDINE_TIRO ", System.Windows.MessageBoxButton.OK
                , System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK);

            }
            finally
            {
                clsDB.CloseConnection(myconn);
            }
        }
        /// <summary>
        /// Reads the setup row(s) for the combo's selected ID. From a row it builds nine color
        /// rows, fills the refresh and range fields and the first-series and automatic-font
        /// choices, and sets the font summary and FontDefault. It then binds the list to the grid
        /// and paints the cells. If no row matches, the list stays empty and the other fields keep
        /// their previous contents.
        /// </summary>
        private void LoadSetup_OrdineTiro()
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            OleDbConnection myconn = new OleDbConnection();
            myconn = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand cmd = new OleDbCommand();
            // Cleared before reading so that a reload after saving or switching type does not pile
            // up rows.
            this.lstElencoOggetti.Clear();
            try
            {
                // The selected value is the ID column bound in cmbTabSupport_Loaded; a null
                // selection would throw here and end in the message box.
                string levelSelect = " select * FROM SETUP_ORDINE_TIRO where ID_TAB_CONFIGURAZIONE_ORDINE_TIRO= " + Convert.ToInt32(cmbTabSupport.SelectedValue.ToString()) + "";
                cmd.Connection = myconn;
                cmd.CommandText = levelSelect;
                OleDbDataReader myReader = cmd.ExecuteReader();
                // Each matching row appends nine more items; only the first nine are used when
                // saving.
                while (myReader.Read())
                {
                    if (myReader.HasRows)
                    {
                        this.lstElencoOggetti.Add(new ElencoOggetti() { ID = 1, OGGETTO = sGridOggettoTitolo, TESTO = "", COLOR_TESTO = myReader["COLORE_TITOLO_T"].ToString(), SFONDO = "", COLOR_SFONDO = myReader["COLORE_TITOLO_S"].ToString() });
                        this.lstElencoOggetti.Add(new ElencoOggetti() { ID = 2, OGGETTO = sGridOggettoTestata, TESTO = "", COLOR_TESTO = myReader["COLORE_TESTATA_T"].ToString(), SFONDO = "", COLOR_SFONDO = myReader["COLORE_TESTATA_S"].ToString() });
                        this.lstElencoOggetti.Add(new ElencoOggetti() { ID = 3, OGGETTO = sGridOggettoCampo, TESTO = "", COLOR_TESTO = myReader["COLORE_CAMPO_T"].ToString(), SFONDO = "", COLOR_SFONDO = myReader["COLORE_CAMPO_S"].ToString() });
                        this.lstElencoOggetti.Add(new ElencoOggetti() { ID = 4, OGGETTO = sGridOggettoTestataBatt, TESTO = "", COLOR_TESTO = myReader["COLORE_TESTATA_BATT_T"].ToString(), SFONDO = "", COLOR_SFONDO = myReader["COLORE_TESTATA_BATT_S"].ToString() });
                        this.lstElencoOggetti.Add(new ElencoOggetti() { ID = 5, OGGETTO = sGridOggettoTestataSqudra, TESTO = "", COLOR_TESTO = myReader["COLORE_TESTATA_SQUADRA_T"].ToString(), SFONDO = "", COLOR_SFONDO = myReader["COLORE_TESTATA_SQUADRA_S"].ToString() });
                        this.lstElencoOggetti.Add(new ElencoOggetti() { ID = 6, OGGETTO = sGridOggettoTestataSerie, TESTO = "", COLOR_TESTO = myReader["COLORE_TESTATA_SERIE_T"].ToString(), SFONDO = "", COLOR_SFONDO = myReader["COLORE_TESTATA_SERIE_S"].ToString() });
                        this.lstElencoOggetti.Add(new ElencoOggetti() { ID = 7, OGGETTO = sGridOggettoPettorale, TESTO = "", COLOR_TESTO = myReader["COLORE_PETTORALE_T"].ToString(), SFONDO = "", COLOR_SFONDO = myReader["COLORE_PETTORALE_S"].ToString() });
                        this.lstElencoOggetti.Add(new ElencoOggetti() { ID = 8, OGGETTO = sGridOggettoNominativo, TESTO = "", COLOR_TESTO = myReader["COLORE_NOMINATIVO_T"].ToString(), SFONDO = "", COLOR_SFONDO = myReader["COLORE_NOMINATIVO_S"].ToString() });
                        this.lstElencoOggetti.Add(new ElencoOggetti() { ID = 9, OGGETTO = sGridOggettoCategoria, TESTO = "", COLOR_TESTO = myReader["COLORE_CATEGORIA_T"].ToString(), SFONDO = "", COLOR_SFONDO = myReader["COLORE_CATEGORIA_S"].ToString() });

                        txtFrequenza.Text = myReader["FREQUENZA"].ToString();
                        txtBattINI.Text = myReader["BATT_INI"].ToString();
                        txtBattFIN.Text = myReader["BATT_FIN"].ToString();
                        // Any value other than "SI" selects NO, including an empty column.
                        if (myReader["PRIMA_SERIE"].ToString() == "SI")
                        {
                            rbPrimaSerieSI.IsChecked = true;
                        }
                        else
                            rbPrimaSerieNO.IsChecked = true;

                        // Setting Text to empty removes the earlier inlines. Label/value pairs are
                        // then added with the values in bold and a carriage return after each.
                        txtCarattereGriglia.Text = "";
                        txtCarattereGriglia.Inlines.Add("Font: ");
                        txtCarattereGriglia.Inlines.Add(new System.Windows.Documents.Run(myReader["CARATTERE_FONT"].ToString() + "\r") { FontWeight = System.Windows.FontWeights.Bold });
                        txtCarattereGriglia.Inlines.Add("Dimensione: ");
                        txtCarattereGriglia.Inlines.Add(new System.Windows.Documents.Run(myReader["CARATTERE_DIMENSIONE"].ToString() + "\r") { FontWeight = System.Windows.FontWeights.Bold });
                        txtCarattereGriglia.Inlines.Add("Grassetto: ");
                        txtCarattereGriglia.Inlines.Add(new System.Windows.Documents.Run(myReader["CARATTERE_GRASSETTO"].ToString() + "\r") { FontWeight = System.Windows.FontWeights.Bold });
                        txtCarattereGriglia.Inlines.Add("Corsivo: ");
                        txtCarattereGriglia.Inlines.Add(new System.Windows.Documents.Run(myReader["CARATTERE_CORSIVO"].ToString() + "\r") { FontWeight = System.Windows.FontWeights.Bold });
                        // The stored size may be a decimal such as "12.5"; it goes through decimal
                        // to an integer, so fractions are rounded here. Bold and italic come from
                        // the "True" text of their columns.
                        FontDefault = new System.Drawing.Font(myReader["CARATTERE_FONT"].ToString(), Convert.ToInt32(Convert.ToDecimal(myReader["CARATTERE_DIMENSIONE"].ToString())),
                            (myReader["CARATTERE_GRASSETTO"].ToString().ToUpper() == "TRUE" ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular) | (myReader["CARATTERE_CORSIVO"].ToString().ToUpper() == "TRUE" ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Regular));

                        // Same rule as PRIMA_SERIE: only "SI" selects the automatic option.
                        if (myReader["FONT_AUTOMATICO"].ToString() == "SI")
                        {
                            rbGrandezzaFontSI.IsChecked = true;
                        }
                        else
                            rbGrandezzaFontNO.IsChecked = true;


                    }
                }
                myReader.Close();
                // The list is bound only after the reader closes. Items.Refresh is needed because
                // List<T> raises no change notifications when the same list is reloaded.
                dbGridElenco.ItemsSource = this.lstElencoOggetti;
                dbGridElenco.Items.Refresh();
                // Painting needs the rows generated, so it comes after binding.
                ColoraCelle();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception e)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e.Message.ToString(),
                "Load Table SETUP_ORDINE_TIRO", System.Windows.MessageBoxButton.OK
                , System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK);
            }
            finally
            {
                clsDB.CloseConnection(myconn);
            }
        }
        /// <summary>
        /// Setting DialogResult closes the dialog, and the closing handler then sets the same value
        /// again.
        /// </summary>
        private void btnChiudi_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = this.inModifica;
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            SalvaDati();
        }
        /// <summary>
        /// The window closes even if the save showed an error, since SalvaDati reports failures
        /// itself and returns normally.
        /// </summary>
        private void btnOKEsci_Click(object sender, RoutedEventArgs e)
        {
            SalvaDati();
            this.Close();
             
        }
        /// <summary>
        /// Opens the editor for configuration types; on any result other than false the combo is
        /// refilled and the setup reloaded. Because the refill selects ID 1, the form ends up on
        /// that type rather than the one shown before. inCarica keeps the refill's selection change
        /// from loading a second time.
        /// </summary>
        private void btnTipologia_Click(object sender, RoutedEventArgs e)
        {
            string sTitle = "Tipologia Setup Ordine Tiro";
            if (App.iLingua != 4)
                sTitle = "Setup Type Shooting Order";

            frmTabSupporto f = new frmTabSupporto("TAB_CONFIGURAZIONE_ORDINE_TIRO", sTitle);
            bool? risultato = f.ShowDialog();
            if (risultato != false)
            {
                inCarica = true;
                this.cmbTabSupport_Loaded();
                LoadSetup_OrdineTiro();
                inCarica = false;
            }
        }
        /// <summary>
        /// Opens the font dialog on the current grid font when the summary is non-empty, which
        /// relies on FontDefault having been set by a load or an earlier pick. On OK the summary is
        /// rebuilt from the chosen font and FontDefault is replaced. The size is not limited here,
        /// only when saving.
        /// </summary>
        private void btnFont_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FontDialog fontDialog = new System.Windows.Forms.FontDialog();
            if (txtCarattereGriglia.Text != "")
            {
                fontDialog.Font = new Font(FontDefault.Name, FontDefault.Size, FontDefault.Style);
            }
            if (fontDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Font selFont = fontDialog.Font;
                txtCarattereGriglia.Text = "";
                txtCarattereGriglia.Inlines.Add("Font: ");
                txtCarattereGriglia.Inlines.Add(new System.Windows.Documents.Run(selFont.Name.ToString() + "\r") { FontWeight = System.Windows.FontWeights.Bold });
                txtCarattereGriglia.Inlines.Add("Dimensione: ");
                // A fractional size is shown with its decimals, for example 10.5.
                txtCarattereGriglia.Inlines.Add(new System.Windows.Documents.Run(selFont.Size.ToString() + "\r") { FontWeight = System.Windows.FontWeights.Bold });
                txtCarattereGriglia.Inlines.Add("Grassetto: ");
                txtCarattereGriglia.Inlines.Add(new System.Windows.Documents.Run(selFont.Bold.ToString() + "\r") { FontWeight = System.Windows.FontWeights.Bold });
                txtCarattereGriglia.Inlines.Add("Corsivo: ");
                txtCarattereGriglia.Inlines.Add(new System.Windows.Documents.Run(selFont.Italic.ToString() + "\r") { FontWeight = System.Windows.FontWeights.Bold });
                FontDefault = fontDialog.Font;
            }
        }
        /// <summary>
        /// App.iLingua equal to 4 selects Italian and any other value English. The double-click
        /// handler compares the column headers set here literally, so both sets of header strings
        /// must stay in step with it.
        /// </summary>
        private void SettaLingua()
        {
            if (App.iLingua == 4)
            {
                this.Title = "Setup Ordine Tiro [Parametri e Colori]";
                lblTitle.Content = "SETUP ORDINE TIRO";
                lblFiltraNome.Content = "Tipologia Setup:";
                lblTitleColor.Content = "Colori Griglia";
                lblTitleParametri.Content = "Parametri Griglia";
                lblTitleFrequenzaRefresh.Content = "Frequenza di refresh:";
                lblTitleBattINI.Content = "A partire dalla batteria:";
                lblTitleBattFIN.Content = "fino alla batteria:";
                lblTitlePrimaSerie.Content = "Solo prima serie:";
                lblTitleCarattereGriglia.Content = "Carattere Griglia:";
                lblTitleGrandezzaFont.Content = "Grandezza Font Automatica:";
                rbPrimaSerieSI.Content = "SI";
                rbGrandezzaFontSI.Content = "SI";

                // Columns 2 and 4 are the text and background color cells that ColoraCelle paints.
                dbGridElenco.Columns[1].Header = "OGGETTO";
                dbGridElenco.Columns[2].Header = "TESTO";
                dbGridElenco.Columns[4].Header = "SFONDO";
                sGridOggettoTitolo = "TITOLO";
                sGridOggettoTestata = "TESTATA";
                sGridOggettoCampo = "CAMPO";
                sGridOggettoTestataBatt = "TESTATA BATTERIA";
                sGridOggettoTestataSqudra = "TESTATA SQUADRA";
                sGridOggettoTestataSerie = "TESTATA SERIE";
                sGridOggettoPettorale = "PETTORALE";
                sGridOggettoNominativo = "NOMINATIVO";
                sGridOggettoCategoria = "CATEGORIA";

                btnOK.Content = "Salva";
                btnOKEsci.Content = "Salva/Esci";
                btnChiudi.Content = "Annulla/Chiudi";
            }
            else
            {
                this.Title = "Shooting Order Setup [Parameters and Colors]";
                lblTitle.Content = "SHOOTING ORDER SETUP";
                lblFiltraNome.Content = "Setup Type:";
                lblTitleColor.Content = "Grid Colors";
                lblTitleParametri.Content = "Grid parameters";
                lblTitleFrequenzaRefresh.Content = "Refresh rate:";
                lblTitleBattINI.Content = "Starting from the battery:";
                lblTitleBattFIN.Content = "up to the battery:";
                lblTitlePrimaSerie.Content = "Only first series:";
                lblTitleCarattereGriglia.Content = "Grid Font:";
                lblTitleGrandezzaFont.Content = "Automatic Font Size:";
                rbPrimaSerieSI.Content = "YES";
                rbGrandezzaFontSI.Content = "YES";

                dbGridElenco.Columns[1].Header = "OBJECT";
                dbGridElenco.Columns[2].Header = "TEXT";
                dbGridElenco.Columns[4].Header = "BACKGROUND";
                sGridOggettoTitolo = "TITLE";
                sGridOggettoTestata = "HEADER";
                sGridOggettoCampo = "FIELD";
                sGridOggettoTestataBatt = "BATTERY HEAD";
                sGridOggettoTestataSqudra = "TEAM HEAD";
                sGridOggettoTestataSerie = "SERIES HEAD";
                sGridOggettoPettorale = "CHEST";
                sGridOggettoNominativo = "NAME";
                sGridOggettoCategoria = "CATEGORY";

                btnOK.Content = "Save";
                btnOKEsci.Content = "Save/Exit";
                btnChiudi.Content = "Close";
            }
        }
        /// <summary>
        /// Writes the nine color pairs, the refresh and battery range fields, the first-series and
        /// automatic-font flags and the grid font back to the setup row whose ID is selected in the
        /// combo. On success it sets inModifica, shows a confirmation and reloads from the
        /// database, which also repaints the grid. On any exception it shows the message and
        /// returns without reloading.
        /// </summary>
        private void SalvaDati()
        {
            string levelUpdate = "";
            OleDbConnection myconn = new OleDbConnection();
            myconn = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand cmd = new OleDbCommand();
            // Each radio group saves "SI" unless its NO button is checked, matching the "SI" test
            // used when loading.
            string sFPrimaSerieSN = "SI";
            if (rbPrimaSerieNO.IsChecked == true)
                sFPrimaSerieSN = "NO";
            string sGrandezzaFontSN = "SI";
            if (rbGrandezzaFontNO.IsChecked == true)
                sGrandezzaFontSN = "NO";


            try
            {
                levelUpdate = "update SETUP_ORDINE_TIRO " +
                "   set COLORE_TITOLO_T=@COLORE_TITOLO_T,COLORE_TITOLO_S=@COLORE_TITOLO_S, " +
                "COLORE_TESTATA_T=@COLORE_TESTATA_T,COLORE_TESTATA_S=@COLORE_TESTATA_S, " +
                " COLORE_CAMPO_T=@COLORE_CAMPO_T,COLORE_CAMPO_S=@COLORE_CAMPO_S, " +
                " COLORE_TESTATA_BATT_T=@COLORE_TESTATA_BATT_T,COLORE_TESTATA_BATT_S=@COLORE_TESTATA_BATT_S, " +
                " COLORE_TESTATA_SQUADRA_T=@COLORE_TESTATA_SQUADRA_T,COLORE_TESTATA_SQUADRA_S=@COLORE_TESTATA_SQUADRA_S, " +
                " COLORE_TESTATA_SERIE_T=@COLORE_TESTATA_SERIE_T,COLORE_TESTATA_SERIE_S=@COLORE_TESTATA_SERIE_S, " +
                " COLORE_PETTORALE_T=@COLORE_PETTORALE_T,COLORE_PETTORALE_S=@COLORE_PETTORALE_S, " +
                " COLORE_NOMINATIVO_T=@COLORE_NOMINATIVO_T,COLORE_NOMINATIVO_S=@COLORE_NOMINATIVO_S, " +
                " COLORE_CATEGORIA_T=@COLORE_CATEGORIA_T,COLORE_CATEGORIA_S=@COLORE_CATEGORIA_S, " +
                " FREQUENZA=@FREQUENZA,BATT_INI=@BATT_INI,BATT_FIN=@BATT_FIN,PRIMA_SERIE=@PRIMA_SERIE, " +
                "CARATTERE_FONT=@CARATTERE_FONT,CARATTERE_DIMENSIONE=@CARATTERE_DIMENSIONE,CARATTERE_GRASSETTO=@CARATTERE_GRASSETTO,CARATTERE_CORSIVO=@CARATTERE_CORSIVO,FONT_AUTOMATICO=@FONT_AUTOMATICO " +
                "  where ID_TAB_CONFIGURAZIONE_ORDINE_TIRO=@ID;";
                cmd.Connection = myconn;
                cmd.CommandText = levelUpdate;
                // OleDb binds parameters by position, not by name, so the AddWithValue calls below
                // must follow the exact order of the placeholders in the SQL.
                cmd.Prepare();
                // Indexes 0 to 8 follow the row order built in LoadSetup_OrdineTiro. With an empty
                // list the first index throws and the generic catch reports it.
                cmd.Parameters.AddWithValue("@COLORE_TITOLO_T", lstElencoOggetti[0].COLOR_TESTO);
                cmd.Parameters.AddWithValue("@COLORE_TITOLO_S", lstElencoOggetti[0].COLOR_SFONDO);
                cmd.Parameters.AddWithValue("@COLORE_TESTATA_T", lstElencoOggetti[1].COLOR_TESTO);
                cmd.Parameters.AddWithValue("@COLORE_TESTATA_S", lstElencoOggetti[1].COLOR_SFONDO);
                cmd.Parameters.AddWithValue("@COLORE_CAMPO_T", lstElencoOggetti[2].COLOR_TESTO);
                cmd.Parameters.AddWithValue("@COLORE_CAMPO_S", lstElencoOggetti[2].COLOR_SFONDO);
                cmd.Parameters.AddWithValue("@COLORE_TESTATA_BATT_T", lstElencoOggetti[3].COLOR_TESTO);
                cmd.Parameters.AddWithValue("@COLORE_TESTATA_BATT_S", lstElencoOggetti[3].COLOR_SFONDO);
                cmd.Parameters.AddWithValue("@COLORE_TESTATA_SQUADRA_T", lstElencoOggetti[4].COLOR_TESTO);
                cmd.Parameters.AddWithValue("@COLORE_TESTATA_SQUADRA_S", lstElencoOggetti[4].COLOR_SFONDO);
                cmd.Parameters.AddWithValue("@COLORE_TESTATA_SERIE_T", lstElencoOggetti[5].COLOR_TESTO);
                cmd.Parameters.AddWithValue("@COLORE_TESTATA_SERIE_S", lstElencoOggetti[5].COLOR_SFONDO);
                cmd.Parameters.AddWithValue("@COLORE_PETTORALE_T", lstElencoOggetti[6].COLOR_TESTO);
                cmd.Parameters.AddWithValue("@COLORE_PETTORALE_S", lstElencoOggetti[6].COLOR_SFONDO);
                cmd.Parameters.AddWithValue("@COLORE_NOMINATIVO_T", lstElencoOggetti[7].COLOR_TESTO);
                cmd.Parameters.AddWithValue("@COLORE_NOMINATIVO_S", lstElencoOggetti[7].COLOR_SFONDO);
                cmd.Parameters.AddWithValue("@COLORE_CATEGORIA_T", lstElencoOggetti[8].COLOR_TESTO);
                cmd.Parameters.AddWithValue("@COLORE_CATEGORIA_S", lstElencoOggetti[8].COLOR_SFONDO);

                // Empty boxes save defaults: refresh 20, from 1, to 999.
                cmd.Parameters.AddWithValue("@FREQUENZA", (String.IsNullOrEmpty(txtFrequenza.Text.ToString()) ? "20" : txtFrequenza.Text.ToString()));
                cmd.Parameters.AddWithValue("@BATT_INI", (String.IsNullOrEmpty(txtBattINI.Text.ToString()) ? "1" : txtBattINI.Text.ToString()));
                cmd.Parameters.AddWithValue("@BATT_FIN", (String.IsNullOrEmpty(txtBattFIN.Text.ToString()) ? "999" : txtBattFIN.Text.ToString()));
                cmd.Parameters.AddWithValue("@PRIMA_SERIE", sFPrimaSerieSN);

                // A null FontDefault (no row ever loaded and no font picked) throws here and ends
                // in the catch.
                cmd.Parameters.AddWithValue("@CARATTERE_FONT", FontDefault.Name);
                // The size is limited to 10..22: an 8 pt font saves 10, a 30 pt font saves 22, and
                // 14.25 saves unchanged.
                if (FontDefault.Size < 10)
                    cmd.Parameters.AddWithValue("@CARATTERE_DIMENSIONE", 10);
                else if (FontDefault.Size > 22)
                    cmd.Parameters.AddWithValue("@CARATTERE_DIMENSIONE", 22);
                else
                    cmd.Parameters.AddWithValue("@CARATTERE_DIMENSIONE", FontDefault.Size);

                // Bold and italic are saved as "True"/"False", which the loader upper-cases and
                // compares against "TRUE".
                cmd.Parameters.AddWithValue("@CARATTERE_GRASSETTO", FontDefault.Bold.ToString());
                cmd.Parameters.AddWithValue("@CARATTERE_CORSIVO", FontDefault.Italic.ToString());
                cmd.Parameters.AddWithValue("@FONT_AUTOMATICO", sGrandezzaFontSN);

                // The combo value is the configuration ID, and the WHERE clause updates every row
                // with that ID.
                cmd.Parameters.AddWithValue("@ID", cmbTabSupport.SelectedValue.ToString());
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                // Reached whenever ExecuteNonQuery did not throw, even if no row matched.
                this.inModifica= true;
            }
            catch (OleDbException e)
            {
                System.Windows.MessageBox.Show(e.Message.ToString(),
                "Save SETUP_ORDINE_TIRO", System.Windows.MessageBoxButton.OK
                , System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK);
                return;
            }
            catch (Exception ex)
            {

                System.Windows.MessageBox.Show(ex.Message.ToString(),
                "Save SETUP_ORDINE_TIRO", System.Windows.MessageBoxButton.OK
                , System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK);
                return;
            }
            finally
            {
                cmd.Dispose();
                clsDB.CloseConnection(myconn);
            }
            // Runs only after a successful update, since both catch blocks return.
            if (App.iLingua == 4)
                System.Windows.MessageBox.Show("Salvataggio Effettuato!", "Informazione", System.Windows.MessageBoxButton.OK
                , System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK);
            else
                System.Windows.MessageBox.Show("Saving made!", "Information", System.Windows.MessageBoxButton.OK
                , System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK);

            btnChiudi.Focus();
            // The reload replaces the list with the stored values and repaints the cells.
            LoadSetup_OrdineTiro();
        }
        /// <summary>
        /// Paints the text-color cell (column 2) and the background-color cell (column 4) of each
        /// row from its stored "A;R;G;B;" string. Background and foreground get the same brush, so
        /// the cell shows a solid swatch. Values that are empty or have no separator fall back to
        /// white at alpha 200.
        /// </summary>
        private void ColoraCelle()
        {
            byte alpha = 200;
            byte rosso = 255;
            byte verde = 255;
            byte blu = 255;
            try
            {
                System.Windows.Media.Color color = System.Windows.Media.Color.FromArgb(alpha, rosso, verde, blu);
                System.Windows.Media.SolidColorBrush brushs = new System.Windows.Media.SolidColorBrush(color);

                // Scrolling to the first row and forcing layout makes the row containers exist
                // before GetCell asks for them; rows that were never generated would give null.
                if (dbGridElenco.Items.Count > 0)
                {
                    dbGridElenco.ScrollIntoView(dbGridElenco.Items[0]);
                }
                dbGridElenco.UpdateLayout();
                for (int i = 0; i < dbGridElenco.Items.Count; i++)
                {
                    // Each row is scrolled into view first for the same reason.
                    dbGridElenco.ScrollIntoView(dbGridElenco.Items[i]);
                    DataGridCell cell = GetCell(i, 2, dbGridElenco);
                    string sSplit = ((frmSetupOrdineTiro.ElencoOggetti)(this.dbGridElenco.Items[i])).COLOR_TESTO.ToString();
                    // Example: "255;0;128;0;" splits into five parts with an empty last one,
                    // giving A=255, R=0, G=128, B=0. Any value with a separator needs at least
                    // four numeric fields in 0..255, otherwise the parse throws and the catch
                    // shows the message.
                    string[] sSplit1 = sSplit.Split(';');
                    if (sSplit1.Length > 1)
                    {
                        colorA = Convert.ToByte(sSplit1[0].ToString());
                        colorR = Convert.ToByte(sSplit1[1].ToString());
                        colorG = Convert.ToByte(sSplit1[2].ToString());
                        colorB = Convert.ToByte(sSplit1[3].ToString());
                    }
                    else
                    {
                        colorA = alpha;
                        colorR = rosso;
                        colorG = verde;
                        colorB = blu;

                    }
                    color = System.Windows.Media.Color.FromArgb(colorA, colorR, colorG, colorB);
                    brushs = new System.Windows.Media.SolidColorBrush(color);
                    cell.Background = brushs;
                    cell.Foreground = brushs;

                    cell = GetCell(i, 4, dbGridElenco);
                    string sSplits = ((frmSetupOrdineTiro.ElencoOggetti)(this.dbGridElenco.Items[i])).COLOR_SFONDO.ToString();
                    sSplit1 = sSplits.Split(';');
                    if (sSplit1.Length > 1)
                    {
                        colorA = Convert.ToByte(sSplit1[0].ToString());
                        colorR = Convert.ToByte(sSplit1[1].ToString());
                        colorG = Convert.ToByte(sSplit1[2].ToString());
                        colorB = Convert.ToByte(sSplit1[3].ToString());
                    }
                    else
                    {
                        colorA = alpha;
                        colorR = rosso;
                        colorG = verde;
                        colorB = blu;
                    }
                    color = System.Windows.Media.Color.FromArgb(colorA, colorR, colorG, colorB);
                    brushs = new System.Windows.Media.SolidColorBrush(color);
                    cell.Background = brushs;
                    cell.Foreground = brushs;

                }
            }
            catch (Exception e1)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(e1.Message.ToString(),
                "COLORA CELLE", System.Windows.MessageBoxButton.OK
                , System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK);
            }
        }
        /// <summary>
        /// On a double-click over a grid cell, finds the clicked cell and opens the color dialog.
        /// The chosen color goes into the text or background color of the selected row, depending
        /// on the column header, and then all cells are repainted. Nothing reaches the database
        /// until a save.
        /// </summary>
        private void dbGridElenco_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (dbGridElenco.Visibility == Visibility.Visible)
            {
                if (dbGridElenco.SelectedIndex < 0)
                {
                    if (App.iLingua == 4)
                        System.Windows.MessageBox.Show("Nessuna riga selezionata", "Attenzione", System.Windows.MessageBoxButton.OK
                        , System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK);
                    else
                        System.Windows.MessageBox.Show("No row selected", "Caution", System.Windows.MessageBoxButton.OK
                        , System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK);

                    return;
                }
                else
                {
                    string sColonna = "";
                    // The row is matched by its fixed ID (1 to 9), not by its index in the grid.
                    int sInt = ((frmSetupOrdineTiro.ElencoOggetti)(this.dbGridElenco.SelectedItem)).ID;
                    DependencyObject dep = (DependencyObject)e.OriginalSource;
                    // iteratively traverse the visual tree
                    while ((dep != null) && !(dep is DataGridCell))
                    {
                        dep = System.Windows.Media.VisualTreeHelper.GetParent(dep);
                    }

                    // A click that is not inside a cell, such as on a header, ends here without
                    // opening the dialog.
                    if (dep == null)
                        return;

                    if (dep is DataGridCell)
                    {
                        DataGridCell cell = dep as DataGridCell;
                        cell.Focus();
                        // The header text decides which color is changed. A click on the label
                        // column still opens the dialog but stores nothing.
                        sColonna = cell.Column.Header.ToString();
                    }


                    System.Windows.Forms.ColorDialog colorDialog1 = new System.Windows.Forms.ColorDialog();
                    colorDialog1.Color = ColorDefault;
                    if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.ColorDefault = colorDialog1.Color;
                        // The picked color is written as "A;R;G;B;" with a trailing separator; for
                        // example, opaque red becomes "255;255;0;0;", which ColoraCelle parses
                        // back.
                        this.colorA = colorDialog1.Color.A;
                        this.colorR = colorDialog1.Color.R;
                        this.colorG = colorDialog1.Color.G;
                        this.colorB = colorDialog1.Color.B;

                        System.Windows.Media.Color col = System.Windows.Media.Color.FromArgb(colorDialog1.Color.A, colorDialog1.Color.R, colorDialog1.Color.G, colorDialog1.Color.B);
                        System.Windows.Media.SolidColorBrush brushs = new System.Windows.Media.SolidColorBrush(col);

                        for (int i = 0; i < lstElencoOggetti.Count; i++)
                        {
                            if (lstElencoOggetti[i].ID == sInt)
                            {
                                if (App.iLingua == 4)
                                {
                                    // Headers are compared in the current language, matching what
                                    // SettaLingua set.
                                    if (sColonna == "TESTO")
                                        lstElencoOggetti[i].COLOR_TESTO = colorA + ";" + colorR + ";" + colorG + ";" + colorB + ";";
                                    else if (sColonna == "SFONDO")
                                        lstElencoOggetti[i].COLOR_SFONDO = colorA + ";" + colorR + ";" + colorG + ";" + colorB + ";";
                                }
                                else
                                {
                                    if (sColonna == "TEXT")
                                        lstElencoOggetti[i].COLOR_TESTO = colorA + ";" + colorR + ";" + colorG + ";" + colorB + ";";
                                    else if (sColonna == "BACKGROUND")
                                        lstElencoOggetti[i].COLOR_SFONDO = colorA + ";" + colorR + ";" + colorG + ";" + colorB + ";";

                                }
                            }
                        }
                        ColoraCelle();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the cell at a row and column index by getting the row container and searching
        /// its visual tree for the cells presenter. The row must already be generated: a null row
        /// or presenter makes this throw, which is why callers scroll first.
        /// </summary>
        public DataGridCell GetCell(int rowIndex, int columnIndex, DataGrid dg)
        {
            DataGridRow row = dg.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
            DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
            return cell;
        }
        /// <summary>
        /// Depth-first search that returns the first descendant of type T, checking each child
        /// before its own subtree. Returns null (default) when none is found.
        /// </summary>
        private static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            T child = default(T);
            int numVisuals = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                System.Windows.Media.Visual v = (System.Windows.Media.Visual)System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
        /// <summary>
        /// Key.Next shares its value with Key.PageDown, and Key.Prior with Key.PageUp, and enum
        /// ToString may return either name, so both spellings are tested. Here every listed key
        /// moves focus to the save button.
        /// </summary>
        private void cmbTabSupport_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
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
        /// Reloads when the user picks another type; changes made by code while inCarica is set are
        /// ignored.
        /// </summary>
        private void cmbTabSupport_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.inCarica == true) return;
            this.LoadSetup_OrdineTiro();
        }
        /// <summary>
        /// Yellow while focused and white after, the same highlight the text boxes use.
        /// </summary>
        private void cmbTabSupport_GotFocus(object sender, RoutedEventArgs e)
        {
            cmbTabSupport.Background = System.Windows.Media.Brushes.Yellow;
        }
        private void cmbTabSupport_LostFocus(object sender, RoutedEventArgs e)
        {
            cmbTabSupport.Background = System.Windows.Media.Brushes.White;
        }
        /// <summary>
        /// Accepts a digit, or a single '.' when the box has none yet; for example, typing '.' into
        /// "12" passes, a second '.' into "12.5" is blocked, and letters are blocked. Only the last
        /// character of the input text is checked.
        /// </summary>
        private void txtFrequenza_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            bool approvedDecimalPoint = false;
            if (e.Text == ".")
            {
                if (!((System.Windows.Controls.TextBox)sender).Text.Contains("."))
                    approvedDecimalPoint = true;
            }
            if (!(char.IsDigit(e.Text, e.Text.Length - 1) || approvedDecimalPoint))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Forward keys move to the starting battery box; PageUp jumps to the save button.
        /// </summary>
        private void txtFrequenza_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return" || e.Key.ToString() == "Tab")
            {
                this.txtBattINI.Focus();
            }
            else if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            {
                btnOK.Focus();
            }
        }
        private void txtFrequenza_LostFocus(object sender, RoutedEventArgs e)
        {
            txtFrequenza.Background = System.Windows.Media.Brushes.White;
        }
        private void txtFrequenza_GotFocus(object sender, RoutedEventArgs e)
        {
            txtFrequenza.Background = System.Windows.Media.Brushes.Yellow;
        }
        /// <summary>
        /// Same digit-and-single-point filter as the refresh box.
        /// </summary>
        private void txtBattINI_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            bool approvedDecimalPoint = false;
            if (e.Text == ".")
            {
                if (!((System.Windows.Controls.TextBox)sender).Text.Contains("."))
                    approvedDecimalPoint = true;
            }
            if (!(char.IsDigit(e.Text, e.Text.Length - 1) || approvedDecimalPoint))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Forward keys go to the end box, PageUp back to the refresh box.
        /// </summary>
        private void txtBattINI_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return" || e.Key.ToString() == "Tab")
            {
                this.txtBattFIN.Focus();
            }
            else if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            {
                this.txtFrequenza.Focus();
            }
        }
        private void txtBattINI_LostFocus(object sender, RoutedEventArgs e)
        {
            txtBattINI.Background = System.Windows.Media.Brushes.White;
        }
        private void txtBattINI_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBattINI.Background = System.Windows.Media.Brushes.Yellow;
        }
        /// <summary>
        /// Same filter as the other numeric boxes.
        /// </summary>
        private void txtBattFIN_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            bool approvedDecimalPoint = false;
            if (e.Text == ".")
            {
                if (!((System.Windows.Controls.TextBox)sender).Text.Contains("."))
                    approvedDecimalPoint = true;
            }
            if (!(char.IsDigit(e.Text, e.Text.Length - 1) || approvedDecimalPoint))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Forward keys go to the first-series YES button, PageUp back to the start box.
        /// </summary>
        private void txtBattFIN_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return" || e.Key.ToString() == "Tab")
            {
                this.rbPrimaSerieSI.Focus();
            }
            else if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            {
                this.txtBattINI.Focus();
            }
        }
        private void txtBattFIN_LostFocus(object sender, RoutedEventArgs e)
        {
            txtBattFIN.Background = System.Windows.Media.Brushes.White;
        }
        private void txtBattFIN_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBattFIN.Background = System.Windows.Media.Brushes.Yellow;
        }
        /// <summary>
        /// Forward keys and Tab go to the save button, PageUp back to the end box.
        /// </summary>
        private void rbPrimaSerieSI_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return")
            {
                btnOK.Focus();
            }
            else if (e.Key.ToString() == "Tab")
            {
                btnOK.Focus();
            }
            else if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            {
                this.txtBattFIN.Focus();
            }
        }
        /// <summary>
        /// Same navigation as the YES button.
        /// </summary>
        private void rbPrimaSerieNO_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Return")
            {
                btnOK.Focus();
            }
            else if (e.Key.ToString() == "Tab")
            {
                btnOK.Focus();
            }
            else if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            {
                this.txtBattFIN.Focus();
            }
        }

    }
}
