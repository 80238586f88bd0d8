/*
 * Dialog that edits the two database folders and the provider. On load the fields are filled from
 * the App values. OK copies the trimmed text back into App and closes with true. Cancel closes
 * with false and leaves App unchanged.
 */
using System.Windows;

namespace GestgareVS
{
    /// <summary>
    /// Logica di interazione per frmParametri.xaml
    /// Percorsi dei database e provider; il file INI lo scrive MainWindow
    /// </summary>
    public partial class frmParametri : Window
    {
        public frmParametri()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SettaLingua();
            txtPathGestGare.Text = App.PATH_GEST_GARE;
            txtPathVisGare.Text = App.PATH_VIS_GARE;
            cmbProvider.Text = App.DB_PROVIDER;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Text is only trimmed before being stored, so an empty box stores an empty string.
            App.PATH_GEST_GARE = txtPathGestGare.Text.Trim();
            App.PATH_VIS_GARE = txtPathVisGare.Text.Trim();
            App.DB_PROVIDER = cmbProvider.Text.Trim();
            // Setting DialogResult closes the window and becomes the return value of ShowDialog.
            this.DialogResult = true;
        }

        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void SettaLingua()
        {
            if (App.iLingua == 4)
            {
                this.Title = "Parametri Database";
                // Labels take the database names from App, so they follow whatever names App
                // holds.
                lblPathGestGare.Content = "Cartella " + App.DB_NOME_GEST_GARE + ":";
                lblPathVisGare.Content = "Cartella " + App.DB_NOME_VIS_GARE + ":";
                lblProvider.Content = "Provider:";
                btnOK.Content = "OK";
                btnAnnulla.Content = "Annulla";
            }
            else
            {
                this.Title = "Database Parameters";
                lblPathGestGare.Content = App.DB_NOME_GEST_GARE + " folder:";
                lblPathVisGare.Content = App.DB_NOME_VIS_GARE + " folder:";
                lblProvider.Content = "Provider:";
                btnOK.Content = "OK";
                btnAnnulla.Content = "Cancel";
            }
        }
    }
}
