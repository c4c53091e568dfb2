/*
 * Loads a web server log in the W3C extended format, with a "#Fields:" header, and streams its
 * rows into listView1, keeping only rows allowed by the "Filters" section of an INI store. button1
 * picks the file and stores its name and full path on Label1. button2 binds a fresh collection to
 * the list and starts a background thread that runs ReadOnlyFile on a Data object carrying the
 * path and that collection. ReadOnlyFile maps columns through GetLogFormatIndex, builds a LogInfo
 * per kept row and hands each one to the UI thread through AddLogInfo. button3 saves the checkbox
 * states into the same "Filters" section that the reader checks for each row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.IO;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace LogViewUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Single argument passed to the reader thread; ReadOnlyFile reads the path from file and
        /// adds its results to tag, the collection already bound to listView1.
        /// </summary>
        [Serializable()]
        public class Data
        {
            public string file { get; set; }
            public string type { get; set; }
            public ObservableCollection<LogInfo> tag { get; set; }
            public string search { get; set; }
        }
        /// <summary>
        /// Signature used with Dispatcher.Invoke so AddLogInfo runs on the UI thread.
        /// </summary>
        private delegate void AddLogInfos(LogInfo info, ObservableCollection<LogInfo> logs);
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// INI store rooted at the application's base directory; button3 writes the "Filters"
        /// section and ReadOnlyFile reads it for each row.
        /// </summary>
        IniMangage Ini = new IniMangage(System.AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>
        /// Runs on the background thread started by button2 and takes a Data object; a path that
        /// does not exist returns without adding anything.
        /// </summary>
        private void ReadOnlyFile(object o)
        {
            Data dt = (Data)o;
            if (System.IO.File.Exists(dt.file))
            {
                ObservableCollection<LogInfo> logs = dt.tag;
                // FileShare.ReadWrite lets the file be opened while another process still has it
                // open for writing.
                FileStream fs = new FileStream(dt.file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                {
                    string line = string.Empty;
                    int i = 0;
                    LogFomartIndex fomartIndex = null;
                    // Reading stops at end of file or at the first empty line, whichever comes
                    // first.
                    while (!string.IsNullOrEmpty(line = sr.ReadLine()))
                    {
                        // The column map is built once, from the first "#Fields: " line that
                        // starts the line; later Fields lines are treated as directives and
                        // skipped.
                        if (fomartIndex == null)
                        {
                            if (line.IndexOf("#Fields: ") == 0)
                            {
                                fomartIndex = GetLogFormatIndex(line);
                            }
                        }
                        // Lines starting with '#' are directives, not entries; rows before the Fields header
                        // have no column map and are skipped.
                        if (fomartIndex != null && line.IndexOf('#') != 0)
                        {
                            // Fields are split on single spaces, so a value containing a space
                            // shifts every later column.
                            string[] items = line.Split(' ');
                            // Rows whose field count differs from the header's column count are
                            // dropped silently.
                            if (items.Length == fomartIndex.ColumCount)
                            {
                                LogInfo log = new LogInfo();

                                // The filter key is the text after the last dot of the URI stem,
                                // e.g. "/img/a.png" gives "png"; a stem with no dot uses the whole
                                // stem.
                                string[] arr = items[fomartIndex.Page].Split('.');
                                // Only rows whose key is stored as "1" are kept, so with no saved
                                // filters nothing is shown.
                                if (Ini.Reader("Filters", arr[arr.Length - 1]) == "1")
                                {
                                    i++;
                                    // Date and time columns are joined, shifted by eight hours and
                                    // reformatted, e.g. 23:30:00 becomes 07:30:00 on the following
                                    // day.
                                    log.DateTime = Convert.ToDateTime(items[fomartIndex.Date] + " " + items[fomartIndex.Time]).AddHours(8).ToString("yyyy-MM-dd HH:mm:ss");
                                    // For every optional column, an index of 0 is treated as
                                    // absent, so a field that sits in the first column is never
                                    // copied by these checks; "-" marks an empty value in the host
                                    // and query columns.
                                    if (fomartIndex.Host != 0) { log.Host = items[fomartIndex.Host] == "-" ? "" : items[fomartIndex.Host]; }
                                    if (fomartIndex.UrlParams != 0) { log.UrlParams = items[fomartIndex.UrlParams] == "-" ? "" : items[fomartIndex.UrlParams]; }
                                    if (fomartIndex.Sip != 0) { log.Sip = items[fomartIndex.Sip]; }
                                    // The page URL prefers the host header, then the server IP,
                                    // and otherwise keeps the bare stem; a non-empty query is
                                    // appended after "?".
                                    if (!string.IsNullOrEmpty(log.Host))
                                    {
                                        log.Page = "http://"+log.Host + items[fomartIndex.Page];
                                    }
                                    else if (!string.IsNullOrEmpty(log.Sip))
                                    {
                                        log.Page = "http://" + log.Sip + items[fomartIndex.Page];
                                    }
                                    else
                                    {
                                        log.Page = items[fomartIndex.Page];
                                    }
                                    if (!string.IsNullOrEmpty(log.UrlParams))
                                    {
                                        log.Page += "?" + log.UrlParams;
                                    }
                                    if (fomartIndex.Cip != 0) { log.Cip = items[fomartIndex.Cip]; }
                                    if (fomartIndex.Refrrer != 0) { log.Refrrer = items[fomartIndex.Refrrer]; }
                                    if (fomartIndex.State != 0) { log.State = items[fomartIndex.State]; }
                                    if (fomartIndex.Port != 0) { log.Port = items[fomartIndex.Port]; }
                                    if (fomartIndex.ScBytes != 0) { log.ScBytes = items[fomartIndex.ScBytes]; }
                                    if (fomartIndex.UserAgent != 0) { log.UserAgent = items[fomartIndex.UserAgent]; }
                                    if (fomartIndex.CsBytes != 0) { log.CsBytes = items[fomartIndex.CsBytes]; }
                                    if (fomartIndex.Cookie != 0) { log.Cookie = items[fomartIndex.Cookie]; }
                                    if (fomartIndex.ComputerName != 0) { log.ComputerName = items[fomartIndex.ComputerName]; }
                                    if (fomartIndex.CsMethod != 0) { log.CsMethod = items[fomartIndex.CsMethod]; }
                                    if (fomartIndex.CsUserName != 0) { log.CsUserName = items[fomartIndex.CsUserName]; }
                                    if (fomartIndex.CsVision != 0) { log.CsVision = items[fomartIndex.CsVision]; }
                                    if (fomartIndex.TimeTaken != 0) { log.TimeTaken = items[fomartIndex.TimeTaken]; }
                                    if (fomartIndex.SiteName != 0) { log.SiteName = items[fomartIndex.SiteName]; }
                                    // i counts only kept rows, so IDs run 1, 2, 3 over what is
                                    // displayed rather than over file lines.
                                    log.ID  =i;
                                    // The collection is bound to listView1, so it has to be
                                    // changed on the UI thread; Invoke blocks this thread until
                                    // the add is done.
                                    this.Dispatcher.Invoke(new MainWindow.AddLogInfos(AddLogInfo), new object[] { log, logs });
                                    // Paces the list at one kept row per 100 ms, so 600 kept rows
                                    // take at least a minute to appear.
                                    Thread.Sleep(100);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread through Dispatcher.Invoke from ReadOnlyFile.
        /// </summary>
        private void AddLogInfo(LogInfo info, ObservableCollection<LogInfo> logs)
        {
            logs.Add(info);
        }


        /// <summary>
        /// Stores the short name in Label1.Content for display and the full path in Label1.Tag,
        /// which button2 reads.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "选择日志文件";
            ofd.Filter = "日志文件|*.log";
            ofd.InitialDirectory = @"c:\windows\system32\Logfiles\W3SVC1";
            ofd.Multiselect = false;
            bool? result = ofd.ShowDialog();
            // A cancelled or closed dialog returns false or null, leaving the label unchanged.
            if (result.GetValueOrDefault())
            {
                Label1.Content = ofd.SafeFileName;
                Label1.Tag = ofd.FileName;
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Loading is attempted only when the label content differs from this fixed text;
            // otherwise a message box is shown.
            if (!Label1.Content.ToString().Equals("请选择文件"))
            {
                // ItemsSource is cleared first because Items.Clear throws while an ItemsSource is
                // set.
                listView1.ItemsSource = null;
                listView1.Items.Clear();
                ObservableCollection<LogInfo> logs = new ObservableCollection<LogInfo>();
                 // Each load gets its own collection; a reader thread from an earlier load keeps
                 // adding to its old collection, which is no longer shown.
                 Data dt = new Data() { tag = logs };
                 // Trailing commas are removed from the stored path before it is used.
                 dt.file = Convert.ToString(Label1.Tag).TrimEnd(',');
                listView1.ItemsSource = logs;

                 Thread thread = new Thread(new ParameterizedThreadStart(ReadOnlyFile));
                // A background thread does not keep the process alive, so closing the window ends
                // a read in progress.
                thread.IsBackground = true;
                thread.Start(dt);
            }
            else
            {
                System.Windows.MessageBox.Show("请选择日志文件");
            }
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        private void x_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Minimizes the window.
        /// </summary>
        private void __Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Dragging with the left mouse button anywhere on the window moves it.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors, so the source is checked to react
            // only to tabcontrol1's own changes.
            if (e.Source is TabControl)
            {
                if (((TabControl)e.Source).Name == "tabcontrol1")
                {
                    if (tabcontrol1.SelectedIndex == 5)
                    {

                    }
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Attaches the tab handler once the window has loaded.
            tabcontrol1.SelectionChanged += new SelectionChangedEventHandler(TabControl_SelectionChanged);
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            // Each pair is a key and "1" or "0" from the matching checkbox; ReadOnlyFile looks
            // these keys up by the page's file extension.
            String[,] arrfilter = { 
                                    { "jpg",checkBox3.IsChecked.Value?"1":"0" }, 
                                    { "gif",checkBox4.IsChecked.Value?"1":"0" }, 
                                    { "bmp",checkBox5.IsChecked.Value?"1":"0" }, 
                                    { "png",checkBox6.IsChecked.Value?"1":"0" }, 
                                    { "js",checkBox7.IsChecked.Value?"1":"0" }, 
                                    { "css",checkBox8.IsChecked.Value?"1":"0" }, 
                                    { "ico",checkBox9.IsChecked.Value?"1":"0" }, 
                                    { "axd",checkBox10.IsChecked.Value?"1":"0" }, 
                                    { "ashx", checkBox11.IsChecked.Value?"1":"0"}, 
                                    { "aspx", checkBox12.IsChecked.Value?"1":"0"}, 
                                    { "asp", checkBox13.IsChecked.Value?"1":"0"}, 
                                    { "html", checkBox14.IsChecked.Value?"1":"0"}, 
                                    { "htm", checkBox15.IsChecked.Value?"1":"0"}, 
                                    { "shtml", checkBox16.IsChecked.Value?"1":"0"},
                                    { "php", checkBox17.IsChecked.Value?"1":"0"},
                                    { "jsp", checkBox18.IsChecked.Value?"1":"0"},
                                    { "200", checkBox19.IsChecked.Value?"1":"0"}, 
                                    { "301", checkBox20.IsChecked.Value?"1":"0"}, 
                                    { "302", checkBox21.IsChecked.Value?"1":"0"},
                                    { "400", checkBox22.IsChecked.Value?"1":"0"}, 
                                    { "403", checkBox23.IsChecked.Value?"1":"0"}, 
                                    { "404", checkBox24.IsChecked.Value?"1":"0"}, 
                                    { "500", checkBox25.IsChecked.Value?"1":"0"}, 
                                    { "503", checkBox26.IsChecked.Value?"1":"0"}, 
                                    { "百度", checkBox27.IsChecked.Value?"1":"0"}, 
                                    { "谷歌", checkBox28.IsChecked.Value?"1":"0"}, 
                                    { "雅虎", checkBox29.IsChecked.Value?"1":"0"}, 
                                    { "腾讯", checkBox30.IsChecked.Value?"1":"0"}, 
                                    { "新浪", checkBox31.IsChecked.Value?"1":"0"}, 
                                    { "搜狗", checkBox32.IsChecked.Value?"1":"0"}, 
                                    { "网易", checkBox33.IsChecked.Value?"1":"0"}
                                    
                                  };
            // Saves all pairs under the "Filters" section; the next load started by button2 reads
            // them.
            Ini.Write("Filters", arrfilter);

        }
        /// <summary>
        ///  获取对应的日志列
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public LogFomartIndex GetLogFormatIndex(string line)
        {
            // Builds the map from column name to position that ReadOnlyFile uses to index the
            // split row.
            LogFomartIndex result = new LogFomartIndex();
            string format = line.Replace("#Fields: ", "");

            // Trailing spaces are removed before splitting, so they do not add empty columns to
            // the count.
            string[] arrFormat = format.TrimEnd(' ').Split(' ');
            int columCount = arrFormat.Length;
            result.ColumCount = columCount;
            // Each recognized name stores its position, e.g. "#Fields: date time cs-uri-stem"
            // gives ColumCount 3, Date 0, Time 1 and Page 2; unrecognized names are counted but
            // not mapped.
            for (int i = 0; i < columCount; i++)
            {
                switch (arrFormat[i])
                {
                    case "date":
                        result.Date = i;
                        break;
                    case "time":
                        result.Time = i;
                        break;
                    case "s-sitename":
                        result.SiteName = i;
                        break;
                    case "s-computername":
                        result.ComputerName = i;
                        break;
                    case "s-ip":
                        result.Sip = i;
                        break;
                    case "cs-method":
                        result.CsMethod = i;
                        break;
                    case "cs-uri-stem":
                        result.Page = i;
                        break;
                    case "cs-uri-query":
                        result.UrlParams = i;
                        break;
                    case "s-port":
                        result.Port = i;
                        break;
                    case "cs-username":
                        result.CsUserName = i;
                        break;
                    case "c-ip":
                        result.Cip = i;
                        break;
                    case "cs-version":
                        result.CsVision = i;
                        break;
                    case "cs(User-Agent)":
                        result.UserAgent = i;
                        break;
                    case "cs(Cookie)":
                        result.Cookie = i;
                        break;
                    case "cs(Referer)":
                        result.Refrrer = i;
                        break;
                    case "cs-host":
                        result.Host = i;
                        break;
                    case "sc-status":
                        result.State = i;
                        break;
                    case "sc-bytes":
                        result.ScBytes = i;
                        break;
                    case "cs-bytes":
                        result.CsBytes = i;
                        break;
                    case "time-taken":
                        result.TimeTaken = i;
                        break;
                }

            }
            return result;
        }

        private void RefilterLogInfo(LogInfo log)
        {

        }

    }
}
