/*
 * Edits one classification display setup stored in the SETUP_CLASSIFICA table. A combo lists the
 * setup types from TAB_CONFIGURAZIONE_CLASSIFICA, and the row whose
 * ID_TAB_CONFIGURAZIONE_CLASSIFICA matches the selected type fills an eleven-row colour grid, the
 * numeric text boxes, four SI/NO radio pairs and a font summary. Colours are kept as "A;R;G;B;"
 * strings in lstElencoOggetti, painted into the grid cells by ColoraCelle and changed by
 * double-clicking a cell, while the font is kept in FontDefault and changed through a font dialog.
 * SalvaDati writes everything back with a single UPDATE and then reloads. The inCarica flag stops
 * code-driven combo changes from starting reloads, and inModifica becomes the dialog result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Data;
using System.Data.OleDb;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls;

namespace GestgareVS
{
    /// <summary>
    /// Interaction logic for frmSetupClassifica.xaml
    /// </summary>
    public partial class frmSetupClassifica : Window
    {
        /// <summary>
        /// ID of the setup type to select when the window opens; it is applied only in
        /// Window_Loaded, after the combo has been filled.
        /// </summary>
        int ID_SETUP;
        /// <summary>
        /// True while the combo is being filled or selected by code; cmbTabSupport_SelectionChanged
        /// returns at once while it is set, so opening and refreshing the window do not run
        /// LoadSetup_Classifica extra times.
        /// </summary>
        Boolean inCarica;
        /// <summary>
        /// Starts false and becomes true after the first successful save, and is never reset, so
        /// the window's DialogResult tells the caller whether at least one save went through during
        /// this session.
        /// </summary>
        Boolean inModifica;
        /// <summary>
        /// Scratch colour channels shared by ColoraCelle and the double-click handler; each of them
        /// overwrites all four channels before reading them, so the starting value of 255 is never
        /// used for painting.
        /// </summary>
        byte colorA = 255;
        byte colorR = 255;
        byte colorG = 255;
        byte colorB = 255;

        /// <summary>
        /// Current grid font, set from the loaded row in LoadSetup_Classifica or from the font
        /// dialog, and read by SalvaDati for the CARATTERE_* columns; it stays null until one of
        /// those two has run.
        /// </summary>
        System.Drawing.Font FontDefault;
        /// <summary>
        /// Last colour picked in the colour dialog, used to preselect the next dialog; it starts as
        /// the default System.Drawing.Color value and is neither loaded from nor saved to the
        /// database.
        /// </summary>
        System.Drawing.Color ColorDefault;

        /// <summary>
        /// Display names of the eleven grid rows. SettaLingua overwrites them with Italian or
        /// English text and LoadSetup_Classifica reads them when it builds the rows, so the
        /// language has to be set before the first load.
        /// </summary>
        string sGridOggettoTitolo = "TITOLO";
        string sGridOggettoTestata = "TESTATA";
        string sGridOggettoTestataClassifica = "TESTATA CLASSIFICA";
        string sGridOggettoSpecialita = "SPECIALITA'";
        string sGridOggettoPosizione = "POSIZIONE'";
        string sGridOggettoPettorale = "PETTORALE";
        string sGridOggettoNominativo = "NOMINATIVO";
        string sGridOggettoCategoria = "CATEGORIA";
        string sGridOggettoTotali = "TOTALI";
        string sGridOggettoSerie = "SERIE";
        string sGridOggettoPettoralePremio = "PETTORALE (A PREMIO)";

        /// <summary>
        /// Item source of dbGridElenco. SalvaDati reads it by position, index 0 to 10, each index
        /// standing for one COLORE_*_T and COLORE_*_S column pair, so the order in which
        /// LoadSetup_Classifica adds rows must match the parameter order in SalvaDati.
        /// </summary>
        List<ElencoOggetti> lstElencoOggetti = new List<ElencoOggetti>();

        /// <summary>
        /// Only stores the requested setup ID and builds the XAML; nothing is read from the
        /// database until the window is loaded and rendered.
        /// </summary>
        public frmSetupClassifica(int IdSetup)
        {
            this.ID_SETUP = IdSetup;
            
            InitializeComponent();
        }
        /// <summary>
        /// One grid row: a numeric ID from 1 to 11 that the double-click handler matches on, the
        /// display name in OGGETTO, and the text and background colours as "A;R;G;B;" strings or
        /// whatever text the database holds. LoadSetup_Classifica always sets TESTO and SFONDO to
        /// empty strings.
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
        
            public ElencoOggetti()
            {
            }
        }
        #region OPERAZIONI PER FORM

        #region Load_Form
        /// <summary>
        /// First half of the opening sequence. With inCarica set, it translates the captions, fills
        /// the combo and then selects ID_SETUP, so the SelectionChanged events raised by these
        /// assignments load nothing yet.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            inCarica = true;
            SettaLingua();
            cmbTabSupport_Loaded();
            // Replaces the default selection of ID 1 made in cmbTabSupport_Loaded with the setup
            // requested by the caller.
            cmbTabSupport.SelectedValue = ID_SETUP;
        }

        /// <summary>
        /// Second half of the opening sequence. The setup row is loaded only once the content has
        /// been rendered, because ColoraCelle looks up realized DataGrid rows and cells to paint
        /// them. inCarica is cleared afterwards so that later user selections reload the grid.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            LoadSetup_Classifica();
            inCarica = false;
        }

        /// <summary>
        /// Every close, including the title-bar button, reports inModifica as the dialog result, so
        /// a save followed by a cancel still tells the caller that data changed.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.DialogResult = inModifica;
        }
        #endregion Load_Form

        /// <summary>
        /// When the window was opened with ShowDialog, assigning DialogResult closes it, and
        /// Window_Closing then assigns inModifica again. Edits not yet saved are dropped.
        /// </summary>
        private void btnChiudi_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = inModifica;
        }
        /// <summary>
        /// Saves and keeps the window open; SalvaDati reloads the record afterwards, so the form
        /// shows what was written.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            SalvaDati();
        }

        /// <summary>
        /// Closes even when SalvaDati reported an error, because SalvaDati shows its own message
        /// and returns without signalling failure. The dialog result then reflects only earlier
        /// successful saves.
        /// </summary>
        private void btnOKEsci_Click(object sender, RoutedEventArgs e)
        {
            SalvaDati();
            this.Close();
        }
        /// <summary>
        /// Opens the generic support-table editor on TAB_CONFIGURAZIONE_CLASSIFICA, titled in
        /// Italian when App.iLingua is 4 and in English otherwise.
        /// </summary>
        private void btnTipologia_Click(object sender, RoutedEventArgs e)
        {
            string sTitolo = "Tipologia Setup Classifica";
            if (App.iLingua != 4) // Inglese
            { sTitolo = "Classification Setup Type"; }
            frmTabSupporto oFrmTabSupporto = new frmTabSupporto("TAB_CONFIGURAZIONE_CLASSIFICA", sTitolo);
            // ShowDialog returns bool?, so both true and null lead to a reload here and only an
            // explicit false skips it. The reload refills the combo, which resets the selection to
            // ID 1, and loads that record, with inCarica guarding the combo events in between.
            if (oFrmTabSupporto.ShowDialog() != false)
            {
                inCarica = true;
                cmbTabSupport_Loaded();
                LoadSetup_Classifica();
                inCarica = false;
            }
        }

        /// <summary>
        /// Lets the user pick the grid font with the Windows Forms FontDialog. The choice only
        /// updates FontDefault and the summary text, and it reaches the database on the next
        /// SalvaDati.
        /// </summary>
        private void btnFont_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FontDialog fontDialog1 = new System.Windows.Forms.FontDialog();
            // Seeds the dialog with a copy of FontDefault (name, size and style) when the summary
            // has text; an empty summary leaves the dialog on its own initial font.
            if (txtCarattereGriglia.Text != "")
            {
                fontDialog1.Font = new System.Drawing.Font(FontDefault.Name, FontDefault.Size, FontDefault.Style);
            }
            if (fontDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                System.Drawing.Font FontCorrente = fontDialog1.Font;
                // Setting Text to an empty string clears the previous inlines before the summary
                // is rebuilt in the same layout that LoadSetup_Classifica uses.
                txtCarattereGriglia.Text = "";
                txtCarattereGriglia.Inlines.Add("Font: ");
                // Each value ends with a carriage return to separate the four entries. Bold and
                // Italic print as True or False, the same text that SalvaDati stores and
                // LoadSetup_Classifica compares, upper-cased, with "TRUE".
                txtCarattereGriglia.Inlines.Add(new Bold(new Run(FontCorrente.Name.ToString() + "\r")));
                txtCarattereGriglia.Inlines.Add("Dimensione: ");
                txtCarattereGriglia.Inlines.Add(new Bold(new Run(FontCorrente.Size.ToString() + "\r")));
                txtCarattereGriglia.Inlines.Add("Grassetto: ");
                txtCarattereGriglia.Inlines.Add(new Bold(new Run(FontCorrente.Bold.ToString() + "\r")));
                txtCarattereGriglia.Inlines.Add("Corsivo: ");
                txtCarattereGriglia.Inlines.Add(new Bold(new Run(FontCorrente.Italic.ToString() + "\r")));
                // FontDefault keeps the dialog's exact size, for example 11.25 points; SalvaDati
                // clamps it to the range 10 to 50 only when saving.
                FontDefault = fontDialog1.Font;
            }
        }
        #endregion OPERAZIONI PER FORM

        #region OPERAZIONI PER DATABASE
        #region Load_DataBase
        /// <summary>
        /// Fills the setup-type combo from TAB_CONFIGURAZIONE_CLASSIFICA ordered by ID, showing
        /// DESCRIZIONE under the alias TIPOLOGIA and using ID as the value. The wait cursor is
        /// cleared on both the success path and the error path, and clsDB.CloseConnection runs in
        /// finally.
        /// </summary>
        private void cmbTabSupport_Loaded()
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            DataSet oDataset = new DataSet();
            OleDbConnection Conn = new OleDbConnection();
            Conn = GestgareVS.clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            try
            {
                string query = " SELECT T1.ID as ID,T1.DESCRIZIONE AS TIPOLOGIA  FROM TAB_CONFIGURAZIONE_CLASSIFICA T1  " +
                               " ORDER BY T1.ID";

                OleDbDataAdapter adapter = new OleDbDataAdapter(query, Conn);
                adapter.Fill(oDataset, "t");

                // The DataView becomes the item source and the two column names become the display
                // and value paths, so SelectedValue is the ID that LoadSetup_Classifica and
                // SalvaDati use as their filter.
                cmbTabSupport.ItemsSource = oDataset.Tables["t"].DefaultView;
                cmbTabSupport.DisplayMemberPath = oDataset.Tables["t"].Columns["TIPOLOGIA"].ToString();
                cmbTabSupport.SelectedValuePath = oDataset.Tables["t"].Columns["ID"].ToString();
                // Assigning SelectedValue raises SelectionChanged, which is why callers set
                // inCarica first. The selection is set to ID 1 here, and Window_Loaded then moves
                // it to ID_SETUP.
                if (oDataset.Tables.Count > 0) cmbTabSupport.SelectedValue = 1;
                else cmbTabSupport.SelectedValue = 0;
                adapter.Dispose();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show(ex.Message.ToString(), "Load Table DB TAB_CONFIGURAZIONE_CLASSIFICA ", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
            }
            finally
            {
                clsDB.CloseConnection(Conn);
            }
        }
        /// <summary>
        /// Reads the SETUP_CLASSIFICA row for the selected type and spreads it over the form:
        /// eleven colour rows in lstElencoOggetti, the numeric text boxes, the four SI/NO radio
        /// pairs, and FontDefault with its summary. After the reader is closed it rebinds the grid
        /// and calls ColoraCelle. The list is cleared first, so when no row matches, the grid ends
        /// up empty while the other controls keep their previous values.
        /// </summary>
        private void LoadSetup_Classifica()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            OleDbConnection Conn = new OleDbConnection();
            Conn = GestgareVS.clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand myCommand = new OleDbCommand();
            lstElencoOggetti.Clear();
            try
            {
                // The selected value is converted to Int32 before concatenation, so only a number
                // reaches the SQL text. A null selection makes ToString throw, and the catch below
                // shows the error.
                string query = " select * FROM SETUP_CLASSIFICA where ID_TAB_CONFIGURAZIONE_CLASSIFICA= "
                             + Convert.ToInt32(cmbTabSupport.SelectedValue.ToString());
                myCommand.Connection = Conn;
                myCommand.CommandText = query;
                
                OleDbDataReader oleReader = myCommand.ExecuteReader();
                // Each matching row appends eleven more items, so two rows with the same type ID
                // would give 22 entries and the text boxes would show the last row.
                while (oleReader.Read())
                {
                    if (oleReader.HasRows == true)
                    {
                        // IDs 1 to 11 and this add order are what SalvaDati's indexes 0 to 10 and
                        // the double-click ID lookup rely on. A NULL colour column becomes an
                        // empty string here, which ColoraCelle paints with its default colour.
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 1, OGGETTO = sGridOggettoTitolo, TESTO = "", COLOR_TESTO = oleReader["COLORE_TITOLO_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_TITOLO_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 2, OGGETTO = sGridOggettoTestata, TESTO = "", COLOR_TESTO = oleReader["COLORE_TESTATA_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_TESTATA_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 3, OGGETTO = sGridOggettoTestataClassifica, TESTO = "", COLOR_TESTO = oleReader["COLORE_TESTATA_CLASS_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_TESTATA_CLASS_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 4, OGGETTO = sGridOggettoSpecialita, TESTO = "", COLOR_TESTO = oleReader["COLORE_SPECIALITA_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_SPECIALITA_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 5, OGGETTO = sGridOggettoPosizione, TESTO = "", COLOR_TESTO = oleReader["COLORE_POSIZIONE_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_POSIZIONE_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 6, OGGETTO = sGridOggettoPettorale, TESTO = "", COLOR_TESTO = oleReader["COLORE_PETTORALE_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_PETTORALE_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 7, OGGETTO = sGridOggettoNominativo, TESTO = "", COLOR_TESTO = oleReader["COLORE_NOMINATIVO_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_NOMINATIVO_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 8, OGGETTO = sGridOggettoCategoria, TESTO = "", COLOR_TESTO = oleReader["COLORE_CATEGORIA_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_CATEGORIA_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 9, OGGETTO = sGridOggettoTotali, TESTO = "", COLOR_TESTO = oleReader["COLORE_TOTALI_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_TOTALI_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 10, OGGETTO = sGridOggettoSerie, TESTO = "", COLOR_TESTO = oleReader["COLORE_SERIE_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_SERIE_S"].ToString() });
                        lstElencoOggetti.Add(new ElencoOggetti() { ID = 11, OGGETTO = sGridOggettoPettoralePremio, TESTO = "", COLOR_TESTO = oleReader["COLORE_PETTORALE_PREMIO_T"].ToString(), SFONDO = "", COLOR_SFONDO = oleReader["COLORE_PETTORALE_PREMIO_S"].ToString() });
                        
                        txtFrequenza.Text = oleReader["FREQUENZA"].ToString();
                        // An empty or NULL multiplier shows as 1, the same default that SalvaDati
                        // writes for an empty box; FREQUENZA, RITARDO_SCO and N_PRIMI are shown as
                        // stored, empty included.
                        txtMoltiplicatoreVelocita.Text = string.IsNullOrEmpty(oleReader["MOLTIPLICATORE_VELOCITA"].ToString()) ? "1" : oleReader["MOLTIPLICATORE_VELOCITA"].ToString();
                        txtRitardoSco.Text = oleReader["RITARDO_SCO"].ToString();
                        
                        txtZPrimi.Text = oleReader["N_PRIMI"].ToString();

                        // Any value other than "SI", NULL included, selects the NO button of the
                        // pair; the same rule applies to VIS_8SERIE and FONT_AUTOMATICO below.
                        if (oleReader["DET_SQUADRE"].ToString() == "SI")
                        { rbDetSquadreSI.IsChecked = true; }
                        else
                        { rbDetSquadreNO.IsChecked = true; }
                        if (oleReader["VIS_8SERIE"].ToString() == "SI")
                        { rbZ8SerieSI.IsChecked = true; }
                        else
                        { rbZ8SerieNO.IsChecked = true; }

                        if (oleReader["FONT_AUTOMATICO"].ToString() == "SI")
                        { rbGrandezzaFontSI.IsChecked = true; }
                        else
                        { rbGrandezzaFontNO.IsChecked = true; }

                        // Unlike the three pairs above, an empty or NULL VISUALIZZA_PETTORALE
                        // selects SI; only some other value selects NO.
                        if (oleReader["VISUALIZZA_PETTORALE"].ToString() == "SI" ||
                            oleReader["VISUALIZZA_PETTORALE"].ToString() == "") 
                        { rbVisPettoraleSI.IsChecked = true; }
                        else
                        { rbVisPettoraleNO.IsChecked = true; }

                        // The summary is rebuilt from the raw CARATTERE_* strings, so it shows
                        // exactly what is stored, before the size is rounded for FontDefault
                        // below.
                        txtCarattereGriglia.Text = "";
                        txtCarattereGriglia.Inlines.Add("Font: ");
                        txtCarattereGriglia.Inlines.Add(new Bold(new Run(oleReader["CARATTERE_FONT"].ToString() + "\r")));
                        txtCarattereGriglia.Inlines.Add("Dimensione: ");
                        txtCarattereGriglia.Inlines.Add(new Bold(new Run(oleReader["CARATTERE_DIMENSIONE"].ToString() + "\r")));
                        txtCarattereGriglia.Inlines.Add("Grassetto: ");
                        txtCarattereGriglia.Inlines.Add(new Bold(new Run(oleReader["CARATTERE_GRASSETTO"].ToString() + "\r")));
                        txtCarattereGriglia.Inlines.Add("Corsivo: ");
                        txtCarattereGriglia.Inlines.Add(new Bold(new Run(oleReader["CARATTERE_CORSIVO"].ToString() + "\r")));

                        // The stored size goes through decimal and then Convert.ToInt32, which
                        // rounds to the nearest integer with ties going to even. For example, 12.5
                        // becomes 12, 13.5 becomes 14 and 12.7 becomes 13. Bold and italic come
                        // from the "True" text of their columns.
                        FontDefault = new System.Drawing.Font(oleReader["CARATTERE_FONT"].ToString(), Convert.ToInt32(Convert.ToDecimal(oleReader["CARATTERE_DIMENSIONE"].ToString())),
                            (oleReader["CARATTERE_GRASSETTO"].ToString().ToUpper() == "TRUE" ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular) | (oleReader["CARATTERE_CORSIVO"].ToString().ToUpper() == "TRUE" ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Regular));

                    }        
                }
                // The reader is closed before the grid is bound and painted; the connection itself
                // stays open until the finally block.
                oleReader.Close();

                // Rebinding the same list instance and refreshing makes the grid regenerate its
                // rows for the new contents before ColoraCelle looks up their cells.
                dbGridElenco.ItemsSource = lstElencoOggetti;
                dbGridElenco.Items.Refresh();
                ColoraCelle();
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(ex.Message.ToString(), "Load Table SETUP_CLASSIFICA", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
            }
            finally
            {
                clsDB.CloseConnection(Conn);
            }
        }
        #endregion Load_DataBase

        #region Save_DataBase
        /// <summary>
        /// Writes every field of the form to the SETUP_CLASSIFICA row whose
        /// ID_TAB_CONFIGURAZIONE_CLASSIFICA equals the selected combo value. Radio pairs become
        /// "SI" unless their NO button is checked, empty text boxes get defaults, and the font size
        /// is clamped. On success it sets inModifica, shows a confirmation and reloads; on any
        /// exception it shows the message and returns without reloading, leaving inModifica
        /// unchanged.
        /// </summary>
        private void SalvaDati()
        {
            string Query="";
            OleDbConnection Conn = new OleDbConnection();
            Conn = GestgareVS.clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand update_Command = new OleDbCommand();
            // A pair where neither button is checked is saved as "SI", because only a checked NO
            // button gives "NO".
            string sDetSquadre = "SI"; if (rbDetSquadreNO.IsChecked == true) { sDetSquadre = "NO"; }

            string sVis8Serie = "SI"; if (rbZ8SerieNO.IsChecked == true) { sVis8Serie = "NO"; }

            string sGrandezzaFont = "SI"; if (rbGrandezzaFontNO.IsChecked == true) { sGrandezzaFont = "NO"; }

            string sVisPettorale = "SI"; if (rbVisPettoraleNO.IsChecked == true) { sVisPettorale = "NO"; }

            try
            {
                // OleDb binds parameters by position, not by name, so the AddWithValue calls below
                // must follow the exact order of the placeholders in this text, ending with @ID
                // for the WHERE clause.
                Query = "update SETUP_CLASSIFICA " +
                "   set COLORE_TITOLO_T=@COLORE_TITOLO_T,COLORE_TITOLO_S=@COLORE_TITOLO_S, " +
                "       COLORE_TESTATA_T=@COLORE_TESTATA_T,COLORE_TESTATA_S=@COLORE_TESTATA_S, " +
                "       COLORE_TESTATA_CLASS_T=@COLORE_TESTATA_CLASS_T,COLORE_TESTATA_CLASS_S=@COLORE_TESTATA_CLASS_S, " +
                "       COLORE_SPECIALITA_T=@COLORE_SPECIALITA_T,COLORE_SPECIALITA_S=@COLORE_SPECIALITA_S, " +
                "       COLORE_POSIZIONE_T=@COLORE_POSIZIONE_T,COLORE_POSIZIONE_S=@COLORE_POSIZIONE_S, " +
                "       COLORE_PETTORALE_T=@COLORE_PETTORALE_T,COLORE_PETTORALE_S=@COLORE_PETTORALE_S, " +
                "       COLORE_NOMINATIVO_T=@COLORE_NOMINATIVO_T,COLORE_NOMINATIVO_S=@COLORE_NOMINATIVO_S, " +
                "       COLORE_CATEGORIA_T=@COLORE_CATEGORIA_T,COLORE_CATEGORIA_S=@COLORE_CATEGORIA_S, " +
                "       COLORE_TOTALI_T=@COLORE_TOTALI_T,COLORE_TOTALI_S=@COLORE_TOTALI_S, " +
                "       COLORE_SERIE_T=@COLORE_SERIE_T,COLORE_SERIE_S=@COLORE_SERIE_S, " +
                "       COLORE_PETTORALE_PREMIO_T=@COLORE_PETTORALE_PREMIO_T,COLORE_PETTORALE_PREMIO_S=@COLORE_PETTORALE_PREMIO_S, " +
                "       FREQUENZA=@FREQUENZA,RITARDO_SCO=@RITARDO_SCO,DET_SQUADRE=@DET_SQUADRE,VIS_8SERIE=@VIS_8SERIE,N_PRIMI=@N_PRIMI, " +
                "       CARATTERE_FONT=@CARATTERE_FONT,CARATTERE_DIMENSIONE=@CARATTERE_DIMENSIONE,CARATTERE_GRASSETTO=@CARATTERE_GRASSETTO,CARATTERE_CORSIVO=@CARATTERE_CORSIVO,FONT_AUTOMATICO=@FONT_AUTOMATICO, " +
                "       VISUALIZZA_PETTORALE=@VISUALIZZA_PETTORALE,MOLTIPLICATORE_VELOCITA=@MOLTIPLICATORE_VELOCITA " +
                " where ID_TAB_CONFIGURAZIONE_CLASSIFICA=@ID;";
                
                update_Command.Connection = Conn;
                update_Command.CommandText = Query;
                update_Command.Prepare();

                // Index 0 is the TITOLO row, index 1 is TESTATA, and so on up to index 10 for
                // PETTORALE (A PREMIO), following the add order in LoadSetup_Classifica. If the
                // list is empty because no row was loaded, this indexer throws
                // ArgumentOutOfRangeException and the general catch shows it, so nothing is
                // written.
                update_Command.Parameters.AddWithValue("@COLORE_TITOLO_T", lstElencoOggetti[0].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_TITOLO_S", lstElencoOggetti[0].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_TESTATA_T", lstElencoOggetti[1].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_TESTATA_S", lstElencoOggetti[1].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_TESTATA_CLASS_T", lstElencoOggetti[2].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_TESTATA_CLASS_S", lstElencoOggetti[2].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_SPECIALITA_T", lstElencoOggetti[3].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_SPECIALITA_S", lstElencoOggetti[3].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_POSIZIONE_T", lstElencoOggetti[4].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_POSIZIONE_S", lstElencoOggetti[4].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_PETTORALE_T", lstElencoOggetti[5].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_PETTORALE_S", lstElencoOggetti[5].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_NOMINATIVO_T", lstElencoOggetti[6].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_NOMINATIVO_S", lstElencoOggetti[6].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_CATEGORIA_T", lstElencoOggetti[7].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_CATEGORIA_S", lstElencoOggetti[7].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_TOTALI_T", lstElencoOggetti[8].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_TOTALI_S", lstElencoOggetti[8].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_SERIE_T", lstElencoOggetti[9].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_SERIE_S", lstElencoOggetti[9].COLOR_SFONDO);

                update_Command.Parameters.AddWithValue("@COLORE_PETTORALE_PREMIO_T", lstElencoOggetti[10].COLOR_TESTO);
                update_Command.Parameters.AddWithValue("@COLORE_PETTORALE_PREMIO_S", lstElencoOggetti[10].COLOR_SFONDO);

                // Empty boxes are saved with defaults: 20 for FREQUENZA, 0 for RITARDO_SCO and 0
                // for N_PRIMI, the value the caption set in SettaLingua describes as all.
                update_Command.Parameters.AddWithValue("@FREQUENZA", (string.IsNullOrEmpty(txtFrequenza.Text.ToString()) ? "20" : txtFrequenza.Text.ToString()));
                update_Command.Parameters.AddWithValue("@RITARDO_SCO", (string.IsNullOrEmpty(txtRitardoSco.Text.ToString()) ? "0" : txtRitardoSco.Text.ToString()));
                update_Command.Parameters.AddWithValue("@DET_SQUADRE", sDetSquadre);
                update_Command.Parameters.AddWithValue("@VIS_8SERIE", sVis8Serie);
                
                update_Command.Parameters.AddWithValue("@N_PRIMI", (string.IsNullOrEmpty(txtZPrimi.Text.ToString()) ? "0" : txtZPrimi.Text.ToString()));


                // FontDefault must already hold a font at this point; LoadSetup_Classifica or the
                // font dialog fills it.
                update_Command.Parameters.AddWithValue("@CARATTERE_FONT", FontDefault.Name);
                // The size is clamped to the range 10 to 50: 8 is stored as 10, 72 as 50, and
                // 12.75 stays 12.75. The two bounds are passed as int and the middle case as the
                // float size.
                if (FontDefault.Size < 10)
                    update_Command.Parameters.AddWithValue("@CARATTERE_DIMENSIONE", 10);
                else if (FontDefault.Size > 50)
                    update_Command.Parameters.AddWithValue("@CARATTERE_DIMENSIONE", 50);
                else
                    update_Command.Parameters.AddWithValue("@CARATTERE_DIMENSIONE", FontDefault.Size);

                // bool.ToString gives "True" or "False", which LoadSetup_Classifica upper-cases
                // and compares with "TRUE" when it rebuilds the font style.
                update_Command.Parameters.AddWithValue("@CARATTERE_GRASSETTO", FontDefault.Bold.ToString());
                update_Command.Parameters.AddWithValue("@CARATTERE_CORSIVO", FontDefault.Italic.ToString());
                update_Command.Parameters.AddWithValue("@FONT_AUTOMATICO", sGrandezzaFont);
                update_Command.Parameters.AddWithValue("@VISUALIZZA_PETTORALE", sVisPettorale);
                
                update_Command.Parameters.AddWithValue("@MOLTIPLICATORE_VELOCITA", (string.IsNullOrEmpty(txtMoltiplicatoreVelocita.Text.ToString()) ? "1" : txtMoltiplicatoreVelocita.Text.ToString()));

                // The ID is passed as the text of the selected value, last, matching the position
                // of @ID in the WHERE clause.
                update_Command.Parameters.AddWithValue("@ID", cmbTabSupport.SelectedValue.ToString());

                update_Command.ExecuteNonQuery();
                update_Command.Parameters.Clear();
                // Set only after ExecuteNonQuery has returned, so an update that throws leaves the
                // dialog result as it was.
                inModifica = true;
            }
            catch (OleDbException ex)
            {
                // Any error, whether from the database or not, gets the same message. The early
                // return skips the confirmation and the reload, so the form keeps the user's
                // unsaved values.
                System.Windows.MessageBox.Show(ex.Message.ToString(), "Save SETUP_CLASSIFICA", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                return;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message.ToString(), "Save SETUP_CLASSIFICA", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                return;
            }
            finally
            {
                // The command is disposed and the connection closed on every path, including the
                // early returns from both catch blocks.
                update_Command.Dispose();
                clsDB.CloseConnection(Conn);
            }
            // Language 4 is Italian, as in SettaLingua; any other value gives the English text.
            if (App.iLingua == 4)
                System.Windows.MessageBox.Show("Salvataggio Effettuato!", "Informazione", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
            else
                System.Windows.MessageBox.Show("Saving made!", "Information", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);

            btnChiudi.Focus();
            // Reloading re-reads the row just written, rebuilds lstElencoOggetti and repaints the
            // grid, so the form shows the stored values; for example, a 72-point font choice then
            // appears as 50.
            LoadSetup_Classifica();
        }
                
        #endregion Save_DataBase
        #endregion OPERAZIONI PER DATABASE
        #region OPERAZIONI PER CONTROLLI

        /// <summary>
        /// Paints the colour cells of dbGridElenco from its items: column 2 from COLOR_TESTO and
        /// column 4 from COLOR_SFONDO. Background and foreground get the same brush, so each cell
        /// shows only a solid swatch. Any exception, such as a malformed colour string or a cell
        /// that cannot be found, stops the painting and is shown in a message box.
        /// </summary>
        private void ColoraCelle()
        {
            // Fallback colour for empty values: white with alpha 200, so slightly transparent.
            byte colorADefault = 200;
            byte colorRDefault = 255;
            byte colorGDefault = 255;
            byte colorBDefault = 255;
          
            try
            {
                // --------------------------------------------------------------------------------
                // COLORE DEFAULT
                // --------------------------------------------------------------------------------
                Color Colore = Color.FromArgb(colorADefault, colorRDefault, colorGDefault, colorBDefault);
                var brushColore = new SolidColorBrush(Colore);

                // Scrolls to the top and forces a layout pass so that rows exist before GetCell
                // asks for their containers; the DataGrid creates row containers only for rows
                // that have been brought into view.
                if (dbGridElenco.Items.Count > 0)
                { dbGridElenco.ScrollIntoView(dbGridElenco.Items[0]); }
                dbGridElenco.UpdateLayout();

                for (int j = 0; j < dbGridElenco.Items.Count; j++)
                {
                    // Each row is scrolled into view before its cells are looked up, for the same
                    // reason.
                    dbGridElenco.ScrollIntoView(dbGridElenco.Items[j]);
                    DataGridCell cell = GetCell(j, 2, dbGridElenco);
                    string sColore = ((ElencoOggetti)dbGridElenco.Items[j]).COLOR_TESTO.ToString();
                    // A stored value such as "255;0;128;255;" splits into five parts, the last one
                    // empty, and the first four give A=255, R=0, G=128, B=255. An empty value
                    // splits into one empty part and takes the default branch. Parts that are not
                    // numbers from 0 to 255, or fewer than four parts as in "1;2", make
                    // Convert.ToByte or the indexer throw and end in the catch.
                    string[] arrColore = sColore.Split(';');
                    if (arrColore.Length > 1)
                    {
                        colorA = Convert.ToByte(arrColore[0].ToString());
                        colorR = Convert.ToByte(arrColore[1].ToString());
                        colorG = Convert.ToByte(arrColore[2].ToString());
                        colorB = Convert.ToByte(arrColore[3].ToString());
                    }
                    else // caso di null dal DataBase
                    {
                        colorA = colorADefault;
                        colorR = colorRDefault;
                        colorG = colorGDefault;
                        colorB = colorBDefault;
                    }
                    Colore = Color.FromArgb(colorA, colorR, colorG, colorB);
                    brushColore = new SolidColorBrush(Colore);

                    // Using the same brush for the foreground hides any text in the cell.
                    cell.Background = brushColore;
                    cell.Foreground = brushColore;
                    
                    // The same parsing is applied to the background colour in column 4. Indexes 2
                    // and 4 are the columns whose headers SettaLingua sets to the text and
                    // background names.
                    cell = GetCell(j, 4, dbGridElenco);
                    sColore = ((ElencoOggetti)dbGridElenco.Items[j]).COLOR_SFONDO.ToString();
                    arrColore = sColore.Split(';');
                    if (arrColore.Length > 1)
                    {
                        colorA = Convert.ToByte(arrColore[0].ToString());
                        colorR = Convert.ToByte(arrColore[1].ToString());
                        colorG = Convert.ToByte(arrColore[2].ToString());
                        colorB = Convert.ToByte(arrColore[3].ToString());
                    }
                    else // caso di null dal DataBase
                    {
                        colorA = colorADefault;
                        colorR = colorRDefault;
                        colorG = colorGDefault;
                        colorB = colorBDefault;
                    }
                     Colore = Color.FromArgb(colorA, colorR, colorG, colorB);
                     brushColore = new SolidColorBrush(Colore);


                    cell.Background = brushColore;
                    cell.Foreground = brushColore;
                    

                    

                }


            }
            catch (System.Exception except)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(except.Message, "COLORA CELLE", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
            }
        }
        /// <summary>
        /// Changes one colour of the double-clicked row. The row comes from the grid's selection,
        /// and the column comes from walking up the visual tree from the clicked element to its
        /// DataGridCell and reading its header. The chosen colour is written into the matching
        /// lstElencoOggetti entry as "A;R;G;B;" and the grid is repainted; nothing is saved until
        /// SalvaDati.
        /// </summary>
        private void dbGridElenco_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Does nothing while the grid is not visible.
            if (dbGridElenco.Visibility == Visibility.Visible)
            {
                if (dbGridElenco.SelectedIndex < 0)
                {
                    if (App.iLingua == 4)
                        MessageBox.Show("Nessuna riga selezionata", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    else
                        MessageBox.Show("No row selected", "Caution", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);

                    return;
                }
                var nomeColonna = "";
                int id = ((ElencoOggetti)dbGridElenco.SelectedItem).ID;
                var element = e.OriginalSource as DependencyObject;
                // The click usually lands on a child of the cell, such as its text or border, so
                // parents are followed until a DataGridCell is found. A click outside any cell,
                // such as on a column header, reaches null and returns.
                while (element != null && !(element is DataGridCell))
                {
                    element = VisualTreeHelper.GetParent(element);
                }
                if (element == null) return;
                if (element is DataGridCell)
                {
                    var cellInfo = element as DataGridCell;
                    cellInfo.Focus();
                    nomeColonna = cellInfo.Column.Header.ToString();
                }
               

                // The dialog opens on the last colour picked in this window, not on the cell's
                // current colour.
                System.Windows.Forms.ColorDialog _colorDialog = new System.Windows.Forms.ColorDialog();
                _colorDialog.Color = this.ColorDefault;

                if ((_colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK))
                {
                    this.ColorDefault = _colorDialog.Color;
                    // The shared channel fields are overwritten here and read right away to build
                    // the stored string; ColoraCelle overwrites them again when it repaints.
                    colorA = _colorDialog.Color.A;
                    colorR = _colorDialog.Color.R;
                    colorG = _colorDialog.Color.G;
                    colorB = _colorDialog.Color.B;
                    // -----------------------------------------
                    System.Drawing.Color Colore = _colorDialog.Color;
                    System.Windows.Media.Color colore = System.Windows.Media.Color.FromArgb(Colore.A, _colorDialog.Color.R, _colorDialog.Color.G, _colorDialog.Color.B);
                    var brushColore = new SolidColorBrush(colore);
                    // -----------------------------------------
                    for (int j = 0; j < lstElencoOggetti.Count; j++)
                    {
                        // Rows are matched by the ID of the selected item; with one loaded row,
                        // each ID from 1 to 11 appears once.
                        if (lstElencoOggetti[j].ID == id)
                        {
                            // The header text depends on the language chosen in SettaLingua, so
                            // Italian compares with TESTO and SFONDO and English with TEXT and
                            // BACKGROUND. A double-click on any other column still opens the
                            // dialog but changes nothing. For example, opaque pure blue is stored
                            // as "255;0;0;255;".
                            if (App.iLingua == 4)
                            {
                                if (nomeColonna == "TESTO")
                                    lstElencoOggetti[j].COLOR_TESTO = colorA + ";" + colorR + ";" + colorG + ";" + colorB + ";";
                                else if (nomeColonna == "SFONDO")
                                    lstElencoOggetti[j].COLOR_SFONDO = colorA + ";" + colorR + ";" + colorG + ";" + colorB + ";";
                            }
                            else
                            {
                                if (nomeColonna == "TEXT")
                                    lstElencoOggetti[j].COLOR_TESTO = colorA + ";" + colorR + ";" + colorG + ";" + colorB + ";";
                                else if (nomeColonna == "BACKGROUND")
                                    lstElencoOggetti[j].COLOR_SFONDO = colorA + ";" + colorR + ";" + colorG + ";" + colorB + ";";
                                
                            }
                        }
                    }
                    // Repaints every row, not only the changed one.
                    ColoraCelle();
                }

            }

        }
        /// <summary>
        /// Finds the cell at a row and column index. It takes the row's container from the grid's
        /// generator, searches its visual tree for the DataGridCellsPresenter and asks that
        /// presenter's generator for the cell at the column index. It relies on the row having been
        /// realized, which is why ColoraCelle scrolls each row into view first, and it returns null
        /// when the cell container does not exist.
        /// </summary>
        public DataGridCell GetCell(int rowIndex, int columnIndex, DataGrid dg)
        {
            DataGridRow rowContainer = dg.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            System.Windows.Controls.Primitives.DataGridCellsPresenter presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(rowContainer);
            DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
            return cell;
        }
        /// <summary>
        /// Depth-first search of the visual tree below parent. Each child is tested before its own
        /// subtree is searched, and the first descendant of type T found is returned, or null when
        /// there is none.
        /// </summary>
        private static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                    child = GetVisualChild<T>(v);
                if (child != null)
                    break;
            }
            return child;
        }

        #region CONTROLLI CMB E TXT
        #region cmbTabSupport
        /// <summary>
        /// Return, Tab, PageDown and PageUp all move focus to the Save button. Key names come from
        /// Key.ToString, where Next and PageDown, Prior and PageUp, and Return and Enter each name
        /// one value, and ToString may return either name of such a pair; that is why PageUp is
        /// tested under both names.
        /// </summary>
        private void cmbTabSupport_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Tab" || (e.Key).ToString() == "Return")
                btnOK.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                btnOK.Focus();
        }
        /// <summary>
        /// A user-driven selection reloads the setup of the new type and discards unsaved edits of
        /// the previous one; selections made by code while inCarica is set are ignored.
        /// </summary>
        private void cmbTabSupport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (inCarica) return;

            LoadSetup_Classifica();
        }
        /// <summary>
        /// Yellow marks the focused control and white restores it on leaving; the same pair of
        /// handlers is repeated for each text box below.
        /// </summary>
        private void cmbTabSupport_GotFocus(object sender, RoutedEventArgs e)
        {
            cmbTabSupport.Background = System.Windows.Media.Brushes.Yellow;
        }
        private void cmbTabSupport_LostFocus(object sender, RoutedEventArgs e)
        {
            cmbTabSupport.Background = System.Windows.Media.Brushes.White;
        }
        #endregion cmbTabSupport
        #region txtFrequenza
        /// <summary>
        /// Blocks any input whose last character is not a digit, so the box takes integers only;
        /// decimalWasHandled stays false here, so a dot is rejected too. Char.IsDigit also accepts
        /// decimal digits from other scripts.
        /// </summary>
        private void txtFrequenza_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Boolean decimalWasHandled = false;
            if (!(Char.IsDigit(e.Text, e.Text.Length - 1)) && decimalWasHandled == false)
            {
                // Marking the event handled consumes the input, so the character never reaches the
                // TextBox.
                e.Handled = true;
            }

        }
        /// <summary>
        /// Forward keys go to txtMoltiplicatoreVelocita and PageUp goes back to the Save button,
        /// making the text boxes a chain from frequency to multiplier to delay to the first-n box
        /// and then to Save.
        /// </summary>
        private void txtFrequenza_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return" || (e.Key).ToString() == "Tab")
                txtMoltiplicatoreVelocita.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                btnOK.Focus();
        }
        private void txtFrequenza_LostFocus(object sender, RoutedEventArgs e)
        {
            txtFrequenza.Background = System.Windows.Media.Brushes.White;
        }
        private void txtFrequenza_GotFocus(object sender, RoutedEventArgs e)
        {
            txtFrequenza.Background = System.Windows.Media.Brushes.Yellow;
        }
        #endregion txtFrequenza
        #region txtMoltiplicatoreVelocita
        /// <summary>
        /// Same integer-only filter as txtFrequenza.
        /// </summary>
        private void txtMoltiplicatoreVelocita_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Boolean decimalWasHandled = false;
            if (!(Char.IsDigit(e.Text, e.Text.Length - 1)) && decimalWasHandled == false)
            {
                e.Handled = true;
            }

        }
        /// <summary>
        /// Forward keys go to txtRitardoSco and PageUp goes back to txtFrequenza.
        /// </summary>
        private void txtMoltiplicatoreVelocita_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return" || (e.Key).ToString() == "Tab")
                txtRitardoSco.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                txtFrequenza.Focus();
        }
        private void txtMoltiplicatoreVelocita_LostFocus(object sender, RoutedEventArgs e)
        {
            txtMoltiplicatoreVelocita.Background = System.Windows.Media.Brushes.White;
        }
        private void txtMoltiplicatoreVelocita_GotFocus(object sender, RoutedEventArgs e)
        {
            txtMoltiplicatoreVelocita.Background = System.Windows.Media.Brushes.Yellow;
        }
        #endregion txtMoltiplicatoreVelocita
        #region txtRitardoSco
        /// <summary>
        /// Accepts digits and one decimal point. A "." gets through only while the box has none
        /// yet, so typing "1.5" works but a second "." after it is blocked. Only the last character
        /// of the composed text is tested.
        /// </summary>
        private void txtRitardoSco_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Boolean decimalWasHandled = false;
            if (e.Text == "." && !((TextBox)sender).Text.Contains("."))
            {
                decimalWasHandled = true;
            }

            if (!(Char.IsDigit(e.Text, e.Text.Length - 1)) && decimalWasHandled == false)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Forward keys go to txtZPrimi and PageUp goes back to txtMoltiplicatoreVelocita.
        /// </summary>
        private void txtRitardoSco_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return" || (e.Key).ToString() == "Tab")
                txtZPrimi.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                txtMoltiplicatoreVelocita.Focus();
        }
        private void txtRitardoSco_LostFocus(object sender, RoutedEventArgs e)
        {
            txtRitardoSco.Background = System.Windows.Media.Brushes.White;
        }
        private void txtRitardoSco_GotFocus(object sender, RoutedEventArgs e)
        {
            txtRitardoSco.Background = System.Windows.Media.Brushes.Yellow;
        }

        #endregion txtRitardoSco
        #region rbDetSquadreSI rbDetSquadreNO
        /// <summary>
        /// Both buttons of this pair send Return, PageDown and Tab to Save, and PageUp to
        /// txtRitardoSco.
        /// </summary>
        private void rbDetSquadreSI_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return")
                btnOK.Focus();
            else if ((e.Key).ToString() == "Tab")
                btnOK.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                txtRitardoSco.Focus();
        }
        private void rbDetSquadreNO_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return")
                btnOK.Focus();
            else if ((e.Key).ToString() == "Tab")
                btnOK.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                txtRitardoSco.Focus();
        }
        #endregion rbDetSquadreSI rbDetSquadreNO
        #region rbZ8SerieSI rbZ8SerieNO
        /// <summary>
        /// Unlike the NO button below, Return and PageDown move to txtZPrimi and Tab moves to Save;
        /// PageUp returns to txtRitardoSco from both buttons.
        /// </summary>
        private void rbZ8SerieSI_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return")
                txtZPrimi.Focus();
            else if ((e.Key).ToString() == "Tab")
                btnOK.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                txtRitardoSco.Focus();
        }
        private void rbZ8SerieNO_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return")
                btnOK.Focus();
            else if ((e.Key).ToString() == "Tab")
                txtZPrimi.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                txtRitardoSco.Focus();
        }
        #endregion rbZ8SerieSI rbZ8SerieNO

        #region rbGrandezzaFontSI rbGrandezzaFontNO
        /// <summary>
        /// Return and PageDown go to Save, while Tab and PageUp both go to rbZ8SerieNO; the
        /// VISUALIZZA_PETTORALE pair below behaves the same way.
        /// </summary>
        private void rbGrandezzaFontSI_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return")
                btnOK.Focus();
            else if ((e.Key).ToString() == "Tab")
                rbZ8SerieNO.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                rbZ8SerieNO.Focus();
        }
        private void rbGrandezzaFontNO_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return")
                btnOK.Focus();
            else if ((e.Key).ToString() == "Tab")
                rbZ8SerieNO.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                rbZ8SerieNO.Focus();
        }
        #endregion rbGrandezzaFontSI rbGrandezzaFontNO

        #region rbVisPettoraleSI rbVisPettoraleNO
        private void rbVisPettoraleSI_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return")
                btnOK.Focus();
            else if ((e.Key).ToString() == "Tab")
                rbZ8SerieNO.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                rbZ8SerieNO.Focus();
        }
        private void rbVisPettoraleNO_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return")
                btnOK.Focus();
            else if ((e.Key).ToString() == "Tab")
                rbZ8SerieNO.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                rbZ8SerieNO.Focus();
        }
        #endregion rbVisPettoraleSI rbVisPettoraleNO
        
        #region txtZPrimi
        /// <summary>
        /// Same one-decimal-point filter as txtRitardoSco.
        /// </summary>
        private void txtZPrimi_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Boolean decimalWasHandled = false;
            if (e.Text == "." && !((TextBox)sender).Text.Contains("."))
            {
                decimalWasHandled = true;
            }

            if (!(Char.IsDigit(e.Text, e.Text.Length - 1)) && decimalWasHandled == false)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Forward keys go to Save and PageUp goes back to txtRitardoSco, closing the text box
        /// chain.
        /// </summary>
        private void txtZPrimi_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key).ToString() == "Next" || (e.Key).ToString() == "Return" || (e.Key).ToString() == "Tab")
                btnOK.Focus();
            else if ((e.Key).ToString() == "PageUp" || (e.Key).ToString() == "Prior")
                txtRitardoSco.Focus();
        }
        private void txtZPrimi_LostFocus(object sender, RoutedEventArgs e)
        {
            txtZPrimi.Background = System.Windows.Media.Brushes.White;
        }
        private void txtZPrimi_GotFocus(object sender, RoutedEventArgs e)
        {
            txtZPrimi.Background = System.Windows.Media.Brushes.Yellow;
        }
        #endregion txtZPrimi
        #endregion CONTROLLI CMB E TXT
        #endregion OPERAZIONI PER CONTROLLI
        #region OPERAZIONI CON TRADUZIONE
        /// <summary>
        /// Sets every visible caption for App.iLingua 4 (Italian) or any other value (English).
        /// This includes the grid headers that the double-click handler compares and the row names
        /// that LoadSetup_Classifica uses. It runs once, in Window_Loaded, before the first load.
        /// </summary>
        private void SettaLingua()
        {
            if (App.iLingua == 4) // Italiano
            {
                this.Title = "Setup Classifica [Parametri e Colori]";
                lblTitle.Content = "SETUP CLASSIFICHE";
                lblFiltraNome.Content = "Tipologia Setup:";

                lblTitleColor.Content = "Colori Griglia";
                lblTitleParametri.Content = "Parametri Griglia";
                lblTitleVelocitaScorrimento.Content = "Velocità scorrimento:";
                lblTitleRitardoScorrimento.Content = "Ritardo inizio scorrimento:";

                lblTitleVisDettaglioSquadre.Content = "Visualizza dettaglio squadre:";
                lblTitleVisSquadre8.Content = "Visualizza 8 serie:";
                lblTitleVisPrimiN.Content = "Solo i primi n tiratori:";
                lblTitleVisPrimiN_.Content = "(0=Tutti)";
                
                lblTitleCarattereGriglia.Content = "Carattere Griglia:";
                lblTitleGrandezzaFont.Content = "Grandezza Font Automatica:";

                rbDetSquadreSI.Content = "SI";
                rbZ8SerieSI.Content = "SI";
                rbGrandezzaFontSI.Content = "SI";
                rbVisPettoraleSI.Content = "SI";

                // Columns 1, 2 and 4 are the name, text-colour and background-colour columns, and
                // 2 and 4 are the indexes that ColoraCelle paints.
                dbGridElenco.Columns[1].Header = "OGGETTO";
                dbGridElenco.Columns[2].Header = "TESTO";
                dbGridElenco.Columns[4].Header = "SFONDO";

                // Reassigns the Italian names even though they match the field initialisers, so
                // both branches leave all eleven names set.
                sGridOggettoTitolo = "TITOLO";
                sGridOggettoTestata = "TESTATA";
                sGridOggettoTestataClassifica = "TESTATA CLASSIFICA";
                sGridOggettoSpecialita = "SPECIALITA'";
                sGridOggettoPosizione = "POSIZIONE'";
                sGridOggettoPettorale = "PETTORALE";
                sGridOggettoNominativo = "NOMINATIVO";
                sGridOggettoCategoria = "CATEGORIA";
                sGridOggettoTotali = "TOTALI";
                sGridOggettoSerie = "SERIE";
                sGridOggettoPettoralePremio = "PETTORALE (A PREMIO)";

                btnOK.Content = "Salva";
                btnOKEsci.Content = "Salva/Esci";
                btnChiudi.Content = "Annulla/Chiudi";
            }
            else // Inglese
            {
                this.Title = "Ranking Setup [Parameters and Colors]";
                lblTitle.Content = "CLASSIFICATION SETUP";
                lblFiltraNome.Content = "Setup Type:";

                lblTitleColor.Content = "Grid Colors";
                lblTitleParametri.Content = "Grid parameters";
                lblTitleVelocitaScorrimento.Content = "Scroll speed:";
                lblTitleRitardoScorrimento.Content = "Scroll start delay:";

                lblTitleVisDettaglioSquadre.Content = "Show team details:";
                lblTitleVisSquadre8.Content = "View 8 series:";
                lblTitleVisPrimiN.Content = "Only the first n. Shooters:";
                lblTitleVisPrimiN_.Content = "(0=All)";

                lblTitleCarattereGriglia.Content = "Grid font:";
                lblTitleGrandezzaFont.Content = "Automatic Font Size:";

                rbDetSquadreSI.Content = "YES";
                rbZ8SerieSI.Content = "YES";
                rbGrandezzaFontSI.Content = "YES";
                rbVisPettoraleSI.Content = "YES";

                // These English headers are the strings the double-click handler compares when the
                // language is not 4.
                dbGridElenco.Columns[1].Header = "OBJECT";
                dbGridElenco.Columns[2].Header = "TEXT";
                dbGridElenco.Columns[4].Header = "BACKGROUND";
                
                sGridOggettoTitolo = "TITLE";
                sGridOggettoTestata = "HEADER";
                sGridOggettoTestataClassifica = "CLASSIFICATION HEAD";
                sGridOggettoSpecialita = "SPECIALTY";
                sGridOggettoPosizione = "POSITION'";
                sGridOggettoPettorale = "CHEST";
                sGridOggettoNominativo = "NAME";
                sGridOggettoCategoria = "CATEGORY";
                sGridOggettoTotali = "TOTAL";
                sGridOggettoSerie = "SERIES";
                sGridOggettoPettoralePremio = "PECTORAL (AWARD)";

                btnOK.Content = "Save";
                btnOKEsci.Content = "Save/Exit";
                btnChiudi.Content = "Close";
            }
        }
        #endregion OPERAZIONI CON TRADUZIONE

        
        
    }
}
