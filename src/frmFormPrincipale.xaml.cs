/*
 * Main window: on load it reads the language table, adds any missing SETUP_CLASSIFICA columns,
 * sets the texts and builds the monitor list. Each attached screen gets an entry in the shared
 * clsINI.lstListaScreen with its height and a status parsed from the ';'-separated
 * App.APP_STATUS_MONITOR. A display copy holding number, status text and image is bound to
 * lstMonitor. A double click cycles the status, rebuilds the status string and calls
 * clsFunction.WriteINI. Start opens a firing-order window over each screen in status 2, so list
 * index i must match Screen.AllScreens index i.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GestgareVS
{
    /// <summary>
    /// Logica di interazione per frmFormPrincipale.xaml
    /// </summary>
    public partial class frmFormPrincipale : Window
    {
        /// <summary>
        /// Same instance is cleared and refilled on every refresh.
        /// </summary>
        List<ElencoMonitor> lstElencoMonitor = new List<ElencoMonitor>();

        // Classe interna per gestire l'elenco monitor
        private class ElencoMonitor
        {
            /// <summary>
            /// 1-based number shown to the user and passed to the display window.
            /// </summary>
            public int Numero { get; set; }
            public string Stato { get; set; }
            public string Immagine { get; set; }
        }

        public frmFormPrincipale()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            clsDB.Load_TAB_SETTING_LINGUA();
            //Aggiunge a SETUP_CLASSIFICA i campi delle versioni successive
            if (clsFunction.ControllaEsistenzaVISUALIZZA_PETTORALE() == false)
            {
                clsFunction.AlterTableSETUP_CLASSIFICA();
            }
            if (clsFunction.ControllaEsistenzaMOLTIPLICATORE_VELOCITA() == false)
            {
                clsFunction.AlterTableSETUP_CLASSIFICA_MOLTIPLICATORE_VELOCITA_();
            }
            SettaLingua();
            LoadListaScreen();
        }

        /// <summary>
        /// Un elemento per ogni schermo; lo stato viene da STATUS_MONITOR (codici separati da ';')
        /// </summary>
        private void LoadListaScreen()
        {
            try
            {
                // With three screens and "2;0": screen 1 gets 2, screen 2 gets 0, and screen 3 has
                // no entry and stays 0. A non-numeric part also gives 0, because TryParse sets 0
                // on failure.
                string[] sStato = App.APP_STATUS_MONITOR.Split(';');
                System.Windows.Forms.Screen[] oSchermi = System.Windows.Forms.Screen.AllScreens;
                // Cleared first so a reload does not append a second copy of every screen.
                clsINI.lstListaScreen.Clear();
                for (int i = 0; i < oSchermi.Length; i++)
                {
                    int iAlert = 0;
                    if (i < sStato.Length)
                    {
                        int.TryParse(sStato[i], out iAlert);
                    }
                    clsINI.lstListaScreen.Add(new ElencoScreen { HEIGHT = oSchermi[i].Bounds.Height, ALERT = iAlert });
                }
                VisualizzaMonitor();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString(), "Load Elenco Monitor", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }
        }

        private void VisualizzaMonitor()
        {
            lstElencoMonitor.Clear();
            for (int i = 0; i < clsINI.lstListaScreen.Count; i++)
            {
                lstElencoMonitor.Add(new ElencoMonitor
                {
                    Numero = i + 1,
                    Stato = clsFunction.SetStatusMonitor(clsINI.lstListaScreen[i].ALERT, App.iLingua),
                    Immagine = clsFunction.SetImageAlert16(clsINI.lstListaScreen[i].ALERT)
                });
            }
            // The list object is the same each time, so Items.Refresh is needed to redraw the
            // rebuilt rows.
            lstMonitor.ItemsSource = lstElencoMonitor;
            lstMonitor.Items.Refresh();
        }

        /// <summary>
        /// Double Click su lstMonitor: stato successivo (0, 1, 2, 3 e di nuovo 0) e salvataggio nel file INI
        /// </summary>
        private void lstMonitor_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstMonitor.SelectedIndex < 0)
            {
                return;
            }
            // SelectedIndex indexes the shared list directly, because VisualizzaMonitor adds the
            // rows in the same order.
            ElencoScreen oScreen = clsINI.lstListaScreen[lstMonitor.SelectedIndex];
            // Cycles 0→1→2→3→0; for example, 3 becomes (3+1)%4 = 0.
            oScreen.ALERT = (oScreen.ALERT + 1) % 4;
            // Statuses 2, 0, 1 give "2;0;1", the same format LoadListaScreen splits on load.
            App.APP_STATUS_MONITOR = string.Join(";", clsINI.lstListaScreen.Select(s => s.ALERT));
            clsFunction.WriteINI(false);
            VisualizzaMonitor();
        }

        private void btnClassifiche_Click(object sender, RoutedEventArgs e)
        {
            new frmImpostazioniClassifiche().ShowDialog();
        }

        private void btnOrdineTiro_Click(object sender, RoutedEventArgs e)
        {
            new frmImpostazioniOrdineTiro().ShowDialog();
        }

        /// <summary>
        /// Apre l'ordine di tiro su ogni monitor in stato 2; ESC chiude ciascuna finestra
        /// </summary>
        private void btnAvvia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.Screen[] oSchermi = System.Windows.Forms.Screen.AllScreens;
                // oSchermi[i] relies on the list having been built from the same AllScreens order;
                // any exception goes to the message box below.
                for (int i = 0; i < clsINI.lstListaScreen.Count; i++)
                {
                    if (clsINI.lstListaScreen[i].ALERT == 2)
                    {
                        FormVisOrdiniTiro oFrmVis = new FormVisOrdiniTiro(i + 1);
                        // Manual placement is needed so the Bounds set next decide where the
                        // window opens.
                        oFrmVis.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        oFrmVis.Bounds = oSchermi[i].Bounds;
                        oFrmVis.Show();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString(), "Avvia Visualizzazione", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }
        }

        private void btnChiudi_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void SettaLingua()
        {
            // App.iLingua equal to 4 selects the Italian texts; every other value falls back to
            // English.
            if (App.iLingua == 4)
            {
                this.Title = "Visualizzazione Gare";
                lblTitoloElencoMonitor.Text = "Elenco Monitor";
                lblNote.Text = "NOTE: Doppio click sul monitor per cambiarne lo stato.";
                btnClassifiche.Content = "Impostazioni Classifiche";
                btnOrdineTiro.Content = "Impostazioni Ordine Tiro";
                btnAvvia.Content = "Avvia Visualizzazione";
                btnChiudi.Content = "Chiudi";
            }
            else
            {
                this.Title = "Competition Display";
                lblTitoloElencoMonitor.Text = "Monitor List";
                lblNote.Text = "NOTES: Double click on a monitor to change its status.";
                btnClassifiche.Content = "Rankings Settings";
                btnOrdineTiro.Content = "Firing Order Settings";
                btnAvvia.Content = "Start Display";
                btnChiudi.Content = "Close";
            }
        }
    }
}
