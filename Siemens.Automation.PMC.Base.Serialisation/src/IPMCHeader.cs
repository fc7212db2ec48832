/*
 * Lists the metadata carried with a piece of content. ProjectId is read-only here, so
 * CreateProjectId is the only member of this interface that can change it.
 */
using System;

namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Public serialisation interface for headers comprising header data
    /// </summary>
    public interface IPMCHeader
    {
        PMCEnumerations.PMCContentType ContentType { get; set; }
        Version ContentVersion { get; set; }
        PMCEnumerations.PMCSerialisationPartner Creator { get; set; }
        Version CreatorVersion { get; set; }
        Guid ProjectId { get; }
        DateTime Created { get; set; }
        string CreatedBy { get; set; }
        DateTime LastSaved { get; set; }
        void CreateProjectId();
    }
}
