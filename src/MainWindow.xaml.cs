using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;
using HtmlAgilityPack;
using H.NotifyIcon;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using DevExpress.Xpf.Printing;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Core;


namespace MySat
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        const string namepril = "MySat";
        /// <summary>
        /// This key is opened writable once; GetValue in the constructor reads it to see whether
        /// autostart is already set.
        /// </summary>
        RegistryKey reg = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
        string s = System.Windows.Forms.Application.StartupPath;
        ///<summary>_timer таймер для сканирования спутников</summary>
        private DispatcherTimer _timer;
        DateTime alarm;
        decimal densav;
        private DXSample.FilterWindow window;
        ObservableCollection<Satelite> coll = new ObservableCollection<Satelite>();
        ObservableCollection<Opov> collistbox = new ObservableCollection<Opov>();
        string _FileName;
        string strURL;
        string strHTML;
        string _FileNameSob;
        private List<Sat> selectedItemsList = new List<Sat>();
        bool dovn;
        public MainWindow()
        {
            this.InitializeComponent();
            _timer = new DispatcherTimer();
            _timer.Tick += new EventHandler(_timerTick);
            // One-second ticks, so the alarm fires at most about a second late.
            _timer.Interval = TimeSpan.FromMilliseconds(1000);
            if (File.Exists(s + @"\vrem.xml"))
            {
                LoadCas();
            }
            // An autostart entry means the program was likely launched at logon, so it starts
            // minimised to the tray and may arm the daily scan.
            if (reg.GetValue(namepril) == null)
            {
                AutoCheckBox.IsChecked = false; //проверка автозапуска
            }
            else
            {
                AutoCheckBox.IsChecked = true; //проверка автозапуска
                WindowState = WindowState.Minimized; //сверняем чтобы запускалось в трее
                if (File.Exists(s + @"\den.xml"))
                {
                    LoadDen();
                }
                // densav holds the date of the last scan as yyyyMMdd from den.xml; when the file is
                // missing it stays 0 and never matches, so a scan is planned.
                if (densav != Convert.ToDecimal(DateTime.Now.ToString("yyyyMMdd")))//если это первый запуск за день
                {
                    // The alarm is today at the hour and minute from the spin editors; spinEdit2
                    // and spinEdit3 already hold the values LoadCas read from vrem.xml.
                    alarm = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(spinEdit2.Value), Convert.ToInt16(spinEdit3.Value), 00, 0);
                    if (DateTime.Compare(DateTime.Now, alarm) > 0)//формируем след. будильник если сейчас уже позже времени установленного для проверки
                    {
                        // If the set time has already passed today, the scan runs ten minutes
                        // after startup instead of waiting for tomorrow.
                        alarm = DateTime.Now.AddMinutes(10);
                    }
                    _timer.Start();//запускаем програмное сканирование спутников
                }
            }
            LoadCom();
            if (File.Exists(s + @"\nas.data"))
            {
                foreach (var item in selectedItemsList)
                {
                    listBox2.Items.Add(item); //отображаем список ранее выбранных спутников
                }

            }
            List<Sat> Sput = GetSput();//список всех спутников для сканирования
            listBox.ItemsSource = Sput;//формируем список для выбора

        }
        #region автозапуск
        /// <summary>
        /// Метод, устанавливающий или удаливший параметр автозапуска
        /// </summary>
        /// <param name="autorun"></param>
        /// <returns></returns>
        public bool SetAutorunValue(bool autorun)
        {
            string ExePath = System.Windows.Forms.Application.ExecutablePath;
            // CreateSubKey opens the key if it exists and creates it if not; the result replaces
            // the field and is closed in finally.
            reg = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run\");
            try
            {
                if (autorun)
                {
                    reg.SetValue(namepril, ExePath);
                }
                else
                {
                    // DeleteValue throws when the value is absent; the catch turns that into a
                    // false result.
                    reg.DeleteValue(namepril);
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                reg.Close();
            }

            return true;
        }
        #endregion


        #region создание окна фильтрации
        //Метод обработки события создания окна фильтрации (вызывается при каждой попытке создать окно фильтрации)
        void TableView_FilterEditorCreated(object sender, FilterEditorEventArgs e)
        {
            // Marks the event handled so the grid does not open its own filter window; the custom
            // window is used instead.
            e.Handled = true;   // Если был создан специальный элемент управления, необходимо установить этот флаг во избежание создания DXFilterWindow
            ShowFilterEditor(e);
        }

        void ShowFilterEditor(FilterEditorEventArgs e)
        {
            // Only one filter window at a time; window goes back to null when it closes.
            if (IsFilterWindowOpened) return;
            string title = XtraLocalizer<GridControlStringId>.Active.GetLocalizedString(GridControlStringId.FilterWindowTitle);
            window = new DXSample.FilterWindow(e.FilterControl);
            window.Owner = this;
            window.Closing += new System.ComponentModel.CancelEventHandler(OnFilterWindowClosing);
            window.Title = title;
            window.Icon = DevExpress.Xpf.Core.Native.ImageHelper.CreateImageFromCoreEmbeddedResource("Editors.Images.FilterControl.filter.png");
            window.Grid.Children.Add(e.FilterControl);
            window.ShowDialog();
        }

        void OnFilterWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unsubscribes and clears the field so IsFilterWindowOpened turns false and the next
            // request opens a new window.
            window.Closing -= new System.ComponentModel.CancelEventHandler(OnFilterWindowClosing);
            window = null;
            grid.SaveLayoutToXml(s + @"\filter.xml");//сохраняем фильтр отображения
            tableView1.DataControl.Focus();
        }
        bool IsFilterWindowOpened { get { return this.window != null; } }

        #endregion создание окна фильтрации

        #region присваиваем значения полям класса
        /// <summary>
        /// Список спутников котоыре будут отображаться для выбора. для добавления новых спутников необходимо , чтобы в парсинге, группа с именем спутника включала в себя тип индивидуальной приемной антенны (!АОС), иначе в таблице характеристик спутников не будет найдено значение
        /// </summary>
        /// <returns></returns>
        private static List<Sat> GetSput()
        {
            return new List<Sat> 
            {
                new Sat { Sputnik = "55.5° W-Intelsat 805", Ssylka = "http://www.satbeams.com/charts?position=304"},
                new Sat { Sputnik = "53° W-Intelsat 707", Ssylka = "http://www.satbeams.com/charts?position=307"},
                new Sat { Sputnik = "50° W-Intelsat 1R", Ssylka = "http://www.satbeams.com/charts?position=310"},
                new Sat { Sputnik = "47° W-NSS 703", Ssylka = "http://www.satbeams.com/charts?position=313"},
                new Sat { Sputnik = "45° W-Intelsat 14", Ssylka = "http://www.satbeams.com/charts?position=315"},
                new Sat { Sputnik = "43° W-Intelsat 11", Ssylka = "http://www.satbeams.com/charts?position=317"},
                new Sat { Sputnik = "40.5° W-NSS 806", Ssylka = "http://www.satbeams.com/charts?position=320"},
                new Sat { Sputnik = "37.5° W-NSS 10", Ssylka = "http://www.satbeams.com/charts?position=323"},
                new Sat { Sputnik = "34.5° W-Intelsat 903", Ssylka = "http://www.satbeams.com/charts?position=326"},
                new Sat { Sputnik = "30° W-Hispasat 1E", Ssylka = "http://www.satbeams.com/charts?position=330"},
                new Sat { Sputnik = "27.5° W-Intelsat 907", Ssylka = "http://www.satbeams.com/charts?position=333"},
                new Sat { Sputnik = "24.5° W-Intelsat 905", Ssylka = "http://www.satbeams.com/charts?position=336"},
                new Sat { Sputnik = "22° W-NSS 7", Ssylka = "http://www.satbeams.com/charts?position=338"},
                new Sat { Sputnik = "18° W-Intelsat 901", Ssylka = "http://www.satbeams.com/charts?position=342"},
                new Sat { Sputnik = "15° W-Telstar 12", Ssylka = "http://www.satbeams.com/charts?position=345"},
                new Sat { Sputnik = "14° W-Express A4", Ssylka = "http://www.satbeams.com/charts?position=346"},
                new Sat { Sputnik = "12.5° W-Eutelsat 12", Ssylka = "http://www.satbeams.com/charts?position=348"},
                new Sat { Sputnik = "11° W-Express AM44", Ssylka = "http://www.satbeams.com/charts?position=349"},
                new Sat { Sputnik = "8° W-Eutelsat 8 West A", Ssylka = "http://www.satbeams.com/charts?position=352"},
                new Sat { Sputnik = "7° W-Eutelsat 7 West A", Ssylka = "http://www.satbeams.com/charts?position=353"},
                new Sat { Sputnik = "5° W-Eutelsat 5 West A", Ssylka = "http://www.satbeams.com/charts?position=355"},
                new Sat { Sputnik = "4° W-Amos 2", Ssylka = "http://www.satbeams.com/charts?position=356"},
                new Sat { Sputnik = "3° W-ABS 3", Ssylka = "http://www.satbeams.com/charts?position=357"},
                new Sat { Sputnik = "1° W-Intelsat 10-02", Ssylka = "http://www.satbeams.com/charts?position=359"},
                new Sat { Sputnik = "2.8° E-Rascom 1R", Ssylka = "http://www.satbeams.com/charts?position=3"},
                new Sat { Sputnik = "4.8° E-Astra 4A", Ssylka = "http://www.satbeams.com/charts?position=5"},
                new Sat { Sputnik = "7° E-Eutelsat 7A", Ssylka = "http://www.satbeams.com/charts?position=7"},
                new Sat { Sputnik = "9° E-Eutelsat 9A", Ssylka = "http://www.satbeams.com/charts?position=9"},
                new Sat { Sputnik = "10° E-Eutelsat 10A", Ssylka = "http://www.satbeams.com/charts?position=10"},
                new Sat { Sputnik = "13° E-Hot Bird", Ssylka = "http://www.satbeams.com/charts?position=13"},
                new Sat { Sputnik = "16° E-Eutelsat 16A", Ssylka = "http://www.satbeams.com/charts?position=16"},
                new Sat { Sputnik = "17° E-Amos 5", Ssylka = "http://www.satbeams.com/charts?position=17"},
                new Sat { Sputnik = "19.2° E-Astra 1M(L,H)", Ssylka = "http://www.satbeams.com/charts?position=19"},
                new Sat { Sputnik = "20° E-Arabsat 5C", Ssylka = "http://www.satbeams.com/charts?position=20"},
                new Sat { Sputnik = "21° E-AfriStar 1", Ssylka = "http://www.satbeams.com/charts?position=21"},
                new Sat { Sputnik = "23.5° E-Astra 3A", Ssylka = "http://www.satbeams.com/charts?position=23"},
                new Sat { Sputnik = "25.5° E-Eutelsat 25A", Ssylka = "http://www.satbeams.com/charts?position=25"},
                new Sat { Sputnik = "26° E-Badr", Ssylka = "http://www.satbeams.com/charts?position=26"},
                new Sat { Sputnik = "28.2° E-Astra 1N", Ssylka = "http://www.satbeams.com/charts?position=28"},
                new Sat { Sputnik = "31.5° E-Astra 1G", Ssylka = "http://www.satbeams.com/charts?position=31"},
                new Sat { Sputnik = "33° E-Eutelsat 33A", Ssylka = "http://www.satbeams.com/charts?position=33"},
                new Sat { Sputnik = "36° E-Eutelsat", Ssylka = "http://www.satbeams.com/charts?position=36"},
                new Sat { Sputnik = "38° E-Paksat 1", Ssylka = "http://www.satbeams.com/charts?position=38"},
                new Sat { Sputnik = "39° E-HellasSat 2", Ssylka = "http://www.satbeams.com/charts?position=39"},
                new Sat { Sputnik = "40° E-Express AM1", Ssylka = "http://www.satbeams.com/charts?position=40"},
                new Sat { Sputnik = "42° E-Turksat 3A", Ssylka = "http://www.satbeams.com/charts?position=42"},
                new Sat { Sputnik = "45° E-Intelsat 12", Ssylka = "http://www.satbeams.com/charts?position=45"},
                new Sat { Sputnik = "49° E-Yamal 202", Ssylka = "http://www.satbeams.com/charts?position=49"},
                new Sat { Sputnik = "53° E-Express AM22", Ssylka = "http://www.satbeams.com/charts?position=53"},
                new Sat { Sputnik = "56° E-Bonum 1", Ssylka = "http://www.satbeams.com/charts?position=56"},
                new Sat { Sputnik = "57° E-NSS 12", Ssylka = "http://www.satbeams.com/charts?position=57"},
                new Sat { Sputnik = "60° E-Intelsat 904", Ssylka = "http://www.satbeams.com/charts?position=60"},
                new Sat { Sputnik = "62° E-Intelsat 902", Ssylka = "http://www.satbeams.com/charts?position=62"},
                new Sat { Sputnik = "64° E-Intelsat 906", Ssylka = "http://www.satbeams.com/charts?position=64"},
                new Sat { Sputnik = "66° E-Intelsat 17", Ssylka = "http://www.satbeams.com/charts?position=66"},
                new Sat { Sputnik = "68.5° E-Intelsat 10", Ssylka = "http://www.satbeams.com/charts?position=69"},
                new Sat { Sputnik = "70.5° E-Eutelsat 70A", Ssylka = "http://www.satbeams.com/charts?position=70"},
                new Sat { Sputnik = "74° E-Insat 4CR", Ssylka = "http://www.satbeams.com/charts?position=74"},
                new Sat { Sputnik = "75° E-ABS 1", Ssylka = "http://www.satbeams.com/charts?position=75"},
                new Sat { Sputnik = "76.5° E-Telstar 10", Ssylka = "http://www.satbeams.com/charts?position=77"},
                new Sat { Sputnik = "78.5° E-Thaicom 5", Ssylka = "http://www.satbeams.com/charts?position=79"},
                new Sat { Sputnik = "80° E-Express AM2", Ssylka = "http://www.satbeams.com/charts?position=80"},
                new Sat { Sputnik = "83° E-Insat 2E", Ssylka = "http://www.satbeams.com/charts?position=83"},
                new Sat { Sputnik = "85.2° E-Intelsat 15", Ssylka = "http://www.satbeams.com/charts?position=85"},
                new Sat { Sputnik = "86.5° E-Kazsat 2", Ssylka = "http://www.satbeams.com/charts?position=86"},
                new Sat { Sputnik = "88° E-ST 1", Ssylka = "http://www.satbeams.com/charts?position=88"},
                new Sat { Sputnik = "90° E-Yamal 201", Ssylka = "http://www.satbeams.com/charts?position=90"},
                new Sat { Sputnik = "91.5° E-Measat 3", Ssylka = "http://www.satbeams.com/charts?position=92"},
                new Sat { Sputnik = "93.5° E-Insat 4B", Ssylka = "http://www.satbeams.com/charts?position=93"},
                new Sat { Sputnik = "95° E-NSS 6", Ssylka = "http://www.satbeams.com/charts?position=95"},
                new Sat { Sputnik = "96.5° E-Express AM33", Ssylka = "http://www.satbeams.com/charts?position=96"},
                new Sat { Sputnik = "101° E-AsiaSat 5", Ssylka = "http://www.satbeams.com/charts?position=101"},
                new Sat { Sputnik = "103° E-Express A2", Ssylka = "http://www.satbeams.com/charts?position=103"},
                new Sat { Sputnik = "105° E-Asiastar 1", Ssylka = "http://www.satbeams.com/charts?position=105"},
                new Sat { Sputnik = "105.5° E-Asiasat 3S", Ssylka = "http://www.satbeams.com/charts?position=106"},
                new Sat { Sputnik = "107.7° E-Cakrawarta 1", Ssylka = "http://www.satbeams.com/charts?position=108"},
                new Sat { Sputnik = "110.5° E-ChinaSat 5B", Ssylka = "http://www.satbeams.com/charts?position=110"},
                new Sat { Sputnik = "113° E-Palapa D", Ssylka = "http://www.satbeams.com/charts?position=113"},
                new Sat { Sputnik = "116° E-ABS 7", Ssylka = "http://www.satbeams.com/charts?position=116"},
                new Sat { Sputnik = "122° E-Asiasat 4", Ssylka = "http://www.satbeams.com/charts?position=122"},
                new Sat { Sputnik = "124° E-JCSat 4A", Ssylka = "http://www.satbeams.com/charts?position=124"},
                new Sat { Sputnik = "125° E-ChinaSat 6A", Ssylka = "http://www.satbeams.com/charts?position=125"},
                new Sat { Sputnik = "128° E-JCSat 3A", Ssylka = "http://www.satbeams.com/charts?position=128"},
                new Sat { Sputnik = "132° E-Vinasat 1", Ssylka = "http://www.satbeams.com/charts?position=132"},
                new Sat { Sputnik = "134° E-Apstar 6", Ssylka = "http://www.satbeams.com/charts?position=134"},
                new Sat { Sputnik = "138° E-Telstar 18", Ssylka = "http://www.satbeams.com/charts?position=138"},
                new Sat { Sputnik = "140° E-Express AM3", Ssylka = "http://www.satbeams.com/charts?position=140"},
                };
        }
        #endregion

        #region преобразование (выборка нужных символов из строки

        /// <summary>
        /// Takes words 1 to 6 of the space-split transponder text as the frequency key; the input
        /// needs at least 7 words, or indexing throws.
        /// </summary>
        string ReadStr(string csv)
        {
            string stlistPr;

            string[] words = csv.Split(' ');//разобьем строку по пробелу на массив

            List<string> wordsList = new List<string>(words);//разгоняем массив в список
            // This string is the "freq" that XElementComparer compares, so changing which words
            // are taken changes what counts as the same transponder.
            stlistPr = wordsList[1] + ' ' + wordsList[2] + ' ' + wordsList[3] + ' ' + wordsList[4] + ' ' + wordsList[5] + ' ' + wordsList[6];//выбираем нужные значения из списка
            stlistPr = stlistPr.Replace("&nbsp;", " ");//замена символа неразрывного пробела ...такой символ мог появиться при подключении других спутников

            return stlistPr;// возвращаем полученную строку
        }

        /// <summary>
        /// Keeps the last word containing "DVB"; with no match the result is a single space.
        /// </summary>
        string StandStr(string csv)
        {
            string dvb = " ";

            string[] words = csv.Split(' ');//разобьем строку по пробелу
            List<string> wordsList = new List<string>(words);//разгоняем массив в список

            for (int i = 0; i < wordsList.Count; i++)//проверяем каждую строку списка на наличие букв DVB ... это фильтр мусора
            {
                string str = wordsList[i];
                if (str.Contains("DVB"))
                {
                    dvb = wordsList[i];
                }

            }
            // Line breaks sometimes stuck to the word from the page are removed.
            dvb = dvb.Replace("\r\n", string.Empty);//запрешиваем переходы на новую строку которые появлялись иногда
            return dvb;//возвращаем полученную строку
        }
        #endregion

        #region сериализация и десериализация (сохранение, загрузка)

        private void LoadData()
        {
            if (File.Exists(s + @"\" + _FileName))
            {
                using (var reader = new StreamReader(s + @"\" + _FileName))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ObservableCollection<Satelite>));
                    coll = (ObservableCollection<Satelite>)xmlSerializer.Deserialize(reader);
                    reader.Close();
                }
            }
            else System.Windows.MessageBox.Show("Отсутствует файл для загрузки");

        }
        private void SaveData()
        {
            using (var writer = new StreamWriter(s + @"\" + _FileName))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ObservableCollection<Satelite>));
                xmlSerializer.Serialize(writer, coll);
                writer.Close();
            }
        }
        private void SaveCas()
        {
            SerializableData data = new SerializableData();
            data.Cas = spinEdit2.Value;
            data.Min = spinEdit3.Value;


            try
            {
                using (var writer = new StreamWriter(s + @"\" + _FileName))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SerializableData));
                    xmlSerializer.Serialize(writer, data);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(@"Ошибка сохранения файла" + ex);
            }
        }
        private void SaveDen()
        {
            SerializableDen den = new SerializableDen();
            den.Den = Convert.ToDecimal(DateTime.Now.ToString("yyyyMMdd"));
            try
            {
                using (var writer = new StreamWriter(s + @"\den.xml"))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SerializableDen));
                    xmlSerializer.Serialize(writer, den);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(@"Ошибка сохранения файла" + ex);
            }
        }
        /// <summary>
        /// Загружаем время запуска автосканирования
        /// </summary>
        private void LoadCas()
        {
            if (File.Exists(s + @"\vrem.xml"))
            {
                try
                {
                    using (var reader = new StreamReader(s + @"\vrem.xml"))
                    {
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(SerializableData));
                        SerializableData data = (SerializableData)xmlSerializer.Deserialize(reader);
                        reader.Close();
                        spinEdit2.Value = data.Cas;
                        spinEdit3.Value = data.Min;
                    }



                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(@"Ошибка открытия файла" + ex);
                }
            }

        }
        private void LoadDen()
        {
            if (File.Exists(s + @"\den.xml"))
            {
                try
                {
                    using (var reader = new StreamReader(s + @"\den.xml"))
                    {
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(SerializableDen));
                        SerializableDen den = (SerializableDen)xmlSerializer.Deserialize(reader);
                        reader.Close();
                        densav = den.Den;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(@"Ошибка открытия файла" + ex);
                }
            }
        }
        private void SaveSob()
        {
            using (var writer = new StreamWriter(s + @"\" + _FileNameSob))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ObservableCollection<Opov>));
                xmlSerializer.Serialize(writer, collistbox);
                writer.Close();
            }
        }
        private void LoadSob()
        {
            if (File.Exists(s + @"\" + _FileNameSob))
            {
                using (var reader = new StreamReader(s + @"\" + _FileNameSob))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ObservableCollection<Opov>));
                    collistbox = (ObservableCollection<Opov>)xmlSerializer.Deserialize(reader);
                    reader.Close();
                }
            }
            else System.Windows.MessageBox.Show("Отсутствует файл для загрузки");

        }
        private void SaveCom()
        {
            using (var writer = new StreamWriter(s + @"\nas.data"))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<Sat>));
                xmlSerializer.Serialize(writer, selectedItemsList);
                writer.Close();
            }
        }
        private void LoadCom()
        {
            if (File.Exists(s + @"\nas.data"))
            {
                using (var reader = new StreamReader(s + @"\nas.data"))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<Sat>));
                    selectedItemsList = (List<Sat>)xmlSerializer.Deserialize(reader);
                    reader.Close();
                }
            }
            else
            {
                selectedItemsList = new List<Sat>();
            }
        }
        #endregion

        #region парсинг полученного html-документа

        //метод парсинга html
        private void Parsing()
        {
            try
            {
                coll.Clear();//предварительно очищаем коллекцию для новых данных

                HtmlDocument htmlDoc = new HtmlDocument();//создаем объект html-документа
                htmlDoc.LoadHtml(strHTML);//загружаем полученный html в документ
                if (htmlDoc == null) System.Windows.MessageBox.Show("Ошибка создания IHTMLDocument2");//проверяем

                string stand = null;//объявляем переменные которые будем добавлять в коллекцию
                string name = null;
                string shifr = null;
                string vid = null;
                string kod = null;
                string prov = null;
                string tv = null;

                // SelectNodes returns null when no table with id channel_grid exists, and the
                // foreach then throws; the outer catch shows it as a parsing error.
                HtmlNodeCollection tables = htmlDoc.DocumentNode.SelectNodes("//table[@ id='channel_grid']");//обращаемся только к таблице загруженной страницы в которой есть список каналов

                foreach (HtmlNode table in tables)//для каждого html-элемента из таблицы
                {
                    HtmlNode[] rows = table.ChildNodes.Where(x => x.Name == "tr").ToArray();//создаем массив из всех строк таблицы
                    if (rows != null)//проверяем чтобы вдруг не появилась пустая строка в таблице
                    {
                        foreach (HtmlNode row in rows)//для каждой строки в массиве таблицы
                        {
                            HtmlNode[] cels = row.ChildNodes.Where(x => x.Name == "td").ToArray();//получаем массив ячеек каждой строки
                            // A five-cell row is a transponder header; its text applies to every
                            // channel row after it until the next header.
                            if (cels.Count() == 5)//если ячеек 5 - то это строка спутников
                            {
                                stand = cels[1].InnerText.Replace("&nbsp;", " ");//проблема неразрывного пробела стоит во многих местах таблицы из-за этого многие поля в таблице не заполнены
                            }
                            // Sixteen-cell rows are channels; the cell order (2 name, 3 TV/radio,
                            // 4, 5 provider, 8, 9) follows the page layout.
                            if (cels.Count() == 16)//если ячеек 16 , то это строка  в которой содержится что мы хотим получить
                            {
                                name = cels[2].InnerText.Replace("&amp;", "").Replace("&aacute;", "a").Replace("&eacute;", "e").Replace("&oacute;", "o").Replace("&acirc;", "a").Replace("&icirc;", "i").Replace("&uuml;", "u").Replace("&egrave;", "e").Replace("&ccedil;", "c").Replace("&atilde;", "a").Replace("&iuml;", "i").Replace("&Aacute;", "A").Replace("&ugrave;", "u").Replace("&agrave;", "a").Replace("&ntilde;", "n").Replace("&Iuml;", "I").Replace("&ouml;", "o").Replace("&gt;", ">").Replace("&Eacute;", "E").Replace("&euml;", "e").Replace("&Ccedil;", "C").Replace("&ecirc;", "i").Replace("&Ocirc;", "O");//получаем название телеканала
                                tv = cels[3].InnerText;//получаем тв-радио
                                shifr = cels[9].InnerText.Replace("&nbsp;", " ");//получаем код кодировки
                                vid = cels[8].InnerText;//получаем видео код
                                kod = cels[4].InnerText;//получаем символрейт
                                prov = cels[5].InnerText.Replace("&nbsp;", " ").Replace("&amp;", "").Replace("&aacute;", "a").Replace("&eacute;", "e").Replace("&oacute;", "o").Replace("&acirc;", "a").Replace("&icirc;", "i").Replace("&uuml;", "u").Replace("&egrave;", "e").Replace("&ccedil;", "c").Replace("&atilde;", "a").Replace("&iuml;", "i");//а так же получаем провайдера

                                // Rows named "Channel " or "data" are header rows and are skipped.
                                // A channel row before any header leaves stand null, and StandStr
                                // then throws.
                                if (name != "Channel" + ' ' && name != "data") coll.Add(new Satelite { stand = StandStr(stand), freq = ReadStr(stand), name = name, tv = tv, s = shifr, vid = vid, kod = kod, prov = prov });//если название канала не служебное запоняем коллекцию полученными данными
                            }
                        }

                    }
                }
                //таким вот образом формированию файл данных по спутникам.
                if (File.Exists(s + @"\filter.xml")) grid.RestoreLayoutFromXml(s + @"\filter.xml");//восстанавляваем фильтр отображения

                // sat.data always holds the latest raw download and is the "new" side of the
                // comparison in Sravntr.
                _FileName = @"sat.data";//то что мы сейчас получили по спутнику будем использовать для формирования списка транспондеров, а так же в дальнейшем для сравнения с сохраненной ранее
                SaveData();//сохраняем
                _FileName = null;//

                // Needs exactly one satellite selected in listBox2; with nothing selected,
                // SelectedItems[0] throws.
                if (!File.Exists(s + @"\" + (listBox2.SelectedItems[0] as Sat).Sputnik + ".data"))//проверяем есть ли у нас для этого спутника сохраненный файл, если его нет то...
                {
                    // On the first scan of a satellite the download becomes its baseline, and no
                    // events are produced.
                    _FileName = (listBox2.SelectedItems[0] as Sat).Sputnik + ".data";//сохраняем полученные данные и....
                    SaveData();
                    grid.ItemsSource = coll;//делаем привзяку полученнных данных по таблице характеристик и таблице каналов
                    gridControl1.ItemsSource = coll;
                }
                else//а вот если для этого спутника есть данные то.....формируем новый файл-список каналов на спутнике
                {
                    Sravntr();//объединяем данные для каждого спутника
                    //получаем данные из файла по спутнику
                    try
                    {
                        _FileName = (listBox2.SelectedItems[0] as Sat).Sputnik + ".data";
                        SaveData();//сохраняем
                        _FileName = null;//очищаем чтобы при каждом проходе не сохраняло дважды
                        // coll is cleared before satelite3.data is loaded, so the grids show the
                        // merged, marked list.
                        coll.Clear();//очищаем предварительно обработанные данные
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show("Ошибка сохраненияError" + ex.ToString());
                    }
                    //проверяем еще разочек существует ли полученный файл со всеми данными
                    if (File.Exists(s + @"\satelite3.data"))
                    {
                        _FileName = @"satelite3.data";
                        LoadData();//загружаемо полученный файл
                        grid.ItemsSource = coll;//делаем привзяку полученнных данных по таблице характеристик и таблице каналов
                        gridControl1.ItemsSource = coll;
                    }
                    // Izmenen reads the marks from the bound grid, so it must run after the
                    // ItemsSource assignment above.
                    Izmenen();//определяем изменился ли наш спутник
                    _FileName = null;//чтобы при каждом проходе не пересоздавался и не сохранялся
                    _FileNameSob = (listBox2.SelectedItems[0] as Sat).Sputnik + ".txt";//то же самое с файлом события
                    SaveSob();//сохраняем его
                    _FileNameSob = null;
                }
            }
            catch (Exception ex) { System.Windows.MessageBox.Show(@"Ошибка парсингаError" + ex.ToString()); }

        }

        // методы получения и обработки html докумен та на основе полученных данных из сети
        public void downloadhtml()
        {
            WebClient webclient = new WebClient();
            webclient.DownloadDataCompleted += new DownloadDataCompletedEventHandler(client_DownloadDataCompleted);
            // An empty WebProxy sends requests directly, not through the system proxy.
            webclient.Proxy = new WebProxy();
            webclient.DownloadDataAsync(new Uri(strURL));
        }

        public void downloadhtmlauto()
        {
            WebClient webclient = new WebClient();
            webclient.DownloadDataCompleted += new DownloadDataCompletedEventHandler(clientauto_DownloadDataCompleted);
            webclient.Proxy = new WebProxy();
            webclient.DownloadDataAsync(new Uri(strURL));
        }
        //обработка завершения скачивания html-документа с ручным сканированием
        private void client_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            strHTML = null;//страница прошлой загрузки не должна попасть в данные этого спутника
            try
            {
                if (!e.Cancelled && e.Error == null)//проверяем прошло ли скачивание успешно
                {
                    byte[] results = e.Result;
                    // The page is decoded as UTF-8 whatever charset it declares.
                    strHTML = System.Text.Encoding.UTF8.GetString(results);//преобразуем полученный поток в строку html кода

                }
            }
            finally
            {
                // Parsing runs in finally even after a failed or cancelled download; strHTML is
                // then null, so Parsing shows its error and saves nothing.
                Parsing();//а тут вызываем функцию парсинга
            }
            grid.ShowLoadingPanel = false;//отображаем инфо
            label1.Content = "Сканирование завершено";
        }
        //обработка завершения скачивания html-документа с автоматическим сканированием
        private void clientauto_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            strHTML = null;//страница прошлого спутника не должна попасть в данные этого
            try
            {
                if (!e.Cancelled && e.Error == null)//проверяем прошло ли скачивание успешно
                {
                    byte[] results = e.Result;
                    strHTML = System.Text.Encoding.UTF8.GetString(results);//преобразуем полученный поток в строку html кода

                }
            }
            finally
            {
                Parsingauto();//а тут вызываем функцию парсинга
                // Set in finally so the wait loop in Avtoscan ends even when the download fails.
                dovn = true;//ставим флаг, что с очередным спутником мы закончили
            }
            grid.ShowLoadingPanel = false;//отображаем инфо

        }
        //метод парсинга полученного html-документа при программном сканировании
        private void Parsingauto()
        {
            try
            {
                coll.Clear();//предварительно очищаем коллекцию для новых данных
                HtmlDocument htmlDoc = new HtmlDocument();//создаем объект html-документа
                htmlDoc.LoadHtml(strHTML);//загружаем полученный html в документ
                if (htmlDoc == null) System.Windows.MessageBox.Show("Ошибка создания IHTMLDocument2");//проверяем
                string stand = null;//объявляем переменные которые будем добавлять в коллекцию
                string name = null;
                string shifr = null;
                string vid = null;
                string kod = null;
                string prov = null;
                string tv = null;

                HtmlNodeCollection tables = htmlDoc.DocumentNode.SelectNodes("//table[@ id='channel_grid']");//обращаемся только к таблице загруженной страницы в которой есть список каналов

                foreach (HtmlNode table in tables)//для каждого html-элемента из таблицы
                {
                    HtmlNode[] rows = table.ChildNodes.Where(x => x.Name == "tr").ToArray();//создаем массив из всех строк таблицы
                    if (rows != null)//проверяем чтобы вдруг не появилась пустая строка в таблице
                    {
                        foreach (HtmlNode row in rows)//для каждой строки в массиве таблицы
                        {
                            HtmlNode[] cels = row.ChildNodes.Where(x => x.Name == "td").ToArray();//получаем массив ячеек каждой строки
                            if (cels.Count() == 5)//если ячеек 5 - то это строка спутников
                            {
                                stand = cels[1].InnerText.Replace("&nbsp;", " ");//проблема неразрывного пробела стоит во многих местах таблицы из-за этого многие поля в таблице не заполнены
                            }
                            if (cels.Count() == 16)//если ячеек 16 , то это строка  в которой содержится что мы хотим получить
                            {
                                name = cels[2].InnerText.Replace("&amp;", "").Replace("&aacute;", "a").Replace("&eacute;", "e").Replace("&oacute;", "o").Replace("&acirc;", "a").Replace("&icirc;", "i").Replace("&uuml;", "u").Replace("&egrave;", "e").Replace("&ccedil;", "c").Replace("&atilde;", "a").Replace("&iuml;", "i").Replace("&Aacute;", "A").Replace("&ugrave;", "u").Replace("&agrave;", "a").Replace("&ntilde;", "n").Replace("&Iuml;", "I").Replace("&ouml;", "o").Replace("&gt;", ">").Replace("&Eacute;", "E").Replace("&euml;", "e").Replace("&Ccedil;", "C").Replace("&ecirc;", "i").Replace("&Ocirc;", "O");//получаем название телеканала
                                tv = cels[3].InnerText;//получаем тв-радио
                                shifr = cels[9].InnerText.Replace("&nbsp;", " ");//получаем код кодировки
                                vid = cels[8].InnerText;//получаем видео код
                                kod = cels[4].InnerText;//получаем символрейт
                                prov = cels[5].InnerText.Replace("&nbsp;", " ").Replace("&amp;", "").Replace("&aacute;", "a").Replace("&eacute;", "e").Replace("&oacute;", "o").Replace("&acirc;", "a").Replace("&icirc;", "i").Replace("&uuml;", "u").Replace("&egrave;", "e").Replace("&ccedil;", "c").Replace("&atilde;", "a").Replace("&iuml;", "i");//а так же получаем провайдера

                                if (name != "Channel" + ' ' && name != "data") coll.Add(new Satelite { stand = StandStr(stand), freq = ReadStr(stand), name = name, tv = tv, s = shifr, vid = vid, kod = kod, prov = prov });//если название канала не служебное запоняем коллекцию полученными данными
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { System.Windows.MessageBox.Show(@"Ошибка парсингаError" + ex.ToString()); }

        }
        //метод объединения данных полученных при сканировании с данными которые мы ранее загружали
        private void Sravntr()//объединяем данные для каждого спутника
        {
            string prim = null;
            //получаем данные из файла
            XDocument savedFromFile = XDocument.Load(s + @"\" + (listBox2.SelectedItems[0] as Sat).Sputnik + ".data");
            //загружаем файл сохраненный ранее и очищаем его от дублей и т.п.
            XDocument scannedFromFile = XDocument.Load(s + @"\sat.data");

            // Records in the fresh download with no freq/name match in the saved file count as
            // channels that appeared; they get prim "появился" and stay in place in the sat.data
            // document.
            var newChannels = scannedFromFile.Root.Elements("Satelite")//группа сравнения
                .Except(savedFromFile.Root.Elements("Satelite"), new XElementComparer());//что будет отображаться

            foreach (var newChannel in newChannels)//записываем это в виде новых элементов в список событий
            {
                prim = "появился";
                newChannel.SetElementValue("prim", prim);

            }
            //ищем на каком транспонере ушел сигнал
            var goneChannels = savedFromFile.Root.Elements("Satelite")
                .Except(scannedFromFile.Root.Elements("Satelite"), new XElementComparer());
            foreach (var goneChannel in goneChannels)//записываем это в виде новых элементов в список событий
            {
                prim = "ушел";
                goneChannel.SetElementValue("prim", prim);
                scannedFromFile.Root.Add(goneChannel);
            }
            // Izmenen and the grid read the marks back from this file; the saved per-satellite
            // file is overwritten next with the plain download, so the marks never build up across
            // scans.
            scannedFromFile.Save(s + @"\satelite3.data");//сохраняем новую сравниваемую форму


        }
        //метод формирования коллекции событий на основании объединенных данных
        private void Izmenen()
        {
            int countnew = 0;
            int countold = 0;
            string sobstv = null;

            // Only visible rows are counted, so the grid filter restored from filter.xml decides
            // which changes become events.
            for (int i = 0; i < gridControl1.VisibleRowCount; i++)
            {
                int rowHandle = gridControl1.GetRowHandleByVisibleIndex(i);
                if (!gridControl1.IsGroupRowHandle(rowHandle))
                {
                    string a = (string)gridControl1.GetCellValue(rowHandle, gridControl1.Columns["Примечание"]);
                    if (a != null && a.Contains("появился"))
                    {
                        countnew++;
                        // Transponder is read through the column of grid, the other grid bound to
                        // the same coll.
                        sobstv = DateTime.Now + " Появился новый канал " + (string)gridControl1.GetCellValue(rowHandle, gridControl1.Columns["Канал"]) + " на транспондере " + (string)gridControl1.GetCellValue(rowHandle, grid.Columns["Транспондер"]);
                    }
                    else if (a != null && a.Contains("ушел"))
                    {
                        countold++;
                        sobstv = DateTime.Now + " Канал " + (string)gridControl1.GetCellValue(rowHandle, gridControl1.Columns["Канал"]) + " ушел с транспондера " + (string)gridControl1.GetCellValue(rowHandle, grid.Columns["Транспондер"]);
                    }
                    else sobstv = null;
                    if (sobstv != null)
                    {
                        // New events go at the top, so the list runs newest first.
                        collistbox.Insert(0, new Opov { Sobytie = sobstv });

                        WelcomeBalloon balloon = new WelcomeBalloon();
                        // Remove(10) keeps the first ten characters of the event text, which start
                        // with DateTime.Now, giving the date part in a dd.MM.yyyy-style culture. A
                        // balloon is shown for every changed row, with counts running up to that
                        // row.
                        balloon.BalloonText = sobstv.Remove(10) + " на спутнике " + (listBox2.SelectedItems[0] as Sat).Sputnik + "  произошли изменения. Появилось " + countnew + " новых каналов. Ушло со спутника " + countold + " каналов.";
                        MyNotifyIcon.ShowCustomBalloon(balloon, PopupAnimation.Slide, 12000);

                    }
                }
            }
            while (collistbox.Count > 100) collistbox.RemoveAt(collistbox.Count - 1);//контролируем количество событий...новые сверху
            listBoxEdit1.ItemsSource = collistbox;//привязываем сформированное событие к списку событий

        }

        /// <summary>
        /// Click на кнопке обновления полученных данных(ручное сканирование) выбранного спутника, используется интернет
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void navBarItem1_Click(object sender, EventArgs e)
        {
            if (listBox2.SelectedItems.Count == 1)
            {
                grid.ItemsSource = null;
                gridControl1.ItemsSource = null;
                coll.Clear();
                downloadhtml();//тянем данные
                grid.ShowLoadingPanel = true;//Отображаем прогресс получения
                label1.Content = "Сканируем " + (listBox2.SelectedItems[0] as Sat).Sputnik;//и указываем чем мы сейчас занимаемся
            }
            else System.Windows.MessageBox.Show("Выберите спутник");
        }

        /// <summary>
        /// Click печать
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavBarItem_Click_1(object sender, EventArgs e)
        {
            PrintableControlLink link = new PrintableControlLink(gridControl1.View as IPrintableControl);
            link.ShowPrintPreviewDialog(this);
        }
        /// <summary>
        /// click выбор спутника для отображения
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavBarItem_Click_3(object sender, EventArgs e)
        {
            selectedItemsList.Clear();
            listBox2.Items.Clear(); //очищаем выбранный список
            if (listBox.SelectedItems.Count > 0)
            {
                foreach (Sat sat in listBox.SelectedItems)
                {
                    selectedItemsList.Add(sat); //формируем исходный список для сохранения

                }
                SaveCom();
            }//сохраняем
            else System.Windows.MessageBox.Show("Вы не выбрали ни одного спутника");
            LoadCom();
            foreach (var item in selectedItemsList)
            {
                listBox2.Items.Add(item); //отображаем список выбранных спутников
            }

        }
        /// <summary>
        /// выбор спутника который мы сейчас будем отображать...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox2_SelectedIndexChanged_1(object sender, System.Windows.RoutedEventArgs e)
        {
            if (listBox2.SelectedItems.Count == 0) return;
            if (listBox2.SelectedItems.Count == 1)
            {
                strURL = (listBox2.SelectedItems[0] as Sat).Ssylka;//по выбранному спутнику запоминаем его ссылку для того чтобы осуществлять новый забор данных при ручном сканировании
                collistbox.Clear();
                label1.Content = "Выбран " + (listBox2.SelectedItems[0] as Sat).Sputnik;
            }
            // Runs even when more than one satellite is selected; the first selected one is
            // loaded.
            _FileName = (listBox2.SelectedItems[0] as Sat).Sputnik + ".data";//имя файла по которому будем работать
            _FileNameSob = (listBox2.SelectedItems[0] as Sat).Sputnik + ".txt";
            if (File.Exists(s + @"\" + _FileName))//и если есть файл для загрузки то загружаем
            {
                LoadData();//получаем данные из файла
                grid.ItemsSource = coll;
                gridControl1.ItemsSource = coll;//делаем привзяку полученнных данных
                if (File.Exists(s + @"\filter.xml")) grid.RestoreLayoutFromXml(s + @"\filter.xml");
                if (File.Exists(s + @"\" + (_FileNameSob)))//проверяем существует ли файл с событими по данному спутнику
                {
                    LoadSob();//получаем данные из файла
                    listBoxEdit1.ItemsSource = collistbox;//делаем привязку к коллекции событий
                }
                // _FileName is shared by every load and save, so it is cleared after use to keep
                // later saves from writing into this satellite's file.
                _FileName = null;//очищаем
                _FileNameSob = null;
            }
            else
            {
                grid.ItemsSource = null;
                gridControl1.ItemsSource = null;//делаем привзяку полученнных данных
                listBoxEdit1.ItemsSource = null;
            }

        }

        /// <summary>
        /// Таблица, которую выводим на печать.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tableView2_LayoutUpdated(object sender, EventArgs e)
        {
            // Copies the main grid's filter to the print grid so printing shows the same rows.
            gridControl1.FilterString = grid.FilterString;//перебиваем фильтр отображения

        }


        /// <summary>
        /// Checkbox автоматического сканирования по программе при установке флажка ставит автозапуск
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void AutoCheckBox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            SetAutorunValue(true); //проверка автозапуска
        }
        private void AutoCheckBox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            SetAutorunValue(false); //проверка автозапуска
        }

        /// <summary>
        /// время автоматического запуска
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void button1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // SaveCas writes to _FileName, so the name must be set first; LoadCas reads vrem.xml.
            _FileName = @"vrem.xml";
            SaveCas();//сохраняем время запуска автосканирования
        }


        /// <summary>
        /// event loop за в обработке html-документа, так как вызываетются асинхронные обращения получается какая то ерунда, поэтому вынужден использовать вот такой loop
        /// </summary>
        public static void DoEvents()//цикл event loop
        {
            // Invoking an empty delegate at Background priority returns only after the
            // higher-priority items queued ahead of it, including the download callback, have run.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }
        /// <summary>
        /// процедура автоматического сканирования
        /// </summary>
        private void Avtoscan()
        {
            //собственно автоматическое сканирование со спуска таймера
            _timer.Stop();////останавливаем автоматический вызов
            for (int i = 0; i < listBox2.Items.Count; i++)//в цикле бежим по всем спутникам
            {
                // The same pattern as the manual path: load saved data, download, compare, then
                // raise events, once per satellite.
                if (listBox2.Items.Count != 0)//проверяем заполнен ли перечень выбранных спутников
                {
                    strURL = (listBox2.Items[i] as Sat).Ssylka;//достаем ссылку на сканируемый спутник
                    collistbox.Clear();//очищаем историю событий

                }
                _FileName = (listBox2.Items[i] as Sat).Sputnik + ".data";//имя файла по которому будем работать
                _FileNameSob = (listBox2.Items[i] as Sat).Sputnik + ".txt";
                if (File.Exists(s + @"\" + _FileName))//и если есть файл для загрузки то загружаем
                {
                    LoadData();//загружаем данные из файла
                    grid.ItemsSource = coll;
                    gridControl1.ItemsSource = coll;//делаем привзяку полученнных данных
                    if (File.Exists(s + @"\filter.xml")) grid.RestoreLayoutFromXml(s + @"\filter.xml");
                    if (File.Exists(s + @"\" + (_FileNameSob)))//проверяем существует ли файл с событими по данному спутнику
                    {
                        LoadSob();//получаем данные из файла
                        listBoxEdit1.ItemsSource = collistbox;//делаем привязку к коллекции событий
                    }
                    _FileName = null;
                    _FileNameSob = null;
                }
                else
                {
                    grid.ItemsSource = null;
                    gridControl1.ItemsSource = null;//делаем привзяку полученнных данных
                    listBoxEdit1.ItemsSource = null;
                }
                downloadhtmlauto();//асинхронный запуск загрузки html-документа по сетевому адресу
                // The download completes asynchronously on the dispatcher; this loop pumps
                // background work until clientauto_DownloadDataCompleted sets dovn. If that
                // handler never runs, the loop never ends and the window hangs.
                while (!dovn) { DoEvents(); }//цикл ожидания закрузки...
                if (strHTML == null) { dovn = false; continue; }//загрузка не удалась - сохраненный список спутника не трогаем
                if (File.Exists(s + @"\filter.xml")) grid.RestoreLayoutFromXml(s + @"\filter.xml");
                _FileName = @"sat.data";
                SaveData();
                _FileName = null;

                if (!File.Exists(s + @"\" + (listBox2.Items[i] as Sat).Sputnik + ".data"))
                {
                    _FileName = (listBox2.Items[i] as Sat).Sputnik + ".data";
                    SaveData();
                    grid.ItemsSource = coll;
                    gridControl1.ItemsSource = coll;//делаем привзяку полученнных данных

                }
                else
                {

                    string prim = null;
                    XDocument savedFromFile = XDocument.Load(s + @"\" + (listBox2.Items[i] as Sat).Sputnik + ".data");
                    XDocument scannedFromFile = XDocument.Load(s + @"\sat.data");
                    var newChannels = scannedFromFile.Root.Elements("Satelite")//группа сравнения
                        .Except(savedFromFile.Root.Elements("Satelite"), new XElementComparer());//что будет отображаться

                    foreach (var newChannel in newChannels)//записываем это в виде новых элементов в список событий
                    {
                        prim = "появился";
                        newChannel.SetElementValue("prim", prim);

                    }
                    var goneChannels = savedFromFile.Root.Elements("Satelite")
                        .Except(scannedFromFile.Root.Elements("Satelite"), new XElementComparer());
                    foreach (var goneChannel in goneChannels)//записываем это в виде новых элементов в список событий
                    {
                        prim = "ушел";
                        goneChannel.SetElementValue("prim", prim);
                        scannedFromFile.Root.Add(goneChannel);

                    }
                    scannedFromFile.Save(s + @"\satelite3.data");
                    try
                    {
                        _FileName = (listBox2.Items[i] as Sat).Sputnik + ".data";
                        SaveData();
                        _FileName = null;
                        coll.Clear();
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show("Ошибка сохраненияError" + ex.ToString());
                    }
                    if (File.Exists(s + @"\satelite3.data"))
                    {
                        _FileName = @"satelite3.data";
                        LoadData();
                        grid.ItemsSource = coll;
                        gridControl1.ItemsSource = coll;//делаем привзяку полученнных данных

                    }



                    int countnew = 0;
                    int countold = 0;
                    string sobstv = null;

                    for (int k = 0; k < gridControl1.VisibleRowCount; k++)
                    {
                        int rowHandle = gridControl1.GetRowHandleByVisibleIndex(k);
                        if (!gridControl1.IsGroupRowHandle(rowHandle))
                        {
                            string a = (string)gridControl1.GetCellValue(rowHandle, gridControl1.Columns["Примечание"]);
                            if (a != null && a.Contains("появился"))
                            {
                                countnew++;
                                sobstv = DateTime.Now + " Появился новый канал " + (string)gridControl1.GetCellValue(rowHandle, gridControl1.Columns["Канал"]) + " на транспондере " + (string)gridControl1.GetCellValue(rowHandle, grid.Columns["Транспондер"]);
                            }
                            else if (a != null && a.Contains("ушел"))
                            {
                                countold++;
                                sobstv = DateTime.Now + " Канал " + (string)gridControl1.GetCellValue(rowHandle, gridControl1.Columns["Канал"]) + " ушел с транспондера " + (string)gridControl1.GetCellValue(rowHandle, grid.Columns["Транспондер"]);
                            }
                            else sobstv = null;
                            if (sobstv != null)
                            {
                                collistbox.Insert(0, new Opov { Sobytie = sobstv });

                                WelcomeBalloon balloon = new WelcomeBalloon();
                                balloon.BalloonText = sobstv.Remove(10) + " на спутнике " + (listBox2.Items[i] as Sat).Sputnik + "  произошли изменения. Появилось " + countnew + " новых каналов. Ушло со спутника " + countold + " каналов.";
                                MyNotifyIcon.ShowCustomBalloon(balloon, PopupAnimation.Slide, 12000);

                            }

                        }
                    }
                    // Same rule as in Izmenen: the oldest are removed until 100 are left.
                    while (collistbox.Count > 100) collistbox.RemoveAt(collistbox.Count - 1);
                    listBoxEdit1.ItemsSource = collistbox;
                    _FileName = null;
                    _FileNameSob = (listBox2.Items[i] as Sat).Sputnik + ".txt";
                    SaveSob();
                    _FileNameSob = null;
                }

                // The flag must be reset before the next satellite, or the wait loop would pass at
                // once and the comparison would use stale coll contents.
                dovn = false;

            }
            // вывод всплывающей формы окончания авторматического сканирования.
            WelcomeBalloon balloon1 = new WelcomeBalloon();
            balloon1.BalloonText = "Сканирование завершено";
            MyNotifyIcon.ShowCustomBalloon(balloon1, PopupAnimation.Slide, 12000);
            // The saved date is what the constructor checks to skip a repeat scan the same day.
            SaveDen();//сохраняем день скана
            listBox2_SelectedIndexChanged_1(null, null);//возвращаем ссылку, данные и события выбранного спутника

        }
        #endregion
        #region будильник

        //метод обработки будильника таймера. Обработка идет 1 раз в секунду
        private void _timerTick(object sender, EventArgs e)//при наступлении времени значения будильника вызывается метод автоматического сканирования
        {

            // Runs once per second while the timer is on; the first tick after the alarm starts
            // the whole scan.
            if (DateTime.Compare(DateTime.Now, alarm) > 0)//запуск автоматичего сканирирования по таймеру
            {
                Avtoscan();
            }

        }
       




        #endregion


        #region дополнительные классы

        /// <summary>
        /// Класс которий описывает складываемые данные по Транспондеру
        /// </summary>
        public class Satelite
        {
            public string tv { get; set; }
            public string stand { get; set; }
            public string freq { get; set; }
            public string vid { get; set; }
            public string name { get; set; }
            public string rad { get; set; }
            public string kod { get; set; }
            public string s { get; set; }
            public string prov { get; set; }
            /// <summary>
            /// Set only in merged files: "появился" or "ушел"; shown in the "Примечание" column.
            /// </summary>
            public string prim { get; set; }

        }
        /// <summary>
        /// класс который описывает спутник и ссылку по которой мое браться данные
        /// </summary>
        public class Sat
        {
            public string Sputnik { get; set; }
            public string Ssylka { get; set; }

        }
        /// <summary>
        /// класс для сериализации времени запуска таймера
        /// </summary>
        public class SerializableData
        {
            public decimal Cas { get; set; }
            public decimal Min { get; set; }
        }
        /// <summary>
        /// класс для сериализации даты запуска таймера
        /// </summary>
        public class SerializableDen
        {
            /// <summary>
            /// Holds the date of the last automatic scan as yyyyMMdd.
            /// </summary>
            public decimal Den { get; set; }

        }
        /// <summary>
        /// Свойство класса, которое определяет событие
        /// </summary>
        public class Opov
        {
            public string Sobytie { get; set; } //текст собственно события
        }
        /// <summary>
        /// Класс который необходимо задействовать для того, чтобы группировать Linq запрос, описывающий составные коллекции, смотри определение Equals
        /// </summary>
        private class XElementComparer : IEqualityComparer<XElement>
        {
            public bool Equals(XElement x, XElement y)
            {
                // Two records match when both "freq" and "name" are equal. A record lacking either
                // element throws NullReferenceException here.
                if (x.Element("freq").Value == y.Element("freq").Value & x.Element("name").Value == y.Element("name").Value)
                {
                    return true;
                }
                else
                    return false;
            }

            public int GetHashCode(XElement el)
            {
                if (ReferenceEquals(el, null))
                    return 0;
                // Every element named "Satelite" hashes alike, so Except falls back to Equals for
                // each pair; the cost grows with old count times new count.
                return el.Name.GetHashCode();


            }
        }
        #endregion

    }


}
