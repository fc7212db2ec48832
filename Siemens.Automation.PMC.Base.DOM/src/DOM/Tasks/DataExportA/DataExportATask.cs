using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System.Windows.Forms;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Util;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using log4net;


namespace Siemens.Automation.PMC.Base.DOM.Tasks.DataExportA
{
    /// <summary>
    /// A PMA Task to export evaluation data.
    /// </summary>
    [Serializable]
    public class DataExportATask : MPDataProcessTask
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("DataExportATaskTypeName");

        [CloneBehaviour(CloneBehaviourEnum.Deep), MakesTheObjectDirty, ShouldFireProperyChanged]
        private OutputFormatEnum outputFormat;

        [CloneBehaviour(CloneBehaviourEnum.Deep), MakesTheObjectDirty]
        private string pathToExecutable;


        /// <summary>
        /// A Standard-Constructor
        /// </summary>
        /// <param name="name">The Elements name</param>
        /// <param name="description">The Elements description</param>
        public DataExportATask(string name, string description)
            :
            base(name, description)
        {
        }

        /// <summary>
        /// The copy constructor for cloning.
        /// </summary>
        /// <param name="from">Where to copy the data from</param>
        public DataExportATask(DataExportATask from)
            :
            base(from)
        {
            // The copy constructor and UpdateFrom copy the same two fields, so a field added to
            // this class must be added in both places and in PMCEquals.
            this.outputFormat = from.outputFormat;
            this.pathToExecutable = from.pathToExecutable;
        }

        /// <summary>
        /// A PMC cloning mechanism
        /// </summary>
        /// <returns>An exact copy of "this"</returns>
        public override ConfigurableElement PMCClone()
        {
            return new DataExportATask(this);
        }

        /// <summary>
        /// This method updates an element from another
        /// </summary>
        /// <param name="updateFrom">The new copy of this element</param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            DataExportATask castFrom = updateFrom as DataExportATask;
            if (castFrom == null)
            {
                // Any element that is not a DataExportATask, including null, is rejected before
                // any field is touched, so a failed update leaves this task unchanged.
                throw new ArgumentOutOfRangeException();
            }
            this.outputFormat = castFrom.outputFormat;
            this.pathToExecutable = castFrom.pathToExecutable;
            // The own fields are copied before the base update, so this task's values are already
            // in place when the base class handles the rest of the element.
            base.UpdateFrom(updateFrom);
        }

        /// <summary>
        /// Compares this element to one given one.
        /// </summary>
        /// <param name="obj">The one to compare with</param>
        /// <returns>True if the elements are the same, False else</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            DataExportATask castObj = obj as DataExportATask;
            if (castObj == null)
            {
                return false;
            }
            else if (object.ReferenceEquals(this, castObj)) // if the refs are the same, the elements are the same
            {
                return true;
            }
            else
            {
                // The string comparison is by value, and two null paths count as equal, so tasks
                // that differ only in the path instance still compare equal here.
                if (this.pathToExecutable != castObj.pathToExecutable)
                {
                    return false;
                }
                if (this.outputFormat != castObj.outputFormat)
                {
                    return false;
                }
                // The own fields are checked first and the base comparison only decides when both
                // the path and the format match.
                return base.PMCEquals(obj);
            }
        }

        /// <summary>
        /// Returns the Name of this Task.
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }


        #region properties

        /// <summary>
        /// Sets or gets the output format for the evalution task
        /// </summary>
        public OutputFormatEnum OutputFormat
        {
            get
            {
                return outputFormat;
            }
            set
            {
                OutputFormatEnum oldValue = outputFormat;
                outputFormat = value;
                // Both setters mark the task modified and fire the event even when the new value
                // equals the old one.
                Modified = true;
                // The event carries the old and new value, so listeners can tell what changed
                // without keeping their own copy.
                FirePropertyChangeEvent(EntityPropertyEnum.DataExportAOutputFormat.ToString(), oldValue, outputFormat);
            }
        }

        
        /// <summary>
        /// Sets or gets the path to the executable.
        /// </summary>
        public string PathToExecutable
        {
            get
            {
                return pathToExecutable;
            }
            set
            {
                string oldValue = pathToExecutable;
                pathToExecutable = value;
                Modified = true;
                // The path change is reported under the PathToExportTask property name, not a name
                // matching this property.
                FirePropertyChangeEvent(EntityPropertyEnum.DataExportATaskPathToExecutable.ToString(), oldValue, pathToExecutable);
            }
        }

        #endregion properties

        protected override int GetNumberOfAllowedMPs()
        {
            // int.MaxValue means no limit on the number of measuring points of this kind.
            return int.MaxValue;
        }

        protected override int GetNumberOfAllowedFormulaMPs()
        {
            return int.MaxValue;
        }
        protected override int GetNumberOfAllowedCombinedMPs()
        {
            return int.MaxValue;
        }

        protected override bool AllowOnlyOneMedium()
        {
            // Returning false lets the task hold measuring points of more than one medium.
            return false;
        }
    }
}
