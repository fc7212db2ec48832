/*
 * Downloads a web page and cuts entries out of its HTML at fixed text markers, giving each one a
 * title, a link and a date. The constructor does all the work: it reads the whole response into
 * responseFromServer, then GetEntriesAmount parses the entry count, and GetEntries splits the list
 * into Entry objects. Callers only read Entries and EntriesAmount afterward. mEntriesAmount starts
 * at -1, and any exception raised before it is set replaces the list with a single offline entry
 * that holds the error message.
 */
using System;
using System.IO;
using System.Net;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.WebCrawler
{
    /// <summary>
    /// Entry for web crawler
    /// </summary>
    public class Entry
    {
        /// <summary>
        /// Fetcher fills only Title, Url and Date; the other fields stay null.
        /// </summary>
        public string Title;
        public string TitleExtension;
        public string Category;
        public string Description;
        public string Date;
        public string Url;
    }
    /// <summary>
    /// Fetches entries for web crawler
    /// </summary>
    public class Fetcher
    {
        public Entry[] Entries
        {
            get { return mEntries; }
        }
        public int EntriesAmount
        {
            get{ return mEntriesAmount;}
        }
        public Fetcher(string strURL)
        {
            try
            {
                mEntriesAmount = -1;
                //open connection to web
                WebRequest objRequest = WebRequest.Create(strURL);
                // The request carries the credentials of the current security context.
                objRequest.Credentials = CredentialCache.DefaultCredentials;

                //get answer from server
                using (HttpWebResponse objResponse = (HttpWebResponse)objRequest.GetResponse())
                using (Stream dataStream = objResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(dataStream))
                {
                    responseFromServer = reader.ReadToEnd();

                    //close readers
                    reader.Close();
                    dataStream.Close();
                    objResponse.Close();
                }

                //extract entries from answer
                GetEntriesAmount();
                GetEntries();
            }
            catch (Exception exc)
            {
                // The count is parsed first. A failure while reading the page or parsing the count
                // yields the offline entry, while a failure inside GetEntries keeps whatever
                // mEntries already holds, possibly null.
                if(EntriesAmount < 0)
                    GetOfflineEntry(exc.Message);
            }
        }
        private void GetEntriesAmount()
        {
            string AmountBegins = " [";
            string AmountEnds = "]";
            // Takes ten characters after the first " [" and cuts them at "]", so page text " [42]
            // ..." gives "42". Fewer than ten remaining characters make Substring throw.
            string Amount = responseFromServer.Substring(responseFromServer.IndexOf(AmountBegins) + AmountBegins.Length, 10);
            Amount = Amount.Remove( Amount.IndexOf(AmountEnds));
            // The parsed count is stored, or 0 when it is not a number. A non-negative count
            // stops later failures from producing the offline entry.
            int.TryParse(Amount, out mEntriesAmount);
        }
        private void GetEntries()
        {
            string[] strArray = null;
            string EntriesBegins = "cscbTdHeader";
            string EntriesEnds = "</table>";
            string[] Splits = new string[2] { "cscbContentFirstListEntryOdd", "cscbContentFirstListEntryEven" };
            string linkBegins = "<A HREF=\"";
            string linkEnds = "</A>";
            string linkDescriptionBegins = "\">";
            string dateBegins = "cscbTdBorderLast\" >";
            string dateEnds = "<br";

            //extract entries from whole page
            string AllEntries = responseFromServer.Substring(responseFromServer.IndexOf(EntriesBegins));
            AllEntries = AllEntries.Remove(AllEntries.IndexOf(EntriesEnds));
            // The list runs from the first header marker up to the next </table>; splitting on the
            // odd and even row markers leaves the header as the first piece.
            strArray = AllEntries.Split(Splits, StringSplitOptions.RemoveEmptyEntries);

            int i=0;
            // The array has one slot fewer than there are pieces, because the piece holding the
            // header marker is skipped below.
            mEntries = new Entry[strArray.Length-1];

            DateTime tmpDate = new DateTime();
            foreach (string individualEntry in strArray)
            {
                if (!individualEntry.Contains(EntriesBegins))
                {
                    //individually cut every entry
                    string url = individualEntry.Substring(individualEntry.IndexOf(linkBegins) + linkBegins.Length);
                    // After the link opening, the text reads url">title</A>. It is cut at </A>,
                    // the title is taken after "> and the url is trimmed before it.
                    url = url.Remove(url.IndexOf(linkEnds));
                    string linkDescription = url.Substring(url.IndexOf(linkDescriptionBegins) + linkDescriptionBegins.Length);
                    url = url.Remove(url.IndexOf(linkDescriptionBegins));

                    string date = individualEntry.Substring(individualEntry.IndexOf(dateBegins) + dateBegins.Length);
                    date = date.Remove(date.IndexOf(dateEnds));

                    // Dates split on '/' or '.' into three parts are reordered as year-month-day
                    // for parsing. German, Spanish, Italian and French UI cultures read the parts
                    // as day, month, year, and all others as month, day, year. A parsed date is
                    // rewritten in the current culture's short format; other shapes, or a parse
                    // failure, keep the raw text.
                    string[] dateParse = date.Split(new char[] { '/', '.' });
                    if (dateParse.Length == 3)
                    {
                        try
                        {
                            switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
                            {
                                case "de":
                                    tmpDate = DateTime.Parse(dateParse[2] + '-' + dateParse[1] + '-' + dateParse[0]);
                                    break;
                                case "es":
                                    tmpDate = DateTime.Parse(dateParse[2] + '-' + dateParse[1] + '-' + dateParse[0]);
                                    break;
                                case "it":
                                    tmpDate = DateTime.Parse(dateParse[2] + '-' + dateParse[1] + '-' + dateParse[0]);
                                    break;
                                case "fr":
                                    tmpDate = DateTime.Parse(dateParse[2] + '-' + dateParse[1] + '-' + dateParse[0]);
                                    break;
                                default:
                                    tmpDate = DateTime.Parse(dateParse[2] + '-' + dateParse[0] + '-' + dateParse[1]);
                                    break;
                            }

                            date = tmpDate.Date.ToShortDateString();
                        }
                        catch(Exception)
                        {
                        }
                    }

                    //save entry
                    Entry newEntry = new Entry();
                    newEntry.Title = linkDescription;
                    newEntry.Url = url;
                    newEntry.Date = date;
                    // i counts only the kept pieces, so entries fill the array from index 0.
                    mEntries.SetValue(newEntry, i);
                    i++;
                }
            }
        }
        private void GetOfflineEntry(string strTitle)
        {
            mEntries = new Entry[1];
            Entry offlineEntry = new Entry();
            offlineEntry.Title = strTitle;
            // The offline entry has no Url; its Title is the exception message and its Date the
            // fixed text "Offline".
            offlineEntry.Date = "Offline";
            mEntries.SetValue(offlineEntry, 0);
        }

        Entry[] mEntries;
        string responseFromServer;
        int mEntriesAmount;

    }
}
