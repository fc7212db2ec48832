/*
 * Opens this program's compiled help in a help window. ShowHelp first reads HelpPath, which picks
 * a help file by the UI language from EDIProxy and looks for it next to the executing assembly. If
 * that file is missing, HelpPath shows a message box and returns null, and ShowHelp then does
 * nothing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Communication.Properties;

namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Class to enmasse the handling of the help within the SIMATIC Powercontrol.
    /// </summary>
    public class HelpManager
    {
        private long helpFileID;

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpManager"/> class.
        /// </summary>
        public HelpManager()
        {
            // Its decimal form is the folder part of every topic name built in ShowHelp.
            this.helpFileID = 0xA345880B;
        }

        /// <summary>
        /// Shows the context of the specified help topic in a help window.
        /// </summary>
        /// <param name="helpTopic">The help topic to be shown.</param>
        public void ShowHelp(long helpTopic)
        {
            String helpFilePath = this.HelpPath;

            if (helpFilePath != null)
            {
                // Both -1 and 0 open the table of contents rather than a topic.
                if (helpTopic == -1)
                {
                    Help.ShowHelp(null, helpFilePath, HelpNavigator.TableOfContents);
                }
                else if (helpTopic == 0)
                {
                    Help.ShowHelp(null, helpFilePath, HelpNavigator.TableOfContents);
                }
                else
                {
                    // For example, topic 42 gives the decimal helpFileID, then "/42.htm".
                    String helpTopicName = this.helpFileID.ToString() + @"/" + helpTopic.ToString() + ".htm";
                    Help.ShowHelp(null, helpFilePath, helpTopicName);
                }
            }
        }

        private String HelpPath
        {
            get
            {
                String directory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                String fileName;
                // "iv" is the invariant culture's two-letter name. It and every language other
                // than German fall back to the English file.
                switch (EDIProxy.Instance.CulturInfo.TwoLetterISOLanguageName)
                {
                    case "iv":
                        fileName = "SIMATIC_powercontrol_en.chm";
                        break;
                    case "en":
                        fileName = "SIMATIC_powercontrol_en.chm";
                        break;
                    case "de":
                        fileName = "SIMATIC_powercontrol_de.chm";
                        break;
                    default:
                        fileName = "SIMATIC_powercontrol_en.chm";
                        break;
                }

                String helpPath = Path.Combine(directory, fileName);
                // Returning null here is what makes ShowHelp skip opening any help window.
                if (!File.Exists(helpPath))
                {
                    String msgtext = String.Format(ProxyResource.HelpfileNotFound, helpPath);
                    MessageBox.Show(msgtext, ProxyResource.MsgboxHelp, MessageBoxButtons.OK);
                    return null;
                }

                return helpPath;
            }
        }
    }
}
