/*
 * Defines two plain data holders for log records, with no logic of their own. LogFomartIndex keeps
 * one integer per log field plus a column count, and LogInfo keeps the same fields as text plus an
 * integer ID, with one DateTime string where the index has separate Date and Time values. Every
 * property reads and writes its backing field directly, so nothing validates, trims or converts
 * values on the way in or out.
 */
using System;

namespace LogViewUI
{
    /// <summary>
    /// Marks the class for runtime serializers such as BinaryFormatter, which write the private
    /// fields by name, so renaming or removing a field changes the stored form and can stop earlier
    /// saved copies from loading.
    /// </summary>
    [Serializable]
    public class LogFomartIndex
    {
        /// <summary>
        /// Like every int field in this class, starts at 0 when an instance is created; no setter
        /// here rejects negative values or two fields holding the same number.
        /// </summary>
        private int page;

        public int Page
        {
            get { return page; }
            set { page = value; }
        }

        private int date;

        public int Date
        {
            get { return date; }
            set { date = value; }
        }

        private int time;

        public int Time
        {
            get { return time; }
            set { time = value; }
        }

        private int siteName;

        public int SiteName
        {
            get { return siteName; }
            set { siteName = value; }
        }

        private int computerName;

        public int ComputerName
        {
            get { return computerName; }
            set { computerName = value; }
        }

        private int sip;

        public int Sip
        {
            get { return sip; }
            set { sip = value; }
        }

        private int csMethod;

        public int CsMethod
        {
            get { return csMethod; }
            set { csMethod = value; }
        }

        private int urlParams;

        public int UrlParams
        {
            get { return urlParams; }
            set { urlParams = value; }
        }

        private int port;

        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        private int csUserName;

        public int CsUserName
        {
            get { return csUserName; }
            set { csUserName = value; }
        }

        private int cip;

        public int Cip
        {
            get { return cip; }
            set { cip = value; }
        }

        private int csVision;

        public int CsVision
        {
            get { return csVision; }
            set { csVision = value; }
        }

        private int userAgent;

        public int UserAgent
        {
            get { return userAgent; }
            set { userAgent = value; }
        }

        private int cookie;

        public int Cookie
        {
            get { return cookie; }
            set { cookie = value; }
        }

        private int refrrer;

        public int Refrrer
        {
            get { return refrrer; }
            set { refrrer = value; }
        }

        private int host;

        public int Host
        {
            get { return host; }
            set { host = value; }
        }

        private int state;

        public int State
        {
            get { return state; }
            set { state = value; }
        }

        private int scBytes;

        public int ScBytes
        {
            get { return scBytes; }
            set { scBytes = value; }
        }

        private int csBytes;

        public int CsBytes
        {
            get { return csBytes; }
            set { csBytes = value; }
        }

        private int timeTaken;

        public int TimeTaken
        {
            get { return timeTaken; }
            set { timeTaken = value; }
        }

        /// <summary>
        /// Set on its own like the other members; nothing here derives it from, or checks it
        /// against, the field values above.
        /// </summary>
        private int colum_count;

        public int ColumCount
        {
            get { return colum_count; }
            set { colum_count = value; }
        }



        
    }

    /// <summary>
    /// Not marked Serializable, unlike LogFomartIndex, so BinaryFormatter throws on it; its string
    /// properties stay null until set, so readers should expect null.
    /// </summary>
    public class LogInfo
    {
        /// <summary>
        /// The only non-text member, an int that starts at 0; nothing here assigns it or checks
        /// that values are unique.
        /// </summary>
        private int id;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }


        /// <summary>
        /// Page is text here but an int in LogFomartIndex; the two classes share member names, not
        /// types.
        /// </summary>
        private string page;

        public string Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// Holds date and time together as one unparsed string, whereas LogFomartIndex has separate
        /// Date and Time members, so any split or join happens outside this class.
        /// </summary>
        private string datetime;

        public string DateTime
        {
            get { return datetime; }
            set { datetime = value; }
        }

        private string siteName;

        public string SiteName
        {
            get { return siteName; }
            set { siteName = value; }
        }

        private string computerName;

        public string ComputerName
        {
            get { return computerName; }
            set { computerName = value; }
        }

        private string sip;

        public string Sip
        {
            get { return sip; }
            set { sip = value; }
        }

        private string csMethod;

        public string CsMethod
        {
            get { return csMethod; }
            set { csMethod = value; }
        }

        private string urlParams;

        public string UrlParams
        {
            get { return urlParams; }
            set { urlParams = value; }
        }

        private string port;

        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        private string csUserName;

        public string CsUserName
        {
            get { return csUserName; }
            set { csUserName = value; }
        }

        private string cip;

        public string Cip
        {
            get { return cip; }
            set { cip = value; }
        }

        private string csVision;

        public string CsVision
        {
            get { return csVision; }
            set { csVision = value; }
        }

        private string userAgent;

        public string UserAgent
        {
            get { return userAgent; }
            set { userAgent = value; }
        }

        private string cookie;

        public string Cookie
        {
            get { return cookie; }
            set { cookie = value; }
        }

        private string refrrer;

        public string Refrrer
        {
            get { return refrrer; }
            set { refrrer = value; }
        }

        private string host;

        public string Host
        {
            get { return host; }
            set { host = value; }
        }

        private string state;

        public string State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Byte counts are kept as text, so they need parsing before arithmetic, and an ordinal
        /// text sort puts "10" before "9".
        /// </summary>
        private string scBytes;

        public string ScBytes
        {
            get { return scBytes; }
            set { scBytes = value; }
        }

        private string csBytes;

        public string CsBytes
        {
            get { return csBytes; }
            set { csBytes = value; }
        }

        /// <summary>
        /// Like the byte counts, kept as text rather than a number, so sums or comparisons need a
        /// parse that can fail on malformed or null input.
        /// </summary>
        private string timeTaken;

        public string TimeTaken
        {
            get { return timeTaken; }
            set { timeTaken = value; }
        }


    }
    
}
