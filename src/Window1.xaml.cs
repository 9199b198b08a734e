using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Globalization;
using System.Text;

namespace hpprobar3
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        private System.Threading.Thread progressBarUpdater; // Variable for tracking progressbar thread.
        public Window1()
        {
            this.ResizeMode = ResizeMode.NoResize;
            InitializeComponent();
            this.Closed += Window1_Closed;
        }

        // If probar is closed by ixvevo app it should close thread.
        void Window1_Closed(object sender, EventArgs e)
        {
            if (progressBarUpdater != null)
            {
                // The update loop never ends on its own, and threads made with new Thread are
                // foreground threads, so without this abort the process would stay alive after the
                // window closes.
                progressBarUpdater.Abort();
            }
        }

        // When window is loaded it will start looking at what application has been sent from.
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Using the command line arguments to determine which program it was started from.
            string[] args = Environment.GetCommandLineArgs();

            // args[0] is the program path, so the title is the first argument passed by the
            // caller.
            if (args.Length >= 2)
            {
                this.Title = args[1];
            }
            else
            {
                this.Title = "Template";
            }

            // If application is getting a length of 3 then its from hpUpdates (Only getting two).
            // If length is 4 then it comes from HP bios update
            if (args.Length >= 3 && args[2].Equals("BIOS"))
            {
                // BIOS also needs the expected seconds.
                if (args.Length >= 4)
                {
                    // Use console region to determine which language should be used.
                    string[] lines = findBiosText(findRegion().ToUpper());

                    // A language with no BIOS file gives null: the lines stay empty and the bar still runs.
                    if (lines != null)
                    {
                        textBlock1.Text = lines[0];
                        textBlock2.Text = lines[1];
                    }

                    // Datatype convertion - get expected seconds for BIOS update.
                    int time = Int32.Parse(args[3]);
                    progressBarUpdater = new Thread(() => biosBarWork(time));
                    progressBarUpdater.Start();
                }
            }
            else
            {
                textBlock1.Text = findUpdateText(findRegion().ToUpper());
                progressBarUpdater = new Thread(() => patchBarWork());
                progressBarUpdater.Start();
            }
        }

        private void biosBarWork(int timeInSeconds)
        {
            // timeInSeconds are being sent from the outside to get a update time.
            for (int i = 0; i < timeInSeconds; i++)
            {
                // Have to invoke. Control can't be done outside thread.
                progressBar1.Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Background,
                new ThreadStart(delegate { progressBar1.Value = 100 * i / timeInSeconds; }));
                System.Threading.Thread.Sleep(1000); // How long each second should count.
            }
        }

        private void patchBarWork()
        {
            // When window in not set on manually progress, then the progress should be set on infinity.
            bool upDown = false;
            // This loop runs until the thread is aborted when the window closes.
            while (true)
            {
                // Have to invoke. Control can't be done outside thread.
                progressBar1.Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Background,
                new ThreadStart(delegate { if (!upDown) { progressBar1.Value += 1; } else { progressBar1.Value -= 1; } if (progressBar1.Value >= 100) { upDown = true; } if (progressBar1.Value <= 0) { upDown = false; } } ));
                System.Threading.Thread.Sleep(20);
            }
        }

        public string findRegion(){
            string region;

            // Set language and text through cultureInfo.

            // Getting the full region from current culture
            if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower().Equals("zh")){
                // Chinese and Portuguese keep the full culture name, such as "zh-CN", so each
                // regional variant can match its own file. Other languages match on the two-letter
                // code alone.
                region = CultureInfo.CurrentCulture.Name;
            }
            else if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower().Equals("pt"))
            {
                region = CultureInfo.CurrentCulture.Name;
            }
            // Taking current UI language 
            else
            {
                // This reads the UI culture, while the two checks above read the formatting
                // culture, and these can differ.
                region = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }

            return region;
        }

        public string[] findBiosText(string language)
        {
            try
            {
                string chosenFile = "";

                var assembly = System.Reflection.Assembly.GetExecutingAssembly();

                string[] allFileNames = assembly.GetManifestResourceNames();

                // Checking for the chosen langauge for probar text in BIOS
                for (int i = 0; i < allFileNames.Length; i++)
                {
                    // A name needs at least three dot-separated parts to be checked. Contains
                    // means the code only has to appear inside the third part, and the first match
                    // in manifest order wins.
                    string[] allFileNameTokens = allFileNames[i].Split('.');
                    // allFileNamesTokens[0] will be hp_prob_bar_3.
                    // allFileNamesTokens[1] will be bios/update 
                    // allFileNamesTokens[2] will be language.
                    // allFileNamesTokens[3] will be txt.

                    if (allFileNameTokens[2].Contains(language.ToUpper()) && allFileNameTokens[1].Contains("bios"))
                    {
                        chosenFile = allFileNames[i];
                        break;
                    }
                    else
                    {
                        // An empty name means no language file matched.
                        chosenFile = "";
                    }
                }

                // The embedded text files are read as UTF-16 little-endian.
                StreamReader myFile = new
                StreamReader(assembly.GetManifestResourceStream(chosenFile), Encoding.Unicode);

                string myString = myFile.ReadToEnd();
                myFile.Close();

                // Splitting on both CR and LF with empty entries removed drops the blank piece
                // between CR and LF. In the BIOS file, the first line goes to textBlock1 and the
                // second to textBlock2.
                char[] delimiter = { '\r', '\n' };
                // define the delimiter you would like to use for splitting

                string[] lines = myString.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                // The value StringSplitOptions.RemoveEmptyEntries tells to omit returned strings that
                // are empty strings from the array.

                return lines;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception e: " + e.Message);
                // Callers get null when the lookup or the read fails.
                return null;
            }
        }

        public string findUpdateText(string language)
        {
            try
            {
                string chosenFile = "";

                var assembly = System.Reflection.Assembly.GetExecutingAssembly();

                string[] allFileNames = assembly.GetManifestResourceNames();

                // Checking for the chosen langauge for probar text in update
                for (int i = 0; i < allFileNames.Length; i++)
                {
                    string[] allFileNameTokens = allFileNames[i].Split('.');
                    // allFileNamesTokens[0] will be hp_prob_bar_3.
                    // allFileNamesTokens[1] will be bios/update 
                    // allFileNamesTokens[2] will be language.
                    // allFileNamesTokens[3] will be txt.

                    if (allFileNameTokens[2].Contains(language.ToUpper()) && allFileNameTokens[1].Contains("update"))
                    {
                        chosenFile = allFileNames[i];
                        break;
                    }
                    else
                    {
                        chosenFile = "";
                    }
                }

                StreamReader myFile = new
                StreamReader(assembly.GetManifestResourceStream(chosenFile), Encoding.Unicode);

                string myString = myFile.ReadToEnd();
                myFile.Close();

                char[] delimiter = { '\r', '\n' };
                // define the delimiter you would like to use for splitting

                string[] lines = myString.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                // The value StringSplitOptions.RemoveEmptyEntries tells to omit returned strings that
                // are empty strings from the array.
                return lines[0];
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception e: " + e.Message);
                return null;
            }
        }

        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }
    }
}
