/*
 * Shows, for one monitor, the BATTERIE rows of the test date on up to four side-by-side read-only
 * grids, one per field, and scrolls them upward on a timer. The data is reloaded once every grid
 * has scrolled through its rows. FormVisOrdiniTiro_Load sets shared fields in a fixed order: first
 * series per field, then the monitor row from ORDINE_TIRO, then font size, colours and parameters.
 * Only after that does it size the grids, call LoadTable and start timer1. LoadTable joins
 * BATTERIE, PROGRAMMA and ISCRIZIONI into one three-column table per grid, binds them and styles
 * each cell. timer1_Tick moves the grids and calls LoadTable again; Escape closes the form.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace GestgareVS
{
    public partial class FormVisOrdiniTiro : Form
    {
        /// <summary>
        /// Monitor number passed to the constructor. It filters ORDINE_TIRO by its MONITOR column
        /// and, minus one, indexes clsINI.lstListaScreen.
        /// </summary>
        private int NumMonitor;
        /// <summary>
        /// Rows of height HRiga that fit in panel2, set in Load; e.g. a 375 px panel with HRiga 17
        /// gives 22.
        /// </summary>
        private int NumRigheXGriglia;
        /// <summary>
        /// Rows of grid 1 still to scroll past. LoadTable resets it to RowCount and each tick
        /// subtracts NumRigheStep * iBatVid; the other three counters work the same for their
        /// grids.
        /// </summary>
        private int NumRigheVis1;
        private int NumRigheVis2;
        private int NumRigheVis3;
        private int NumRigheVis4;

        /// <summary>
        /// Key into SETUP_ORDINE_TIRO. It stays 1 unless Load_Ordine_Tiro reads an
        /// ID_SETUP_ORDINE_TIRO value, and LoadSetup_Parametri uses it, so the monitor row must be
        /// read first.
        /// </summary>
        private int ID_Setup = 1;
        /// <summary>
        /// Chooses which trio of BATCn settings LoadTable maps to the grids: 1 picks BATC1–BATC3
        /// (and BATC4 for the fourth grid), 2 picks BATC4–BATC6, 3 picks BATC7–BATC9.
        /// </summary>
        private int GloRiga = 1;
        /// <summary>
        /// Row height in pixels. The initial 36 is what LoadSetup_Risoluzione sees, because Load
        /// recomputes it from the panel height only afterwards.
        /// </summary>
        private int HRiga = 36;
        /// <summary>
        /// Rows moved per tick for each unit of iBatVid. LoadTable adds one heading row plus one
        /// row per slot 1–6 for each BATTERIE row, so 7 is one block when every slot yields exactly
        /// one row.
        /// </summary>
        private int NumRigheStep = 7;
        /// <summary>
        /// Column header height and minimum row height. Each grid is also raised by Inc1 + 1 so its
        /// header row sits above the panel's visible area.
        /// </summary>
        private int Inc1 = 20;

        /// <summary>
        /// iBatVisMon is the number of grids laid out and stays 0 if no ORDINE_TIRO row is read,
        /// which makes Load skip layout and timer. The iBatCn values are the field numbers queried
        /// for each grid position; 0 means no field.
        /// </summary>
        int iBatVisMon, iBatC1, iBatC2, iBatC3, iBatC4, iBatC5, iBatC6, iBatC7, iBatC8, iBatC9;
        /// <summary>
        /// First SERIE per field, indexed by field number, so field numbers must lie in 0–29. It is
        /// filled by Load_Prima_Serie and used only when Par_PrimaSerie is "SI".
        /// </summary>
        string[] ZpriSerieCa = new string[30];

        /// <summary>
        /// Defaults that LoadSetup_Parametri overwrites: the PRIMA_SERIE switch, timer frequency
        /// (interval = value × 10 ms), and the BATTERIA range bounds. iBatVid comes from BATVID in
        /// Load_Ordine_Tiro and multiplies the rows scrolled per tick.
        /// </summary>
        string Par_PrimaSerie = "NO";
        int Par_Frequenza = 20;
        int Par_BattINI = 1;
        int Par_BattFIN = 999;
        int iBatVid = 1;


        /// <summary>
        /// Width in pixels of the first and third grid columns. Load sets it to 55, 65 or 75 from
        /// the font size, and the middle column gets what remains.
        /// </summary>
        int HCol = 55;
        // Arial at the default automatic size until LoadSetup_Parametri reads the setup row.
        System.Drawing.Font Font_Col = new System.Drawing.Font("Arial", 22);
        /// <summary>
        /// Colour settings read by LoadSetup_Parametri, each the setting string split on ';' and
        /// handed to clsFunction.EstraiColore. The _T arrays feed ForeColor and the _S arrays feed
        /// BackColor.
        /// </summary>
        string[] Col_Titolo_T, Col_Titolo_S, Col_Testata_T, Col_Testata_S, Col_Campo_T, Col_Campo_S;
        string[] Col_Testata_Batteria_T, Col_Testata_Batteria_S, Col_Testata_Squadra_T, Col_Testata_Squadra_S, Col_Testata_Serie_T, Col_Testata_Serie_S;
        string[] Col_Pettorale_T, Col_Pettorale_S, Col_Nominativo_T, Col_Nominativo_S, Col_Categoria_T, Col_Categoria_S;


        /// <summary>
        /// Automatic font size computed by LoadSetup_Risoluzione from HRiga and clamped to 10–38.
        /// LoadSetup_Parametri uses it when FONT_AUTOMATICO is "SI".
        /// </summary>
        float SizeFontRisoluzioneG = 22;
        bool FontAutomatico = true;
        /// <summary>
        /// SIZE_FONT setting from ORDINE_TIRO. "P", "M" or anything else picks one of three size
        /// formulas in LoadSetup_Risoluzione.
        /// </summary>
        string sFont = "M";

        /// <summary>
        /// Only stores the monitor number; all data loading waits for the Load event.
        /// </summary>
        public FormVisOrdiniTiro(int Monitor)
        {
            InitializeComponent();
            this.NumMonitor = Monitor;
        }

        private void FormVisOrdiniTiro_Load(object sender, EventArgs e)
        {
            // Must run before LoadTable, which reads ZpriSerieCa when Par_PrimaSerie is "SI".
            Load_Prima_Serie();

            // Sets ID_Setup, sFont, iBatVisMon, iBatVid and the field numbers that every later
            // step depends on.
            Load_Ordine_Tiro();

            // Reads the colours, parameters and Font_Col through LoadSetup_Parametri, using
            // HRiga's current value (36) for the automatic size. With "M" that is (36 - 14) × 0.75
            // = 16.5 pt.
            LoadSetup_Risoluzione(sFont);

            // With no monitor row iBatVisMon is 0: the grids keep their designer layout, nothing
            // is loaded and the timer never starts.
            if (iBatVisMon > 0)
            {
                // Row height scales with the panel: under 900 px it is a 21st of the height, e.g.
                // 375 / 21 = 17 with integer division; from 900 px up it is a 28th, e.g. 1050 / 28
                // = 37.
                int iH = panel2.Height;
                if (iH < 900)
                    HRiga = iH / 21;
                else
                    HRiga = iH / 28;

                // Larger fonts get wider side columns and push panel2 slightly lower so the header
                // text boxes above it fit. For example, 16.5 pt falls in the middle band, giving
                // HCol 65 and Top 72.
                if (Font_Col.Size < 15)
                {
                    HCol = 55;
                    panel2.Top = 70;
                }
                else if (Font_Col.Size >= 15 && Font_Col.Size < 20)
                {
                    HCol = 65;
                    panel2.Top = 72;
                }
                else
                {
                    HCol = 75;
                    panel2.Top = 77;
                }

                // Grid 1's template row height and minimum are set to Inc1 here. The template
                // height is replaced by HRiga further down, before LoadTable binds any data.
                dGridV1.RowTemplate.Resizable = DataGridViewTriState.True;
                dGridV1.RowTemplate.Height = Inc1;
                dGridV1.RowTemplate.MinimumHeight = Inc1;
                // Applies the minimum height to rows already present; rows created later take it
                // from the template.
                foreach (DataGridViewRow dr in dGridV1.Rows)
                    dr.MinimumHeight = Inc1;

                // Visual styles are turned off so the grid uses the ColumnHeadersHeight of Inc1
                // just set.
                dGridV1.EnableHeadersVisualStyles = false;
                dGridV1.ColumnHeadersHeight = Inc1;

                // From the designer position of 0 this gives -21 with Inc1 = 20, hiding the 20 px
                // header row and one more pixel above the panel's top edge.
                dGridV1.Top = dGridV1.Location.Y - (Inc1 + 1);
                // Each grid takes an equal share of the panel, e.g. 817 / 2 = 408 px with two
                // grids.
                dGridV1.Width = panel2.Width / iBatVisMon;
                // ScrollBars are None, so the grid is made far taller than the panel and scrolling
                // is done by moving its Top in timer1_Tick.
                dGridV1.Height = 5000;
                dGridV1.Left = panel2.Left;

                dGridV1.BackgroundColor = System.Drawing.Color.Black;

                // Each header text box is aligned to its grid's width and left edge so the titles
                // line up with the columns.
                this.txtTitle1.Width = dGridV1.Width;
                this.txtTitle1.Left = dGridV1.Left;

                // Grid 2 is laid out for every positive iBatVisMon, directly right of grid 1.
                dGridV2.RowTemplate.Resizable = DataGridViewTriState.True;
                dGridV2.RowTemplate.Height = Inc1;
                dGridV2.RowTemplate.MinimumHeight = Inc1;

                dGridV2.EnableHeadersVisualStyles = false;
                dGridV2.ColumnHeadersHeight = Inc1;

                dGridV2.Top = dGridV2.Location.Y - (Inc1 + 1);
                dGridV2.Width = panel2.Width / iBatVisMon;
                dGridV2.Height = 5000;
                dGridV2.Left = (dGridV1.Width) + panel2.Left;

                dGridV2.BackgroundColor = System.Drawing.Color.Black;

                this.txtTitle2.Width = dGridV2.Width;
                this.txtTitle2.Left = dGridV2.Left;

                // Grid 3 and its title appear only with three or more grids and are hidden
                // otherwise.
                if (iBatVisMon >= 3)
                {
                    dGridV3.RowTemplate.Resizable = DataGridViewTriState.True;
                    dGridV3.RowTemplate.Height = Inc1;
                    dGridV3.RowTemplate.MinimumHeight = Inc1;

                    dGridV3.EnableHeadersVisualStyles = false;
                    dGridV3.ColumnHeadersHeight = Inc1;

                    dGridV3.Top = dGridV3.Location.Y - (Inc1 + 1);
                    dGridV3.Width = panel2.Width / iBatVisMon;
                    dGridV3.Height = 5000;
                    dGridV3.Left = (dGridV1.Width) + (dGridV2.Width) + panel2.Left;

                    dGridV3.BackgroundColor = System.Drawing.Color.Black;

                    this.txtTitle3.Width = dGridV3.Width;
                    this.txtTitle3.Left = dGridV3.Left;

                    dGridV3.Visible = true;
                }
                else
                {
                    dGridV3.Visible = false;
                    txtTitle3.Visible = false;
                }

                // Grid 4 appears only when exactly four grids are configured.
                if (iBatVisMon == 4)
                {
                    dGridV4.RowTemplate.Resizable = DataGridViewTriState.True;
                    dGridV4.RowTemplate.Height = Inc1;
                    dGridV4.RowTemplate.MinimumHeight = Inc1;

                    dGridV4.EnableHeadersVisualStyles = false;
                    dGridV4.ColumnHeadersHeight = Inc1;

                    dGridV4.Top = dGridV4.Location.Y - (Inc1 + 1);
                    dGridV4.Width = panel2.Width / iBatVisMon;
                    dGridV4.Height = 5000;
                    dGridV4.Left = (dGridV1.Width) + (dGridV2.Width) + (dGridV3.Width) + panel2.Left;

                    dGridV4.BackgroundColor = System.Drawing.Color.Black;

                    this.txtTitle4.Width = dGridV4.Width;
                    this.txtTitle4.Left = dGridV4.Left;

                    dGridV4.Visible = true;
                }
                else
                {
                    dGridV4.Visible = false;
                    txtTitle4.Visible = false;
                }


                // The final template height for all four grids; rows created by data binding in
                // LoadTable use it.
                dGridV1.RowTemplate.Height = HRiga;
                dGridV2.RowTemplate.Height = HRiga;
                dGridV3.RowTemplate.Height = HRiga;
                dGridV4.RowTemplate.Height = HRiga;

                // Takes the first row of the language table matching the filter and the column
                // App.iLingua, then appends the test date. It throws if the filter matches no row,
                // and nothing in Load catches that.
                App.dataViewLingua = App.dsLingua.Tables[0].DefaultView;
                App.dataViewLingua.RowFilter = string.Format("TIPO_OGGETTO='DataGrid' and NOME_OGGETTO='ORDINE_TIRO_TITOLO'");
                txtTitle.Text = App.dataViewLingua[0][App.iLingua].ToString() + "  " + App.APP_TEST_DATA.ToString();

                txtTitle.Width = panel2.Width;

                // Computed from the final HRiga after the layout above.
                NumRigheXGriglia = panel2.Height / HRiga;

                // The first load happens only after the grid widths are final, because LoadTable
                // sizes columns from them.
                LoadTable();

                // Par_Frequenza is multiplied by 10 to get the interval in milliseconds, e.g. 20 →
                // 200 ms.
                timer1.Interval = Par_Frequenza * 10;
                timer1.Start();
            }
        }

        private void FormVisOrdiniTiro_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        #region PARAMETRI FUNZIONALI
        /// <summary>
        /// Turns HRiga and the size code into SizeFontRisoluzioneG, then reads the setup row. Each
        /// branch ends with the LoadSetup_Parametri call.
        /// </summary>
        private void LoadSetup_Risoluzione(string Font)
        {
            try
            {
                // If NumMonitor has no entry in the screen list this indexing throws. The empty
                // catch then swallows it and LoadSetup_Parametri is not called, so the colour
                // arrays and Font_Col keep their initial values.
                int iAltezzaMonitor = clsINI.lstListaScreen[NumMonitor - 1].HEIGHT;
                if (Font == "P")
                {
                    // "P" gives the smallest size. With HRiga 36: (36 - 17) × 0.75 = 14.25 pt.
                    SizeFontRisoluzioneG = (float)(HRiga - 17) * 0.75f;
                    if (SizeFontRisoluzioneG > 38) SizeFontRisoluzioneG = 38;
                    if (SizeFontRisoluzioneG < 10) SizeFontRisoluzioneG = 10;
                    LoadSetup_Parametri();
                }
                else if (Font == "M")
                {
                    // "M" with HRiga 36 gives (36 - 14) × 0.75 = 16.5 pt.
                    SizeFontRisoluzioneG = (float)(HRiga - 14) * 0.75f;
                    if (SizeFontRisoluzioneG > 38) SizeFontRisoluzioneG = 38;
                    if (SizeFontRisoluzioneG < 10) SizeFontRisoluzioneG = 10;
                    LoadSetup_Parametri();
                }
                else
                {
                    // Any other code gives the largest. Above 60 px it subtracts 12, otherwise 10,
                    // e.g. HRiga 36 gives (36 - 10) × 0.75 = 19.5 pt and HRiga 70 gives 43.5,
                    // clamped to 38.
                    if (HRiga > 60)
                        SizeFontRisoluzioneG = (float)(HRiga - 12) * 0.75f;
                    else
                        SizeFontRisoluzioneG = (float)(HRiga - 10) * 0.75f;
                    if (SizeFontRisoluzioneG > 38) SizeFontRisoluzioneG = 38;
                    if (SizeFontRisoluzioneG < 10) SizeFontRisoluzioneG = 10;
                    LoadSetup_Parametri();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Each tick raises every grid with rows by NumRigheStep × iBatVid rows. Once every grid
        /// has used up its row count, it reloads the data and puts the grids back at the start.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // A flag stays true while its grid still has rows left to show; an empty grid counts
            // as finished at once.
            bool bGrid1 = true;
            bool bGrid2 = true;
            bool bGrid3 = true;
            bool bGrid4 = true;
            // Stopping here and restarting at the end counts the next interval from the end of
            // this tick, including any reload.
            timer1.Stop();

            if (dGridV1.RowCount > 0)
            {
                // Example with 22 rows and a step of 7: the counter goes 15, 8, 1, -6, so the grid
                // is flagged finished on the fourth tick.
                NumRigheVis1 = NumRigheVis1 - (NumRigheStep * iBatVid);
                // The grid still moves up on the tick that finishes it, so its last rows scroll
                // out before the reload.
                if (NumRigheVis1 <= 0)
                {
                    bGrid1 = false;
                    // With HRiga 17 and a step of 7 rows the grid rises 119 px per tick.
                    dGridV1.Top = dGridV1.Top - (HRiga * (NumRigheStep * iBatVid));
                }
                else
                {
                    dGridV1.Top = dGridV1.Top - (HRiga * (NumRigheStep * iBatVid));
                }
            }
            else
                bGrid1 = false;

            if (dGridV2.RowCount > 0)
            {
                NumRigheVis2 = NumRigheVis2 - (NumRigheStep * iBatVid);
                if (NumRigheVis2 <= 0)
                {
                    dGridV2.Top = dGridV2.Top - (HRiga * (NumRigheStep * iBatVid));
                    bGrid2 = false;
                }
                else
                {
                    dGridV2.Top = dGridV2.Top - (HRiga * (NumRigheStep * iBatVid));
                }
            }
            else
                bGrid2 = false;

            if (dGridV3.RowCount > 0)
            {
                NumRigheVis3 = NumRigheVis3 - (NumRigheStep * iBatVid);
                if (NumRigheVis3 <= 0)
                {
                    bGrid3 = false;
                    dGridV3.Top = dGridV3.Top - (HRiga * (NumRigheStep * iBatVid));
                }
                else
                {
                    dGridV3.Top = dGridV3.Top - (HRiga * (NumRigheStep * iBatVid));
                }
            }
            else
                bGrid3 = false;

            if (dGridV4.RowCount > 0)
            {
                NumRigheVis4 = NumRigheVis4 - (NumRigheStep * iBatVid);
                if (NumRigheVis4 <= 0)
                {
                    bGrid4 = false;
                    dGridV4.Top = dGridV4.Top - (HRiga * (NumRigheStep * iBatVid));
                }
                else
                {
                    dGridV4.Top = dGridV4.Top - (HRiga * (NumRigheStep * iBatVid));
                }
            }
            else
                bGrid4 = false;

            // The reload waits until all four grids are finished, so a short grid sits scrolled
            // out until the longest one is done.
            if (!bGrid1 && !bGrid2 && !bGrid3 && !bGrid4)
            {
                timer1.Stop();
                // Rebuilds the tables, which also resets the NumRigheVis counters for grids that
                // get rows.
                LoadTable();
                // Back to the same -(Inc1 + 1) offset Load gives, with headers above the visible
                // area.
                dGridV1.Top = -(Inc1 + 1);
                dGridV2.Top = -(Inc1 + 1);
                dGridV3.Top = -(Inc1 + 1);
                dGridV4.Top = -(Inc1 + 1);
            }

            timer1.Start();
        }


        #region CARICAMENTO TABELLA ORDINE DI TIRO

        private void LoadTable()
        {
            // Holds Gara of the last BATTERIE row read; the loop condition below tests it.
            int iIDB = 0;

            // Each pass rebuilds all tables. The loop repeats while all four grids are empty and
            // the last heat row read had a Gara above zero. It ends as soon as any of those grids
            // has rows, when no heat row is read, or when an error breaks out.
            do
            {
                // A new connection is opened for each pass and closed in finally, even when the
                // pass ends by break.
                OleDbConnection MyConnection = new OleDbConnection();
                MyConnection = clsDB.GetConnection(App.PATH_GEST_GARE_COMPLETE, "");

                OleDbCommand MyCommand = new OleDbCommand();
                string sSQL = "";
                string sAnno = "";
                iIDB = 0;

                string sGiorno = "";
                string sSpecialita = "";
                int iStep = 0;

                int iCampo = 0;

                try
                {
                    // One table per grid, each with three string columns. Tables for grids without
                    // a field stay empty, so binding them clears that grid.
                    int iNumeroTabelle = 4;
                    DataTable[] dt = new DataTable[iNumeroTabelle];
                    for (int i = 0; i < iNumeroTabelle; i++)
                    {
                        dt[i] = new DataTable("DataTable " + i);
                        dt[i].Columns.Add(new DataColumn("BATTERIA", typeof(string)));
                        dt[i].Columns.Add(new DataColumn("SQUADRA", typeof(string)));
                        dt[i].Columns.Add(new DataColumn("NAZIONE", typeof(string)));
                    }

                    // iI is the grid position, 0 to iBatVisMon - 1. Grids beyond that are still
                    // bound below, to their empty tables.
                    for (int iI = 0; iI < iBatVisMon; iI++)
                    {
                        // Picks the field for this grid from GloRiga. For GloRiga 2, grids 0–2 use
                        // BATC4, BATC5 and BATC6, and grid 3 gets none. A setting of 0 leaves
                        // iCampo at 0 and the grid empty.
                        iCampo = 0;
                        if (iI == 0)
                        {
                            if (iBatC1 > 0 && GloRiga == 1) iCampo = iBatC1;
                            if (iBatC4 > 0 && GloRiga == 2) iCampo = iBatC4;
                            if (iBatC7 > 0 && GloRiga == 3) iCampo = iBatC7;

                        }
                        if (iI == 1)
                        {
                            if (iBatC2 > 0 && GloRiga == 1) iCampo = iBatC2;
                            if (iBatC5 > 0 && GloRiga == 2) iCampo = iBatC5;
                            if (iBatC8 > 0 && GloRiga == 3) iCampo = iBatC8;
                        }
                        if (iI == 2)
                        {
                            if (iBatC3 > 0 && GloRiga == 1) iCampo = iBatC3;
                            if (iBatC6 > 0 && GloRiga == 2) iCampo = iBatC6;
                            if (iBatC9 > 0 && GloRiga == 3) iCampo = iBatC9;
                        }
                        if (iI == 3)
                        {
                            if (iBatC4 > 0 && GloRiga == 1) iCampo = iBatC4;
                        }
                        // No query runs for a grid without a field.
                        if (iCampo > 0)
                        {
                            // The command object is reused across grids, so earlier parameters are
                            // cleared first.
                            MyCommand.Parameters.Clear();
                            // Selects this field's BATTERIE rows whose DATA, formatted with the
                            // Access Format function, equals the test date, and whose BATTERIA
                            // lies in the configured range.
                            sSQL = @" SELECT * FROM BATTERIE    WHERE   Format(DATA,'yyyyMMdd')=?"
                                     + "    AND BATTERIA BETWEEN " + Par_BattINI + " AND " + Par_BattFIN + "    AND Campo=" + iCampo;
                            // OleDb binds parameters by position, so the date must be added before
                            // SERIE to match the order of the ? marks.
                            MyCommand.Parameters.AddWithValue("@DATA", App.APP_TEST_DATA_QUERY.ToString());
                            // With PRIMA_SERIE "SI", only the series Load_Prima_Serie stored for
                            // this field is shown; a field with no stored series is matched
                            // against an empty string. A field number of 30 or more throws here,
                            // and the catch ends the load.
                            if (Par_PrimaSerie == "SI")
                            {
                                sSQL = sSQL + " AND SERIE = ?";
                                MyCommand.Parameters.AddWithValue("@SERIE", ZpriSerieCa[iCampo] ?? "");
                            }

                            // Rows come in BATTERIA order within the field, and that is the order
                            // they are shown in.
                            sSQL = sSQL + " ORDER BY CAMPO, BATTERIA";

                            MyCommand.Connection = MyConnection;
                            MyCommand.CommandText = sSQL;
                            // This reader stays open while the PROGRAMMA and ISCRIZIONI queries
                            // run on the same connection.
                            OleDbDataReader MyDataReader0 = MyCommand.ExecuteReader();
                            while (MyDataReader0.Read())
                            {
                                if (MyDataReader0.HasRows)
                                {
                                    iStep = 0;
                                    iIDB = 0;
                                    sAnno = MyDataReader0["Anno"].ToString();
                                    // An empty Gara becomes 0; any other text that is not an
                                    // integer throws and ends the load through the catch.
                                    iIDB = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["Gara"].ToString())) ? "0" : MyDataReader0["Gara"].ToString());
                                    sGiorno = MyDataReader0["Giorno"].ToString();

                                    sSpecialita = ""; iStep = 0;

                                    // ANNO is a positional parameter and GARA is appended as text.
                                    // If several PROGRAMMA rows match, the last one read supplies
                                    // Specialita.
                                    string sSQL0 = @" SELECT * FROM PROGRAMMA WHERE ANNO=? AND GARA=" + iIDB;
                                    OleDbCommand MyCommand0 = new OleDbCommand();
                                    MyCommand0.Connection = MyConnection;
                                    MyCommand0.CommandText = sSQL0;
                                    MyCommand0.Parameters.AddWithValue("@ANNO", sAnno);
                                    OleDbDataReader MyDataReader1 = MyCommand0.ExecuteReader();
                                    while (MyDataReader1.Read())
                                    {
                                        if (MyDataReader1.HasRows)
                                        {
                                            sSpecialita = MyDataReader1["Specialita"].ToString();
                                        }
                                    }
                                    MyDataReader1.Close();

                                    // Each BATTERIE row rewrites its grid's title, so the title
                                    // shows the Specialita and field of the last row read. Any
                                    // position past 2 writes to txtTitle4.
                                    App.dataViewLingua = App.dsLingua.Tables[0].DefaultView;
                                    App.dataViewLingua.RowFilter = string.Format("TIPO_OGGETTO='DataGrid' and NOME_OGGETTO='ORDINE_TIRO_GRID_TITOLO'");
                                    if (iI == 0)
                                        this.txtTitle1.Text = sSpecialita + "     " + App.dataViewLingua[0][App.iLingua].ToString() + " " + MyDataReader0["Campo"].ToString();
                                    else if (iI == 1)
                                        this.txtTitle2.Text = sSpecialita + "     " + App.dataViewLingua[0][App.iLingua].ToString() + " " + MyDataReader0["Campo"].ToString();
                                    else if (iI == 2)
                                        this.txtTitle3.Text = sSpecialita + "     " + App.dataViewLingua[0][App.iLingua].ToString() + " " + MyDataReader0["Campo"].ToString();
                                    else
                                        this.txtTitle4.Text = sSpecialita + "     " + App.dataViewLingua[0][App.iLingua].ToString() + " " + MyDataReader0["Campo"].ToString();


                                    // squadra in Batteria
                                    int iBatteria0 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["Batteria"].ToString())) ? "0" : MyDataReader0["Batteria"].ToString());
                                    // serie squadra in batteria
                                    string sSerie0 = MyDataReader0["Serie"].ToString();
                                    // An empty Serie stays empty. "I" to "M" become the
                                    // ORDINE_TIRO_COL3_2 label plus a number, and any other value
                                    // gets the ORDINE_TIRO_COL3_1 label in front.
                                    if (sSerie0 != "")
                                        if (sSerie0 == "I" || sSerie0 == "J" || sSerie0 == "K" || sSerie0 == "L" || sSerie0 == "M")
                                        {
                                            // The character code minus 72 numbers the letters from
                                            // I: "I" (73) gives 1 and "K" (75) gives 3.
                                            int iSerie1 = Convert.ToChar(sSerie0) - 72;
                                            App.dataViewLingua = App.dsLingua.Tables[0].DefaultView;
                                            App.dataViewLingua.RowFilter = string.Format("TIPO_OGGETTO='DataGrid' and NOME_OGGETTO='ORDINE_TIRO_COL3_2'");
                                            sSerie0 = App.dataViewLingua[0][App.iLingua].ToString() + iSerie1;
                                        }
                                        else
                                        {
                                            App.dataViewLingua = App.dsLingua.Tables[0].DefaultView;
                                            App.dataViewLingua.RowFilter = string.Format("TIPO_OGGETTO='DataGrid' and NOME_OGGETTO='ORDINE_TIRO_COL3_1'");
                                            sSerie0 = App.dataViewLingua[0][App.iLingua].ToString() + sSerie0;
                                        }

                                    // Column 1 of the heading row shows the ORDINE_TIRO_COL1 label
                                    // with the BATTERIA number, and column 2 shows the
                                    // ORDINE_TIRO_COL2 label with Squadra.
                                    App.dataViewLingua = App.dsLingua.Tables[0].DefaultView;
                                    App.dataViewLingua.RowFilter = string.Format("TIPO_OGGETTO='DataGrid' and NOME_OGGETTO='ORDINE_TIRO_COL1'");
                                    string sLingua1 = App.dataViewLingua[0][App.iLingua].ToString();
                                    App.dataViewLingua = App.dsLingua.Tables[0].DefaultView;
                                    App.dataViewLingua.RowFilter = string.Format("TIPO_OGGETTO='DataGrid' and NOME_OGGETTO='ORDINE_TIRO_COL2'");
                                    string sLingua2 = App.dataViewLingua[0][App.iLingua].ToString();
                                    // Numbers of 10 and above are joined to the label directly,
                                    // while 1–9 get a space, e.g. label+"12" against label+" 7".
                                    if (iBatteria0 > 9)
                                        dt[iI].Rows.Add(sLingua1 + MyDataReader0["Batteria"].ToString(), sLingua2 + " " + MyDataReader0["Squadra"].ToString(), sSerie0);// Squadra in Batteria: col1
                                    else
                                        dt[iI].Rows.Add(sLingua1 + " " + MyDataReader0["Batteria"].ToString(), sLingua2 + " " + MyDataReader0["Squadra"].ToString(), sSerie0);// Squadra in Batteria: col1

                                    // STEP DELLE SQUADRE IN BATTERIA
                                    for (int x = 1; x < 7; x++)
                                    {
                                        // Holds one of the six entry slots Progressivo1–6 /
                                        // Reiscrizione1–6 of this BATTERIE row; the values are
                                        // reset for every slot.
                                        string sREISCRIZIONE = "";
                                        int iCampoSQ = 0;
                                        string sCategoria = "";
                                        string sPaese = "";

                                        // An empty Progressivo counts as 0, which marks the slot
                                        // as empty.
                                        int iProgressivo = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["Progressivo" + x].ToString())) ? "0" : MyDataReader0["Progressivo" + x].ToString());
                                        if (iProgressivo > 0)
                                        {
                                            // Empty Reiscrizione values leave the parameter as an
                                            // empty string.
                                            if (MyDataReader0["Reiscrizione" + x].ToString() != "")
                                                sREISCRIZIONE = MyDataReader0["Reiscrizione" + x].ToString();

                                            // GARA and PROGRESSIVO are appended as text. The two ?
                                            // marks are bound in order, ANNO then REISCRIZIONE, by
                                            // the parameters added below.
                                            string sSQL1 = @"SELECT * FROM ISCRIZIONI " +
                                                @" WHERE ANNO=?" +
                                                @"   AND GARA=" + iIDB +
                                                @"   AND PROGRESSIVO=" + MyDataReader0["Progressivo" + x].ToString() +
                                                @"   AND REISCRIZIONE=?";
                                            OleDbCommand MyCommand1 = new OleDbCommand();
                                            MyCommand1.Connection = MyConnection;
                                            MyCommand1.CommandText = sSQL1;
                                            MyCommand1.Parameters.AddWithValue("@ANNO", sAnno);
                                            MyCommand1.Parameters.AddWithValue("@REISCRIZIONE", sREISCRIZIONE);
                                            OleDbDataReader MyDataReader2 = MyCommand1.ExecuteReader();

                                            while (MyDataReader2.Read())
                                            {
                                                if (MyDataReader2.HasRows)
                                                {
                                                    // The bib is read from the column named Pettorale
                                                    // plus the Giorno value, e.g. Giorno "2" reads
                                                    // Pettorale2. When iStep is 1 it is taken from
                                                    // Numero_Atleta instead.
                                                    iCampoSQ = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader2["Pettorale" + sGiorno].ToString())) ? "0" : MyDataReader2["Pettorale" + sGiorno].ToString());
                                                    if (iStep == 1)
                                                        iCampoSQ = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader2["Numero_Atleta"].ToString())) ? "0" : MyDataReader2["Numero_Atleta"].ToString());
                                                    // Column 2 of an entry row takes Cognome_Nome.
                                                    // Nazione replaces the empty default only when it is
                                                    // not empty.
                                                    sCategoria = MyDataReader2["Cognome_Nome"].ToString();
                                                    if (MyDataReader2["Nazione"].ToString() != "")
                                                        sPaese = MyDataReader2["Nazione"].ToString();
                                                    // A matching ISCRIZIONI row with bib 0 adds no row,
                                                    // and several matches add one row each, so a block
                                                    // can be shorter or longer than seven rows. The int
                                                    // bib is stored in the string column as its text.
                                                    if (iCampoSQ > 0)
                                                        dt[iI].Rows.Add(iCampoSQ, sCategoria, sPaese);  // Squadra: col2 e Paese: col3
                                                }
                                            }
                                            MyDataReader2.Close();
                                        }
                                        else
                                        {
                                            // An empty slot still adds a blank row, which keeps
                                            // the BATTERIE row's block the same height on screen.
                                            dt[iI].Rows.Add("", "", "");  // Squadra: col2 e Paese: col3
                                        }
                                    }
                                }
                            }
                            MyDataReader0.Close();
                        }
                    }

                    // Binding generates the three columns from each table, which the width and
                    // style code below depends on.
                    dGridV1.DataSource = dt[0];
                    dGridV2.DataSource = dt[1];
                    dGridV3.DataSource = dt[2];
                    dGridV4.DataSource = dt[3];

                    // Title colours come from the split setting strings read by
                    // LoadSetup_Parametri.
                    txtTitle.BackColor = clsFunction.EstraiColore(Col_Titolo_S);
                    txtTitle.ForeColor = clsFunction.EstraiColore(Col_Titolo_T);
                    txtTitle.Font = Font_Col;

                    // Field titles are restyled only for grids that received rows.
                    if (dGridV1.RowCount > 0)
                    {
                        // Clears the selection binding places on the first row, so it is not drawn
                        // highlighted.
                        dGridV1.CurrentRow.Selected = false;
                        NumRigheVis1 = dGridV1.RowCount;

                        txtTitle1.BackColor = clsFunction.EstraiColore(Col_Testata_S);
                        txtTitle1.ForeColor = clsFunction.EstraiColore(Col_Testata_T);
                        txtTitle1.Font = Font_Col;
                    }

                    if (dGridV2.RowCount > 0)
                    {
                        dGridV2.CurrentRow.Selected = false;
                        NumRigheVis2 = dGridV2.RowCount;

                        txtTitle2.BackColor = clsFunction.EstraiColore(Col_Testata_S);
                        txtTitle2.ForeColor = clsFunction.EstraiColore(Col_Testata_T);
                        txtTitle2.Font = Font_Col;
                    }

                    if (dGridV3.RowCount > 0)
                    {
                        dGridV3.CurrentRow.Selected = false;
                        NumRigheVis3 = dGridV3.RowCount;

                        txtTitle3.BackColor = clsFunction.EstraiColore(Col_Testata_S);
                        txtTitle3.ForeColor = clsFunction.EstraiColore(Col_Testata_T);
                        txtTitle3.Font = Font_Col;
                    }

                    if (dGridV4.RowCount > 0)
                    {
                        dGridV4.CurrentRow.Selected = false;
                        NumRigheVis4 = dGridV4.RowCount;

                        txtTitle4.BackColor = clsFunction.EstraiColore(Col_Testata_S);
                        txtTitle4.ForeColor = clsFunction.EstraiColore(Col_Testata_T);
                        txtTitle4.Font = Font_Col;
                    }


                    // Side columns take HCol each and the middle column gets the rest, e.g. a 408
                    // px grid with HCol 65 gives 65, 278 and 65.
                    dGridV1.Columns[0].Width = HCol;
                    dGridV1.Columns[1].Width = dGridV1.Width - (HCol * 2);
                    dGridV1.Columns[2].Width = HCol;

                    dGridV2.Columns[0].Width = HCol;
                    dGridV2.Columns[1].Width = dGridV2.Width - (HCol * 2);
                    dGridV2.Columns[2].Width = HCol;

                    dGridV3.Columns[0].Width = HCol;
                    dGridV3.Columns[1].Width = dGridV3.Width - (HCol * 2);
                    dGridV3.Columns[2].Width = HCol;

                    dGridV4.Columns[0].Width = HCol;
                    dGridV4.Columns[1].Width = dGridV4.Width - (HCol * 2);
                    dGridV4.Columns[2].Width = HCol;



                    // Each cell gets its own style object. Heading rows use the Testata_* colours
                    // and entry rows use Pettorale, Nominativo and Categoria; alignment is right,
                    // left and centre for the three columns.
                    for (int i = 0; i < dGridV1.Rows.Count; i++)
                    {
                        bool bIntestaz = false;
                        // A row is a heading row when column 2 starts with "SQUAD" in any case.
                        // Heading styling therefore depends on the ORDINE_TIRO_COL2 text for the
                        // current language beginning with those letters. Blank rows fail the
                        // length test and get entry styling.
                        if (dGridV1[1, i].Value.ToString().Trim().Length >= 5)
                            if (dGridV1[1, i].Value.ToString().Substring(0, 5).ToUpper() == "SQUAD")
                                bIntestaz = true;

                        if (bIntestaz)
                        {
                            DataGridViewCellStyle mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Batteria_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Batteria_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleRight;
                            dGridV1[0, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Squadra_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Squadra_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            dGridV1[1, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Serie_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Serie_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dGridV1[2, i].Style = mStile;
                        }
                        else
                        {
                            DataGridViewCellStyle mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Pettorale_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Pettorale_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleRight;
                            dGridV1[0, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Nominativo_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Nominativo_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            dGridV1[1, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Categoria_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Categoria_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dGridV1[2, i].Style = mStile;
                        }
                    }

                    // Same styling rule as for grid 1, applied to grid 2.
                    for (int i = 0; i < dGridV2.Rows.Count; i++)
                    {
                        bool bIntestaz = false;
                        if (dGridV2[1, i].Value.ToString().Trim().Length >= 5)
                            if (dGridV2[1, i].Value.ToString().Substring(0, 5).ToUpper() == "SQUAD")
                                bIntestaz = true;

                        if (bIntestaz)
                        {
                            DataGridViewCellStyle mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Batteria_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Batteria_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleRight;
                            dGridV2[0, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Squadra_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Squadra_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            dGridV2[1, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Serie_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Serie_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dGridV2[2, i].Style = mStile;
                        }
                        else
                        {
                            DataGridViewCellStyle mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Pettorale_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Pettorale_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleRight;
                            dGridV2[0, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Nominativo_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Nominativo_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            dGridV2[1, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Categoria_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Categoria_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dGridV2[2, i].Style = mStile;
                        }
                    }

                    // Same styling rule, applied to grid 3.
                    for (int i = 0; i < dGridV3.Rows.Count; i++)
                    {
                        bool bIntestaz = false;
                        if (dGridV3[1, i].Value.ToString().Trim().Length >= 5)
                            if (dGridV3[1, i].Value.ToString().Substring(0, 5).ToUpper() == "SQUAD")
                                bIntestaz = true;

                        if (bIntestaz)
                        {
                            DataGridViewCellStyle mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Batteria_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Batteria_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleRight;
                            dGridV3[0, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Squadra_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Squadra_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            dGridV3[1, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Serie_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Serie_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dGridV3[2, i].Style = mStile;
                        }
                        else
                        {
                            DataGridViewCellStyle mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Pettorale_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Pettorale_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleRight;
                            dGridV3[0, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Nominativo_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Nominativo_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            dGridV3[1, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Categoria_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Categoria_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dGridV3[2, i].Style = mStile;
                        }
                    }

                    // Same styling rule, applied to grid 4.
                    for (int i = 0; i < dGridV4.Rows.Count; i++)
                    {
                        bool bIntestaz = false;
                        if (dGridV4[1, i].Value.ToString().Trim().Length >= 5)
                            if (dGridV4[1, i].Value.ToString().Substring(0, 5).ToUpper() == "SQUAD")
                                bIntestaz = true;

                        if (bIntestaz)
                        {
                            DataGridViewCellStyle mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Batteria_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Batteria_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleRight;
                            dGridV4[0, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Squadra_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Squadra_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            dGridV4[1, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Testata_Serie_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Testata_Serie_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dGridV4[2, i].Style = mStile;
                        }
                        else
                        {
                            DataGridViewCellStyle mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Pettorale_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Pettorale_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleRight;
                            dGridV4[0, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Nominativo_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Nominativo_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            dGridV4[1, i].Style = mStile;

                            mStile = new DataGridViewCellStyle();
                            mStile.Font = Font_Col;
                            mStile.BackColor = clsFunction.EstraiColore(Col_Categoria_S);
                            mStile.ForeColor = clsFunction.EstraiColore(Col_Categoria_T);
                            mStile.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dGridV4[2, i].Style = mStile;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure ends the loop. Grids not yet re-bound in this pass keep their
                    // previous data, and finally still closes the connection.
                    break;
                }
                finally
                {
                    // Runs on every pass, including one left by break.
                    clsDB.CloseConnection(MyConnection);
                }
            } while ((dGridV1.RowCount <= 0) && (dGridV2.RowCount <= 0) && (dGridV3.RowCount <= 0) && (dGridV4.RowCount <= 0) && (iIDB > 0));
        }
        #endregion



        #region CARICAMENTO SETUP ORDINE DI TIRO

        /// <summary>
        /// Reads this monitor's ORDINE_TIRO row for the test date. If several match, the last one
        /// read wins.
        /// </summary>
        private void Load_Ordine_Tiro()
        {
            OleDbConnection MyConnection = new OleDbConnection();
            MyConnection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand MyCommand = new OleDbCommand();

            try
            {
                // The date is a positional parameter, while the monitor number is appended as
                // text.
                string sSQL = @" select * FROM ORDINE_TIRO  where Format(DATA_BATTERIE,'yyyyMMdd')=?   and MONITOR=" + NumMonitor;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = sSQL;
                MyCommand.Parameters.AddWithValue("@DATA_BATTERIE", App.APP_TEST_DATA_QUERY.ToString());
                OleDbDataReader MyDataReader0 = MyCommand.ExecuteReader();
                while (MyDataReader0.Read())
                {
                    if (MyDataReader0.HasRows)
                    {
                        // ID_SETUP_ORDINE_TIRO has no default: an empty or non-numeric value
                        // throws before anything else in the row is stored, and the method returns
                        // through the catch.
                        ID_Setup = Convert.ToInt32(MyDataReader0["ID_SETUP_ORDINE_TIRO"].ToString());
                        // An empty BATVISMON means two grids, an empty BATVID a step multiplier of
                        // 1, and an empty BATCn no field for that position.
                        iBatVisMon = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATVISMON"].ToString())) ? "2" : MyDataReader0["BATVISMON"].ToString());
                        iBatVid = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATVID"].ToString())) ? "1" : MyDataReader0["BATVID"].ToString());
                        iBatC1 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATC1"].ToString())) ? "0" : MyDataReader0["BATC1"].ToString());
                        iBatC2 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATC2"].ToString())) ? "0" : MyDataReader0["BATC2"].ToString());
                        iBatC3 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATC3"].ToString())) ? "0" : MyDataReader0["BATC3"].ToString());
                        iBatC4 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATC4"].ToString())) ? "0" : MyDataReader0["BATC4"].ToString());
                        iBatC5 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATC5"].ToString())) ? "0" : MyDataReader0["BATC5"].ToString());
                        iBatC6 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATC6"].ToString())) ? "0" : MyDataReader0["BATC6"].ToString());
                        iBatC7 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATC7"].ToString())) ? "0" : MyDataReader0["BATC7"].ToString());
                        iBatC8 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATC8"].ToString())) ? "0" : MyDataReader0["BATC8"].ToString());
                        iBatC9 = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["BATC9"].ToString())) ? "0" : MyDataReader0["BATC9"].ToString());
                        // SIZE_FONT is taken as text and matched against "P" and "M" in
                        // LoadSetup_Risoluzione.
                        sFont = MyDataReader0["SIZE_FONT"].ToString();
                    }
                }
                MyDataReader0.Close();
            }
            catch (Exception)
            {
                // The connection is still closed by finally after this return.
                return;
            }
            finally
            {
                clsDB.CloseConnection(MyConnection);
            }
        }

        /// <summary>
        /// Loads colours, timer frequency, BATTERIA range, the first-series switch and Font_Col
        /// from the SETUP_ORDINE_TIRO row keyed by ID_Setup. SizeFontRisoluzioneG must already be
        /// computed, since the automatic font size reads it.
        /// </summary>
        private void LoadSetup_Parametri()
        {
            OleDbConnection MyConnection = new OleDbConnection();
            MyConnection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand MyCommand = new OleDbCommand();

            try
            {
                // ID_Setup is appended as text; if several rows match, the last one read wins.
                string sSQL = @" select * FROM SETUP_ORDINE_TIRO where ID_TAB_CONFIGURAZIONE_ORDINE_TIRO= " + ID_Setup;
                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = sSQL;
                OleDbDataReader MyDataReader0 = MyCommand.ExecuteReader();
                while (MyDataReader0.Read())
                {
                    if (MyDataReader0.HasRows)
                    {
                        // Each colour setting is split on ';' into the parts
                        // clsFunction.EstraiColore receives.
                        Col_Titolo_T = MyDataReader0["COLORE_TITOLO_T"].ToString().Split(';');
                        Col_Titolo_S = MyDataReader0["COLORE_TITOLO_S"].ToString().Split(';');
                        Col_Testata_T = MyDataReader0["COLORE_TESTATA_T"].ToString().Split(';');
                        Col_Testata_S = MyDataReader0["COLORE_TESTATA_S"].ToString().Split(';');
                        Col_Campo_T = MyDataReader0["COLORE_CAMPO_T"].ToString().Split(';');
                        Col_Campo_S = MyDataReader0["COLORE_CAMPO_S"].ToString().Split(';');

                        Col_Testata_Batteria_T = MyDataReader0["COLORE_TESTATA_BATT_T"].ToString().Split(';');
                        Col_Testata_Batteria_S = MyDataReader0["COLORE_TESTATA_BATT_S"].ToString().Split(';');
                        Col_Testata_Squadra_T = MyDataReader0["COLORE_TESTATA_SQUADRA_T"].ToString().Split(';');
                        Col_Testata_Squadra_S = MyDataReader0["COLORE_TESTATA_SQUADRA_S"].ToString().Split(';');
                        Col_Testata_Serie_T = MyDataReader0["COLORE_TESTATA_SERIE_T"].ToString().Split(';');
                        Col_Testata_Serie_S = MyDataReader0["COLORE_TESTATA_SERIE_S"].ToString().Split(';');

                        Col_Pettorale_T = MyDataReader0["COLORE_PETTORALE_T"].ToString().Split(';');
                        Col_Pettorale_S = MyDataReader0["COLORE_PETTORALE_S"].ToString().Split(';');
                        Col_Nominativo_T = MyDataReader0["COLORE_NOMINATIVO_T"].ToString().Split(';');
                        Col_Nominativo_S = MyDataReader0["COLORE_NOMINATIVO_S"].ToString().Split(';');
                        Col_Categoria_T = MyDataReader0["COLORE_CATEGORIA_T"].ToString().Split(';');
                        Col_Categoria_S = MyDataReader0["COLORE_CATEGORIA_S"].ToString().Split(';');

                        // Empty values fall back to a frequency of 20, and a BATTERIA range of 1
                        // to 999.
                        Par_Frequenza = Convert.ToInt32((string.IsNullOrEmpty(MyDataReader0["FREQUENZA"].ToString())) ? "20" : MyDataReader0["FREQUENZA"].ToString());
                        Par_BattINI = Convert.ToInt32((string.IsNullOrEmpty(MyDataReader0["BATT_INI"].ToString())) ? "1" : MyDataReader0["BATT_INI"].ToString());
                        Par_BattFIN = Convert.ToInt32((string.IsNullOrEmpty(MyDataReader0["BATT_FIN"].ToString())) ? "999" : MyDataReader0["BATT_FIN"].ToString());

                        // Only the exact text "SI" turns the first-series filter on; anything else
                        // sets "NO".
                        if (MyDataReader0["PRIMA_SERIE"].ToString() == "SI")
                            Par_PrimaSerie = "SI";
                        else
                            Par_PrimaSerie = "NO";

                        if (MyDataReader0["FONT_AUTOMATICO"].ToString() == "SI")
                            FontAutomatico = true;
                        else
                            FontAutomatico = false;

                        // The automatic size uses SizeFontRisoluzioneG, and bold applies when
                        // CARATTERE_GRASSETTO reads "TRUE" in any case.
                        if (FontAutomatico)
                        {
                            if (MyDataReader0["CARATTERE_GRASSETTO"].ToString().ToUpper() == "TRUE")
                                Font_Col = new Font(MyDataReader0["CARATTERE_FONT"].ToString(), SizeFontRisoluzioneG, FontStyle.Bold);
                            else
                                Font_Col = new Font(MyDataReader0["CARATTERE_FONT"].ToString(), SizeFontRisoluzioneG, FontStyle.Regular);
                        }
                        else
                        {
                            // The manual size is parsed as decimal and rounded to an int by
                            // Convert.ToInt32, which rounds halves to even: 14.5 gives 14 and 15.5
                            // gives 16.
                            if (MyDataReader0["CARATTERE_GRASSETTO"].ToString().ToUpper() == "TRUE")
                                Font_Col = new Font(MyDataReader0["CARATTERE_FONT"].ToString(), Convert.ToInt32(Convert.ToDecimal(MyDataReader0["CARATTERE_DIMENSIONE"].ToString())), FontStyle.Bold);
                            else
                                Font_Col = new Font(MyDataReader0["CARATTERE_FONT"].ToString(), Convert.ToInt32(Convert.ToDecimal(MyDataReader0["CARATTERE_DIMENSIONE"].ToString())), FontStyle.Regular);
                        }

                    }
                }
                MyDataReader0.Close();
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                clsDB.CloseConnection(MyConnection);
            }
        }

        /// <summary>
        /// Stores, for each field number, the first SERIE the date's BATTERIE rows give, for
        /// LoadTable's first-series filter.
        /// </summary>
        private void Load_Prima_Serie()
        {
            OleDbConnection MyConnection = new OleDbConnection();
            MyConnection = clsDB.GetConnection(App.PATH_GEST_GARE_COMPLETE, "");
            OleDbCommand MyCommand = new OleDbCommand();

            // Starts at 0, so a first row with field 0 or an empty field is not stored.
            int iCampoOld = 0;
            int iCampo = 0;

            try
            {
                // The query orders only by CAMPO, so when a field has several series, the one
                // stored is whichever the provider returns first.
                string sSQL = @" select distinct CAMPO,SERIE FROM BATTERIE  where Format(DATA,'yyyyMMdd')=?   order by CAMPO";

                MyCommand.Connection = MyConnection;
                MyCommand.CommandText = sSQL;
                MyCommand.Parameters.AddWithValue("@DATA", App.APP_TEST_DATA_QUERY.ToString());
                OleDbDataReader MyDataReader0 = MyCommand.ExecuteReader();
                while (MyDataReader0.Read())
                {
                    if (MyDataReader0.HasRows)
                    {
                        iCampo = Convert.ToInt32((String.IsNullOrEmpty(MyDataReader0["Campo"].ToString())) ? "0" : MyDataReader0["Campo"].ToString());
                        // A field is stored once, when its number first differs from the previous
                        // row's.
                        if (iCampo != iCampoOld)
                        {
                            iCampoOld = iCampo;
                            // A field number of 30 or more throws here; the catch returns, and
                            // later fields are left unset.
                            ZpriSerieCa[iCampo] = MyDataReader0["SERIE"].ToString();
                        }
                    }
                }
                MyDataReader0.Close();
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                clsDB.CloseConnection(MyConnection);
            }
        }
        #endregion
    }
}
