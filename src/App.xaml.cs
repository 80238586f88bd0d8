/*
 * Shared static settings for the whole process, with no instance state. clsFunction.ReadINI fills
 * most of them from setupVS.ini, and WriteINI writes one of two subsets back. The other helpers
 * read them to build file paths, pick text by language and decide whether to write the log.
 */
using System;
using System.Data;
using System.Windows;

namespace GestgareVS
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Variabili Globali
        /// <summary>
        /// ReadINI strips the first six characters, and ScriviLOG strips the text "file:\", so this
        /// value is expected to begin with a six-character prefix such as "file:\".
        /// </summary>
        public static string APP_PATH = "";

        public static string APP_TEST = "N";
        public static string APP_TEST_DATA = "";
        public static string APP_TEST_DATA_QUERY = "";
        public static string APP_ANNO = "";
        /// <summary>
        /// ScriviLOG returns at once only when this is exactly "N". Any other value, including an
        /// empty string, turns logging on.
        /// </summary>
        public static string APP_LOG = "N";
        public static string APP_STATUS_DATA = "";
        public static string APP_STATUS_MONITOR = "";


        public static int DbLetto = 2;

        public static int USER_LEVEL = -1;
        public static Int64 USER_ID = 0;
        public static string USER_NAME = "";
        public static string USER_LEVEL_NAME = "";
        public static string USER_LOGIN_NAME = "";
       
        public static string PATH_GEST_GARE = "";
        public static string PATH_GEST_GARE_DEFAULT = "";
       
        public static string PATH_GEST_GARE_DEFAULT_RETE = "";
        public static string PATH_VIS_GARE = "";
        public static string PATH_GEST_GARE_COMPLETE="";
        public static string PATH_VIS_GARE_COMPLETE="";

        public static string DB_PROVIDER = "";
        public static string DB_PASSWORD = "";
        public static string DB_NOME_GEST_GARE = "gestgare.mdb";
        public static string DB_NOME_VIS_GARE = "VisGareVS.mdb";
        public static string DB_NOME_GEST_GARE_CLASSICO = "gestgare.mdb";
        public static string DB_NOME_GEST_GARE_NUOVO = "gestgareCLA.mdb";
        /// <summary>
        /// ReadINI also falls back to "C" when the DB_VERSIONE key is missing or empty.
        /// </summary>
        public static string DB_VERSIONE = "C";
        public static string DB_CERCA_DB_INTERNO = "";

        //------------Lingua---------------------
        public static DataSet dsLingua = new DataSet();
        public static DataView dataViewLingua = new DataView();

        /// <summary>
        /// The value 4 picks the Italian strings in SetStatusMonitor and DesSpe, and 3 makes CodSpe
        /// return "TR". ReadINI uses 4 when LINGUA is empty.
        /// </summary>
        public static int iLingua = 4;
        //----------------------------------------
        public static string APP_FONT_CLASSIFICA = "M";
        public static string APP_FONT_ORDINE_TIRO = "M";
        #endregion

    }
}
