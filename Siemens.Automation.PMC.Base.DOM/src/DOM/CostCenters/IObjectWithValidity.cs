using System;
using Siemens.Automation.PMC.Base.Datatypes.Common;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    /// <summary>
    /// Interface, das von allen Elementen implementiert werden muss,
    /// die eine Zeitspanne haben für deren eine Gültigkeit besteht.
    /// </summary>
    /// <remarks>
    /// Für diese Elemente müssen Überschreitungen der Gültigkeitsbereiche
    /// vermieden werden.
    /// </remarks>
    public interface IObjectWithValidity : IObjectWithTimeRange
    {
        /// <summary>
        /// ID and DisplayText identify the element in messages about overlapping validity ranges.
        /// </summary>
        int ID { get; }
        string DisplayText { get;}
        /// <summary>
        /// These members hide the inherited ones with new and add setters; ValidFrom, ValidTo and
        /// TimeRange describe the same span.
        /// </summary>
        new DateTime ValidFrom { get; set; }
        new DateTime ValidTo { get; set; }
        new TimeRange TimeRange { get; set; }
    }
}
