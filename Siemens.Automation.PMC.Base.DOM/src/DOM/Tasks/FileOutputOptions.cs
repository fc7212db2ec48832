/*
 * Holds an output file name pattern and expands it on demand. OutputFilename substitutes the
 * placeholders with the current local time on every read, so two reads can give different names.
 * The copy constructor takes over the pattern only.
 */
using System;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Util.IO;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    public class FileOutputOptions
    {
        #region private members

        String outputFilenameExpression = "";

        #endregion
        #region public (property) methodes

        public string OutputFilenameExpresion
        {
            get { return outputFilenameExpression; }
            set { outputFilenameExpression = value; }
        }

        //substituted on the fly
        public String OutputFilename
        {
            // DateTime.Now is read at each access, so the name reflects the moment the property is
            // read, not the moment the pattern was set.
            get { return FileName.CreateFromPlaceHoldersExpression(outputFilenameExpression, DateTime.Now); }
        }
        #endregion

        #region ctor

        public FileOutputOptions()
            : base()
        {
        }

        public FileOutputOptions(FileOutputOptions from)
        {
            outputFilenameExpression = from.outputFilenameExpression;
        }
        #endregion
    }
}
