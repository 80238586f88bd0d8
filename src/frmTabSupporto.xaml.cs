/*
 * Lets the user browse, filter, add, edit and delete rows of one database table whose name is
 * passed to the constructor; each row has an ID and a DESCRIZIONE. LoadTable fills ds1 and binds
 * its default view to dbGrid1. SetRowGrid, AggiungiNuovo, btnModifica_Click and
 * txtFilter_TextChanged then switch the buttons between browsing, adding and editing. SalvaDati
 * and DeleteDati write to the database, reload the table and select a row again. They share ID_Tab
 * (the row shown in the text box), inCarica (mutes selection and validation events during loads)
 * and inModifica (returned as the dialog result). The enabled state of btnAggiungi is what tells
 * SalvaDati whether to insert or update.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GestgareVS
{
    public partial class frmTabSupporto : Window
    {
        /// <summary>
        /// Validation object that WPF binding queries through IDataErrorInfo. A non-null string
        /// from the indexer marks the bound property as invalid, and only Descrizione is ever
        /// checked.
        /// </summary>
        public class Employee : IDataErrorInfo
        {
            /// <summary>
            /// ControllaCampi reads this value to decide whether saving may go ahead.
            /// </summary>
            public string Descrizione { get; set; }

            /// <summary>
            /// Always null, so there is no object-level message; errors come only from the
            /// per-property indexer below.
            /// </summary>
            public string Error
            {
                get { return null; }
            }

            /// <summary>
            /// Returns "Insert" when Descrizione is null or empty and null otherwise, and null for
            /// every other column name. Example: Descrizione "" gives "Insert"; "IVA 22" gives
            /// null.
            /// </summary>
            public string this[string columnName]
            {
                get
                {
                    // Validate the windows inputs
                    string result = null;
                    if (columnName == "Descrizione")
                    {
                        if ((string.IsNullOrEmpty(Descrizione)) ||
                             (Descrizione.Length < 1))
                        {
                            result = "Insert";
                        }
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// True while the window is being built and while the table is reloaded.
        /// dbGrid1_SelectionChanged and Validation_Error do nothing while it is set, so selections
        /// made by code do not re-copy rows and load-time validation does not change _errors.
        /// </summary>
        private bool inCarica;
        /// <summary>
        /// Starts false and becomes true after any successful save or delete. It is assigned to
        /// DialogResult on close, so the caller learns whether the table changed.
        /// </summary>
        private bool inModifica;
        /// <summary>
        /// ID of the row whose description is shown; 0 means a new entry. SettaDettagli and
        /// SetRowGrid set it, SalvaDati zeroes it for inserts and then reads the new ID back.
        /// </summary>
        public int ID_Tab { get; set; }
        /// <summary>
        /// ds1.Clear empties the rows before each refill, and the fill always targets the same
        /// table name, so Tables[0] stays the table used by the grid and the filter.
        /// </summary>
        DataSet ds1 = new DataSet();
        /// <summary>
        /// Default view of ds1's table. It is the grid's ItemsSource and carries the RowFilter set
        /// by txtFilter_TextChanged.
        /// </summary>
        DataView dataView1 = new DataView();

        // Keep a running tally of the number of errors on the windows.
        private int _errors = 0;
        /// <summary>
        /// Data context of grid_EmployeeData. Confirm_Executed replaces it with a fresh instance.
        /// </summary>
        Employee _employee = new Employee();

        /// <summary>
        /// Table name placed into the SELECT, INSERT, UPDATE and DELETE text. Its value also
        /// selects the special cases: default setup rows after an insert, delete guards, and
        /// numeric-only input for TAB_TIPO_IVA.
        /// </summary>
        private string sTABELLA = "";
        private string sTITLE = "";

        /// <summary>
        /// inCarica is raised before InitializeComponent so that events fired while the controls
        /// are created and first filled are ignored; Window_Loaded clears it. App.iLingua 4 picks
        /// the Italian title, any other value the English one.
        /// </summary>
        public frmTabSupporto(string SelTABELLA, string SelTITLE)
        {
            sTABELLA = SelTABELLA;
            sTITLE = SelTITLE;
            ID_Tab = 0;

            inCarica = true;
            InitializeComponent();
            if (App.iLingua == 4)
            {
                lblTitle.Content = "Gestione " + sTITLE;
            }
            else
            {
                lblTitle.Content = "Management " + sTITLE;
            }
        }

        /// <summary>
        /// The table is loaded first so the grid, selection and count exist before the labels are
        /// set. The filter clear button starts disabled because the filter is empty. inCarica is
        /// cleared last, so selection handling begins only after the first load.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadTable(true);

            // Load language
            SettaLingua();
            btnClear.IsEnabled = false;
            btnClear.Background = (Brush)FindResource("Button_Disable");

            inCarica = false;
        }

        /// <summary>
        /// Binds the validation object, then selects the first row or, for an empty table, enters
        /// add mode. For USER_LEVEL above 1 the editing buttons are hidden, which leaves only
        /// filtering, browsing and closing; the F2, F12 and grid Delete key paths check the level
        /// separately.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            grid_EmployeeData.DataContext = _employee;
            if (dbGrid1.Items.Count > 0)
            {
                SetRowGrid(0);
            }
            else
            {
                SetRowGrid(-1);
            }

            if (App.USER_LEVEL > 1)
            {
                btnAggiungi.Visibility = Visibility.Hidden;
                btnModifica.Visibility = Visibility.Hidden;
                btnElimina.Visibility = Visibility.Hidden;
                btnOK.Visibility = Visibility.Hidden;
                btnAnnulla.Visibility = Visibility.Hidden;
            }
            txtFilter.Focus();
        }

        /// <summary>
        /// Hands inModifica back as the dialog result, so ShowDialog returns true if anything was
        /// saved or deleted, and releases the data set and view.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            DialogResult = inModifica;
            ds1.Dispose();
            dataView1.Dispose();
        }


        /// <summary>
        /// Compares the upper-cased key name. F2 adds only for level 1 with Add enabled. F8 clears
        /// the filter. F12 saves only when Save is enabled, the user is level 1 and the field
        /// passes validation. ESCAPE sets DialogResult, which closes a window shown as a dialog. F4
        /// is accepted and does nothing.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key.ToString().ToUpper())
            {
                case "F2":
                    // aggiungi
                    if (btnAggiungi.IsEnabled && App.USER_LEVEL == 1)
                        AggiungiNuovo();
                    break;

                case "F4":
                    break;

                case "F8":
                    //clean filter
                    if (btnClear.IsEnabled)
                    {
                        // Emptying the text raises txtFilter_TextChanged, which refilters the grid
                        // and resets the row and button states.
                        txtFilter.Text = "";
                        btnClear.IsEnabled = false;
                        btnClear.Background = (Brush)FindResource("Button_Disable");
                    }
                    break;

                case "F12":
                    // CONFERMA
                    if (btnOK.IsEnabled && App.USER_LEVEL == 1 && ControllaCampi())
                    {
                        SalvaDati();
                        // Focus returns to Add so the next F2 or Enter starts from there.
                        btnAggiungi.Focus();
                    }
                    break;

                case "ESCAPE":
                    // CHIUDI
                    DialogResult = inModifica;
                    break;
            }
        }


        /// <summary>
        /// App.iLingua 4 selects Italian, any other value English. Column index 1 is the
        /// description column, matching the SELECT order in LoadTable.
        /// </summary>
        private void SettaLingua()
        {
            if (App.iLingua == 4) //ita
            {
                this.Title = "Gestione Tabelle di Supporto";

                lblFiltra.Content = "Filtra:";
                btnClear.Content = "Pulisci   F8";
                lblTitleCount.Content = "Totale Voci:";

                lblNome.Content = "Descrizione:";

                dbGrid1.Columns[1].Header = "DESCRIZIONE";

                btnAggiungi.Content = "Nuovo  F2";
                btnModifica.Content = "Modifica";
                btnElimina.Content = "Elimina";
                btnOK.Content = "Salva Dati  F12";
                btnAnnulla.Content = "Annulla";
                btnChiudi.Content = "Chiudi  ESC";

            }
            else
            {
                this.Title = "Support Table Management";

                lblFiltra.Content = "Filter:";
                btnClear.Content = "Clean up   F8";
                lblTitleCount.Content = "Total Voices:";

                lblNome.Content = "Description:";

                dbGrid1.Columns[1].Header = "DESCRIPTION";

                btnAggiungi.Content = "New  F2";
                btnModifica.Content = "Edit";
                btnElimina.Content = "Delete";
                btnOK.Content = "Save Data  F12";
                btnAnnulla.Content = "Cancel";
                btnChiudi.Content = "Close  ESC";
            }
        }

        /// <summary>
        /// Prepares the single input for a new entry: empty text with the caret in it.
        /// </summary>
        private void SetFields()
        {
            txtDescizione.Text = "";
            txtDescizione.Focus();
        }

        /// <summary>
        /// Shows a wait cursor, opens a connection through clsDB, and fills ds1 with ID and
        /// DESCRIZIONE sorted by description. It then binds the default view to the grid, selects
        /// the first row or enters add mode, and shows the row count. Any exception restores the
        /// cursor and shows its message, and the connection is closed in every case.
        /// </summary>
        private void LoadTable(bool IMPOSTA)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // If GetConnection throws, the finally block still receives this unopened connection
            // object instead of null.
            OleDbConnection m_connection = new OleDbConnection();
            ds1.Clear();
            try
            {
                m_connection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);

                //costruzione query
                string m_sqlQuery;
                m_sqlQuery = " SELECT T1.ID";
                m_sqlQuery += ",T1.DESCRIZIONE ";
                m_sqlQuery += " FROM " + this.sTABELLA + " T1 ";
                m_sqlQuery += " ORDER BY T1.DESCRIZIONE";

                OleDbDataAdapter m_dataAdapter = new OleDbDataAdapter(m_sqlQuery, m_connection);
                // The first call creates the table named "LoadDataBinding"; later calls refill
                // that same table after ds1.Clear.
                m_dataAdapter.Fill(ds1, "LoadDataBinding");

                // The default view keeps its RowFilter across refills, so a filter set earlier
                // still applies to the reloaded rows.
                dataView1 = ds1.Tables[0].DefaultView;
                dbGrid1.ItemsSource = dataView1;

                m_dataAdapter.Dispose();

                // SetRowGrid(0) selects the first row, copies it to the text box and sets browse
                // mode. SetRowGrid(-1) disables the grid and prepares a new entry.
                if (dbGrid1.Items.Count > 0)
                {
                    SetRowGrid(0);
                }
                else
                {
                    SetRowGrid(-1);
                }
                // Items.Count counts the rows visible through the view, not the rows in the table.
                lblCount.Content = dbGrid1.Items.Count;

                Mouse.OverrideCursor = null;
            }
            catch (Exception loadException)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show(loadException.Message.ToString(), "Load Table DB SUPPORT", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }
            finally
            {
                clsDB.CloseConnection(m_connection);
            }
        }

        /// <summary>
        /// Skipped while inCarica is set. A null SelectedItem, raised when the selection is
        /// cleared, is also skipped, so only real rows are copied into the text box.
        /// </summary>
        private void dbGrid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!inCarica)
            {
                DataRowView r1 = dbGrid1.SelectedItem as DataRowView;
                if (r1 != null)
                {
                    SettaDettagli(r1);
                }
            }
        }

        /// <summary>
        /// Users above level 1 cannot delete from the grid. The Delete key asks for confirmation in
        /// the current language and calls DeleteDati only when the answer is Yes.
        /// </summary>
        private void dbGrid1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (App.USER_LEVEL > 1) return;

            if (e.Key == Key.Delete)
            {
                // delete row
                if (App.iLingua == 4)
                {
                    if (MessageBox.Show("Eliminare la voce selezionata?", "Elimina Voce", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        //annullato
                        return;
                    }
                    DeleteDati();
                }
                else
                {
                    if (MessageBox.Show("Delete the selected item?", "Eliminate Voice", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        //annullato
                        return;
                    }
                    DeleteDati();
                }
            }
        }

        /// <summary>
        /// A non-negative index means browse mode: the row at that index is selected, copied to the
        /// text box and its ID stored. Add, Edit and Delete are enabled, Save and Cancel disabled,
        /// and the description is read-only. A negative index means add mode: the grid and filter
        /// are locked, Save and Cancel enabled, ID_Tab zeroed and the field cleared. The index must
        /// be below dbGrid1.Items.Count, which every caller checks first.
        /// </summary>
        private void SetRowGrid(int Index)
        {
            if (Index >= 0)
            {
                // The grid may have been disabled by add or edit mode, so it is enabled again
                // before a row is selected in it.
                dbGrid1.IsEnabled = true;
                SelectRowByIndex(dbGrid1, Index);
                DataRowView r1 = dbGrid1.SelectedItem as DataRowView;
                SettaDettagli(r1);
                ID_Tab = Convert.ToInt32(r1.Row[0].ToString());

                //attivo solo modifica
                btnAggiungi.IsEnabled = true;
                btnAggiungi.Background = (Brush)FindResource("Button_Enabled_Red");
                btnModifica.IsEnabled = true;
                btnModifica.Background = (Brush)FindResource("Button_Enabled_Blue");
                btnElimina.IsEnabled = true;
                btnElimina.Background = (Brush)FindResource("Button_Enabled_Blue");
                btnOK.IsEnabled = false;
                btnOK.Background = (Brush)FindResource("Button_Disable");
                btnOK.Foreground = new SolidColorBrush(Colors.White);
                btnAnnulla.IsEnabled = false;
                btnAnnulla.Background = (Brush)FindResource("Button_Disable");
                txtFilter.IsEnabled = true;

                // In browse mode the description cannot be typed into; editing starts only through
                // btnModifica_Click or AggiungiNuovo.
                txtDescizione.IsEnabled = false;


                dbGrid1.Focus();
            }
            else
            {
                //attivo solo Aggiungi
                btnAggiungi.IsEnabled = true;
                btnAggiungi.Background = (Brush)FindResource("Button_Enabled_Red");
                btnModifica.IsEnabled = false;
                btnModifica.Background = (Brush)FindResource("Button_Disable");
                btnElimina.IsEnabled = false;
                btnElimina.Background = (Brush)FindResource("Button_Disable");
                btnOK.IsEnabled = true;
                btnOK.Background = (Brush)FindResource("Button_Enabled_Orange");
                btnOK.Foreground = new SolidColorBrush(Colors.Blue);
                btnAnnulla.IsEnabled = true;
                btnAnnulla.Background = (Brush)FindResource("Button_Enabled_Blue");
                txtFilter.IsEnabled = false;

                txtDescizione.IsEnabled = true;

                dbGrid1.IsEnabled = false;
                ID_Tab = 0;
                SetFields();
            }
        }

        /// <summary>
        /// Column 0 is ID and column 1 is DESCRIZIONE, the order of the SELECT in LoadTable. The ID
        /// is converted from its text form, so it must hold an integer.
        /// </summary>
        private void SettaDettagli(DataRowView rowview)
        {
            //imposta tutti i campi
            txtDescizione.Text = rowview.Row[1].ToString();
            ID_Tab = Convert.ToInt32(rowview.Row[0].ToString());
        }

        /// <summary>
        /// Clears any earlier selection in the way the grid's selection unit and mode allow, then
        /// selects the item at the index. Clearing raises SelectionChanged with no item, which
        /// dbGrid1_SelectionChanged ignores. If the row has no visual container yet because the
        /// grid is virtualized, the grid scrolls to the item and looks it up again. rowIndex must
        /// be a valid index into Items.
        /// </summary>
        public static void SelectRowByIndex(DataGrid dataGrid, int rowIndex)
        {
            if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                dataGrid.SelectedCells.Clear();

            if (dataGrid.SelectionMode != DataGridSelectionMode.Single)
                dataGrid.SelectedItems.Clear();
            else
                dataGrid.SelectedItem = null;

            // Select the desired DataGridRow
            var item = dataGrid.Items[rowIndex];
            dataGrid.SelectedItem = item;
            var dataGridRow = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            // If it wasn't realized, show it, then try again
            if (dataGridRow == null)
            {
                dataGrid.ScrollIntoView(item);
                dataGridRow = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            }
        }

        private void btnAggiungi_Click(object sender, RoutedEventArgs e)
        {
            AggiungiNuovo();
        }

        /// <summary>
        /// Refuses to start editing without a selected row. Otherwise it marks the title as editing
        /// and unlocks only the description, Save and Cancel.
        /// </summary>
        private void btnModifica_Click(object sender, RoutedEventArgs e)
        {
            DataRowView r1 = dbGrid1.SelectedItem as DataRowView;
            if ((r1 == null))
            {
                if (App.iLingua == 4)
                {
                    MessageBox.Show("Nessuna riga selezionata", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    return;
                }
                else
                {
                    MessageBox.Show("No row selected", "Caution", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    return;
                }
            }
            if (App.iLingua == 4)
            {
                lblTitle.Content = "Gestione " + sTITLE + ": Modifica";
            }
            else
            {
                lblTitle.Content = "Management " + sTITLE + ": Edit";
            }

            // Disabling Add is the signal SalvaDati uses to run an UPDATE of ID_Tab instead of an
            // INSERT.
            this.btnAggiungi.IsEnabled = false;
            this.btnAggiungi.Background = (Brush)FindResource("Button_Disable");
            btnModifica.IsEnabled = false;
            btnModifica.Background = (Brush)FindResource("Button_Disable");
            btnElimina.IsEnabled = false;
            btnElimina.Background = (Brush)FindResource("Button_Disable");
            btnOK.IsEnabled = true;
            btnOK.Background = (Brush)FindResource("Button_Enabled_Orange");
            btnOK.Foreground = new SolidColorBrush(Colors.Blue);
            btnAnnulla.IsEnabled = true;
            btnAnnulla.Background = (Brush)FindResource("Button_Enabled_Blue");
            txtFilter.IsEnabled = false;
            txtDescizione.IsEnabled = true;

            // The grid is locked so the selection, and with it ID_Tab, cannot change while the
            // text is being edited.
            dbGrid1.IsEnabled = false;
            txtDescizione.Focus();
        }

        /// <summary>
        /// Deletes after a Yes answer in the current language. This path does not check USER_LEVEL
        /// because the button is hidden for higher levels.
        /// </summary>
        private void btnElimina_Click(object sender, RoutedEventArgs e)
        {
            if (App.iLingua == 4)
            {
                if (MessageBox.Show("Eliminare la voce selezionata?", "Elimina Voce", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    //annullato
                    return;
                }
                DeleteDati();
            }
            else
            {
                if (MessageBox.Show("Delete the selected item?", "Eliminate Voice", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    //annullato
                    return;
                }
                DeleteDati();
            }
        }

        /// <summary>
        /// Validation failure returns without a message; the Employee indexer is what flags the
        /// field.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (ControllaCampi())
            {
                SalvaDati();
            }
        }

        /// <summary>
        /// Restores the title. When an existing row was being edited (ID_Tab above 0), the grid is
        /// scanned for the row with that ID and SetRowGrid reloads its stored text, dropping the
        /// typed change. Otherwise, or on any exception, it falls back to a blank new entry.
        /// Example: editing ID 7 shown at index 3 calls SetRowGrid(3).
        /// </summary>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            if (App.iLingua == 4)
            {
                lblTitle.Content = "Gestione " + sTITLE;
            }
            else
            {
                lblTitle.Content = "Management " + sTITLE;
            }

            try
            {
                if (dbGrid1.Items.Count > 0 && ID_Tab > 0)
                {
                    for (int rowIndex = 0; rowIndex < dbGrid1.Items.Count; rowIndex++)
                    {
                        // Column 0 of each visible row holds the ID, compared as an integer.
                        if (Convert.ToInt32(((DataRowView)dbGrid1.Items[rowIndex]).Row.ItemArray[0].ToString()) == ID_Tab)
                        {
                            SetRowGrid(rowIndex);
                            break;
                        }
                    }
                }
                else
                {
                    SetRowGrid(-1);
                }
            }
            catch (Exception)
            {
                SetRowGrid(-1);
            }
        }

        /// <summary>
        /// Setting DialogResult closes the dialog and returns whether anything changed.
        /// </summary>
        private void btnChiudi_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = inModifica;
        }

        /// <summary>
        /// Emptying the text raises txtFilter_TextChanged, which shows all rows again.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            //clean text filter
            txtFilter.Text = "";
            btnClear.IsEnabled = false;
            btnClear.Background = (Brush)FindResource("Button_Disable");
        }

        /// <summary>
        /// Enters add mode: the title notes a new insertion, the filter is emptied, and only the
        /// description, Save and Cancel are usable. Add stays enabled, which tells SalvaDati to
        /// insert.
        /// </summary>
        private void AggiungiNuovo()
        {
            if (App.iLingua == 4)
            {
                lblTitle.Content = "Gestione " + sTITLE + ": Nuovo Inserimento";
            }
            else
            {
                lblTitle.Content = "Management " + sTITLE + ": New Insertion";
            }

            // Clearing the filter raises txtFilter_TextChanged, which enables Edit and Delete when
            // rows exist. The button settings below must come after this line so they override
            // that.
            txtFilter.Text = "";

            btnAggiungi.IsEnabled = true;
            btnAggiungi.Background = (Brush)FindResource("Button_Enabled_Red");
            btnModifica.IsEnabled = false;
            btnModifica.Background = (Brush)FindResource("Button_Disable");
            btnElimina.IsEnabled = false;
            btnElimina.Background = (Brush)FindResource("Button_Disable");
            btnOK.IsEnabled = true;
            btnOK.Background = (Brush)FindResource("Button_Enabled_Orange");
            btnOK.Foreground = new SolidColorBrush(Colors.Blue);
            btnAnnulla.IsEnabled = true;
            btnAnnulla.Background = (Brush)FindResource("Button_Enabled_Blue");

            btnClear.IsEnabled = false;
            btnClear.Background = (Brush)FindResource("Button_Disable");

            dbGrid1.IsEnabled = false;
            txtFilter.IsEnabled = false;

            txtDescizione.IsEnabled = true;

            SetFields();
        }

        /// <summary>
        /// Puts _employee back as the data context and returns false when its Descrizione is null
        /// or empty. Text made only of spaces passes.
        /// </summary>
        private bool ControllaCampi()
        {
            // Validate all fields
            grid_EmployeeData.DataContext = _employee;
            bool s = true;
            if (string.IsNullOrEmpty(((Employee)grid_EmployeeData.DataContext).Descrizione))
            {
                s = false;
            }
            return s;
        }

        /// <summary>
        /// Chooses INSERT when Add is enabled (add mode) and UPDATE of ID_Tab when it is disabled
        /// (edit mode). It first refuses a description already used by another row. The write runs
        /// in a transaction; a new row's ID is read back and, for the two configuration tables, a
        /// default setup row is created. On success it reloads the table and reselects the saved
        /// row.
        /// </summary>
        private void SalvaDati()
        {
            // IDNEWROW keeps the saved row's ID, because LoadTable overwrites ID_Tab with the
            // first row's ID.
            long IDNEWROW = 0;
            string m_sqlQuery = "";

            if (btnAggiungi.IsEnabled)
            {
                ID_Tab = 0;
            }

            //controllo se ESISTE GIA'
            m_sqlQuery = " where ID<>" + ID_Tab;
            // LIKE is used here without wildcards, so it compares the whole text: %, _ and [ are
            // put in brackets to match as themselves. Single quotes are doubled so a description
            // such as "d'oro" stays inside the SQL literal.
            m_sqlQuery = m_sqlQuery + string.Format(" and DESCRIZIONE LIKE '{0}'", System.Text.RegularExpressions.Regex.Replace(txtDescizione.Text.Replace("'", "''"), @"[%_\[]", "[$0]"));

            // A count above zero means another row already has this description, so nothing is
            // written and focus goes back to the field.
            if (clsDB.SelectCountTable(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD, sTABELLA, m_sqlQuery) > 0)
            {
                //impedisco più copie della stessa descrizione
                if (App.iLingua == 4)
                {
                    MessageBox.Show("Voce già presente! Inserire un altra voce.", "Attenzione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                }
                else
                {
                    MessageBox.Show("Voice already present! Insert another entry.", "Caution", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                }

                txtDescizione.Focus();
                return;
            }

            OleDbConnection m_connection = new OleDbConnection();
            m_connection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand m_cmd = new OleDbCommand();
            m_sqlQuery = "";
            string seleziona = "Select @@Identity";

            // The INSERT or UPDATE runs inside this transaction and is committed before the new ID
            // is read.
            OleDbTransaction m_trans = m_connection.BeginTransaction();
            m_cmd.Transaction = m_trans;

            try
            {
                if (btnAggiungi.IsEnabled)
                {
                    ID_Tab = 0;
                    //aggiungi
                    m_sqlQuery = "INSERT INTO " + sTABELLA + " (`DESCRIZIONE`)   VALUES(@DESCRIZIONE)  ";

                    m_cmd.Connection = m_connection;
                    m_cmd.CommandText = m_sqlQuery;
                    // OleDb binds parameters by their position, not their name, so the values must
                    // be added in the order the placeholders appear.
                    m_cmd.Prepare();

                    m_cmd.Parameters.AddWithValue("@DESCRIZIONE", txtDescizione.Text.ToString());
                }
                else
                {
                    // Parameter order here is @DESCRIZIONE first, then @ID, matching the
                    // AddWithValue calls below.
                    m_sqlQuery = "UPDATE " + sTABELLA + " SET DESCRIZIONE=@DESCRIZIONE where id=@ID;";

                    m_cmd.Connection = m_connection;
                    m_cmd.CommandText = m_sqlQuery;
                    m_cmd.Prepare();

                    m_cmd.Parameters.AddWithValue("@DESCRIZIONE", txtDescizione.Text.ToString());
                    m_cmd.Parameters.AddWithValue("@ID", ID_Tab);
                }
                m_cmd.ExecuteNonQuery();
                m_trans.Commit();
                // Cleared so the identity query that follows runs with no leftover parameters.
                m_cmd.Parameters.Clear();

                // ID_Tab is 0 only on the insert path, where it was zeroed before the command ran.
                if (ID_Tab == 0)
                {
                    //riprendo id new row
                    m_cmd.CommandText = seleziona;
                    // Reads the ID generated by the last insert on this connection. The cast
                    // unboxes the scalar, so it works only if the provider returns an Int32.
                    ID_Tab = (int)m_cmd.ExecuteScalar();

                    //aggiungo nuova riga di stampa standard 
                    if (sTABELLA == "TAB_CONFIGURAZIONE_CLASSIFICA")
                    {
                        SalvaDati_Setup_Classifica_Default();
                    }
                    else if (sTABELLA == "TAB_CONFIGURAZIONE_ORDINE_TIRO")
                    {
                        SalvaDati_Setup_OrdineTiro_Default();
                    }
                }
                // Marks the table as changed so the dialog returns true when closed.
                inModifica = true;
            }
            catch (OleDbException dbException)
            {
                m_trans.Rollback();
                MessageBox.Show(dbException.Message.ToString(), "Save DB SUPPORT>", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            catch (Exception saveException)
            {
                MessageBox.Show(saveException.Message.ToString(), "Save DB SUPPORT", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            finally
            {
                m_cmd.Dispose();
                clsDB.CloseConnection(m_connection);
            }

            if (App.iLingua == 4)
            {
                MessageBox.Show("Salvataggio Effettuato!", "Informazione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }
            else
            {
                MessageBox.Show("Saving made!", "Information", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }

            IDNEWROW = ID_Tab;

            // Mutes selection and validation handling while the grid is rebuilt.
            inCarica = true;
            LoadTable(false);

            // The filter is cleared after the reload so that a filter left from before editing no
            // longer hides rows. The loop below then scans the full view, and its SetRowGrid call
            // overrides the button states set by txtFilter_TextChanged.
            txtFilter.Text = "";
            btnClear.IsEnabled = false;
            btnClear.Background = (Brush)FindResource("Button_Disable");

            // Finds the saved row in the sorted, unfiltered list and selects it. Example: a new
            // row with ID 12 sorted to index 4 calls SetRowGrid(4). If no row matches, the first
            // row chosen by LoadTable stays selected.
            for (int rowIndex = 0; rowIndex < dbGrid1.Items.Count; rowIndex++)
            {
                if (Convert.ToInt32(((DataRowView)dbGrid1.Items[rowIndex]).Row.ItemArray[0].ToString()) == IDNEWROW)
                {
                    SetRowGrid(rowIndex);
                    break;
                }
            }

            if (App.iLingua == 4)
            {
                lblTitle.Content = "Gestione " + sTITLE;
            }
            else
            {
                lblTitle.Content = "Management " + sTITLE;
            }
            btnAggiungi.Focus();
            inCarica = false;
        }

        /// <summary>
        /// Inserts one SETUP_CLASSIFICA row that points to the new configuration ID_Tab and holds
        /// fixed defaults for colours, timing and font. It runs on its own connection and
        /// transaction, after the main insert has been committed.
        /// </summary>
        private void SalvaDati_Setup_Classifica_Default()
        {
            string m_sqlQuery = "";
            OleDbConnection m_connection = new OleDbConnection();
            m_connection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand m_cmd = new OleDbCommand();
            OleDbTransaction m_trans = m_connection.BeginTransaction();
            m_cmd.Transaction = m_trans;

            // Concatenating a byte with ";" writes its decimal text. Every _T parameter below
            // becomes "255;255;255;255;" and every _S parameter "255;0;0;0;".
            Byte MyColorT = 255;
            Byte MyColorT1 = 255;
            Byte MyColorT2 = 255;
            Byte MyColorT3 = 255;
            Byte MyColorT4 = 255;
            Byte MyColorS = 0;
            Byte MyColorS1 = 0;
            Byte MyColorS2 = 0;

            try
            {
                m_sqlQuery = "INSERT INTO SETUP_CLASSIFICA  (`ID_TAB_CONFIGURAZIONE_CLASSIFICA`,`COLORE_TITOLO_T`,`COLORE_TITOLO_S`,`COLORE_TESTATA_T`,`COLORE_TESTATA_S`," +
                 " `COLORE_TESTATA_CLASS_T`,`COLORE_TESTATA_CLASS_S`,`COLORE_SPECIALITA_T`,`COLORE_SPECIALITA_S`," +
                 " `COLORE_POSIZIONE_T`,`COLORE_POSIZIONE_S`,`COLORE_PETTORALE_T`,`COLORE_PETTORALE_S`,   " +
                 " `COLORE_NOMINATIVO_T`,`COLORE_NOMINATIVO_S`,`COLORE_CATEGORIA_T`,`COLORE_CATEGORIA_S`,   " +
                 " `COLORE_TOTALI_T`,`COLORE_TOTALI_S`,`COLORE_SERIE_T`,`COLORE_SERIE_S`,`COLORE_PETTORALE_PREMIO_T`,`COLORE_PETTORALE_PREMIO_S`, " +
                 " `FREQUENZA`,`RITARDO_SCO`,`DET_SQUADRE`,`VIS_8SERIE`,`N_PRIMI`,  "+
                 " `CARATTERE_FONT`,`CARATTERE_DIMENSIONE`,`CARATTERE_GRASSETTO`,`CARATTERE_CORSIVO`,`FONT_AUTOMATICO`)  " +
                 " VALUES(@ID_TAB_CONFIGURAZIONE_CLASSIFICA,@COLORE_TITOLO_T,@COLORE_TITOLO_S,@COLORE_TESTATA_T,@COLORE_TESTATA_S," +
                 " @COLORE_TESTATA_CLASS_T,@COLORE_TESTATA_CLASS_S,@COLORE_SPECIALITA_T,@COLORE_SPECIALITA_S,@COLORE_POSIZIONE_T,@COLORE_POSIZIONE_S,@COLORE_PETTORALE_T,@COLORE_PETTORALE_S, " +
                 " @COLORE_NOMINATIVO_T,@COLORE_NOMINATIVO_S,@COLORE_CATEGORIA_T,@COLORE_CATEGORIA_S,  " +
                 " @COLORE_TOTALI_T,@COLORE_TOTALI_S,@COLORE_SERIE_T,@COLORE_SERIE_S,@COLORE_PETTORALE_PREMIO_T,COLORE_PETTORALE_PREMIO_S, " +
                 " @FREQUENZA,@RITARDO_SCO,@DET_SQUADRE,@VIS_8SERIE,@N_PRIMI,  "+
                 " @CARATTERE_FONT,@CARATTERE_DIMENSIONE,@CARATTERE_GRASSETTO,@CARATTERE_CORSIVO,@FONT_AUTOMATICO)  ";

                m_cmd.Connection = m_connection;
                m_cmd.CommandText = m_sqlQuery;
                m_cmd.Prepare();

                // The values are added in the same order as the column list, as OleDb binds them
                // by position.
                m_cmd.Parameters.AddWithValue("@ID_TAB_CONFIGURAZIONE_CLASSIFICA", ID_Tab);
                m_cmd.Parameters.AddWithValue("@COLORE_TITOLO_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TITOLO_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_CLASS_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_CLASS_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_SPECIALITA_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_SPECIALITA_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_POSIZIONE_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_POSIZIONE_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_PETTORALE_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_PETTORALE_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_NOMINATIVO_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_NOMINATIVO_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_CATEGORIA_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_CATEGORIA_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TOTALI_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TOTALI_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_SERIE_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_SERIE_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_PETTORALE_PREMIO_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_PETTORALE_PREMIO_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");

                // Non-colour defaults: numbers such as 20, 5000 and 12, yes/no flags stored as the
                // text "NO" or "SI", and bold and italic stored as the text "True" and "False".
                m_cmd.Parameters.AddWithValue("@FREQUENZA", 20);
                m_cmd.Parameters.AddWithValue("@RITARDO_SCO", 5000);
                m_cmd.Parameters.AddWithValue("@DET_SQUADRE", "NO");
                m_cmd.Parameters.AddWithValue("@VIS_8SERIE", "NO");
                m_cmd.Parameters.AddWithValue("@N_PRIMI", 0);

                m_cmd.Parameters.AddWithValue("@CARATTERE_FONT", "Arial");
                m_cmd.Parameters.AddWithValue("@CARATTERE_DIMENSIONE", 12);
                m_cmd.Parameters.AddWithValue("@CARATTERE_GRASSETTO", "True");
                m_cmd.Parameters.AddWithValue("@CARATTERE_CORSIVO", "False");
                m_cmd.Parameters.AddWithValue("@FONT_AUTOMATICO", "SI");

                m_cmd.ExecuteNonQuery();
                m_trans.Commit();
                m_cmd.Parameters.Clear();
            }
            catch (OleDbException dbException)
            {
                // Rolls back only this setup row; the configuration row saved by SalvaDati is
                // kept.
                m_trans.Rollback();
                MessageBox.Show(dbException.Message.ToString(), "Save SETUP_CLASSIFICA", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            catch (Exception saveException)
            {
                MessageBox.Show(saveException.Message.ToString(), "Save SETUP_CLASSIFICA", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            finally
            {
                m_cmd.Dispose();
                clsDB.CloseConnection(m_connection);
            }
        }

        /// <summary>
        /// Same as the SETUP_CLASSIFICA default, for SETUP_ORDINE_TIRO: one row pointing to ID_Tab
        /// with the same colour strings and font defaults and its own numeric settings. It has its
        /// own connection and transaction.
        /// </summary>
        private void SalvaDati_Setup_OrdineTiro_Default()
        {
            string m_sqlQuery = "";
            OleDbConnection m_connection = new OleDbConnection();
            m_connection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand m_cmd = new OleDbCommand();
            OleDbTransaction m_trans = m_connection.BeginTransaction();
            m_cmd.Transaction = m_trans;

            Byte MyColorT = 255;
            Byte MyColorT1 = 255;
            Byte MyColorT2 = 255;
            Byte MyColorT3 = 255;
            Byte MyColorT4 = 255;
            Byte MyColorS = 0;
            Byte MyColorS1 = 0;
            Byte MyColorS2 = 0;

            try
            {
                m_sqlQuery = "INSERT INTO SETUP_ORDINE_TIRO  (`ID_TAB_CONFIGURAZIONE_ORDINE_TIRO`,`COLORE_TITOLO_T`,`COLORE_TITOLO_S`,`COLORE_TESTATA_T`,`COLORE_TESTATA_S`," +
                 " `COLORE_CAMPO_T`,`COLORE_CAMPO_S`,`COLORE_TESTATA_BATT_T`,`COLORE_TESTATA_BATT_S`," +
                 " `COLORE_TESTATA_SQUADRA_T`,`COLORE_TESTATA_SQUADRA_S`,`COLORE_TESTATA_SERIE_T`,`COLORE_TESTATA_SERIE_S`,  " +
                 " `COLORE_PETTORALE_T`,`COLORE_PETTORALE_S`,`COLORE_NOMINATIVO_T`,`COLORE_NOMINATIVO_S`,`COLORE_CATEGORIA_T`,`COLORE_CATEGORIA_S`,   " +
                 " `FREQUENZA`,`BATT_INI`,`BATT_FIN`,`PRIMA_SERIE`,  "+
                 " `CARATTERE_FONT`,`CARATTERE_DIMENSIONE`,`CARATTERE_GRASSETTO`,`CARATTERE_CORSIVO`,`FONT_AUTOMATICO`)  " +
                 " VALUES(@ID_TAB_CONFIGURAZIONE_ORDINE_TIRO,@COLORE_TITOLO_T,@COLORE_TITOLO_S,@COLORE_TESTATA_T,@COLORE_TESTATA_S," +
                 " @COLORE_CAMPO_T,@COLORE_CAMPO_S,@COLORE_TESTATA_BATT_T,@COLORE_TESTATA_BATT_S,@COLORE_TESTATA_SQUADRA_T,@COLORE_TESTATA_SQUADRA_S,@COLORE_TESTATA_SERIE_T,@COLORE_TESTATA_SERIE_S, " +
                 " @COLORE_PETTORALE_T,@COLORE_PETTORALE_S,@COLORE_NOMINATIVO_T,@COLORE_NOMINATIVO_S,@COLORE_CATEGORIA_T,@COLORE_CATEGORIA_S,  " +
                 " @FREQUENZA,@BATT_INI,@BATT_FIN,@PRIMA_SERIE,  "+
                 " @CARATTERE_FONT,@CARATTERE_DIMENSIONE,@CARATTERE_GRASSETTO,@CARATTERE_CORSIVO,@FONT_AUTOMATICO)  ";

                m_cmd.Connection = m_connection;
                m_cmd.CommandText = m_sqlQuery;
                m_cmd.Prepare();

                // The values are added in the same order as the column list, as OleDb binds them
                // by position.
                m_cmd.Parameters.AddWithValue("@ID_TAB_CONFIGURAZIONE_ORDINE_TIRO", ID_Tab);
                m_cmd.Parameters.AddWithValue("@COLORE_TITOLO_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TITOLO_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_CAMPO_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_CAMPO_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_BATT_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_BATT_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_SQUADRA_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_SQUADRA_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_SERIE_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_TESTATA_SERIE_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_PETTORALE_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_PETTORALE_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_NOMINATIVO_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_NOMINATIVO_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_CATEGORIA_T", MyColorT + ";" + MyColorT1 + ";" + MyColorT2 + ";" + MyColorT3 + ";");
                m_cmd.Parameters.AddWithValue("@COLORE_CATEGORIA_S", MyColorT4 + ";" + MyColorS + ";" + MyColorS1 + ";" + MyColorS2 + ";");

                m_cmd.Parameters.AddWithValue("@FREQUENZA", 20);
                // The defaults are 1 for BATT_INI and 999 for BATT_FIN.
                m_cmd.Parameters.AddWithValue("@BATT_INI", 1);
                m_cmd.Parameters.AddWithValue("@BATT_FIN", 999);
                m_cmd.Parameters.AddWithValue("@PRIMA_SERIE", "NO");

                m_cmd.Parameters.AddWithValue("@CARATTERE_FONT", "Arial");
                m_cmd.Parameters.AddWithValue("@CARATTERE_DIMENSIONE", 12);
                m_cmd.Parameters.AddWithValue("@CARATTERE_GRASSETTO", "True");
                m_cmd.Parameters.AddWithValue("@CARATTERE_CORSIVO", "False");
                m_cmd.Parameters.AddWithValue("@FONT_AUTOMATICO", "SI");

                m_cmd.ExecuteNonQuery();
                m_trans.Commit();
                m_cmd.Parameters.Clear();
            }
            catch (OleDbException dbException)
            {
                // Rolls back only this setup row; the configuration row saved by SalvaDati is
                // kept.
                m_trans.Rollback();
                MessageBox.Show(dbException.Message.ToString(), "Save SETUP_ORDINE_TIRO", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            catch (Exception saveException)
            {
                MessageBox.Show(saveException.Message.ToString(), "Save SETUP_ORDINE_TIRO", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            finally
            {
                m_cmd.Dispose();
                clsDB.CloseConnection(m_connection);
            }
        }

        /// <summary>
        /// Deletes the row selected in the grid. For the three configuration tables it first
        /// refuses ID 1 and any ID still referenced elsewhere. Every other table is deleted from
        /// without checks. After a successful delete the table is reloaded and the first row, or
        /// add mode, is selected. A row must be selected, which the grid Delete key and the Delete
        /// button provide in browse mode.
        /// </summary>
        private void DeleteDati()
        {
            string m_sqlQuery = "";
            DataRowView r1 = dbGrid1.SelectedItem as DataRowView;

            //controllo che non sia predefinita o In Uso
            bool bPROCEDI = false;

            switch (sTABELLA)
            {
                // Example: for configuration ID 3, GRUPPI rows are counted whose
                // ID_SETUP_CLASSIFICA belongs to a SETUP_CLASSIFICA row with
                // ID_TAB_CONFIGURAZIONE_CLASSIFICA 3. Any count above zero blocks the delete.
                case "TAB_CONFIGURAZIONE_CLASSIFICA":    //ID=1
                    if (Convert.ToInt32(r1.Row[0].ToString()) == 1)
                    {
                        //predefinita .... ELIMINAZIONE NON POSSIBILE
                        bPROCEDI = true;
                        // This break leaves the switch at once, so the in-use query is skipped for
                        // ID 1.
                        break;
                    }

                    //presente in GRUPPI
                    if (clsDB.SelectCountTable(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD, "GRUPPI", " WHERE ID_SETUP_CLASSIFICA in (select ID from SETUP_CLASSIFICA where ID_TAB_CONFIGURAZIONE_CLASSIFICA="+Convert.ToInt32(r1.Row[0].ToString())+")") > 0)
                    {
                        //in uso .... ELIMINAZIONE NON POSSIBILE
                        bPROCEDI = true;
                    }
                    break;

                // Here the reference is followed through SETUP_ORDINE_TIRO into ORDINE_TIRO.
                case "TAB_CONFIGURAZIONE_ORDINE_TIRO":  //ID=1
                    if (Convert.ToInt32(r1.Row[0].ToString()) == 1)
                    {
                        //predefinita .... ELIMINAZIONE NON POSSIBILE
                        bPROCEDI = true;
                        break;
                    }

                    //presente in ORDINE_TIRO
                    if (clsDB.SelectCountTable(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD, "ORDINE_TIRO", " WHERE ID_SETUP_ORDINE_TIRO in (select ID from SETUP_ORDINE_TIRO where  ID_TAB_CONFIGURAZIONE_ORDINE_TIRO=" + Convert.ToInt32(r1.Row[0].ToString()) + ")") > 0)
                    {
                        //in uso .... ELIMINAZIONE NON POSSIBILE
                        bPROCEDI = true;
                    }
                    break;

                // For messaging, SETUP_MESSAGGISTICA is checked directly for the configuration ID.
                case "TAB_CONFIGURAZIONE_MESSAGGISTICA":  //ID=1
                    if (Convert.ToInt32(r1.Row[0].ToString()) == 1)
                    {
                        //predefinita .... ELIMINAZIONE NON POSSIBILE
                        bPROCEDI = true;
                        break;
                    }

                    //presente in SETUP_MESSAGGISTICA
                    if (clsDB.SelectCountTable(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD, "SETUP_MESSAGGISTICA", " WHERE ID_TAB_CONFIGURAZIONE_MESSAGGISTICA=" + Convert.ToInt32(r1.Row[0].ToString()) + "") > 0)
                    {
                        //in uso .... ELIMINAZIONE NON POSSIBILE
                        bPROCEDI = true;
                    }
                    break;

                // Other support tables have no default or in-use guard.
                default:
                    break;
            }

            // The same "in use" message is shown whether the row is the protected ID 1 or is still
            // referenced.
            if (bPROCEDI)
            {
                if (App.iLingua == 4)
                {
                    MessageBox.Show("Impossibile eliminare il voce perchè in uso.", "Attenzione...", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    return;
                }
                else
                {
                    MessageBox.Show("The item cannot be deleted because it is in use.", "Caution...", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    return;
                }
            }

            if (App.iLingua == 4)
            {
                lblTitle.Content = "Gestione " + sTITLE;
            }
            else
            {
                lblTitle.Content = "Management " + sTITLE;
            }


            OleDbConnection m_connection = new OleDbConnection();
            m_connection = clsDB.GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand m_cmd = new OleDbCommand();
            OleDbTransaction m_trans = m_connection.BeginTransaction();
            m_cmd.Transaction = m_trans;

            try
            {
                //elimina 
                m_sqlQuery = "DELETE FROM " + sTABELLA + " WHERE id=" + Convert.ToInt32(r1.Row[0].ToString()) + "";

                m_cmd.Connection = m_connection;
                m_cmd.CommandText = m_sqlQuery;
                m_cmd.ExecuteNonQuery();
                m_trans.Commit();

                // ID_Tab is cleared because the row no longer exists; the reload below selects
                // another row.
                ID_Tab = 0;
                inModifica = true;

            }
            catch (OleDbException dbException)
            {
                m_trans.Rollback();
                MessageBox.Show(dbException.Message.ToString(), "Cancella Voce", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            catch (Exception deleteException)
            {
                MessageBox.Show(deleteException.Message.ToString(), "Cancella Voce", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            finally
            {
                m_cmd.Dispose();
                clsDB.CloseConnection(m_connection);
            }

            if (App.iLingua == 4)
            {
                MessageBox.Show("Eliminazione Effettuata!", "Informazione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }
            else
            {
                MessageBox.Show("Elimination carried out!", "Caution", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }

            // The reload runs with inCarica raised, so selection handling stays muted while the
            // grid is refilled.
            inCarica = true;
            LoadTable(true);

            // The first row or add mode is chosen again after inCarica is cleared, with events
            // back on.
            inCarica = false;
            if (dbGrid1.Items.Count > 0)
            {
                SetRowGrid(0);
            }
            else
            {
                SetRowGrid(-1);
            }
        }

        #region Eventi di contollo dei campi di scrittura

        /// <summary>
        /// The bound confirm command can run only while the validation error count is zero; Handled
        /// stops the query from routing further.
        /// </summary>
        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only allow the confirm command to execute if the _errors count is 0.
            e.CanExecute = (_errors == 0);
            e.Handled = true;
        }

        /// <summary>
        /// Swaps in a fresh Employee with no Descrizione, so ControllaCampi fails until a new value
        /// reaches it.
        /// </summary>
        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Create a new Employee object and associate it with the employee editor in the UI.
            _employee = new Employee();
            grid_EmployeeData.DataContext = _employee;

            // Mark the event as handled, so the control’s native Executed handler is not run.
            e.Handled = true;
        }

        /// <summary>
        /// Adds one for each validation error raised and subtracts one for each removed, except
        /// while inCarica is set.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (inCarica)
            {
                return;
            }
            // Check if the error is being added or removed.
            if (e.Action == ValidationErrorEventAction.Added)
            {
                _errors++;
            }
            else
            {
                _errors--;
            }
        }

        /// <summary>
        /// Key.Next shares its value with PageDown and Key.Prior with PageUp, and ToString may
        /// return either name for a shared value, so both spellings are tested. Focus moves to the
        /// description only when that box is enabled.
        /// </summary>
        private void txtFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Tab" || e.Key.ToString() == "Return")
            {
                txtDescizione.Focus();
            }
            else if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            {
                txtDescizione.Focus();
            }
        }

        private void txtFilter_GotFocus(object sender, RoutedEventArgs e)
        {
            // The yellow background marks the focused box and is reset to white on leaving it.
            txtFilter.Background = Brushes.Yellow;
        }

        private void txtFilter_LostFocus(object sender, RoutedEventArgs e)
        {
            txtFilter.Background = Brushes.White;
        }

        /// <summary>
        /// Applies the filter to the view, updates the count and sets the buttons. With matches,
        /// the first match is selected, which fires SelectionChanged and copies it to the text box,
        /// and browse buttons are enabled. With none, only Add stays usable and the description is
        /// cleared. Example: typing 50% gives DESCRIZIONE LIKE '%50[%]%', and d'o gives LIKE
        /// '%d''o%'.
        /// </summary>
        private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            dataView1 = ds1.Tables[0].DefaultView;
            // The text is wrapped in % so any match inside the description counts. Quotes are
            // doubled and *, %, [ and ] are put in brackets, so typed characters match as
            // themselves and do not break the filter expression.
            dataView1.RowFilter = string.Format(" DESCRIZIONE LIKE '%{0}%'", System.Text.RegularExpressions.Regex.Replace(txtFilter.Text.Replace("'", "''"), @"[\*%\[\]]", "[$0]"));
            dbGrid1.ItemsSource = dataView1;

            lblCount.Content = dbGrid1.Items.Count;
            if (dbGrid1.Items.Count > 0)
            {
                var item = dbGrid1.Items[0];
                dbGrid1.SelectedItem = item;
                dbGrid1.ScrollIntoView(item);
                //attivo solo modifica
                btnAggiungi.IsEnabled = true;
                btnAggiungi.Background = (Brush)FindResource("Button_Enabled_Red");
                btnModifica.IsEnabled = true;
                btnModifica.Background = (Brush)FindResource("Button_Enabled_Blue");
                btnElimina.IsEnabled = true;
                btnElimina.Background = (Brush)FindResource("Button_Enabled_Blue");
                btnOK.IsEnabled = false;
                btnOK.Background = (Brush)FindResource("Button_Disable");
                btnOK.Foreground = new SolidColorBrush(Colors.White);
                btnAnnulla.IsEnabled = false;
                btnAnnulla.Background = (Brush)FindResource("Button_Disable");
                dbGrid1.IsEnabled = true;
            }
            else
            {
                //attivo solo Aggiungi
                btnAggiungi.IsEnabled = true;
                btnAggiungi.Background = (Brush)FindResource("Button_Enabled_Red");
                btnModifica.IsEnabled = false;
                btnModifica.Background = (Brush)FindResource("Button_Disable");
                btnElimina.IsEnabled = false;
                btnElimina.Background = (Brush)FindResource("Button_Disable");
                btnOK.IsEnabled = false;
                btnOK.Background = (Brush)FindResource("Button_Disable");
                btnOK.Foreground = new SolidColorBrush(Colors.White);
                btnAnnulla.IsEnabled = false;
                btnAnnulla.Background = (Brush)FindResource("Button_Disable");
                dbGrid1.IsEnabled = false;
                txtDescizione.Text = "";
            }

            // The trimmed text decides the state of the clear button, so a filter of only spaces
            // leaves it disabled.
            if (txtFilter.Text.Trim().Length == 0)
            {
                btnClear.IsEnabled = false;
                btnClear.Background = (Brush)FindResource("Button_Disable");
            }
            else
            {
                btnClear.IsEnabled = true;
                btnClear.Background = (Brush)FindResource("Button_Enabled_Green");
            }
        }

        /// <summary>
        /// In add or edit mode, Tab, Enter or Page Down validate and save at once. Page Up keeps
        /// focus in the box.
        /// </summary>
        private void txtDescizione_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.ToString() == "Next" || e.Key.ToString() == "Tab" || e.Key.ToString() == "Return")
            {
                if (ControllaCampi())
                {
                    SalvaDati();
                }
            }
            else if (e.Key.ToString() == "PageUp" || e.Key.ToString() == "Prior")
            {
                txtDescizione.Focus();
            }
        }

        private void txtDescizione_GotFocus(object sender, RoutedEventArgs e)
        {
            txtDescizione.Background = Brushes.Yellow;
        }

        private void txtDescizione_LostFocus(object sender, RoutedEventArgs e)
        {
            txtDescizione.Background = Brushes.White;
        }

        /// <summary>
        /// Applies only to TAB_TIPO_IVA, where the box accepts digits and at most one dot; any
        /// other input is rejected by marking it handled. Example: with "21", typing "." is
        /// allowed; with "21.5", another "." or a letter is rejected. Only the last character of
        /// the typed text is checked.
        /// </summary>
        private void txtDescizione_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sTABELLA != "TAB_TIPO_IVA")
            {
                return;
            }
            bool vf = false;
            if ((e.Text == "."))
            {
                if ((((TextBox)sender).Text.Contains(".") == false))
                {
                    vf = true;
                }
            }

            if (!System.Char.IsDigit(e.Text, (e.Text.Length - 1)) && !vf)
            {
                e.Handled = true;
            }
        }
        #endregion Eventi di contollo dei campi di scrittura
    }
}
