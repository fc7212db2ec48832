using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Serialisation;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.DOM.Framework;
using log4net;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    /// <summary>
    /// Configuration for DataExport
    /// </summary>
   public class DataExportConfig
   {
       #region Fields

       /// <summary>
       /// the list of column definitions
       /// </summary>
       protected IList<DataExportColumnDefinition> columnDefinitions = new List<DataExportColumnDefinition>();

       /// <summary>
       /// optional file output options
       /// </summary>
       protected FileOutputOptions outputOptions = new FileOutputOptions();

       /// <summary>
       /// minute (multiple of ) when export should take place
       /// </summary>
       public int Minute;

       #endregion
       #region Constructors

       /// <summary>
       /// Default constructor.
       /// </summary>
       public DataExportConfig()
       {
       }

       /// <summary>
       /// Initializes a new instance of the <see cref="DataExportConfig"/> class.
       /// </summary>
       /// <param name="from">From.</param>
       public DataExportConfig(DataExportConfig from)
       {
           // Output options are copied into a new object, so the two configs do not share them.
           outputOptions = new FileOutputOptions(from.outputOptions);
           // Minute is copied as a plain value; no range check is applied.
           Minute = from.Minute;

           // Any column definition in the source makes this constructor throw, so a copy only
           // succeeds when the source has no column definitions.
           foreach (DataExportColumnDefinition d in from.ColumnDefinitions)
           {
               throw new UnimplementedException("Use PMCClone here.");
           }
       }

       #endregion
       #region Properties
       /// <summary>
       /// Gets the column definitions.
       /// </summary>
       /// <value>The column definitions.</value>
       public IList<DataExportColumnDefinition> ColumnDefinitions
       {
           // The live list is returned; callers add and remove definitions directly on it.
           get { return columnDefinitions; }
       }

       /// <summary>
       /// Gets the optional file output options.
       /// </summary>
       /// <value>The output options.</value>
       public FileOutputOptions OutputOptions
       {
           get { return outputOptions; }
       }

       #endregion 
   }
}
