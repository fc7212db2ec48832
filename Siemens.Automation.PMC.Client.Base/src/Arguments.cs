/*
 * Parses command-line tokens into a table of keys and values, then copies a fixed set of known
 * keys into typed settings. The constructor walks the tokens once. It pairs each key marked by -,
 * -- or / with a value given after =, in the next token, or as a bare flag stored as "true". It
 * then calls setParameters, which checks language, port and view and ignores bare flags for keys
 * that need a value. The Is-set methods and properties only read those settings, while the indexer
 * and Length expose the raw table.
 */
namespace Siemens.Automation.PMC.Client.Base
{
    using System;
    using System.Collections.Specialized;
    using System.Text.RegularExpressions;

    public class Arguments
    {
        /// <summary>
        /// Key names looked up in the parsed table; StringDictionary keys are case-insensitive, so
        /// -Language matches too.
        /// </summary>
        public const string LANGUAGE = "language";

        public const string PROJECT = "project";

        public const string MODE = "mode";

        public const string SERVER = "server";

        public const string USER = "user";

        public const string PORT = "port";

        public const string MAXAREA = "maxarea";

        public const string VIEW = "view";

        public const string TRUEVALUE = "true";

        public const string ONLINE = "online";

        public const string OFFLINE = "offline";

        public const string EN = "en";

        public const string DE = "de";

        /// <summary>
        /// Short view names accepted after -view; the constructor maps each one to one of the
        /// command names below.
        /// </summary>
        public const string ENERGY = "em";

        public const string PROJ = "proj";

        public const string HARDWARE = "hw";

        public const string COST = "cm";

        public const string CCENTERS = "cc";

        public const string TARIFFS = "at";

        public const string REPORT = "rep";

        public const string ADMIN = "admin";

        public const string USERS = "um";

        public const string ARCHIVES = "arch";

        public const string MEDIUMS = "util";

        public const string MESSAGES = "msg";

        public const string CMD_ED = "cmdED";

        public const string CMD_EDVIEW = "cmdEDView";

        public const string CMD_HWVIEW = "cmdHWView";

        public const string CMD_CC = "cmdCC";

        public const string CMD_CCVIEW = "cmdCCView";

        public const string CMD_CCTARIFFS = "cmdCCTariffs";

        public const string CMD_REPORTING = "cmdReporting";

        public const string CMD_ADMIN = "cmdAdministration";

        public const string CMD_UM = "cmdUM";

        public const string CMD_ARCHIVES = "cmdArchives";

        public const string CMD_MU = "cmdMediumsUnits";

        public const string CMD_EDSCHEDULER = "cmdColorSettings";

        /// <summary>
        /// Raw parse result: every key seen, known or not, with its last value, or "true" if it
        /// never got one.
        /// </summary>
        private StringDictionary Parameters;

        private string language;

        private string projectPath;

        private string mode;

        private string user;

        private string server;

        private int port;

        private string view;

        private bool maxArea;

        /// <summary>
        /// Turns a view short name into a command name; several short names share a command, for
        /// example cm and cc both give cmdCCView.
        /// </summary>
        private StringDictionary views;

        /// <summary>
        /// Set false by a token that starts with =, so that token's second split part is read as a
        /// value rather than as a new key; case 2 sets it back to true.
        /// </summary>
        private bool nextPartIsKey;

