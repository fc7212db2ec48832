namespace Siemens.Automation.PMC.Base.DOM.Tasks.Misc
{
    using System;

    using Siemens.Automation.PMC.Base.DOM.Framework;

    /// <summary>
    /// Represents a medianday raster task.
    /// </summary>
    [Serializable]
    public class MedianDayTask : Task
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MedianDayTask"/> class.
        /// </summary>
        public MedianDayTask()
            : base("MedianDayTask", "task for compressing the raster values to median day raster values")
        {
        }

        /// <summary>
        /// Method not implemented.
        /// </summary>
        /// <returns>Nothing.</returns>
        /// <exception cref="Exception">Always.
        /// </exception>
        public override ConfigurableElement PMCClone()
        {
            // Cloning always throws; callers must not rely on PMCClone for this task.
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
