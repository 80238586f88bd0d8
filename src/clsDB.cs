/*
 * Locates Jet OLE DB database files on the machine's drives and runs one-off SQL against them for
 * a Windows Forms app, reporting every failure in a message box and returning a fallback value (0,
 * an empty string or false) instead of throwing. Each query helper gets a fresh connection from
 * GetConnection, runs one command, and releases it through CloseConnection in a finally block, so
 * no connection is kept between calls. State is shared through App statics: the drive searches
 * write App.PATH_GEST_GARE and App.PATH_VIS_GARE, while several helpers read
 * App.PATH_VIS_GARE_COMPLETE and App.DB_PASSWORD. Table names, conditions and whole queries arrive
 * as strings and are concatenated into the command text.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data;
using System.IO;
using GestgareVS;

namespace GestgareVS
{
    class clsDB
    {
        /// <summary>
        /// Builds the connection string from App.DB_PROVIDER, an optional password clause and the
        /// file path, then opens the connection and hands it to the caller, who must release it
        /// with CloseConnection. No exception leaves this method: when the open fails, the
        /// connection object is still returned in the Closed state. VerificaDB relies on this, and
        /// it is why ExecuteReader or ExecuteNonQuery then throw inside their callers' try blocks.
        /// </summary>
        public static OleDbConnection GetConnection(String NomeDB, String PassWord)
        {
            OleDbConnection objConn = new OleDbConnection();
            try
            {
                string password;
								password = "";
                // An empty password leaves the Jet password key out of the string entirely, so
                // unprotected databases are opened without it.
                if ((PassWord != ""))
                {
                    password = ("Jet OLEDB:Database Password=" 
                                + (PassWord + ";"));
                }
								// For example, password abc and file D:\data.mdb give
								// Provider=<provider>;Jet OLEDB:Database Password=abc;Data
								// Source=D:\data.mdb, because the password clause carries its own
								// trailing semicolon.
								string connectionString = "Provider=" + App.DB_PROVIDER + ";" + password + "Data Source=" + NomeDB;

                objConn = new OleDbConnection(connectionString);
                // A connection built by the constructor starts out Closed, so the Open branch is
                // the one that runs; the else branch returns the object untouched.
                if (((int)objConn.State == (int)ConnectionState.Closed))
                {
                    objConn.Open();
                    return objConn;
                }
                else
                {
                    return objConn;
                }
            }
            catch (Exception ex)
            {
                // Returns whichever object was assigned last: the unopened connection if Open
                // threw, or the empty connection created above if the constructor rejected the
                // string.
                return objConn;
            }
        }

        /// <summary>
        /// Closes and then disposes. Any exception, including the NullReferenceException raised for
        /// a null argument, is only written to the console, so the finally blocks that call this
        /// never throw from here.
        /// </summary>
        public static void CloseConnection(OleDbConnection conn)
        {
            try
            {
                conn.Close();
                conn.Dispose();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Returns true only if GetConnection managed to open the database, and closes that test
        /// connection again. Because GetConnection swallows errors, a Closed state right after the
        /// call is the only sign that the open failed.
        /// </summary>
        public static Boolean VerificaDB(string NomeDB, string PassWord)
        {
            OleDbConnection objConn = new OleDbConnection();
            try
            {
                objConn = GetConnection(NomeDB, PassWord);
                if (objConn.State == ConnectionState.Closed)
                {
                    return false;
                }
                CloseConnection(objConn);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Verifica DB", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // ******************* LEGGO DB GEST-GARE *******************
        public static Boolean LeggiDB_GEST_GARE(Boolean ConMsgBox)
        {
            // Searches for the GEST-GARE file and stores the folder it was found in into
            // App.PATH_GEST_GARE, returning true on success. Removable drives are tried first,
            // each at its root and then in a fixed subfolder. Fixed drives are tried afterwards,
            // at the root only. The first match ends the search, so the drive enumeration order
            // decides which copy wins.
            Boolean VerDB = false;
            // The drive list is read once, and the same array serves both passes.
            DriveInfo[] Drives = DriveInfo.GetDrives();
            try
            {
                //-------------- ricerca il db su pendrive
                foreach (DriveInfo d in Drives)
                {
                    if (d.DriveType == DriveType.Removable)
                    {
                        // d.Name is the drive root with its trailing backslash, such as E:\, so
                        // the file name is appended directly, and on a match the stored path is
                        // just that root.
                        if (File.Exists(d.Name + App.DB_NOME_GEST_GARE) == true)
                        {
                            App.PATH_GEST_GARE = d.Name;
                            VerDB = true;
                            break;
                        }
                        else
                        {
                            if (File.Exists(d.Name + @"\GIUSEPPE\" + App.DB_NOME_GEST_GARE) == true)
                            {
                                // The stored subfolder path keeps its trailing backslash, matching
                                // the form of the drive-root case above.
                                App.PATH_GEST_GARE = d.Name + @"\GIUSEPPE\";
                                VerDB = true;
                                break;
                            }
                        }
                    }
                }

                //-------------- ricerca il db su hard disk
                if ((VerDB == false && App.DB_CERCA_DB_INTERNO == "S"))
                {
                    // Reached only when no removable drive held the file and
                    // App.DB_CERCA_DB_INTERNO is exactly the string S; the comparison is
                    // case-sensitive, so s does not enable this pass.
                    foreach (DriveInfo d in Drives)
                    {
                        if (d.DriveType == DriveType.Fixed)
                        {
                            if (File.Exists(d.Name + App.DB_NOME_GEST_GARE) == true)
                            {
                                App.PATH_GEST_GARE = d.Name;
                                VerDB = true;
                                break;
                            }
                            else
                            {
                                if (File.Exists(d.Name + App.DB_NOME_GEST_GARE) == true)
                                {
                                    App.PATH_GEST_GARE = d.Name;
                                    VerDB = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                //------------ controlla se ha trovato qualche db , in caso affermativo si connette
                //------------ altrimento da avviso '
                if (VerDB == true)
                {
                    return true;
                }
                else
                {
                    // With no file found the method returns false and shows the shareware warning
                    // only when ConMsgBox is true, which lets callers check for the database
                    // silently.
                    if ((ConMsgBox == true))
                    {
                        MessageBox.Show("Software Shareware Scaduto", "Shareware", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Unlike the not-found path, an exception during the scan shows the warning
                // whatever ConMsgBox says, then returns false.
                MessageBox.Show("Software shareware scaduto", "shareware", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // ******************* LEGGO DB VIS-GARE *******************
        public static Boolean LeggiDB_VIS_GARE(Boolean ConMsgBox)
        {
            // Runs the same two-pass search as LeggiDB_GEST_GARE, but looks for
            // App.DB_NOME_VIS_GARE and writes App.PATH_VIS_GARE. Each method sets only its own
            // path field, so each database needs its own call.
            Boolean VerDB = false;
            DriveInfo[] Drives = DriveInfo.GetDrives();
            try
            {
                //-------------- ricerca il db su pendrive
                foreach (DriveInfo d in Drives)
                {
                    if (d.DriveType == DriveType.Removable)
                    {
                        if (File.Exists(d.Name + App.DB_NOME_VIS_GARE) == true)
                        {
                            App.PATH_VIS_GARE = d.Name;
                            VerDB = true;
                            break;
                        }
                        else
                        {
                            if (File.Exists(d.Name + @"\GIUSEPPE\" + App.DB_NOME_VIS_GARE) == true)
                            {
                                App.PATH_VIS_GARE = d.Name + @"\GIUSEPPE\";
                                VerDB = true;
                                break;
                            }
                        }
                    }
                }

                //-------------- ricerca il db su hard disk
                if ((VerDB == false && App.DB_CERCA_DB_INTERNO == "S"))
                {
                    foreach (DriveInfo d in Drives)
                    {
                        if (d.DriveType == DriveType.Fixed)
                        {
                            if (File.Exists(d.Name + App.DB_NOME_VIS_GARE) == true)
                            {
                                App.PATH_VIS_GARE = d.Name;
                                VerDB = true;
                                break;
                            }
                            else
                            {
                                if (File.Exists(d.Name + App.DB_NOME_VIS_GARE) == true)
                                {
                                    App.PATH_VIS_GARE = d.Name;
                                    VerDB = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                //------------ controlla se ha trovato qualche db , in caso affermativo si connette
                //------------ altrimento da avviso '
                if (VerDB == true)
                {
                    return true;
                }
                else
                {
                    if ((ConMsgBox == true))
                    {
                        MessageBox.Show("Software Shareware Scaduto", "Shareware", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                // As in LeggiDB_GEST_GARE, an exception here always shows the warning, regardless
                // of ConMsgBox.
                MessageBox.Show("Software shareware scaduto", "shareware", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // CARICO LA LINGUA
        public static void Load_TAB_SETTING_LINGUA()
        {
            // The connection is obtained before the try, so the finally block closes it even when
            // Fill fails. If GetConnection could not open it, the adapter's Fill opens and closes
            // a Closed connection by itself.
            OleDbConnection objConn = new OleDbConnection();
            objConn = GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
            OleDbCommand myCmd = new OleDbCommand();
            // Clearing first removes rows from any earlier load, so calling this again reloads the
            // table instead of appending duplicate rows.
            App.dsLingua.Clear();
            try
            {
                String query = "  SELECT * FROM TAB_SETTING_LINGUA order by ID";

                OleDbDataAdapter da = new OleDbDataAdapter(query, objConn);
                da.Fill(App.dsLingua, "LoadDataBinding");
                // The view is taken from the dataset's first table, which is the LoadDataBinding
                // table filled above as long as dsLingua holds no other table. The ORDER BY ID
                // gives the view its row order.
                App.dataViewLingua = App.dsLingua.Tables[0].DefaultView;
                da.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Load Table DB TAB_SETTING_LINGUA", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                CloseConnection(objConn);
            }

        }

        /// <summary>
        /// Executes the given statement as a non-query and discards the affected-row count. Errors
        /// only produce a message box, so the caller gets no signal of success or failure.
        /// </summary>
        public static void DeleteRecord(string NomeDB, string PassWord, string query)
        {
            OleDbConnection objConn = GetConnection(NomeDB, PassWord);
            try
            {
                OleDbCommand objCmd = new System.Data.OleDb.OleDbCommand(query, objConn);
                objCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "DeleteRecord", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                CloseConnection(objConn);
            }
        }

        /// <summary>
        /// Builds SELECT NomeCampo FROM NomeTabella plus Condizione and returns the first column of
        /// the last row read as an int. The result is 0 for no rows, a null value or an error.
        /// Condizione is appended with no separator, so it must begin with a space, as in " WHERE X
        /// = 1".
        /// </summary>
        public static int SelectIDTable(string NomeDB, string PassWord, string NomeTabella, string NomeCampo, string Condizione)
        {
            OleDbConnection objConn = new OleDbConnection();
            OleDbCommand myCmd = new OleDbCommand();
            try
            {
                objConn = GetConnection(NomeDB, PassWord);

                string OleDbComando;
                OleDbComando = " SELECT " + NomeCampo + "  FROM " + NomeTabella + Condizione;

                myCmd.Connection = objConn;
                myCmd.CommandText = OleDbComando;

                OleDbDataReader dr =  myCmd.ExecuteReader();

                Int32 VariabileID = 0;
                while (dr.Read())
                {
                    if (dr.HasRows == true)
                    {
                        // Each row overwrites the result, so the last row wins: values 3 then 7
                        // give 7, and with " ORDER BY ID" the result is the largest ID. DBNull
                        // prints as an empty string and maps to 0. Non-numeric text makes Convert
                        // throw, which returns 0 through the catch.
                        VariabileID = Convert.ToInt32(string.IsNullOrEmpty(dr[0].ToString()) ? "0" : dr[0].ToString());
                    }
                }
                dr.Close();
                return VariabileID;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Select Id Table", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return 0;
            }
            finally
            {
                // The finally block runs after the return value has been computed, so the
                // connection is closed on both the success and the error path.
                CloseConnection(objConn);
            }
            
        }

        /// <summary>
        /// Uses the same last-row-wins read as SelectIDTable, but takes a caller-built query
        /// against App.PATH_VIS_GARE_COMPLETE and returns a decimal. A result of 0 means no rows, a
        /// null value or an error.
        /// </summary>
        public static decimal SelectDecimalTable(string query)
        {
            OleDbConnection objConn = new OleDbConnection();
            OleDbCommand myCmd = new OleDbCommand();
            Decimal Variabile = 0;
            try
            {
                objConn = GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
                myCmd.Connection = objConn;
                myCmd.CommandText = query;
                
                OleDbDataReader dr = myCmd.ExecuteReader();
                while (dr.Read())
                {
                    if (dr.HasRows == true)
                    {
                        // The value round-trips through a string in the current culture. A decimal
                        // printed as 2,5 under an Italian culture therefore parses back to 2.5,
                        // because ToString and Convert.ToDecimal use the same culture.
                        Variabile = Convert.ToDecimal(string.IsNullOrEmpty(dr[0].ToString()) ? "0" : dr[0].ToString());
                    }
                }
                dr.Close();
                return Variabile;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Select Double Table", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return 0;
            }
            finally
            {
                CloseConnection(objConn);
            }
        }

        /// <summary>
        /// Integer counterpart of SelectDecimalTable on the VIS-GARE database: the first column of
        /// the last row of a free-form query becomes the result, with 0 for no rows, a null value
        /// or a failure.
        /// </summary>
        public static int SelectQuery(string query)
        {
            OleDbConnection objConn = new OleDbConnection();
            OleDbCommand myCmd = new OleDbCommand();

            try
            {
                objConn = GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
                myCmd.Connection = objConn;
                myCmd.CommandText = query;
                OleDbDataReader dr = myCmd.ExecuteReader();

                Int32 VariabileID = 0;
                while (dr.Read())
                {
                    if (dr.HasRows == true)
                    {
                        VariabileID = Convert.ToInt32(string.IsNullOrEmpty(dr[0].ToString()) ? "0" : dr[0].ToString());
                    }
                }
                dr.Close();
                return VariabileID;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Select Query", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return 0;
            }
            finally
            {
                CloseConnection(objConn);
            }
        }

        /// <summary>
        /// Joins the first column of every row, in reader order, separated by a comma and a space.
        /// It returns an empty string for no rows or an error.
        /// </summary>
        public static string SelectQueryString(string NomeDB, string PassWord, string query)
        {
            OleDbConnection objConn = new OleDbConnection();
            OleDbCommand myCmd = new OleDbCommand();
            try
            {
                objConn = GetConnection(NomeDB, PassWord);
                myCmd.Connection = objConn;
                myCmd.CommandText = query;

                OleDbDataReader dr = myCmd.ExecuteReader();
                String NomeDati = "";
                while (dr.Read())
                {
                    if (dr.HasRows == true)
                    {
                        // The separator is added only once the text so far is non-empty. Rows A,
                        // B, C give "A, B, C", while a leading empty value is absorbed, so rows ''
                        // and B give "B". An empty value in the middle still leaves a gap, as in
                        // "A, , B".
                        if (NomeDati == "")
                        {
                            NomeDati = dr[0].ToString();
                        }
                        else
                        {
                            NomeDati = NomeDati + ", " + dr[0].ToString();
                        }
                    }
                }
                dr.Close();
                return NomeDati;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Select Query String", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return "";
            }
            finally
            {
                CloseConnection(objConn);
            }
        }

        /// <summary>
        /// Counts the rows of NomeTabella that match Condizione, which again needs a leading space:
        /// T and " WHERE X = 1" yield SELECT count(*) FROM T WHERE X = 1. Without a GROUP BY,
        /// count(*) returns exactly one row, so the loop sets the result once. Since 0 is also the
        /// error value, callers cannot tell an empty table from a failure.
        /// </summary>
        public static int SelectCountTable(string NomeDB, string PassWord, string NomeTabella, string Condizione)
        {
            OleDbConnection objConn = new OleDbConnection();
            OleDbCommand myCmd = new OleDbCommand();
            try
            {
                objConn = GetConnection(NomeDB, PassWord);
                string OleDbComando; // query
                OleDbComando = " SELECT count(*)  FROM " + NomeTabella + Condizione;
                myCmd.Connection = objConn;
                myCmd.CommandText = OleDbComando;

                OleDbDataReader dr = myCmd.ExecuteReader();

                Int32 NumeroRecord = 0;
                while (dr.Read())
                {
                    if (dr.HasRows == true)
                    {
                        NumeroRecord = Convert.ToInt32(dr[0].ToString());
                    }
                }
                dr.Close();
                return NumeroRecord;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Select Count Table", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return 0;
            }
            finally
            {
                CloseConnection(objConn);
            }
        }

        /// <summary>
        /// Executes a write statement on the VIS-GARE database. Unlike DeleteRecord, it returns
        /// false after showing the error, so callers can react to a failure.
        /// </summary>
        public static Boolean EseguiUpdate(string query)
        {
            OleDbConnection objConn = new OleDbConnection();
            try
            {
                objConn = GetConnection(App.PATH_VIS_GARE_COMPLETE, App.DB_PASSWORD);
                OleDbCommand objCmd = new System.Data.OleDb.OleDbCommand(query, objConn);
                objCmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Esegui Update", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                CloseConnection(objConn);
            }
        }

        /// <summary>
        /// Fills a ComboBox from Query: the rows are loaded into a new DataTable that is bound with
        /// ValueMember ID and DisplayMember VALORE, so the table must end up with both column
        /// names. With NoID the query supplies only VALORE and the IDs are generated here. With
        /// RowNull an extra row showing TextNull is appended.
        /// </summary>
        public static void ComboBoxAddDB(string NomeDB, string PassWord, string Query, ComboBox NameComboBox, Boolean RowNull, Boolean NoID, string TextNull)
        {
            OleDbConnection objConn = new OleDbConnection();
            OleDbCommand myCmd = new OleDbCommand();
            DataTable dt = new DataTable();

            try
            {
                dt.Clear();
                objConn = GetConnection(NomeDB, PassWord);
                myCmd.Connection = objConn;
                myCmd.CommandText = Query;
                OleDbDataReader dr = myCmd.ExecuteReader();
                dt.Load(dr);

                int CounterRow = 0;
                // -------------------- AGGIUNGE LA COLONNA ID
                if ((NoID == true))
                {
                    dt.Columns.Add(new DataColumn("ID", typeof(Int32)));  // AGGIUNGE COMUNQUE LA COLONNA ID
                    // The new ID column comes after the loaded columns, and the loop writes to
                    // index 1, so it reaches ID only when the query returned a single column. Rows
                    // are numbered from 0: three rows get 0, 1 and 2, which leaves CounterRow at
                    // 3.
                    foreach (DataRow rw in dt.Rows)
                    {
                        rw[1] = CounterRow;
                        CounterRow++;
                    }
                }

                // ------------------------ AGGIUNGE LA PRIMA RIGA VUOTA
                if ((RowNull == true))
                {
                    // The extra row is added after the loaded rows and takes CounterRow as its ID.
                    // That is 3 in the example above, or 0 when NoID is false, because the counter
                    // never advanced.
                    DataRow dr_0 = dt.NewRow();
                    dr_0["ID"] = CounterRow;
                    dr_0["VALORE"] = TextNull;
                    dt.Rows.Add(dr_0);
                }

                NameComboBox.ValueMember = "ID";   //Id value to save in database
                NameComboBox.DisplayMember = "VALORE";        //Value to shown in ComboBox
                NameComboBox.DataSource = dt;

                NameComboBox.DropDownStyle = ComboBoxStyle.DropDown;   // ' imposta il comboxbox in modo da permettere il completamento automatico
                NameComboBox.AutoCompleteSource = AutoCompleteSource.ListItems; // 'imposta AutoCompleteSource a ListItem.
                NameComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend; // 'impostare in modo che appaia una lista suggerimenti
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "ComboBoxAddDB", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // The command is disposed and the connection closed whether or not the load
                // succeeded. The DataTable stays alive as the ComboBox's data source.
                myCmd.Dispose();
                CloseConnection(objConn);
            }
        }

    }
}