        /// <summary>
        /// A null Args array throws in the foreach; an empty one leaves every setting unset.
        /// </summary>
        public Arguments(string[] Args)
        {
            this.nextPartIsKey = true;
            this.Parameters = new StringDictionary();
            this.views = new StringDictionary();
            this.views.Add("em", "cmdEDView");
            this.views.Add("proj", "cmdEDView");
            this.views.Add("hw", "cmdHWView");
            this.views.Add("util", "cmdMediumsUnits");
            this.views.Add("msg", "cmdColorSettings");
            this.views.Add("cm", "cmdCCView");
            this.views.Add("cc", "cmdCCView");
            this.views.Add("at", "cmdCCTariffs");
            this.views.Add("rep", "cmdReporting");
            this.views.Add("admin", "cmdUM");
            this.views.Add("um", "cmdUM");
            this.views.Add("arch", "cmdArchives");
            // Splits on a leading -, -- or / and on every =, e.g. "--port=80" gives "", "port",
            // "80", while a plain "bob" stays one part.
            Regex regex = new Regex("^-{1,2}|^/|=", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            // Drops one optional quote at each end of a value, so 'my project' yields my project.
            Regex regex2 = new Regex("^['\"]?(.*?)['\"]?$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            // Key waiting for its value; it stays set across tokens until a value arrives or
            // another key takes its place.
            string pendingKey = null;
            foreach (string token in Args)
            {
                // A lone = carries nothing, so "-user = bob" parses the same as "-user bob".
                if (!(token == "="))
                {
                    if (token.StartsWith("="))
                    {
                        this.nextPartIsKey = false;
                    }
                    // The limit of 3 keeps any later = inside the value: "-a=b=c" gives key a and
                    // value b=c.
                    string[] strArray = regex.Split(token, 3);
                    switch (strArray.Length)
                    {
                        // A token with no marker is the value for the pending key; with no key
                        // pending it is dropped.
                        case 1:
                            if (pendingKey != null)
                            {
                                strArray[0] = regex2.Replace(strArray[0], "$1");
                                // A repeated key keeps only its latest value; Remove then Add
                                // replaces the earlier one.
                                if (!this.Parameters.ContainsKey(pendingKey))
                                {
                                    this.Parameters.Add(pendingKey, strArray[0].Trim());
                                }
                                else
                                {
                                    this.Parameters.Remove(pendingKey);
                                    this.Parameters.Add(pendingKey, strArray[0].Trim());
                                }
                                pendingKey = null;
                            }
                            break;

                        case 2:
                            // Reached for a token such as "=bob", which splits into "" and "bob";
                            // the second part becomes the pending key's value.
                            if (!this.nextPartIsKey)
                            {
                                if (pendingKey != null)
                                {
                                    strArray[1] = regex2.Replace(strArray[1], "$1");
                                    if (!this.Parameters.ContainsKey(pendingKey))
                                    {
                                        this.Parameters.Add(pendingKey, strArray[1].Trim());
                                    }
                                    else
                                    {
                                        this.Parameters.Remove(pendingKey);
                                        this.Parameters.Add(pendingKey, strArray[1].Trim());
                                    }
                                }
                                pendingKey = null;
                                this.nextPartIsKey = true;
                            }
                            else
                            {
                                // A new key arrives while the last one has no value, so the last
                                // one is recorded as a flag; a key that already holds a value
                                // keeps it.
                                if ((pendingKey != null) && !this.Parameters.ContainsKey(pendingKey))
                                {
                                    this.Parameters.Add(pendingKey, "true");
                                }
                                pendingKey = strArray[1];
                            }
                            break;

                        // Key and value in one token, such as -user=bob.
                        case 3:
                        {
                            if ((pendingKey != null) && !this.Parameters.ContainsKey(pendingKey))
                            {
                                this.Parameters.Add(pendingKey, "true");
                            }
                            pendingKey = strArray[1];
                            strArray[2] = regex2.Replace(strArray[2], "$1");
                            // For "-user=" the value part is empty, so user stays pending and the
                            // next token supplies its value.
                            if (!(strArray[2] == ""))
                            {
                                if (!this.Parameters.ContainsKey(pendingKey))
                                {
                                    this.Parameters.Add(pendingKey, strArray[2].Trim());
                                }
                                else
                                {
                                    this.Parameters.Remove(pendingKey);
                                    this.Parameters.Add(pendingKey, strArray[2].Trim());
                                }
                                pendingKey = null;
                            }
                            break;
                        }
                    }
                }
            }
            // A key at the very end of the tokens has no value left to get, so it becomes a flag.
            if ((pendingKey != null) && !this.Parameters.ContainsKey(pendingKey))
            {
                this.Parameters.Add(pendingKey, "true");
            }
            this.setParameters();
        }

        /// <summary>
        /// Copies known keys into typed fields; a value of "true" marks a bare flag and is skipped
        /// where a real value is needed, leaving the field at its default.
        /// </summary>
        private void setParameters()
        {
            // Exact, case-sensitive match, so -maxarea and -maxarea=true turn it on but
            // -maxarea=TRUE does not.
            if ((this.Parameters["maxarea"] != null) && (this.Parameters["maxarea"] == "true"))
            {
                this.maxArea = true;
            }
            if (this.Parameters["language"] != null)
            {
                // en or de in any case is accepted but kept with its given casing; any other value
                // leaves Language null.
                if ((this.Parameters["language"].ToLower() == "en") || (this.Parameters["language"].ToLower() == "de"))
                {
                    this.language = this.Parameters["language"];
                }
            }
            if ((this.Parameters["project"] != null) && (this.Parameters["project"] != "true"))
            {
                this.projectPath = this.Parameters["project"];
            }
            if ((this.Parameters["mode"] != null) && (this.Parameters["mode"] != "true"))
            {
                this.mode = this.Parameters["mode"].ToLower();
            }
            if ((this.Parameters["server"] != null) && (this.Parameters["server"] != "true"))
            {
                this.server = this.Parameters["server"];
            }
            if ((this.Parameters["port"] != null) && (this.Parameters["port"] != "true"))
            {
                try
                {
                    // Accepts 0 to 65535; text such as abc or 70000 throws, the catch swallows it
                    // and port stays 0, which isPortSet treats as unset.
                    this.port = Convert.ToUInt16(this.Parameters["port"]);
                }
                catch
                {
                }
            }
            if ((this.Parameters["user"] != null) && (this.Parameters["user"] != "true"))
            {
                this.user = this.Parameters["user"];
            }
            // Unknown view names leave view null; -view=CC also maps, since the views keys are
            // case-insensitive.
            if ((this.Parameters["view"] != null) && this.views.ContainsKey(this.Parameters["view"]))
            {
                this.view = this.views[this.Parameters["view"]];
            }
        }

        public bool isLanguageSet()
        {
            return (this.language != null);
        }

        public bool isProjectSet()
        {
            return (this.projectPath != null);
        }

        public bool isOnlineModeSet()
        {
            return (this.mode == "online");
        }

        public bool isServerSet()
        {
            return (this.server != null);
        }

        public bool isPortSet()
        {
            // Port 0 means absent or unparsable, so an explicit -port=0 also reads as unset.
            return (this.port != 0);
        }

        public bool isUserSet()
        {
            return (this.user != null);
        }

        public bool isViewSet()
        {
            return (this.view != null);
        }

        /// <summary>
        /// Raw value for any key, known or not; null if the key never appeared, "true" for a bare
        /// flag.
        /// </summary>
        public string this[string Param]
        {
            get
            {
                return this.Parameters[Param];
            }
        }

        public int Length
        {
            get
            {
                return this.Parameters.Count;
            }
        }

        public string Language
        {
            get
            {
                return this.language;
            }
        }

        public string Project
        {
            get
            {
                return this.projectPath;
            }
        }

        public string Mode
        {
            get
            {
                return this.mode;
            }
        }

        public string Server
        {
            get
            {
                return this.server;
            }
        }

        public string User
        {
            get
            {
                return this.user;
            }
        }

        public bool MaxArea
        {
            get
            {
                return this.maxArea;
            }
        }

        public int Port
        {
            get
            {
                return this.port;
            }
        }

        public string View
        {
            get
            {
                return this.view;
            }
        }
    }
}
